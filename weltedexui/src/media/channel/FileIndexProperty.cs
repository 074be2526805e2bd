/*
 * Holds one index entry: a presentation time with its packet offset and number.
 */
namespace weltedex.ui.media.channel
{
	public class FileIndexProperty
	{
		public int PresentationTime;
		public int PacketOffset;
		public int PacketNumber;
	    public FileIndexProperty()
	    {
	      
	    }
	}
}
