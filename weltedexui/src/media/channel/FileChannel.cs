/*
 * Reads a media file's header when constructed and fills the inherited VoDInfo from its stream
 * properties. The constructor stores the path and calls loadingMediaFile, which runs readMediaFile
 * and records the outcome in mediaLoadingSuccess. Check that flag before using getVoDInfo, because
 * vodInfo is only assigned when the header is read.
 */
namespace weltedex.ui.media.channel
{
	using System.IO;
	using System.Windows.Forms;
	using weltedex.ui.media.channel;

	public class FileChannel : Channel
	{

		private string filePath;
		private PmaFile pmaFile;

		public FileChannel(string filePath)
		{
			this.filePath = filePath;
			loadingMediaFile();
		}


		private void loadingMediaFile()
		{

			mediaLoadingSuccess = false;

			bool b = readMediaFile(filePath);

			if (b)
			{
				mediaLoadingSuccess = true;
			}
			else
			{
				mediaLoadingSuccess = false;

				// This runs from the constructor, so creating a FileChannel for an unreadable file
				// opens a dialog.
				MessageBox.Show(TextResource.MESSAGE_2);
			}

		}

		/// <summary>
		/// retrieves vod info from opened file </summary>
		/// 
		/// <param name="path"> path of the media file </param>
		private bool readMediaFile(string path)
		{

			pmaFile = new PmaFile(path);

			bool pmaReadResult = pmaFile.readHeader();

			if (pmaReadResult)
			{
				FileStream fileStream = pmaFile.getFileStream();

				vodInfo = new VoDInfo();

				//loop through pma streams
				for (int i = 0; i < 2; i++)
				{
					// Only the first two stream entries are examined, and an entry of any other
					// type is skipped.
					StreamProperties tempSP = pmaFile.getPMAProperties().StreamProperties[i];

					//audio
					if (tempSP.StreamType == STREAM.TYPE_AUDIO)
					{
						vodInfo.setBandwidthAudio(tempSP.Bandwidth);
						vodInfo.setCodecAudio(tempSP.getCodec());
						// Both branches copy the same file-level start time and duration, so
						// either stream type sets them. File length and start date are set only by
						// an audio stream.
						vodInfo.setRecordingStartTime(pmaFile.getPMAProperties().RecordingStartTime);
						vodInfo.setDuration(pmaFile.getPMAProperties().Duration);
						vodInfo.setFileLength(pmaFile.getPMAProperties().FileLength);
						vodInfo.setRecordingStartDate(pmaFile.getPMAProperties().CreationDateText);
					}
					else if (tempSP.StreamType == STREAM.TYPE_VIDEO)
					{
						vodInfo.setImageHeight(tempSP.ImageHeigth);
						vodInfo.setImageWidth(tempSP.ImageWidth);
						vodInfo.setFpsVideo(tempSP.Fps);
						vodInfo.setBandwidthVideo(tempSP.Bandwidth);
						vodInfo.setCodecVideo(tempSP.getCodec());
						vodInfo.setRecordingStartTime(pmaFile.getPMAProperties().RecordingStartTime);
						vodInfo.setDuration(pmaFile.getPMAProperties().Duration);
					}

				}//for

				// The header values have been copied, so the file stream is released.
				fileStream.Close();
				fileStream.Dispose();

				return true;
			}
			else
			{
				return false;
			}



		}


	}

}
