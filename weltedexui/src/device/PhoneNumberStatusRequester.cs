/*
 * Fetches the per-address registration status for one proxy terminal on a background thread and
 * passes the result to subscribers of OnAddressStatusReceived. request starts the thread. Execute
 * then queries the call-manager connections of the server node and parses the first usable reply
 * into an address-to-status table.
 */
using System;
using System.Collections;
using System.Threading;
using weltedex.share;
using weltedex.debug;

namespace weltedex.ui.device
{
	/// <summary>
	/// 전화번호별 등록상태 요청 및 수신.
	/// </summary>
	public class PhoneNumberStatusRequester
	{
		public event StatusResposeHandler OnAddressStatusReceived;

		private MenuNode m_oServerNode = null;
		private string m_sProxyTerminalId = "";

		/// <summary>
		/// 생성자.
		/// </summary>
		/// <param name="oServerNode"></param>
		/// <param name="proxyTerminalId"></param>
		public PhoneNumberStatusRequester(MenuNode oServerNode, string proxyTerminalId)
		{
			m_oServerNode = oServerNode;
			m_sProxyTerminalId = proxyTerminalId;
		}

		/// <summary>
		/// 요청.
		/// </summary>
		public void request()
		{
			// Execute runs on a background thread, so request returns at once; the event is raised
			// on that thread, not on the caller's.
			Thread oThread = new Thread(new ThreadStart(Execute));
			oThread.IsBackground = true;
			oThread.Name = "request.. phonenumber status";
			oThread.Start();
		}

		/// <summary>
		/// 요청 원격명령어 Send.
		/// </summary>
		/// <returns></returns>
		private void Execute()
		{
			try
			{
				Hashtable oAddressHash = new Hashtable();
				// 이벤트 로거 연결 리스트 얻기.
				weltedex.sscp.provider.SscpCmProvider[] oCmProviderList = ((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.getCmSscpConnections();

				for (int i=0; i < oCmProviderList.Length; i++)
				{
					if (oCmProviderList[i].isSyncConnected())
					{
						weltedex.sscp.manager.SSCPResult oReturn = oCmProviderList[i].sendCli("show call-manager domain sip-server session http " + this.m_sProxyTerminalId);
						if (oReturn != null && oReturn.ResultText.Trim().Length > 0)
						{
							// A connection that does not know the command is skipped, and the next
							// one is tried.
							if (oReturn.ResultText.IndexOf("Unknown command") > -1)
							{
								continue;
							}

							// The reply is read as '_'-separated 'key:value' entries; for example
							// 'a:1_b:2' gives a→1 and b→2. Entries without a colon are dropped, a
							// repeated key keeps its first value, and text after a second colon is
							// ignored.
							string[] sDatas = oReturn.ResultText.Trim().Split('_');
							for (int j=0; j < sDatas.Length; j++)
							{
								string[] sAddr = sDatas[j].Split(':');
								if (sAddr.Length > 1)
								{
									if (!oAddressHash.ContainsKey(sAddr[0]))
									{
										oAddressHash.Add(sAddr[0], sAddr[1]);
									}
								}
							}

							// Only the first connection that returns non-empty text is used.
							break;
						}
					}
				}

				// Subscribers are notified only when at least one entry was parsed.
				if (oAddressHash.Count > 0)
				{
					this.OnAddressStatusReceived(oAddressHash);
				}
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
		}
	}
}
