/*
 * Maps a requested presentation time to a file offset through index entries taken to be in
 * ascending time order, and remembers which entry follows the match.
 */
namespace weltedex.ui.media.channel
{
	public class FileIndexTable
	{
		public FileIndexPropertyCollection FileIndexProperties;
		private int propIndex=0;
		public FileIndexTable()
		{
			this.FileIndexProperties = new FileIndexPropertyCollection();
		}
		/// <summary>
		/// Keeps the last entry whose time is not after randomTime and then adds 392 to its offset;
		/// for example, times 0,1000,2000 with offsets 0,500,900 and randomTime 1500 give 892,
		/// randomTime 1000 and propIndex 2.
		/// </summary>
		public long getFileOffset(ref int randomTime)
		{

			long f=0;
			int p=0;
			for(int i = 0;i<this.FileIndexProperties.Count;i++)
			{
				if(i==0)
				{
					p=this.FileIndexProperties[i].PresentationTime;
					f=this.FileIndexProperties[i].PacketOffset;
					if(randomTime<this.FileIndexProperties[i].PresentationTime)
					{
						propIndex=i;
						f=0;
						p=0;
						break;
					}
				}
				else
				{
					if(randomTime<this.FileIndexProperties[i].PresentationTime)
					{
						propIndex=i;
						break;
					}
					else
					{
						p=this.FileIndexProperties[i].PresentationTime;
						f=this.FileIndexProperties[i].PacketOffset;
					}
				}
			}
			f = f+392;
			randomTime=p;

			return f;

		}
	    public int getPropertyIndex()
	    {
	        return propIndex;
	    }

	}
}
