/*
 * Polls device reachability by ICMP for every SummaryItem row of the parent form's table, using
 * two endless background threads started in the constructor. One thread handles call managers,
 * servers and trunks; the other handles terminals. Each cycle clears its category's received
 * flags, sends asynchronous pings, then sleeps for the poll timeout while replies arrive in
 * PingCompletedCallback. After that it recounts every row through updateSummaryAll and starts a
 * RetryPoll for devices that have not answered. received matches each reply to its DeviceItems by
 * IP address, marks them and repaints their up/down cell.
 */
using System;
using System.Net.NetworkInformation;
using System.Net;
using System.Text;
using System.Threading;
using weltedex.share;
using weltedex.debug;
using System.Collections;
using weltedex.share.control;

namespace weltedex.ui.device
{
	/// <summary>
	/// 장비상태 Polling 프로세스.
	/// </summary>
	public class PollingProcess
	{
		private MenuNode m_oServerNode = null;
		private DeviceSummaryFrm m_oParent = null;
		private Thread m_oProcess = null;
		private Thread m_oTerminalProcess = null;
		/// <summary>
		/// Set true while either polling thread is inside a cycle and false when that cycle ends;
		/// both threads write this same field.
		/// </summary>
		private bool m_bPolling = false;
		
		/// <summary>
		/// 생성자.
		/// </summary>
		/// <param name="oParent"></param>
		/// <param name="oServerNode"></param>
		public PollingProcess(DeviceSummaryFrm oParent, MenuNode oServerNode)
		{
			m_oParent = oParent;
			m_oServerNode = oServerNode;

			// Both threads start at construction; Close is the only shown way to stop them.
			this.m_oProcess = new Thread(new ThreadStart(run));
			this.m_oProcess.IsBackground = true;
			this.m_oProcess.Name = "Server Polling..";
			this.m_oProcess.Start();

			this.m_oTerminalProcess = new Thread(new ThreadStart(runTerminal));
			this.m_oTerminalProcess.IsBackground = true;
			this.m_oTerminalProcess.Name = "Terminal Polling..";
			this.m_oTerminalProcess.Start();
		}

		/// <summary>
		/// 닫기.
		/// </summary>
		public void Close()
		{
			if (m_oProcess!=null)
			{
				// Aborting ends the endless loops in run and runTerminal; as background threads
				// they also end with the process.
				m_oProcess.Abort();
			}

			if (this.m_oTerminalProcess!=null)
			{
				m_oTerminalProcess.Abort();
			}
		}

