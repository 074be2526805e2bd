/*
 * Shows and edits a device's WAN and LAN network settings over a shared CLI connection. Loading
 * starts with a single query for the interface prefix. Its reply sends all the other queries, and
 * each later reply is matched by its command text and written into the controls. The reply handler
 * and Apply share the prefix m_sIfName and the mode codes m_nWanInterface and m_nLanInterface,
 * which record the modes last read or saved. Apply validates the form, sends nothing when no
 * control changed, and otherwise sends one batch that first undoes the old modes and then sets the
 * new ones. The reply to that batch resets the change baseline and the mode codes.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace weltedex.ui.system
{
	/// <summary>
	/// System - Address Module
	/// </summary>
	public class SystemNetworkFrm : weltedex.share.control.ContentControl
	{		
		/// <summary>
		/// Node whose server connection carries every query and command. It is set once in the
		/// constructor and is also used by Dispose to unhook the reply handler.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode = null;
		/// <summary>
		/// Interface prefix put into every interface command. It holds "fa" until the first reply
		/// sets it to "fa" or "gi", so interface commands built before that reply use "fa".
		/// </summary>
		private string m_sIfName = "fa";
		private System.Windows.Forms.TabControl tcWAN;
		private System.Windows.Forms.TabPage tpWanIpv4;
		private System.Windows.Forms.TabPage tpWanIpv6;
		private System.Windows.Forms.GroupBox gbWanStaticIp;
		private weltedex.share.control.CTextBox tbWanDefaultRouter;
		private System.Windows.Forms.Label label6;
		private weltedex.share.control.CTextBox tbWanNetmask;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private weltedex.share.control.CTextBox tbWanIp;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox gbWanInterface;
		private weltedex.share.control.CRadioButton rbWanDHCP;
		private weltedex.share.control.CRadioButton rbWanPPPoE;
		private weltedex.share.control.CRadioButton rbWanStaticIp;
		private System.Windows.Forms.GroupBox gbWanPPPoE;
		private System.Windows.Forms.GroupBox groupBox5;
		private weltedex.share.control.CTextBox tbPppoePassword;
		private weltedex.share.control.CTextBox tbPppoeUserName;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.GroupBox groupBox2;
		private weltedex.share.control.CTextBox tbWanIPv6DefaultRouter;
		private System.Windows.Forms.Label label20;
		private weltedex.share.control.CTextBox tbWanIpv6;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.GroupBox gbWanDhcp;
		private weltedex.share.control.CCheckBox ckAuthRenew;
		private System.Windows.Forms.Label label9;
		private weltedex.share.control.CTextBox tbMaximumRenewTime;
		private System.Windows.Forms.Label label15;
		private weltedex.share.control.CRadioButton rbAuthPap;
		private weltedex.share.control.CRadioButton rbAuthChap;
		private weltedex.share.control.CRadioButton rbAuthNone;
		private System.Windows.Forms.TabControl tcLAN;
		private System.Windows.Forms.TabPage tpLanIpv4;
		private System.Windows.Forms.GroupBox gbLanStaticIp;
		private weltedex.share.control.CTextBox tbLanNetmask;
		private System.Windows.Forms.Label label28;
		private weltedex.share.control.CTextBox tbLanIp;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.Label label32;
		private System.Windows.Forms.GroupBox gbLanInterface;
		private weltedex.share.control.CRadioButton rbLanIpShare;
		private weltedex.share.control.CRadioButton rbLanBridge;
		private weltedex.share.control.CRadioButton rbLanNone;
		private System.Windows.Forms.TabPage tpLanIPv6;
		private System.Windows.Forms.GroupBox groupBox11;
		private weltedex.share.control.CTextBox tbLanIpv6;
		private System.Windows.Forms.Label label35;
		private System.Windows.Forms.Label label36;
		private weltedex.share.control.CRadioButton rbLanStaticIp;
		private System.Windows.Forms.Label label23;
		private weltedex.share.control.CTextBox tbCloneMac;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Button btnApply;
		private weltedex.share.control.CRadioButton rbLanNat;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox4;
		private weltedex.share.control.CTextBox tbWanSecondaryDns;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private weltedex.share.control.CTextBox tbWanPrimaryDns;
		private weltedex.share.control.CTextBox tbWanMac;
		private System.Windows.Forms.Label label10;
		private weltedex.share.control.CTextBox tbLanMac;
		private System.Windows.Forms.Label label12;
		private weltedex.share.control.CTextBox tbDhcpRange1;
		private weltedex.share.control.CTextBox tbDhcpRange2;
		private System.Windows.Forms.Panel pnlDhcpServer;
		private weltedex.share.control.CRadioButton rbDhcpOff;
		private weltedex.share.control.CRadioButton rbDhcpOn;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label label25;
		/// <summary>
		/// Gateway values last read from the device. Only the reply handler sets these. Apply works
		/// from the text boxes and their BeforeText instead.
		/// </summary>
		private string m_sWanIpDefRouter = "";
		private string m_sWanIpv6DefRouter = "";
		/// <summary>
		/// DNS servers last read from rows 1 and 2 of the DNS reply.
		/// </summary>
		private string m_sPrimaryDns = "";
		private string m_sSecondaryDns = "";
		/// <summary>
		/// WAN mode as last read or saved: 0 static, 1 PPPoE, 2 DHCP. Apply compares it with the
		/// checked button to decide which teardown lines to send.
		/// </summary>
		private int m_nWanInterface = 0;
		/// <summary>
		/// LAN mode as last read or saved: 0 none, 1 bridge, 2 IP share, 3 NAT, 4 static. Apply
		/// reads it for teardown and to decide whether the old access list must be dropped.
		/// </summary>
		private int m_nLanInterface = 0;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Builds the controls, then hooks the reply handler before the first query goes out, so
		/// the first reply cannot be missed. Any failure here, such as a node whose server is not
		/// the expected type, is only logged and leaves the form showing its designer defaults.
		/// </summary>
		public SystemNetworkFrm(weltedex.share.MenuNode oServerNode)
		{
			InitializeComponent();
			m_oServerNode = oServerNode;
			this.Text = "Network";
			
			// register event
			try
			{
				((weltedex.sscp.provider.SscpProvider)(((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection)).OnSscpReceived += new weltedex.sscp.manager.SscpReceivedHandler(CmDefSscpConnection_OnSscpReceived);
				
				// Starts the load chain. The remaining queries go out only from the handler, once
				// the first reply arrives.
				loadNetworkInfo();
			}
			catch(Exception e)
			{
				weltedex.debug.DebugView.Debug.println(e.ToString());
			}			
		}	
		/// <summary>
		/// network information query command
		/// </summary>
		private void loadNetworkInfo()
		{
			// Sends only the query whose reply gives the interface prefix. The send is
			// asynchronous, so the result comes back later through OnSscpReceived.
			try
			{
				((weltedex.sscp.provider.SscpProvider)(((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection)).beginSendCli("show interface ethernet-name");
			}
			catch( Exception ex )
			{
				weltedex.debug.DebugView.Debug.println(ex.ToString());
				// Only send failures show a message here. Errors reported by the device come back
				// through the reply handler.
				MessageBox.Show( this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		#region OnSscpReceived
		/// <summary>
		/// Runs on the connection's thread, so the reply is re-posted to the UI thread with
		/// BeginInvoke before any control is touched.
		/// </summary>
		private void CmDefSscpConnection_OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
		{					
			// InvokeRequired is true when the connection raises the event from its own thread.
			if (this.InvokeRequired)
			{
				// Wraps the UI-thread method in the same delegate type, so BeginInvoke can pass
				// the six arguments on in their declared order.
				weltedex.sscp.manager.SscpReceivedHandler NewMethod = new weltedex.sscp.manager.SscpReceivedHandler(OnSscpReceived);
				// BeginInvoke queues the call and returns at once, so the connection thread is not
				// held up while the controls update.
				this.BeginInvoke(NewMethod, new object[] {nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp});
			}
			else
			{
				// Already on the UI thread, so the handler runs directly.
				OnSscpReceived(nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp);
			}
		}
		/// <summary>
		/// Handles every reply on the shared connection. Only command id 1700 (CLI result) is acted
		/// on; other ids fall through. Exceptions are only logged, so a bad reply never reaches the
		/// user.
		/// </summary>
		private void OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
		{
			try
			{
				// Replies are matched with IndexOf on the echoed command, so the order of the
				// branches below matters. A longer command must be tested before any command it
				// contains, e.g. "address-ppp-auth" before "address-ppp", "address-dhcp-info"
				// before "address-dhcp", and both before the plain "0/0 ip address".
				switch( nCommandId )
				{
					case 1700:
						// The result arrives as an untyped object. A payload of another type
						// throws here and is only logged by the catch below.
						weltedex.sscp.manager.SscpCliResult cliResult = (weltedex.sscp.manager.SscpCliResult)arg;
						// Restores the wait cursor set by btnApply_Click, whether the command
						// failed or not.
						this.Cursor = System.Windows.Forms.Cursors.Default;
						// Any nonzero result id counts as a failure. Its name is shown and none of
						// the reply branches run.
						if( cliResult.ResultId != 0 )			// error
						{
							MessageBox.Show( this, cliResult.ResultName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						else
						{
							// First reply in the load sequence. The interface prefix it yields is
							// needed by every later query, so all the other queries are sent only
							// from here.
							if( cliResult.Cli.IndexOf("show interface ethernet-name") != -1 ) 		// interface name
							{
								// Each branch that reads BodyValues or BodyMultiValue calls
								// parseHtmlFormat first. Branches that only test ResultText skip
								// it.
								cliResult.parseHtmlFormat();
								// "fa" is chosen only when the first body value names
								// FastEthernet. An empty or missing body falls to "gi".
								if( cliResult.BodyValues != null && cliResult.BodyValues.Length >= 1 && cliResult.BodyValues[0].IndexOf("FastEthernet") != -1 )
								{
									m_sIfName = "fa";
								}
								else
								{
									// For example, a first value that does not contain
									// "FastEthernet" gives "gi", so the queries below read "show
									// in gi 0/0 ip address" and so on.
									m_sIfName = "gi";
								}
								(((weltedex.sscp.provider.SscpProvider)((weltedex.comm.DServer)this.m_oServerNode.DS).SscpConnector.CmDefSscpConnection)).beginSendCli("show in " + m_sIfName + " 0/0 ip address");
								(((weltedex.sscp.provider.SscpProvider)((weltedex.comm.DServer)this.m_oServerNode.DS).SscpConnector.CmDefSscpConnection)).beginSendCli("show in " + m_sIfName + " 0/0 ipv6 address");
								(((weltedex.sscp.provider.SscpProvider)((weltedex.comm.DServer)this.m_oServerNode.DS).SscpConnector.CmDefSscpConnection)).beginSendCli("show in " + m_sIfName + " 0/0 ip address-ppp");
								(((weltedex.sscp.provider.SscpProvider)((weltedex.comm.DServer)this.m_oServerNode.DS).SscpConnector.CmDefSscpConnection)).beginSendCli("show in " + m_sIfName + " 0/0 ip address-dhcp");
								(((weltedex.sscp.provider.SscpProvider)((weltedex.comm.DServer)this.m_oServerNode.DS).SscpConnector.CmDefSscpConnection)).beginSendCli("show in " + m_sIfName + " 0/0 ip mac-address");
								(((weltedex.sscp.provider.SscpProvider)((weltedex.comm.DServer)this.m_oServerNode.DS).SscpConnector.CmDefSscpConnection)).beginSendCli("show in " + m_sIfName + " 0/0 ip address-ppp-auth");
								(((weltedex.sscp.provider.SscpProvider)((weltedex.comm.DServer)this.m_oServerNode.DS).SscpConnector.CmDefSscpConnection)).beginSendCli("show in " + m_sIfName + " 0/0 ip address-dhcp-info");
								(((weltedex.sscp.provider.SscpProvider)((weltedex.comm.DServer)this.m_oServerNode.DS).SscpConnector.CmDefSscpConnection)).beginSendCli("show in " + m_sIfName + " 0/1 ip address");
								(((weltedex.sscp.provider.SscpProvider)((weltedex.comm.DServer)this.m_oServerNode.DS).SscpConnector.CmDefSscpConnection)).beginSendCli("show in " + m_sIfName + " 0/1 ipv6 address");
								(((weltedex.sscp.provider.SscpProvider)((weltedex.comm.DServer)this.m_oServerNode.DS).SscpConnector.CmDefSscpConnection)).beginSendCli("show in " + m_sIfName + " 0/1 ip bridge");
								(((weltedex.sscp.provider.SscpProvider)((weltedex.comm.DServer)this.m_oServerNode.DS).SscpConnector.CmDefSscpConnection)).beginSendCli("show in " + m_sIfName + " 0/1 ip nat");
								(((weltedex.sscp.provider.SscpProvider)((weltedex.comm.DServer)this.m_oServerNode.DS).SscpConnector.CmDefSscpConnection)).beginSendCli("show in " + m_sIfName + " 0/1 ip ip-connect");
								(((weltedex.sscp.provider.SscpProvider)((weltedex.comm.DServer)this.m_oServerNode.DS).SscpConnector.CmDefSscpConnection)).beginSendCli("show in " + m_sIfName + " 0/1 ip mac-address");
								(((weltedex.sscp.provider.SscpProvider)((weltedex.comm.DServer)this.m_oServerNode.DS).SscpConnector.CmDefSscpConnection)).beginSendCli("show in " + m_sIfName + " 0/1 ip address-dhcp-pool");
								(((weltedex.sscp.provider.SscpProvider)((weltedex.comm.DServer)this.m_oServerNode.DS).SscpConnector.CmDefSscpConnection)).beginSendCli("show ip route static-table");
								(((weltedex.sscp.provider.SscpProvider)((weltedex.comm.DServer)this.m_oServerNode.DS).SscpConnector.CmDefSscpConnection)).beginSendCli("show ipv6 route static-table");
								(((weltedex.sscp.provider.SscpProvider)((weltedex.comm.DServer)this.m_oServerNode.DS).SscpConnector.CmDefSscpConnection)).beginSendCli("show application service dns");
							}
							else if( cliResult.Cli.IndexOf("0/0 ip address-ppp-auth") != -1 ) 		// wan pppoe authentication
							{
								cliResult.parseHtmlFormat();
								// A reply with no body values leaves the authentication buttons
								// and credential boxes as they were.
								if( cliResult.BodyValues != null && cliResult.BodyValues.Length >= 1 )
								{
									// Reply layout is mode, username, password. Credentials are
									// shown only when exactly three values come back; any other
									// mode string selects no authentication.
									switch( cliResult.BodyValues[0] )
									{
										case "chap":
											// With CHAP but a value count other than three, no
											// field is filled and the authentication buttons keep
											// their state. The PAP case below behaves the same.
											if( cliResult.BodyValues.Length == 3 )
											{
												this.tbPppoeUserName.Text = cliResult.BodyValues[1];
												this.tbPppoePassword.Text = cliResult.BodyValues[2];
												this.rbAuthChap.Checked = true;
											}
											break;
										case "pap":
											if( cliResult.BodyValues.Length == 3 )
											{
												this.tbPppoeUserName.Text = cliResult.BodyValues[1];
												this.tbPppoePassword.Text = cliResult.BodyValues[2];
												this.rbAuthPap.Checked = true;
											}
											break;
										default:
											rbAuthNone.Checked = true;
											break;
									}
								}
							}
							else if( cliResult.Cli.IndexOf("0/0 ip address-ppp") != -1 )			// wan pppoe
							{
								// Only a reply that contains "enable" changes the mode, so a
								// disabled reply leaves the Static IP default selected. Code 1
								// marks PPPoE as the mode last read, which Apply uses to tear it
								// down.
								if( cliResult.ResultText.ToLower().IndexOf("enable") != -1 )
								{
									// Setting Checked raises CheckedChanged, which shows the PPPoE
									// group and enables Apply.
									rbWanPPPoE.Checked = true;
									m_nWanInterface = 1;
								}
							}
							else if( cliResult.Cli.IndexOf("0/0 ip address-dhcp-info") != -1 )	// wan dhcp info
							{
								cliResult.parseHtmlFormat();
								// Needs at least two values, the keyword and the number. A first
								// value other than "renew" changes nothing. For example,
								// "renew","0" clears the tick and shows 0, while "renew","3600"
								// ticks the box and shows 3600.
								if( cliResult.BodyValues != null && cliResult.BodyValues.Length >= 2 )
								{
									string sData = cliResult.BodyValues[0];
									// A renew value of "0" is shown as auto-renew off, and any
									// other value as on. The number is copied in both cases so the
									// box keeps it.
									if( sData.CompareTo("renew") == 0 && cliResult.BodyValues[1].CompareTo("0") == 0 )
									{
										this.ckAuthRenew.Checked = false;
										this.tbMaximumRenewTime.Text = cliResult.BodyValues[1];
									}
									else if( sData.CompareTo("renew") == 0 )
									{
										this.ckAuthRenew.Checked = true;
										this.tbMaximumRenewTime.Text = cliResult.BodyValues[1];
									}
								}
							}
							else if( cliResult.Cli.IndexOf("0/0 ip address-dhcp") != -1 )		// wan dhcp
							{
								// Code 2 marks DHCP client as the WAN mode last read.
								if( cliResult.ResultText.ToLower().IndexOf("enable") != -1 )
								{
									// As with PPPoE, a reply without "enable" keeps whichever WAN
									// mode is already checked.
									rbWanDHCP.Checked = true;
									m_nWanInterface = 2;
								}
							}							
							else if( cliResult.Cli.IndexOf("0/0 ip mac-address") != -1 )		// wan mac-address
							{
								cliResult.parseHtmlFormat();
								// First value is the hardware MAC. A second value, when present,
								// is the clone MAC.
								if( cliResult.BodyValues.Length > 0 )
								{
									tbWanMac.Text = cliResult.BodyValues[0];
								}
								if( cliResult.BodyValues.Length>1 )
								{
									tbCloneMac.Text = cliResult.BodyValues[1];
								}
							}
							else if( cliResult.Cli.IndexOf("0/1 ip mac-address") != -1 )		// lan mac-address
							{
								cliResult.parseHtmlFormat();
								// Only the first value, the LAN hardware MAC, is used.
								if( cliResult.BodyValues.Length > 0 )
								{
									tbLanMac.Text = cliResult.BodyValues[0];
								}
							}							
							else if( cliResult.Cli.IndexOf("0/0 ip address") != -1 )				// wan static ip
							{
								cliResult.parseHtmlFormat();
								// Fewer than two values leave the address and mask boxes
								// unchanged.
								if( cliResult.BodyValues != null && cliResult.BodyValues.Length >= 2 )
								{
									tbWanIp.Text = cliResult.BodyValues[0];
									tbWanNetmask.Text = cliResult.BodyValues[1];
								}
							}
							else if( cliResult.Cli.IndexOf("0/0 ipv6 address") != -1 )		// wan ip v6 
							{
								cliResult.parseHtmlFormat();
								if( cliResult.BodyValues != null && cliResult.BodyValues.Length >= 1 )
								{
									tbWanIpv6.Text = cliResult.BodyValues[0];
								}
							}							
							else if( cliResult.Cli.IndexOf("0/1 ip address-dhcp-pool") != -1 )	// lan dhcp pool
							{
								if( cliResult.ResultText.Length > 0 )
								{
									string[] aryData = cliResult.ResultText.Split(' ');
									if( aryData.Length > 0 && aryData[0].ToLower().CompareTo("enable") == 0 )
									{
										this.rbDhcpOn.Checked = true;
										if( aryData.Length > 2 )
										{
											this.tbDhcpRange1.Text = aryData[1];
											this.tbDhcpRange2.Text = aryData[2];
										}
									}
									else
									{
										this.rbDhcpOff.Checked = true;
									}
								}
							}
							else if( cliResult.Cli.IndexOf("0/1 ip address") != -1 )					// lan static ip
							{
								cliResult.parseHtmlFormat();
								if( cliResult.BodyValues != null && cliResult.BodyValues.Length >= 2 )
								{
									// The LAN address is also present in NAT mode. If the NAT
									// reply already arrived, the mode is left as NAT and only the
									// address fields are filled; otherwise it is marked static
									// (4).
									if( !this.rbLanNat.Checked )
									{
										this.m_nLanInterface = 4;
										this.rbLanStaticIp.Checked = true;
									}
									tbLanIp.Text = cliResult.BodyValues[0];
									tbLanNetmask.Text = cliResult.BodyValues[1];
								}
							}	
							else if( cliResult.Cli.IndexOf("0/1 ipv6 address") != -1 )			// lan ip v6
							{
								cliResult.parseHtmlFormat();
								if( cliResult.BodyValues != null && cliResult.BodyValues.Length >= 1 )
								{
									tbLanIpv6.Text = cliResult.BodyValues[0];
								}
							}					
							else if( cliResult.Cli.IndexOf("0/1 ip bridge") != -1 )				// lan bridge
							{
								// Code 1 marks bridge as the LAN mode last read.
								if( cliResult.ResultText.ToLower().IndexOf("enable") != -1 )
								{
									this.rbLanBridge.Checked = true;
									this.m_nLanInterface = 1;
								}
							}
							else if( cliResult.Cli.IndexOf("0/1 ip nat") != -1 )						// lan nat
							{
								if( cliResult.ResultText.ToLower().IndexOf("enable") != -1 )
								{
									this.rbLanNat.Checked = true;
									// Code 3 marks NAT; this is what later stops the
									// static-address reply from overriding it.
									this.m_nLanInterface = 3;
								}
							}
							else if( cliResult.Cli.IndexOf("0/1 ip ip-connect") != -1 )				// lan ip share
							{
								if( cliResult.ResultText.ToLower().IndexOf("enable") != -1 )
								{
									this.rbLanIpShare.Checked = true;
									// Code 2 marks IP share.
									this.m_nLanInterface = 2;
								}
							}
							else if( cliResult.Cli.IndexOf("ip route static-table")  != -1 )		// ipv4 static routing.
							{
								cliResult.parseHtmlFormat();
								for( int i=0; i<cliResult.BodyMultiValue.Count; i++ )
								{
									string[] aryData = (string[])cliResult.BodyMultiValue[i];
									if( aryData.Length >=3 && aryData[0].CompareTo("0.0.0.0") == 0 )
									{
										tbWanDefaultRouter.Text = aryData[2];
										m_sWanIpDefRouter = aryData[2];
										break;
									}
								}
							}
							else if( cliResult.Cli.IndexOf("ipv6 route static-table") != -1 )// ipv6 static routing.
							{
								cliResult.parseHtmlFormat();
								// Takes the second body value as the IPv6 default gateway.
								if( cliResult.BodyValues != null && cliResult.BodyValues.Length >= 2 )
								{
									tbWanIPv6DefaultRouter.Text = cliResult.BodyValues[1];
									m_sWanIpv6DefRouter = cliResult.BodyValues[1];
								}
							}
							else if( cliResult.Cli.IndexOf("application service dns") != -1 )	// DNS Server.
							{
								cliResult.parseHtmlFormat();
								// Row 0 is skipped. Rows 1 and 2 become the primary and secondary
								// DNS, and any further rows are ignored.
								for( int i=0; i<cliResult.BodyMultiValue.Count; i++ )
								{
									// Rows with fewer than two columns are skipped, so a short row
									// 1 leaves the primary box unchanged.
									string[] aryData = (string[])cliResult.BodyMultiValue[i];
									if( aryData.Length >= 2 && i == 1 )
									{
										this.tbWanPrimaryDns.Text = aryData[1];
										m_sPrimaryDns = aryData[1];
									}
									else if( aryData.Length >= 2 && i == 2 )
									{
										this.tbWanSecondaryDns.Text = aryData[1];
										m_sSecondaryDns = aryData[1];
									}
								}								
							}
							else if( cliResult.Cli.IndexOf("con t") != -1 && cliResult.Cli.IndexOf("in " + m_sIfName + " 0/0") != -1 ) // set command is ok
							{
								// Only text starting with "Building" counts as success. Any other
								// text is shown as an error, and the baseline and Apply state stay
								// as they were so the user can try again.
								if( cliResult.ResultText.StartsWith("Building") )
								{				
									// Clears changed tracking so the values just saved become the
									// new baseline for isChanged and BeforeText. The mode codes
									// are then resynced to what is now on the device.
									weltedex.comm.Common.resetChangedControls(this);
									// Stays disabled until the next edit raises one of the change
									// handlers.
									btnApply.Enabled = false;
									this.resetInterfaceId();
								}
								else
								{
									MessageBox.Show( this, cliResult.ResultText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
								}
							}
						}
						break;
				}
			}
			catch( Exception e)
			{
				// Because exceptions are only logged, a reply that throws partway may leave some
				// of its fields filled and others not.
				weltedex.debug.DebugView.Debug.println(e.ToString());
			}
		}
		#endregion
		
		/// <summary>
		/// Maps the selected radio buttons to the mode codes used by btnApply_Click to decide what
		/// to tear down. WAN: 0 static, 1 PPPoE, 2 DHCP. LAN: 0 none, 1 bridge, 2 IP share, 3 NAT,
		/// 4 static.
		/// </summary>
		private void resetInterfaceId()
		{
			// Each group's buttons are exclusive, so at most one branch per group runs. If none is
			// checked, the old code is kept.
			if( this.rbWanStaticIp.Checked )
			{
				this.m_nWanInterface = 0;
			}
			else if( this.rbWanPPPoE.Checked )
			{
				this.m_nWanInterface = 1;
			}
			else if( this.rbWanDHCP.Checked )
			{
				this.m_nWanInterface = 2;
			}	
			
			if( this.rbLanNone.Checked )
			{
				this.m_nLanInterface = 0;
			}
			else if( this.rbLanBridge.Checked )
			{
				this.m_nLanInterface = 1;
			}
			else if( this.rbLanIpShare.Checked )
			{
				this.m_nLanInterface = 2;
			}
			else if( this.rbLanNat.Checked )
			{
				this.m_nLanInterface = 3;
			}
			else if( this.rbLanStaticIp.Checked )
			{
				this.m_nLanInterface = 4;
			}
		}

		/// <summary>
		/// wan
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void rbWanStaticIp_CheckedChanged(object sender, System.EventArgs e)
		{	
			// Shared by all three WAN mode buttons. Exactly one settings group is shown, matching
			// the checked mode.
			gbWanDhcp.Visible = this.rbWanDHCP.Checked;
			gbWanPPPoE.Visible = this.rbWanPPPoE.Checked;
			gbWanStaticIp.Visible = this.rbWanStaticIp.Checked;
			// This also fires when a reply sets a mode during load, so Apply becomes enabled then
			// as well. The change check in Apply decides whether anything is actually sent.
			btnApply.Enabled = true;
		}
		/// <summary>
		/// lan
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void rbLanNone_CheckedChanged(object sender, System.EventArgs e)
		{		
			// Hidden first so every LAN mode except static and NAT ends with the DHCP server panel
			// hidden and the address group disabled.
			this.pnlDhcpServer.Visible = false;
			// NAT and static are the only LAN modes that use an address, a mask and a DHCP pool.
			if( this.rbLanStaticIp.Checked || this.rbLanNat.Checked )
			{
				gbLanStaticIp.Enabled = true;
				pnlDhcpServer.Visible = true;
			}
			else
			{
				gbLanStaticIp.Enabled = false;
			}
			btnApply.Enabled = true;
		}
		/// <summary>
		/// Checks only for empty required fields for the selected modes; no address format is
		/// checked. Focus moves to the first offending box, and false stops Apply before anything
		/// is sent.
		/// </summary>
		private bool isValide()
		{
			// Checks run in order and stop at the first failure, so each click shows one warning
			// at most. Fields that belong to unselected modes are not checked.
			if( this.rbWanStaticIp.Checked && (tbWanIp.Text.Length == 0 || tbWanNetmask.Text.Length == 0 ) )
			{
				tbWanIp.Focus();
				MessageBox.Show( this, "Please enter to ip address or netmask.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if( this.rbWanPPPoE.Checked )
			{
				// Username and password are required only when PAP or CHAP is selected.
				if( !this.rbAuthNone.Checked && this.tbPppoeUserName.Text.Length == 0 )
				{
					tbPppoeUserName.Focus();
					MessageBox.Show( this, "Please enter to PPPoE username.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;					
				}
				if( !this.rbAuthNone.Checked && this.tbPppoePassword.Text.Length == 0 )
				{
					tbPppoePassword.Focus();
					MessageBox.Show( this, "Please enter to PPPoE password.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;						
				}
			}
			if(	( this.rbLanStaticIp.Checked || this.rbLanNat.Checked ) &&( tbLanIp.Text.Length == 0 || tbLanNetmask.Text.Length == 0  ))
			{
				tbLanIp.Focus();
				MessageBox.Show( this, "Please enter to ip address or netmask.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}	
			// A DHCP range is required only for the modes that send it (NAT or static with the
			// server on).
			if( ( this.rbLanNat.Checked && this.rbDhcpOn.Checked ) ||
				(this.rbLanStaticIp.Checked && this.rbDhcpOn.Checked ))
			{
				if( this.tbDhcpRange1.Text.Length == 0 || this.tbDhcpRange2.Text.Length == 0 )
				{
					tbDhcpRange1.Focus();
					MessageBox.Show( this, "Please enter to DHCP range value.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// wan interface setting
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnApply_Click(object sender, System.EventArgs e)
		{
			// A failed validation leaves the cursor and the Apply button as they are.
			if( !this.isValide() )
			{
				return;
			}
			// Validation runs first so that errors are still reported. When no tracked control has
			// changed, nothing is sent.
			if( !weltedex.comm.Common.isChangedControl(this) )
			{
				this.btnApply.Enabled = false;
				return;
			}
			// The wait cursor stays until a reply arrives. OnSscpReceived resets it on any CLI
			// result, success or error.
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			// Collects every line in the order the device must receive them. The whole list goes
			// out in one send at the end.
			ArrayList aryCli = new ArrayList();
			try
			{
				// Enters configuration mode and selects the WAN interface. The reply handler looks
				// for these two lines to recognise the reply to this batch.
				aryCli.Add("con t");
				aryCli.Add("in " + m_sIfName + " 0/0");	// wan 
				
				// wan setting
				if( this.m_nWanInterface == 0 && !this.rbWanStaticIp.Checked )			// static ip -> ppoe or dhcpc
				{
					aryCli.Add("no ip address");
				}
				else if( this.m_nWanInterface == 1 && !this.rbWanPPPoE.Checked )		// ppoe -> static ip or dhcpc
				{
					aryCli.Add("no encapsulation");
					aryCli.Add("no pppoe-client local-interface");
					aryCli.Add("no pppoe enable");
					aryCli.Add("no ppp authentication");
				}
				else if( this.m_nWanInterface == 2 && !this.rbWanDHCP.Checked )			// dhcpc -> static ip or ppoe
				{
					aryCli.Add("no ip address dhcp");
				}
				
				if( this.rbWanStaticIp.Checked )			// static ip
				{
					// Static address lines go out only when the address or mask box differs from
					// its baseline.
					if( tbWanIp.isChanged() || tbWanNetmask.isChanged() )
					{
						// Global call-manager commands must be given outside interface mode. So
						// each block leaves with "exit" and re-enters the WAN interface, which
						// later lines rely on being current.
						if( tbWanIp.Text.Length == 0 || tbWanNetmask.Text.Length == 0 )
						{
							aryCli.Add("no ip address");
							aryCli.Add("exit");
							aryCli.Add("no call-manager interface ip " + m_sIfName + " 0/0 domain public");
							aryCli.Add("in " + m_sIfName + " 0/0");
						}
						else
						{
							aryCli.Add("no ip address");
							aryCli.Add("ip address " + tbWanIp.Text + " " + tbWanNetmask.Text );
							aryCli.Add("exit");
							aryCli.Add("call-manager interface ip " + m_sIfName + " 0/0 domain public");
							aryCli.Add("in " + m_sIfName + " 0/0");
						}
					}
				}
				else if( this.rbWanPPPoE.Checked )		// ppoe
				{
					// PPPoE lines are sent on every Apply while PPPoE is selected, not only when a
					// field changed.
					aryCli.Add("pppoe enable");
					aryCli.Add("pppoe-client local-interface");						
					aryCli.Add("encapsulation ppp");	
					aryCli.Add("ppp ipcp default-router");
					// The authentication choice is sent every time, so switching to None removes
					// any earlier PAP or CHAP setting.
					if( this.rbAuthNone.Checked )
					{
						aryCli.Add("no ppp authentication");
					}
					else if( this.rbAuthPap.Checked )
					{
						aryCli.Add("ppp authentication pap callin");
						aryCli.Add("ppp pap sent-username " + tbPppoeUserName.Text + " password " + tbPppoePassword.Text );
					}
					else if( this.rbAuthChap.Checked )
					{
						aryCli.Add("ppp authentication chap callin");
						aryCli.Add("ppp chap hostname " + tbPppoeUserName.Text );
						aryCli.Add("ppp chap password " + tbPppoePassword.Text );
					}
					aryCli.Add("exit");
					aryCli.Add("call-manager interface ip " + m_sIfName + " 0/0 domain public");
					aryCli.Add("in " + m_sIfName + " 0/0");
				}
				else if( this.rbWanDHCP.Checked )		// dhcpc
				{
					// Sent on every Apply while DHCP is selected.
					aryCli.Add("ip address dhcp");
					// The max-renew line is sent only when the checkbox or time changed. An
					// unchecked box or an empty time removes the setting.
					if( this.ckAuthRenew.isChanged() || tbMaximumRenewTime.isChanged() )
					{
						// For example, unticking the box sends the removal even if a time is still
						// typed. A ticked box with 600 sends "ip dhcp lease max-renew-time 600".
						if( !this.ckAuthRenew.Checked || tbMaximumRenewTime.Text.Length == 0 )
						{
							aryCli.Add("no ip dhcp lease max-renew-time");	
						}
						else if( this.ckAuthRenew.Checked && tbMaximumRenewTime.Text.Length > 0 )
						{
							aryCli.Add("ip dhcp lease max-renew-time " + tbMaximumRenewTime.Text);	
						}
					}
					aryCli.Add("exit");
					aryCli.Add("call-manager interface ip " + m_sIfName + " 0/0 domain public");
					aryCli.Add("in " + m_sIfName + " 0/0");
				}
				// wan ipv6
				if( tbWanIpv6.isChanged() )
				{
					// The old address comes from BeforeText, the value at the last baseline.
					// Clearing the box removes that old address; changing it removes the old one
					// before adding the new one.
					if( tbWanIpv6.Text.Length == 0 )
					{
						aryCli.Add("no ipv6 address " + tbWanIpv6.BeforeText );
						aryCli.Add("exit");
						aryCli.Add("no call-manager interface ipv6 " + m_sIfName + " 0/0 domain public");
						aryCli.Add("in " + m_sIfName + " 0/0");
					}
					else
					{
						if( tbWanIpv6.BeforeText.Length > 0 )
							aryCli.Add("no ipv6 address " + tbWanIpv6.BeforeText );
						aryCli.Add("ipv6 address " + tbWanIpv6.Text );		
						aryCli.Add("exit");
						aryCli.Add("call-manager interface ipv6 " + m_sIfName + " 0/0 domain public");
						aryCli.Add("in " + m_sIfName + " 0/0");
					}
				}
				// Leaves the interface so the route and DNS commands run in global configuration.
				aryCli.Add("exit");
				// wan ipv6 router
				if( this.tbWanIPv6DefaultRouter.isChanged() )
				{
					if( this.tbWanIPv6DefaultRouter.Text.Length == 0 )
					{
						// Default routes are replaced by deleting the route to the previous
						// gateway first, so the old and new gateways are not both left installed.
						aryCli.Add("no ipv6 route ::/0 " + tbWanIPv6DefaultRouter.BeforeText );
					}
					else
					{
						if( tbWanIPv6DefaultRouter.BeforeText.Length > 0 )
							aryCli.Add("no ipv6 route ::/0 " + tbWanIPv6DefaultRouter.BeforeText );
						aryCli.Add("ipv6 route ::/0 "  + tbWanIPv6DefaultRouter.Text );
					}
				}
				// wan router
				if( this.tbWanDefaultRouter.isChanged() )
				{
					if( this.tbWanDefaultRouter.Text.Length == 0 )
					{
						aryCli.Add("no ip route 0.0.0.0 0.0.0.0 " + tbWanDefaultRouter.BeforeText );
					}
					else
					{
						if( tbWanDefaultRouter.BeforeText.Length > 0 )
							aryCli.Add("no ip route 0.0.0.0 0.0.0.0 " + tbWanDefaultRouter.BeforeText );
						aryCli.Add("ip route 0.0.0.0 0.0.0.0 " + tbWanDefaultRouter.Text );
					}
				}
				// dns
				if( this.tbWanPrimaryDns.isChanged() )
				{
					// Each DNS server is replaced the same way. The old server is removed only
					// when one was set, and a blank new value just leaves it removed.
					if( tbWanPrimaryDns.BeforeText.Trim().Length > 0 )
					{
						aryCli.Add("no dns name-server " + tbWanPrimaryDns.BeforeText );
					}
					if( this.tbWanPrimaryDns.Text.Trim().Length > 0 )
					{
						aryCli.Add("dns name-server " + tbWanPrimaryDns.Text );
					}
				}
				if( this.tbWanSecondaryDns.isChanged() )
				{
					if( tbWanSecondaryDns.BeforeText.Trim().Length > 0 )
					{
						aryCli.Add("no dns name-server " + tbWanSecondaryDns.BeforeText );
					}
					if( this.tbWanSecondaryDns.Text.Trim().Length > 0 )
					{
						aryCli.Add("dns name-server " + tbWanSecondaryDns.Text );
					}
				}
				// From here on, commands assume the LAN interface is current.
				aryCli.Add("in " + m_sIfName + " 0/1");	// Lan
				
				// lan interface
				if( m_nLanInterface == 1 && !this.rbLanBridge.Checked )		// bridge
				{
					// Leaves the LAN to turn routing off globally, then removes the bridge group
					// from the WAN and the LAN in turn, ending with the LAN current. For example,
					// code 1 read with NAT now checked sends these lines before the NAT lines.
					aryCli.Add("exit");
					aryCli.Add("no ip routing");
					aryCli.Add("in " + m_sIfName + " 0/0");
					aryCli.Add("no bridge-group 1");
					aryCli.Add("in " + m_sIfName + " 0/1");
					aryCli.Add("no bridge-group 1");
				}
				else if( m_nLanInterface == 2 && !this.rbLanIpShare.Checked )	// ip share
				{
					// Leaves the LAN interface, clears the DHCP service, the pool and the IP share
					// rule, then selects the LAN again.
					aryCli.Add("exit");
					aryCli.Add("no dhcp");
					// Enters the default pool before deleting it.
					aryCli.Add("ip dhcp pool default");
					aryCli.Add("no ip dhcp pool default");
					aryCli.Add("no ip connect default inside " + m_sIfName + "0/1 outside " + m_sIfName + "0/0" );
					aryCli.Add("in " + m_sIfName + " 0/1");	// Lan
				}
				else if( m_nLanInterface == 3 && !this.rbLanNat.Checked )		// nat
				{
					// NAT teardown leaves configuration and re-enters it before clearing DHCP, NAT
					// on both sides, the access list and the overload rule.
					aryCli.Add("end");
					aryCli.Add("con t");
					aryCli.Add("no dhcp");
					aryCli.Add("ip dhcp pool default");
					aryCli.Add("no ip dhcp pool default");
					aryCli.Add("in " + m_sIfName + " 0/0");
					aryCli.Add("no ip nat outside");
					aryCli.Add("in " + m_sIfName + " 0/1");	// Lan
					aryCli.Add("no ip address");
					aryCli.Add("no ip nat inside");
					aryCli.Add("no access-list 100" );
					aryCli.Add("no ip nat inside source list 100 interface " + m_sIfName + "0/0 overload" );
					aryCli.Add("in " + m_sIfName + " 0/1");
				}
				else if( m_nLanInterface == 4 && !this.rbLanStaticIp.Checked )	// static
				{
					// Static teardown stays in the LAN interface and only removes its address.
					aryCli.Add("no ip address");
				}
				// The new LAN mode's lines follow. Bridge and IP share send theirs on every Apply.
				if( this.rbLanNone.Checked )		// none
				{
					// None removes the LAN address, turns routing on and drops the LAN
					// call-manager entry, ending back in the LAN interface.
					aryCli.Add("no ip address");
					aryCli.Add("exit");
					aryCli.Add("ip routing");
					aryCli.Add("no call-manager interface ip " + m_sIfName + " 0/1 domain private");
					aryCli.Add("in " + m_sIfName + " 0/1");
				}
				// Starts a separate chain, so at most one of bridge, IP share, NAT or static adds
				// lines here. With None checked, nothing in this chain runs.
				if( this.rbLanBridge.Checked )	// bridge
				{					
					aryCli.Add("exit");
					aryCli.Add("no ip routing");
					aryCli.Add("in " + m_sIfName + " 0/0");
					aryCli.Add("bridge-group 1");
					aryCli.Add("in " + m_sIfName + " 0/1");
					aryCli.Add("bridge-group 1");
					aryCli.Add("exit");
					aryCli.Add("no call-manager interface ip " + m_sIfName + " 0/1 domain private");
					aryCli.Add("in " + m_sIfName + " 0/1");
				}
				else if( this.rbLanIpShare.Checked )	// ip Share
				{
					aryCli.Add("exit");
					aryCli.Add("ip connect default inside " + m_sIfName + "0/1 outside " + m_sIfName + "0/0" );	
					aryCli.Add("ip dhcp pool default");
					aryCli.Add("network " + m_sIfName + "0/1");
					aryCli.Add("range " + m_sIfName + "0/0");
					aryCli.Add("subnet-mask 255.255.255.0");
					aryCli.Add("default-lease-time 300");
					// Leaves configuration mode and re-enters it before the DHCP service is turned
					// on.
					aryCli.Add("end");
					aryCli.Add("con t");
					aryCli.Add("dhcp server");
					aryCli.Add("ip routing");
					aryCli.Add("no call-manager interface ip " + m_sIfName + " 0/1 domain private");
					aryCli.Add("in " + m_sIfName + " 0/1");
				}
				else if( this.rbLanNat.Checked )		// nat
				{
					// NAT lines are sent only when the mode or one of its fields changed.
					if( this.rbLanNat.isChanged() || tbLanIp.isChanged() || tbLanNetmask.isChanged() || 
						this.rbDhcpOn.isChanged() || this.rbDhcpOff.isChanged() || 
						tbDhcpRange1.isChanged() || tbDhcpRange2.isChanged() )
					{
						// Marks the WAN as the NAT outside and the LAN as the inside before the
						// LAN address is set.
						aryCli.Add("in " + m_sIfName + " 0/0");
						aryCli.Add("ip nat outside" );
						aryCli.Add("in " + m_sIfName + " 0/1");	// Lan
						aryCli.Add("ip nat inside" );
						aryCli.Add("ip address " + tbLanIp.Text + " " + tbLanNetmask.Text );
						aryCli.Add("exit");
						try
						{
							// The old access list is dropped only when NAT was already active and
							// the address or mask moved. That way the rebuilt list matches the new
							// subnet.
							if( this.m_nLanInterface == 3 && (tbLanIp.isChanged() || tbLanNetmask.isChanged()) )
							{
								aryCli.Add("no access-list 100" );
							}
							// The network and mask are derived from the LAN address and netmask.
							// If that throws, the error is only logged, and the batch goes on
							// without the access-list line.
							aryCli.Add("access-list 100 permit ip " + weltedex.comm.Common.getNatIpAddr(tbLanIp.Text,tbLanNetmask.Text) 
								+ " " + weltedex.comm.Common.getNatNetmask(tbLanNetmask.Text) + " any" );
						}
						catch(Exception ex)
						{
							weltedex.debug.DebugView.Debug.println(ex.ToString());
						}
						// The overload rule is removed and re-added so repeated Applies do not
						// depend on its earlier state.
						aryCli.Add("no ip nat inside source list 100 interface " + m_sIfName + "0/0 overload" );
						aryCli.Add("ip nat inside source list 100 interface " + m_sIfName + "0/0 overload" );
						aryCli.Add("ip routing");
						aryCli.Add("call-manager interface ip " + m_sIfName + " 0/1 domain private");
						aryCli.Add("in " + m_sIfName + " 0/1");	// Lan
						// The DHCP service and pool are always reset first. The pool is rebuilt
						// only when the server is set On, so Off leaves no pool.
						aryCli.Add("no dhcp");
						aryCli.Add("ip dhcp pool default");
						aryCli.Add("no ip dhcp pool default");	
						if( this.rbDhcpOn.Checked )
						{
							aryCli.Add("ip dhcp pool default");
							// The pool network is derived from the LAN address and mask, and the
							// router option is the LAN address itself.
							aryCli.Add("network " + weltedex.comm.Common.getNatIpAddr(tbLanIp.Text,tbLanNetmask.Text) + " " + tbLanNetmask.Text);
							// The range ends are sent as typed. isValide only checked that both
							// are filled.
							aryCli.Add("range " + tbDhcpRange1.Text + " " + tbDhcpRange2.Text );
							aryCli.Add("routers " + tbLanIp.Text );
							aryCli.Add("subnet-mask " + tbLanNetmask.Text );
							aryCli.Add("dhcp server" );					
						}
					}
				}
				else if( this.rbLanStaticIp.Checked )	// static
				{
					// Same change gate and DHCP rebuild as NAT, but with no NAT or access-list
					// lines.
					if( this.rbLanStaticIp.isChanged() || this.tbLanIp.isChanged() || this.tbLanNetmask.isChanged() || 
						this.rbDhcpOn.isChanged() || this.rbDhcpOff.isChanged() || 
						tbDhcpRange1.isChanged() || tbDhcpRange2.isChanged() )
					{
						// Unlike NAT, this block starts already in the LAN interface, so the
						// address line comes first without selecting the LAN again.
						aryCli.Add("ip address " + tbLanIp.Text + " " + tbLanNetmask.Text );
						aryCli.Add("exit");
						aryCli.Add("ip routing");
						aryCli.Add("call-manager interface ip " + m_sIfName + " 0/1 domain private");
						aryCli.Add("in " + m_sIfName + " 0/1");	// Lan
						aryCli.Add("no dhcp");
						aryCli.Add("ip dhcp pool default");
						aryCli.Add("no ip dhcp pool default");						
						if( this.rbDhcpOn.Checked )
						{
							aryCli.Add("ip dhcp pool default");						
							aryCli.Add("network " + weltedex.comm.Common.getNatIpAddr(tbLanIp.Text,tbLanNetmask.Text) + " " + tbLanNetmask.Text);
							aryCli.Add("range " + tbDhcpRange1.Text + " " + tbDhcpRange2.Text );
							aryCli.Add("routers " + tbLanIp.Text );
							aryCli.Add("subnet-mask " + tbLanNetmask.Text );
							aryCli.Add("dhcp server" );
						}
					}
				}				
				// Lan IPv6
				if( this.tbLanIpv6.isChanged())
				{
					// Re-selects the LAN interface because earlier blocks may have left another
					// one current.
					aryCli.Add("in " + m_sIfName + " 0/1");	
					// Same pattern as the WAN IPv6 address, but the LAN is registered in the
					// private call-manager domain.
					if( tbLanIpv6.Text.Length == 0 )
					{
						aryCli.Add("no ipv6 address " + tbLanIpv6.BeforeText );
						aryCli.Add("exit");
						aryCli.Add("no call-manager interface ipv6 " + m_sIfName + " 0/1 domain private");
						aryCli.Add("in " + m_sIfName + " 0/1");
					}
					else
					{
						if( tbLanIpv6.BeforeText.Length > 0 )
							aryCli.Add("no ipv6 address " + tbLanIpv6.BeforeText );
						aryCli.Add("ipv6 address " + tbLanIpv6.Text );		
						aryCli.Add("exit");
						aryCli.Add("call-manager interface ipv6 " + m_sIfName + " 0/1 domain private");
						aryCli.Add("in " + m_sIfName + " 0/1");
					}
				}
				// mac address clone
				if( this.tbCloneMac.isChanged() )
				{
					// An empty clone field removes any cloned MAC, and a value sets it on the WAN
					// interface.
					if( this.tbCloneMac.Text.Length == 0 )
					{
						// Selects the WAN interface explicitly, because the LAN or global context
						// may be current at this point.
						aryCli.Add("in " + m_sIfName + " 0/0");
						aryCli.Add("no mac-address");
					}
					else
					{
						aryCli.Add("in " + m_sIfName + " 0/0");
						aryCli.Add("mac-address " + this.tbCloneMac.Text );
					}
				}
				// The batch always ends by leaving configuration mode and saving. The "Building"
				// output of that save is what marks success.
				aryCli.Add("end");
				// Saves the running configuration. The reply to this batch is matched by its "con
				// t" and WAN interface lines.
				aryCli.Add("write");
				(((weltedex.sscp.provider.SscpProvider)((weltedex.comm.DServer)this.m_oServerNode.DS).SscpConnector.CmDefSscpConnection)).beginSendCli( (string[])aryCli.ToArray(typeof(string)) );
			}
			catch(Exception ex )
			{
				// Only a failure while building or sending lands here, so the wait cursor is
				// restored here as well.
				this.Cursor = System.Windows.Forms.Cursors.Default;
				weltedex.debug.DebugView.Debug.println(ex.ToString());
				MessageBox.Show( this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Shared change handler for most inputs. Any edit re-enables Apply, and the range boxes
		/// are kept editable only while the DHCP server is On.
		/// </summary>
		private void tbWanIp_TextChanged(object sender, System.EventArgs e)
		{
			// Wired to almost every text box and check box and to the authentication and DHCP
			// buttons, including the read-only MAC boxes. So replies that fill fields during load
			// also enable Apply.
			this.btnApply.Enabled = true;
			// The range boxes follow the On button whenever any wired control changes.
			this.tbDhcpRange1.Enabled = this.rbDhcpOn.Checked;
			this.tbDhcpRange2.Enabled = this.rbDhcpOn.Checked;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The handler is removed before disposal so the shared connection stops calling into a
			// disposed control. This is skipped when the connection is already gone.
			if( m_oServerNode != null && ((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection != null )
			{
				((weltedex.sscp.provider.SscpProvider)(((weltedex.comm.DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection)).OnSscpReceived -= new weltedex.sscp.manager.SscpReceivedHandler(CmDefSscpConnection_OnSscpReceived);
			}
			// Managed components are released only when disposing is true. The handler removal
			// above runs in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tcWAN = new System.Windows.Forms.TabControl();
			this.tpWanIpv4 = new System.Windows.Forms.TabPage();
			this.gbWanStaticIp = new System.Windows.Forms.GroupBox();
			this.tbWanSecondaryDns = new weltedex.share.control.CTextBox();
			this.tbWanDefaultRouter = new weltedex.share.control.CTextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.tbWanPrimaryDns = new weltedex.share.control.CTextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.tbWanNetmask = new weltedex.share.control.CTextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.tbWanIp = new weltedex.share.control.CTextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.gbWanPPPoE = new System.Windows.Forms.GroupBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.rbAuthPap = new weltedex.share.control.CRadioButton();
			this.rbAuthChap = new weltedex.share.control.CRadioButton();
			this.rbAuthNone = new weltedex.share.control.CRadioButton();
			this.tbPppoePassword = new weltedex.share.control.CTextBox();
			this.tbPppoeUserName = new weltedex.share.control.CTextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.gbWanInterface = new System.Windows.Forms.GroupBox();
			this.rbWanDHCP = new weltedex.share.control.CRadioButton();
			this.rbWanPPPoE = new weltedex.share.control.CRadioButton();
			this.rbWanStaticIp = new weltedex.share.control.CRadioButton();
			this.gbWanDhcp = new System.Windows.Forms.GroupBox();
			this.ckAuthRenew = new weltedex.share.control.CCheckBox();
			this.label9 = new System.Windows.Forms.Label();
			this.tbMaximumRenewTime = new weltedex.share.control.CTextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.tpWanIpv6 = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.tbWanIPv6DefaultRouter = new weltedex.share.control.CTextBox();
			this.label20 = new System.Windows.Forms.Label();
			this.tbWanIpv6 = new weltedex.share.control.CTextBox();
			this.label19 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.tcLAN = new System.Windows.Forms.TabControl();
			this.tpLanIpv4 = new System.Windows.Forms.TabPage();
			this.gbLanStaticIp = new System.Windows.Forms.GroupBox();
			this.pnlDhcpServer = new System.Windows.Forms.Panel();
			this.tbDhcpRange1 = new weltedex.share.control.CTextBox();
			this.rbDhcpOff = new weltedex.share.control.CRadioButton();
			this.tbDhcpRange2 = new weltedex.share.control.CTextBox();
			this.rbDhcpOn = new weltedex.share.control.CRadioButton();
			this.label21 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.tbLanNetmask = new weltedex.share.control.CTextBox();
			this.label28 = new System.Windows.Forms.Label();
			this.tbLanIp = new weltedex.share.control.CTextBox();
			this.label30 = new System.Windows.Forms.Label();
			this.label31 = new System.Windows.Forms.Label();
			this.label32 = new System.Windows.Forms.Label();
			this.gbLanInterface = new System.Windows.Forms.GroupBox();
			this.rbLanNat = new weltedex.share.control.CRadioButton();
			this.rbLanStaticIp = new weltedex.share.control.CRadioButton();
			this.rbLanIpShare = new weltedex.share.control.CRadioButton();
			this.rbLanBridge = new weltedex.share.control.CRadioButton();
			this.rbLanNone = new weltedex.share.control.CRadioButton();
			this.tpLanIPv6 = new System.Windows.Forms.TabPage();
			this.groupBox11 = new System.Windows.Forms.GroupBox();
			this.tbLanIpv6 = new weltedex.share.control.CTextBox();
			this.label35 = new System.Windows.Forms.Label();
			this.label36 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.tbCloneMac = new weltedex.share.control.CTextBox();
			this.label24 = new System.Windows.Forms.Label();
			this.btnApply = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbWanMac = new weltedex.share.control.CTextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.tbLanMac = new weltedex.share.control.CTextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.tcWAN.SuspendLayout();
			this.tpWanIpv4.SuspendLayout();
			this.gbWanStaticIp.SuspendLayout();
			this.gbWanPPPoE.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.gbWanInterface.SuspendLayout();
			this.gbWanDhcp.SuspendLayout();
			this.tpWanIpv6.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tcLAN.SuspendLayout();
			this.tpLanIpv4.SuspendLayout();
			this.gbLanStaticIp.SuspendLayout();
			this.pnlDhcpServer.SuspendLayout();
			this.gbLanInterface.SuspendLayout();
			this.tpLanIPv6.SuspendLayout();
			this.groupBox11.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// tcWAN
			// 
			this.tcWAN.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tcWAN.Controls.Add(this.tpWanIpv4);
			this.tcWAN.Controls.Add(this.tpWanIpv6);
			this.tcWAN.Location = new System.Drawing.Point(16, 21);
			this.tcWAN.Name = "tcWAN";
			this.tcWAN.SelectedIndex = 0;
			this.tcWAN.Size = new System.Drawing.Size(644, 220);
			this.tcWAN.TabIndex = 1;
			// 
			// tpWanIpv4
			// 
			this.tpWanIpv4.Controls.Add(this.gbWanStaticIp);
			this.tpWanIpv4.Controls.Add(this.gbWanPPPoE);
			this.tpWanIpv4.Controls.Add(this.gbWanInterface);
			this.tpWanIpv4.Controls.Add(this.gbWanDhcp);
			this.tpWanIpv4.Location = new System.Drawing.Point(4, 22);
			this.tpWanIpv4.Name = "tpWanIpv4";
			this.tpWanIpv4.Padding = new System.Windows.Forms.Padding(3);
			this.tpWanIpv4.Size = new System.Drawing.Size(636, 194);
			this.tpWanIpv4.TabIndex = 0;
			this.tpWanIpv4.Text = "IPv4";
			this.tpWanIpv4.UseVisualStyleBackColor = true;
			// 
			// gbWanStaticIp
			// 
			this.gbWanStaticIp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbWanStaticIp.Controls.Add(this.tbWanSecondaryDns);
			this.gbWanStaticIp.Controls.Add(this.tbWanDefaultRouter);
			this.gbWanStaticIp.Controls.Add(this.label7);
			this.gbWanStaticIp.Controls.Add(this.label8);
			this.gbWanStaticIp.Controls.Add(this.tbWanPrimaryDns);
			this.gbWanStaticIp.Controls.Add(this.label6);
			this.gbWanStaticIp.Controls.Add(this.tbWanNetmask);
			this.gbWanStaticIp.Controls.Add(this.label4);
			this.gbWanStaticIp.Controls.Add(this.label5);
			this.gbWanStaticIp.Controls.Add(this.tbWanIp);
			this.gbWanStaticIp.Controls.Add(this.label3);
			this.gbWanStaticIp.Controls.Add(this.label2);
			this.gbWanStaticIp.Controls.Add(this.label1);
			this.gbWanStaticIp.Location = new System.Drawing.Point(126, 8);
			this.gbWanStaticIp.Name = "gbWanStaticIp";
			this.gbWanStaticIp.Size = new System.Drawing.Size(495, 173);
			this.gbWanStaticIp.TabIndex = 1;
			this.gbWanStaticIp.TabStop = false;
			this.gbWanStaticIp.Text = "Static IP";
			// 
			// tbWanSecondaryDns
			// 
			this.tbWanSecondaryDns.Location = new System.Drawing.Point(153, 134);
			this.tbWanSecondaryDns.Name = "tbWanSecondaryDns";
			this.tbWanSecondaryDns.Size = new System.Drawing.Size(141, 20);
			this.tbWanSecondaryDns.TabIndex = 5;
			this.tbWanSecondaryDns.TextChanged += new System.EventHandler(this.tbWanIp_TextChanged);
			// 
			// tbWanDefaultRouter
			// 
			this.tbWanDefaultRouter.Location = new System.Drawing.Point(153, 75);
			this.tbWanDefaultRouter.Name = "tbWanDefaultRouter";
			this.tbWanDefaultRouter.Size = new System.Drawing.Size(141, 20);
			this.tbWanDefaultRouter.TabIndex = 3;
			this.tbWanDefaultRouter.TextChanged += new System.EventHandler(this.tbWanIp_TextChanged);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(24, 114);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(101, 13);
			this.label7.TabIndex = 0;
			this.label7.Text = "Primary DNS Server";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(24, 137);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(118, 13);
			this.label8.TabIndex = 0;
			this.label8.Text = "Secondary DNS Server";
			// 
			// tbWanPrimaryDns
			// 
			this.tbWanPrimaryDns.Location = new System.Drawing.Point(153, 110);
			this.tbWanPrimaryDns.Name = "tbWanPrimaryDns";
			this.tbWanPrimaryDns.Size = new System.Drawing.Size(141, 20);
			this.tbWanPrimaryDns.TabIndex = 4;
			this.tbWanPrimaryDns.TextChanged += new System.EventHandler(this.tbWanIp_TextChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(308, 78);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(45, 13);
			this.label6.TabIndex = 0;
			this.label6.Text = "A.B.C.D";
			// 
			// tbWanNetmask
			// 
			this.tbWanNetmask.Location = new System.Drawing.Point(153, 50);
			this.tbWanNetmask.Name = "tbWanNetmask";
			this.tbWanNetmask.Size = new System.Drawing.Size(141, 20);
			this.tbWanNetmask.TabIndex = 2;
			this.tbWanNetmask.TextChanged += new System.EventHandler(this.tbWanIp_TextChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(308, 53);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(45, 13);
			this.label4.TabIndex = 0;
			this.label4.Text = "A.B.C.D";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(24, 78);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(86, 13);
			this.label5.TabIndex = 0;
			this.label5.Text = "Default Gateway";
			// 
			// tbWanIp
			// 
			this.tbWanIp.Location = new System.Drawing.Point(153, 25);
			this.tbWanIp.Name = "tbWanIp";
			this.tbWanIp.Size = new System.Drawing.Size(141, 20);
			this.tbWanIp.TabIndex = 1;
			this.tbWanIp.TextChanged += new System.EventHandler(this.tbWanIp_TextChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(24, 53);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(70, 13);
			this.label3.TabIndex = 0;
			this.label3.Text = "Subnet Mask";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(308, 28);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(45, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "A.B.C.D";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(58, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "IP Address";
			// 
			// gbWanPPPoE
			// 
			this.gbWanPPPoE.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbWanPPPoE.Controls.Add(this.groupBox5);
			this.gbWanPPPoE.Controls.Add(this.tbPppoePassword);
			this.gbWanPPPoE.Controls.Add(this.tbPppoeUserName);
			this.gbWanPPPoE.Controls.Add(this.label14);
			this.gbWanPPPoE.Controls.Add(this.label16);
			this.gbWanPPPoE.Location = new System.Drawing.Point(126, 8);
			this.gbWanPPPoE.Name = "gbWanPPPoE";
			this.gbWanPPPoE.Size = new System.Drawing.Size(495, 173);
			this.gbWanPPPoE.TabIndex = 0;
			this.gbWanPPPoE.TabStop = false;
			this.gbWanPPPoE.Text = "PPPoE";
			// 
			// groupBox5
			// 
			this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox5.Controls.Add(this.rbAuthPap);
			this.groupBox5.Controls.Add(this.rbAuthChap);
			this.groupBox5.Controls.Add(this.rbAuthNone);
			this.groupBox5.Location = new System.Drawing.Point(27, 84);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(446, 70);
			this.groupBox5.TabIndex = 3;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Authentication";
			// 
			// rbAuthPap
			// 
			this.rbAuthPap.AutoSize = true;
			this.rbAuthPap.Location = new System.Drawing.Point(212, 22);
			this.rbAuthPap.Name = "rbAuthPap";
			this.rbAuthPap.Size = new System.Drawing.Size(189, 17);
			this.rbAuthPap.TabIndex = 2;
			this.rbAuthPap.Text = "PAP (PPP Authentication Protocol)";
			this.rbAuthPap.UseVisualStyleBackColor = true;
			this.rbAuthPap.CheckedChanged += new System.EventHandler(this.tbWanIp_TextChanged);
			// 
			// rbAuthChap
			// 
			this.rbAuthChap.AutoSize = true;
			this.rbAuthChap.Location = new System.Drawing.Point(29, 43);
			this.rbAuthChap.Name = "rbAuthChap";
			this.rbAuthChap.Size = new System.Drawing.Size(281, 17);
			this.rbAuthChap.TabIndex = 3;
			this.rbAuthChap.Text = "CHAP (Challenge Handshake Authentication Protocol)";
			this.rbAuthChap.UseVisualStyleBackColor = true;
			this.rbAuthChap.CheckedChanged += new System.EventHandler(this.tbWanIp_TextChanged);
			// 
			// rbAuthNone
			// 
			this.rbAuthNone.AutoSize = true;
			this.rbAuthNone.Checked = true;
			this.rbAuthNone.Location = new System.Drawing.Point(29, 22);
			this.rbAuthNone.Name = "rbAuthNone";
			this.rbAuthNone.Size = new System.Drawing.Size(145, 17);
			this.rbAuthNone.TabIndex = 1;
			this.rbAuthNone.TabStop = true;
			this.rbAuthNone.Text = "None (No Authentication)";
			this.rbAuthNone.UseVisualStyleBackColor = true;
			this.rbAuthNone.CheckedChanged += new System.EventHandler(this.tbWanIp_TextChanged);
			// 
			// tbPppoePassword
			// 
			this.tbPppoePassword.Location = new System.Drawing.Point(123, 52);
			this.tbPppoePassword.Name = "tbPppoePassword";
			this.tbPppoePassword.Size = new System.Drawing.Size(141, 20);
			this.tbPppoePassword.TabIndex = 2;
			this.tbPppoePassword.TextChanged += new System.EventHandler(this.tbWanIp_TextChanged);
			// 
			// tbPppoeUserName
			// 
			this.tbPppoeUserName.Location = new System.Drawing.Point(123, 26);
			this.tbPppoeUserName.Name = "tbPppoeUserName";
			this.tbPppoeUserName.Size = new System.Drawing.Size(141, 20);
			this.tbPppoeUserName.TabIndex = 1;
			this.tbPppoeUserName.TextChanged += new System.EventHandler(this.tbWanIp_TextChanged);
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(24, 55);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(53, 13);
			this.label14.TabIndex = 0;
			this.label14.Text = "Password";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(24, 29);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(60, 13);
			this.label16.TabIndex = 0;
			this.label16.Text = "User Name";
			// 
			// gbWanInterface
			// 
			this.gbWanInterface.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.gbWanInterface.Controls.Add(this.rbWanDHCP);
			this.gbWanInterface.Controls.Add(this.rbWanPPPoE);
			this.gbWanInterface.Controls.Add(this.rbWanStaticIp);
			this.gbWanInterface.Location = new System.Drawing.Point(14, 8);
			this.gbWanInterface.Name = "gbWanInterface";
			this.gbWanInterface.Size = new System.Drawing.Size(97, 173);
			this.gbWanInterface.TabIndex = 0;
			this.gbWanInterface.TabStop = false;
			this.gbWanInterface.Text = "Mode";
			// 
			// rbWanDHCP
			// 
			this.rbWanDHCP.AutoSize = true;
			this.rbWanDHCP.Location = new System.Drawing.Point(15, 103);
			this.rbWanDHCP.Name = "rbWanDHCP";
			this.rbWanDHCP.Size = new System.Drawing.Size(55, 17);
			this.rbWanDHCP.TabIndex = 1;
			this.rbWanDHCP.Text = "DHCP";
			this.rbWanDHCP.UseVisualStyleBackColor = true;
			this.rbWanDHCP.CheckedChanged += new System.EventHandler(this.rbWanStaticIp_CheckedChanged);
			// 
			// rbWanPPPoE
			// 
			this.rbWanPPPoE.AutoSize = true;
			this.rbWanPPPoE.Location = new System.Drawing.Point(15, 68);
			this.rbWanPPPoE.Name = "rbWanPPPoE";
			this.rbWanPPPoE.Size = new System.Drawing.Size(59, 17);
			this.rbWanPPPoE.TabIndex = 1;
			this.rbWanPPPoE.Text = "PPPoE";
			this.rbWanPPPoE.UseVisualStyleBackColor = true;
			this.rbWanPPPoE.CheckedChanged += new System.EventHandler(this.rbWanStaticIp_CheckedChanged);
			// 
			// rbWanStaticIp
			// 
			this.rbWanStaticIp.AutoSize = true;
			this.rbWanStaticIp.Checked = true;
			this.rbWanStaticIp.Location = new System.Drawing.Point(15, 35);
			this.rbWanStaticIp.Name = "rbWanStaticIp";
			this.rbWanStaticIp.Size = new System.Drawing.Size(65, 17);
			this.rbWanStaticIp.TabIndex = 1;
			this.rbWanStaticIp.TabStop = true;
			this.rbWanStaticIp.Text = "Static IP";
			this.rbWanStaticIp.UseVisualStyleBackColor = true;
			this.rbWanStaticIp.CheckedChanged += new System.EventHandler(this.rbWanStaticIp_CheckedChanged);
			// 
			// gbWanDhcp
			// 
			this.gbWanDhcp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbWanDhcp.Controls.Add(this.ckAuthRenew);
			this.gbWanDhcp.Controls.Add(this.label9);
			this.gbWanDhcp.Controls.Add(this.tbMaximumRenewTime);
			this.gbWanDhcp.Controls.Add(this.label15);
			this.gbWanDhcp.Location = new System.Drawing.Point(126, 8);
			this.gbWanDhcp.Name = "gbWanDhcp";
			this.gbWanDhcp.Size = new System.Drawing.Size(495, 173);
			this.gbWanDhcp.TabIndex = 0;
			this.gbWanDhcp.TabStop = false;
			this.gbWanDhcp.Text = "DHCP";
			// 
			// ckAuthRenew
			// 
			this.ckAuthRenew.AutoSize = true;
			this.ckAuthRenew.Location = new System.Drawing.Point(33, 32);
			this.ckAuthRenew.Name = "ckAuthRenew";
			this.ckAuthRenew.Size = new System.Drawing.Size(121, 17);
			this.ckAuthRenew.TabIndex = 2;
			this.ckAuthRenew.Text = "Enable Auth Renew";
			this.ckAuthRenew.UseVisualStyleBackColor = true;
			this.ckAuthRenew.CheckedChanged += new System.EventHandler(this.tbWanIp_TextChanged);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(285, 62);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(64, 13);
			this.label9.TabIndex = 0;
			this.label9.Text = "(in seconds)";
			// 
			// tbMaximumRenewTime
			// 
			this.tbMaximumRenewTime.Location = new System.Drawing.Point(182, 58);
			this.tbMaximumRenewTime.Name = "tbMaximumRenewTime";
			this.tbMaximumRenewTime.Size = new System.Drawing.Size(90, 20);
			this.tbMaximumRenewTime.TabIndex = 1;
			this.tbMaximumRenewTime.TextChanged += new System.EventHandler(this.tbWanIp_TextChanged);
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(53, 61);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(114, 13);
			this.label15.TabIndex = 0;
			this.label15.Text = "Maximum Renew Time";
			// 
			// tpWanIpv6
			// 
			this.tpWanIpv6.Controls.Add(this.groupBox2);
			this.tpWanIpv6.Location = new System.Drawing.Point(4, 22);
			this.tpWanIpv6.Name = "tpWanIpv6";
			this.tpWanIpv6.Padding = new System.Windows.Forms.Padding(3);
			this.tpWanIpv6.Size = new System.Drawing.Size(636, 194);
			this.tpWanIpv6.TabIndex = 1;
			this.tpWanIpv6.Text = "IPv6";
			this.tpWanIpv6.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.tbWanIPv6DefaultRouter);
			this.groupBox2.Controls.Add(this.label20);
			this.groupBox2.Controls.Add(this.tbWanIpv6);
			this.groupBox2.Controls.Add(this.label19);
			this.groupBox2.Controls.Add(this.label17);
			this.groupBox2.Controls.Add(this.label18);
			this.groupBox2.Location = new System.Drawing.Point(17, 16);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(601, 157);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "WAN IPv6 Interface";
			// 
			// tbWanIPv6DefaultRouter
			// 
			this.tbWanIPv6DefaultRouter.Location = new System.Drawing.Point(128, 61);
			this.tbWanIPv6DefaultRouter.Name = "tbWanIPv6DefaultRouter";
			this.tbWanIPv6DefaultRouter.Size = new System.Drawing.Size(165, 20);
			this.tbWanIPv6DefaultRouter.TabIndex = 2;
			this.tbWanIPv6DefaultRouter.TextChanged += new System.EventHandler(this.tbWanIp_TextChanged);
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(305, 64);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(127, 13);
			this.label20.TabIndex = 3;
			this.label20.Text = "X:X::X:X      IPv6 address";
			// 
			// tbWanIpv6
			// 
			this.tbWanIpv6.Location = new System.Drawing.Point(128, 35);
			this.tbWanIpv6.Name = "tbWanIpv6";
			this.tbWanIpv6.Size = new System.Drawing.Size(165, 20);
			this.tbWanIpv6.TabIndex = 1;
			this.tbWanIpv6.TextChanged += new System.EventHandler(this.tbWanIp_TextChanged);
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(29, 64);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(86, 13);
			this.label19.TabIndex = 2;
			this.label19.Text = "Default Gateway";
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(305, 38);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(126, 13);
			this.label17.TabIndex = 3;
			this.label17.Text = "X:X::X:X/M IPv6 address";
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(29, 38);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(58, 13);
			this.label18.TabIndex = 2;
			this.label18.Text = "IP Address";
			// 
			// tcLAN
			// 
			this.tcLAN.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tcLAN.Controls.Add(this.tpLanIpv4);
			this.tcLAN.Controls.Add(this.tpLanIPv6);
			this.tcLAN.Location = new System.Drawing.Point(15, 23);
			this.tcLAN.Name = "tcLAN";
			this.tcLAN.SelectedIndex = 0;
			this.tcLAN.Size = new System.Drawing.Size(645, 203);
			this.tcLAN.TabIndex = 2;
			// 
			// tpLanIpv4
			// 
			this.tpLanIpv4.Controls.Add(this.gbLanStaticIp);
			this.tpLanIpv4.Controls.Add(this.gbLanInterface);
			this.tpLanIpv4.Location = new System.Drawing.Point(4, 22);
			this.tpLanIpv4.Name = "tpLanIpv4";
			this.tpLanIpv4.Padding = new System.Windows.Forms.Padding(3);
			this.tpLanIpv4.Size = new System.Drawing.Size(637, 177);
			this.tpLanIpv4.TabIndex = 0;
			this.tpLanIpv4.Text = "IPv4";
			this.tpLanIpv4.UseVisualStyleBackColor = true;
			// 
			// gbLanStaticIp
			// 
			this.gbLanStaticIp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbLanStaticIp.Controls.Add(this.pnlDhcpServer);
			this.gbLanStaticIp.Controls.Add(this.tbLanNetmask);
			this.gbLanStaticIp.Controls.Add(this.label28);
			this.gbLanStaticIp.Controls.Add(this.tbLanIp);
			this.gbLanStaticIp.Controls.Add(this.label30);
			this.gbLanStaticIp.Controls.Add(this.label31);
			this.gbLanStaticIp.Controls.Add(this.label32);
			this.gbLanStaticIp.Enabled = false;
			this.gbLanStaticIp.Location = new System.Drawing.Point(127, 16);
			this.gbLanStaticIp.Name = "gbLanStaticIp";
			this.gbLanStaticIp.Size = new System.Drawing.Size(495, 147);
			this.gbLanStaticIp.TabIndex = 0;
			this.gbLanStaticIp.TabStop = false;
			this.gbLanStaticIp.Text = "Static IP";
			// 
			// pnlDhcpServer
			// 
			this.pnlDhcpServer.Controls.Add(this.tbDhcpRange1);
			this.pnlDhcpServer.Controls.Add(this.rbDhcpOff);
			this.pnlDhcpServer.Controls.Add(this.tbDhcpRange2);
			this.pnlDhcpServer.Controls.Add(this.rbDhcpOn);
			this.pnlDhcpServer.Controls.Add(this.label21);
			this.pnlDhcpServer.Controls.Add(this.label25);
			this.pnlDhcpServer.Controls.Add(this.label22);
			this.pnlDhcpServer.Location = new System.Drawing.Point(17, 82);
			this.pnlDhcpServer.Name = "pnlDhcpServer";
			this.pnlDhcpServer.Size = new System.Drawing.Size(355, 56);
			this.pnlDhcpServer.TabIndex = 12;
			// 
			// tbDhcpRange1
			// 
			this.tbDhcpRange1.Location = new System.Drawing.Point(104, 26);
			this.tbDhcpRange1.Name = "tbDhcpRange1";
			this.tbDhcpRange1.Size = new System.Drawing.Size(104, 20);
			this.tbDhcpRange1.TabIndex = 11;
			this.tbDhcpRange1.TextChanged += new System.EventHandler(this.tbWanIp_TextChanged);
			// 
			// rbDhcpOff
			// 
			this.rbDhcpOff.AutoSize = true;
			this.rbDhcpOff.Checked = true;
			this.rbDhcpOff.Location = new System.Drawing.Point(149, 4);
			this.rbDhcpOff.Name = "rbDhcpOff";
			this.rbDhcpOff.Size = new System.Drawing.Size(39, 17);
			this.rbDhcpOff.TabIndex = 5;
			this.rbDhcpOff.TabStop = true;
			this.rbDhcpOff.Text = "Off";
			this.rbDhcpOff.UseVisualStyleBackColor = true;
			this.rbDhcpOff.CheckedChanged += new System.EventHandler(this.tbWanIp_TextChanged);
			// 
			// tbDhcpRange2
			// 
			this.tbDhcpRange2.Location = new System.Drawing.Point(238, 27);
			this.tbDhcpRange2.Name = "tbDhcpRange2";
			this.tbDhcpRange2.Size = new System.Drawing.Size(105, 20);
			this.tbDhcpRange2.TabIndex = 12;
			this.tbDhcpRange2.TextChanged += new System.EventHandler(this.tbWanIp_TextChanged);
			// 
			// rbDhcpOn
			// 
			this.rbDhcpOn.AutoSize = true;
			this.rbDhcpOn.Location = new System.Drawing.Point(104, 4);
			this.rbDhcpOn.Name = "rbDhcpOn";
			this.rbDhcpOn.Size = new System.Drawing.Size(39, 17);
			this.rbDhcpOn.TabIndex = 4;
			this.rbDhcpOn.Text = "On";
			this.rbDhcpOn.UseVisualStyleBackColor = true;
			this.rbDhcpOn.CheckedChanged += new System.EventHandler(this.tbWanIp_TextChanged);
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(6, 6);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(71, 13);
			this.label21.TabIndex = 7;
			this.label21.Text = "DHCP Server";
			// 
			// label25
			// 
			this.label25.AutoSize = true;
			this.label25.Location = new System.Drawing.Point(6, 30);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(72, 13);
			this.label25.TabIndex = 9;
			this.label25.Text = "DHCP Range";
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(216, 34);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(14, 13);
			this.label22.TabIndex = 8;
			this.label22.Text = "~";
			// 
			// tbLanNetmask
			// 
			this.tbLanNetmask.Location = new System.Drawing.Point(123, 51);
			this.tbLanNetmask.Name = "tbLanNetmask";
			this.tbLanNetmask.Size = new System.Drawing.Size(141, 20);
			this.tbLanNetmask.TabIndex = 2;
			this.tbLanNetmask.TextChanged += new System.EventHandler(this.tbWanIp_TextChanged);
			// 
			// label28
			// 
			this.label28.AutoSize = true;
			this.label28.Location = new System.Drawing.Point(278, 54);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(45, 13);
			this.label28.TabIndex = 0;
			this.label28.Text = "A.B.C.D";
			// 
			// tbLanIp
			// 
			this.tbLanIp.Location = new System.Drawing.Point(123, 25);
			this.tbLanIp.Name = "tbLanIp";
			this.tbLanIp.Size = new System.Drawing.Size(141, 20);
			this.tbLanIp.TabIndex = 1;
			this.tbLanIp.TextChanged += new System.EventHandler(this.tbWanIp_TextChanged);
			// 
			// label30
			// 
			this.label30.AutoSize = true;
			this.label30.Location = new System.Drawing.Point(24, 54);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(70, 13);
			this.label30.TabIndex = 0;
			this.label30.Text = "Subnet Mask";
			// 
			// label31
			// 
			this.label31.AutoSize = true;
			this.label31.Location = new System.Drawing.Point(278, 28);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(45, 13);
			this.label31.TabIndex = 0;
			this.label31.Text = "A.B.C.D";
			// 
			// label32
			// 
			this.label32.AutoSize = true;
			this.label32.Location = new System.Drawing.Point(24, 28);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(58, 13);
			this.label32.TabIndex = 0;
			this.label32.Text = "IP Address";
			// 
			// gbLanInterface
			// 
			this.gbLanInterface.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.gbLanInterface.Controls.Add(this.rbLanNat);
			this.gbLanInterface.Controls.Add(this.rbLanStaticIp);
			this.gbLanInterface.Controls.Add(this.rbLanIpShare);
			this.gbLanInterface.Controls.Add(this.rbLanBridge);
			this.gbLanInterface.Controls.Add(this.rbLanNone);
			this.gbLanInterface.Location = new System.Drawing.Point(14, 16);
			this.gbLanInterface.Name = "gbLanInterface";
			this.gbLanInterface.Size = new System.Drawing.Size(97, 147);
			this.gbLanInterface.TabIndex = 0;
			this.gbLanInterface.TabStop = false;
			this.gbLanInterface.Text = "Mode";
			// 
			// rbLanNat
			// 
			this.rbLanNat.AutoSize = true;
			this.rbLanNat.Location = new System.Drawing.Point(15, 92);
			this.rbLanNat.Name = "rbLanNat";
			this.rbLanNat.Size = new System.Drawing.Size(47, 17);
			this.rbLanNat.TabIndex = 1;
			this.rbLanNat.Text = "NAT";
			this.rbLanNat.UseVisualStyleBackColor = true;
			this.rbLanNat.CheckedChanged += new System.EventHandler(this.rbLanNone_CheckedChanged);
			// 
			// rbLanStaticIp
			// 
			this.rbLanStaticIp.AutoSize = true;
			this.rbLanStaticIp.Location = new System.Drawing.Point(15, 115);
			this.rbLanStaticIp.Name = "rbLanStaticIp";
			this.rbLanStaticIp.Size = new System.Drawing.Size(65, 17);
			this.rbLanStaticIp.TabIndex = 1;
			this.rbLanStaticIp.Text = "Static IP";
			this.rbLanStaticIp.UseVisualStyleBackColor = true;
			this.rbLanStaticIp.CheckedChanged += new System.EventHandler(this.rbLanNone_CheckedChanged);
			// 
			// rbLanIpShare
			// 
			this.rbLanIpShare.AutoSize = true;
			this.rbLanIpShare.Location = new System.Drawing.Point(15, 69);
			this.rbLanIpShare.Name = "rbLanIpShare";
			this.rbLanIpShare.Size = new System.Drawing.Size(66, 17);
			this.rbLanIpShare.TabIndex = 1;
			this.rbLanIpShare.Text = "IP Share";
			this.rbLanIpShare.UseVisualStyleBackColor = true;
			this.rbLanIpShare.CheckedChanged += new System.EventHandler(this.rbLanNone_CheckedChanged);
			// 
			// rbLanBridge
			// 
			this.rbLanBridge.AutoSize = true;
			this.rbLanBridge.Location = new System.Drawing.Point(15, 46);
			this.rbLanBridge.Name = "rbLanBridge";
			this.rbLanBridge.Size = new System.Drawing.Size(55, 17);
			this.rbLanBridge.TabIndex = 1;
			this.rbLanBridge.Text = "Bridge";
			this.rbLanBridge.UseVisualStyleBackColor = true;
			this.rbLanBridge.CheckedChanged += new System.EventHandler(this.rbLanNone_CheckedChanged);
			// 
			// rbLanNone
			// 
			this.rbLanNone.AutoSize = true;
			this.rbLanNone.Checked = true;
			this.rbLanNone.Location = new System.Drawing.Point(15, 23);
			this.rbLanNone.Name = "rbLanNone";
			this.rbLanNone.Size = new System.Drawing.Size(51, 17);
			this.rbLanNone.TabIndex = 1;
			this.rbLanNone.TabStop = true;
			this.rbLanNone.Text = "None";
			this.rbLanNone.UseVisualStyleBackColor = true;
			this.rbLanNone.CheckedChanged += new System.EventHandler(this.rbLanNone_CheckedChanged);
			// 
			// tpLanIPv6
			// 
			this.tpLanIPv6.Controls.Add(this.groupBox11);
			this.tpLanIPv6.Location = new System.Drawing.Point(4, 22);
			this.tpLanIPv6.Name = "tpLanIPv6";
			this.tpLanIPv6.Padding = new System.Windows.Forms.Padding(3);
			this.tpLanIPv6.Size = new System.Drawing.Size(637, 177);
			this.tpLanIPv6.TabIndex = 1;
			this.tpLanIPv6.Text = "IPv6";
			this.tpLanIPv6.UseVisualStyleBackColor = true;
			// 
			// groupBox11
			// 
			this.groupBox11.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox11.Controls.Add(this.tbLanIpv6);
			this.groupBox11.Controls.Add(this.label35);
			this.groupBox11.Controls.Add(this.label36);
			this.groupBox11.Location = new System.Drawing.Point(17, 16);
			this.groupBox11.Name = "groupBox11";
			this.groupBox11.Size = new System.Drawing.Size(598, 141);
			this.groupBox11.TabIndex = 1;
			this.groupBox11.TabStop = false;
			this.groupBox11.Text = "LAN IPv6 Interface";
			// 
			// tbLanIpv6
			// 
			this.tbLanIpv6.Location = new System.Drawing.Point(128, 35);
			this.tbLanIpv6.Name = "tbLanIpv6";
			this.tbLanIpv6.Size = new System.Drawing.Size(165, 20);
			this.tbLanIpv6.TabIndex = 4;
			this.tbLanIpv6.TextChanged += new System.EventHandler(this.tbWanIp_TextChanged);
			// 
			// label35
			// 
			this.label35.AutoSize = true;
			this.label35.Location = new System.Drawing.Point(305, 38);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(126, 13);
			this.label35.TabIndex = 3;
			this.label35.Text = "X:X::X:X/M IPv6 address";
			// 
			// label36
			// 
			this.label36.AutoSize = true;
			this.label36.Location = new System.Drawing.Point(29, 38);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(58, 13);
			this.label36.TabIndex = 2;
			this.label36.Text = "IP Address";
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(22, 253);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(123, 13);
			this.label23.TabIndex = 0;
			this.label23.Text = "MAC(Hardware) Address";
			// 
			// tbCloneMac
			// 
			this.tbCloneMac.Location = new System.Drawing.Point(457, 250);
			this.tbCloneMac.Name = "tbCloneMac";
			this.tbCloneMac.Size = new System.Drawing.Size(150, 20);
			this.tbCloneMac.TabIndex = 4;
			this.tbCloneMac.TextChanged += new System.EventHandler(this.tbWanIp_TextChanged);
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.Location = new System.Drawing.Point(345, 253);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(101, 13);
			this.label24.TabIndex = 0;
			this.label24.Text = "MAC Address Clone";
			// 
			// btnApply
			// 
			this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnApply.Location = new System.Drawing.Point(614, 606);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(75, 23);
			this.btnApply.TabIndex = 10;
			this.btnApply.Text = "Apply";
			this.btnApply.UseVisualStyleBackColor = true;
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.tcWAN);
			this.groupBox1.Controls.Add(this.tbWanMac);
			this.groupBox1.Controls.Add(this.tbCloneMac);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.label24);
			this.groupBox1.Controls.Add(this.label23);
			this.groupBox1.Location = new System.Drawing.Point(15, 37);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(674, 285);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "WAN (Lan0) Interface";
			// 
			// tbWanMac
			// 
			this.tbWanMac.Location = new System.Drawing.Point(156, 250);
			this.tbWanMac.Name = "tbWanMac";
			this.tbWanMac.ReadOnly = true;
			this.tbWanMac.Size = new System.Drawing.Size(150, 20);
			this.tbWanMac.TabIndex = 3;
			this.tbWanMac.TextChanged += new System.EventHandler(this.tbWanIp_TextChanged);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(610, 253);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(50, 13);
			this.label10.TabIndex = 0;
			this.label10.Text = "(optional)";
			// 
			// groupBox4
			// 
			this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox4.Controls.Add(this.tcLAN);
			this.groupBox4.Controls.Add(this.tbLanMac);
			this.groupBox4.Controls.Add(this.label12);
			this.groupBox4.Location = new System.Drawing.Point(15, 335);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(674, 265);
			this.groupBox4.TabIndex = 11;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "LAN (Lan1) Interface";
			// 
			// tbLanMac
			// 
			this.tbLanMac.Location = new System.Drawing.Point(156, 235);
			this.tbLanMac.Name = "tbLanMac";
			this.tbLanMac.ReadOnly = true;
			this.tbLanMac.Size = new System.Drawing.Size(150, 20);
			this.tbLanMac.TabIndex = 3;
			this.tbLanMac.TextChanged += new System.EventHandler(this.tbWanIp_TextChanged);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(22, 238);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(123, 13);
			this.label12.TabIndex = 0;
			this.label12.Text = "MAC(Hardware) Address";
			// 
			// SystemNetworkFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnApply);
			this.Name = "SystemNetworkFrm";
			this.Size = new System.Drawing.Size(707, 640);
			this.Controls.SetChildIndex(this.btnApply, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.groupBox4, 0);
			this.tcWAN.ResumeLayout(false);
			this.tpWanIpv4.ResumeLayout(false);
			this.gbWanStaticIp.ResumeLayout(false);
			this.gbWanStaticIp.PerformLayout();
			this.gbWanPPPoE.ResumeLayout(false);
			this.gbWanPPPoE.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.gbWanInterface.ResumeLayout(false);
			this.gbWanInterface.PerformLayout();
			this.gbWanDhcp.ResumeLayout(false);
			this.gbWanDhcp.PerformLayout();
			this.tpWanIpv6.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.tcLAN.ResumeLayout(false);
			this.tpLanIpv4.ResumeLayout(false);
			this.gbLanStaticIp.ResumeLayout(false);
			this.gbLanStaticIp.PerformLayout();
			this.pnlDhcpServer.ResumeLayout(false);
			this.pnlDhcpServer.PerformLayout();
			this.gbLanInterface.ResumeLayout(false);
			this.gbLanInterface.PerformLayout();
			this.tpLanIPv6.ResumeLayout(false);
			this.groupBox11.ResumeLayout(false);
			this.groupBox11.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
