/*
 * Re-pings devices that have not replied after a main poll cycle, on a background thread started
 * by the constructor. run makes three passes over the parent table. Each pass passes isRetry, so
 * PollingProcess.requestPing skips any device whose IsIcmpReceived flag has already been set.
 */
using System.Threading;
using weltedex.debug;
using weltedex.share.control;

namespace weltedex.ui.device
{
	/// <summary>
	/// Requet Retry.
	/// </summary>
	public class RetryPoll
	{
		private Thread m_oRetryProcess = null;
		private PollingProcess m_oPollingProcess = null;
		private DeviceSummaryFrm m_oParent = null;
		private DeviceCategory m_oCategory = DeviceCategory.dcServers;

		/// <summary>
		/// 생성자.
		/// </summary>
		/// <param name="oProcess"></param>
		/// <param name="oParent"></param>
		/// <param name="oCategory"></param>
		public RetryPoll(PollingProcess oProcess, DeviceSummaryFrm oParent, DeviceCategory oCategory)
		{
			this.m_oPollingProcess = oProcess;
			this.m_oParent = oParent;
			this.m_oCategory = oCategory;

			this.m_oRetryProcess = new Thread(new ThreadStart(run));
			this.m_oRetryProcess.IsBackground = true;
			this.m_oRetryProcess.Name = "Retry Polling";
			this.m_oRetryProcess.Start();
		}

		/// <summary>
		/// Thread Run.
		/// </summary>
		private void run()
		{
			CTable oTable = m_oParent.getTable();
			// Three passes with a 3000 ms sleep after each take about 9 s plus send time. Flags
			// are not cleared here, so answers from the main cycle and from earlier passes carry
			// over.
			for (int k=0; k < 3; k++)
			{
				int nRequestCount = 0;
				for (int i=0; i < oTable.TableModel.Rows.Count; i++)
				{
					SummaryItem oSum = oTable.TableModel.Rows[i] as SummaryItem;
					if (oSum != null)
					{
						// dcServers retries call managers, servers and trunks, and dcTerminal
						// retries terminals; any other category sends nothing.
						if (m_oCategory == DeviceCategory.dcServers)
						{
							nRequestCount = m_oPollingProcess.requestPing(oSum.CMs, nRequestCount, true);
							nRequestCount = m_oPollingProcess.requestPing(oSum.Servers, nRequestCount, true);
							nRequestCount = m_oPollingProcess.requestPing(oSum.Trunks, nRequestCount, true);
						}
						else if (m_oCategory == DeviceCategory.dcTerminal)
						{
							nRequestCount = m_oPollingProcess.requestPing(oSum.Terminals, nRequestCount, true);
						}
					}
				}
				DebugView.Debug.println(DebugView.DEBUG_PING, "[icmp] PING 재 전송(" + (k+1).ToString() + ")! (" + nRequestCount.ToString() + ")");

				Thread.Sleep(3000);
			}
		}
	}
}
