/*
 * Edits one voice dial-peer's destination pattern on a device over the server's default SSCP
 * connection: the two-argument constructor opens it in add mode, the three-argument one in modify
 * mode for an existing list item. Pressing Ok validates the pattern and sends a CLI command
 * sequence without waiting for the reply. The outcome arrives later through the provider's
 * OnSscpReceived event. On success the handler adds an item to the parent's digit map list or
 * updates the edited item, then closes the form. The event subscription made in the constructor is
 * removed in FormClosed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.sscp.manager;
using weltedex.sscp.provider;
using static weltedex.debug.DebugView;

namespace weltedex.ui.system.prop
{
	/// <summary>
	/// Summary description for SystemDigitMapPropertiesFrm.
	/// </summary>
	public class SystemDigitMapPropertiesFrm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;		
        private weltedex.share.control.CTextBox tbDestPattern;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;

        /// <summary>
        /// The list item being edited; it stays null in add mode.
        /// </summary>
        private VPortItem m_oItem = null;
        /// <summary>
        /// Starts as add; only the three-argument constructor switches it to modify.
        /// </summary>
        private ContentType m_oContentType = ContentType.ctAdd;
        private SystemVoiceLineFrm m_oParent;
        private weltedex.share.MenuNode m_oServerNode;
        /// <summary>
        /// Tag of the dial-peer this form works on. Add mode takes it from the parent when Ok is
        /// pressed; modify mode parses it from the item. The response handler uses it to recognise
        /// this form's result.
        /// </summary>
        private int m_nTagId = 0;
        private SscpCmProvider m_oSscpProvider = null;

		#region Contructor Destructor......
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		public SystemDigitMapPropertiesFrm(SystemVoiceLineFrm oParent, weltedex.share.MenuNode oServerNode)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            m_oParent = oParent;
            m_oServerNode = oServerNode;
            m_oSscpProvider = ((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection;

            if (m_oSscpProvider != null)
            {
                // Must stay paired with the removal in FormClosed; otherwise the provider keeps
                // calling the handler of a closed form.
                m_oSscpProvider.OnSscpReceived += new SscpReceivedHandler(m_oSscpProvider_OnSscpReceived);
            }
            else
            {
                // Close is deferred until the form loads; callers still receive an instance and
                // must not assume a usable connection.
                MessageBox.Show("Default SSCP connection is not found!");
                this.Load += delegate { Close(); };
            }
		}

        /// <summary>
        /// Chains to the add constructor first, so the controls exist and the event is subscribed
        /// before the text box is filled. A non-numeric TagId makes Int32.Parse throw
        /// FormatException out of this constructor.
        /// </summary>
        public SystemDigitMapPropertiesFrm(SystemVoiceLineFrm oParent, weltedex.share.MenuNode oServerNode, VPortItem oItem)
            : this(oParent, oServerNode)
        {
            m_oItem = oItem;
            m_oContentType = ContentType.ctModify;
            tbDestPattern.Text = m_oItem.DestinationPattern;
            m_nTagId = Int32.Parse(m_oItem.TagId);
        }
        #endregion

        #region SSCP Connect......
        private void m_oSscpProvider_OnSscpReceived(int nCommandId, int nCommandType, uint nTarget,
     object nRequestMsg, object arg, string sSessionIp)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // The event may be raised off the UI thread, so the same handler is queued
                    // onto the UI thread with identical arguments. That second call sees
                    // InvokeRequired false and goes on to the switch.
                    this.BeginInvoke(new SscpReceivedHandler(m_oSscpProvider_OnSscpReceived),
                        new object[] { nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp });
                    return;
                }
                switch (nCommandId)
                {
                    // Only command id 1700 is handled; every other id falls through and is
                    // ignored.
                    case 1700:
                        SscpCliResult oCli = (SscpCliResult)arg;
                        // Undoes the wait cursor set in btnOk_Click, whatever the outcome.
                        this.Cursor = Cursors.Default;

                        // A nonzero ResultId shows ResultName and leaves the form open so the user
                        // can try again.
                        if (oCli.ResultId != 0) //invalid
                        {
                            MessageBox.Show(this, oCli.ResultName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            try
                            {
                                // The provider event is shared, so the result is matched by its
                                // echoed CLI. For tag 7 it must contain "dial-peer voice 7 voip";
                                // results for other tags are silently ignored.
                                if (oCli.Cli.IndexOf("dial-peer voice " + m_nTagId + " voip") != -1)
                                {
                                    // Success is recognised only when the result text starts with
                                    // "Building"; any other text is shown as an error and the form
                                    // stays open.
                                    if (oCli.ResultText.StartsWith("Building"))
                                    {
                                        if (m_oContentType == ContentType.ctAdd)
                                        {
                                            string[] sItems = new string[1];//dummy.

                                            VPortItem oItem = new VPortItem(sItems, m_nTagId.ToString());
                                            oItem.Text = tbDestPattern.Text;
                                            oItem.DestinationPattern = tbDestPattern.Text;
                                            oItem.TagId = m_nTagId.ToString();
                                            if (m_oParent != null)
                                            {
                                                // The new item carries the same tag and pattern that
                                                // were sent, so a later modify can reuse it.
                                                m_oParent.getDigitMapList().Items.Add(oItem);								
                                            }
                                        }
                                        else if (m_oItem != null)
                                        {
                                            m_oItem.Text = tbDestPattern.Text;
                                            m_oItem.DestinationPattern = tbDestPattern.Text;
                                        }
                                        // Closing raises FormClosed, which removes the event
                                        // subscription.
                                        Close();
                                    }
                                    else
                                    {
                                        MessageBox.Show(this, oCli.ResultText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }

                                   
                                }
                            }
                            catch (Exception ex)
                            {
                                // Failures while applying a successful result are only logged and
                                // the form stays open.
                                Debug.println(ex.ToString());
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Debug.println(ex.ToString());
            }
        }
        #endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.tbDestPattern = new weltedex.share.control.CTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tbDestPattern
            // 
            this.tbDestPattern.Location = new System.Drawing.Point(138, 24);
            this.tbDestPattern.Name = "tbDestPattern";
            this.tbDestPattern.Size = new System.Drawing.Size(109, 20);
            this.tbDestPattern.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(251, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "[<0-9#*><[],TF>]";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Destination Pattern";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(261, 88);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(180, 88);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // SystemDigitMapPropertiesFrm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(376, 123);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tbDestPattern);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SystemDigitMapPropertiesFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Digit Map Properties";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SystemDigitMapPropertiesFrm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
        #region CheckField......

        private bool isValide()
        {
            // Checks run in order: empty, exactly "T", then the two Common format checks. The
            // first failure focuses the box, warns and returns false.
            if (tbDestPattern.Text.Length == 0)
            {
                tbDestPattern.Focus();
                MessageBox.Show(this, "Please enter to digit map pattern!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;

            }
            else if (tbDestPattern.Text.CompareTo("T") == 0)
            {
                tbDestPattern.Focus();
                MessageBox.Show(this, "Already exists default pattern 'T'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;

            }
            else if (!Common.IsPatternChar(2, tbDestPattern.Text) || !Common.IsDestinValidString(tbDestPattern.Text))
            {
                tbDestPattern.Focus();
                MessageBox.Show(this, "Pattern Format Error! (" + tbDestPattern.Text + ")", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;

        }

        #endregion	
        #region Events......

        /// <summary>
        /// Validates, skips sending when nothing changed, then sends the CLI sequence. Closing on
        /// success happens later in the receive handler, not here.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if (!isValide())
                return;
            // If Common.isChangedControl reports no edits, the form closes without contacting the
            // device.
            if (!Common.isChangedControl(this))
            {
                Close();
                return;
            }

            // The wait cursor stays until the response handler or the catch block below resets it.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                String[] s = null;
                if (m_oContentType == ContentType.ctAdd)
                {
                    // A fresh tag is taken at click time and stored so the response handler can
                    // match the echoed dial-peer line.
                    m_nTagId = m_oParent.getVoiceVoipTag();
                    // Add mode sends the full dial-peer definition. For tag 7 and pattern 12T it
                    // sends "dial-peer voice 7 voip" and then "destination-pattern 12T".
                    s = new string[]{"con t", 
                                "dial-peer voice " + m_nTagId + " voip",
                                "destination-pattern " + tbDestPattern.Text,                                
                                "session protocol sip",
                                "session target sip-server",
                                "dtmf-relay dual-mode",
                                "no vad",
                                "end",
                                "write"
                     };
                    m_oSscpProvider.beginSendCli(s);
                }
                else
                {
                    // Modify mode re-enters the existing dial-peer and replaces only its
                    // destination pattern.
                    s = new string[]{"con t", 
                                "dial-peer voice " + m_oItem.TagId + " voip",
                                "destination-pattern " + tbDestPattern.Text,                              
                                "end",
                                "write"
                     };
                    // beginSendCli returns before the device replies; the result comes through
                    // m_oSscpProvider_OnSscpReceived.
                    m_oSscpProvider.beginSendCli(s);
                }
            }
            catch (Exception ex)
            {
                // An exception while building or sending is logged and shown, and the cursor is
                // reset because no reply will come to reset it.
                Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }

        }

        #endregion

       

        private void SystemDigitMapPropertiesFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_oSscpProvider != null)
            {
                // Removing with a new delegate instance works because delegates compare equal when
                // target and method match.
                m_oSscpProvider.OnSscpReceived -= new SscpReceivedHandler(m_oSscpProvider_OnSscpReceived);
            }
        }


       
       
	}
}
