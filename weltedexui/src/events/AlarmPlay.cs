/*
 * Plays the fault alarm file once on a thread started by the constructor, so creating an AlarmPlay
 * is enough; if the file is absent, only a log line is written.
 */
using System.IO;
using System.Threading;

using weltedex.share;
using static weltedex.debug.DebugView;

namespace weltedex.ui.events
{
	/// <summary>
	/// Alarm Play
	/// </summary>
	public class AlarmPlay
	{
		private Thread							m_oProc = null;

		public AlarmPlay()
		{
			m_oProc = new Thread(new ThreadStart(run));
			// Being a background thread, it does not keep the process alive at exit.
			m_oProc.IsBackground = true;
			m_oProc.Name = "Alarm Play";
			m_oProc.Start( );
		}

		public void run()
		{
			if(File.Exists(comm.Common.SMM_FAULT_ALARM_FILENAME))
			{
				Sound.Play(comm.Common.SMM_FAULT_ALARM_FILENAME, (PlaySoundFlags)((int)PlaySoundFlags.SND_ASYNC|(int)PlaySoundFlags.SND_FILENAME));
			}
			else
			{
				Debug.println(comm.Common.SMM_FAULT_ALARM_FILENAME + ": Alarm file not found!");
			}
		}
	}
}
