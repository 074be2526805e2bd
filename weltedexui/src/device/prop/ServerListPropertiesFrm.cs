/*
 * A dialog that adds a row to, or edits the selected row of, a server list view owned by the
 * caller; the constructor used decides which. The Ok handler checks that the IP and port boxes are
 * not empty and that no other row already has the same IP in column 1. It then writes the IP, port
 * and server id straight into the shared list and closes. If Common.isChangedControl reports no
 * change on the form, the dialog closes without touching the list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using weltedex.comm;
using static weltedex.debug.DebugView;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;

namespace weltedex.ui.device.prop
{
	public class ServerListPropertiesFrm : Form
	{
		#region < Private Members >

		public const int IT_ADD			= 1;
		public const int IT_MODIFY		= 2;

		private CListView m_lvServerList;
		private Label lbIpAddress;
		private Label lbPort;
		private Button btnOk;
		private Button btnCancel;
		private Label lbId;
		private CTextBox tbIpAddress;
		private CTextBox tbPort;
		private CTextBox tbServerId;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Chooses between appending a row and rewriting the selected row in btnOk_Click, and
		/// whether isHostRegistered skips the selected row. It stays IT_ADD unless the
		/// four-argument constructor runs.
		/// </summary>
		int m_nInputType = IT_ADD;

		#endregion

		#region < Init & Dispose >

		/// <summary>
		/// The form keeps the caller's list instance, so rows added or edited by the Ok handler
		/// show up in the caller's view without any result being read back.
		/// </summary>
		public ServerListPropertiesFrm(ref CListView oServerList)
		{
			m_lvServerList = oServerList;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Chaining to the other constructor runs InitializeComponent first, so the text boxes
		/// exist before they are prefilled. In modify mode the Ok handler edits SelectedItems[0],
		/// so the caller's list needs a selected row.
		/// </summary>
		public ServerListPropertiesFrm(String sIp, String sPort, String sId, ref CListView oServerList)
			: this(ref oServerList)
		{
			m_nInputType = IT_MODIFY;
			tbIpAddress.Text = sIp;
			tbPort.Text = sPort;
			tbServerId.Text = sId;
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
			base.Dispose(disposing);
		}

		#endregion

		#region < Component Designer generated code >
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbIpAddress = new System.Windows.Forms.Label();
			this.tbIpAddress = new CTextBox();
			this.tbPort = new CTextBox();
			this.lbPort = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tbServerId = new CTextBox();
			this.lbId = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lbIpAddress
			// 
			this.lbIpAddress.Location = new System.Drawing.Point(24, 24);
			this.lbIpAddress.Name = "lbIpAddress";
			this.lbIpAddress.Size = new System.Drawing.Size(80, 23);
			this.lbIpAddress.TabIndex = 0;
			this.lbIpAddress.Text = "IP Address";
			// 
			// tbIpAddress
			// 
			this.tbIpAddress.Location = new System.Drawing.Point(120, 16);
			this.tbIpAddress.Name = "tbIpAddress";
			this.tbIpAddress.Size = new System.Drawing.Size(192, 21);
			this.tbIpAddress.TabIndex = 1;
			this.tbIpAddress.Text = "";
			// 
			// tbPort
			// 
			this.tbPort.Location = new System.Drawing.Point(120, 40);
			this.tbPort.Name = "tbPort";
			this.tbPort.Size = new System.Drawing.Size(88, 21);
			this.tbPort.TabIndex = 2;
			this.tbPort.Text = "";
			// 
			// lbPort
			// 
			this.lbPort.Location = new System.Drawing.Point(24, 48);
			this.lbPort.Name = "lbPort";
			this.lbPort.Size = new System.Drawing.Size(80, 23);
			this.lbPort.TabIndex = 2;
			this.lbPort.Text = "Port";
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOk.Location = new System.Drawing.Point(88, 114);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(168, 114);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// tbServerId
			// 
			this.tbServerId.Location = new System.Drawing.Point(120, 64);
			this.tbServerId.Name = "tbServerId";
			this.tbServerId.Size = new System.Drawing.Size(192, 21);
			this.tbServerId.TabIndex = 3;
			this.tbServerId.Text = "";
			// 
			// lbId
			// 
			this.lbId.Location = new System.Drawing.Point(24, 72);
			this.lbId.Name = "lbId";
			this.lbId.Size = new System.Drawing.Size(88, 23);
			this.lbId.TabIndex = 6;
			this.lbId.Text = "Server Id";
			// 
			// ServerListPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(336, 151);
			this.Controls.Add(this.tbServerId);
			this.Controls.Add(this.tbPort);
			this.Controls.Add(this.tbIpAddress);
			this.Controls.Add(this.lbId);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.lbPort);
			this.Controls.Add(this.lbIpAddress);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "ServerListPropertiesFrm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Server Properties";
			this.ResumeLayout(false);
		}
		#endregion

		#region < Public Property >

		/// <summary>
		/// Overwrites whatever the port box holds, including a value prefilled by the modify
		/// constructor.
		/// </summary>
		public void SetDefaultPort(String sPort)
		{
			tbPort.Text = sPort;
		}

		#endregion

		#region < User defined Function >

		/// <summary>
		/// Checks run in order: empty IP, then empty port, then duplicate IP. The first failure
		/// shows a warning, focuses the box at fault and returns false. Only emptiness is tested;
		/// the text is not parsed as an address or a number.
		/// </summary>
		private Boolean IsValidate()
		{
			if (tbIpAddress.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter IP address", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				tbIpAddress.Focus();
				return false;
			}
			else if (tbPort.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter signaling port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				tbPort.Focus();
				return false;
			}
			else if (isHostRegistered(tbIpAddress.Text))
			{
				MessageBox.Show(this, "Already registered IP address.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				tbIpAddress.Focus();
				return false;
			}
			else
			{
				return true;
			}
		}

		private Boolean isHostRegistered(String sHost)
		{
			for (Int32 i = 0; i < m_lvServerList.Items.Count; i++)
			{
				MnmItem oItem  = (MnmItem)m_lvServerList.Items[i];
				if (m_nInputType == IT_MODIFY && m_lvServerList.SelectedItems.Count > 0 && oItem == m_lvServerList.SelectedItems[0])
				{
					continue;
				}

				if (oItem.SubItems[1].Text.CompareTo(sHost) == 0)
				{
					return true;
				}
			}

			return false;
		}

		#endregion

		#region < Button Event Handler >

		private void btnOk_Click(object sender, System.EventArgs e)
		{	
			try
			{
				if (IsValidate())
				{
					// check whether the value is changed or not.
					if (!Common.isChangedControl(this))
					{
						Close();
						return;
					}

					String[] sSub = new String[3];

					if (m_nInputType == IT_ADD)
					{
						// Column 0 is a running number one past the current count; with 3 rows the
						// new row gets "4".
						sSub[0] = ""+ (m_lvServerList.Items.Count + 1);
						sSub[1] = tbIpAddress.Text;
						sSub[2] = tbPort.Text;

						MnmItem oItem = new MnmItem(sSub);
						oItem.Id = tbServerId.Text;
						// Both branches set Tag to "1", so every row this dialog adds or edits
						// carries the same marker.
						oItem.Tag = "1";
						m_lvServerList.Items.Add(oItem);
					}
					else if (m_nInputType == IT_MODIFY)
					{
						// Wraps the three edits so the list view repaints once.
						m_lvServerList.BeginUpdate();

						MnmItem oItem = (MnmItem)m_lvServerList.SelectedItems[0];
						oItem.SubItems[1].Text = tbIpAddress.Text;
						oItem.SubItems[2].Text = tbPort.Text;
						oItem.Id = tbServerId.Text;
						oItem.Tag = "1";

						m_lvServerList.EndUpdate();
					}

					Close();
				}
			}
			catch (Exception oException)
			{
				// Any exception is logged and shown, and the dialog stays open.
				Debug.println(oException.ToString());
				MessageBox.Show(this, oException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}		
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		#endregion
	}
}
