/*
 * Dialog that installs a new smart directory or edits an existing one, stored as an apocDirectory
 * LDAP entry under Common.PATH_GLOBAL. The first constructor prepares add mode: it lists the
 * source directories that match the server's IP version and fills the model list. The second
 * constructor switches to modify mode and loads the entry's attributes, including the "&"-joined
 * key=value string in apatProps. On Install/Ok the fields are validated. Then either an
 * InstallProcess runs on a background thread and reports through OnProgressEvent, or
 * AddDirectroyEntry writes the changed attributes straight to LDAP and updates the owner's table.
 * The process reaches back through the public progress controls, GetInstallButton and
 * GetSmartDirectoryList.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.IO;
using XPTable.Editors;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share.control;
using weltedex.share;
using static weltedex.debug.DebugView;

namespace weltedex.ui.directory.prop
{
	/// <summary>
	/// Dialog for installing a new smart directory or editing its properties.
	/// </summary>
	public class SmartDirectoryClusterPropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Owner list window: gives the directory list, the table control and the monitoring
		/// restart.
		/// </summary>
		private SmartDirectoryClusterFrm	m_oFrame					= null;
		/// <summary>
		/// Its DS is cast to DServer for every LDAP call, host and IP version.
		/// </summary>
		private MenuNode					m_oServerNode				= null;
		/// <summary>
		/// Starts as add. The path constructor sets modify, and a successful add in
		/// AddDirectroyEntry also switches to modify.
		/// </summary>
		private ContentType					m_oContentType				= ContentType.ctAdd;
		/// <summary>
		/// DN of the entry being edited; set again after a new entry is created.
		/// </summary>
		private string						m_sCurrentPath				= "";
		/// <summary>
		/// Created per run; kept so Dispose can detach the progress receiver.
		/// </summary>
		private InstallProcess				oInstallProcess				= null;
		/// <summary>
		/// This field and the three below hold the loaded values. Modify mode compares the LDAP id,
		/// password and port with them, and the name check compares the name.
		/// </summary>
		private string						m_sOldUserId				= "";
		private string						m_sOldUserPassword			= "";
		private string						m_sOldLdapPort				= "";
		private string						m_sOldName					= "";

		private System.Threading.Thread		oThread						= null;
		/// <summary>
		/// Kept so the same delegate can be removed from the process in Dispose.
		/// </summary>
		private DefeatProgressEvent			m_oProgressEvent			= null;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btnInstall;
		private System.Windows.Forms.Button btnCancel;
		public  SmoothProgressBar.SmoothProgressBar pbProgress;
		private weltedex.share.control.CTextBox tbHost;
		private weltedex.share.control.CTextBox tbLdapPort;
		private weltedex.share.control.CTextBox tbControlPort;
		private weltedex.share.control.CTextBox tbFtpPort;
		private weltedex.share.control.CTextBox tbDescription;
		private weltedex.share.control.CComboBox cbSmartDirectory;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label6;
		private weltedex.share.control.CTextBox tbLdapId;
		private System.Windows.Forms.Label label7;
		private weltedex.share.control.CTextBox tbLdapPassword;
		private System.Windows.Forms.Label label8;
		private weltedex.share.control.CTextBox tbFtpPassword;
		private System.Windows.Forms.Label label9;
		private weltedex.share.control.CTextBox tbFtpId;
		private weltedex.share.control.CComboBox cbModel;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private weltedex.share.control.CTextBox tbName;
		private System.Windows.Forms.Panel pnlInstall;
		public  System.Windows.Forms.Label lbPrgressCaption;
		private weltedex.share.control.CCheckBox ckPassiveMode;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Fills the source list and model combo from the server's LDAP. Title and buttons stay in
		/// add-mode form.
		/// </summary>
		public SmartDirectoryClusterPropertiesFrm( SmartDirectoryClusterFrm oFrame, MenuNode oServerNode )
		{
			try
			{
				m_oServerNode	= oServerNode;
				m_oFrame		= oFrame;
				InitializeComponent();
				LoadSmartDirectoryList();

				// Fills cbModel; modify mode later selects an item whose key equals the entry's
				// apatModel DN.
				DeviceFactory.loadDeviceModelCombo( ((DServer)m_oServerNode.DS).Ldap, ref cbModel, 1 );

				this.Text = "Install a New Smart Directory";
			}
			catch( Exception err )
			{
				throw err;
			}
		}

		/// <summary>
		/// Runs the add constructor first, then switches to modify. It hides the install panel,
		/// shrinks the window to 380 and disables the host, which is the key used to find entries.
		/// </summary>
		public SmartDirectoryClusterPropertiesFrm( SmartDirectoryClusterFrm oFrame, MenuNode oServerNode, string sPath ) : this( oFrame, oServerNode )
		{
			m_sCurrentPath				= sPath;
			m_oContentType				= ContentType.ctModify;
			this.Text					= "Smart Directory Properties";
			btnInstall.Text				= "Ok";
			pnlInstall.Visible			= false;
			this.Height					= 380;
			this.tbHost.Enabled			= false;

			try
			{
				// Any attribute missing from the entry leaves the designer default in its control.
				Hashtable htProperty	= ((DServer)m_oServerNode.DS).Ldap.getProperty( m_sCurrentPath );
	
				if( htProperty.ContainsKey( "cn" ) )
				{
					tbName.Text			= ((CAttribute)htProperty[ "cn" ]).Value;
					m_sOldName			= tbName.Text;
				}
				
				if( htProperty.ContainsKey( "apatModel" ) )
				{
					string sModelDn		= ((CAttribute)htProperty[ "apatModel" ]).Value;

					// When no item key matches the stored DN, the model selection is left as it
					// is.
					for(int i = 0; i < cbModel.Items.Count; i++ )
					{
						ListObject oItem = (ListObject)cbModel.Items[ i ];
						if( oItem.GetKey().CompareTo( sModelDn ) == 0 )
						{
							cbModel.SelectedIndex = i;
							break;
						}
					}
				}
				
				if( htProperty.ContainsKey( "apatDirPort" ) )
				{
					tbLdapPort.Text	= ((CAttribute)htProperty[ "apatDirPort" ]).Value;
					m_sOldLdapPort	= tbLdapPort.Text;
				}

				if( htProperty.ContainsKey( "apatProps" ) )
				{
					string sDirProps = ((CAttribute)htProperty[ "apatProps" ]).Value;
					CAttributeTokenizer oTkDir = new CAttributeTokenizer(sDirProps, "&");

					tbControlPort.Text	= oTkDir.GetKeyByValue( "ctrl.port", "=" );
					tbLdapId.Text		= oTkDir.GetKeyByValue( "dir.id", "=" );
					tbLdapPassword.Text	= oTkDir.GetKeyByValue( "dir.pwd", "=" );

					tbFtpId.Text		= oTkDir.GetKeyByValue( "ftp.id", "=" );
					tbFtpPassword.Text	= oTkDir.GetKeyByValue( "ftp.pwd", "=" );
					tbFtpPort.Text		= oTkDir.GetKeyByValue( "ftp.port", "=" );

					string sPassive		= oTkDir.GetKeyByValue("ftp.passive", "=");
					// A missing key keeps the default (checked). Only exactly "FALSE" unchecks;
					// any other value checks.
					if( sPassive.CompareTo("" ) != 0 )
					{
						if( sPassive.CompareTo("FALSE" ) == 0 )
						{
							ckPassiveMode.Checked = false;
						}
						else
						{
							ckPassiveMode.Checked = true;
						}
					}

					tbHost.Text			= oTkDir.GetKeyByValue( "user.input.ip", "=" );
					// Captured after loading, so modify mode can tell whether the LDAP login
					// changed.
					m_sOldUserId		= tbLdapId.Text;
					m_sOldUserPassword	= tbLdapPassword.Text;
				}

				if( htProperty.ContainsKey( "description" ) )
				{
					tbDescription.Text	= ((CAttribute)htProperty[ "description" ]).Value;
				}
			}
			catch( Exception err )
			{
				throw err;
			}
		}
		
		/// <summary>
		/// Stops a still-running worker and unhooks the progress delegate before the form's
		/// resources go.
		/// </summary>
		protected override void Dispose( bool disposing )
        {
			if( oThread != null )
			{
				oThread.Abort();
				oThread = null;
			}

			if( m_oProgressEvent != null )
			{
				oInstallProcess.RemoveProgressReceiver( m_oProgressEvent );
				oInstallProcess			= null;
				m_oProgressEvent		= null;
			}

			if( disposing)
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
			this.tbHost					= new weltedex.share.control.CTextBox();
			this.label1					= new System.Windows.Forms.Label();
			this.label2					= new System.Windows.Forms.Label();
			this.tbLdapPort				= new weltedex.share.control.CTextBox();
			this.label3					= new System.Windows.Forms.Label();
			this.tbControlPort			= new weltedex.share.control.CTextBox();
			this.label4					= new System.Windows.Forms.Label();
			this.tbFtpPort				= new weltedex.share.control.CTextBox();
			this.label5					= new System.Windows.Forms.Label();
			this.tbDescription			= new weltedex.share.control.CTextBox();
			this.cbSmartDirectory		= new weltedex.share.control.CComboBox();
			this.groupBox1				= new System.Windows.Forms.GroupBox();
			this.btnInstall				= new System.Windows.Forms.Button();
			this.pbProgress				= new SmoothProgressBar.SmoothProgressBar();
			this.btnCancel				= new System.Windows.Forms.Button();
			this.groupBox2				= new System.Windows.Forms.GroupBox();
			this.label7					= new System.Windows.Forms.Label();
			this.tbLdapPassword			= new weltedex.share.control.CTextBox();
			this.label6					= new System.Windows.Forms.Label();
			this.tbLdapId				= new weltedex.share.control.CTextBox();
			this.groupBox3				= new System.Windows.Forms.GroupBox();
			this.ckPassiveMode = new weltedex.share.control.CCheckBox();
			this.label8					= new System.Windows.Forms.Label();
			this.tbFtpPassword			= new weltedex.share.control.CTextBox();
			this.label9					= new System.Windows.Forms.Label();
			this.tbFtpId				= new weltedex.share.control.CTextBox();
			this.cbModel				= new weltedex.share.control.CComboBox();
			this.label10				= new System.Windows.Forms.Label();
			this.label11				= new System.Windows.Forms.Label();
			this.tbName					= new weltedex.share.control.CTextBox();
			this.pnlInstall				= new System.Windows.Forms.Panel();
			this.lbPrgressCaption		= new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.pnlInstall.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbHost
			// 
			this.tbHost.Location = new System.Drawing.Point(120, 88);
			this.tbHost.Name = "tbHost";
			this.tbHost.Size = new System.Drawing.Size(144, 21);
			this.tbHost.TabIndex = 3;
			this.tbHost.Text = "127.0.0.1";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 93);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(67, 12);
			this.label1.TabIndex = 1;
			this.label1.Text = "IP Address";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(16, 76);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(27, 12);
			this.label2.TabIndex = 3;
			this.label2.Text = "Port";
			// 
			// tbLdapPort
			// 
			this.tbLdapPort.Location = new System.Drawing.Point(96, 72);
			this.tbLdapPort.Name = "tbLdapPort";
			this.tbLdapPort.Size = new System.Drawing.Size(56, 21);
			this.tbLdapPort.TabIndex = 2;
			this.tbLdapPort.Text = "389";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(24, 117);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(71, 12);
			this.label3.TabIndex = 5;
			this.label3.Text = "Control Port";
			// 
			// tbControlPort
			// 
			this.tbControlPort.Location = new System.Drawing.Point(120, 112);
			this.tbControlPort.Name = "tbControlPort";
			this.tbControlPort.Size = new System.Drawing.Size(56, 21);
			this.tbControlPort.TabIndex = 4;
			this.tbControlPort.Text = "80";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(16, 77);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(27, 12);
			this.label4.TabIndex = 7;
			this.label4.Text = "Port";
			// 
			// tbFtpPort
			// 
			this.tbFtpPort.Location = new System.Drawing.Point(96, 72);
			this.tbFtpPort.Name = "tbFtpPort";
			this.tbFtpPort.Size = new System.Drawing.Size(56, 21);
			this.tbFtpPort.TabIndex = 6;
			this.tbFtpPort.Text = "21";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(24, 45);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(68, 12);
			this.label5.TabIndex = 9;
			this.label5.Text = "Description";
			// 
			// tbDescription
			// 
			this.tbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.tbDescription.Location = new System.Drawing.Point(120, 40);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(336, 21);
			this.tbDescription.TabIndex = 1;
			// 
			// cbSmartDirectory
			// 
			this.cbSmartDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.cbSmartDirectory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSmartDirectory.Location = new System.Drawing.Point(32, 27);
			this.cbSmartDirectory.Name = "cbSmartDirectory";
			this.cbSmartDirectory.Size = new System.Drawing.Size(368, 20);
			this.cbSmartDirectory.TabIndex = 12;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.cbSmartDirectory);
			this.groupBox1.Location = new System.Drawing.Point(0, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(432, 64);
			this.groupBox1.TabIndex = 20;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Source Smart Directory Server";
			// 
			// btnInstall
			// 
			this.btnInstall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnInstall.Location = new System.Drawing.Point(304, 424);
			this.btnInstall.Name = "btnInstall";
			this.btnInstall.Size = new System.Drawing.Size(75, 23);
			this.btnInstall.TabIndex = 30;
			this.btnInstall.Text = "Install";
			this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
			// 
			// pbProgress
			// 
			this.pbProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.pbProgress.Location = new System.Drawing.Point(0, 104);
			this.pbProgress.Maximum = 100;
			this.pbProgress.Minimum = 0;
			this.pbProgress.Name = "pbProgress";
			this.pbProgress.ProgressBarColor = System.Drawing.Color.Gray;
			this.pbProgress.Size = new System.Drawing.Size(432, 16);
			this.pbProgress.TabIndex = 15;
			this.pbProgress.Value = 0;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(384, 424);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 31;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.tbLdapPassword);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.tbLdapId);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.tbLdapPort);
			this.groupBox2.Location = new System.Drawing.Point(24, 152);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(208, 128);
			this.groupBox2.TabIndex = 18;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Smart Directory";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(16, 52);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(62, 12);
			this.label7.TabIndex = 7;
			this.label7.Text = "Password";
			// 
			// tbLdapPassword
			// 
			this.tbLdapPassword.Location = new System.Drawing.Point(96, 48);
			this.tbLdapPassword.Name = "tbLdapPassword";
			this.tbLdapPassword.PasswordChar = '*';
			this.tbLdapPassword.Size = new System.Drawing.Size(96, 21);
			this.tbLdapPassword.TabIndex = 6;
			this.tbLdapPassword.Text = "secret";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(16, 28);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(51, 12);
			this.label6.TabIndex = 5;
			this.label6.Text = "Login ID";
			// 
			// tbLdapId
			// 
			this.tbLdapId.Location = new System.Drawing.Point(96, 24);
			this.tbLdapId.Name = "tbLdapId";
			this.tbLdapId.Size = new System.Drawing.Size(96, 21);
			this.tbLdapId.TabIndex = 4;
			this.tbLdapId.Text = "Manager";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.ckPassiveMode);
			this.groupBox3.Controls.Add(this.label8);
			this.groupBox3.Controls.Add(this.tbFtpPassword);
			this.groupBox3.Controls.Add(this.label9);
			this.groupBox3.Controls.Add(this.tbFtpId);
			this.groupBox3.Controls.Add(this.tbFtpPort);
			this.groupBox3.Controls.Add(this.label4);
			this.groupBox3.Location = new System.Drawing.Point(248, 152);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(208, 128);
			this.groupBox3.TabIndex = 19;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "FTP";
			// 
			// ckPassiveMode
			// 
			this.ckPassiveMode.Checked = true;
			this.ckPassiveMode.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckPassiveMode.Location = new System.Drawing.Point(16, 96);
			this.ckPassiveMode.Name = "ckPassiveMode";
			this.ckPassiveMode.Size = new System.Drawing.Size(104, 24);
			this.ckPassiveMode.TabIndex = 12;
			this.ckPassiveMode.Text = "Passive Mode";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(16, 53);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(62, 12);
			this.label8.TabIndex = 11;
			this.label8.Text = "Password";
			// 
			// tbFtpPassword
			// 
			this.tbFtpPassword.Location = new System.Drawing.Point(96, 48);
			this.tbFtpPassword.Name = "tbFtpPassword";
			this.tbFtpPassword.PasswordChar = '*';
			this.tbFtpPassword.Size = new System.Drawing.Size(96, 21);
			this.tbFtpPassword.TabIndex = 10;
			this.tbFtpPassword.Text = "router";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(16, 29);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(51, 12);
			this.label9.TabIndex = 9;
			this.label9.Text = "Login ID";
			// 
			// tbFtpId
			// 
			this.tbFtpId.Location = new System.Drawing.Point(96, 24);
			this.tbFtpId.Name = "tbFtpId";
			this.tbFtpId.Size = new System.Drawing.Size(96, 21);
			this.tbFtpId.TabIndex = 8;
			this.tbFtpId.Text = "root";
			// 
			// cbModel
			// 
			this.cbModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbModel.Location = new System.Drawing.Point(120, 64);
			this.cbModel.Name = "cbModel";
			this.cbModel.Size = new System.Drawing.Size(144, 20);
			this.cbModel.TabIndex = 2;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(24, 69);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(40, 12);
			this.label10.TabIndex = 21;
			this.label10.Text = "Model";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(24, 21);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(93, 12);
			this.label11.TabIndex = 33;
			this.label11.Text = "Directory Name";
			// 
			// tbName
			// 
			this.tbName.Location = new System.Drawing.Point(120, 16);
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(336, 21);
			this.tbName.TabIndex = 0;
			// 
			// pnlInstall
			// 
			this.pnlInstall.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlInstall.Controls.Add(this.pbProgress);
			this.pnlInstall.Controls.Add(this.groupBox1);
			this.pnlInstall.Controls.Add(this.lbPrgressCaption);
			this.pnlInstall.Location = new System.Drawing.Point(24, 288);
			this.pnlInstall.Name = "pnlInstall";
			this.pnlInstall.Size = new System.Drawing.Size(432, 120);
			this.pnlInstall.TabIndex = 34;
			// 
			// lbPrgressCaption
			// 
			this.lbPrgressCaption.AutoSize = true;
			this.lbPrgressCaption.Location = new System.Drawing.Point(0, 88);
			this.lbPrgressCaption.Name = "lbPrgressCaption";
			this.lbPrgressCaption.Size = new System.Drawing.Size(49, 12);
			this.lbPrgressCaption.TabIndex = 21;
			this.lbPrgressCaption.Text = "Ready..";
			// 
			// SmartDirectoryClusterPropertiesFrm
			// 
			this.AcceptButton = this.btnInstall;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(480, 461);
			this.Controls.Add(this.pnlInstall);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.tbName);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.tbControlPort);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbHost);
			this.Controls.Add(this.cbModel);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnInstall);
			this.Name = "SmartDirectoryClusterPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "9";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.pnlInstall.ResumeLayout(false);
			this.pnlInstall.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void LoadSmartDirectoryList()
		{
			try
			{
				this.cbSmartDirectory.Items.Clear();

				ArrayList arr = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory( "(objectClass=apocDirectory)", Common.PATH_GLOBAL );
				for(int i = 0; i < arr.Count; i++ )
				{
					CLdapEntry entry = (CLdapEntry)arr[ i ];
					
					string sProfile				= ((CAttribute)entry.Attributes[ "apatProps" ]).Value;
					CAttributeTokenizer oDirTk	= new CAttributeTokenizer( sProfile, "&" );
					string sIpAddr				= oDirTk.GetKeyByValue( "user.input.ip", "=" );

					if( Common.IsValidIPAddress( sIpAddr ) == ((DServer)m_oServerNode.DS).IpVersion )
					{
						string sName		= ((CAttribute)entry.Attributes[ "cn" ]).Value;
						ListObject item		= new ListObject( i, sName, entry );
						
						this.cbSmartDirectory.Items.Add( item );
					}
				}

				if( this.cbSmartDirectory.Items.Count > 0 )
				{
					// Preselects the first match so an install always has a source when any
					// exists.
					this.cbSmartDirectory.SelectedIndex = 0;
				}
			}
			catch( Exception err )
			{
				throw err;
			}
		}
		
		private bool IsValideField()
		{
			if( this.tbName.Text.Length == 0)
			{
				this.tbName.Focus();
				MessageBox.Show( this, "Please enter to smart directory name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if( this.tbHost.Text.CompareTo("127.0.0.1") == 0 ||  
				( this.tbHost.Text.Length == 0 ) )
			{
				tbHost.Focus();
				MessageBox.Show( this, "Please enter to smart directory host.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if( this.tbControlPort.Text.Length == 0 || !Common.IsNumeric( this.tbControlPort.Text ) )
			{
				tbControlPort.Focus();
				MessageBox.Show( this, "Invalid control port!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if( this.tbFtpId.Text.Length == 0 )
			{
				tbFtpId.Focus();
				MessageBox.Show( this, "Please enter to FTP login id.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if( this.tbFtpPassword.Text.Length == 0 )
			{
				tbFtpPassword.Focus();
				MessageBox.Show( this, "Please enter to FTP login password.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if( this.tbFtpPort.Text.Length == 0 || !Common.IsNumeric( this.tbFtpPort.Text  ) )
			{
				tbFtpPort.Focus();
				MessageBox.Show( this, "Invalid FTP port number!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if( this.tbLdapId.Text.Length == 0 )
			{
				tbLdapId.Focus();
				MessageBox.Show( this, "Please enter to Smart directory root id.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if( this.tbLdapPassword.Text.Length == 0 )
			{
				tbLdapPassword.Focus();
				MessageBox.Show( this, "Please enter to Smart directory root password.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if( this.tbLdapPort.Text.Length == 0 || !Common.IsNumeric( this.tbLdapPort.Text  ) )
			{
				tbLdapPort.Focus();
				MessageBox.Show( this, "Invalid Smart directory port number!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if( m_sOldName.CompareTo( this.tbName.Text ) != 0 && Common.IsDuplicateName( ((DServer)m_oServerNode.DS).Ldap, Common.PATH_GLOBAL, "cn", tbName.Text) )
			{
				MessageBox.Show( this, "Already exist same name '" + tbName.Text + "'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbName.Focus();
				return false;
			}
			else if( Common.IsSpecificChar( this.tbName.Text ) )
			{
				MessageBox.Show( this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a smart directory name!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbName.Focus();
				return false;
			}

			return true;
		}

		/// <summary>
		/// The wait cursor is set before validation. Unchanged controls just close the dialog.
		/// Otherwise the button is disabled until a failure re-enables it.
		/// </summary>
		private void btnInstall_Click(object sender, System.EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			if( IsValideField() )
			{
				if( !Common.isChangedControl( this ) )
				{
					Close();
					return;
				}

				this.btnInstall.Enabled = false;

				try
				{
					btnCancel.Text			= "Cancel";
					lbPrgressCaption.Text	= "Ready..";

					if( this.m_oContentType == ContentType.ctAdd )
					{
						// Starts at 1 and stays 1 when no model is selected or the model's text
						// contains "IPNEXT". Any other model gives 0.
						int nIpNext = 1;

						ListObject item = (ListObject)this.cbModel.SelectedItem;
						if( item != null )
						{
							if( item.ToString().IndexOf( "IPNEXT" ) < 0 )
							{
								nIpNext = 0;
							}
						}

						// Built with 0 here and 5 in the modify branch; the thread is a background
						// thread, so it does not keep the application alive.
						oInstallProcess				= new InstallProcess( this, m_oServerNode, 0 );
						oThread						= new System.Threading.Thread( new System.Threading.ThreadStart( oInstallProcess.Execute ) );
						oThread.Name				= "Smart Directory Install Process";
						oThread.IsBackground		= true;

						// Ports must parse as integers; IsValideField has already checked them
						// with IsNumeric.
						oInstallProcess.SetDestinationServerInfo( tbHost.Text,
																  int.Parse( tbLdapPort.Text ),
																  "cn=" + tbLdapId.Text + "," + Common.DN_BASE,
																  tbLdapPassword.Text, 
																  int.Parse( this.tbControlPort.Text ),
																  int.Parse( tbFtpPort.Text ),
																  tbFtpId.Text,
																  tbFtpPassword.Text,
																  ckPassiveMode.Checked,
																  nIpNext );
						oInstallProcess.setModelName( cbModel.Text );

						// Without a selected source, SetSourceServerInfo is never called. When a
						// source lacks some props, the defaults above fill in only those values.
						ListObject oDirItem = (ListObject)cbSmartDirectory.SelectedItem;
						if( oDirItem != null )
						{
							string sIpAddr			= "";
							int nLdapPort			= 389;
							string sLdapId			= "Manager";
							string sLdapPassword	= "secret";
							string sFtpId			= "root";
							string sFtpPassword		= "router";
							int nControlPort		= 80;

							if( oDirItem.Entry.Attributes.ContainsKey( "apatDirPort" ) )
							{
								nLdapPort = int.Parse( ( ( CAttribute )oDirItem.Entry.Attributes[ "apatDirPort" ] ).Value );
							}

							if( oDirItem.Entry.Attributes.ContainsKey( "apatProps" ) )
							{
								string sDirProps = ( ( CAttribute )oDirItem.Entry.Attributes[ "apatProps" ] ).Value;
								CAttributeToken oDirProps = new CAttributeToken(sDirProps);

								if( oDirProps.Name.ContainsKey( "dir.id" ) )
								{
									sLdapId = oDirProps.Name[ "dir.id" ].ToString();
								}

								if( oDirProps.Name.ContainsKey( "dir.pwd" ) )
								{
									sLdapPassword = oDirProps.Name[ "dir.pwd" ].ToString();
								}

								if( oDirProps.Name.ContainsKey( "user.input.ip" ) )
								{
									sIpAddr = oDirProps.Name[ "user.input.ip" ].ToString();
								}

								if( oDirProps.Name.ContainsKey( "ctrl.port" ) )
								{
									nControlPort = int.Parse( oDirProps.Name[ "ctrl.port" ].ToString() );
								}

								if( oDirProps.Name.ContainsKey( "ftp.id" ) )
								{
									sFtpId = oDirProps.Name[ "ftp.id" ].ToString();
								}

								if( oDirProps.Name.ContainsKey( "ftp.pwd" ) )
								{
									sFtpPassword = oDirProps.Name[ "ftp.pwd" ].ToString();
								}
							}

							oInstallProcess.SetSourceServerInfo( sIpAddr,
																 nLdapPort,
																 nControlPort,
																 sFtpId,
																 sFtpPassword,
																 "cn=" + sLdapId + ",dc=minetor,dc=com",
																 sLdapPassword);
						}

						// Registered before Start so the first events from the worker reach the
						// dialog.
						m_oProgressEvent = new DefeatProgressEvent( OnProgressEvent );
						oInstallProcess.AddProgressReceiver( m_oProgressEvent );
						oInstallProcess.SetSmartDirectoryList( m_oFrame.GetSmartDirectoryList() );
						oThread.Start();
					}
					else if( this.m_oContentType == ContentType.ctModify )
					{
						// Only a change of LDAP id, password or port needs the process, which also
						// gets the old values. Any other edit is written directly.
						if( this.tbLdapId.Text.CompareTo( m_sOldUserId ) != 0 ||
							this.tbLdapPassword.Text.CompareTo( m_sOldUserPassword ) != 0 ||
							this.tbLdapPort.Text.CompareTo( this.m_sOldLdapPort ) != 0 )
						{
							oInstallProcess				= new InstallProcess( this, m_oServerNode, 5 );
							oThread						= new System.Threading.Thread( new System.Threading.ThreadStart( oInstallProcess.Execute ) );
							oThread.Name				= "Smart Directory Modify Process";
							oThread.IsBackground		= true;

							oInstallProcess.SetDestinationServerInfo( tbHost.Text,
																	  int.Parse( this.tbLdapPort.Text ),
																	  "cn=" + tbLdapId.Text + "," + Common.DN_BASE,
																	  tbLdapPassword.Text, 
																	  int.Parse( this.tbControlPort.Text ),
																	  int.Parse( tbFtpPort.Text ),
																	  tbFtpId.Text,
																	  tbFtpPassword.Text,
																	  ckPassiveMode.Checked,
																	  0 );
							
							m_oProgressEvent = new DefeatProgressEvent( OnProgressEvent );
							oInstallProcess.AddProgressReceiver( m_oProgressEvent );
							oInstallProcess.SetSmartDirectoryList( m_oFrame.GetSmartDirectoryList() );
							oInstallProcess.SetOldDestinationServerInfo( m_sOldLdapPort, m_sOldUserId, this.m_sOldUserPassword );
							oThread.Start();
						}
						else
						{
							AddDirectroyEntry();
						}
					}

				}
				catch( Exception err )
				{
					// Shows the failure as a full bar with the message, and re-enables the button
					// for another try.
					this.pbProgress.Value	= 100;
					lbPrgressCaption.Text	= err.Message;
					this.btnInstall.Enabled = true;
					Debug.println( err.ToString() );
					MessageBox.Show( this, err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Returns the DN of the first apocDirectory entry whose user.input.ip equals the host
		/// exactly as typed, or "" when none does.
		/// </summary>
		private string getDirectoryEntryDn( string sIpAddr )
		{
			ArrayList arr = ((DServer)m_oServerNode.DS).Ldap.searchDirectory( "(objectClass=apocDirectory)", Common.PATH_GLOBAL );
			for(int i = 0; i < arr.Count; i++ )
			{
				CLdapEntry entry = (CLdapEntry)arr[ i ];

				string sProps			= ((CAttribute)entry.Attributes[ "apatProps" ]).Value;
				CAttributeToken token	= new CAttributeToken( sProps );
				if(token.Name.ContainsKey("user.input.ip")) 
				{
					string sValue = token.Name[ "user.input.ip" ].ToString();
					if( sValue.CompareTo( sIpAddr ) == 0 )
					{
						return entry.getDn();
					}
				}
			}

			return "";
		}

		/// <summary>
		/// Common.isUpdateAttribute decides, per control and mode, which attributes go into
		/// htValue. The LDAP link is then probed and rebuilt if needed. Add mode creates an entry,
		/// or updates one already bound to the same host. Modify mode updates m_sCurrentPath and
		/// refreshes the selected table row.
		/// </summary>
		public void AddDirectroyEntry()
		{
			try
			{
				Debug.println( "Add Directory Entry()..." );

				Hashtable htValue = new Hashtable();
				if( Common.isUpdateAttribute( m_oContentType, this.tbName ) )
				{
					htValue.Add( "cn",  new CAttribute( "cn", this.tbName.Text, true ) );
				}

				if( Common.isUpdateAttribute( m_oContentType, this.cbModel ) )
				{
					ListObject item = (ListObject)cbModel.SelectedItem;
					if( item != null )
					{
						htValue.Add( "apatModel",  new CAttribute( "apatModel", item.Entry.getDn(), true ) );
					}
				}

				if( Common.isUpdateAttribute( m_oContentType, this.tbLdapPort ) )
				{
					htValue.Add( "apatDirPort",  new CAttribute( "apatDirPort", this.tbLdapPort.Text, true ) );
				}
				
				if( Common.isUpdateAttribute( m_oContentType, this.tbDescription ) )
				{
					// An empty description is left out when adding, but removed from the entry
					// when modifying.
					if( tbDescription.Text.Length > 0 )
					{
						htValue.Add( "description",  new CAttribute( "description", this.tbDescription.Text, false ) );
					}
					else if( this.m_oContentType == ContentType.ctModify )
					{
						htValue.Add( "description",  new CAttribute( "description", LdapModificationType.amtDelete ) );
					}
				}

				// These values all live in the single apatProps attribute, so a change to any one
				// of them rewrites the whole string.
				IDataModel[] arrPorps = new IDataModel[]{ tbControlPort,
															tbLdapId,
															tbLdapPassword,
															tbFtpId,
															tbFtpPassword,
															this.tbFtpPort,
															this.ckPassiveMode,
															this.tbHost};

				if( Common.isUpdateAttribute( m_oContentType, arrPorps ) )
				{
					StringBuilder sb = new StringBuilder();
					sb.Append( "ctrl.port=" ).Append( this.tbControlPort.Text ).Append("&" );
					sb.Append( "dir.id=" ).Append( this.tbLdapId.Text ).Append("&" );
					sb.Append( "dir.pwd=" ).Append( this.tbLdapPassword.Text ).Append("&" );

					sb.Append( "ftp.id=" ).Append( this.tbFtpId.Text ).Append("&" );
					sb.Append( "ftp.pwd=" ).Append( this.tbFtpPassword.Text ).Append("&" );
					sb.Append( "ftp.port=" ).Append( this.tbFtpPort.Text ).Append("&" );
					// Written as "TRUE" or "FALSE", the forms the modify constructor reads back.
					if( ckPassiveMode.Checked == true )
					{
						sb.Append( "ftp.passive=" ).Append( "TRUE" ).Append("&" );
					}
					else
					{
						sb.Append( "ftp.passive=" ).Append( "FALSE" ).Append("&" );
					}
					sb.Append( "user.input.ip=" ).Append( this.tbHost.Text );

					htValue.Add( "apatProps",  new CAttribute( "apatProps", sb.ToString(), true ) );
				}

				if( Common.isUpdateAttribute( m_oContentType, this.tbHost ) )
				{
					// Version 4 is stored as typed and version 6 in expanded form. Any other
					// result adds no apatIpAddress.
					int nIpVer = Common.IsValidIPAddress( this.tbHost.Text );
					if( nIpVer == 4 )
					{
						htValue.Add( "apatIpAddress",  new CAttribute( "apatIpAddress", this.tbHost.Text, false ) );
					}
					else if( nIpVer == 6 )
					{
						htValue.Add( "apatIpAddress",  new CAttribute( "apatIpAddress", Common.expandIpv6Addr(this.tbHost.Text), false ) );
					}
				}

				// Probes the link with a 30 second timeout. On failure it replaces the shared
				// DServer's Ldap with a new CManager using the stored login and Timeout*500, and
				// any later LDAP user of that server gets the new one.
				try
				{
					((DServer)m_oServerNode.DS).Ldap.setTimeout( 30000 );
					((DServer)m_oServerNode.DS).Ldap.searchDirectory( "(objectClass=*)", Common.DN_BASE );
				} 
				catch(Exception cause)
				{
					try
					{
						Debug.println( "ldap reconnect.." );
						((DServer)m_oServerNode.DS).Ldap = new CManager ( ((DServer)m_oServerNode.DS).Host, 
							((DServer)m_oServerNode.DS).Port.ToString(), 
							Common.DN_BASE, 
							"cn=" + ((DServer)m_oServerNode.DS).UserId + "," + Common.DN_BUILT_IN_USER,
							((DServer)m_oServerNode.DS).Password, 
							((DServer)m_oServerNode.DS).Timeout * 500 );
						Debug.println( "ldap reconnect completed.." );
					}
					catch(Exception err2)
					{
						throw err2;
					}
				}

				if( m_oContentType == ContentType.ctAdd )
				{
					// An existing entry for the same host is updated and the list reloaded,
					// instead of creating a second entry.
					string sDirEntryDn = getDirectoryEntryDn( this.tbHost.Text );
					if( sDirEntryDn.CompareTo("") == 0 )
					{
						// A new apatTag from getUid becomes the naming key of the entry created
						// under PATH_GLOBAL.
						string sUid = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.PATH_GLOBAL, "(apatTag=*)", "apatTag");
						htValue.Add( "apatTag",  new CAttribute( "apatTag", sUid, true ) );
						
						CLdapEntry entry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry( Common.PATH_GLOBAL, "apatTag", sUid, "apocDirectory", htValue );
						// Cell order name, host, port, two blanks, description matches the cells
						// 0, 1, 2 and 5 written in modify mode.
						string[] arrValue = new string[]{ this.tbName.Text,
															this.tbHost.Text,
															this.tbLdapPort.Text,
															"",
															"",
															this.tbDescription.Text	};

						CRow newRow		= new CRow(arrValue);
						newRow.Entry	= entry;

						m_sCurrentPath	= entry.getDn();
						// After this switch, a second press updates the new entry instead of
						// creating another.
						m_oContentType	= ContentType.ctModify;
						
						m_oFrame.GetLvControl().TableModel.Rows.Add(newRow);
						// Starts monitoring so the newly added directory is watched.
						m_oFrame.CreateDirMonitoringProcess();
					}
					else
					{
						((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue( sDirEntryDn, htValue );
						m_oFrame.LoadSmartDirectoryList();
					}

					MessageBox.Show( this, "Successfully smart directory registration!", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else if( m_oContentType == ContentType.ctModify )
				{
					((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue( m_sCurrentPath, htValue );

					// Updates the row currently selected in the owner's table, which is taken to
					// be the edited entry.
					CRow row = (CRow)m_oFrame.GetLvControl().SelectedItems[0];
					if( row != null )
					{
						row.Cells[0].Text = this.tbName.Text;
						row.Cells[1].Text = this.tbHost.Text;
						row.Cells[2].Text = this.tbLdapPort.Text;
						row.Cells[5].Text = this.tbDescription.Text;
					}
				}

				Close();
			} 
			catch( Exception err )
			{
				lbPrgressCaption.Text	= err.Message;
				btnInstall.Enabled		= true;
				Debug.println( err.ToString() );
				MessageBox.Show( this, err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// While the worker runs, Cancel aborts it and keeps the dialog open; a later press closes
		/// it.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			if( oThread != null && oThread.IsAlive )
			{
				oThread.Abort();
				oThread = null;
			}
			else
			{
				Close();
			}
		}

		public ArrayList GetSmartDirectoryList()
		{
			return m_oFrame.GetSmartDirectoryList();
		}

		public Button GetInstallButton()
		{
			return btnInstall;
		}

		private void OnProgressEvent( ProgressEvent oEvent )
		{
			// Events come from the worker thread; the controls are changed on their own (Mono crashes otherwise).
			if( InvokeRequired ) { BeginInvoke( new DefeatProgressEvent( OnProgressEvent ), new object[] { oEvent } ); return; }
			// An empty message keeps the current caption, and a gauge of -1 leaves the bar
			// unchanged.
			if( oEvent.Message.Length > 0 )
			{
				this.lbPrgressCaption.Text = oEvent.Message;
			}

			if( oEvent.GaugeValue > -1 )
			{
				this.pbProgress.Value = oEvent.GaugeValue;
			}
		}
	}
}