		/// <summary>
		/// 실행.
		/// </summary>
		private void run()
		{
			// The table reference is taken once, but Rows.Count is read on every pass, so rows
			// added later are still polled.
			CTable oTable = m_oParent.getTable();
			while(true)
			{
				try
				{
					this.m_bPolling = true;
					int nRequestCount = 0;
					for (int i=0; i < oTable.TableModel.Rows.Count; i++)
					{
						SummaryItem oSum = oTable.TableModel.Rows[i] as SummaryItem;
						if (oSum != null)
						{
							// Flags are cleared before sending, so any flag set afterwards comes
							// from this cycle's replies; dcServers clears call managers, servers
							// and trunks together.
							oSum.clearIcmpFlag(DeviceCategory.dcServers);
						
							// A category is polled when the form is visible, or when it is hidden
							// but the startup preferences enable both automatic polling and that
							// category.
							if (m_oParent.Visible || (((weltedex.comm.DServer)m_oServerNode.DS).Prefer.StartupAutomaticPoll && ((weltedex.comm.DServer)m_oServerNode.DS).Prefer.StartupPollCategoryCm))
							{
								// nRequestCount is passed through every call, so the 20-request
								// pacing in requestPing spans all categories and rows of the
								// cycle.
								nRequestCount = requestPing(oSum.CMs, nRequestCount);
							}

							if (m_oParent.Visible || (((weltedex.comm.DServer)m_oServerNode.DS).Prefer.StartupAutomaticPoll && ((weltedex.comm.DServer)m_oServerNode.DS).Prefer.StartupPollCategoryServer))
							{
								nRequestCount = requestPing(oSum.Servers, nRequestCount);
							}

							if (m_oParent.Visible || (((weltedex.comm.DServer)m_oServerNode.DS).Prefer.StartupAutomaticPoll && ((weltedex.comm.DServer)m_oServerNode.DS).Prefer.StartupPollCategoryTrunk))
							{
								nRequestCount = requestPing(oSum.Trunks, nRequestCount);
							}
						}
					}
					DebugView.Debug.println(DebugView.DEBUG_PING, "[icmp] PING(" + ((weltedex.comm.DServer)m_oServerNode.DS).Host + "-S) 전송완료! (" + nRequestCount.ToString() + ")");

					DebugView.Debug.println(DebugView.DEBUG_PING, "[icmp] PING(" + ((weltedex.comm.DServer)m_oServerNode.DS).Host + "-S) 응답대기 Wait.. " + ((weltedex.comm.DServer)m_oServerNode.DS).Prefer.PollTimeout.ToString() + "sec");

					// PollTimeout is in seconds; a value of 5 sleeps 5000 ms while replies are
					// handled on callback threads.
					Thread.Sleep(((weltedex.comm.DServer)m_oServerNode.DS).Prefer.PollTimeout*1000);
					
					// The recount runs after the wait so rows show the replies received so far;
					// every table of every row is recounted, terminals included.
					updateSummaryAll();

					this.m_oParent.updateTotal();

					// The retry runs on its own thread and overlaps the interval sleep below; the
					// object is not kept.
					RetryPoll oRetry = new RetryPoll(this, m_oParent, DeviceCategory.dcServers);
				}
				catch(Exception e)
				{
					DebugView.Debug.println(e.ToString());
				}
				finally
				{
					m_bPolling = false;
					
				}

				DebugView.Debug.println(DebugView.DEBUG_PING, "[icmp] PING(" + ((weltedex.comm.DServer)m_oServerNode.DS).Host + "-S) 전송대기 Wait.. " + ((weltedex.comm.DServer)m_oServerNode.DS).Prefer.PollServerInterval.ToString() + "sec");

				// PollServerInterval is in seconds and counts from the end of the cycle, so one
				// full period is timeout plus interval, for example 5 + 60 = 65 s.
				Thread.Sleep(((weltedex.comm.DServer)m_oServerNode.DS).Prefer.PollServerInterval*1000);
			}
		}

		/// <summary>
		/// 단말 Polling 실행.
		/// </summary>
		private void runTerminal()
		{
			CTable oTable = m_oParent.getTable();
			while(true)
			{
				try
				{
					this.m_bPolling = true;
					int nRequestCount = 0;
					for (int i=0; i < oTable.TableModel.Rows.Count; i++)
					{
						SummaryItem oSum = oTable.TableModel.Rows[i] as SummaryItem;
						if (oSum != null)
						{
							// Only terminal flags are cleared here, so the server thread's results
							// are left untouched.
							oSum.clearIcmpFlag(DeviceCategory.dcTerminal);

							if (m_oParent.Visible || (((weltedex.comm.DServer)m_oServerNode.DS).Prefer.StartupAutomaticPoll && ((weltedex.comm.DServer)m_oServerNode.DS).Prefer.StartupPollCategoryTerminal))
							{
								nRequestCount = requestPing(oSum.Terminals, nRequestCount);
							}
						}
					}
					DebugView.Debug.println(DebugView.DEBUG_PING, "[icmp] PING(" + ((weltedex.comm.DServer)m_oServerNode.DS).Host + "-T) 전송완료! (" + nRequestCount.ToString() + ")");

					DebugView.Debug.println(DebugView.DEBUG_PING, "[icmp] PING(" + ((weltedex.comm.DServer)m_oServerNode.DS).Host + "-T) 응답대기 Wait.. " + ((weltedex.comm.DServer)m_oServerNode.DS).Prefer.PollTimeout.ToString() + "sec");

					Thread.Sleep(((weltedex.comm.DServer)m_oServerNode.DS).Prefer.PollTimeout*1000);
					
					updateSummaryAll();

					this.m_oParent.updateTotal();

					// The terminal retry pings only the terminal tables.
					RetryPoll oRetry = new RetryPoll(this, m_oParent, DeviceCategory.dcTerminal);
				}
				catch(Exception e)
				{
					DebugView.Debug.println(e.ToString());
				}
				finally
				{
						m_bPolling = false;
					
				}

				DebugView.Debug.println(DebugView.DEBUG_PING, "[icmp] PING(" + ((weltedex.comm.DServer)m_oServerNode.DS).Host + "-T) 전송대기 Wait.. " + ((weltedex.comm.DServer)m_oServerNode.DS).Prefer.PollTerminalInterval.ToString() + "sec");
				
				Thread.Sleep(((weltedex.comm.DServer)m_oServerNode.DS).Prefer.PollTerminalInterval*1000);
			}
		}

