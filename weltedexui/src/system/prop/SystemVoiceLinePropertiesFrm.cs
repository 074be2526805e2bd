/*
 * Edits one voice line port: the constructor copies the port item's values into the controls, and
 * Ok validates them, updates the directory, then sends up to three CLI batches over the server's
 * default SSCP connection. For FXS lines the directory work links a phone number entry, a local
 * device and its terminals. For other lines it points a routing pattern entry at a trunk terminal,
 * creating entries numbered from OrganizationEntryCounter when none exist. The reply handler runs
 * from the constructor until FormClosed and only acts on a command 1700 reply that names this
 * line's dial-peer tag. On success it copies the control values into the port item and its list
 * row, asks for the port list again and closes the dialog, so m_oItem keeps its old values,
 * including the previous DestinationPattern, until then.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using weltedex.comm;
using static weltedex.debug.DebugView;
using weltedex.share;
using weltedex.share.control;
using weltedex.sscp.manager;
using weltedex.sscp.provider;
using weltedex.ldap;
using weltedex.ui.search;

namespace weltedex.ui.system.prop
{
	/// <summary>
	/// Summary description for SystemVoiceLinePropertiesFrm.
	/// </summary>
	public class SystemVoiceLinePropertiesFrm : Form
	{
        /// <summary>
        /// The port row being edited. Its fields are overwritten only by the reply handler. Until
        /// then the directory methods read its DestinationPattern as the pattern the line had
        /// before this edit.
        /// </summary>
        private VPortItem m_oItem;
        /// <summary>
        /// Owning list form. It supplies the SIP server text for re-registration and tells whether
        /// another line still uses a pattern before that pattern's directory entry is deleted.
        /// </summary>
        private SystemVoiceLineFrm m_oParent;
        /// <summary>
        /// Its DS, cast to DServer, gives the directory, the SSCP connector, the host and the
        /// system model. Every directory call in this form goes through that cast.
        /// </summary>
        private MenuNode m_oServerNode;
        /// <summary>
        /// The server's default SSCP connection, or null when there is none. FormClosed tests it
        /// before detaching the handler.
        /// </summary>
        private SscpCmProvider m_oSscpProvider;
        /// <summary>
        /// Integer form of the item's TagId, set once in the constructor. The reply handler puts it
        /// into the text it searches for in each reply's CLI.
        /// </summary>
        private int m_nTagId = 0;

        /// <summary>
        /// The C-prefixed controls offer isChanged, which btnOk_Click calls field by field to
        /// decide which commands go into each batch.
        /// </summary>
        private Label label1;
        private CTextBox tbDestPattern;
        private Label label2;
        private GroupBox gbCallerId;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private CCheckBox ckCallerId;
        /// <summary>
        /// Holds ListObject items from initCombo. GetKey on the selected item gives the token
        /// stored on the item and sent in "caller-id type".
        /// </summary>
        private CComboBox cbCallerIdType;
        private CNumericUpDown nudInputGain;
        private CNumericUpDown nudOutputGain;
        private GroupBox gbConnPlar;
        private Label label8;
        private Label label9;
        private Button btnOk;
        private Button btnCancel;
        /// <summary>
        /// Only filled for non-FXS lines, and its group is disabled for FXS.
        /// </summary>
        private CTextBox tbPlarDestDigits;
        private Label label10;
        private CTextBox tbUserName;
        private Label label11;
        private CTextBox tbUserPassword;
        private Label label12;
        /// <summary>
        /// Designer range is 0 to 9 with default 0. The constructor's int.Parse value must fit
        /// inside it.
        /// </summary>
        private CNumericUpDown nudPreference;
        private Label label13;
        /// <summary>
        /// Its CheckedChanged is wired to ckCallerId_CheckedChanged as well.
        /// </summary>
        private CCheckBox ckHuntStop;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The port item needs at least six sub-items, because the title reads column 0 and the
        /// reply handler writes columns 2 to 5. InitializeComponent must run first, since every
        /// later step writes to controls it creates.
        /// </summary>
        public SystemVoiceLinePropertiesFrm(SystemVoiceLineFrm oParent, MenuNode oServerNode, VPortItem oPortItem)
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_oParent = oParent;
            m_oServerNode = oServerNode;
            m_oItem = oPortItem;

            this.Text = "Line " + m_oItem.SubItems[0].Text + " (" + m_oItem.Type + ")";
            
            // Must come before the CallerIdType loop below, which searches the items this call
            // adds.
            initCombo();

            // Every reply on the server's default SSCP connection reaches this form through the
            // handler, so the handler is attached here and detached in FormClosed.
            m_oSscpProvider = ((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection;
            if (m_oSscpProvider != null)
            {
                // From here on, every reply on this shared connection, whatever sent it, calls the
                // handler until FormClosed removes it.
                m_oSscpProvider.OnSscpReceived += new SscpReceivedHandler(m_oSscpProvider_OnSscpReceived);
            }
            else
            {
                // Shown before the form is visible, so it has no owner window.
                MessageBox.Show("Default SSCP connection is not found!");
                // Close is deferred until the form loads, so the lines below still run and
                // still read the port item.
                this.Load += delegate(object oSender, EventArgs oArgs) { this.Close(); };
            }

            // The item's DestinationPattern keeps its old value after this. The text box is the
            // new value, and the item field stays the old one until a confirmed reply.
            tbDestPattern.Text = m_oItem.DestinationPattern;
            // TagId must parse as an integer, or the FormatException leaves the constructor. The
            // handler uses this number to recognise replies to this line's dial-peer batch.
            m_nTagId = int.Parse(m_oItem.TagId);

            // The CheckedChanged handler is already wired by InitializeComponent. Setting true
            // raises it and enables gbCallerId, while false on an unchecked box raises nothing and
            // the designer's disabled state stays.
            ckCallerId.Checked = m_oItem.IsCallerId;
            // Only a key that matches exactly is selected. An unknown or empty CallerIdType keeps
            // index 0, which initCombo set.
            for (int i = 0; i < cbCallerIdType.Items.Count; i++)
            {
                // The cast cannot fail, because initCombo adds only ListObject items.
                ListObject oLiObj = (ListObject)cbCallerIdType.Items[i];
                // string.CompareTo is case-sensitive, so a stored "ETSI" does not select "etsi". A
                // null CallerIdType compares as greater and matches nothing.
                if (oLiObj.GetKey().CompareTo(m_oItem.CallerIdType) == 0)
                {
                    cbCallerIdType.SelectedIndex = i;
                    break;
                }
            }

            // The gains must parse as decimals inside the designer ranges, -31..9 for input and
            // -18..9 for output. NumericUpDown throws on a value outside them.
            nudInputGain.Value = decimal.Parse(m_oItem.InputGain);
            // Example: a stored "-6" sets -6. A stored "12" is above the maximum of 9 and throws,
            // so the form is not built.
            nudOutputGain.Value = decimal.Parse(m_oItem.OutputGain);

            // FXS lines get no PLAR connection. The group stays disabled and the digits stay
            // empty, so they never count as changed.
            if (m_oItem.Type.CompareTo("FXS") == 0)
            {
                gbConnPlar.Enabled = false;
            }
            else
            {
                gbConnPlar.Enabled = true;
                // Only here does the PLAR box get text, so only non-FXS lines can show a stored
                // PLAR digit.
                tbPlarDestDigits.Text = m_oItem.PlarDigit;
            }

            // User name and password are shown as stored. btnOk_Click sends them only when their
            // boxes change.
            tbUserName.Text = m_oItem.UserName;
            tbUserPassword.Text = m_oItem.UserPassword;

            // An empty preference keeps the designer default of 0.
            if (m_oItem.Preference.CompareTo("") != 0)
            {
                nudPreference.Value = int.Parse(m_oItem.Preference);
            }

            // Only "TRUE", in any letter case, checks the box. Any other text leaves it unchecked.
            if (m_oItem.HuntStop.ToUpper().CompareTo("TRUE") == 0)
            {
                ckHuntStop.Checked = true;
            }
		}

        /// <summary>
        /// The keys are the exact tokens sent in "caller-id type"; the second text is only what the
        /// list shows.
        /// </summary>
        private void initCombo()
        {
            // Clearing first means a second call does not add the entries twice.
            cbCallerIdType.Items.Clear();
            cbCallerIdType.Items.Add(new ListObject("bellcore", "Bellcore type1"));
            cbCallerIdType.Items.Add(new ListObject("etsi", "ETSI type1"));
            cbCallerIdType.Items.Add(new ListObject("etsi-dtmf", "ETSI type1 DTMF"));
            cbCallerIdType.Items.Add(new ListObject("etsi-dtmf-prior-ring", "ETSI type1 DTMF prior ring"));
            cbCallerIdType.Items.Add(new ListObject("ntt", "NTT (Japan)/n"));
            // This index is the fallback the constructor keeps when no key matches, so "bellcore"
            // is then shown.
            cbCallerIdType.SelectedIndex = 0;
        }

        /// <summary>
        /// This handler sees every reply on the shared connection. Only command id 1700 is handled.
        /// Within that id, only a reply whose CLI contains this line's "dial-peer voice &lt;tag&gt;
        /// pots" is acted on. The separate sip-ua batches and the "show web voice port" refresh
        /// never contain that text, so they are ignored here.
        /// </summary>
        private void m_oSscpProvider_OnSscpReceived(int nCommandId, int nCommandType, UInt32 nTarget, object nRequestMsg,
            object arg, string sSessionIp)
        {
            // The outer try keeps any exception, such as a bad cast of arg, from leaving the
            // handler. It is only logged.
            try
            {
                // Other command ids pass through with no effect.
                switch (nCommandId)
                {
                    case 1700:
                        // A 1700 reply whose arg is not an SscpCliResult throws
                        // InvalidCastException here, which the outer catch logs.
                        SscpCliResult oResult = (SscpCliResult)arg;
                        // The cursor is reset for any 1700 reply, including replies meant for
                        // other batches.
                        this.Cursor = Cursors.Default;
                        // This test comes before the tag check, so an error reply to any 1700
                        // batch, including the sip-ua batches this form sends, is shown over this
                        // dialog.
                        if (oResult.ResultId != 0)
                        {
                            // When the device reports an error, the dialog stays open and the port
                            // item keeps its old values.
                            MessageBox.Show(this, oResult.ResultName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        try
                        {
                            // Example: with tag 12 the text is "dial-peer voice 12 pots". A reply
                            // for tag 1 looks for "dial-peer voice 1 pots", which is not inside
                            // the tag 12 text because " pots" follows the number. The "no
                            // dial-peer voice 12 pots" command also contains it.
                            if (oResult.Cli.IndexOf("dial-peer voice " + m_nTagId + " pots") != -1)
                            {
                                // Success is recognised only by reply text starting with
                                // "Building", which comes from the "write" at the end of the
                                // batch. Any other text is shown as an error, and the item is not
                                // updated.
                                if (oResult.ResultText.StartsWith("Building"))
                                {
                                    // The port item and its list row (columns 2 to 5) change only
                                    // after the device confirms, so the list shows what the device
                                    // holds.
                                    m_oItem.DestinationPattern = tbDestPattern.Text;
                                    m_oItem.SubItems[2].Text = tbDestPattern.Text;

                                    // The item stores caller ID as the text "enable" or "disable",
                                    // and column 3 shows the same word.
                                    if (ckCallerId.Checked)
                                    {
                                        m_oItem.SubItems[3].Text = "enable";
                                        m_oItem.CallerId = "enable";
                                    }
                                    else
                                    {
                                        m_oItem.SubItems[3].Text = "disable";
                                        m_oItem.CallerId = "disable";
                                    }

                                    // SelectedItem is never null here, since initCombo selected
                                    // index 0 and the list allows no typed text.
                                    m_oItem.CallerIdType = ((ListObject)cbCallerIdType.SelectedItem).GetKey();
                                    // decimal.ToString gives text such as "-6", which the
                                    // constructor parses back with decimal.Parse next time.
                                    m_oItem.InputGain = nudInputGain.Value.ToString();
                                    m_oItem.OutputGain = nudOutputGain.Value.ToString();

                                    m_oItem.SubItems[4].Text = nudInputGain.Value.ToString();
                                    m_oItem.SubItems[5].Text = nudOutputGain.Value.ToString();
                                    // For FXS lines the box was never filled, so this writes an
                                    // empty PlarDigit.
                                    m_oItem.PlarDigit = tbPlarDestDigits.Text;

                                    // Asks the device for the port list again so the parent view
                                    // refreshes.
                                    m_oSscpProvider.beginSendCli("show web voice port");

                                    // Close raises FormClosed, which detaches this handler, so
                                    // later replies no longer reach the form.
                                    this.Close();
                                }
                                else
                                {
                                    // The dialog stays open and the wait cursor was already reset
                                    // above, so the user can edit and press Ok again.
                                    MessageBox.Show(this, oResult.ResultText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                        catch (Exception exx)
                        {
                            // A failure while updating the item is only logged. The dialog then
                            // stays open.
                            Debug.println(exx.ToString());
                        }

                        // Leaves the switch after a handled or ignored 1700 reply.
                        break;
                }
            }
            catch (Exception e)
            {
                // Logged only. No message is shown and the cursor keeps whatever state it had.
                Debug.println(e.ToString());
            }
        }

        /// <summary>
        /// An empty pattern passes, because empty means "remove the pattern". A non-empty pattern
        /// must pass both character checks.
        /// </summary>
        private bool isValide()
        {
            // An empty pattern skips both checks and is valid.
            if (tbDestPattern.Text.Length != 0)
            {
                // Both helpers must return true. Either one returning false rejects the pattern.
                if (!Common.IsPatternChar(2, tbDestPattern.Text) ||
                        !Common.IsDestinValidString(tbDestPattern.Text))
                {
                    // Focus is set before the message box, so the pattern box is active once the
                    // box is dismissed.
                    tbDestPattern.Focus();
                    MessageBox.Show(this, "Pattern Format Error! (" + tbDestPattern.Text + ")", "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Returning false stops btnOk_Click before any directory or CLI work.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Order of work: validate, close at once if nothing changed, update the directory, then
        /// send the CLI batches. The dialog is closed later by the reply handler, not here.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Invalid input keeps the dialog open with nothing sent.
            if (!isValide())
            {
                return;
            }
            else if (!Common.isChangedControl(this))
            {
                this.Close();
                return;
            }

            // The wait cursor stays until a 1700 reply arrives or the catch below runs.
            this.Cursor = Cursors.WaitCursor;

            try
            {
                // The directory is updated first. If that throws, no CLI is sent and the catch
                // below reports the error.
                if (m_oItem.Type.CompareTo("FXS") == 0)
                {
                    // FXS lines link a phone number, a device and its terminals.
                    createTerminalAndPhoneNunmber();
                }
                else
                {
                    // Other lines link a routing pattern to a trunk terminal.
                    createTrunkAndPattern();
                }

                // Main batch: dial-peer settings, voice-port settings, then "end" and "write".
                ArrayList oCliArray = new ArrayList();
                // Stays empty unless an FXS line changes pattern, user name or password. The send
                // step below tests its Count.
                ArrayList oSipRegCli = new ArrayList();

                // Every batch opens with "con t".
                oCliArray.Add("con t");

                // For FXS, a change to pattern, user name or password first deregisters SIP in a
                // batch of its own. That batch is sent before the main batch.
                if (m_oItem.Type.CompareTo("FXS") == 0 && (tbDestPattern.isChanged() || tbUserName.isChanged() || tbUserPassword.isChanged()))
                {
                    oSipRegCli.Add("con t");
                    oSipRegCli.Add("sip-ua");
                    oSipRegCli.Add("no register");
                }

                // Uses the same condition as above, so the main batch deregisters as well before
                // it reconfigures the dial-peer.
                if (m_oItem.Type.CompareTo("FXS") == 0 && (tbDestPattern.isChanged() || tbUserName.isChanged() || tbUserPassword.isChanged()))
                {
                    // "exit" leaves the sip-ua section before the dial-peer section is entered.
                    oCliArray.Add("sip-ua");
                    oCliArray.Add("no register");
                    oCliArray.Add("exit");
                }

                // The same tag the handler searches for. Example: TagId "12" gives "dial-peer
                // voice 12 pots".
                oCliArray.Add("dial-peer voice " + m_oItem.TagId + " pots");
                // PortString is also used for the voice-port section below.
                oCliArray.Add("port " + m_oItem.PortString);

                // FXS lines register their E.164 number. Other line types explicitly do not.
                if (m_oItem.Type.CompareTo("FXS") == 0)
                {
                    oCliArray.Add("register e164");
                }
                else
                {
                    oCliArray.Add("no register e164");
                }

                // An empty pattern always sends "no destination-pattern", even when it did not
                // change. A non-empty pattern is sent only when it changed.
                if (tbDestPattern.Text.CompareTo("") == 0)
                {
                    // Sent inside the dial-peer section, before the peer itself is removed further
                    // down.
                    oCliArray.Add("no destination-pattern");
                }
                else if (tbDestPattern.isChanged())
                {
                    // An unchanged non-empty pattern sends nothing here, so the device keeps it.
                    oCliArray.Add("destination-pattern " + tbDestPattern.Text);
                }

                // The user name and password commands go only on change. An emptied field sends
                // the "no" form.
                if (tbUserName.isChanged())
                {
                    // An emptied name sends "no user-name". A changed, non-empty name sends it as
                    // typed.
                    if (tbUserName.Text.Length == 0)
                    {
                        oCliArray.Add("no user-name");
                    }
                    else
                    {
                        oCliArray.Add("user-name " + tbUserName.Text);
                    }
                }

                if (tbUserPassword.isChanged())
                {
                    // An emptied password sends "no user-password". A changed, non-empty password
                    // sends it as typed.
                    if (tbUserPassword.Text.Length == 0)
                    {
                        oCliArray.Add("no user-password");
                    }
                    else
                    {
                        oCliArray.Add("user-password " + tbUserPassword.Text);
                    }
                }

                if (nudPreference.isChanged())
                {
                    // Example: a changed value of 3 sends "preference 3".
                    oCliArray.Add("preference " + nudPreference.Value.ToString());
                }

                // Hunt stop follows the same rule: a toggle sends "huntstop" or "no huntstop", and
                // an untouched box sends nothing.
                if (ckHuntStop.isChanged())
                {
                    if (ckHuntStop.Checked)
                    {
                        oCliArray.Add("huntstop");
                    }
                    else
                    {
                        oCliArray.Add("no huntstop");
                    }
                }

                // An empty pattern also deletes the whole dial-peer after leaving it, so the peer
                // settings queued above are removed with it.
                if (tbDestPattern.Text.CompareTo("") == 0)
                {
                    // "exit" leaves the dial-peer section, since the peer is then removed from the
                    // configuration level.
                    oCliArray.Add("exit");
                    oCliArray.Add("no dial-peer voice " + m_oItem.TagId + " pots");
                }

                // The voice-port section is always entered, even when none of its settings
                // changed.
                oCliArray.Add("voice-port " + m_oItem.PortString);

                if (nudInputGain.isChanged())
                {
                    // Example: input gain moved to -6 sends "input gain -6".
                    oCliArray.Add("input gain " + nudInputGain.Value.ToString());
                }
                
                if (nudOutputGain.isChanged())
                {
                    // Example: output gain moved to 3 sends "output gain 3".
                    oCliArray.Add("output gain " + nudOutputGain.Value.ToString());
                }

                // Caller ID is sent only when the box was toggled. The caller ID type is sent on
                // its own change, whatever the checkbox state.
                if (ckCallerId.isChanged() && ckCallerId.Checked)
                {
                    oCliArray.Add("caller-id enable");
                }
                else if (ckCallerId.isChanged())
                {
                    oCliArray.Add("no caller-id enable");
                }

                if (cbCallerIdType.isChanged())
                {
                    // Sends the item key, such as "etsi-dtmf", not the shown text.
                    oCliArray.Add("caller-id type " + ((ListObject)cbCallerIdType.SelectedItem).GetKey());
                }

                // For FXS lines the box stays empty and disabled, so this branch adds nothing.
                if (tbPlarDestDigits.isChanged())
                {
                    if (tbPlarDestDigits.Text.Length == 0)
                    {
                        // Clearing the digits removes the connection. Text in the box sends
                        // "connection plar" with the digits.
                        oCliArray.Add("no connection");
                    }
                    else
                    {
                        oCliArray.Add("connection plar " + tbPlarDestDigits.Text);
                    }
                }

                // "write" saves the configuration. Its output starting with "Building" is what the
                // reply handler treats as success.
                oCliArray.Add("end");
                // Always the last command of the main batch. The handler looks for its output.
                oCliArray.Add("write");

                // Re-registration batch, sent after the main batch. It ends with its own "write".
                ArrayList oWriteCli = new ArrayList();
                // Registration is restored whenever it was deregistered above. The server text
                // comes from the parent form.
                if (m_oItem.Type.CompareTo("FXS") == 0 && (tbDestPattern.isChanged() || tbUserName.isChanged() || tbUserPassword.isChanged()))
                {
                    oWriteCli.Add("con t");
                    oWriteCli.Add("sip-ua");
                    // The text after "register" comes entirely from the parent form.
                    oWriteCli.Add("register " + m_oParent.getSipSvrRegText());
                    oWriteCli.Add("end");
                    oWriteCli.Add("write");
                }

                if (oSipRegCli.Count > 0)
                {
                    // ArrayList.ToArray with typeof(String) returns a String array, so the cast
                    // holds.
                    m_oSscpProvider.beginSendCli((String[])oSipRegCli.ToArray(typeof(String)));
                    // Fixed 800 ms pauses on the UI thread keep the order deregister, configure,
                    // register. Nothing waits for the replies between batches.
                    System.Threading.Thread.Sleep(800);
                }

                // Sent even when the line is being deleted, so the handler can still see the
                // dial-peer text in its reply.
                m_oSscpProvider.beginSendCli((String[])oCliArray.ToArray(typeof(String)));

                if (oWriteCli.Count > 0)
                {
                    System.Threading.Thread.Sleep(800);
                    // Only sent when the pre-batch was also built, since both use the same
                    // condition.
                    m_oSscpProvider.beginSendCli((String[])oWriteCli.ToArray(typeof(String)));
                }
            }
            catch (Exception exx)
            {
                // Reached when a directory method rethrows or a send throws. No further batch from
                // this click is sent after that point.
                Debug.println(exx.ToString());
                // The dialog stays open, so the user can retry with the same values.
                MessageBox.Show(this, exx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The cursor is reset only on failure. On success the reply handler resets it.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The Hunt Stop box is wired to this handler too. Toggling it only re-applies the caller
        /// ID checkbox state to the group.
        /// </summary>
        private void ckCallerId_CheckedChanged(object sender, EventArgs e)
        {
            // Any call re-reads ckCallerId, so the group always matches the caller ID box
            // whichever checkbox fired.
            gbCallerId.Enabled = ckCallerId.Checked;
        }

        /// <summary>
        /// Returns true when the routing pattern entry already points at a routing list or a trunk.
        /// A failed lookup counts as false.
        /// </summary>
        private bool isTrunkOrRoutingList(string sAddrId)
        {
            try
            {
                // sAddrId comes from getRoutingPatternId. The entry is read by its cmatTag RDN
                // under the routing pattern path.
                Hashtable propLine = ((DServer)m_oServerNode.DS).Ldap.getProperty("cmatTag=" + sAddrId + "," + Common.PATH_ROUTE_PATTERN);
                // Either attribute alone is enough to report true.
                if (propLine.ContainsKey("cmatRoutingListId"))
                {
                    return true;
                }

                if (propLine.ContainsKey("cmatTrunkId"))
                {
                    return true;
                }
            }
            catch (Exception exx)
            {
                // A failed read is logged and treated as neither, so no confirmation is asked.
                Debug.println("[exception]isTrunkOrRoutingList(): " + exx.Message);
            }
            // Reached when the entry has neither attribute or the read threw.
            return false;
        }

        /// <summary>
        /// For non-FXS lines: make sure a trunk terminal and device exist for the host, then point
        /// the routing pattern for the entered number at that trunk. Exceptions are logged and
        /// rethrown, so btnOk_Click sends no CLI.
        /// </summary>
        private void createTrunkAndPattern()
        {
            try
            {
                // The connection host is the starting address. The call below may swap it for the
                // default connection address.
                string sIpAddr = ((DServer)m_oServerNode.DS).CM.Host;
                // getDefDomainName may replace sIpAddr with the server's default connection
                // address. All entries below use the replaced value.
                string sDomainName = getDefDomainName(ref sIpAddr);
                // Stays empty when a trunk terminal already exists, because no device is then
                // created.
                string sDeviceId = "";
                // Looked up after the address swap, so an existing trunk terminal is found by the
                // default connection address.
                string sTerminalId = DeviceFactory.getTrunkTerminalId(((DServer)m_oServerNode.DS).Ldap, sIpAddr);
                // Routing pattern id for the entered text, "0" when none. It chooses between
                // creating a new entry and rewriting this one below.
                string sRemoveAddrId = CmDataFactory.getRoutingPatternId(((DServer)m_oServerNode.DS).Ldap, tbDestPattern.Text);

                // "0" means no trunk terminal exists yet for this address.
                if (sTerminalId.CompareTo("0") == 0)
                {
                    // Device and terminal numbers come from separate counters (MaxId + 1 and
                    // TerminalMaxId + 1). The counter is saved only after both entries are
                    // created.
                    OrganizationEntryCounter oCounter = new OrganizationEntryCounter(m_oServerNode, Function.fTerminal, OperationMode.omAdd, Common.PATH_DEVICES);
                    // Example: MaxId 7 and TerminalMaxId 3 give device "8" and terminal "4", and
                    // TerminalMaxId becomes 4.
                    sDeviceId = (oCounter.MaxId + 1).ToString();
                    int n = oCounter.TerminalMaxId + 1;
                    sTerminalId = n.ToString();
                    oCounter.TerminalMaxId = n;

                    Hashtable htDevice = new Hashtable();
                    Hashtable htTerminal = new Hashtable();

                    htTerminal.Add("cmatTag", new CAttribute("cmatTag", sTerminalId, true));
                    htTerminal.Add("cmatTerminalT", new CAttribute("cmatTerminalT", "1", true));
                    htTerminal.Add("cmatOwnerName", new CAttribute("cmatOwnerName", "Local Trunk G.W", false));
                    htTerminal.Add("cmatRegT", new CAttribute("cmatRegT", "1", false));
                    // IPv6 addresses are stored in expanded form with protocol "6". Anything else
                    // is stored as given with protocol "4".
                    if (Common.IsValidIPAddress(sIpAddr) == Common.IP_IPv6)
                    {
                        // Only this branch writes an expanded address. cmatUserInputIp below keeps
                        // the text as it was found.
                        htTerminal.Add("cmatNetProtocolT", new CAttribute("cmatNetProtocolT", "6", false));
                        htTerminal.Add("cmatIp", new CAttribute("cmatIp", Common.expandIpv6Addr(sIpAddr), false));
                    }
                    else
                    {
                        htTerminal.Add("cmatNetProtocolT", new CAttribute("cmatNetProtocolT", "4", false));
                        htTerminal.Add("cmatIp", new CAttribute("cmatIp", sIpAddr, false));
                    }
                    // The name getDefDomainName returned, or "default" when no server address
                    // matched.
                    htTerminal.Add("cmatNetDomainName", new CAttribute("cmatNetDomainName", sDomainName, false));
                    htTerminal.Add("cmatUserInputIp", new CAttribute("cmatUserInputIp", sIpAddr, false));
                    // The device below carries the same value in apatSigPort.
                    htTerminal.Add("cmatSipPort", new CAttribute("cmatSipPort", "5070", false));
                    htTerminal.Add("cmatSigProtocolT", new CAttribute("cmatSigProtocolT", "1", false));
                    htTerminal.Add("cmatIsUseRtpProxy", new CAttribute("cmatIsUseRtpProxy", "FALSE", false));
                    htTerminal.Add("cmatIsUseLocalMoh", new CAttribute("cmatIsUseLocalMoh", "TRUE", false));
                    htTerminal.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", "1", false));
                    htTerminal.Add("cmatDtmfRelayT", new CAttribute("cmatDtmfRelayT", "1", false));
                    htTerminal.Add("cmatIsExtDev", new CAttribute("cmatIsExtDev", "FALSE", false));
                    htTerminal.Add("cmatIsMRBT", new CAttribute("cmatIsMRBT", "FALSE", false));
                    htTerminal.Add("cmatCallPriority", new CAttribute("cmatCallPriority", "4", false));
                    htTerminal.Add("cmatCIDShowT", new CAttribute("cmatCIDShowT", "0", false));
                    // Joined with "&", the value becomes "trunk.keep.alive=FALSE&no.cdr=FALSE".
                    StringBuilder oTermProps = new StringBuilder();
                    oTermProps.Append("trunk.keep.alive=FALSE");
                    oTermProps.Append("&no.cdr=FALSE");
                    htTerminal.Add("cmatProps", new CAttribute("cmatProps", oTermProps.ToString(), false));
                    // The terminal names its owning device and the device names the terminal back,
                    // so both numbers must be fixed before either entry is written.
                    string sTerminalRef = "apatTag=" + sDeviceId + "," + Common.PATH_DEVICES;
                    // Points at the device number fixed above, before the device entry exists.
                    htTerminal.Add("cmatOwner", new CAttribute("cmatOwner", sTerminalRef, false));

                    // The device entry's RDN is apatTag with the new device number.
                    htDevice.Add("apatTag", new CAttribute("apatTag", sDeviceId, true));
                    htDevice.Add("apatSigPort", new CAttribute("apatSigPort", "5070", false));
                    htDevice.Add("apatModelT", new CAttribute("apatModelT", "99", false));
                    htDevice.Add("apatModel", new CAttribute("apatModel", "cn=Trunk,ou=devices,dc=minetor,dc=com", false));
                    htDevice.Add("apatRegT", new CAttribute("apatRegT", "1", false));
                    htDevice.Add("cn", new CAttribute("cn", "Local Trunk G.W", false));
                    string sTerminalDn = "cmatTag=" + sTerminalId + "," + Common.PATH_TRUNK_TERMINAL;
                    // The trunk device points into PATH_TRUNK_TERMINAL, where the terminal above
                    // is created.
                    htDevice.Add("cmatTerminalRef", new CAttribute("cmatTerminalRef", sTerminalDn, false));
                    htDevice.Add("description", new CAttribute("description", "local default trunk gateway", false));
                    htDevice.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", "1", false));

                    // The terminal is written before the device. If creating the device throws,
                    // the terminal stays written and UpdateCountInfo is skipped.
                    CLdapEntry oTermAdded = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(
                        Common.PATH_TRUNK_TERMINAL, "cmatTag", sTerminalId, "cmocTerminal", htTerminal);

                    // A device entry carries both object classes.
                    String[] objectclass = new String[] { "apocDevice", "cmocDevice" };
                    CLdapEntry oDevAdded = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(
                        Common.PATH_DEVICES, "apatTag", sDeviceId, objectclass, htDevice);

                    // Saves the counter, including the TerminalMaxId set above.
                    oCounter.UpdateCountInfo();
                }
                
                // A new routing pattern entry is created only when no entry exists yet for the
                // entered number.
                if (tbDestPattern.Text.CompareTo("") != 0 && sRemoveAddrId.CompareTo("0") == 0)
                {
                    // A separate counter for address entries under PATH_ADDRESSES.
                    OrganizationEntryCounter oCounter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress,
                        OperationMode.omAdd, Common.PATH_ADDRESSES, true);

                    // Example: MaxId 20 gives address "21", which is also the RDN value of the new
                    // entry.
                    string sAddrId = (oCounter.MaxId + 1).ToString();
                    string sAddressCn = sAddrId;

                    Hashtable htAddress = new Hashtable();

                    htAddress.Add("cmatTag", new CAttribute("cmatTag", sAddrId, true));
                    // Routing patterns use address type "6", while the FXS path writes "5" for
                    // phone numbers.
                    htAddress.Add("cmatAddressT", new CAttribute("cmatAddressT", "6", true));
                    htAddress.Add("cmatAddressString", new CAttribute("cmatAddressString", tbDestPattern.Text, false));
                    htAddress.Add("description", new CAttribute("description", "default local routing pattern", false));
                    htAddress.Add("cmatRouteModeT", new CAttribute("cmatRouteModeT", "1", false));
                    htAddress.Add("cmatIsEmergency", new CAttribute("cmatIsEmergency", "FALSE", false));
                    StringBuilder oRopProps = new StringBuilder();
                    // The built value is "block=FALSE&outside.tone=FALSE&dis.type=none".
                    oRopProps.Append("block=").Append("FALSE");
                    oRopProps.Append("&outside.tone=").Append("FALSE");
                    oRopProps.Append("&dis.type=").Append("none");
                    htAddress.Add("cmatProps", new CAttribute("cmatProps", oRopProps.ToString(), false));
                    // Ties the pattern to the trunk terminal found or created above.
                    htAddress.Add("cmatTrunkId", new CAttribute("cmatTrunkId", sTerminalId, false));

                    ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_ROUTE_PATTERN, "cmatTag",
                        sAddressCn, "cmocAddress", htAddress);

                    // Saved only after the entry is created, so a failed create leaves the counter
                    // as it was.
                    oCounter.UpdateCountInfo();

                    // The entry for the previous pattern is deleted only when no other line on the
                    // parent form still uses it.
                    if (m_oItem.DestinationPattern.CompareTo("") != 0
                        && !m_oParent.isDuplicateLinePattern(m_oItem.DestinationPattern))
                    {
                        // Example: old "100", new "200". An entry for "200" was just created, and
                        // the entry for "100" is deleted here unless another line still uses
                        // "100".
                        string rAddrId = CmDataFactory.getRoutingPatternId(((DServer)m_oServerNode.DS).Ldap, m_oItem.DestinationPattern);
                        // "0" means the old pattern has no entry, so nothing is deleted and only a
                        // log line is written.
                        if (rAddrId.CompareTo("0") != 0)
                        {
                            Debug.println("sRemoveAddrId ok -> " + rAddrId + " : " + m_oItem.DestinationPattern);

                            ((DServer)m_oServerNode.DS).Ldap.deleteEntry("cmatTag=" + rAddrId + "," + Common.PATH_ROUTE_PATTERN);
                        }
                        else
                        {
                            Debug.println("sRemoveAddrId is null -> " + rAddrId + " : " + m_oItem.DestinationPattern);
                        }
                    }
                }
                else if (tbDestPattern.Text.CompareTo("") != 0 && tbDestPattern.isChanged())
                {
                    // An existing entry that already routes to a trunk or routing list is
                    // overwritten only after confirmation. Answering No leaves the directory as it
                    // was, but the CLI is still sent.
                    if (!isTrunkOrRoutingList(sRemoveAddrId)
                        || MessageBox.Show(this, "Trunk gateway or routing list already exists in routing pattern!\r\nOverwrite trunk gateway configuration in routing pattern?",
                            "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The routing list attributes are removed so that only the trunk id routes
                        // this pattern.
                        ArrayList removeAttr = new ArrayList();
                        // Both routing list attributes are removed before the trunk id is set.
                        removeAttr.Add("cmatRoutingListId");
                        removeAttr.Add("cmatRouteTrunks");
                        ((DServer)m_oServerNode.DS).Ldap.removeProperties("cmatTag=" + sRemoveAddrId + "," + Common.PATH_ROUTE_PATTERN, removeAttr);

                        // Only the pattern text and trunk id are written. The entry's other
                        // attributes stay as they were.
                        Hashtable htAddress = new Hashtable();
                        htAddress.Add("cmatAddressString", new CAttribute("cmatAddressString", tbDestPattern.Text, false));
                        htAddress.Add("cmatTrunkId", new CAttribute("cmatTrunkId", sTerminalId, false));
                        ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue("cmatTag=" + sRemoveAddrId + "," + Common.PATH_ROUTE_PATTERN, htAddress);

                        if (m_oItem.DestinationPattern.CompareTo("") != 0 
                            && !m_oParent.isDuplicateLinePattern(m_oItem.DestinationPattern))
                        {
                            // The previous pattern is looked up by its text. Its entry is removed
                            // as in the create branch, with the same shared-line check.
                            string rAddrId = CmDataFactory.getRoutingPatternId(((DServer)m_oServerNode.DS).Ldap, m_oItem.DestinationPattern);
                            if (rAddrId.CompareTo("0") != 0)
                            {
                                Debug.println("sRemoveAddrId ok -> " + rAddrId + " : " + m_oItem.DestinationPattern);

                                ((DServer)m_oServerNode.DS).Ldap.deleteEntry("cmatTag=" + rAddrId + "," + Common.PATH_ROUTE_PATTERN);
                            }
                            else
                            {
                                Debug.println("sRemoveAddrId is null -> " + rAddrId + " : " + m_oItem.DestinationPattern);
                            }
                        }
                    }
                }
                else if (tbDestPattern.Text.CompareTo("") == 0 && tbDestPattern.isChanged())
                {
                    // An emptied pattern only removes the old entry. The trunk terminal and device
                    // stay.
                    if (m_oItem.DestinationPattern.CompareTo("") != 0
                        && !m_oParent.isDuplicateLinePattern(m_oItem.DestinationPattern))
                    {
                        string rAddrId = CmDataFactory.getRoutingPatternId(((DServer)m_oServerNode.DS).Ldap, m_oItem.DestinationPattern);
                        // A missing entry is skipped silently.
                        if (rAddrId.CompareTo("0") != 0)
                        {
                            ((DServer)m_oServerNode.DS).Ldap.deleteEntry("cmatTag=" + rAddrId + "," + Common.PATH_ROUTE_PATTERN);
                        }
                    }
                }
            }
            catch (Exception exx)
            {
                // Logged here and rethrown, so btnOk_Click reports it and resets the cursor.
                Debug.println(exx.ToString());
                throw exx;
            }
        }

        /// <summary>
        /// For FXS lines: keep the phone number entry, the local device and its terminals linked to
        /// the entered number. Exceptions are logged and rethrown, so no CLI is sent.
        /// </summary>
        private void createTerminalAndPhoneNunmber()
        {
            try
            {
                // Unlike createTrunkAndPattern, later steps here use the host address after
                // getDefDomainName has had the chance to replace it.
                string sIpAddr = ((DServer)m_oServerNode.DS).CM.Host;
                string sDomainName = getDefDomainName(ref sIpAddr);
                // Server addresses for the host, used to find the local device.
                string[] sServerIps = DeviceFactory.getServerIps(((DServer)m_oServerNode.DS).Ldap, sIpAddr);
                // With no server address found in the directory, the host address alone is used to
                // find the device.
                if (sServerIps.Length == 0)
                {
                    // Fallback: a one-element array holding the host address.
                    sServerIps = new string[1];
                    sServerIps[0] = sIpAddr;
                }
                // The value 4 passed here is the same one written into apatModelT when the device
                // is created below.
                string sDeviceId = DeviceFactory.getDeviceId(((DServer)m_oServerNode.DS).Ldap, 4, sServerIps);
                // Phone number id for the entered text, "0" when none.
                string sAddrId = CmDataFactory.getPhoneAddressId(((DServer)m_oServerNode.DS).Ldap, tbDestPattern.Text);
                // Stays empty unless a terminal is created in one of the branches below.
                string sTerminalId = "";

                // A phone number entry is created only when the number has none yet. sAddrId then
                // holds the new number.
                if (tbDestPattern.Text.CompareTo("") != 0 && sAddrId.CompareTo("0") == 0)
                {
                    // Address counter, built the same way as for routing patterns.
                    OrganizationEntryCounter oCounter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress,
                        OperationMode.omAdd, Common.PATH_ADDRESSES, true);

                    // Example: MaxId 20 gives "21". sAddrId then holds the new number for every
                    // later link.
                    sAddrId = (oCounter.MaxId + 1).ToString();
                    string sAddressCn = sAddrId;

                    Hashtable htAddress = new Hashtable();
                    htAddress.Add("cmatTag", new CAttribute("cmatTag", sAddrId, true));

                    htAddress.Add("cmatIsUseCallWaiting", new CAttribute("cmatIsUseCallWaiting", "FALSE", true));
                    htAddress.Add("cmatCallPriority", new CAttribute("cmatCallPriority", "4", true));
                    htAddress.Add("cmatIsEmergency", new CAttribute("cmatIsEmergency", "FALSE", false));
                    // Fixed settings text stored as given.
                    htAddress.Add("cmatProps", new CAttribute("cmatProps", "trans.fail.mode=1&trans.timer=15&allow.simul.call=TRUE", false));
                    htAddress.Add("cmatIsViewPGList", new CAttribute("cmatIsViewPGList", "FALSE", false));
                    // Phone numbers use address type "5".
                    htAddress.Add("cmatAddressT", new CAttribute("cmatAddressT", "5", true));
                    htAddress.Add("umatUsePersonal", new CAttribute("umatUsePersonal", "0", false));
                    htAddress.Add("cmatForwards", new CAttribute("cmatForwards", "all=FALSE/&all.ccid=&all.vmail=FALSE&busy=FALSE/&busy.ccid=&busy.vmail=FALSE&noanswer=FALSE/&noanswer.ccid=&noanswer.vmail=FALSE&noanswer.timeout.enable=FALSE&noanswer.timeout=10", false));
                    htAddress.Add("cmatAddrPoolId", new CAttribute("cmatAddrPoolId", "1", false));
                    htAddress.Add("cmatCIDShowT", new CAttribute("cmatCIDShowT", "0", false));
                    htAddress.Add("cmatIsAbsence", new CAttribute("cmatIsAbsence", "FALSE", false));
                    // The number's text as entered.
                    htAddress.Add("cmatAddressString", new CAttribute("cmatAddressString", tbDestPattern.Text, false));
                    htAddress.Add("umatProps", new CAttribute("umatProps", "audio_length_min=1&audio_length_max=60&video_length_min=1&video_length_max=60&quota=30720&over_quota=0&is.notification=1&is.attach=1&is.delete=0&is.mailbox_enable=1&mail_media_type=1", false));

                    // Phone number entries carry three object classes.
                    String[] objectclass = new String[] { "cmocAddress", "mdocMediaAddr", "umocMailAddr" };
                    CLdapEntry oPhoneDev = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(
                        Common.PATH_PHONE_NUM, "cmatTag", sAddrId, objectclass, htAddress);

                    // Saved only after the entry exists.
                    oCounter.UpdateCountInfo();
                }

                // There is no local device yet, so create the device and its first terminal, then
                // link the phone number back to that terminal.
                if (sDeviceId.CompareTo("0") == 0 && tbDestPattern.Text.Length > 0)
                {
                    // The same counter shape as the trunk path: device from MaxId + 1, terminal
                    // from TerminalMaxId + 1.
                    OrganizationEntryCounter oCounter = new OrganizationEntryCounter(m_oServerNode, Function.fTerminal, OperationMode.omAdd, Common.PATH_DEVICES);
                    sDeviceId = (oCounter.MaxId + 1).ToString();
                    int n = oCounter.TerminalMaxId + 1;
                    sTerminalId = n.ToString();

                    // The counter gets the terminal number before createTerminal writes the
                    // terminal, and the counter is saved after the device entry.
                    oCounter.TerminalMaxId = n;

                    // The terminal is written before the device it names as owner. createTerminal
                    // only logs failures, so the device is created either way.
                    createTerminal(sDeviceId, sTerminalId, sIpAddr, sAddrId, tbDestPattern.Text, sDomainName);

                    Hashtable htDevice = new Hashtable();

                    htDevice.Add("apatTag", new CAttribute("apatTag", sDeviceId, true));
                    htDevice.Add("apatSigPort", new CAttribute("apatSigPort", "5070", false));
                    // The device is written with this model type.
                    htDevice.Add("apatModelT", new CAttribute("apatModelT", "4", false));
                    // The model DN is built from the server's SystemModel.
                    htDevice.Add("apatModel", new CAttribute("apatModel", "cn=" + ((DServer)m_oServerNode.DS).SystemModel + ",ou=device_model,ou=common,dc=minetor,dc=com", false));
                    // The same value createTerminal writes in cmatRegT.
                    htDevice.Add("apatRegT", new CAttribute("apatRegT", "2", false));
                    htDevice.Add("cn", new CAttribute("cn", "Local Terminal", false));
                    string sTerminalDn = "cmatTag=" + sTerminalId + "," + Common.PATH_TERMINAL;
                    // Points at the terminal created just above.
                    htDevice.Add("cmatTerminalRef", new CAttribute("cmatTerminalRef", sTerminalDn, false));
                    htDevice.Add("description", new CAttribute("description", "local default terminal", false));
                    htDevice.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", "1", false));
                    htDevice.Add("apatDevProfileId", new CAttribute("apatDevProfileId", "1", false));
                    // The host or replaced address as text.
                    htDevice.Add("apatIpAddress", new CAttribute("apatIpAddress", sIpAddr, false));
                    int nIpVer = Common.IsValidIPAddress(sIpAddr);
                    // Writes the number IsValidIPAddress returned, where the trunk path writes
                    // fixed "4" or "6".
                    htDevice.Add("cmatNetProtocolT", new CAttribute("cmatNetProtocolT", nIpVer.ToString(), false));
                    // The device records both the number id and its text, and the FXS branches
                    // below add and remove both together.
                    htDevice.Add("cmatAddressId", new CAttribute("cmatAddressId", sAddrId, false));
                    htDevice.Add("cmatAddressString", new CAttribute("cmatAddressString", tbDestPattern.Text, false));

                    // Same object classes as the trunk device.
                    String[] objectclass = new String[] { "apocDevice", "cmocDevice" };
                    CLdapEntry odev = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(
                        Common.PATH_DEVICES, "apatTag", sDeviceId, objectclass, htDevice);

                    // Saves both counters after the device exists.
                    oCounter.UpdateCountInfo();

                    // The number points back at its terminal by the terminal number, not its DN.
                    Hashtable oTerm = new Hashtable();
                    oTerm.Add("cmatTerminalId", new CAttribute("cmatTerminalId", sTerminalId, false));
                    // Example: address "21" gives the DN "cmatTag=21," followed by PATH_PHONE_NUM.
                    string oPhnDn = "cmatTag=" + sAddrId + "," + Common.PATH_PHONE_NUM;

                    ((DServer)m_oServerNode.DS).Ldap.addProperty(oPhnDn, oTerm);
                }
                else if (tbDestPattern.Text.CompareTo("") != 0 && tbDestPattern.isChanged())
                {
                    // Reused below: first for the new number, later cleared to hold a terminal
                    // reference.
                    Hashtable htAddress = new Hashtable();
                    // Finds the device by tag. With sDeviceId "0" and an empty pattern, neither
                    // earlier branch runs and this search finds nothing to change.
                    ArrayList odevlist = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(&(apatTag=" + sDeviceId + ")(objectClass=apocDevice))", Common.PATH_DEVICES);
                    // No matching device leaves the directory as it is.
                    if (odevlist.Count > 0)
                    {
                        // Only the first match is used.
                        CLdapEntry oDev = (CLdapEntry)odevlist[0];

                        // The empty string marks a device with no terminal reference, which sends
                        // the code to create one below.
                        string sOldTermterId = "";
                        ArrayList oldTerms = new ArrayList();
                        if (oDev.Attributes.ContainsKey("cmatTerminalRef"))
                        {
                            // Value gives one reference, and getValues gives the full list used by
                            // the loops.
                            sOldTermterId = ((CAttribute)oDev.Attributes["cmatTerminalRef"]).Value;
                            oldTerms = ((CAttribute)oDev.Attributes["cmatTerminalRef"]).getValues();
                        }

                        // The new number's id and text, added to the device and to a terminal.
                        htAddress.Add("cmatAddressId", new CAttribute("cmatAddressId", sAddrId, false));
                        htAddress.Add("cmatAddressString", new CAttribute("cmatAddressString", tbDestPattern.Text, false));

                        // When the device already carries the new number, nothing is re-added
                        // below. Only the old number is detached.
                        bool isAleadyExist = false;

                        if (oDev.Attributes.ContainsKey("cmatAddressId"))
                        {
                            ArrayList addrs = ((CAttribute)oDev.Attributes["cmatAddressId"]).getValues();
                            // Example: the device holds ids "21" and "22" and the new id is "22",
                            // so nothing is re-added.
                            if (addrs.Contains(sAddrId))
                            {
                                isAleadyExist = true;
                            }
                        }

                        // The old number is detached from the device, from every referenced
                        // terminal, and from the old phone number entry. One try covers the whole
                        // loop, so the first failure skips the rest.
                        if (tbDestPattern.isChanged() && m_oItem.DestinationPattern.CompareTo("") != 0)
                        {
                            // Id of the previous number, needed to remove it from each entry.
                            string sDestPatternId = CmDataFactory.getPhoneAddressId(((DServer)m_oServerNode.DS).Ldap, m_oItem.DestinationPattern);
                            if (sDestPatternId.CompareTo("0") != 0)
                            {
                                try
                                {
                                    ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oDev.getDn(), "cmatAddressId", sDestPatternId);
                                    ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oDev.getDn(), "cmatAddressString", m_oItem.DestinationPattern);
                                    // Each referenced terminal loses the old number as current and
                                    // default address.
                                    for (int i = 0; i < oldTerms.Count; i++)
                                    {
                                        ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oldTerms[i].ToString(), "cmatAddressId", sDestPatternId);
                                        ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oldTerms[i].ToString(), "cmatAddressString", m_oItem.DestinationPattern);
                                        ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oldTerms[i].ToString(), "cmatDefAddressId", sDestPatternId);
                                        ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oldTerms[i].ToString(), "cmatDefAddressString", m_oItem.DestinationPattern);

                                        // The terminal's RDN value, which is how the phone number
                                        // entry records it.
                                        string oldTerm = Common.GetRdnValue(oldTerms[i].ToString());

                                        // The old phone number entry loses its link to this
                                        // terminal.
                                        string odlAddrDn = "cmatTag=" + sDestPatternId + "," + Common.PATH_PHONE_NUM;
                                        ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(odlAddrDn, "cmatTerminalId", oldTerm);
                                    }
                                }
                                catch (Exception exx)
                                {
                                }
                            }
                        }

                        // A new number is placed on the first terminal without an address. If none
                        // is free and the model's capacity allows, a new terminal is created.
                        // Otherwise the number goes on the terminal named by the device's
                        // cmatTerminalRef value.
                        if (!isAleadyExist)
                        {
                            ((DServer)m_oServerNode.DS).Ldap.addProperty(oDev.getDn(), htAddress);

                            // Non-empty means the device names at least one terminal.
                            if (sOldTermterId.CompareTo("") != 0)
                            {
                                bool isTerminalExist = false;
                                // A model that cannot be read, or has no capacity attribute,
                                // counts as 1 port.
                                int nPortCount = getPortCount(((CAttribute)oDev.Attributes["apatModel"]).Value);

                                // Example: terminals 4 and 5 each held one number, and the line
                                // moves from "100" to "200". If removing "100" above left terminal
                                // 4 with no cmatAddressId, it is picked here and gets "200".
                                for (int i = 0; i < oldTerms.Count; i++)
                                {
                                    // Each terminal is read fresh from the directory.
                                    Hashtable propTerm = ((DServer)m_oServerNode.DS).Ldap.getProperty(oldTerms[i].ToString());
                                    if (!propTerm.ContainsKey("cmatAddressId"))
                                    {
                                        ((DServer)m_oServerNode.DS).Ldap.addProperty(oldTerms[i].ToString(), htAddress);
                                        // Remembers the chosen terminal for the phone number link
                                        // below.
                                        sOldTermterId = oldTerms[i].ToString();
                                        isTerminalExist = true;
                                        break;
                                    }
                                }

                                // Example: capacity 4 with 2 terminals adds a third. The default
                                // capacity of 1 with 1 terminal does not.
                                if (!isTerminalExist && nPortCount > oldTerms.Count)
                                {
                                    OrganizationEntryCounter oCounter = new OrganizationEntryCounter(m_oServerNode, Function.fTerminal, OperationMode.omAdd, Common.PATH_DEVICES);
                                    int n = oCounter.TerminalMaxId + 1;
                                    // The new terminal number comes from TerminalMaxId + 1, as for
                                    // the first terminal.
                                    sTerminalId = n.ToString();
                                    oCounter.TerminalMaxId = n;

                                    createTerminal(sDeviceId, sTerminalId, sIpAddr, sAddrId, tbDestPattern.Text, sDomainName);
                                    oCounter.UpdateCountInfo();
                                    // The new terminal's DN, used for the device link and the
                                    // phone number link.
                                    sOldTermterId = "cmatTag=" + sTerminalId + "," + Common.PATH_TERMINAL;

                                    // htAddress is reused to hold only the new terminal reference
                                    // for the device.
                                    htAddress.Clear();
                                    // The device gains one more terminal reference.
                                    htAddress.Add("cmatTerminalRef", new CAttribute("cmatTerminalRef", sOldTermterId, false));
                                    ((DServer)m_oServerNode.DS).Ldap.addProperty(oDev.getDn(), htAddress);

                                    // Marks the number as placed, so the fallback below is
                                    // skipped.
                                    isTerminalExist = true;
                                }

                                if (!isTerminalExist)
                                {
                                    ((DServer)m_oServerNode.DS).Ldap.addProperty(sOldTermterId, htAddress);
                                }
                            }
                            else
                            {
                                // The device has no terminal reference, so one is created and
                                // linked.
                                OrganizationEntryCounter oCounter = new OrganizationEntryCounter(m_oServerNode, Function.fTerminal, OperationMode.omAdd, Common.PATH_DEVICES);
                                int n = oCounter.TerminalMaxId + 1;
                                sTerminalId = n.ToString();
                                oCounter.TerminalMaxId = n;

                                createTerminal(sDeviceId, sTerminalId, sIpAddr, sAddrId, tbDestPattern.Text, sDomainName);
                                oCounter.UpdateCountInfo();
                                // The DN of the terminal just created.
                                sOldTermterId = "cmatTag=" + sTerminalId + "," + Common.PATH_TERMINAL;

                                htAddress.Clear();
                                // First terminal reference on this device.
                                htAddress.Add("cmatTerminalRef", new CAttribute("cmatTerminalRef", sOldTermterId, false));
                                ((DServer)m_oServerNode.DS).Ldap.addProperty(oDev.getDn(), htAddress);
                            }

                            // The phone number entry records the terminal by the RDN value of its
                            // DN.
                            Hashtable obDev = new Hashtable();
                            // Example: a DN "cmatTag=4," followed by the terminal path gives "4".
                            obDev.Add("cmatTerminalId", new CAttribute("cmatTerminalId", Common.GetRdnValue(sOldTermterId), false));
                            // The phone number entry for the new number, whether found or just
                            // created.
                            string oPhnDn = "cmatTag=" + sAddrId + "," + Common.PATH_PHONE_NUM;

                            ((DServer)m_oServerNode.DS).Ldap.addProperty(oPhnDn, obDev);
                        }
                    }
                }
                else if (tbDestPattern.isChanged() && tbDestPattern.Text.CompareTo("") == 0 && m_oItem.DestinationPattern.CompareTo("") != 0)
                {
                    // Id of the number being removed from the line.
                    String sPhneAddrId = CmDataFactory.getPhoneAddressId(((DServer)m_oServerNode.DS).Ldap, m_oItem.DestinationPattern);
                    if (sPhneAddrId.CompareTo("0") == 0)
                    {
                        // With no entry for the old number there is nothing to detach. The method
                        // returns normally and the CLI is still sent.
                        return;
                    }

                    // The same device search as in the change branch.
                    ArrayList odevlist = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(&(apatTag=" + sDeviceId + ")(objectClass=apocDevice))", Common.PATH_DEVICES);
                    if (odevlist.Count > 0)
                    {
                        CLdapEntry oDev = (CLdapEntry)odevlist[0];

                        if (oDev.Attributes.ContainsKey("cmatTerminalRef"))
                        {
                            // Every terminal the device names is cleared of the old number.
                            ArrayList oldTerms = ((CAttribute)oDev.Attributes["cmatTerminalRef"]).getValues();

                            // Each terminal has its own try, so one failure does not stop the
                            // others.
                            for (int i = 0; i < oldTerms.Count; i++)
                            {
                                try
                                {
                                    ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oldTerms[i].ToString(), "cmatAddressId", sPhneAddrId);
                                    ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oldTerms[i].ToString(), "cmatAddressString", m_oItem.DestinationPattern);
                                    ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oldTerms[i].ToString(), "cmatDefAddressId", sPhneAddrId);
                                    ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oldTerms[i].ToString(), "cmatDefAddressString", m_oItem.DestinationPattern);

                                    // The old phone number entry loses its link to this terminal.
                                    string oTerm = Common.GetRdnValue(oldTerms[i].ToString());
                                    ((DServer)m_oServerNode.DS).Ldap.removeOneProperty("cmatTag=" + sPhneAddrId + "," + Common.PATH_PHONE_NUM,
                                        "cmatTerminalId", oTerm);
                                }
                                catch (Exception exx)
                                {
                                }
                            }
                        }

                        // The phone number entry itself is kept. Only its links to the device and
                        // terminals are removed.
                        try
                        {
                            ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oDev.getDn(), "cmatAddressId", sPhneAddrId);
                            ((DServer)m_oServerNode.DS).Ldap.removeOneProperty(oDev.getDn(), "cmatAddressString", m_oItem.DestinationPattern);
                        }
                        catch (Exception exx)
                        {
                        }
                    }
                }
            }
            catch (Exception exx)
            {
                // Logged here and rethrown to btnOk_Click, which then sends no CLI.
                Debug.println(exx.ToString());
                throw exx;
            }
        }

        /// <summary>
        /// Builds the terminal entry for a local line. A failure is only logged, so callers go on
        /// and link the device and number to a terminal that may not exist.
        /// </summary>
        private void createTerminal(string sDeviceId, string sTerminalId, string sIp, string sAddrId, string sAddressString, string sDomainName)
        {
            Hashtable htTerminal = new Hashtable();

            try
            {
                // Written as a number into cmatNetProtocolT below.
                int nIpVer = Common.IsValidIPAddress(sIp);

                htTerminal.Add("cmatTag", new CAttribute("cmatTag", sTerminalId, true));
                htTerminal.Add("cmatIsUseAuthByTerm", new CAttribute("cmatIsUseAuthByTerm", "FALSE", true));
                // Default and current address start as the same number.
                htTerminal.Add("cmatDefAddressId", new CAttribute("cmatDefAddressId", sAddrId, true));
                htTerminal.Add("cmatAddressId", new CAttribute("cmatAddressId", sAddrId, true));
                htTerminal.Add("cmatDefAddressString", new CAttribute("cmatDefAddressString", sAddressString, true));
                htTerminal.Add("cmatAddressString", new CAttribute("cmatAddressString", sAddressString, true));
                // Matches the device's apatRegT written in createTerminalAndPhoneNunmber.
                htTerminal.Add("cmatRegT", new CAttribute("cmatRegT", "2", true));
                htTerminal.Add("cmatUserInputIp", new CAttribute("cmatUserInputIp", sIp, true));
                htTerminal.Add("cmatIp", new CAttribute("cmatIp", sIp, true));
                htTerminal.Add("cmatNetProtocolT", new CAttribute("cmatNetProtocolT", nIpVer.ToString(), true));
                htTerminal.Add("cmatIsUseRtpProxy", new CAttribute("cmatIsUseRtpProxy", "FALSE", true));

                // The model name comes from the server, as in the device's apatModel.
                htTerminal.Add("apatModelName", new CAttribute("apatModelName", ((DServer)m_oServerNode.DS).SystemModel, true));
                htTerminal.Add("apatDevProfileId", new CAttribute("apatDevProfileId", "1", true));
                htTerminal.Add("cmatSigProtocolT", new CAttribute("cmatSigProtocolT", "1", true));
                htTerminal.Add("apatDevicePoolId", new CAttribute("apatDevicePoolId", "1", true));
                htTerminal.Add("cmatSipPort", new CAttribute("cmatSipPort", "5070", true));
                // Local terminals use "2" here, where the trunk terminal uses "1".
                htTerminal.Add("cmatTerminalT", new CAttribute("cmatTerminalT", "2", true));
                htTerminal.Add("cmatOwnerName", new CAttribute("cmatOwnerName", "Local Terminal", true));
                // Owner DN built from the device number, whether or not that device entry exists
                // yet.
                htTerminal.Add("cmatOwner", new CAttribute("cmatOwner", "apatTag=" + sDeviceId + "," + Common.PATH_DEVICES, true));
                // The domain name getDefDomainName returned.
                htTerminal.Add("cmatNetDomainName", new CAttribute("cmatNetDomainName", sDomainName, false));

                // Created under PATH_TERMINAL, the path the device and phone number links point
                // into.
                CLdapEntry oTerm = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(
                    Common.PATH_TERMINAL, "cmatTag", sTerminalId, "cmocTerminal", htTerminal);
            }
            catch (Exception exx)
            {
                // No rethrow, so the caller goes on as if the terminal exists.
                Debug.println(exx.ToString());
            }
        }

        /// <summary>
        /// Reads apatPortCapacity from the model entry. A missing attribute or any error gives 1.
        /// </summary>
        private int getPortCount(string sModelDn)
        {
            try
            {
                // sModelDn is the device's apatModel value, read as a DN.
                Hashtable propModel = ((DServer)m_oServerNode.DS).Ldap.getProperty(sModelDn);
                if (propModel.ContainsKey("apatPortCapacity"))
                {
                    // Example: "4" gives 4. Text that is not a number throws and falls through to
                    // 1.
                    return int.Parse(((CAttribute)propModel["apatPortCapacity"]).Value);
                }
            }
            catch (Exception exx)
            {
            }
            // Reached when the attribute is missing or the read fails.
            return 1;
        }

        /// <summary>
        /// Looks through server devices (apatModelT=1) for a network domain token whose ip or ip6
        /// equals sIpAddr. In that server, sIpAddr is replaced by the address of the token marked
        /// as the default connection, and that token's name is returned. sIpAddr becomes empty when
        /// no token is marked default. "default" is returned when no server matches.
        /// </summary>
        private string getDefDomainName(ref string sIpAddr)
        {
            try
            {
                // Only devices with apatModelT=1 are searched.
                ArrayList oServers = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(
                    "(&(objectClass=apocDevice)(apatModelT=1))", Common.PATH_DEVICES);

                // Servers are checked in search order. The first one holding a matching address
                // decides the result.
                for (int i = 0; i < oServers.Count; i++)
                {
                    CLdapEntry oDev = (CLdapEntry)oServers[i];

                    // A server without apatNetDomain is skipped.
                    if (oDev.Attributes.ContainsKey("apatNetDomain"))
                    {
                        // These three values start fresh for each server, so one server's default
                        // never leaks into the next.
                        bool isExistIp = false;
                        string devIp = "";
                        string devName = "default";

                        // Each value of apatNetDomain is one token.
                        ArrayList netDomains = ((CAttribute)oDev.Attributes["apatNetDomain"]).getValues();

                        for (int j = 0; j < netDomains.Count; j++)
                        {
                            // CAttributeToken exposes the token's keys through Name.
                            CAttributeToken oToken = new CAttributeToken(netDomains[j].ToString());

                            String sname = "";
                            if (oToken.Name.ContainsKey("ip"))
                            {
                                sname = oToken.Name["ip"].ToString();

                                // A match on either ip or ip6 marks this server. The matching
                                // token need not be the default one.
                                if (sname.CompareTo(sIpAddr) == 0)
                                {
                                    isExistIp = true;
                                }
                            }

                            if (oToken.Name.ContainsKey("ip6"))
                            {
                                sname = oToken.Name["ip6"].ToString();

                                if (sname.CompareTo(sIpAddr) == 0)
                                {
                                    isExistIp = true;
                                }
                            }

                            // The last default token wins. The IPv6 default counts only when the
                            // token has no IPv4 default.
                            if (oToken.Name.ContainsKey("ip") && oToken.Name.ContainsKey("svr.conn.def")
                                    && oToken.Name["svr.conn.def"].ToString().ToUpper().CompareTo("TRUE") == 0)
                            {
                                // Example: a server has token A with the host address and token B
                                // marked svr.conn.def=TRUE with name "lan". sIpAddr becomes B's ip
                                // and "lan" is returned.
                                devIp = oToken.Name["ip"].ToString();

                                if (oToken.Name.ContainsKey("name"))
                                {
                                    // Without a name key the returned name stays "default".
                                    devName = oToken.Name["name"].ToString();
                                }
                            }
                            else if (oToken.Name.ContainsKey("ip6") && oToken.Name.ContainsKey("svr.conn6.def")
                                    && oToken.Name["svr.conn6.def"].ToString().ToUpper().CompareTo("TRUE") == 0)
                            {
                                // Used only when the same token has no IPv4 default.
                                devIp = oToken.Name["ip6"].ToString();

                                if (oToken.Name.ContainsKey("name"))
                                {
                                    devName = oToken.Name["name"].ToString();
                                }
                            }
                        }

                        // Logged for every server that has network domains, matched or not.
                        Debug.println("ip -> " + devIp);
                        Debug.println("domain -> " + devName);

                        // Without a matching address the next server is tried.
                        if (isExistIp)
                        {
                            // The caller's address is replaced only on a match.
                            sIpAddr = devIp;
                            return devName;
                        }
                    }
                }
            }
            catch (Exception exx)
            {
                Debug.println(exx.ToString());
            }

            // Also reached after a failed search, and sIpAddr is then left unchanged.
            return "default";
        }

        /// <summary>
        /// Runs on every close path: the reply handler's Close, the Load delegate's Close, Ok with
        /// no changes, and Cancel.
        /// </summary>
        private void SystemVoiceLinePropertiesFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A new delegate for the same method and target removes the handler added in the
            // constructor.
            if (m_oSscpProvider != null)
            {
                // The handler is removed only when it was added, because the constructor
                // subscribes only for a non-null provider.
                m_oSscpProvider.OnSscpReceived -= new SscpReceivedHandler(m_oSscpProvider_OnSscpReceived);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base Form disposal also disposes the child controls it holds.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.tbDestPattern = new weltedex.share.control.CTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.gbCallerId = new System.Windows.Forms.GroupBox();
            this.cbCallerIdType = new weltedex.share.control.CComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.ckCallerId = new weltedex.share.control.CCheckBox();
            this.gbConnPlar = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.tbPlarDestDigits = new weltedex.share.control.CTextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.tbUserName = new weltedex.share.control.CTextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbUserPassword = new weltedex.share.control.CTextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.nudPreference = new weltedex.share.control.CNumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.ckHuntStop = new weltedex.share.control.CCheckBox();
            this.nudInputGain = new weltedex.share.control.CNumericUpDown();
            this.nudOutputGain = new weltedex.share.control.CNumericUpDown();
            this.gbCallerId.SuspendLayout();
            this.gbConnPlar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPreference)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInputGain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOutputGain)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Destination Pattern";
            // 
            // tbDestPattern
            // 
            this.tbDestPattern.Location = new System.Drawing.Point(152, 23);
            this.tbDestPattern.Name = "tbDestPattern";
            this.tbDestPattern.Size = new System.Drawing.Size(126, 20);
            this.tbDestPattern.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(284, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "[<0-9#*><[],TF>]";
            // 
            // gbCallerId
            // 
            this.gbCallerId.Controls.Add(this.cbCallerIdType);
            this.gbCallerId.Controls.Add(this.label3);
            this.gbCallerId.Enabled = false;
            this.gbCallerId.Location = new System.Drawing.Point(30, 236);
            this.gbCallerId.Name = "gbCallerId";
            this.gbCallerId.Size = new System.Drawing.Size(323, 67);
            this.gbCallerId.TabIndex = 21;
            this.gbCallerId.TabStop = false;
            // 
            // cbCallerIdType
            // 
            this.cbCallerIdType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCallerIdType.FormattingEnabled = true;
            this.cbCallerIdType.Location = new System.Drawing.Point(122, 26);
            this.cbCallerIdType.Name = "cbCallerIdType";
            this.cbCallerIdType.Size = new System.Drawing.Size(126, 21);
            this.cbCallerIdType.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 29);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Caller ID Type";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(28, 147);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(79, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Line Input Gain";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(285, 147);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(43, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "<-31-9>";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(28, 172);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(87, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Line Output Gain";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(285, 172);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(43, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "<-18-9>";
            // 
            // ckCallerId
            // 
            this.ckCallerId.AutoSize = true;
            this.ckCallerId.Location = new System.Drawing.Point(46, 236);
            this.ckCallerId.Name = "ckCallerId";
            this.ckCallerId.Size = new System.Drawing.Size(66, 17);
            this.ckCallerId.TabIndex = 20;
            this.ckCallerId.Text = "Caller ID";
            this.ckCallerId.UseVisualStyleBackColor = true;
            this.ckCallerId.CheckedChanged += new System.EventHandler(this.ckCallerId_CheckedChanged);
            // 
            // gbConnPlar
            // 
            this.gbConnPlar.Controls.Add(this.label8);
            this.gbConnPlar.Controls.Add(this.label9);
            this.gbConnPlar.Controls.Add(this.tbPlarDestDigits);
            this.gbConnPlar.Location = new System.Drawing.Point(30, 315);
            this.gbConnPlar.Name = "gbConnPlar";
            this.gbConnPlar.Size = new System.Drawing.Size(323, 67);
            this.gbConnPlar.TabIndex = 22;
            this.gbConnPlar.TabStop = false;
            this.gbConnPlar.Text = "Connection PLAR";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(20, 29);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(89, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Destination Digits";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(254, 29);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(57, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "[<0-9#*>+]";
            // 
            // tbPlarDestDigits
            // 
            this.tbPlarDestDigits.Location = new System.Drawing.Point(122, 26);
            this.tbPlarDestDigits.Name = "tbPlarDestDigits";
            this.tbPlarDestDigits.Size = new System.Drawing.Size(126, 20);
            this.tbPlarDestDigits.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(197, 397);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 30;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(278, 397);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 31;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(27, 62);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(60, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "User Name";
            // 
            // tbUserName
            // 
            this.tbUserName.Location = new System.Drawing.Point(152, 59);
            this.tbUserName.Name = "tbUserName";
            this.tbUserName.Size = new System.Drawing.Size(126, 20);
            this.tbUserName.TabIndex = 2;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(27, 86);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(78, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = "User Password";
            // 
            // tbUserPassword
            // 
            this.tbUserPassword.Location = new System.Drawing.Point(152, 83);
            this.tbUserPassword.Name = "tbUserPassword";
            this.tbUserPassword.PasswordChar = '*';
            this.tbUserPassword.Size = new System.Drawing.Size(126, 20);
            this.tbUserPassword.TabIndex = 3;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(27, 110);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(88, 13);
            this.label12.TabIndex = 0;
            this.label12.Text = "Preference Order";
            // 
            // nudPreference
            // 
            this.nudPreference.Location = new System.Drawing.Point(152, 107);
            this.nudPreference.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.nudPreference.Name = "nudPreference";
            this.nudPreference.Size = new System.Drawing.Size(126, 20);
            this.nudPreference.TabIndex = 4;
            this.nudPreference.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(285, 110);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(34, 13);
            this.label13.TabIndex = 0;
            this.label13.Text = "<0-9>";
            // 
            // ckHuntStop
            // 
            this.ckHuntStop.AutoSize = true;
            this.ckHuntStop.Location = new System.Drawing.Point(30, 201);
            this.ckHuntStop.Name = "ckHuntStop";
            this.ckHuntStop.Size = new System.Drawing.Size(74, 17);
            this.ckHuntStop.TabIndex = 12;
            this.ckHuntStop.Text = "Hunt Stop";
            this.ckHuntStop.UseVisualStyleBackColor = true;
            this.ckHuntStop.CheckedChanged += new System.EventHandler(this.ckCallerId_CheckedChanged);
            // 
            // nudInputGain
            // 
            this.nudInputGain.Location = new System.Drawing.Point(152, 145);
            this.nudInputGain.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.nudInputGain.Minimum = new decimal(new int[] {
            31,
            0,
            0,
            -2147483648});
            this.nudInputGain.Name = "nudInputGain";
            this.nudInputGain.Size = new System.Drawing.Size(126, 20);
            this.nudInputGain.TabIndex = 5;
            this.nudInputGain.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // nudOutputGain
            // 
            this.nudOutputGain.Location = new System.Drawing.Point(152, 169);
            this.nudOutputGain.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.nudOutputGain.Minimum = new decimal(new int[] {
            18,
            0,
            0,
            -2147483648});
            this.nudOutputGain.Name = "nudOutputGain";
            this.nudOutputGain.Size = new System.Drawing.Size(126, 20);
            this.nudOutputGain.TabIndex = 6;
            this.nudOutputGain.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // SystemVoiceLinePropertiesFrm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(385, 436);
            this.Controls.Add(this.nudOutputGain);
            this.Controls.Add(this.nudInputGain);
            this.Controls.Add(this.nudPreference);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.ckHuntStop);
            this.Controls.Add(this.ckCallerId);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.gbConnPlar);
            this.Controls.Add(this.gbCallerId);
            this.Controls.Add(this.tbUserPassword);
            this.Controls.Add(this.tbUserName);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.tbDestPattern);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SystemVoiceLinePropertiesFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Voice Line Properties";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SystemVoiceLinePropertiesFrm_FormClosed);
            this.gbCallerId.ResumeLayout(false);
            this.gbCallerId.PerformLayout();
            this.gbConnPlar.ResumeLayout(false);
            this.gbConnPlar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPreference)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInputGain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOutputGain)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
    }
}
