/*
 * Shows each voice port's receive and transmit gain and caller-ID setting in an editable table,
 * and writes edits back to the device as CLI commands through the provider. The constructor
 * subscribes to the provider's reply event and then sends two show queries. Replies arrive
 * asynchronously, are moved onto the UI thread, and are routed by their CLI text: one parser
 * updates the ports-per-slot count and another rebuilds the table rows. Apply sends a
 * configuration batch covering every row. A reply beginning with "Building" disables Apply again,
 * and any cell edit or checkbox change re-enables it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using weltedex.share.control;
using static weltedex.debug.DebugView;
using weltedex.debug;
using weltedex.sscp.manager;
using weltedex.sscp.provider;

using XPTable.Models;
using XPTable.Events;
using XPTable.Sorting;
using System.Xml;

namespace selmerex.ui
{
    public class GainPage : ContentControl
    {
        /// <summary>
        /// WEB_MGMT_POTS_PEER_BASE is the offset that getVoicePortTag adds to every port tag.
        /// </summary>
        private const int WEB_MGMT_POTS_PEER_BASE       = 100;
        private const int WEB_MGMT_POTS_PEER_MAX        = 400;
        private const int WEB_MGMT_VOIP_PEER_BASE       = 1000;
        private const int WEB_MGMT_VOIP_PEER_MAX        = 1100;

        /// <summary>
        /// Ports per slot, used in the tag arithmetic. It starts at 4 and is replaced by the "port"
        /// value from the max-port reply, so tags use whatever value it holds when the port list is
        /// parsed.
        /// </summary>
        private int VOIP_SLOT_PORT_MAX                  = 4;

		private CTable tVoicePort;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private XPTable.Models.ColumnModel columnModel1;
        private XPTable.Models.TextColumn textColumn1;
        private XPTable.Models.TextColumn textColumn2;
        private XPTable.Models.NumberColumn tcRxGain;
        private XPTable.Models.NumberColumn tcTxGain;
        private XPTable.Models.CheckBoxColumn tcCid;
        private XPTable.Models.TableModel tableModel1;
        private System.Windows.Forms.Button btnApply;

        /// <summary>
        /// Set once in the constructor; its reply event is subscribed there and removed in Dispose.
        /// </summary>
        private SscpCmProvider m_oProvider = null;
        private System.ComponentModel.IContainer components = null;

        public GainPage( SscpCmProvider oProvider )
        {
            InitializeComponent();
            m_oProvider = oProvider;

            this.Text = "Advanced > Gain";
            try
            {
                // The handler is attached before loadVoiceLine sends anything, so replies to those
                // queries have a handler waiting for them.
                m_oProvider.OnSscpReceived += new SscpReceivedHandler(m_oProvider_OnSscpReceived);
                loadVoiceLine();
            }
            catch (Exception ex)
            {
                Debug.println(ex.ToString());
            }
        }

        private void loadVoiceLine()
        {
            try
            {
                // Both sends return without waiting. Results come back only through
                // OnSscpReceived, and failures that surface here are shown in a dialog instead of
                // being rethrown.
                m_oProvider.beginSendCli("show web max-port");
                m_oProvider.beginSendCli("show web voice port");
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The provider may raise this event off the UI thread. BeginInvoke queues the call on the
        /// control's thread without blocking the sender, because the handler touches controls.
        /// </summary>
        private void m_oProvider_OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
        {
            if (this.InvokeRequired == true)
            {
                SscpReceivedHandler d = new SscpReceivedHandler(OnSscpReceived);
                this.BeginInvoke(d, nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp);
            }
            else
            {
                OnSscpReceived(nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp);
            }
        }

        /// <summary>
        /// Only SSCP_CLI replies are handled; any other command id falls through and is ignored. A
        /// nonzero ResultId shows ResultName and stops before any parsing. Replies are routed by
        /// substring tests on the command text, and the third branch matches batches from
        /// btnApply_Click, which contain "voice-port " lines.
        /// </summary>
        private void OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
        {
            try
            {
                switch (nCommandId)
                {
                    case (int)Cmds.SSCP_CLI:
                        SscpCliResult oResult = (SscpCliResult)arg;
                        this.Cursor = Cursors.Default;
                        if (oResult.ResultId != 0)
                        {
                            MessageBox.Show(this, oResult.ResultName, "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        if (oResult.Cli.IndexOf("show web voice port") != -1)   // voice port
                        {
                            parseVoicePortInfo(oResult.ResultText);
                        }
                        else if (oResult.Cli.IndexOf("show web max-port") != -1)   // voice max port
                        {
                            parseVoiceMaxPortInfo(oResult.ResultText);
                        }
                        else if (oResult.Cli.IndexOf("voice-port ") != -1)   // voice port
                        {
                            // Reply text beginning with "Building" counts as success and disables
                            // Apply until the next edit. Any other text is shown as an error and
                            // Apply stays enabled.
                            if (oResult.ResultText.StartsWith("Building") == true) btnApply.Enabled = false;
                            else MessageBox.Show(this, oResult.ResultText, "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                Debug.println(ex.ToString());
            }
        }

        /// <summary>
        /// For example, slot 1, port 2 with 4 ports per slot gives 100 + 1*4 + 2 = "106".
        /// </summary>
        private string getVoicePortTag( int nSlotNum, int nPortNum )
        {
            return (WEB_MGMT_POTS_PEER_BASE + (nSlotNum * VOIP_SLOT_PORT_MAX) + nPortNum).ToString();
        }

        private string getVoicePortTypeText(  string sPortType  )
        {
            // The comparison is case-insensitive: "fxo" becomes "Line(FXO)", and an unknown type
            // is returned uppercased.
            string sType = sPortType.ToUpper();
            if (sType.CompareTo("FXS") == 0) return "Phone(FXS)";
            else if (sType.CompareTo("FXO") == 0) return "Line(FXO)";
            return sType;
        }

        private void parseVoicePortInfo(string sResult)
        {
            try
            {
                // Rows are cleared first, so each reply replaces the whole table. A parse failure
                // is only logged, and rows added before the failure stay in the table.
                tVoicePort.TableModel.Rows.Clear();
                XmlDocument xmlDoc = new XmlDocument();
                // A null resolver keeps LoadXml from fetching external DTDs or entities named in
                // the reply.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(sResult);
                XmlNodeList voicePortList = xmlDoc.GetElementsByTagName("voice-port");
                for (int i = 0; i < voicePortList.Count; i++)
                {
                    XmlNode voicePort = voicePortList.Item(i);
                    XmlAttribute slot = (XmlAttribute)voicePort.Attributes.GetNamedItem("slot");
                    XmlAttribute port = (XmlAttribute)voicePort.Attributes.GetNamedItem("port");

                    // These two entries become cells 0 ("slot/port") and 1. Cell 1 starts without
                    // text and is filled only if a "type" child exists. A missing slot or port
                    // attribute makes slot or port null and throws, which ends the loop.
                    string[] sPortInfo = new string[2];
                    sPortInfo[0] = slot.Value + "/" + port.Value;

                    string sId = getVoicePortTag(int.Parse(slot.Value), int.Parse(port.Value));
                    PortItem pi = new PortItem(sPortInfo, sId);
                    
                    // Gains default to "0" when the element has no gain child. A non-numeric gain
                    // throws in int.Parse below.
                    string sRxGain = "0";
                    string sTxGain = "0";
                    string sCid = "";

                    for (int j = 0; j < voicePort.ChildNodes.Count; j++)
                    {
                        XmlNode voicePortChild = voicePort.ChildNodes.Item(j);
                        switch (voicePortChild.Name)
                        {
                            case "type":
                                pi.Cells[1].Text = getVoicePortTypeText(voicePortChild.InnerText);
                                break;

                            case "destination-pattern":
                                break;

                            case "caller-id-type":
                                break;

                            case "input-gain":
                                sRxGain = voicePortChild.InnerText;
                                break;

                            case "output-gain":
                                sTxGain = voicePortChild.InnerText;
                                break;

                            case "caller-id":
                                sCid = voicePortChild.InnerText.ToLower();;
                                break;

                            case "connection-plar":
                                break;
                        }
                    }
                    // The cells are appended in column order (Rx, Tx, CID), and btnApply_Click
                    // reads them back by indexes 2, 3 and 4.
                    pi.Cells.Add(new Cell(int.Parse(sRxGain)));
                    pi.Cells.Add(new Cell(int.Parse(sTxGain)));
                    pi.Cells.Add(new Cell(""));
                    // This is a substring test on lowercased text, so "Enable" or "enabled" checks
                    // the box, while an empty or missing value leaves it unchecked.
                    if (sCid.IndexOf("enable") != -1)
                    {
                        pi.Cells[4].Checked = true;
                    }

                    tVoicePort.TableModel.Rows.Add(pi);
                }
            }
            catch (Exception ex)
            {
                Debug.println(ex.ToString());
            }
        }

        /// <summary>
        /// Only the first information element is read. If it has several "port" children, the last
        /// one wins. On a parse error the old value is kept and the error is logged.
        /// </summary>
        private void parseVoiceMaxPortInfo(string sResult)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(sResult);
                XmlNodeList voicePortMaxList = xmlDoc.GetElementsByTagName("voice-max-port-information");
                if (voicePortMaxList.Count > 0)
                {
                    XmlNode voicePortMax = voicePortMaxList.Item(0);
                    for (int i = 0; i < voicePortMax.ChildNodes.Count; i++)
                    {
                        XmlNode item = voicePortMax.ChildNodes.Item(i);
                        switch (item.Name)
                        {
                            case "port":
                                VOIP_SLOT_PORT_MAX = int.Parse(item.InnerText);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.println(ex.ToString());
            }
        }

        /// <summary>
        /// Every row is sent, edited or not. For example, a row "0/1" with Rx -3, Tx 2 and CID
        /// unchecked yields "con t", "voice-port 0/1", "input gain -3", "output gain 2", "no
        /// caller-id enable", then "end" and "write" once after all rows.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                ArrayList cliList = new ArrayList();
                cliList.Add("con t");

                for (int i = 0; i < tVoicePort.TableModel.Rows.Count; i++)
                {
                    PortItem oPortItem = (PortItem)tVoicePort.TableModel.Rows[i];

                    cliList.Add("voice-port " + oPortItem.Cells[0].Text);
                    cliList.Add("input gain " + oPortItem.Cells[2].Data.ToString());
                    cliList.Add("output gain " + oPortItem.Cells[3].Data.ToString());

                    if (oPortItem.Cells[4].Checked == true)
                    {
                        cliList.Add("caller-id enable");
                    }
                    else
                    {
                        cliList.Add("no caller-id enable");
                    }
                }

                cliList.Add("end");
                cliList.Add("write");
                m_oProvider.beginSendCli((string[])cliList.ToArray(typeof(string)));
            }
            catch (Exception ex)
            {
                Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The wait cursor is cleared as soon as the send call returns, because the send
                // does not wait for the reply.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Any checkbox change or cell edit in the table re-enables Apply.
        /// </summary>
        private void tVoicePort_CellCheckChanged(object sender, CellCheckBoxEventArgs e)
        {
            btnApply.Enabled = true;
        }

        private void tVoicePort_BeginEditing(object sender, CellEditEventArgs e)
        {
            btnApply.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            // A new delegate with the same target and method compares equal to the subscribed one,
            // so this removes it and the provider no longer calls into a disposed page.
            if (m_oProvider != null) m_oProvider.OnSscpReceived -= new SscpReceivedHandler(m_oProvider_OnSscpReceived);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The decimal arrays set the Rx gain range to -31..9 and the Tx gain
        /// range to -18..9, with the sign carried in the last element. Apply starts disabled.
        /// </summary>
        private void InitializeComponent()
        {
            XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder1 = new XPTable.Models.DataSourceColumnBinder();
            this.tVoicePort = new weltedex.share.control.CTable();
            this.columnModel1 = new XPTable.Models.ColumnModel();
            this.textColumn1 = new XPTable.Models.TextColumn();
            this.textColumn2 = new XPTable.Models.TextColumn();
            this.tcRxGain = new XPTable.Models.NumberColumn();
            this.tcTxGain = new XPTable.Models.NumberColumn();
            this.tcCid = new XPTable.Models.CheckBoxColumn();
            this.tableModel1 = new XPTable.Models.TableModel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnApply = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.tVoicePort)).BeginInit();
            this.SuspendLayout();
            // 
            // tVoicePort
            // 
            this.tVoicePort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tVoicePort.ColumnModel = this.columnModel1;
            this.tVoicePort.DataMember = null;
            this.tVoicePort.DataSourceColumnBinder = dataSourceColumnBinder1;
            this.tVoicePort.GridLines = XPTable.Models.GridLines.Both;
            this.tVoicePort.GridLineStyle = XPTable.Models.GridLineStyle.Dotted;
            this.tVoicePort.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tVoicePort.Location = new System.Drawing.Point(15, 89);
            this.tVoicePort.Name = "tVoicePort";
            this.tVoicePort.NoItemsText = "";
            this.tVoicePort.Size = new System.Drawing.Size(531, 196);
            this.tVoicePort.TabIndex = 2;
            this.tVoicePort.TableModel = this.tableModel1;
            this.tVoicePort.Text = "cTable1";
            this.tVoicePort.BeginEditing += new XPTable.Events.CellEditEventHandler(this.tVoicePort_BeginEditing);
            this.tVoicePort.CellCheckChanged += new XPTable.Events.CellCheckBoxEventHandler(this.tVoicePort_CellCheckChanged);
            // 
            // columnModel1
            // 
            this.columnModel1.Columns.AddRange(new XPTable.Models.Column[] {
            this.textColumn1,
            this.textColumn2,
            this.tcRxGain,
            this.tcTxGain,
            this.tcCid});
            // 
            // textColumn1
            // 
            this.textColumn1.Editable = false;
            this.textColumn1.Text = "Port";
            this.textColumn1.Width = 100;
            // 
            // textColumn2
            // 
            this.textColumn2.Editable = false;
            this.textColumn2.Text = "Type";
            this.textColumn2.Width = 100;
            // 
            // tcRxGain
            // 
            this.tcRxGain.Format = "";
            this.tcRxGain.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.tcRxGain.Minimum = new decimal(new int[] {
            31,
            0,
            0,
            -2147483648});
            this.tcRxGain.ShowUpDownButtons = true;
            this.tcRxGain.Text = "Rx Gain";
            // 
            // tcTxGain
            // 
            this.tcTxGain.Format = "";
            this.tcTxGain.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.tcTxGain.Minimum = new decimal(new int[] {
            18,
            0,
            0,
            -2147483648});
            this.tcTxGain.ShowUpDownButtons = true;
            this.tcTxGain.Text = "Tx Gain";
            // 
            // tcCid
            // 
            this.tcCid.Alignment = XPTable.Models.ColumnAlignment.Center;
            this.tcCid.Text = "CID";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(14, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 15);
            this.label1.TabIndex = 4;
            this.label1.Text = "Gain";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.panel1.BackColor = System.Drawing.Color.SteelBlue;
            this.panel1.Location = new System.Drawing.Point(15, 63);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(531, 2);
            this.panel1.TabIndex = 5;
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.Enabled = false;
            this.btnApply.Location = new System.Drawing.Point(471, 291);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 25);
            this.btnApply.TabIndex = 8;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // GainPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tVoicePort);
            this.Name = "GainPage";
            this.Size = new System.Drawing.Size(564, 418);
            this.Controls.SetChildIndex(this.tVoicePort, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.btnApply, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.tVoicePort)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

    /// <summary>
    /// A table row built from cell texts that also carries the port tag string produced by
    /// getVoicePortTag in Id.
    /// </summary>
    public class PortItem : XPTable.Models.Row
    {
		private string m_sId	= "";
        public PortItem( string[] oCells, string sId ) : base(oCells)
        {
            m_sId = sId;
        }

        public string Id
        {
            set { m_sId = value; }
            get { return m_sId; }
        }
    }
}
