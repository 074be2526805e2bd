using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.comm;
using weltedex.share;
using weltedex.sscp.manager;

namespace weltedex.ui.ums.service
{
	/// <summary>
	/// Shows the message boxes a batch of UMS mail-box operations could not create or delete: one
	/// row per failed address (UMS server, phone number), with the reason of the last reply. The
	/// caller's table of failures (session IP -> address ids) is only read.
	/// </summary>
	public class FailMessageBoxFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbResult;
		private System.Windows.Forms.ListView lvFail;
		private System.Windows.Forms.ColumnHeader chServer;
		private System.Windows.Forms.ColumnHeader chNumber;
		private System.Windows.Forms.ColumnHeader chReason;
		private System.Windows.Forms.Button btnOk;
		private System.ComponentModel.Container components = null;

		/// <param name="oMessageBoxHash">UMS session IP -> ArrayList of failed address ids (cmatTag)</param>
		/// <param name="oAddressHash">address cmatTag -> phone number</param>
		/// <param name="oOperateMailBox">the last reply; its result code gives the reason</param>
		/// <param name="nOperateCount">how many numbers the batch operated on</param>
		public FailMessageBoxFrm(MenuNode oServerNode, Hashtable oMessageBoxHash, Hashtable oAddressHash, SSCPOperateMailBox oOperateMailBox, int nOperateCount)
		{
			InitializeComponent();

			string sReason = Common.GetSSCPErrorString(oOperateMailBox.ResultId);
			if (sReason.Length == 0)
				sReason = oOperateMailBox.ResultName;
			int nFail = 0;
			foreach (DictionaryEntry oEntry in oMessageBoxHash)
			{
				ArrayList oIds = (ArrayList)oEntry.Value;
				for (int i = 0; i < oIds.Count; i++)
				{
					string sId = oIds[i].ToString();
					string sNumber = (oAddressHash != null && oAddressHash.ContainsKey(sId)) ? oAddressHash[sId].ToString() : sId;
					lvFail.Items.Add(new ListViewItem(new string[] { oEntry.Key.ToString(), sNumber, sReason }));
					nFail++;
				}
			}
			lbResult.Text = "Message box operation failed : " + nFail + " / " + nOperateCount;
		}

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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lbResult = new System.Windows.Forms.Label();
			this.lvFail = new System.Windows.Forms.ListView();
			this.chServer = new System.Windows.Forms.ColumnHeader();
			this.chNumber = new System.Windows.Forms.ColumnHeader();
			this.chReason = new System.Windows.Forms.ColumnHeader();
			this.btnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbResult
			// 
			this.lbResult.Location = new System.Drawing.Point(12, 12);
			this.lbResult.Name = "lbResult";
			this.lbResult.Size = new System.Drawing.Size(420, 16);
			// 
			// lvFail
			// 
			this.lvFail.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chServer,
			this.chNumber,
			this.chReason});
			this.lvFail.FullRowSelect = true;
			this.lvFail.GridLines = true;
			this.lvFail.Location = new System.Drawing.Point(12, 32);
			this.lvFail.Name = "lvFail";
			this.lvFail.Size = new System.Drawing.Size(420, 200);
			this.lvFail.TabIndex = 0;
			this.lvFail.View = System.Windows.Forms.View.Details;
			// 
			// chServer
			// 
			this.chServer.Text = "UMS Server";
			this.chServer.Width = 120;
			// 
			// chNumber
			// 
			this.chNumber.Text = "Phone Number";
			this.chNumber.Width = 110;
			// 
			// chReason
			// 
			this.chReason.Text = "Reason";
			this.chReason.Width = 180;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(184, 244);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "Ok";
			// 
			// FailMessageBoxFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnOk;
			this.ClientSize = new System.Drawing.Size(444, 279);
			this.Controls.Add(this.lbResult);
			this.Controls.Add(this.lvFail);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FailMessageBoxFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Message Box Operation Failed";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
