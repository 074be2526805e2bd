using System;
using System.Collections;
using System.Windows.Forms;

using weltedex.share;
using weltedex.comm;
using weltedex.ldap;

namespace weltedex.ui.services.rtpproxy.prop
{
	public class RtpProxyNetworkDomainPropertiesFrm : System.Windows.Forms.Form
	{
		public const int IP_VER_IPv4   = 0;
		public const int IP_VER_IPv6   = 1;

		public const int CT_ADD        = 0;
		public const int CT_MODIFY     = 1;

        private System.Windows.Forms.Label lbNetworkDomain;
		private weltedex.share.control.CComboBox cbNetworkDomain;
		private System.Windows.Forms.Label lbIpAddress;
		private weltedex.share.control.CTextBox tbIpAddress;
		private weltedex.share.control.CNumericUpDown nuMinimum;
		private System.Windows.Forms.GroupBox gbPortRange;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private weltedex.share.control.CNumericUpDown nuMaximum;

		private RtpProxyServerPropertiesFrm	m_oFrame		= null;
		private int							m_nIpVersion	= IP_VER_IPv4;
		private int							m_nContentType	= CT_ADD;
		private MnmItem						m_oItem			= null;

		private System.ComponentModel.Container components = null;

		public RtpProxyNetworkDomainPropertiesFrm( RtpProxyServerPropertiesFrm oFrame, int nIpVersion )
		{
			m_oFrame     = oFrame;
			m_nIpVersion = nIpVersion;

			InitializeComponent();

			LoadNetworkDomainList();
		}