		/// <summary>
		/// Ping 전송 요청.
		/// </summary>
		/// <param name="oDevHash"></param>
		/// <param name="nRequestCount"></param>
		public int requestPing(Hashtable oDevHash, int nRequestCount)
		{
			// A plain poll sends to every device that has an address.
			return requestPing(oDevHash, nRequestCount, false);
		}

		/// <summary>
		/// Ping 전송 요청 (재전송 여부 지정).
		/// </summary>
		/// <param name="oDevHash"></param>
		/// <param name="nRequestCount"></param>
		/// <param name="isRetry"></param>
		/// <returns></returns>
		public int requestPing(Hashtable oDevHash, int nRequestCount, bool isRetry)
		{
			// Walks the table's values and skips entries that are not DeviceItems or have an empty
			// IpAddr; on retry it also skips devices that already answered. It returns the running
			// count so callers can chain calls.
			IDictionaryEnumerator dic = oDevHash.GetEnumerator();
			while(dic.MoveNext())
			{
				DeviceItem oDev = dic.Value as DeviceItem;
				if (oDev != null)
				{
					if (oDev.IpAddr.CompareTo("")!=0)
					{
						if (isRetry && oDev.IsIcmpReceived)
						{
							continue;
						}

						// Pauses 100 ms before every 20th request, counted from the value passed
						// in; starting at 0, pauses come before requests 0, 20 and 40, so 45 sends
						// make three pauses.
						if (nRequestCount%20 == 0)
						{
							Thread.Sleep(100);
						}
						this.ping(oDev.IpAddr);
						nRequestCount++;
					}
				}
			}
			return nRequestCount;
		}

		/// <summary>
		/// 패킷전송.
		/// </summary>
		/// <param name="sIpAddr"></param>
		public void ping(string sIpAddr)
		{
			AutoResetEvent waiter = null;
			Ping pingSender = null;
			try
			{
				// A new Ping is created per address because one Ping instance cannot run two
				// SendAsync calls at once; the callback disposes it.
				pingSender = new Ping ();
				pingSender.PingCompleted += new PingCompletedEventHandler (PingCompletedCallback);
				
				waiter = new AutoResetEvent(false);
				
				// An address that IPAddress.Parse rejects throws here and is only logged, and no
				// ping is sent.
				IPAddress address = IPAddress.Parse(sIpAddr);

				// Create a buffer of 32 bytes of data to be transmitted.
				string sBuf = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
				byte [] buffer = System.Text.Encoding.ASCII.GetBytes (sBuf);

				// Wait 3 seconds for a reply.
				int timeout = 3000;
				
				// Set options for transmission:
				// The data can go through 64 gateways or routers
				// before it is destroyed, and the data packet
				// cannot be fragmented.
				PingOptions options = new PingOptions(64, true);
				
				DebugView.Debug.println(DebugView.DEBUG_PING, "[icmp] PING Send to " + sIpAddr);
				
				// Send the ping asynchronously.
				// Use the waiter as the user token.
				pingSender.SendAsync(address, timeout, buffer, options, waiter);
				
				// The waiter is passed as the user token so the callback can close it; Set does
				// not block, so ping returns right after sending.
				waiter.Set();
			}
			catch(Exception e)
			{
				DebugView.Debug.println("(" + sIpAddr + ") " + e.ToString());
			}
		}
		
		/// <summary>
		/// 수신 함수.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PingCompletedCallback (object sender, PingCompletedEventArgs e)
		{
			// Runs once per completed ping; a cancelled or failed ping is only logged, and only a
			// Success reply reaches received.
			try
			{
				// If the operation was canceled, log it.
				if (e.Cancelled)
				{
					DebugView.Debug.println(DebugView.DEBUG_PING, "[icmp] Ping canceled.");
				}

				// If an error occurred, log the exception.
				if (e.Error != null)
				{
					DebugView.Debug.println(DebugView.DEBUG_PING, "[icmp] Ping failed: \r\n" + e.Error.ToString ());
				}

				PingReply reply = e.Reply;

				if (reply != null && reply.Status == IPStatus.Success)
				{
					DebugView.Debug.println(DebugView.DEBUG_PING, "[icmp] Reply from " + reply.Address.ToString () + " time=" + reply.RoundtripTime + "ms");
					// The reply address string is matched against the SummaryItem table keys,
					// which are the DeviceItems' IpAddr values.
					received(reply.Address.ToString());
				}
				
			}
			catch (Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
			}
			finally
			{
				try
				{
					// The Ping created in ping is disposed whether or not the reply succeeded, and
					// the waiter passed as user token is closed.
					Ping pingSender = (Ping)sender;
					pingSender.Dispose ();
					
					if ((AutoResetEvent)e.UserState != null)
					{
						//Close 사유 : 리소스 반복 . 원인인 1순위<- 역시.. 얘로 인해서 +_+  포트가 누락되서 반환이 되지 않는다.
						((AutoResetEvent)e.UserState).Close ();
					}
				}
				catch (Exception ex)
				{
					DebugView.Debug.println(ex.ToString());
				}
			}
		}

