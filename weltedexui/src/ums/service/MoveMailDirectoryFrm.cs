/*
 * A dialog that moves the mail checked in a MailListFrm from the directory that list is showing to
 * another server directory. The constructor subscribes to the provider's OnSscpReceived event and
 * fills both combo boxes. btnMove_Click sends operate-mail request type 2 and returns without
 * waiting. The reply comes back through SSCPSessionEvent, which filters by host, target and
 * command and passes command 1502 to Event_SSCP_OperateMail. On success, that method removes the
 * checked items from the list form and closes the dialog, and the FormClosed handler then removes
 * the event subscription.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

using static weltedex.debug.DebugView;
using weltedex.share.control;
using weltedex.share;

using weltedex.sscp.manager;
using weltedex.sscp.provider;

namespace weltedex.ui.ums.service
{
    /// <summary>
    /// Summary description for MoveMailDirectoryFrm.
    /// </summary>
    public class MoveMailDirectoryFrm : System.Windows.Forms.Form
    {
        /// <summary>
        /// The owning mail list form. It supplies the current directory, the address id and the
        /// checked mail ids, and it receives the item removal and count refresh.
        /// </summary>
        private MailListFrm m_oFrame = null;
        private MenuNode m_oServerNode = null;
        /// <summary>
        /// The provider is where requests are sent and replies are raised. This form adds a handler
        /// to it that must be removed again on close.
        /// </summary>
        private SscpUmsProvider m_oProvider = null;

        private System.Windows.Forms.GroupBox groupBox1;
        private weltedex.share.control.CComboBox cbDestDirectory;
        private weltedex.share.control.CComboBox cbSrcDirectory;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnMove;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private delegate void MoveMailListHandeler(SSCPOperateMail oSScpOperateMail);

        /// <summary>
        /// InitializeComponent must run first because it creates the combo boxes. The fields must
        /// be set before InitMailDirectory, which reads m_oFrame.
        /// </summary>
        public MoveMailDirectoryFrm(MailListFrm oFrame, MenuNode oServerNode, SscpUmsProvider oProvider)
        {
            InitializeComponent();
            m_oFrame = oFrame;
            m_oServerNode = oServerNode;
            m_oProvider = oProvider;

            // This subscription is removed in the FormClosed handler. Removal with a new delegate
            // works because delegates compare by target and method.
            m_oProvider.OnSscpReceived += new SscpReceivedHandler(SSCPSessionEvent);

            InitMailDirectory();
        }

        /// <summary>
        /// Fills the source combo with both directories and selects the current one, then fills the
        /// destination combo with whatever directories remain.
        /// </summary>
        private void InitMailDirectory()
        {
            // 1 and 3 are the directory ids sent to the server. They match GetMailDirectoryString.
            ListObject Inbox = new ListObject(1, "Inbox");
            ListObject SaveBox = new ListObject(3, "Savebox");

            this.cbSrcDirectory.Items.Add(Inbox);
            this.cbSrcDirectory.Items.Add(SaveBox);

            // The source is preselected to the directory the mail list is showing. If no id
            // matches, nothing is selected and Text stays empty.
            for (int i = 0; i < this.cbSrcDirectory.Items.Count; ++i)
            {
                ListObject item = (ListObject)this.cbSrcDirectory.Items[i];

                if (m_oFrame.SelectedMailDirectory == item.GetId())
                {
                    this.cbSrcDirectory.SelectedIndex = i;
                    break;
                }
            }

            // The destination list gets its own ListObject instances, separate from the source
            // combo.
            ListObject dest1 = new ListObject(1, "Inbox");
            ListObject dest2 = new ListObject(3, "Savebox");

            this.cbDestDirectory.Items.Add(dest1);
            this.cbDestDirectory.Items.Add(dest2);

            // For example, with source Savebox: at i=0, Inbox does not match and index 0 is
            // selected; at i=1, Savebox is removed and index 0 is selected again, leaving only
            // Inbox. If the source Text is empty, nothing is removed and both entries stay.
            for (int i = 0; i < this.cbDestDirectory.Items.Count; ++i)
            {
                ListObject item = (ListObject)this.cbDestDirectory.Items[i];

                // The entry equal to the source is dropped so mail cannot be moved to the folder
                // it is already in. For example, source Inbox leaves only Savebox.
                if (this.cbSrcDirectory.Text.CompareTo(item.ToString()) == 0)
                {
                    this.cbDestDirectory.Items.Remove(item);
                }

                // Resetting to index 0 keeps a valid selection after an item is removed.
                this.cbDestDirectory.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Maps a directory id to its display name: 1 gives "Inbox" and 3 gives "Savebox". Any
        /// other id falls through the switch and returns an empty string.
        /// </summary>
        private string GetMailDirectoryString(int nMailDir)
        {
            string mailDirString = "";

            switch (nMailDir)
            {
                case 1:
                    mailDirString = "Inbox";
                    break;
                case 3:
                    mailDirString = "Savebox";
                    break;
            }

            return mailDirString;
        }


        /// <summary>
        /// Handler for every SSCP reply the provider raises. It passes a reply on only if all four
        /// checks pass: same host, target 0, a non-null request message, and command 1502.
        /// </summary>
        private void SSCPSessionEvent(int cmd, int cmdType, uint target, object requestMsg, object arg, string sSessionIp)
        {
            try
            {
                Cmds event_cmd = (Cmds)cmd;

                Trace.WriteLine("===========================================================================================");
                Trace.WriteLine("===== Session Event cmd[" + cmd + "][" + event_cmd.ToString() + "] cmdType[" + cmdType + "] target[" + target + "]");
                Trace.WriteLine("===========================================================================================");

                // Replies from a session whose IP differs from this provider's Host belong to
                // another server and are ignored.
                if (sSessionIp.CompareTo(m_oProvider.Host) != 0)
                {
                    return;
                }

                // Only responses with target 0 are handled, matching the 0 passed to
                // SscpReqOperateMail.
                if (target != 0)
                {
                    Trace.WriteLine("===== Not matched target message! cmd[" + cmd + "] target[" + target + "]");
                    return;
                }

                // Even though only arg is passed on, a null request message ends handling here,
                // including for command 1502.
                if (requestMsg == null) return;

                // Only command 1502 leads to any action here. Command 600 is accepted and ignored.
                switch (cmd)
                {
                    case 600:
                        break;

                    case 1502:
                        Event_SSCP_OperateMail(arg, sSessionIp);
                        break;
                }
            }
            catch (System.Exception e)
            {
                Trace.WriteLine(e.StackTrace);
                // The stack trace is written first. Rethrowing with throw e sends the exception
                // back to whoever raised the event, with its trace restarting at this line.
                throw e;
            }
        }

        /// <summary>
        /// Handles the payload of an operate-mail reply; a ResultId of 0 counts as success. A reply
        /// of any other MessageType is only traced.
        /// </summary>
        public void Event_SSCP_OperateMail(object argument, string sSessionIp)
        {
            SSCPOperateMail oSScpOperateMail = argument as SSCPOperateMail;

            if (oSScpOperateMail == null)
            {
                Trace.WriteLine("인자값없음! 이벤트 무시");
                return;
            }

            if (oSScpOperateMail.ResultId == 0)
            {
                // MessageType 2 is the move request sent from btnMove_Click. On success the
                // checked items leave the list and the dialog closes. On failure the dialog stays
                // open.
                if (oSScpOperateMail.MessageType == 2)
                {
                    m_oFrame.RemoveCheckMailItemList();
                    // Closing raises FormClosed, which removes the provider subscription, so no
                    // later replies reach this dialog.
                    Close();
                }

                Trace.WriteLine("SSCP OperateMail 성공! resultCode[" + oSScpOperateMail.ResultId + "]");
            }
            else
            {
                if (oSScpOperateMail.MessageType == 2)
                {
                    MessageBox.Show(this, "move message failed!", "Send Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                Trace.WriteLine("SSCP OperateMail 실패! resultCode[" + oSScpOperateMail.ResultId + "]");
            }
        }

        /// <summary>
        /// Requires a selection in both combos. The destination always gets index 0 at start-up,
        /// but the source is selected only if the frame's directory id was 1 or 3. With no source
        /// selected, SelectedItem is null and the GetId call throws.
        /// </summary>
        private void btnMove_Click(object sender, System.EventArgs e)
        {
            ListObject srcDirectory = (ListObject)cbSrcDirectory.SelectedItem;
            ListObject destDirectory = (ListObject)cbDestDirectory.SelectedItem;

            // The server reads these items by position: address id, checked mail id list, source
            // id, destination id.
            ArrayList msg = new ArrayList();
            msg.Add(m_oFrame.AddressID);
            msg.Add(m_oFrame.GetCheckMailIdList());
            msg.Add(srcDirectory.GetId());
            msg.Add(destDirectory.GetId());

            // The request is not answered inline. The result arrives later through
            // SSCPSessionEvent.
            m_oProvider.SscpReqOperateMail(2, msg, 0);

            // This runs right after sending, before the move result is known.
            m_oFrame.UpdateMailCount();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Cancel sends nothing. It only closes the dialog, and the FormClosed handler still
            // unsubscribes.
            Close();
        }

        /// <summary>
        /// This is the only place the handler added in the constructor is removed.
        /// </summary>
        private void MoveMailDirectoryFrm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            if (m_oProvider != null)
            {
                m_oProvider.OnSscpReceived -= new SscpReceivedHandler(SSCPSessionEvent);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Only designer components are released here. The provider event subscription is
            // removed in the FormClosed handler, not during disposal.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbDestDirectory = new weltedex.share.control.CComboBox();
            this.cbSrcDirectory = new weltedex.share.control.CComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnMove = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbDestDirectory);
            this.groupBox1.Controls.Add(this.cbSrcDirectory);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(331, 79);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Mail Directory";
            // 
            // cbDestDirectory
            // 
            this.cbDestDirectory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDestDirectory.FormattingEnabled = true;
            this.cbDestDirectory.Location = new System.Drawing.Point(168, 45);
            this.cbDestDirectory.Name = "cbDestDirectory";
            this.cbDestDirectory.Size = new System.Drawing.Size(137, 20);
            this.cbDestDirectory.TabIndex = 3;
            // 
            // cbSrcDirectory
            // 
            this.cbSrcDirectory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSrcDirectory.Enabled = false;
            this.cbSrcDirectory.FormattingEnabled = true;
            this.cbSrcDirectory.Location = new System.Drawing.Point(168, 22);
            this.cbSrcDirectory.Name = "cbSrcDirectory";
            this.cbSrcDirectory.Size = new System.Drawing.Size(137, 20);
            this.cbSrcDirectory.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(121, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "Destination Directory";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(99, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "Source Directory";
            // 
            // btnMove
            // 
            this.btnMove.Location = new System.Drawing.Point(102, 108);
            this.btnMove.Name = "btnMove";
            this.btnMove.Size = new System.Drawing.Size(75, 23);
            this.btnMove.TabIndex = 1;
            this.btnMove.Text = "Move";
            this.btnMove.UseVisualStyleBackColor = true;
            this.btnMove.Click += new System.EventHandler(this.btnMove_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(183, 108);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // MoveMailDirectoryFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(358, 146);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnMove);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.Name = "MoveMailDirectoryFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Move Mail";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MoveMailDirectoryFrm_FormClosed);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