		public RtpProxyNetworkDomainPropertiesFrm( RtpProxyServerPropertiesFrm oFrame, int nIpVersion, MnmItem oRow ) : this( oFrame, nIpVersion )
		{
			m_nContentType = CT_MODIFY;
			m_oItem        = oRow;

			// Load Properties
			String strServerGroup = (String)m_oItem.SubItems[0].Text;
			cbNetworkDomain.SelectedIndex = cbNetworkDomain.FindStringExact( strServerGroup );

			tbIpAddress.Text      = m_oItem.SubItems[1].Text;

			String[] strTokens    = ((String) m_oItem.SubItems[2].Text ).Split('~');

			if( strTokens.Length > 1 )
			{
				nuMinimum.Value = int.Parse( strTokens[0].Trim() );
				nuMaximum.Value = int.Parse( strTokens[1].Trim() );
			}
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
			this.lbIpAddress = new System.Windows.Forms.Label();
			this.tbIpAddress = new weltedex.share.control.CTextBox();
			this.nuMinimum = new weltedex.share.control.CNumericUpDown();
			this.gbPortRange = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.nuMaximum = new weltedex.share.control.CNumericUpDown();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.nuMinimum)).BeginInit();
			this.gbPortRange.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nuMaximum)).BeginInit();
			this.SuspendLayout();
			// 
			// lbNetworkDomain
			// 
			this.lbNetworkDomain.Location = new System.Drawing.Point(24, 32);
			this.lbNetworkDomain.Name = "lbNetworkDomain";
			this.lbNetworkDomain.TabIndex = 0;
			this.lbNetworkDomain.Text = "Network Domain";
			// 
			// cbNetworkDomain
			// 
			this.cbNetworkDomain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbNetworkDomain.Location = new System.Drawing.Point(144, 24);
			this.cbNetworkDomain.Name = "cbNetworkDomain";
			this.cbNetworkDomain.Size = new System.Drawing.Size(152, 20);
			this.cbNetworkDomain.TabIndex = 1;
			// 
			// lbIpAddress
			// 
			this.lbIpAddress.Location = new System.Drawing.Point(24, 56);
			this.lbIpAddress.Name = "lbIpAddress";
			this.lbIpAddress.TabIndex = 2;
			this.lbIpAddress.Text = "IP Address";
			// 
			// tbIpAddress
			// 
			this.tbIpAddress.Location = new System.Drawing.Point(144, 48);
			this.tbIpAddress.Name = "tbIpAddress";
			this.tbIpAddress.Size = new System.Drawing.Size(152, 21);
			this.tbIpAddress.TabIndex = 3;
			this.tbIpAddress.Text = "";
			// 
			// nuMinimum
			// 
			this.nuMinimum.Location = new System.Drawing.Point(32, 40);
			this.nuMinimum.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
			this.nuMinimum.Minimum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
			this.nuMinimum.Name = "nuMinimum";
			this.nuMinimum.Size = new System.Drawing.Size(80, 21);
			this.nuMinimum.TabIndex = 5;
			this.nuMinimum.Value = new decimal(new int[] {
            20000,
            0,
            0,
            0});
			// 
			// gbPortRange
			// 
			this.gbPortRange.Controls.Add(this.label3);
			this.gbPortRange.Controls.Add(this.nuMaximum);
			this.gbPortRange.Controls.Add(this.nuMinimum);
			this.gbPortRange.Controls.Add(this.label5);
			this.gbPortRange.Controls.Add(this.label4);
			this.gbPortRange.Location = new System.Drawing.Point(24, 96);
			this.gbPortRange.Name = "gbPortRange";
			this.gbPortRange.Size = new System.Drawing.Size(272, 80);
			this.gbPortRange.TabIndex = 6;
			this.gbPortRange.TabStop = false;
			this.gbPortRange.Text = "Port Range";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(128, 45);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(14, 17);
			this.label3.TabIndex = 7;
			this.label3.Text = "~";
			// 
			// nuMaximum
			// 
			this.nuMaximum.Location = new System.Drawing.Point(160, 40);
			this.nuMaximum.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
			this.nuMaximum.Minimum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
			this.nuMaximum.Name = "nuMaximum";
			this.nuMaximum.Size = new System.Drawing.Size(80, 21);
			this.nuMaximum.TabIndex = 6;
			this.nuMaximum.Value = new decimal(new int[] {
            40000,
            0,
            0,
            0});
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(160, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(59, 17);
			this.label5.TabIndex = 9;
			this.label5.Text = "Maximum";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(32, 24);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 17);
			this.label4.TabIndex = 8;
			this.label4.Text = "Minimum";
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOk.Location = new System.Drawing.Point(80, 208);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 7;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(160, 208);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// RtpProxyNetworkDomainPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(320, 245);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.gbPortRange);
			this.Controls.Add(this.tbIpAddress);
			this.Controls.Add(this.lbIpAddress);
			this.Controls.Add(this.cbNetworkDomain);
			this.Controls.Add(this.lbNetworkDomain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "RtpProxyNetworkDomainPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "RTP Proxy Server - Network Domain";
			((System.ComponentModel.ISupportInitialize)(this.nuMinimum)).EndInit();
			this.gbPortRange.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nuMaximum)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void LoadNetworkDomainList()
		{
			try
			{
				DServer oServer = (DServer)m_oFrame.ServerNode.DS;
				ArrayList oDomains = DeviceFactory.GetNetworkDomainList( oServer, oServer.Host );
				for( int i = 0; i < oDomains.Count; i++ )
				{
					cbNetworkDomain.Items.Add( oDomains[i] );
				}
			}
			catch( Exception exception )
			{
				System.Diagnostics.Trace.WriteLineIf( Common.DEBUG_EXCEPTION, exception.ToString() );
				MessageBox.Show( this, exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop );
			}
		}

		private bool IsValidate()
		{
			if( tbIpAddress.Text.Length == 0 ) 
			{
				tbIpAddress.Focus();
			    MessageBox.Show( this, "Please enter to IP address!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				return false;
			}
			else if( cbNetworkDomain.SelectedIndex == -1 )
			{
				cbNetworkDomain.Focus();
			    MessageBox.Show( this, "Select network domain!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				return false;
			}

			return true;
		}

		#region Event Handler
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if( IsValidate() == false ) return;

			try
			{
				if( m_nContentType == CT_ADD )
				{					
					String[] strColumn        = new String[3];

					strColumn[0]              = cbNetworkDomain.Text;
					strColumn[1]              = tbIpAddress.Text;
					strColumn[2]              = nuMinimum.Value.ToString() + " ~ " + nuMaximum.Value.ToString();
                    
					MnmItem oNetworkDomainItem = new MnmItem( strColumn, 0, (CLdapEntry) null );

					if( m_nIpVersion == IP_VER_IPv4 )
					{
						m_oFrame.GetLvIPv4().Items.Add( oNetworkDomainItem );
					}
					else
					{
						m_oFrame.GetLvIPv6().Items.Add( oNetworkDomainItem );
					}
				}
				else
				{
					m_oItem.SubItems[0].Text = cbNetworkDomain.Text;
					m_oItem.SubItems[1].Text = tbIpAddress.Text;
					m_oItem.SubItems[2].Text = nuMinimum.Value.ToString() + " ~ " + nuMaximum.Value.ToString();
				}

				Close();
			}
			catch( Exception exception )
			{
				System.Diagnostics.Trace.WriteLineIf( Common.DEBUG_EXCEPTION, exception.ToString() );
				MessageBox.Show( this, exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop );
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		#endregion
	}
}
