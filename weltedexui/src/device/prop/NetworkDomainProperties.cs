/*
 * Edits one network-domain row of an RTP proxy server for either IPv4 or IPv6. The base
 * constructor fills the domain combo from the server, and the editing constructor chains to it,
 * then parses the row's Id and preselects the stored values. On OK the input is checked and turned
 * into three display columns plus the encoded value. A new row is appended to the owner's IPv4 or
 * IPv6 list, or the row passed in is rewritten in place; a null m_oItem is what marks add mode.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using weltedex.share;
using weltedex.comm;
using weltedex.ldap;

namespace weltedex.ui.device.prop
{
	/// <summary>
	/// One network domain of an RTP proxy server (a value of rpatNetDomainConf): the domain, its
	/// RTP port range and DSCP, for IPv4 or IPv6. The row goes to (or is updated in) the owner's
	/// IPv4 or IPv6 list: columns name, "min ~ max", DSCP; Id = the stored value
	/// "name=..&amp;ip.ver=..&amp;min.port.range=..&amp;max.port.range=..&amp;dscp=..".
	/// </summary>
	public class NetworkDomainProperties : System.Windows.Forms.Form
	{
		/// <summary>
		/// Owner form; its IPv4 and IPv6 list controls receive rows created here.
		/// </summary>
		private ServerPropertiesFrm m_oFrame;
		private MenuNode m_oServerNode;
		/// <summary>
		/// Picks both the target list and the ip.ver value; only Common.IP_IPv6 selects the IPv6
		/// list, so any other number goes to the IPv4 list.
		/// </summary>
		private int m_nIpVersion;
		/// <summary>
		/// Null when adding; set by the editing constructor to the row that btnOk_Click rewrites in
		/// place.
		/// </summary>
		private MnmItem m_oItem = null;

		private System.Windows.Forms.Label lbNetworkDomain;
		private weltedex.share.control.CComboBox cbNetworkDomain;
		private System.Windows.Forms.GroupBox gbPortRange;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private weltedex.share.control.CNumericUpDown nuMinimum;
		private weltedex.share.control.CNumericUpDown nuMaximum;
		private System.Windows.Forms.Label lbDscp;
		private weltedex.share.control.CNumericUpDown nuDscp;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public NetworkDomainProperties(ServerPropertiesFrm oFrame, MenuNode oServerNode, int nIpVersion)
		{
			m_oFrame = oFrame;
			m_oServerNode = oServerNode;
			m_nIpVersion = nIpVersion;

			InitializeComponent();
			this.Text = "Network Domain (IPv" + nIpVersion + ")";

			// Loaded after InitializeComponent and before the editing constructor's body runs, so
			// that body can select among the loaded domains.
			LoadNetworkDomainList();
		}

		public NetworkDomainProperties(ServerPropertiesFrm oFrame, MenuNode oServerNode, int nIpVersion, ref MnmItem oItem) : this(oFrame, oServerNode, nIpVersion)
		{
			m_oItem = oItem;

			// The Id is parsed as name=value pairs and every key is optional; a missing key leaves
			// the designer default (10000, 20000, DSCP 0).
			CAttributeToken oToken = new CAttributeToken(m_oItem.Id);
			if(oToken.Name.ContainsKey("name"))
			{
				string sName = oToken.Name["name"].ToString();
				// A stored name the server no longer lists is appended, so the row can still be
				// shown and saved unchanged.
				if(this.cbNetworkDomain.FindStringExact(sName) < 0)
					this.cbNetworkDomain.Items.Add(sName);
				this.cbNetworkDomain.SelectedIndex = this.cbNetworkDomain.FindStringExact(sName);
			}
			if(oToken.Name.ContainsKey("min.port.range"))
				this.nuMinimum.Value = decimal.Parse(oToken.Name["min.port.range"].ToString());
			if(oToken.Name.ContainsKey("max.port.range"))
				this.nuMaximum.Value = decimal.Parse(oToken.Name["max.port.range"].ToString());
			if(oToken.Name.ContainsKey("dscp"))
				this.nuDscp.Value = decimal.Parse(oToken.Name["dscp"].ToString());
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null ) 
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
			this.lbNetworkDomain = new System.Windows.Forms.Label();
			this.cbNetworkDomain = new weltedex.share.control.CComboBox();
			this.gbPortRange = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.nuMinimum = new weltedex.share.control.CNumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.nuMaximum = new weltedex.share.control.CNumericUpDown();
			this.lbDscp = new System.Windows.Forms.Label();
			this.nuDscp = new weltedex.share.control.CNumericUpDown();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.nuMinimum)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nuMaximum)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nuDscp)).BeginInit();
			this.gbPortRange.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbNetworkDomain
			// 
			this.lbNetworkDomain.Location = new System.Drawing.Point(24, 24);
			this.lbNetworkDomain.Name = "lbNetworkDomain";
			this.lbNetworkDomain.Size = new System.Drawing.Size(104, 16);
			this.lbNetworkDomain.TabIndex = 0;
			this.lbNetworkDomain.Text = "Network Domain";
			// 
			// cbNetworkDomain
			// 
			this.cbNetworkDomain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbNetworkDomain.Location = new System.Drawing.Point(136, 20);
			this.cbNetworkDomain.Name = "cbNetworkDomain";
			this.cbNetworkDomain.Size = new System.Drawing.Size(152, 20);
			this.cbNetworkDomain.TabIndex = 1;
			// 
			// gbPortRange
			// 
			this.gbPortRange.Controls.Add(this.label4);
			this.gbPortRange.Controls.Add(this.nuMinimum);
			this.gbPortRange.Controls.Add(this.label3);
			this.gbPortRange.Controls.Add(this.label5);
			this.gbPortRange.Controls.Add(this.nuMaximum);
			this.gbPortRange.Location = new System.Drawing.Point(16, 52);
			this.gbPortRange.Name = "gbPortRange";
			this.gbPortRange.Size = new System.Drawing.Size(280, 72);
			this.gbPortRange.TabIndex = 2;
			this.gbPortRange.TabStop = false;
			this.gbPortRange.Text = "Port Range";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(24, 20);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 16);
			this.label4.TabIndex = 0;
			this.label4.Text = "Minimum";
			// 
			// nuMinimum
			// 
			this.nuMinimum.Location = new System.Drawing.Point(24, 40);
			this.nuMinimum.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
			this.nuMinimum.Minimum = new decimal(new int[] { 1024, 0, 0, 0 });
			this.nuMinimum.Name = "nuMinimum";
			this.nuMinimum.Size = new System.Drawing.Size(80, 21);
			this.nuMinimum.TabIndex = 1;
			this.nuMinimum.Value = new decimal(new int[] { 10000, 0, 0, 0 });
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(128, 44);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(16, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "~";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(160, 20);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 16);
			this.label5.TabIndex = 3;
			this.label5.Text = "Maximum";
			// 
			// nuMaximum
			// 
			this.nuMaximum.Location = new System.Drawing.Point(160, 40);
			this.nuMaximum.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
			this.nuMaximum.Minimum = new decimal(new int[] { 1024, 0, 0, 0 });
			this.nuMaximum.Name = "nuMaximum";
			this.nuMaximum.Size = new System.Drawing.Size(80, 21);
			this.nuMaximum.TabIndex = 4;
			this.nuMaximum.Value = new decimal(new int[] { 20000, 0, 0, 0 });
			// 
			// lbDscp
			// 
			this.lbDscp.Location = new System.Drawing.Point(24, 140);
			this.lbDscp.Name = "lbDscp";
			this.lbDscp.Size = new System.Drawing.Size(104, 16);
			this.lbDscp.TabIndex = 3;
			this.lbDscp.Text = "DSCP";
			// 
			// nuDscp
			// 
			this.nuDscp.Location = new System.Drawing.Point(136, 136);
			this.nuDscp.Maximum = new decimal(new int[] { 63, 0, 0, 0 });
			this.nuDscp.Name = "nuDscp";
			this.nuDscp.Size = new System.Drawing.Size(80, 21);
			this.nuDscp.TabIndex = 4;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(136, 172);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 5;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(218, 172);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			// 
			// NetworkDomainProperties
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(312, 208);
			this.Controls.Add(this.lbNetworkDomain);
			this.Controls.Add(this.cbNetworkDomain);
			this.Controls.Add(this.gbPortRange);
			this.Controls.Add(this.lbDscp);
			this.Controls.Add(this.nuDscp);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NetworkDomainProperties";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Network Domain";
			((System.ComponentModel.ISupportInitialize)(this.nuMinimum)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nuMaximum)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nuDscp)).EndInit();
			this.gbPortRange.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The network domains the call manager knows (DeviceFactory.GetNetworkDomainList).
		/// </summary>
		private void LoadNetworkDomainList()
		{
			try
			{
				// Any failure is shown and leaves the combo empty, after which IsValidate refuses
				// OK.
				ArrayList oDomains = DeviceFactory.GetNetworkDomainList((DServer)m_oServerNode.DS, ((DServer)m_oServerNode.DS).Host);
				for(int i = 0; i < oDomains.Count; i++)
					this.cbNetworkDomain.Items.Add(oDomains[i].ToString());
				// The first domain is preselected, so a new row needs no explicit pick.
				if(this.cbNetworkDomain.Items.Count > 0)
					this.cbNetworkDomain.SelectedIndex = 0;
			}
			catch(Exception exception)
			{
				System.Diagnostics.Trace.WriteLineIf(Common.DEBUG_EXCEPTION, exception.ToString());
				MessageBox.Show(this, exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		private bool IsValidate()
		{
			if(this.cbNetworkDomain.SelectedIndex == -1)
			{
				this.cbNetworkDomain.Focus();
				MessageBox.Show(this, "Select network domain!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			// Equal values pass as a one-port range; 20000 ~ 10000 is rejected.
			if(this.nuMinimum.Value > this.nuMaximum.Value)
			{
				this.nuMinimum.Focus();
				MessageBox.Show(this, "Invalid port range!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			return true;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if(IsValidate() == false) return;

			// Example: domain dmz, 10000, 20000, DSCP 0 and m_nIpVersion 4 give columns "dmz",
			// "10000 ~ 20000", "0" and value
			// "name=dmz&ip.ver=4&min.port.range=10000&max.port.range=20000&dscp=0".
			string[] sColumn = new string[3];
			sColumn[0] = this.cbNetworkDomain.Text;
			sColumn[1] = this.nuMinimum.Value.ToString() + " ~ " + this.nuMaximum.Value.ToString();
			sColumn[2] = this.nuDscp.Value.ToString();
			string sValue = "name=" + sColumn[0] + "&ip.ver=" + m_nIpVersion + "&min.port.range=" + this.nuMinimum.Value
				+ "&max.port.range=" + this.nuMaximum.Value + "&dscp=" + this.nuDscp.Value;

			if(m_oItem == null)
			{
				// New rows are appended with no check for an existing row of the same domain.
				MnmItem oItem = new MnmItem(sColumn);
				oItem.Id = sValue;
				if(m_nIpVersion == Common.IP_IPv6)
					m_oFrame.getRtpProxyIpv6Ctrl().Items.Add(oItem);
				else
					m_oFrame.getRtpProxyIpv4Ctrl().Items.Add(oItem);
			}
			else
			{
				// Subitem indices 0 to 2 follow the column order built above.
				for(int i = 0; i < sColumn.Length; i++)
					m_oItem.SubItems[i].Text = sColumn[i];
				m_oItem.Id = sValue;
			}

			// Setting OK lets the caller of ShowDialog tell a save from a cancel.
			this.DialogResult = DialogResult.OK;
			Close();
		}
	}
}
