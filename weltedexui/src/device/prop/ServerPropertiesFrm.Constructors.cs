/*
 * Builds the server properties dialog from the server node's LDAP connection. The base constructor
 * fills the device pool, bell and option combos. The add-MCU constructor keeps only the General
 * and MCU tabs and preselects the first MCU model found. The edit constructor reads the device
 * entry by DN, fills fields from its attributes and apatProps tokens, and builds the interface
 * list with embedded check boxes. It then adds a tab and loads a profile for each profile
 * reference present, and its finally block opens SSCP connections for the tabs shown then. The
 * model-type constructor runs all of that first and only afterwards rebuilds the tabs for one
 * model.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.share.control;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.ui.device;

using ListViewEmbeddedControls;
using weltedex.debug;

namespace weltedex.ui.device.prop
{
	public partial class ServerPropertiesFrm : System.Windows.Forms.Form
	{
		#region private members
		
		/// <summary>
		/// DS is cast to DServer everywhere to reach Ldap and SscpConnector, so this node is
		/// assigned in the base constructor before any of those uses.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode = null;
		/// <summary>
		/// Defaults to ctModify; only the add-MCU constructor assigns another value.
		/// </summary>
		private weltedex.comm.ContentType m_oContentType = weltedex.comm.ContentType.ctModify;

		/// <summary>
		/// Set either from the MCU model search or from the device's apatModel attribute; tbModel
		/// shows only its RDN value.
		/// </summary>
		private string m_sModelDn = "";
		/// <summary>
		/// Stays empty when the form is built by the add-MCU constructor.
		/// </summary>
		private string m_sDeviceDn = "";
		/// <summary>
		/// Each profile DN is filled only when the device entry carries the matching ProfileRef
		/// attribute, and stays empty otherwise.
		/// </summary>
		private string m_sCmProfileDn = "";
		private string m_sMcuProfileDn = "";
		private string m_sPsProfileDn = "";
		private string m_sMediaProfileDn = "";
		private string m_sUmsProfileDn = "";
		private string m_sRtpProxyProfileDn = "";
		private string m_sRecordingProfileDn = "";
		private string m_sIvrProfileDn = "";
		private string m_sTransProfileDn = "";
		private string m_sUmsOldProps = "";
		
		private weltedex.sscp.provider.SscpProvider m_oProvider = null;
		/// <summary>
		/// Each provider is set by loadSscpConnections only when its tab is present at that moment,
		/// and stays null otherwise.
		/// </summary>
		private weltedex.sscp.provider.SscpMcuProvider m_oMcuProvider = null;
		private weltedex.sscp.provider.SscpPresenceProvider m_oPsProvider = null;
		private weltedex.sscp.provider.SscpMediaProvider m_oMediaProvider = null;
		private weltedex.sscp.provider.SscpUmsProvider m_oUmsProvider = null;
		private weltedex.sscp.provider.SscpRtpProxyProvider m_oRtpProxyProvider = null;
		private weltedex.sscp.provider.SscpRecordingProvider m_oRecordingProvider = null;
		private weltedex.sscp.provider.SscpIvrProvider m_oIvrProvider = null;
		private weltedex.sscp.provider.SscpTranscodingProvider m_oTranscodingProvider = null;
		private weltedex.sscp.provider.SscpCmProvider m_oCmProvider = null;
		
		private System.Collections.Hashtable m_oStatusTypeList = new Hashtable();
		#endregion
		
		#region constructors
		/// <summary>
		/// InitializeComponent must run first because every loader below fills controls it creates.
		/// </summary>
		public ServerPropertiesFrm( weltedex.share.MenuNode oServerNode )
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			// 서버의 기본 정보 설정
			m_oServerNode = oServerNode;
			// The pool items are ListObject entries whose GetId is later matched against
			// apatDevicePoolId, so this list must exist before the edit constructor selects an
			// entry.
			DeviceFactory.loadDevicePoolCombo( ((DServer)m_oServerNode.DS).Ldap, ref cbDevicePool );
			m_oDistinctiveRing.LoadBellList( ((DServer)m_oServerNode.DS).Ldap );
			InitCIDShowType();
			InitCACCombo();
			InitResponseCombo();
			InitLanguageCombo();
		}

		/// <summary>
		/// Add MCU Server of the server list: the General and MCU tabs, and OK creates the device.
		/// </summary>
		public ServerPropertiesFrm( weltedex.share.MenuNode oServerNode, weltedex.comm.ContentType oContentType )
			: this( oServerNode )
		{
			m_oContentType = oContentType;
			// Clearing drops every designer tab, so only General and MCU remain.
			this.tcServer.TabPages.Clear();
			this.tcServer.TabPages.Add( tpGeneral );
			this.tcServer.TabPages.Add( tpMcu );
			// Searches under Common.PATH_DEVICE_MODEL for apocModel entries whose apatModelT
			// equals Common.AP_MODEL_MCU.
			ArrayList oModels = ((DServer)m_oServerNode.DS).Ldap.searchDirectory( "(&(objectClass=apocModel)(apatModelT=" + Common.AP_MODEL_MCU + "))", Common.PATH_DEVICE_MODEL );
			// Only the first result is used; with no result m_sModelDn stays empty and tbModel
			// keeps its text.
			if( oModels.Count > 0 )
			{
				m_sModelDn = ((CLdapEntry)oModels[0]).getDn();
				this.tbModel.Text = Common.GetRdnValue( m_sModelDn );
			}
		}

		/// <summary>
		/// Chains to the edit constructor, so field loading, its finally block and the SSCP
		/// connections all finish before the tabs are rebuilt here. Those connections follow the
		/// tabs added from profile references, not this model type.
		/// </summary>
		public ServerPropertiesFrm( weltedex.share.MenuNode oServerNode, string sDn, weltedex.comm.ModelType oModelType ) 
			: this( oServerNode, sDn )
		{
			// Tab clear
			this.tcServer.TabPages.Clear();
			// After the rebuild only General, at most one model tab and Status remain; tabs added
			// from profile references are dropped.
			this.tcServer.TabPages.Add( tpGeneral );
			
			// Tab add 
			switch( oModelType )
			{
				case weltedex.comm.ModelType.mtCallManager :
					this.tcServer.TabPages.Add( tpCm );
					break;
				case weltedex.comm.ModelType.mtMcu :
					this.tcServer.TabPages.Add( tpMcu );
					break;
				case weltedex.comm.ModelType.mtMedia :
					this.tcServer.TabPages.Add( tpMedia );
					break;
				case weltedex.comm.ModelType.mtPresence :
					this.tcServer.TabPages.Add( tpPresence );
					break;
				case weltedex.comm.ModelType.mtRtpProxy :
					this.tcServer.TabPages.Add( tpRtpProxy );
					break;
				case weltedex.comm.ModelType.mtUms :
					this.tcServer.TabPages.Add( tpUms );
					break;
				case weltedex.comm.ModelType.mtRecording :
					this.tcServer.TabPages.Add( tpRecording );
					break;
				case weltedex.comm.ModelType.mtIvr :
					this.tcServer.TabPages.Add( tpIvr );
					break;
				case weltedex.comm.ModelType.mtTranscoding :
					this.tcServer.TabPages.Add( tpTranscoding );
					break;
				// Both mtRtpProxy and mtRTPProxy map to tpRtpProxy; any model type not listed adds
				// no model tab.
				case weltedex.comm.ModelType.mtRTPProxy :
					this.tcServer.TabPages.Add( tpRtpProxy );
					break;
			}
			this.tcServer.TabPages.Add( tpStatus );
			
			// Select first tab
			this.tcServer.SelectedTab = tpGeneral;
		}

		/// <summary>
		/// Edit constructor: loads the entry at sDn and shows one tab per profile reference found
		/// on it.
		/// </summary>
		public ServerPropertiesFrm( weltedex.share.MenuNode oServerNode, string sDn ) 
			: this( oServerNode )
		{
			// 장비 정보를 갖는 DN 정보
			m_sDeviceDn = sDn;

			// Tab clear
			this.tcServer.TabPages.Clear();
			// General comes first; profile tabs follow in the fixed order of the checks below, and
			// Status is added last in the finally block.
			this.tcServer.TabPages.Add( tpGeneral );
			
			// 서버 정보 설정
			try
			{
				// Each control is set only when its attribute key is present; otherwise it keeps
				// the value the designer gave it.
				Hashtable oDeviceInfo = ((DServer)m_oServerNode.DS).Ldap.getProperty( sDn );
				if( oDeviceInfo.ContainsKey( "cn" ) == true )
				{
					this.tbServerName.Text = ((CAttribute)oDeviceInfo["cn"]).Value;
				}
				if( oDeviceInfo.ContainsKey( "description" ) == true )
				{
					this.tbDescription.Text = ((CAttribute)oDeviceInfo["description"]).Value;
				}
				if( oDeviceInfo.ContainsKey( "apatModel" ) == true )
				{
					m_sModelDn = ((CAttribute)oDeviceInfo["apatModel"]).Value;
					this.tbModel.Text = Common.GetRdnValue( m_sModelDn );
				}
				if( oDeviceInfo.ContainsKey( "apatDevicePoolId" ) == true )
				{
					// Int32.Parse throws on a non-numeric value, which jumps to the catch and
					// skips every attribute read after this one. With no matching item the
					// selection is left unchanged.
					string sDeviceSrvCd = ((CAttribute)oDeviceInfo["apatDevicePoolId"]).Value;
					for( int i=0; i<this.cbDevicePool.Items.Count; i++ )
					{
						ListObject oItem = (ListObject)this.cbDevicePool.Items[i];
						if( oItem.GetId() == Int32.Parse( sDeviceSrvCd ) )
						{
							this.cbDevicePool.SelectedIndex = i;
							break;
						}
					}
				}
				if( oDeviceInfo.ContainsKey( "apatMac" ) == true )
				{
					this.tbMacAddress.Text = ((CAttribute)oDeviceInfo["apatMac"]).Value;
				}
				if( oDeviceInfo.ContainsKey( "apatVersion" ) == true )
				{
					this.tbVersion.Text = ((CAttribute)oDeviceInfo["apatVersion"]).Value;
				}
				if( oDeviceInfo.ContainsKey( "apatProps" ) == true )
				{
					// 서버 환경을 설정
					string sProperty = ((CAttribute)oDeviceInfo["apatProps"]).Value;
					// CAttributeToken parses the apatProps string so that its Name table maps keys
					// such as http.port to their values.
					CAttributeToken oProperty = new CAttributeToken( sProperty );
					
					// HTTP
					if( oProperty.Name.ContainsKey( "http.id" ) == true )
					{
						tbUserId.Text = oProperty.Name["http.id"].ToString();
					}
					if( oProperty.Name.ContainsKey( "http.pwd" ) == true )
					{
						tbUserPwd.Text = oProperty.Name["http.pwd"].ToString();
					}
					if( oProperty.Name.ContainsKey( "http.port" ) == true )
					{
						tbHttpPort.Text = oProperty.Name["http.port"].ToString();
					}
					if( oProperty.Name.ContainsKey( "http.auth" ) == true )
					{
						// A present flag first resets the box, then compares case-insensitively:
						// "true" or "True" checks it, while "yes" or "1" leave it unchecked.
						string sTemp = oProperty.Name["http.auth"].ToString();
						ckHttpAuth.Checked = false;
						if( sTemp.ToUpper().CompareTo("TRUE") == 0 )
						{
							ckHttpAuth.Checked = true;
						}
					}

					// FTP
					if( oProperty.Name.ContainsKey( "ftp.ctrl.port" ) == true )
					{
						tbFtpCtrlPort.Text = oProperty.Name["ftp.ctrl.port"].ToString();
					}
					if( oProperty.Name.ContainsKey( "ftp.passive" ) == true )
					{
						string sTemp = oProperty.Name["ftp.passive"].ToString();
						ckFtpPassiveMode.Checked = false;
						if( sTemp.ToUpper().CompareTo("TRUE") == 0 )
						{
							ckFtpPassiveMode.Checked = true;
						}
					}
				}
				if( oDeviceInfo.ContainsKey( "apatNetDomain" ) == true )
				{
					// apatNetDomain is multi-valued; each value is one interface token that can
					// yield an IPv4 row, an IPv6 row, or both.
					ArrayList oList = ((CAttribute)oDeviceInfo["apatNetDomain"]).getValues();

					// IP의 "IPv4", "IPv6" 속성 보여줌
					for( int i=0; i<oList.Count; i++ )
					{
						CAttributeToken oToken = new CAttributeToken( oList[i].ToString() );
						// Columns 0 to 2 hold name, address and IP type; columns 3 and 4 receive
						// the embedded check boxes from appendRadioButton.
						string[] sItem = new string[5];
						weltedex.share.MnmItem oIPItem=null;
						bool bDefault = false;
						if( oToken.Name.ContainsKey( "name" ) == true )
						{
							sItem[0] = oToken.Name["name"].ToString();
						}
						// An ip key with an empty value adds no row.
						if( oToken.Name.ContainsKey( "ip" ) == true &&
							oToken.Name["ip"].ToString().CompareTo("") != 0 )
						{
							sItem[1] = oToken.Name["ip"].ToString();
							sItem[2] = "IPv4";
							oIPItem = new weltedex.share.MnmItem(sItem);
							if( oToken.Name.ContainsKey( "term.id" ) == true )
							{
								oIPItem.Id = oToken.Name["term.id"].ToString();
							}
							oIPItem.Type = Common.IP_IPv4;
							this.lvInterface.Items.Add( oIPItem );
							// Only the first token (i == 0) can supply the default row.
							if( i== 0 )
							{
								bDefault = true;
							}
							// Called after Items.Add because appendRadioButton places its controls
							// by oIPItem.Index.
							appendRadioButton( oIPItem, oToken.Name, bDefault );
						}
						if( oToken.Name.ContainsKey( "ip6" ) == true &&
							oToken.Name["ip6"].ToString().CompareTo("") != 0 )
						{
							sItem[1] = oToken.Name["ip6"].ToString();
							sItem[2] = "IPv6";
							oIPItem = new weltedex.share.MnmItem(sItem);
							if( oToken.Name.ContainsKey( "term6.id" ) == true )
							{
								oIPItem.Id = oToken.Name["term6.id"].ToString();
							}
							oIPItem.Type = Common.IP_IPv6;
							this.lvInterface.Items.Add( oIPItem );
							// Trace for i = 0: with both ip and ip6 the IPv4 row takes the default
							// and the IPv6 row gets false; with only ip6 the IPv6 row gets true.
							// For every i > 0 the value is false.
							if( i==0 && !bDefault )
							{
								bDefault = true;
							}
							else
							{
								bDefault = false;
							}
							appendRadioButton( oIPItem, oToken.Name, bDefault );
						}
					}
				}

				// CM, MCU, PS, Media Profile
				string sProfileDn;
				// For each reference found, the tab is added, the DN kept and the profile loaded;
				// an exception in a loader skips every later reference.
				if( oDeviceInfo.ContainsKey( "cmatCmProfileRef" ) == true )
				{
					sProfileDn = ((CAttribute)oDeviceInfo["cmatCmProfileRef"]).Value;
					tcServer.TabPages.Add( this.tpCm );
					m_sCmProfileDn = sProfileDn;
					loadCmProfile( sProfileDn );
				}
				if( oDeviceInfo.ContainsKey( "confatProfileRef" ) == true )
				{
					sProfileDn = ((CAttribute)oDeviceInfo["confatProfileRef"]).Value;
					tcServer.TabPages.Add( this.tpMcu );
					m_sMcuProfileDn = sProfileDn;
					loadMcuProfile( sProfileDn );
				}
				if( oDeviceInfo.ContainsKey( "psatProfileRef" ) == true )
				{
					sProfileDn = ((CAttribute)oDeviceInfo["psatProfileRef"]).Value;
					tcServer.TabPages.Add( this.tpPresence );
					m_sPsProfileDn = sProfileDn;
					loadPsProfile( sProfileDn );
				}
				if( oDeviceInfo.ContainsKey( "mdatProfileRef" ) == true )
				{
					sProfileDn = ((CAttribute)oDeviceInfo["mdatProfileRef"]).Value;
					tcServer.TabPages.Add( this.tpMedia );
					m_sMediaProfileDn = sProfileDn;
					loadMediaProfile( sProfileDn );
				}
				if( oDeviceInfo.ContainsKey( "umatProfileRef" ) == true )
				{
					sProfileDn = ((CAttribute)oDeviceInfo["umatProfileRef"]).Value;
					tcServer.TabPages.Add( this.tpUms );
					m_sUmsProfileDn = sProfileDn;
					loadUmsProfile( sProfileDn );
				}
				if( oDeviceInfo.ContainsKey( "rpatProfileRef" ) == true )
				{
					sProfileDn = ((CAttribute)oDeviceInfo["rpatProfileRef"]).Value;
					tcServer.TabPages.Add( this.tpRtpProxy );
					m_sRtpProxyProfileDn = sProfileDn;
					loadRtpProxyProfile( sProfileDn );
				}
				if( oDeviceInfo.ContainsKey( "recatProfileRef" ) == true )
				{
					sProfileDn = ((CAttribute)oDeviceInfo["recatProfileRef"]).Value;
					tcServer.TabPages.Add( tpRecording );
					m_sRecordingProfileDn = sProfileDn;
					loadRecordingProfile( sProfileDn );
				}
				if( oDeviceInfo.ContainsKey( "ivratProfileRef" ) == true )
				{
					sProfileDn = ((CAttribute)oDeviceInfo["ivratProfileRef"]).Value;
					tcServer.TabPages.Add( tpIvr );
					m_sIvrProfileDn = sProfileDn;
					loadIvrProfile( sProfileDn );
				}
				if( oDeviceInfo.ContainsKey( "transatProfileRef" ) == true )
				{
					sProfileDn = ((CAttribute)oDeviceInfo["transatProfileRef"]).Value;
					tcServer.TabPages.Add( tpTranscoding );
					m_sTransProfileDn = sProfileDn;
					loadTranscodingProfile( sProfileDn );
				}
			}
			catch( System.Exception oError )
			{
				// The error is logged and shown, and construction continues into the finally
				// block.
				DebugView.Debug.println(oError.ToString());
				MessageBox.Show( this, oError.Message, "Error",
					MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
			finally
			{
				// The finally block runs after an error too, so Status, first-tab selection,
				// connections and license info are set up either way.
				this.tcServer.TabPages.Add( this.tpStatus );
				// Select first tab
				this.tcServer.SelectedTab = this.tpGeneral;
				// Runs after all lists are filled so the combos and the three list views act on
				// the loaded items.
				changedAllCombo();
				this.lvInterface.addedItems();
				this.lvRtpProxyIPv4.addedItems();
				this.lvRtpProxyIPv6.addedItems();
				// Forces the window handle to exist before connections are opened and asynchronous
				// status requests are sent.
				this.CreateHandle();
				initSscpConnection();
				loadLicenseInfo();
				loadSscpConnections();
			}
		}
		
		/// <summary>
		/// Gets the default host from getDefHost and requests one SSCP provider per model tab
		/// present, so the tab set decides which servers are queried.
		/// </summary>
		private void loadSscpConnections() 
		{
			string sHost = getDefHost();
			
			if(tcServer.TabPages.Contains(tpCm))
			{
				m_oCmProvider = ((DServer)m_oServerNode.DS).SscpConnector.getCmSscpConnection(sHost);
			}
			if(tcServer.TabPages.Contains(tpMcu))
			{
				m_oMcuProvider = ((DServer)m_oServerNode.DS).SscpConnector.getMcuSscpConnection(sHost);
			}
			if(tcServer.TabPages.Contains(tpPresence))
			{
				m_oPsProvider = ((DServer)m_oServerNode.DS).SscpConnector.getPsSscpConnection(sHost);
			}
			if(tcServer.TabPages.Contains(tpMedia))
			{
				// The Media tab uses the RBT connection, and its status command below is "show rbt
				// sscp smm".
				m_oMediaProvider = ((DServer)m_oServerNode.DS).SscpConnector.getRbtSscpConnection(sHost);
			}
			if(tcServer.TabPages.Contains(tpUms))
			{
				m_oUmsProvider = ((DServer)m_oServerNode.DS).SscpConnector.getUmsSscpConnection(sHost);
			}
			if(tcServer.TabPages.Contains(tpRtpProxy))
			{
				m_oRtpProxyProvider = ((DServer)m_oServerNode.DS).SscpConnector.getRtpProxySscpConnection(sHost);
			}
			if(tcServer.TabPages.Contains(tpRecording))
			{
				m_oRecordingProvider = ((DServer)m_oServerNode.DS).SscpConnector.getRecSscpConnection(sHost);
			}
			if(tcServer.TabPages.Contains(tpIvr))
			{
				m_oIvrProvider = ((DServer)m_oServerNode.DS).SscpConnector.getIvrSscpConnection(sHost);
			}
			if(tcServer.TabPages.Contains(tpTranscoding)) 
			{
				m_oTranscodingProvider = ((DServer)m_oServerNode.DS).SscpConnector.getTranscodingSscpConnection(sHost);
			}
			
			// Each provider that exists and is connected gets OnSscpStatusReceived attached before
			// its status command is sent, so the handler is in place when the reply comes.
			if(m_oCmProvider != null  && m_oCmProvider.m_oAsyncSscpSession.isConnected)
			{
				m_oCmProvider.OnSscpReceived += new weltedex.sscp.manager.SscpReceivedHandler(OnSscpStatusReceived);
				m_oCmProvider.beginSendCli("show call-manager sscp smm");
			}
			if(m_oMcuProvider != null  && m_oMcuProvider.m_oAsyncSscpSession.isConnected)
			{
				m_oMcuProvider.OnSscpReceived += new weltedex.sscp.manager.SscpReceivedHandler(OnSscpStatusReceived);
				m_oMcuProvider.beginSendCli("show mcu sscp smm");
			}
			if(m_oPsProvider != null  && m_oPsProvider.m_oAsyncSscpSession.isConnected)
			{
				m_oPsProvider.OnSscpReceived += new weltedex.sscp.manager.SscpReceivedHandler(OnSscpStatusReceived);
				m_oPsProvider.beginSendCli("show presence-server sscp smm");
			}
			if(m_oMediaProvider != null  && m_oMediaProvider.m_oAsyncSscpSession.isConnected)
			{
				m_oMediaProvider.OnSscpReceived += new weltedex.sscp.manager.SscpReceivedHandler(OnSscpStatusReceived);
				m_oMediaProvider.beginSendCli("show rbt sscp smm");
			}
			if(m_oUmsProvider != null  && m_oUmsProvider.m_oAsyncSscpSession.isConnected)
			{
				m_oUmsProvider.OnSscpReceived += new weltedex.sscp.manager.SscpReceivedHandler(OnSscpStatusReceived);
				m_oUmsProvider.beginSendCli("show ums sscp smm");
			}
			if(m_oRtpProxyProvider != null  && m_oRtpProxyProvider.m_oAsyncSscpSession.isConnected)
			{
				m_oRtpProxyProvider.OnSscpReceived += new weltedex.sscp.manager.SscpReceivedHandler(OnSscpStatusReceived);
				m_oRtpProxyProvider.beginSendCli("show rtp-proxy sscp smm");
			}
			if(m_oRecordingProvider != null  && m_oRecordingProvider.m_oAsyncSscpSession.isConnected)
			{
				m_oRecordingProvider.OnSscpReceived += new weltedex.sscp.manager.SscpReceivedHandler(OnSscpStatusReceived);
				m_oRecordingProvider.beginSendCli("show record sscp smm");
			}
			if(m_oIvrProvider != null  && m_oIvrProvider.m_oAsyncSscpSession.isConnected)
			{
				m_oIvrProvider.OnSscpReceived += new weltedex.sscp.manager.SscpReceivedHandler(OnSscpStatusReceived);
				m_oIvrProvider.beginSendCli("show ivr sscp smm");
			}			
			// The else pairs only with the transcoding check, so the message is logged whenever
			// that provider is null or disconnected, whatever the state of the others.
			if(m_oTranscodingProvider != null  && m_oTranscodingProvider.m_oAsyncSscpSession.isConnected)
			{
				m_oTranscodingProvider.OnSscpReceived += new weltedex.sscp.manager.SscpReceivedHandler(OnSscpStatusReceived);
				m_oTranscodingProvider.beginSendCli("show tr sscp smm");
			}
			else
			{
				DebugView.Debug.println("[debug] session not found! ("+sHost+")");
			}
		}
		#endregion
		
		#region localized help method
		/// <summary>
		/// Embeds two check boxes in the row at oItem.Index: column 3 is handled by ckConnDef_Click
		/// and column 4 by ckKeepAlive_Click. Both start at bDefault, then token flags apply: IPv4
		/// rows read svr.conn.def and conn.def, IPv6 rows read svr.conn6.def and conn6.def.
		/// </summary>
		private void appendRadioButton( weltedex.share.MnmItem oItem, Hashtable oTokenName, bool bDefault )
		{
			// A null item gets no controls.
			if( oItem == null )
				return;
			weltedex.share.control.CCheckBox ckConDef = new weltedex.share.control.CCheckBox();
			ckConDef.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			ckConDef.Checked = bDefault;
			ckConDef.Click += new EventHandler( this.ckConnDef_Click );
			// Requires the item to be in lvInterface already, since its Index picks the row.
			this.lvInterface.AddEmbeddedControl( ckConDef, 3, oItem.Index );
			
			weltedex.share.control.CCheckBox ckKeepAlive = new weltedex.share.control.CCheckBox();
			ckKeepAlive.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			ckKeepAlive.Checked = bDefault;
			ckKeepAlive.Click += new EventHandler( this.ckKeepAlive_Click );
			this.lvInterface.AddEmbeddedControl( ckKeepAlive, 4, oItem.Index );
			
			string sTemp;
			if( oItem.Type == Common.IP_IPv4 &&
				oTokenName.ContainsKey( "svr.conn.def" ) == true )
			{
				sTemp = oTokenName["svr.conn.def"].ToString();
				if( sTemp.ToUpper().CompareTo("TRUE") == 0 )
				{
					ckKeepAlive.Checked = true;
					// Calling the click handler directly unchecks column 4 in every other row, so
					// a later row with a TRUE flag takes over from an earlier default.
					ckKeepAlive_Click( ckKeepAlive, null );
				}
			}

			if( oItem.Type == Common.IP_IPv6 &&
				oTokenName.ContainsKey( "svr.conn6.def" ) == true )
			{
				sTemp = oTokenName["svr.conn6.def"].ToString();
				if( sTemp.ToUpper().CompareTo("TRUE") == 0 )
				{
					ckKeepAlive.Checked = true;
					ckKeepAlive_Click( ckKeepAlive, null );
				}
			}

			if( oItem.Type == Common.IP_IPv4 &&
				oTokenName.ContainsKey( "conn.def" ) == true )
			{
				sTemp = oTokenName["conn.def"].ToString();
				if( sTemp.ToUpper().CompareTo("TRUE") == 0 )
				{
					ckConDef.Checked = true;
					// Same exclusive update for column 3, triggered by a TRUE conn.def on an IPv4
					// row.
					ckConnDef_Click( ckConDef, null );
				}
			}

			if( oItem.Type == Common.IP_IPv6 &&
				oTokenName.ContainsKey( "conn6.def" ) == true )
			{
				sTemp = oTokenName["conn6.def"].ToString();
				if( sTemp.ToUpper().CompareTo("TRUE") == 0 )
				{
					ckConDef.Checked = true;
					ckConnDef_Click( ckConDef, null );
				}
			}
		}
		/// <summary>
		/// Makes column 3 behave like a radio group: walks every row, checks the sender's box and
		/// unchecks the others. Rows without an embedded check box are skipped.
		/// </summary>
		private void ckConnDef_Click(object sender, EventArgs e)
		{
			for( int i=0; i<this.lvInterface.Items.Count; i++ )
			{
				weltedex.share.MnmItem oItem = (weltedex.share.MnmItem)this.lvInterface.Items[i];
				weltedex.share.control.CCheckBox chkBox = this.lvInterface.GetEmbeddedControl( 3, i ) as weltedex.share.control.CCheckBox;
				if( chkBox != null )
				{
					if( ((weltedex.share.control.CCheckBox)sender).Equals( chkBox ) == true )
					{
						chkBox.Checked = true;
					}
					else
					{
						chkBox.Checked = false;
					}
				}
			}
		}

		/// <summary>
		/// Same radio-group rule for column 4: only the clicked box stays checked.
		/// </summary>
		private void ckKeepAlive_Click(object sender, EventArgs e)
		{
			for( int i=0; i<this.lvInterface.Items.Count; i++ )
			{
				weltedex.share.MnmItem oItem = (weltedex.share.MnmItem)this.lvInterface.Items[i];
				weltedex.share.control.CCheckBox chkBox = this.lvInterface.GetEmbeddedControl( 4, i ) as weltedex.share.control.CCheckBox;
				if( chkBox != null )
				{
					if( ((weltedex.share.control.CCheckBox)sender).Equals( chkBox ) == true )
					{
						chkBox.Checked = true;
					}
					else
					{
						chkBox.Checked = false;
					}
				}
			}
		}
		#endregion
	}
}
