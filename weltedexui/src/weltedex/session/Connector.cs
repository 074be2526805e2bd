/*
 * Opens one SSCP session to a device in the background. Creating a Connector starts a thread that
 * picks a provider class from the device's model type. The thread registers that provider in the
 * server's shared Connections table under a key built from the model type id and the host, then
 * connects, binds and logs the outcome. If the key is already present, the new provider is
 * disposed instead, so each model and host pair keeps a single session. Errors are caught and
 * logged on the thread and never reach the caller.
 */
using System;
using System.Threading;

using weltedex.sscp;

namespace weltedex.session
{
	internal class Connector
	{
		private SscpServerConnector m_oParent;
		private weltedex.share.MenuNode m_oServerNode;
		private comm.ConnectInfo m_oConnInfo;

		private Thread m_oConnectorProcess;

		public Connector(SscpServerConnector oParent, weltedex.share.MenuNode oServerNode, comm.ConnectInfo oConn)
		{
			m_oParent = oParent;
			m_oServerNode = oServerNode;
			m_oConnInfo = oConn;

			// The thread starts inside the constructor, so the caller has nothing further to call.
			// As a background thread it does not keep the process alive, and its name carries the
			// host for debugging.
			m_oConnectorProcess = new Thread(new ThreadStart(this.execute));
			m_oConnectorProcess.IsBackground = true;
			m_oConnectorProcess.Name = "connector_" + m_oConnInfo.Host;
			m_oConnectorProcess.Start();
		}

		private void execute()
		{
            weltedex.sscp.provider.SscpProvider oSscpProvider = null;

			try
			{
				switch( m_oConnInfo.Model )
				{
					case comm.ModelType.mtCallManager:
						// Only the call manager provider uses the port one above SscpPort, so 5061
						// becomes 5062 here. The other models use the port as given.
						oSscpProvider = new weltedex.sscp.provider.SscpCmProvider(m_oConnInfo.Host, m_oConnInfo.SscpPort+1);
						break;
					case comm.ModelType.mtMedia:
						oSscpProvider = new weltedex.sscp.provider.SscpMediaProvider(m_oConnInfo.Host, m_oConnInfo.SscpPort);
						break;
					case comm.ModelType.mtPresence:
						oSscpProvider = new weltedex.sscp.provider.SscpPresenceProvider(m_oConnInfo.Host, m_oConnInfo.SscpPort);
						break;
					case comm.ModelType.mtUms:
						oSscpProvider = new weltedex.sscp.provider.SscpUmsProvider(m_oConnInfo.Host, m_oConnInfo.SscpPort);
						break;
					case comm.ModelType.mtMcu:
						oSscpProvider = new weltedex.sscp.provider.SscpMcuProvider(m_oConnInfo.Host, m_oConnInfo.SscpPort);
						break;
					case comm.ModelType.mtRtpProxy:
						oSscpProvider = new weltedex.sscp.provider.SscpRtpProxyProvider(m_oConnInfo.Host, m_oConnInfo.SscpPort);
						break;
					case comm.ModelType.mtRecording:
						oSscpProvider = new weltedex.sscp.provider.SscpRecordingProvider(m_oConnInfo.Host, m_oConnInfo.SscpPort);
						break;
					case comm.ModelType.mtIvr:
						oSscpProvider = new weltedex.sscp.provider.SscpIvrProvider(m_oConnInfo.Host, m_oConnInfo.SscpPort);
						break;
					case comm.ModelType.mtTranscoding:
						oSscpProvider = new weltedex.sscp.provider.SscpTranscodingProvider(m_oConnInfo.Host, m_oConnInfo.SscpPort);
						break;
				}

				// A model type not listed above leaves the provider null, and the thread ends
				// without connecting or logging anything.
				if( oSscpProvider != null )
				{
					int nId = comm.DeviceFactory.getModelTypeId(m_oConnInfo.Model);

					oSscpProvider.OnSscpDebugMessageReceived += new weltedex.sscp.provider.SscpDebugHandler(m_oParent.OnSscpDebugMessageReceived);

					// The key joins the model type id and the host with an underscore, so the same
					// host under two model types gets two separate entries.
					if( !((comm.DServer)m_oServerNode.DS).SscpConnector.Connections.ContainsKey(nId+"_"+m_oConnInfo.Host) )
					{
						// Other Connector threads share this table, so the add is done under its
						// lock.
						lock( ((comm.DServer)m_oServerNode.DS).SscpConnector.Connections )
						{
							((comm.DServer)m_oServerNode.DS).SscpConnector.Connections.Add(nId+"_"+m_oConnInfo.Host, oSscpProvider);
						}

                        // The provider is registered before it connects, so it remains in the
                        // table even if connect or binding throws below.
                        oSscpProvider.connect();

                        // Model type ids 12 and 13 also pass the DServer's host and port when
                        // binding; all other models bind with the local host alone.
                        if (nId == 12 || nId == 13)
                        {
                            oSscpProvider.beginBinding(comm.Common.GetLocalHost(), ((comm.DServer)m_oServerNode.DS).Host, ((comm.DServer)m_oServerNode.DS).Port);
                            oSscpProvider.binding(comm.Common.GetLocalHost(), ((comm.DServer)m_oServerNode.DS).Host, ((comm.DServer)m_oServerNode.DS).Port);
                        }
                        else
                        {
                            oSscpProvider.beginBinding(comm.Common.GetLocalHost());
                            oSscpProvider.binding(comm.Common.GetLocalHost());
                        }

                        weltedex.debug.DebugView.Debug.println(weltedex.debug.DebugView.DEBUG, "[session] Connector.binding ok! (" + m_oConnInfo.Host + ":" + m_oConnInfo.SscpPort.ToString() + ")");
					}
					else
					{
						weltedex.debug.DebugView.Debug.println(weltedex.debug.DebugView.DEBUG, "[session] Connector.session inuse.. (" + nId + "_" + m_oConnInfo.Host + ":" + m_oConnInfo.SscpPort.ToString() + ")");
                        // The duplicate provider never connected, and it is released here.
                        oSscpProvider.Dispose();
					}
				}
			}
			catch( Exception ex )
			{
				weltedex.debug.DebugView.Debug.println(weltedex.debug.DebugView.DEBUG, "[session] Connector.execute(): [" + m_oConnInfo.Host + ":" + m_oConnInfo.SscpPort.ToString() + "] " + ex.Message);
			}
		}
	}
}