		/// <summary>
		/// 응답.
		/// </summary>
		/// <param name="sIpAddress"></param>
		private void received(string sIpAddress)
		{
			// Searches every row and all four tables, so an address held in several tables or rows
			// marks each of those items. The flag set here is what getDevRspCount counts on the
			// next update.
			CTable oTable = m_oParent.getTable();
			bool isExist = false;
			for (int i=0; i < oTable.TableModel.Rows.Count; i++)
			{
				SummaryItem oSum = oTable.TableModel.Rows[i] as SummaryItem;
				if (oSum != null)
				{
					DeviceItem oDev = null;
					if (oSum.Terminals.ContainsKey(sIpAddress))
					{
						oDev = oSum.Terminals[sIpAddress] as DeviceItem;
						if (oDev != null)
						{
							oDev.IsIcmpReceived = true;
							oDev.updateKeepAlive();
							isExist = true;
						}
					}
								
					if (oSum.Servers.ContainsKey(sIpAddress))
					{
						oDev = oSum.Servers[sIpAddress] as DeviceItem;
						if (oDev != null)
						{
							oDev.IsIcmpReceived = true;
							oDev.updateKeepAlive();
							isExist = true;
						}
					}
								
					if (oSum.Trunks.ContainsKey(sIpAddress))
					{
						oDev = oSum.Trunks[sIpAddress] as DeviceItem;
						if (oDev != null)
						{
							oDev.IsIcmpReceived = true;
							oDev.updateKeepAlive();
							isExist = true;
						}
					}
					
					if (oSum.CMs.ContainsKey(sIpAddress))
					{
						oDev = oSum.CMs[sIpAddress] as DeviceItem;
						if (oDev != null)
						{
							oDev.IsIcmpReceived = true;
							oDev.updateKeepAlive();
							isExist = true;
						}
					}
				}
			}

			// Replies from an address that no row holds are only logged.
			if (!isExist)
			{
				DebugView.Debug.println(DebugView.DEBUG_PING, "[icmp] (" + sIpAddress + ") Device is not found!");
			}
		}

		/// <summary>
		/// Summary 목록 전체 Update.
		/// </summary>
		private void updateSummaryAll()
		{
			// Calls update on each row, which recounts every table and repaints all five count
			// cells.
			CTable oTable = m_oParent.getTable();
			for (int i=0; i < oTable.TableModel.Rows.Count; i++)
			{
				SummaryItem oSum = oTable.TableModel.Rows[i] as SummaryItem;
				if (oSum != null)
				{
					oSum.update();
				}
			}
		}

		/// <summary>
		/// Summary 목록 Update.
		/// </summary>
		/// <param name="sIpAddress"></param>
		private void updateSummary(string sIpAddress)
		{
			// Recounts only the rows that hold the address; a row holding it in several tables is
			// updated once per table.
			CTable oTable = m_oParent.getTable();
			for (int i=0; i < oTable.TableModel.Rows.Count; i++)
			{
				SummaryItem oSum = oTable.TableModel.Rows[i] as SummaryItem;
				if (oSum != null)
				{
					if (oSum.Terminals.ContainsKey(sIpAddress))
					{
						oSum.update();
					}
								
					if (oSum.Servers.ContainsKey(sIpAddress))
					{
						oSum.update();
					}
								
					if (oSum.Trunks.ContainsKey(sIpAddress))
					{
						oSum.update();
					}
					
					if (oSum.CMs.ContainsKey(sIpAddress))
					{
						oSum.update();
					}
				}
			}
			
		}
	}
}
