/*
 * Holds a terminal's registration settings in one group box: an auto-registration check box, an IP
 * version choice, an address, a signalling port and a network domain drop-down. Callers read and
 * write these through the properties. AutoRegistration and the check box's change event both call
 * SetEnableField, so the address and port boxes are disabled while auto-registration is checked.
 * The domain list starts with only "N/A". InitNetworkDomain adds the server's domains and keeps
 * the current choice across the reload when that name is still listed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.share;
using weltedex.comm;

namespace weltedex.ui.component
{
	/// <summary>
	/// Registration settings of a terminal: automatic registration, or a fixed signalling address
	/// and port; the IP version and the network domain (cmatNetDomainName) it belongs to.
	/// </summary>
	public class SetAutoRegistration : System.Windows.Forms.UserControl
	{
		private const string NETWORK_DOMAIN_NONE = "N/A";

		private System.Windows.Forms.GroupBox gbRegistration;
		public weltedex.share.control.CCheckBox ckAutoRegistration;
		private System.Windows.Forms.Label lbAddress;
		public weltedex.share.control.CTextBox m_tbAddress;
		private System.Windows.Forms.Label lbSigPort;
		public weltedex.share.control.CTextBox m_tbSigPort;
		private System.Windows.Forms.Label lbIpVersion;
		private weltedex.share.control.CComboBox cbIpVersion;
		private System.Windows.Forms.Label lbNetworkDomain;
		private weltedex.share.control.CComboBox cbNetworkDomain;
		/// <summary> 
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SetAutoRegistration()
		{
			// 이 호출은 Windows.Forms Form 디자이너에 필요합니다.
			InitializeComponent();

			// The IPv4 entry is added first and selected, so IPVersion returns the IPv4 protocol
			// value until it is set.
			this.cbIpVersion.Items.Add(new ListObject(Common.CMAT_NET_PROTOCOL_4, "IPv4"));
			this.cbIpVersion.Items.Add(new ListObject(Common.CMAT_NET_PROTOCOL_6, "IPv6"));
			this.cbIpVersion.SelectedIndex = 0;

			// Until InitNetworkDomain runs, "N/A" is the only choice.
			this.cbNetworkDomain.Items.Add(NETWORK_DOMAIN_NONE);
			this.cbNetworkDomain.SelectedIndex = 0;
		}

		/// <summary> 
		/// 사용 중인 모든 리소스를 정리합니다.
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

		#region 구성 요소 디자이너에서 생성한 코드
		/// <summary> 
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbRegistration = new System.Windows.Forms.GroupBox();
			this.ckAutoRegistration = new weltedex.share.control.CCheckBox();
			this.lbAddress = new System.Windows.Forms.Label();
			this.m_tbAddress = new weltedex.share.control.CTextBox();
			this.lbSigPort = new System.Windows.Forms.Label();
			this.m_tbSigPort = new weltedex.share.control.CTextBox();
			this.lbIpVersion = new System.Windows.Forms.Label();
			this.cbIpVersion = new weltedex.share.control.CComboBox();
			this.lbNetworkDomain = new System.Windows.Forms.Label();
			this.cbNetworkDomain = new weltedex.share.control.CComboBox();
			this.gbRegistration.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbRegistration
			// 
			this.gbRegistration.Controls.Add(this.ckAutoRegistration);
			this.gbRegistration.Controls.Add(this.lbIpVersion);
			this.gbRegistration.Controls.Add(this.cbIpVersion);
			this.gbRegistration.Controls.Add(this.lbAddress);
			this.gbRegistration.Controls.Add(this.m_tbAddress);
			this.gbRegistration.Controls.Add(this.lbSigPort);
			this.gbRegistration.Controls.Add(this.m_tbSigPort);
			this.gbRegistration.Controls.Add(this.lbNetworkDomain);
			this.gbRegistration.Controls.Add(this.cbNetworkDomain);
			this.gbRegistration.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbRegistration.Location = new System.Drawing.Point(0, 0);
			this.gbRegistration.Name = "gbRegistration";
			this.gbRegistration.Size = new System.Drawing.Size(256, 144);
			this.gbRegistration.TabIndex = 0;
			this.gbRegistration.TabStop = false;
			this.gbRegistration.Text = "Registration";
			// 
			// ckAutoRegistration
			// 
			this.ckAutoRegistration.Location = new System.Drawing.Point(16, 18);
			this.ckAutoRegistration.Name = "ckAutoRegistration";
			this.ckAutoRegistration.Size = new System.Drawing.Size(200, 20);
			this.ckAutoRegistration.TabIndex = 0;
			this.ckAutoRegistration.Text = "Auto Registration";
			this.ckAutoRegistration.CheckedChanged += new System.EventHandler(this.ckAutoRegistration_CheckedChanged);
			// 
			// lbIpVersion
			// 
			this.lbIpVersion.Location = new System.Drawing.Point(16, 44);
			this.lbIpVersion.Name = "lbIpVersion";
			this.lbIpVersion.Size = new System.Drawing.Size(100, 16);
			this.lbIpVersion.TabIndex = 1;
			this.lbIpVersion.Text = "IP Version";
			// 
			// cbIpVersion
			// 
			this.cbIpVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbIpVersion.Location = new System.Drawing.Point(120, 40);
			this.cbIpVersion.Name = "cbIpVersion";
			this.cbIpVersion.Size = new System.Drawing.Size(120, 20);
			this.cbIpVersion.TabIndex = 2;
			// 
			// lbAddress
			// 
			this.lbAddress.Location = new System.Drawing.Point(16, 68);
			this.lbAddress.Name = "lbAddress";
			this.lbAddress.Size = new System.Drawing.Size(100, 16);
			this.lbAddress.TabIndex = 3;
			this.lbAddress.Text = "IP Address";
			// 
			// m_tbAddress
			// 
			this.m_tbAddress.Location = new System.Drawing.Point(120, 64);
			this.m_tbAddress.Name = "m_tbAddress";
			this.m_tbAddress.Size = new System.Drawing.Size(120, 21);
			this.m_tbAddress.TabIndex = 4;
			// 
			// lbSigPort
			// 
			this.lbSigPort.Location = new System.Drawing.Point(16, 92);
			this.lbSigPort.Name = "lbSigPort";
			this.lbSigPort.Size = new System.Drawing.Size(100, 16);
			this.lbSigPort.TabIndex = 5;
			this.lbSigPort.Text = "Signaling Port";
			// 
			// m_tbSigPort
			// 
			this.m_tbSigPort.Location = new System.Drawing.Point(120, 88);
			this.m_tbSigPort.Name = "m_tbSigPort";
			this.m_tbSigPort.Size = new System.Drawing.Size(120, 21);
			this.m_tbSigPort.TabIndex = 6;
			// 
			// lbNetworkDomain
			// 
			this.lbNetworkDomain.Location = new System.Drawing.Point(16, 116);
			this.lbNetworkDomain.Name = "lbNetworkDomain";
			this.lbNetworkDomain.Size = new System.Drawing.Size(100, 16);
			this.lbNetworkDomain.TabIndex = 7;
			this.lbNetworkDomain.Text = "Network Domain";
			// 
			// cbNetworkDomain
			// 
			this.cbNetworkDomain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbNetworkDomain.Location = new System.Drawing.Point(120, 112);
			this.cbNetworkDomain.Name = "cbNetworkDomain";
			this.cbNetworkDomain.Size = new System.Drawing.Size(120, 20);
			this.cbNetworkDomain.TabIndex = 8;
			// 
			// SetAutoRegistration
			// 
			this.Controls.Add(this.gbRegistration);
			this.Name = "SetAutoRegistration";
			this.Size = new System.Drawing.Size(256, 144);
			this.gbRegistration.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Fills the network domain list with the domains of the call manager the console is
		/// connected to. "N/A" stays first and means none.
		/// </summary>
		public void InitNetworkDomain(MenuNode oServerNode)
		{
			// The current name is read before clearing so that it can be selected again after the
			// reload. If it is no longer listed, nothing is selected and NetworkDomain returns an
			// empty string, not "N/A".
			string sSelected = this.NetworkDomain;
			this.cbNetworkDomain.Items.Clear();
			this.cbNetworkDomain.Items.Add(NETWORK_DOMAIN_NONE);

			ArrayList oDomains = DeviceFactory.GetNetworkDomainList((DServer)oServerNode.DS, ((DServer)oServerNode.DS).Host);
			for(int i = 0; i < oDomains.Count; i++)
			{
				this.cbNetworkDomain.Items.Add(oDomains[i].ToString());
			}
			this.NetworkDomain = sSelected;
		}

		/// <summary>
		/// Checked: the terminal registers itself, and the address and port are not used.
		/// </summary>
		public bool AutoRegistration
		{
			get { return this.ckAutoRegistration.Checked; }
			set
			{
				// SetEnableField is called here as well, because setting Checked to the value it
				// already has raises no CheckedChanged event.
				this.ckAutoRegistration.Checked = value;
				this.SetEnableField();
			}
		}

		public string Host
		{
			get { return this.m_tbAddress.Text; }
			set { this.m_tbAddress.Text = value; }
		}

		public string SignalingPort
		{
			get { return this.m_tbSigPort.Text; }
			set { this.m_tbSigPort.Text = value; }
		}

		/// <summary>
		/// The selected domain name, or "N/A". Setting a name that is not in the list leaves the
		/// selection as it is.
		/// </summary>
		public string NetworkDomain
		{
			// An empty string means no selection, which is different from choosing the "N/A"
			// entry.
			get { return (this.cbNetworkDomain.SelectedItem == null) ? "" : this.cbNetworkDomain.SelectedItem.ToString(); }
			set
			{
				for(int i = 0; i < this.cbNetworkDomain.Items.Count; i++)
				{
					// The comparison is culture-sensitive and case-sensitive, and the first
					// matching entry wins.
					if(this.cbNetworkDomain.Items[i].ToString().CompareTo(value) == 0)
					{
						this.cbNetworkDomain.SelectedIndex = i;
						break;
					}
				}
			}
		}

		/// <summary>
		/// IP version of the signalling address (4 or 6; cmatNetProtocolT).
		/// </summary>
		public int IPVersion
		{
			// The constructor always selects an entry, so SelectedItem is set here unless the
			// items are replaced.
			get { return ((ListObject)this.cbIpVersion.SelectedItem).GetId(); }
			set
			{
				// A value with no matching entry leaves the current choice unchanged.
				for(int i = 0; i < this.cbIpVersion.Items.Count; i++)
				{
					if(((ListObject)this.cbIpVersion.Items[i]).GetId() == value)
					{
						this.cbIpVersion.SelectedIndex = i;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Another name for IPVersion; both read and write the same combo box.
		/// </summary>
		public int SignalingProtocolType
		{
			get { return this.IPVersion; }
			set { this.IPVersion = value; }
		}

		private void SetEnableField()
		{
			this.m_tbAddress.Enabled = !this.ckAutoRegistration.Checked;
			this.m_tbSigPort.Enabled = !this.ckAutoRegistration.Checked;
		}

		private void ckAutoRegistration_CheckedChanged(object sender, System.EventArgs e)
		{
			this.SetEnableField();
		}
	}
}
