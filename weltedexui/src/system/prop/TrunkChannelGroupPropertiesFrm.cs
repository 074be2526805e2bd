/*
 * Adds a channel group to one E1 trunk port through the device CLI, from a small dialog owned by
 * SystemTrunkPropertiesFrm. isValide checks the input against the owner's current group list.
 * btnOk_Click then sends the configuration commands synchronously and, only on success, queues the
 * port listing and the save without waiting, then closes. The owner must already know its port
 * number and provider when the dialog is built, since the title and every command read them.
 */
using System;
using System.Windows.Forms;
using weltedex.debug;
using weltedex.comm;
using weltedex.sscp.manager;

namespace weltedex.ui.system.prop
{
	/// <summary>
	/// Adds a channel group (group number and its timeslots) to the E1 trunk port of the owning
	/// SystemTrunkPropertiesFrm with the device CLI ("controller e1 &lt;port&gt;", "channel-group
	/// &lt;n&gt; timeslots &lt;list&gt;"), then asks for the port listing again so the owner's list is
	/// rebuilt, and saves the configuration ("write").
	/// </summary>
	public class TrunkChannelGroupPropertiesFrm : Form
	{
		/// <summary>
		/// Owner form; it supplies the port number, the list of existing groups and the CLI
		/// provider.
		/// </summary>
		private SystemTrunkPropertiesFrm m_oParent;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private weltedex.share.control.CTextBox tbGroup;
		private weltedex.share.control.CTextBox tbTimeslots;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public TrunkChannelGroupPropertiesFrm(SystemTrunkPropertiesFrm oParent)
		{
			m_oParent = oParent;
			InitializeComponent();
			// Runs after InitializeComponent, so the default "Add Channel Group" title is replaced
			// by one naming the port.
			this.Text = "Add Channel Group (" + m_oParent.getPortNum() + ")";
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
			this.label1 = new System.Windows.Forms.Label();
			this.tbGroup = new weltedex.share.control.CTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tbTimeslots = new weltedex.share.control.CTextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Channel Group";
			// 
			// tbGroup
			// 
			this.tbGroup.Location = new System.Drawing.Point(120, 16);
			this.tbGroup.MaxLength = 2;
			this.tbGroup.Name = "tbGroup";
			this.tbGroup.Size = new System.Drawing.Size(64, 21);
			this.tbGroup.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Timeslots";
			// 
			// tbTimeslots
			// 
			this.tbTimeslots.Location = new System.Drawing.Point(120, 44);
			this.tbTimeslots.Name = "tbTimeslots";
			this.tbTimeslots.Size = new System.Drawing.Size(160, 21);
			this.tbTimeslots.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(120, 68);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(160, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "(e.g. 1-15,17-31)";
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(124, 96);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 5;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(206, 96);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			// 
			// TrunkChannelGroupPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(296, 130);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbGroup);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tbTimeslots);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TrunkChannelGroupPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Channel Group";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The group is a number 0..30 not yet on the port; the timeslot list is required.
		/// </summary>
		private bool isValide()
		{
			// IsNumeric is tested first so int.Parse only sees numeric text; MaxLength 2 on
			// tbGroup keeps the value to two digits.
			if(!Common.IsNumeric(tbGroup.Text) || int.Parse(tbGroup.Text) > 30) {
				tbGroup.Focus();
				MessageBox.Show(this, "Only a numeric value (0-30) permitted in a channel group!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			ListView oGroups = m_oParent.getLvControl();
			for(int i = 0; i < oGroups.Items.Count; i++) {
				// Groups are compared as numbers, so "05" typed here matches an existing "5" in
				// the owner's first column.
				if(int.Parse(oGroups.Items[i].SubItems[0].Text) == int.Parse(tbGroup.Text)) {
					tbGroup.Focus();
					MessageBox.Show(this, "Already exist channel group " + tbGroup.Text + ".", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			}
			// Only emptiness is checked; a malformed timeslot list is left for the device to
			// reject with CLI_FAIL.
			if(tbTimeslots.Text.Trim().Length == 0) {
				tbTimeslots.Focus();
				MessageBox.Show(this, "Please enter to timeslots.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if(!isValide()) {
				return;
			}

			try {
				Cursor = Cursors.WaitCursor;
				// The three commands run in this order so the channel-group line applies to the
				// controller selected just before it; the group is re-parsed so "05" is sent as 5.
				string[] sCmds = {"con t", "controller e1 " + m_oParent.getPortNum(), "channel-group " + int.Parse(tbGroup.Text) + " timeslots " + tbTimeslots.Text.Trim()};
				SscpCliResult oResult = (SscpCliResult)m_oParent.Provider.sendCli(sCmds);
				// Must run before ResultCode and ReasonString are read.
				oResult.parseHtmlFormat();
				if(oResult.ResultCode == SscpCliResult.CLI_FAIL) {
					MessageBox.Show(this, oResult.ReasonString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Returning keeps the dialog open so the user can correct the input and press
					// OK again.
					return;
				}

				// The owner rebuilds its group list from this reply, as after a delete.
				m_oParent.Provider.beginSendCli("show web trunk " + m_oParent.getPortNum());
				// Both requests are queued without waiting for replies; the save is queued after
				// the listing.
				m_oParent.Provider.beginSendCli("write");
				Close();
			} catch(Exception oe) {
				DebugView.Debug.println(oe.ToString());
				MessageBox.Show(this, oe.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			} finally {
				// Runs on every exit, including the early return after CLI_FAIL and the exception
				// path.
				Cursor = Cursors.Default;
			}
		}
	}
}
