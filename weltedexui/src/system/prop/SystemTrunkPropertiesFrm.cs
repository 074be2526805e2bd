/*
 * Shows and edits the settings of one E1 trunk port on a device over the server's default SSCP
 * connection. The constructor fills the combo boxes with defaults, subscribes to the connection's
 * reply event and asks for "show web trunk <port>". The reply comes back through OnSscpReceived,
 * is moved onto the UI thread, and is parsed as XML into the channel-group list and the setting
 * controls. Ok sends one batch of CLI commands built only from changed controls, and the
 * "controller e1" reply decides whether the dialog closes. Delete removes a directory routing
 * pattern, sends the removal commands and asks for fresh listings. FormClosed removes the
 * subscription that the constructor added.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using weltedex.debug;
using weltedex.comm;
using weltedex.sscp.provider;
using weltedex.sscp.manager;
using weltedex.share;
namespace weltedex.ui.system.prop
{
	/// <summary>
	/// Summary description for SystemTrunkPropertiesFrm.
	/// </summary>
	public class SystemTrunkPropertiesFrm : Form
	{
		/// <summary>
		/// The trunk row from the parent list. Its Text is the port in "slot/port" form, used in
		/// every command, and its second sub-item appears in the title.
		/// </summary>
		private ListViewItem m_oItem = null;
		/// <summary>
		/// Parent form that supplies the line list, the duplicate-pattern check and the dial-peer
		/// tag lookup used when deleting a group.
		/// </summary>
		private SystemVoiceLineFrm m_oParent = null;
		/// <summary>
		/// Its DS is cast to DServer to reach both the SSCP connector and the Ldap directory.
		/// </summary>
		private MenuNode m_oServerNode = null;
		/// <summary>
		/// Null when the server has no default CM connection; in that case no request is sent and
		/// the form closes as it loads.
		/// </summary>
		private SscpCmProvider m_oSscpProvider = null;
		private GroupBox groupBox1;
		private weltedex.share.control.CTextBox tbT310;
		private weltedex.share.control.CTextBox tbT303;
		private Label label15;
		private weltedex.share.control.CTextBox tbN303;
		private Label label13;
		private Label label14;
		private Panel panel5;
		private weltedex.share.control.CRadioButton rbUlaw;
		private weltedex.share.control.CRadioButton rbAlaw;
		private Label label12;
		private Label label11;
		private Label label10;
		private Label label9;
		private Label label8;
		private Panel panel4;
		private weltedex.share.control.CRadioButton rbDisableDialTone;
		private weltedex.share.control.CRadioButton rbEnableDialTone;
		private Label label7;
		private Panel panel3;
		private weltedex.share.control.CRadioButton rbDisableImmediate;
		private weltedex.share.control.CRadioButton rbEnableImmediate;
		private Label label6;
		private Panel panel2;
		private weltedex.share.control.CRadioButton rbDisableVirtual;
		private weltedex.share.control.CRadioButton rbEnableVirtual;
		private Label label5;
		private Panel panel1;
		private weltedex.share.control.CRadioButton rbUser;
		private weltedex.share.control.CRadioButton rbNetwork;
		private Label label3;
		private weltedex.share.control.CComboBox cbSignalingType;
		private Label label19;
		private Label label18;
		private Label label17;
		private Label label16;
		private Label label2;
		private weltedex.share.control.CComboBox cbClockSource;
		private Label label1;
		private Button btnOk;
		private Button btnDelete;
		private Button btnAdd;
		private Label label4;
		private Panel panel7;
		private weltedex.share.control.CRadioButton rbNone;
		private weltedex.share.control.CRadioButton rbPortDown;
		private weltedex.share.control.CListView lvChannelGroup;
		private ColumnHeader columnHeader13;
		private ColumnHeader columnHeader14;
		private Panel panel6;
		private weltedex.share.control.CRadioButton rbDisableGetCalling;
		private weltedex.share.control.CRadioButton rbEnableGetCalling;
		private Button btnCancel;
		private weltedex.share.control.CRadioButton rbTone;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// InitializeComponent must run first because initCombo fills controls it creates.
		/// initCombo must run before the request, so the reply parsed later can select matching
		/// combo entries.
		/// </summary>
		public SystemTrunkPropertiesFrm(SystemVoiceLineFrm oParent,MenuNode oServerNode, ListViewItem oTrunkItem) : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			m_oParent = oParent;
			m_oServerNode = oServerNode;
			m_oItem = oTrunkItem;
			initCombo();
			
			m_oSscpProvider = ((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection;
			if(m_oSscpProvider != null) {
				m_oSscpProvider.OnSscpReceived += new SscpReceivedHandler(m_oSscpProvider_OnSscpReceived);
			} else {
				MessageBox.Show("Default SSCP connection is not found!");
				// The close waits for the Load event because the form is not being shown yet while
				// the constructor runs.
				this.Load += delegate { Close(); };
			}
			if(m_oSscpProvider != null) {
				loadTrunkPortInfo();
			}
			// This reads sub-item 1, so a trunk item with fewer than two sub-items throws here.
			this.Text = "Trunk Port Properties - Port " + m_oItem.Text + " ("+ m_oItem.SubItems[1].Text+")";
			lvChannelGroup.addedItems();
		}
		
		/// <summary>
		/// The keys are lowercase because parseTrunkPortInfo compares them with the device text,
		/// and btnOk_Click sends them unchanged. Master, at index 0, is the starting clock source.
		/// </summary>
		private void initCombo() 
		{
			cbClockSource.Items.Clear();
			cbClockSource.Items.Add(new ListObject("master","Master"));
			cbClockSource.Items.Add(new ListObject("slave","Slave"));
			cbClockSource.SelectedIndex = 0;
			
			cbSignalingType.Items.Clear();
			cbSignalingType.Items.Add(new ListObject("dtmf","DTMF signalling"));
			cbSignalingType.Items.Add(new ListObject("isdn","ISDN PRI signalling"));
			cbSignalingType.Items.Add(new ListObject("r2","R2 signalling"));
			// ISDN PRI is the default until the device reply sets the real value.
			cbSignalingType.SelectedIndex = 1;
		}
		
		/// <summary>
		/// The send is asynchronous, so the catch only covers failures to send. The data arrives
		/// later in OnSscpReceived.
		/// </summary>
		private void loadTrunkPortInfo()
		{
			try {
				m_oSscpProvider.beginSendCli("show web trunk "+m_oItem.Text);
			} catch(Exception e) {
				DebugView.Debug.println(e.ToString());
				MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		/// <summary>
		/// The signature matches SscpReceivedHandler, so the same delegate type can wrap
		/// OnSscpReceived when the call is marshalled.
		/// </summary>
		private void m_oSscpProvider_OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
		{
			// The provider may raise this event off the UI thread, so the call is marshalled with
			// BeginInvoke before any control is touched.
			if (this.InvokeRequired) {
				SscpReceivedHandler delegator_method = new SscpReceivedHandler(OnSscpReceived);
				this.BeginInvoke(delegator_method, new object[] {nCommandId,  nCommandType,  nTarget, nRequestMsg, arg, sSessionIp});
			} else {
				OnSscpReceived(nCommandId,  nCommandType,  nTarget, nRequestMsg, arg, sSessionIp);
			}
		}
		
		/// <summary>
		/// Replies are matched to requests only by the CLI text they carry, so a reply meant for
		/// another open window on the same connection can also land here.
		/// </summary>
		private void OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
		{
			try {
				// Only SSCP_CLI replies are handled; other command ids fall through with no
				// effect.
				switch(nCommandId) {
					case (int)Cmds.SSCP_CLI:
						SscpCliResult oResult = (SscpCliResult)arg;
						// Resets the wait cursor set in btnOk_Click; any CLI reply, including a
						// failure, ends the wait.
						Cursor = Cursors.Default;
						// A non-zero ResultId is a failure. Its ResultName is shown and the dialog
						// stays open.
						if(oResult.ResultId != 0) {
							MessageBox.Show(this,oResult.ResultName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						} else {
							// The trunk listing is requested both on open and after a delete, so
							// this branch rebuilds the whole view each time.
							if(oResult.Cli.IndexOf("show web trunk ") != -1) {
								parseTrunkPortInfo(oResult.ResultText);
								lvChannelGroup.Sorting = SortOrder.Ascending;
								lvChannelGroup.Sort();
								lvChannelGroup.addedItems();
							} else if(oResult.Cli.IndexOf("controller e1") != -1) {
								// A reply starting with "Building" is taken as a successful write,
								// so the equipment list is refreshed and the dialog closes.
								if(oResult.ResultText.StartsWith("Building")) {
									// "show web trunk-equip-info" has no space after "trunk", so
									// its reply never matches the "show web trunk " test above.
									m_oSscpProvider.beginSendCli("show web trunk-equip-info");
									Close();
								} else if(oResult.ResultText.StartsWith("When you change the") || oResult.ResultText.StartsWith("The compand type on")) {
									m_oSscpProvider.beginSendCli("show web trunk-equip-info");
									MessageBox.Show(this,oResult.ResultText, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
									Close();
								} else {
									// Any other reply text is shown as an error and the dialog
									// stays open, so the user can change the values and press Ok
									// again.
									MessageBox.Show(this,oResult.ResultText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
								}
							} 
						}
						break;
				}
		  	} catch(Exception e) {
				DebugView.Debug.println(e.ToString());
			}
		}
		
		/// <summary>
		/// Expects e1-port elements whose child elements each set one control; child names not
		/// listed below are ignored. If a channel-group lacks its group or timeslots attribute,
		/// Value is read on null and the catch ends parsing. Rows and controls set before that
		/// point keep their values.
		/// </summary>
		private void parseTrunkPortInfo(string sResult)
		{
			try {
				// Clearing first keeps a refresh after a delete from listing the same groups
				// twice.
				lvChannelGroup.Items.Clear();
				XmlDocument doc = new XmlDocument();
				// With no resolver, LoadXml does not fetch external DTDs or entities named in the
				// reply.
				doc.XmlResolver = null;
				// Malformed XML throws here. The list is already cleared, so it stays empty after
				// the catch.
				doc.LoadXml(sResult);
				// Attributes slot and port are read but not used; the port comes from the list
				// item passed in.
				XmlNodeList oE1PortNodes = doc.GetElementsByTagName("e1-port");
				for(int i = 0 ; i < oE1PortNodes.Count ; i++) {
					XmlNode oE1PortNode = oE1PortNodes.Item(i);
					XmlAttribute slot = (XmlAttribute)oE1PortNode.Attributes.GetNamedItem("slot");
					XmlAttribute port = (XmlAttribute)oE1PortNode.Attributes.GetNamedItem("port");
					for(int j = 0 ; j < oE1PortNode.ChildNodes.Count ; j++) {
						XmlNode childNode = oE1PortNode.ChildNodes[j];
						switch(childNode.Name) {
							case "channel-group":
								XmlAttribute group = (XmlAttribute)childNode.Attributes.GetNamedItem("group");
								XmlAttribute timeslot = (XmlAttribute)childNode.Attributes.GetNamedItem("timeslots");
								string[] sItems = new string[2];
								// For example, <channel-group group="0" timeslots="1-31"/> adds
								// the row "0" | "1-31".
								sItems[0] = group.Value;
								sItems[1] = timeslot.Value;
								ListViewItem item = new ListViewItem(sItems);
								lvChannelGroup.Items.Add(item);
								
								break;
							case "clock-source":
								for(int k=0 ; k < cbClockSource.Items.Count ; k++) {
									ListObject listItem = (ListObject)cbClockSource.Items[k];
									// Only the list key is lowercased, so the device text must
									// already be lowercase to match; an unknown value leaves the
									// current selection.
									if(listItem.GetKey().ToLower().CompareTo(childNode.InnerText) == 0) {
										cbClockSource.SelectedIndex = k;
										break;
									}
								}
								break;
							case "signalling-type":
								for(int k=0 ; k < cbSignalingType.Items.Count ; k++) {
									ListObject listItem = (ListObject)cbSignalingType.Items[k];
									// As with clock-source, device text "isdn" selects index 1,
									// and an unknown value leaves the current selection.
									if(listItem.GetKey().ToLower().CompareTo(childNode.InnerText) == 0) {
										cbSignalingType.SelectedIndex = k;
										break;
									}
								}
								break;
							case "isdn-protocol-emulate":
								// Any value other than "network", including an empty one, selects
								// User.
								if(childNode.InnerText.ToLower().CompareTo("network") == 0) {
									rbNetwork.Checked = true;
								} else {
									rbUser.Checked = true;
								}
								break;
							case "isdn-virtual-connect":
								// Only text that lowercases to exactly "enable" selects Enable.
								// Any other text, including an empty value, selects Disable.
								if(childNode.InnerText.ToLower().CompareTo("enable") == 0) {
									rbEnableVirtual.Checked = true;
								} else {
									rbDisableVirtual.Checked = true;
								}
								break;
							case "isdn-immediate-disc":
								if(childNode.InnerText.ToLower().CompareTo("enable") == 0) {
									rbEnableImmediate.Checked = true;
								} else {
									rbDisableImmediate.Checked = true;
								}
								break;
							case "dial-tone-generate":
								if(childNode.InnerText.ToLower().CompareTo("enable") == 0) {
									rbEnableDialTone.Checked = true;
								} else {
									rbDisableDialTone.Checked = true;
								}
								break;
							case "compand-type":
								// Anything other than "a-law" selects u-law.
								if(childNode.InnerText.ToLower().CompareTo("a-law") == 0) {
									rbAlaw.Checked = true;
								} else {
									rbUlaw.Checked = true;
								}
								break;
							case "isdn-n303":
								// Timer text is copied without checks; isValide checks it only
								// when Ok is pressed.
								tbN303.Text = childNode.InnerText;
								break;
							case "isdn-t303":
								tbT303.Text = childNode.InnerText;
								break;
							case "isdn-t310":
								tbT310.Text = childNode.InnerText;
								break;
							case "r2-get-calling-number":
								if(childNode.InnerText.ToLower().CompareTo("enable") == 0) {
									rbEnableGetCalling.Checked = true;
								} else {
									rbDisableGetCalling.Checked = true;
								}
								break;
							// Only "port-down" and "tone" are recognised; any other value selects
							// None.
							case "r2-busyout-action":
								if(childNode.InnerText.ToLower().CompareTo("port-down") == 0) {
									rbPortDown.Checked = true;
								} else if(childNode.InnerText.ToLower().CompareTo("tone") == 0) {
									rbTone.Checked = true;
								} else {
									rbNone.Checked = true;
								}
								break;
						}
					}
				}
			} catch(Exception e) {
				// A parse failure is only logged, so the dialog shows whatever values were set
				// before it.
				DebugView.Debug.println(e.ToString());
			}
		}


		/// <summary>
		/// The child dialog is modal and receives this form as its owner-side argument. The group
		/// list is not refreshed here after the dialog returns.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			TrunkChannelGroupPropertiesFrm oDialog = new TrunkChannelGroupPropertiesFrm(this);
			oDialog.ShowDialog(this);
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			try {
				// MultiSelect is off in the designer, so at most one row is selected and only that
				// row is used.
				if(lvChannelGroup.SelectedItems.Count > 0) {
					ListViewItem item = lvChannelGroup.SelectedItems[0];
					// The port text has the form "slot/port", e.g. "1/0" gives slot 1 and port 0;
					// fewer than two parts throws before anything is sent.
					String[] sRoutingPatternClasses = m_oItem.Text.Split('/');
					if(sRoutingPatternClasses.Length < 2) {
						throw new Exception("Invalid trunk port (" + m_oItem.Text + ")");
					}
					// Non-numeric parts, as in "a/0", make int.Parse throw. The catch below
					// reports it and nothing is sent. With "1/0/2", only the first two parts are
					// used.
					int slot = int.Parse(sRoutingPatternClasses[0]);
					int port = int.Parse(sRoutingPatternClasses[1]);
					// The directory entry is removed before the CLI commands, so if
					// removeTrunkLine throws, no command reaches the device. The key looks like
					// "1/0:3" for group 3.
					removeTrunkLine(m_oItem.Text+":"+item.SubItems[0].Text);
					// If the group text is not numeric, int.Parse throws here after
					// removeTrunkLine has already deleted the directory entry, and no CLI command
					// is sent.
					string sTag = m_oParent.getVoiceTrunkPortTag(slot, port, int.Parse(item.SubItems[0].Text));
					// The dial-peer tag is looked up from the parent by slot, port and group, so
					// the removed dial-peer matches the deleted channel group.
					string[] sCmds = {"con t","controller e1 "+m_oItem.Text,"no channel-group "+item.SubItems[0].Text,"no dial-peer voice "+sTag+" pots"};
					// Unlike the other sends in this file, this call is synchronous, so the
					// refresh requests below go out only after it returns.
					SscpCliResult oResult = (SscpCliResult)m_oSscpProvider.sendCli(sCmds);
					// Pauses the UI thread before asking for fresh listings; the trunk reply
					// repopulates the group list through OnSscpReceived.
					System.Threading.Thread.Sleep(500);
					m_oSscpProvider.beginSendCli("show web trunk "+m_oItem.Text);
					m_oSscpProvider.beginSendCli("show web voice port");
					System.Threading.Thread.Sleep(500);
					// Persists the deletion on the device after the refresh requests.
					m_oSscpProvider.beginSendCli("write");
				} else {
					MessageBox.Show(this, "Please select to channel group.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			} catch(Exception oe) {
				DebugView.Debug.println(oe.ToString());
				MessageBox.Show(this, oe.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		/// <summary>
		/// Finds the routing pattern of the line whose first column equals sPortText and deletes
		/// its directory entry. Errors are logged and rethrown to the caller.
		/// </summary>
		private void removeTrunkLine(string sPortText)
		{
			string sPattern = "";
			// Scans the parent's line list in order; the first row whose column 0 equals sPortText
			// wins, and its column 2 holds the pattern.
			for(int i = 0 ; i < m_oParent.getLineList().Items.Count ; i++) {
				VPortItem oItem = (VPortItem)m_oParent.getLineList().Items[i];
				DebugView.Debug.println("line -> "+oItem.SubItems[0].Text+" : text -> "+sPortText);
				if(oItem.SubItems[0].Text.CompareTo(sPortText) == 0) {
					DebugView.Debug.println("ok!");
					sPattern = oItem.SubItems[2].Text;
					break;
				} else {
					DebugView.Debug.println("not ok! -> '" + oItem.SubItems[0].Text + "', '" + sPortText + "'");
				}
			}
			
			try {
				DebugView.Debug.println("pattern -> "+sPattern);
				// A pattern still used by another line is kept, and an empty pattern means no
				// matching line was found.
				if(sPattern.Length > 0 && m_oParent.isDuplicateLinePattern(sPattern) == false) {
					// The pattern name is turned into a directory id. The entry's DN is then built
					// from cmatTag and Common.PATH_ROUTE_PATTERN.
					string cmatTag = CmDataFactory.getRoutingPatternId(((DServer)m_oServerNode.DS).Ldap, sPattern);
					// No entry is deleted when the id lookup returns "0".
					if(cmatTag.CompareTo("0") != 0) {
						((DServer)m_oServerNode.DS).Ldap.deleteEntry("cmatTag="+cmatTag+","+Common.PATH_ROUTE_PATTERN);
					}
				} else {
					DebugView.Debug.println("pattern not found ("+sPortText+") -> " + sPattern);
				}
			} catch(Exception e) {
				DebugView.Debug.println(e.ToString());
				// Rethrowing lets btnDelete_Click report the error and skip the CLI commands.
				throw e;
			}
		}
		
		/// <summary>
		/// Empty timer fields pass, since saving then sends the "no" form. The ranges shown beside
		/// the fields are not checked here.
		/// </summary>
		private bool isValide() 
		{
			// Fields are checked in order N303, T303, T310. The first bad field gets focus and a
			// warning, and the remaining fields are not checked.
			if(tbN303.Text.Length > 0 && !Common.IsNumeric(tbN303.Text)) {
				tbN303.Focus();
				MessageBox.Show(this, "Only a numeric value permitted in a n303!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			} else if(tbT303.Text.Length > 0 && !Common.IsNumeric(tbT303.Text)) {
				tbT303.Focus();
				MessageBox.Show(this, "Only a numeric value permitted in a t303!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			} else if(tbT310.Text.Length > 0 && !Common.IsNumeric(tbT310.Text)) {
				tbT310.Focus();
				MessageBox.Show(this, "Only a numeric value permitted in a t310!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Validation runs first, then the change check; only after both does the method build and
		/// send commands.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if(!isValide()) {
				return;
			}
			// When nothing was edited, the dialog closes without sending anything.
			if(!Common.isChangedControl(this)) {
				Close();
				return;
			}
			// The cursor is restored in OnSscpReceived when the reply arrives, or below if
			// building the commands fails.
			Cursor = Cursors.WaitCursor;
			try {
				System.Collections.ArrayList cmdList = new System.Collections.ArrayList();
				cmdList.Add("con t");
				// The controller line, for example "controller e1 1/0", is the context for every
				// setting up to the first voice-port line.
				cmdList.Add("controller e1 "+m_oItem.Text);
				ListObject oitem;
				// Only changed settings are sent; each Is-changed check compares against the value
				// loaded from the device.
				if(cbClockSource.isChanged()) {
					oitem = (ListObject)cbClockSource.SelectedItem;
					// The list key is sent, for example "clock-source slave".
					cmdList.Add("clock-source " + oitem.GetKey());
				}
				if(cbSignalingType.isChanged()) {
					oitem = (ListObject)cbSignalingType.SelectedItem;
					cmdList.Add("signalling-type " + oitem.GetKey());
				}
				// A change to either button of a pair counts as a change. The button that is
				// checked decides between the plain command and its "no" form.
				if(rbEnableGetCalling.isChanged()||rbDisableGetCalling.isChanged()) {
					if(rbEnableGetCalling.Checked == true) {
						cmdList.Add("r2 get-calling-number");
					} else {
						cmdList.Add("no r2 get-calling-number");
					}
				}
				if(rbNetwork.isChanged()||rbUser.isChanged()) {
					if(rbNetwork.Checked == true) {
						cmdList.Add("isdn protocol-emulate network");
					} else {
						cmdList.Add("isdn protocol-emulate user");
					}
				}
				if(rbEnableVirtual.isChanged()||rbDisableVirtual.isChanged()) {
					if(rbEnableVirtual.Checked == true) {
						cmdList.Add("isdn virtual-connect");
					} else {
						cmdList.Add("no isdn virtual-connect");
					}
				}
				if(rbEnableImmediate.isChanged()||rbDisableImmediate.isChanged()) {
					if(rbEnableImmediate.Checked == true) {
						cmdList.Add("isdn immediate-disc");
					} else {
						cmdList.Add("no isdn immediate-disc");
					}
				}
				
				// All three timers are sent together when any one changed, and an empty field
				// clears that timer with its "no" form.
				if(tbN303.isChanged()||tbT303.isChanged()||tbT310.isChanged()) {
					// For example, N303 "3", T303 empty and T310 "10" send "isdn n303 3", "no isdn
					// t303" and "isdn t310 10".
					if(tbN303.Text.Length > 0) {
						cmdList.Add("isdn n303 "+tbN303.Text);
					} else {
						cmdList.Add("no isdn n303");
					}
					if(tbT303.Text.Length > 0) {
						cmdList.Add("isdn t303 "+tbT303.Text);
					} else {
						cmdList.Add("no isdn t303");
					}
					if(tbT310.Text.Length > 0) {
						cmdList.Add("isdn t310 "+tbT310.Text);
					} else {
						cmdList.Add("no isdn t310");
					}
				}
				if(rbEnableDialTone.isChanged()||rbDisableDialTone.isChanged()) {
					// Each voice-port setting re-enters voice-port mode, so these blocks must come
					// after the controller commands and may repeat that line.
					cmdList.Add("voice-port "+m_oItem.Text);
					if(rbEnableDialTone.Checked == true) {
						cmdList.Add("dial-tone-generate");
					} else {
						cmdList.Add("no dial-tone-generate");
					}
				}
				if(rbAlaw.isChanged()||rbUlaw.isChanged()) {
					cmdList.Add("voice-port "+m_oItem.Text);
					if(rbAlaw.Checked == true) {
						cmdList.Add("compand-type a-law");
					} else {
						cmdList.Add("compand-type u-law");
					}
				}
				
				if(rbNone.isChanged()||rbPortDown.isChanged()||rbTone.isChanged()) {
					cmdList.Add("voice-port "+m_oItem.Text);
					// Tone is tested first, then PortDown, and None is the fallback, which matches
					// the three values parseTrunkPortInfo recognises.
					if(rbTone.Checked == true) {
						cmdList.Add("busyout action tone");
					} else if(rbPortDown.Checked == true) {
						cmdList.Add("busyout action port-down");
					} else {
						cmdList.Add("busyout action none");
					}
				}
				
				// "end" leaves config mode before "write" saves; the dialog closes only when the
				// reply is handled in OnSscpReceived.
				cmdList.Add("end");
				cmdList.Add("write");
				// The reply reaches OnSscpReceived's "controller e1" branch because the batch
				// contains that line. For example, if only dial tone was enabled, the batch is
				// "con t", "controller e1 1/0", "voice-port 1/0", "dial-tone-generate", "end",
				// "write".
				m_oSscpProvider.beginSendCli((string[])cmdList.ToArray(typeof(String)));
			} catch(Exception ee) {
				DebugView.Debug.println(ee.ToString());
				MessageBox.Show(this, ee.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Cursor = Cursors.Default;
			}
		}
		
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// No command is sent. The designer also sets this button as CancelButton, so Escape
			// takes the same path.
			Close();
		}
		
		/// <summary>
		/// Returns null when the constructor found no default connection.
		/// </summary>
		public SscpProvider Provider {
			get {
				return m_oSscpProvider;
			}
		}
		
		/// <summary>
		/// Returns the list control itself, not a copy, so callers can change its rows directly.
		/// </summary>
		public ListView getLvControl() 
		{
			return lvChannelGroup;
		}
		
		/// <summary>
		/// Returns the port in "slot/port" form, the same text used in this form's commands.
		/// </summary>
		public string getPortNum() {
			return m_oItem.Text;
		}
		
		private void SystemTrunkPropertiesFrm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Removing a new delegate for the same method detaches the handler added in the
			// constructor, so a closed form gets no further replies.
			if(m_oSscpProvider != null) {
				m_oSscpProvider.OnSscpReceived -= new SscpReceivedHandler(m_oSscpProvider_OnSscpReceived);
			}
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose; the base class is
			// always called.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbT310 = new weltedex.share.control.CTextBox();
			this.tbT303 = new weltedex.share.control.CTextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.tbN303 = new weltedex.share.control.CTextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.panel5 = new System.Windows.Forms.Panel();
			this.rbUlaw = new weltedex.share.control.CRadioButton();
			this.rbAlaw = new weltedex.share.control.CRadioButton();
			this.label12 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.panel4 = new System.Windows.Forms.Panel();
			this.rbDisableDialTone = new weltedex.share.control.CRadioButton();
			this.rbEnableDialTone = new weltedex.share.control.CRadioButton();
			this.label7 = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.rbDisableImmediate = new weltedex.share.control.CRadioButton();
			this.rbEnableImmediate = new weltedex.share.control.CRadioButton();
			this.label6 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.rbDisableVirtual = new weltedex.share.control.CRadioButton();
			this.rbEnableVirtual = new weltedex.share.control.CRadioButton();
			this.label5 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.rbUser = new weltedex.share.control.CRadioButton();
			this.rbNetwork = new weltedex.share.control.CRadioButton();
			this.label3 = new System.Windows.Forms.Label();
			this.cbSignalingType = new weltedex.share.control.CComboBox();
			this.label19 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.cbClockSource = new weltedex.share.control.CComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.panel7 = new System.Windows.Forms.Panel();
			this.rbTone = new weltedex.share.control.CRadioButton();
			this.rbNone = new weltedex.share.control.CRadioButton();
			this.rbPortDown = new weltedex.share.control.CRadioButton();
			this.lvChannelGroup = new weltedex.share.control.CListView();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.panel6 = new System.Windows.Forms.Panel();
			this.rbDisableGetCalling = new weltedex.share.control.CRadioButton();
			this.rbEnableGetCalling = new weltedex.share.control.CRadioButton();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.panel5.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel7.SuspendLayout();
			this.panel6.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.groupBox1.Controls.Add(this.tbT310);
			this.groupBox1.Controls.Add(this.tbT303);
			this.groupBox1.Controls.Add(this.label15);
			this.groupBox1.Controls.Add(this.tbN303);
			this.groupBox1.Controls.Add(this.label13);
			this.groupBox1.Controls.Add(this.label14);
			this.groupBox1.Controls.Add(this.panel5);
			this.groupBox1.Controls.Add(this.label12);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.panel4);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.panel3);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.panel2);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.panel1);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Location = new System.Drawing.Point(12, 287);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(456, 205);
			this.groupBox1.TabIndex = 26;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "ISDN PRI";
			// 
			// tbT310
			// 
			this.tbT310.Location = new System.Drawing.Point(200, 169);
			this.tbT310.Name = "tbT310";
			this.tbT310.Size = new System.Drawing.Size(70, 20);
			this.tbT310.TabIndex = 21;
			// 
			// tbT303
			// 
			this.tbT303.Location = new System.Drawing.Point(200, 145);
			this.tbT303.Name = "tbT303";
			this.tbT303.Size = new System.Drawing.Size(70, 20);
			this.tbT303.TabIndex = 20;
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(276, 172);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(61, 13);
			this.label15.TabIndex = 8;
			this.label15.Text = "(5~400sec)";
			// 
			// tbN303
			// 
			this.tbN303.Location = new System.Drawing.Point(200, 122);
			this.tbN303.Name = "tbN303";
			this.tbN303.Size = new System.Drawing.Size(70, 20);
			this.tbN303.TabIndex = 19;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(276, 148);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(61, 13);
			this.label13.TabIndex = 8;
			this.label13.Text = "(1~400sec)";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(152, 172);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(32, 13);
			this.label14.TabIndex = 8;
			this.label14.Text = "T310";
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.rbUlaw);
			this.panel5.Controls.Add(this.rbAlaw);
			this.panel5.Location = new System.Drawing.Point(152, 99);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(302, 20);
			this.panel5.TabIndex = 18;
			// 
			// rbUlaw
			// 
			this.rbUlaw.AutoSize = true;
			this.rbUlaw.Location = new System.Drawing.Point(115, 1);
			this.rbUlaw.Name = "rbUlaw";
			this.rbUlaw.Size = new System.Drawing.Size(50, 17);
			this.rbUlaw.TabIndex = 1;
			this.rbUlaw.TabStop = true;
			this.rbUlaw.Text = "u-law";
			this.rbUlaw.UseVisualStyleBackColor = true;
			// 
			// rbAlaw
			// 
			this.rbAlaw.AutoSize = true;
			this.rbAlaw.Location = new System.Drawing.Point(3, 1);
			this.rbAlaw.Name = "rbAlaw";
			this.rbAlaw.Size = new System.Drawing.Size(50, 17);
			this.rbAlaw.TabIndex = 0;
			this.rbAlaw.TabStop = true;
			this.rbAlaw.Text = "a-law";
			this.rbAlaw.UseVisualStyleBackColor = true;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(152, 148);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(32, 13);
			this.label12.TabIndex = 8;
			this.label12.Text = "T303";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(276, 125);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(55, 13);
			this.label11.TabIndex = 8;
			this.label11.Text = "(1~10sec)";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(152, 125);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(33, 13);
			this.label10.TabIndex = 8;
			this.label10.Text = "N303";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(32, 125);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(62, 13);
			this.label9.TabIndex = 8;
			this.label9.Text = "Q931 Timer";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(32, 102);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(79, 13);
			this.label8.TabIndex = 8;
			this.label8.Text = "Compand-Type";
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.rbDisableDialTone);
			this.panel4.Controls.Add(this.rbEnableDialTone);
			this.panel4.Location = new System.Drawing.Point(152, 80);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(302, 20);
			this.panel4.TabIndex = 17;
			// 
			// rbDisableDialTone
			// 
			this.rbDisableDialTone.AutoSize = true;
			this.rbDisableDialTone.Location = new System.Drawing.Point(115, 1);
			this.rbDisableDialTone.Name = "rbDisableDialTone";
			this.rbDisableDialTone.Size = new System.Drawing.Size(60, 17);
			this.rbDisableDialTone.TabIndex = 1;
			this.rbDisableDialTone.TabStop = true;
			this.rbDisableDialTone.Text = "Disable";
			this.rbDisableDialTone.UseVisualStyleBackColor = true;
			// 
			// rbEnableDialTone
			// 
			this.rbEnableDialTone.AutoSize = true;
			this.rbEnableDialTone.Location = new System.Drawing.Point(3, 1);
			this.rbEnableDialTone.Name = "rbEnableDialTone";
			this.rbEnableDialTone.Size = new System.Drawing.Size(58, 17);
			this.rbEnableDialTone.TabIndex = 0;
			this.rbEnableDialTone.TabStop = true;
			this.rbEnableDialTone.Text = "Enable";
			this.rbEnableDialTone.UseVisualStyleBackColor = true;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(32, 83);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(100, 13);
			this.label7.TabIndex = 8;
			this.label7.Text = "Dial-Tone-Generate";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.rbDisableImmediate);
			this.panel3.Controls.Add(this.rbEnableImmediate);
			this.panel3.Location = new System.Drawing.Point(152, 61);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(302, 20);
			this.panel3.TabIndex = 16;
			// 
			// rbDisableImmediate
			// 
			this.rbDisableImmediate.AutoSize = true;
			this.rbDisableImmediate.Location = new System.Drawing.Point(115, 1);
			this.rbDisableImmediate.Name = "rbDisableImmediate";
			this.rbDisableImmediate.Size = new System.Drawing.Size(60, 17);
			this.rbDisableImmediate.TabIndex = 1;
			this.rbDisableImmediate.TabStop = true;
			this.rbDisableImmediate.Text = "Disable";
			this.rbDisableImmediate.UseVisualStyleBackColor = true;
			// 
			// rbEnableImmediate
			// 
			this.rbEnableImmediate.AutoSize = true;
			this.rbEnableImmediate.Location = new System.Drawing.Point(3, 1);
			this.rbEnableImmediate.Name = "rbEnableImmediate";
			this.rbEnableImmediate.Size = new System.Drawing.Size(58, 17);
			this.rbEnableImmediate.TabIndex = 0;
			this.rbEnableImmediate.TabStop = true;
			this.rbEnableImmediate.Text = "Enable";
			this.rbEnableImmediate.UseVisualStyleBackColor = true;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(32, 64);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(77, 13);
			this.label6.TabIndex = 8;
			this.label6.Text = "Immediate-disc";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.rbDisableVirtual);
			this.panel2.Controls.Add(this.rbEnableVirtual);
			this.panel2.Location = new System.Drawing.Point(152, 42);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(302, 20);
			this.panel2.TabIndex = 15;
			// 
			// rbDisableVirtual
			// 
			this.rbDisableVirtual.AutoSize = true;
			this.rbDisableVirtual.Location = new System.Drawing.Point(115, 1);
			this.rbDisableVirtual.Name = "rbDisableVirtual";
			this.rbDisableVirtual.Size = new System.Drawing.Size(60, 17);
			this.rbDisableVirtual.TabIndex = 1;
			this.rbDisableVirtual.TabStop = true;
			this.rbDisableVirtual.Text = "Disable";
			this.rbDisableVirtual.UseVisualStyleBackColor = true;
			// 
			// rbEnableVirtual
			// 
			this.rbEnableVirtual.AutoSize = true;
			this.rbEnableVirtual.Location = new System.Drawing.Point(3, 1);
			this.rbEnableVirtual.Name = "rbEnableVirtual";
			this.rbEnableVirtual.Size = new System.Drawing.Size(58, 17);
			this.rbEnableVirtual.TabIndex = 0;
			this.rbEnableVirtual.TabStop = true;
			this.rbEnableVirtual.Text = "Enable";
			this.rbEnableVirtual.UseVisualStyleBackColor = true;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(32, 45);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(79, 13);
			this.label5.TabIndex = 8;
			this.label5.Text = "Virtual-Connect";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.rbUser);
			this.panel1.Controls.Add(this.rbNetwork);
			this.panel1.Location = new System.Drawing.Point(152, 23);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(302, 20);
			this.panel1.TabIndex = 14;
			// 
			// rbUser
			// 
			this.rbUser.AutoSize = true;
			this.rbUser.Location = new System.Drawing.Point(115, 1);
			this.rbUser.Name = "rbUser";
			this.rbUser.Size = new System.Drawing.Size(47, 17);
			this.rbUser.TabIndex = 1;
			this.rbUser.TabStop = true;
			this.rbUser.Text = "User";
			this.rbUser.UseVisualStyleBackColor = true;
			// 
			// rbNetwork
			// 
			this.rbNetwork.AutoSize = true;
			this.rbNetwork.Location = new System.Drawing.Point(3, 1);
			this.rbNetwork.Name = "rbNetwork";
			this.rbNetwork.Size = new System.Drawing.Size(65, 17);
			this.rbNetwork.TabIndex = 0;
			this.rbNetwork.TabStop = true;
			this.rbNetwork.Text = "Network";
			this.rbNetwork.UseVisualStyleBackColor = true;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(32, 26);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(86, 13);
			this.label3.TabIndex = 8;
			this.label3.Text = "Protocol-emulate";
			// 
			// cbSignalingType
			// 
			this.cbSignalingType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSignalingType.FormattingEnabled = true;
			this.cbSignalingType.Location = new System.Drawing.Point(135, 168);
			this.cbSignalingType.Name = "cbSignalingType";
			this.cbSignalingType.Size = new System.Drawing.Size(162, 21);
			this.cbSignalingType.TabIndex = 11;
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(44, 257);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(37, 13);
			this.label19.TabIndex = 21;
			this.label19.Text = "Action";
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(19, 239);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(45, 13);
			this.label18.TabIndex = 19;
			this.label18.Text = "Busyout";
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(44, 216);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(98, 13);
			this.label17.TabIndex = 18;
			this.label17.Text = "Get Calling Number";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(19, 198);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(46, 13);
			this.label16.TabIndex = 16;
			this.label16.Text = "R2 MFC";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(19, 171);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(77, 13);
			this.label2.TabIndex = 20;
			this.label2.Text = "Signaling Type";
			// 
			// cbClockSource
			// 
			this.cbClockSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbClockSource.FormattingEnabled = true;
			this.cbClockSource.Location = new System.Drawing.Point(135, 143);
			this.cbClockSource.Name = "cbClockSource";
			this.cbClockSource.Size = new System.Drawing.Size(162, 21);
			this.cbClockSource.TabIndex = 10;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(19, 146);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(71, 13);
			this.label1.TabIndex = 17;
			this.label1.Text = "Clock Source";
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.Location = new System.Drawing.Point(321, 498);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(70, 25);
			this.btnOk.TabIndex = 30;
			this.btnOk.Text = "Ok";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDelete.Location = new System.Drawing.Point(398, 115);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(70, 25);
			this.btnDelete.TabIndex = 2;
			this.btnDelete.Text = "Delete";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAdd.Location = new System.Drawing.Point(321, 115);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(71, 25);
			this.btnAdd.TabIndex = 1;
			this.btnAdd.Text = "Add";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.label4.BackColor = System.Drawing.Color.SteelBlue;
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label4.ForeColor = System.Drawing.Color.White;
			this.label4.Location = new System.Drawing.Point(12, 11);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(456, 19);
			this.label4.TabIndex = 12;
			this.label4.Text = "Trunk Channel Group";
			// 
			// panel7
			// 
			this.panel7.Controls.Add(this.rbTone);
			this.panel7.Controls.Add(this.rbNone);
			this.panel7.Controls.Add(this.rbPortDown);
			this.panel7.Location = new System.Drawing.Point(164, 255);
			this.panel7.Name = "panel7";
			this.panel7.Size = new System.Drawing.Size(302, 20);
			this.panel7.TabIndex = 13;
			// 
			// rbTone
			// 
			this.rbTone.AutoSize = true;
			this.rbTone.Location = new System.Drawing.Point(234, 2);
			this.rbTone.Name = "rbTone";
			this.rbTone.Size = new System.Drawing.Size(50, 17);
			this.rbTone.TabIndex = 2;
			this.rbTone.TabStop = true;
			this.rbTone.Text = "Tone";
			this.rbTone.UseVisualStyleBackColor = true;
			// 
			// rbNone
			// 
			this.rbNone.AutoSize = true;
			this.rbNone.Location = new System.Drawing.Point(3, 2);
			this.rbNone.Name = "rbNone";
			this.rbNone.Size = new System.Drawing.Size(51, 17);
			this.rbNone.TabIndex = 0;
			this.rbNone.TabStop = true;
			this.rbNone.Text = "None";
			this.rbNone.UseVisualStyleBackColor = true;
			// 
			// rbPortDown
			// 
			this.rbPortDown.AutoSize = true;
			this.rbPortDown.Location = new System.Drawing.Point(115, 2);
			this.rbPortDown.Name = "rbPortDown";
			this.rbPortDown.Size = new System.Drawing.Size(72, 17);
			this.rbPortDown.TabIndex = 1;
			this.rbPortDown.TabStop = true;
			this.rbPortDown.Text = "PortDown";
			this.rbPortDown.UseVisualStyleBackColor = true;
			// 
			// lvChannelGroup
			// 
			this.lvChannelGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lvChannelGroup.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader13,
            this.columnHeader14});
			this.lvChannelGroup.FullRowSelect = true;
			this.lvChannelGroup.GridLines = true;
			this.lvChannelGroup.IsSubItemNotChanged = false;
			this.lvChannelGroup.Location = new System.Drawing.Point(12, 29);
			this.lvChannelGroup.MultiSelect = false;
			this.lvChannelGroup.Name = "lvChannelGroup";
			this.lvChannelGroup.Size = new System.Drawing.Size(456, 80);
			this.lvChannelGroup.TabIndex = 0;
			this.lvChannelGroup.UseCompatibleStateImageBehavior = false;
			this.lvChannelGroup.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader13
			// 
			this.columnHeader13.Text = "Group Number";
			this.columnHeader13.Width = 100;
			// 
			// columnHeader14
			// 
			this.columnHeader14.Text = "Time slot Range (1-31, 16-31, 1,2,3)";
			this.columnHeader14.Width = 300;
			// 
			// panel6
			// 
			this.panel6.Controls.Add(this.rbDisableGetCalling);
			this.panel6.Controls.Add(this.rbEnableGetCalling);
			this.panel6.Location = new System.Drawing.Point(164, 214);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(302, 20);
			this.panel6.TabIndex = 12;
			// 
			// rbDisableGetCalling
			// 
			this.rbDisableGetCalling.AutoSize = true;
			this.rbDisableGetCalling.Location = new System.Drawing.Point(115, 1);
			this.rbDisableGetCalling.Name = "rbDisableGetCalling";
			this.rbDisableGetCalling.Size = new System.Drawing.Size(60, 17);
			this.rbDisableGetCalling.TabIndex = 1;
			this.rbDisableGetCalling.TabStop = true;
			this.rbDisableGetCalling.Text = "Disable";
			this.rbDisableGetCalling.UseVisualStyleBackColor = true;
			// 
			// rbEnableGetCalling
			// 
			this.rbEnableGetCalling.AutoSize = true;
			this.rbEnableGetCalling.Location = new System.Drawing.Point(3, 1);
			this.rbEnableGetCalling.Name = "rbEnableGetCalling";
			this.rbEnableGetCalling.Size = new System.Drawing.Size(61, 17);
			this.rbEnableGetCalling.TabIndex = 0;
			this.rbEnableGetCalling.TabStop = true;
			this.rbEnableGetCalling.Text = "Enable ";
			this.rbEnableGetCalling.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(398, 498);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(70, 25);
			this.btnCancel.TabIndex = 31;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// SystemTrunkPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(480, 542);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.cbSignalingType);
			this.Controls.Add(this.label19);
			this.Controls.Add(this.label18);
			this.Controls.Add(this.label17);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cbClockSource);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.panel7);
			this.Controls.Add(this.lvChannelGroup);
			this.Controls.Add(this.panel6);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "SystemTrunkPropertiesFrm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Trunk Port Properties - Port 1/0 (E1)";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SystemTrunkPropertiesFrm_FormClosed);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.panel5.ResumeLayout(false);
			this.panel5.PerformLayout();
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel7.ResumeLayout(false);
			this.panel7.PerformLayout();
			this.panel6.ResumeLayout(false);
			this.panel6.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
