/*
 * Edits one call manager interface entry in LDAP. The constructor builds the entry DN from the
 * terminal id and copies its attributes into the controls. Ok validates the SIP port, writes only
 * the fields reported as changed, updates the last-modified marker of the terminal path and
 * closes. An error while saving keeps the dialog open and hands the message to the main window's
 * timeout handling.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using static weltedex.debug.DebugView;

namespace weltedex.ui.services.cm.devices.prop
{
	/// <summary>
	/// Shows one call manager interface, the cmocTerminal "cmatTag=&lt;term.id&gt;" under
	/// Common.PATH_CM_TERMINAL that a CM network domain row names: address, domain and state read
	/// only; SIP port, keep-alive use and enable are written back.
	/// </summary>
	public class CmInterfacePropertiesFrm : System.Windows.Forms.Form
	{
		private MenuNode m_oServerNode;
		private string m_sTerminalDn;
		private System.Windows.Forms.Label lbIp;
		private System.Windows.Forms.Label lbDomain;
		private System.Windows.Forms.Label lbState;
		private System.Windows.Forms.Label lbSipPort;
		private System.Windows.Forms.TextBox tbIp;
		private System.Windows.Forms.TextBox tbDomain;
		private System.Windows.Forms.TextBox tbState;
		private CTextBox tbSipPort;
		private CCheckBox ckUseKeepAlive;
		private CCheckBox ckEnable;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public CmInterfacePropertiesFrm(MenuNode oServerNode, string sTerminalId)
		{
			m_oServerNode = oServerNode;
			// Example: terminal id 7 gives "cmatTag=7," followed by Common.PATH_CM_TERMINAL.
			m_sTerminalDn = "cmatTag=" + sTerminalId + "," + Common.PATH_CM_TERMINAL;
			InitializeComponent();
			try
			{
				// Each attribute is optional; a missing one leaves its control empty or unchecked.
				Hashtable oTerminal = ((DServer)m_oServerNode.DS).Ldap.getProperty(m_sTerminalDn);
				if (oTerminal.ContainsKey("cmatIp")) tbIp.Text = ((CAttribute)oTerminal["cmatIp"]).Value;
				if (oTerminal.ContainsKey("cmatNetDomainName")) tbDomain.Text = ((CAttribute)oTerminal["cmatNetDomainName"]).Value;
				// The stored state is a number turned into display text; a non-numeric value
				// throws here, so fields read earlier stay filled and later ones stay empty.
				if (oTerminal.ContainsKey("cmatTerminalState")) tbState.Text = Common.GetTerminalStateString(int.Parse(((CAttribute)oTerminal["cmatTerminalState"]).Value));
				if (oTerminal.ContainsKey("cmatSipPort")) tbSipPort.Text = ((CAttribute)oTerminal["cmatSipPort"]).Value;
				// The value is upper-cased before the comparison with Common.TRUE; any other value
				// leaves the box unchecked.
				if (oTerminal.ContainsKey("cmatUseKeepAlive")) ckUseKeepAlive.Checked = ((CAttribute)oTerminal["cmatUseKeepAlive"]).Value.ToUpper() == Common.TRUE;
				if (oTerminal.ContainsKey("cmatIsEnable")) ckEnable.Checked = ((CAttribute)oTerminal["cmatIsEnable"]).Value.ToUpper() == Common.TRUE;
			}
			catch (Exception ex)
			{
				// A read failure is logged and shown, but the dialog still opens with whatever was
				// loaded.
				Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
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
			this.lbIp = new System.Windows.Forms.Label();
			this.lbDomain = new System.Windows.Forms.Label();
			this.lbState = new System.Windows.Forms.Label();
			this.lbSipPort = new System.Windows.Forms.Label();
			this.tbIp = new System.Windows.Forms.TextBox();
			this.tbDomain = new System.Windows.Forms.TextBox();
			this.tbState = new System.Windows.Forms.TextBox();
			this.tbSipPort = new weltedex.share.control.CTextBox();
			this.ckUseKeepAlive = new weltedex.share.control.CCheckBox();
			this.ckEnable = new weltedex.share.control.CCheckBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbIp
			// 
			this.lbIp.Location = new System.Drawing.Point(16, 20);
			this.lbIp.Size = new System.Drawing.Size(112, 16);
			this.lbIp.Text = "IP Address";
			// 
			// tbIp
			// 
			this.tbIp.Location = new System.Drawing.Point(136, 16);
			this.tbIp.ReadOnly = true;
			this.tbIp.Size = new System.Drawing.Size(200, 21);
			this.tbIp.TabStop = false;
			// 
			// lbDomain
			// 
			this.lbDomain.Location = new System.Drawing.Point(16, 48);
			this.lbDomain.Size = new System.Drawing.Size(112, 16);
			this.lbDomain.Text = "Network Domain";
			// 
			// tbDomain
			// 
			this.tbDomain.Location = new System.Drawing.Point(136, 44);
			this.tbDomain.ReadOnly = true;
			this.tbDomain.Size = new System.Drawing.Size(200, 21);
			this.tbDomain.TabStop = false;
			// 
			// lbState
			// 
			this.lbState.Location = new System.Drawing.Point(16, 76);
			this.lbState.Size = new System.Drawing.Size(112, 16);
			this.lbState.Text = "State";
			// 
			// tbState
			// 
			this.tbState.Location = new System.Drawing.Point(136, 72);
			this.tbState.ReadOnly = true;
			this.tbState.Size = new System.Drawing.Size(200, 21);
			this.tbState.TabStop = false;
			// 
			// lbSipPort
			// 
			this.lbSipPort.Location = new System.Drawing.Point(16, 104);
			this.lbSipPort.Size = new System.Drawing.Size(112, 16);
			this.lbSipPort.Text = "SIP Port";
			// 
			// tbSipPort
			// 
			this.tbSipPort.Location = new System.Drawing.Point(136, 100);
			this.tbSipPort.Size = new System.Drawing.Size(200, 21);
			this.tbSipPort.TabIndex = 0;
			// 
			// ckUseKeepAlive
			// 
			this.ckUseKeepAlive.Location = new System.Drawing.Point(136, 128);
			this.ckUseKeepAlive.Size = new System.Drawing.Size(200, 20);
			this.ckUseKeepAlive.TabIndex = 1;
			this.ckUseKeepAlive.Text = "Use Keep-Alive";
			// 
			// ckEnable
			// 
			this.ckEnable.Location = new System.Drawing.Point(136, 152);
			this.ckEnable.Size = new System.Drawing.Size(200, 20);
			this.ckEnable.TabIndex = 2;
			this.ckEnable.Text = "Enable";
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(96, 188);
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(184, 188);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			// 
			// CmInterfacePropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(352, 223);
			this.Controls.Add(this.lbIp);
			this.Controls.Add(this.tbIp);
			this.Controls.Add(this.lbDomain);
			this.Controls.Add(this.tbDomain);
			this.Controls.Add(this.lbState);
			this.Controls.Add(this.tbState);
			this.Controls.Add(this.lbSipPort);
			this.Controls.Add(this.tbSipPort);
			this.Controls.Add(this.ckUseKeepAlive);
			this.Controls.Add(this.ckEnable);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CmInterfacePropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Call Manager Interface Properties";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			int nPort;
			// An empty port is allowed and means delete the attribute; otherwise the text must
			// parse as an int, e.g. "5060" passes and "abc" stops here with focus on the box.
			if (tbSipPort.Text.Length > 0 && !int.TryParse(tbSipPort.Text, out nPort))
			{
				MessageBox.Show(this, "Invalid SIP port.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbSipPort.Focus();
				return;
			}
			try
			{
				Hashtable oHash = new Hashtable();
				// Only controls whose isChanged() is true go into the modification, so unchanged
				// attributes are not rewritten.
				if (tbSipPort.isChanged())
				{
					if (tbSipPort.Text.Length > 0)
						oHash.Add("cmatSipPort", new CAttribute("cmatSipPort", tbSipPort.Text, false));
					else
						oHash.Add("cmatSipPort", new CAttribute("cmatSipPort", LdapModificationType.amtDelete));
				}
				if (ckUseKeepAlive.isChanged())
					oHash.Add("cmatUseKeepAlive", new CAttribute("cmatUseKeepAlive", ckUseKeepAlive.Checked ? Common.TRUE : Common.FALSE, false));
				if (ckEnable.isChanged())
					oHash.Add("cmatIsEnable", new CAttribute("cmatIsEnable", ckEnable.Checked ? Common.TRUE : Common.FALSE, false));
				// With nothing changed no LDAP call is made and the dialog just closes.
				if (oHash.Count > 0)
				{
					((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sTerminalDn, oHash);
					// Runs only after a successful write, so the marker changes only when the
					// entry did.
					Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_CM_TERMINAL);
				}
				// btnOk has no DialogResult, so the dialog is closed explicitly here and only on
				// success.
				Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}
	}
}
