/*
 * Shows and manages the mails of one UMS mail box. Request and reply are decoupled. LoadMailList
 * sends an OperateMail request and returns. The list is filled later, when the provider raises
 * OnSscpReceived: SSCPSessionEvent filters the reply and hands it to FillMailList on the UI
 * thread. The constructor subscribes before selecting the first directory, because that selection
 * already sends the first request. Public members expose the directory, address and checked ids to
 * the move dialog, which is given this form, and drop moved mails from the list.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;

using weltedex.share;
using weltedex.sscp.manager;
using weltedex.sscp.provider;

namespace weltedex.ui.ums.service
{
	/// <summary>
	/// The mails of one UMS mail box (address index AddressID) in one directory (1 Inbox, 3
	/// Savebox), asked from the UMS server with OperateMail type 1. Checked mails can be moved to
	/// the other directory (MoveMailDirectoryFrm, OperateMail type 2).
	/// </summary>
	public class MailListFrm : System.Windows.Forms.Form
	{
		private MenuNode m_oServerNode;
		/// <summary>
		/// Passed on to the move dialog; its OnSscpReceived event carries the replies this form
		/// reads.
		/// </summary>
		private SscpUmsProvider m_oProvider;
		private string m_sAddressId;

		private System.Windows.Forms.Label lbDirectory;
		private weltedex.share.control.CComboBox cbDirectory;
		private System.Windows.Forms.ListView lvMail;
		private System.Windows.Forms.ColumnHeader chFrom;
		private System.Windows.Forms.ColumnHeader chTime;
		private System.Windows.Forms.ColumnHeader chDuration;
		private System.Windows.Forms.ColumnHeader chSize;
		private System.Windows.Forms.ColumnHeader chRead;
		private System.Windows.Forms.Label lbCount;
		private System.Windows.Forms.Button btnMove;
		private System.Windows.Forms.Button btnClose;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Signature used to marshal a reply to FillMailList through BeginInvoke.
		/// </summary>
		private delegate void MailListHandeler(SSCPOperateMail oSScpOperateMail);

		public MailListFrm(MenuNode oServerNode, SscpUmsProvider oProvider, string sAddressId, string sAddressString)
		{
			InitializeComponent();

			m_oServerNode = oServerNode;
			m_oProvider = oProvider;
			m_sAddressId = sAddressId;
			this.Text = "Mail List - " + sAddressString;

			// Removed again in MailListFrm_FormClosed.
			m_oProvider.OnSscpReceived += new SscpReceivedHandler(SSCPSessionEvent);

			this.cbDirectory.Items.Add(new ListObject(1, "Inbox"));
			this.cbDirectory.Items.Add(new ListObject(3, "Savebox"));
			// Going from no selection to index 0 raises SelectedIndexChanged, which calls
			// LoadMailList. The provider, address id and subscription are set above so that this
			// first request goes out and its reply is handled.
			this.cbDirectory.SelectedIndex = 0;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			this.lbDirectory = new System.Windows.Forms.Label();
			this.cbDirectory = new weltedex.share.control.CComboBox();
			this.lvMail = new System.Windows.Forms.ListView();
			this.chFrom = new System.Windows.Forms.ColumnHeader();
			this.chTime = new System.Windows.Forms.ColumnHeader();
			this.chDuration = new System.Windows.Forms.ColumnHeader();
			this.chSize = new System.Windows.Forms.ColumnHeader();
			this.chRead = new System.Windows.Forms.ColumnHeader();
			this.lbCount = new System.Windows.Forms.Label();
			this.btnMove = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbDirectory
			// 
			this.lbDirectory.Location = new System.Drawing.Point(8, 12);
			this.lbDirectory.Name = "lbDirectory";
			this.lbDirectory.Size = new System.Drawing.Size(64, 16);
			this.lbDirectory.TabIndex = 0;
			this.lbDirectory.Text = "Directory";
			// 
			// cbDirectory
			// 
			this.cbDirectory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDirectory.Location = new System.Drawing.Point(80, 8);
			this.cbDirectory.Name = "cbDirectory";
			this.cbDirectory.Size = new System.Drawing.Size(120, 20);
			this.cbDirectory.TabIndex = 1;
			this.cbDirectory.SelectedIndexChanged += new System.EventHandler(this.cbDirectory_SelectedIndexChanged);
			// 
			// lvMail
			// 
			this.lvMail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvMail.CheckBoxes = true;
			this.lvMail.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chFrom,
			this.chTime,
			this.chDuration,
			this.chSize,
			this.chRead});
			this.lvMail.FullRowSelect = true;
			this.lvMail.GridLines = true;
			this.lvMail.Location = new System.Drawing.Point(8, 36);
			this.lvMail.Name = "lvMail";
			this.lvMail.Size = new System.Drawing.Size(480, 256);
			this.lvMail.TabIndex = 2;
			this.lvMail.View = System.Windows.Forms.View.Details;
			// 
			// chFrom
			// 
			this.chFrom.Text = "From";
			this.chFrom.Width = 120;
			// 
			// chTime
			// 
			this.chTime.Text = "Time";
			this.chTime.Width = 140;
			// 
			// chDuration
			// 
			this.chDuration.Text = "Duration(s)";
			this.chDuration.Width = 76;
			// 
			// chSize
			// 
			this.chSize.Text = "Size";
			this.chSize.Width = 76;
			// 
			// chRead
			// 
			this.chRead.Text = "Read";
			this.chRead.Width = 48;
			// 
			// lbCount
			// 
			this.lbCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lbCount.Location = new System.Drawing.Point(8, 304);
			this.lbCount.Name = "lbCount";
			this.lbCount.Size = new System.Drawing.Size(200, 16);
			this.lbCount.TabIndex = 3;
			// 
			// btnMove
			// 
			this.btnMove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnMove.Location = new System.Drawing.Point(332, 300);
			this.btnMove.Name = "btnMove";
			this.btnMove.TabIndex = 4;
			this.btnMove.Text = "Move";
			this.btnMove.Click += new System.EventHandler(this.btnMove_Click);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(414, 300);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 5;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// MailListFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(496, 330);
			this.Controls.Add(this.lbDirectory);
			this.Controls.Add(this.cbDirectory);
			this.Controls.Add(this.lvMail);
			this.Controls.Add(this.lbCount);
			this.Controls.Add(this.btnMove);
			this.Controls.Add(this.btnClose);
			this.Name = "MailListFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Mail List";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MailListFrm_FormClosed);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Directory shown: 1 Inbox, 3 Savebox.
		/// </summary>
		public int SelectedMailDirectory
		{
			get { return ((ListObject)this.cbDirectory.SelectedItem).GetId(); }
		}

		/// <summary>
		/// Address index of the mail box.
		/// </summary>
		public string AddressID
		{
			get { return m_sAddressId; }
		}

		/// <summary>
		/// Ids of the checked mails, joined by ','.
		/// </summary>
		public string GetCheckMailIdList()
		{
			StringBuilder sb = new StringBuilder();
			// Ids come from the MailClass in each item's Tag, set in FillMailList. Three checked
			// mails with ids 4, 7 and 9 give "4,7,9"; with none checked the result is "".
			for(int i = 0; i < this.lvMail.CheckedItems.Count; i++)
			{
				if(sb.Length > 0) sb.Append(",");
				sb.Append(((MailClass)this.lvMail.CheckedItems[i].Tag).MailId);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Drops the checked mails from the list once the server has moved them.
		/// </summary>
		public void RemoveCheckMailItemList()
		{
			// Always removes the first checked item, because the checked collection shrinks with
			// each removal.
			while(this.lvMail.CheckedItems.Count > 0)
				this.lvMail.Items.Remove(this.lvMail.CheckedItems[0]);
			UpdateMailCount();
		}

		public void UpdateMailCount()
		{
			this.lbCount.Text = "Total Mails : " + this.lvMail.Items.Count;
		}

		/// <summary>
		/// Asks the server for the mails of the selected directory; the reply fills the list.
		/// </summary>
		private void LoadMailList()
		{
			try
			{
				ArrayList msg = new ArrayList();
				msg.Add(m_sAddressId);
				msg.Add(SelectedMailDirectory);
				// Nothing is shown here. FillMailList shows the result when the reply arrives;
				// only a failure to send is reported at once.
				m_oProvider.SscpReqOperateMail(1, msg, 0);
			}
			catch(Exception ex)
			{
				weltedex.debug.DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void SSCPSessionEvent(int cmd, int cmdType, uint target, object requestMsg, object arg, string sSessionIp)
		{
			// Only the OperateMail replies (1502) to this window's requests (target 0) are read.
			if(target != 0 || cmd != (int)Cmds.SSCP_OperateMail)
				return;

			SSCPOperateMail oResult = arg as SSCPOperateMail;
			if(oResult == null || oResult.MessageType != 1)
				return;

			// Replies may arrive on a thread other than the UI thread; BeginInvoke queues
			// FillMailList there without blocking the caller.
			if(this.InvokeRequired)
				this.BeginInvoke(new MailListHandeler(FillMailList), new object[] { oResult });
			else
				FillMailList(oResult);
		}

		private void FillMailList(SSCPOperateMail oResult)
		{
			// Cleared first, so after a failed reply the list stays empty and the count label
			// shows the server's reason text.
			this.lvMail.Items.Clear();
			if(oResult.ResultId != 0)
			{
				Trace.WriteLine("SSCP OperateMail 실패! resultCode[" + oResult.ResultId + "]");
				this.lbCount.Text = oResult.ResultName;
				return;
			}

			for(int i = 0; i < oResult.MailList.Count; i++)
			{
				MailClass oMail = (MailClass)oResult.MailList[i];
				string[] sItem = new string[5];
				sItem[0] = oMail.UserId;
				// StartTime is the server's system time in seconds.
				sItem[1] = new DateTime(1970, 1, 1).AddSeconds(oMail.StartTime).ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
				sItem[2] = oMail.Duration.ToString();
				sItem[3] = oMail.Size.ToString();
				sItem[4] = (oMail.Read != 0) ? "Yes" : "No";

				ListViewItem oItem = new ListViewItem(sItem);
				// GetCheckMailIdList reads the mail id from this Tag.
				oItem.Tag = oMail;
				this.lvMail.Items.Add(oItem);
			}
			UpdateMailCount();
		}

		private void cbDirectory_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Each directory change sends a new request; the old rows stay until the reply
			// arrives.
			LoadMailList();
		}

		private void btnMove_Click(object sender, System.EventArgs e)
		{
			if(this.lvMail.CheckedItems.Count == 0)
			{
				MessageBox.Show(this, "Check the mails to move.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			MoveMailDirectoryFrm oFrm = new MoveMailDirectoryFrm(this, m_oServerNode, m_oProvider);
			// The list is not reloaded here after the dialog closes.
			oFrm.ShowDialog(this);
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void MailListFrm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// A new delegate for the same method and instance compares equal, so this removes the
			// one added in the constructor and the provider stops calling into the closed form.
			m_oProvider.OnSscpReceived -= new SscpReceivedHandler(SSCPSessionEvent);
		}
	}
}
