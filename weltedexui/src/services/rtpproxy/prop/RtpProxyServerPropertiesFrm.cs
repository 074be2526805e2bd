/*
 * Edits the network-domain settings of one RTP proxy server stored in the LDAP directory. The
 * first constructor fills the server combo box from a directory search. The path constructor then
 * selects and locks the given server and loads its profile's rpatNetDomainConf values into an IPv4
 * or IPv6 list. Rows are added or edited through RtpProxyNetworkDomainPropertiesFrm and deleted
 * here. Ok turns every row into a value string, writes them to the profile entry and reloads the
 * parent list form. Directory access goes through ServerNode, which reads the parent frame, so
 * that frame must be set before anything is loaded.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using weltedex.share;
using weltedex.share.control;
using weltedex;
using weltedex.comm;
using weltedex.ldap;
using System.Diagnostics;


namespace weltedex.ui.services.rtpproxy.prop
{
	/// <summary>
	/// Summary description for RtpProxyServerProperties.
	/// </summary>
	public class RtpProxyServerPropertiesFrm : System.Windows.Forms.Form
	{
		#region Constants
			/// <summary>
			/// Values for nContentType. CT_ADD hides servers that the parent list already shows and
			/// retitles the form; any other value lists every server found.
			/// </summary>
			public const int CT_ADD = 0;
			public const int CT_MODIFY = 1;
		#endregion
		#region Controls

		private weltedex.ui.services.rtpproxy.RtpProxyListFrm m_oFrame = null;
		/// <summary>
		/// Zero by default, which equals CT_ADD.
		/// </summary>
		private int		m_nContentType = 0;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TabPage tpIPv4;
		private System.Windows.Forms.TabPage tpIPv6;
		private System.Windows.Forms.Button btnIPv4Add;
		private System.Windows.Forms.Button btnIPv4Delete;
		private weltedex.share.control.CListView lvIPv4;
		private System.Windows.Forms.ColumnHeader chIPv4Domain;
		private System.Windows.Forms.ColumnHeader chIPv4IpAddress;
		private System.Windows.Forms.ColumnHeader chIPv4Port;
		private weltedex.share.control.CListView lvIPv6;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.Button btnIPv6Add;
		private System.Windows.Forms.Button btnIPv6Delete;
		private weltedex.share.control.CComboBox cbRtpProxyServer;
		private System.Windows.Forms.TabControl tcRtpProxyConfig;
		
		/// <summary>
		/// Path passed to the second constructor; it stays empty when only the first constructor
		/// runs.
		/// </summary>
		private string  m_sCurrentPath				= "";
		#endregion

		#region Constructors
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public RtpProxyServerPropertiesFrm(weltedex.ui.services.rtpproxy.RtpProxyListFrm oFrame, int nContentType)
		{
			// Both fields must be set before LoadRtpProxyList, which reads m_oFrame through
			// ServerNode and m_nContentType for filtering. InitializeComponent must also run first
			// so that the combo box exists.
			m_oFrame = oFrame;
			m_nContentType = nContentType;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			LoadRtpProxyList();

			if (m_nContentType == RtpProxyServerPropertiesFrm.CT_ADD)
				this.Text = "Add a New RTP Proxy";
		}

		/// <summary>
		/// The chained constructor has already run by the time the path is stored: LoadRtpProxyList
		/// has listed every RTP proxy server, and the one of the path is selected here.
		/// </summary>
		public RtpProxyServerPropertiesFrm(weltedex.ui.services.rtpproxy.RtpProxyListFrm oFrame, int nContentType, string sPath) : this(oFrame, nContentType)
		{
			// Any failure while reading ends the load silently, keeping the rows added so far and
			// showing no error.
			try
			{
				m_sCurrentPath = sPath;

				// The loop does not stop at a match, so if several items share the key the last
				// one stays selected. If none match, nothing is selected and IsValidate will
				// refuse Ok.
				for(int i = 0; i < cbRtpProxyServer.Items.Count; i++)
				{
					if(((ListObject)cbRtpProxyServer.Items[i]).GetKey() == sPath)
						cbRtpProxyServer.SelectedIndex = i;
				}
				// Locked so the rows are saved back to the profile of the server they were read
				// from.
				cbRtpProxyServer.Enabled = false;

				CManager oLdap = ((DServer)ServerNode.DS).Ldap;
				// Two reads: the device entry gives its profile's DN through RTPPROXY_PROFILEREF,
				// and that profile entry holds the domain values.
				Hashtable oProfile = oLdap.getProperty(((CAttribute)oLdap.getProperty(sPath)[Common.RTPPROXY_PROFILEREF]).Value);
				ArrayList oConf = ((CAttribute)oProfile["rpatNetDomainConf"]).getValues();
				for(int i = 0; i < oConf.Count; i++)
				{
					CAttributeToken oToken = new CAttributeToken(oConf[i].ToString());
					string[] sColumn = new string[3];
					sColumn[0] = oToken.Name.ContainsKey("name") ? oToken.Name["name"].ToString() : "";
					sColumn[1] = oToken.Name.ContainsKey("ip") ? oToken.Name["ip"].ToString() : "";
					// Built as min + " ~ " + max, so 10000 and 20000 give "10000 ~ 20000".
					// btnOk_Click splits on '~' to get the two numbers back.
					sColumn[2] = oToken.Name["min.port.range"] + " ~ " + oToken.Name["max.port.range"];
					// A value without ip.ver, or with any version other than IP_IPv6, lands in the
					// IPv4 list.
					if(oToken.Name.ContainsKey("ip.ver") && int.Parse(oToken.Name["ip.ver"].ToString()) == Common.IP_IPv6)
						lvIPv6.Items.Add(new MnmItem(sColumn, 0, (CLdapEntry)null));
					else
						lvIPv4.Items.Add(new MnmItem(sColumn, 0, (CLdapEntry)null));
				}
			}
			catch(Exception){}	
		}
		#endregion Constructors
		#region Desconstructors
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
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.cbRtpProxyServer = new weltedex.share.control.CComboBox();
			this.btnIPv4Add = new System.Windows.Forms.Button();
			this.btnIPv4Delete = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tcRtpProxyConfig = new System.Windows.Forms.TabControl();
			this.tpIPv4 = new System.Windows.Forms.TabPage();
			this.lvIPv4 = new weltedex.share.control.CListView();
			this.chIPv4Domain = new System.Windows.Forms.ColumnHeader();
			this.chIPv4IpAddress = new System.Windows.Forms.ColumnHeader();
			this.chIPv4Port = new System.Windows.Forms.ColumnHeader();
			this.tpIPv6 = new System.Windows.Forms.TabPage();
			this.lvIPv6 = new weltedex.share.control.CListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.btnIPv6Add = new System.Windows.Forms.Button();
			this.btnIPv6Delete = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.tcRtpProxyConfig.SuspendLayout();
			this.tpIPv4.SuspendLayout();
			this.tpIPv6.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 30);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(128, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "RTP Proxy Server";
			// 
			// cbRtpProxyServer
			// 
			this.cbRtpProxyServer.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.cbRtpProxyServer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbRtpProxyServer.Location = new System.Drawing.Point(144, 24);
			this.cbRtpProxyServer.Name = "cbRtpProxyServer";
			this.cbRtpProxyServer.Size = new System.Drawing.Size(248, 20);
			this.cbRtpProxyServer.TabIndex = 1;
			// 
			// btnIPv4Add
			// 
			this.btnIPv4Add.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnIPv4Add.Location = new System.Drawing.Point(182, 200);
			this.btnIPv4Add.Name = "btnIPv4Add";
			this.btnIPv4Add.Size = new System.Drawing.Size(74, 23);
			this.btnIPv4Add.TabIndex = 4;
			this.btnIPv4Add.Text = "Add";
			this.btnIPv4Add.Click += new System.EventHandler(this.btnIPv4Add_Click);
			// 
			// btnIPv4Delete
			// 
			this.btnIPv4Delete.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnIPv4Delete.Location = new System.Drawing.Point(256, 200);
			this.btnIPv4Delete.Name = "btnIPv4Delete";
			this.btnIPv4Delete.Size = new System.Drawing.Size(74, 23);
			this.btnIPv4Delete.TabIndex = 5;
			this.btnIPv4Delete.Text = "Delete";
			this.btnIPv4Delete.Click += new System.EventHandler(this.btnIPv4Delete_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(208, 384);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btnOk.Location = new System.Drawing.Point(128, 384);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 6;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.groupBox1.Controls.Add(this.tcRtpProxyConfig);
			this.groupBox1.Location = new System.Drawing.Point(16, 72);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(376, 296);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "RTP Proxy Configuration";
			// 
			// tcRtpProxyConfig
			// 
			this.tcRtpProxyConfig.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.tcRtpProxyConfig.Controls.Add(this.tpIPv4);
			this.tcRtpProxyConfig.Controls.Add(this.tpIPv6);
			this.tcRtpProxyConfig.Location = new System.Drawing.Point(16, 24);
			this.tcRtpProxyConfig.Name = "tcRtpProxyConfig";
			this.tcRtpProxyConfig.SelectedIndex = 0;
			this.tcRtpProxyConfig.Size = new System.Drawing.Size(344, 256);
			this.tcRtpProxyConfig.TabIndex = 6;
			// 
			// tpIPv4
			// 
			this.tpIPv4.Controls.Add(this.lvIPv4);
			this.tpIPv4.Controls.Add(this.btnIPv4Add);
			this.tpIPv4.Controls.Add(this.btnIPv4Delete);
			this.tpIPv4.Location = new System.Drawing.Point(4, 21);
			this.tpIPv4.Name = "tpIPv4";
			this.tpIPv4.Size = new System.Drawing.Size(336, 231);
			this.tpIPv4.TabIndex = 0;
			this.tpIPv4.Text = "IPv4";
			// 
			// lvIPv4
			// 
			this.lvIPv4.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lvIPv4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lvIPv4.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					 this.chIPv4Domain,
																					 this.chIPv4IpAddress,
																					 this.chIPv4Port});
			this.lvIPv4.GridLines = true;
			this.lvIPv4.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvIPv4.Location = new System.Drawing.Point(8, 8);
			this.lvIPv4.MultiSelect = false;
			this.lvIPv4.Name = "lvIPv4";
			this.lvIPv4.Size = new System.Drawing.Size(320, 184);
			this.lvIPv4.TabIndex = 16;
			this.lvIPv4.View = System.Windows.Forms.View.Details;
			this.lvIPv4.DoubleClick += new System.EventHandler(this.lvIPv4_DoubleClick);
			// 
			// chIPv4Domain
			// 
			this.chIPv4Domain.Text = "Network Domain";
			this.chIPv4Domain.Width = 110;
			// 
			// chIPv4IpAddress
			// 
			this.chIPv4IpAddress.Text = "IP Address";
			this.chIPv4IpAddress.Width = 101;
			// 
			// chIPv4Port
			// 
			this.chIPv4Port.Text = "Port Range";
			this.chIPv4Port.Width = 109;
			// 
			// tpIPv6
			// 
			this.tpIPv6.Controls.Add(this.lvIPv6);
			this.tpIPv6.Controls.Add(this.btnIPv6Add);
			this.tpIPv6.Controls.Add(this.btnIPv6Delete);
			this.tpIPv6.Location = new System.Drawing.Point(4, 21);
			this.tpIPv6.Name = "tpIPv6";
			this.tpIPv6.Size = new System.Drawing.Size(336, 231);
			this.tpIPv6.TabIndex = 1;
			this.tpIPv6.Text = "IPv6";
			// 
			// lvIPv6
			// 
			this.lvIPv6.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lvIPv6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lvIPv6.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					 this.columnHeader1,
																					 this.columnHeader2,
																					 this.columnHeader3});
			this.lvIPv6.GridLines = true;
			this.lvIPv6.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvIPv6.Location = new System.Drawing.Point(7, 8);
			this.lvIPv6.MultiSelect = false;
			this.lvIPv6.Name = "lvIPv6";
			this.lvIPv6.Size = new System.Drawing.Size(320, 184);
			this.lvIPv6.TabIndex = 19;
			this.lvIPv6.View = System.Windows.Forms.View.Details;
			this.lvIPv6.DoubleClick += new System.EventHandler(this.lvIPv6_DoubleClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Network Domain";
			this.columnHeader1.Width = 110;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "IP Address";
			this.columnHeader2.Width = 101;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Port Range";
			this.columnHeader3.Width = 109;
			// 
			// btnIPv6Add
			// 
			this.btnIPv6Add.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnIPv6Add.Location = new System.Drawing.Point(181, 200);
			this.btnIPv6Add.Name = "btnIPv6Add";
			this.btnIPv6Add.Size = new System.Drawing.Size(74, 23);
			this.btnIPv6Add.TabIndex = 17;
			this.btnIPv6Add.Text = "Add";
			this.btnIPv6Add.Click += new System.EventHandler(this.btnIPv6Add_Click);
			// 
			// btnIPv6Delete
			// 
			this.btnIPv6Delete.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnIPv6Delete.Location = new System.Drawing.Point(255, 200);
			this.btnIPv6Delete.Name = "btnIPv6Delete";
			this.btnIPv6Delete.Size = new System.Drawing.Size(74, 23);
			this.btnIPv6Delete.TabIndex = 18;
			this.btnIPv6Delete.Text = "Delete";
			this.btnIPv6Delete.Click += new System.EventHandler(this.btnIPv6Delete_Click);
			// 
			// RtpProxyServerPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(410, 423);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.cbRtpProxyServer);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "RtpProxyServerPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "RTP Proxy Server Properties";
			this.groupBox1.ResumeLayout(false);
			this.tcRtpProxyConfig.ResumeLayout(false);
			this.tpIPv4.ResumeLayout(false);
			this.tpIPv6.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Load data from domain
		/// </summary>
		private void LoadRtpProxyList()
		{
			// Searches PATH_DEVICES for entries whose model is AP_MODEL_RTP_PROXY and whose
			// objectClass is apocDevice. Each one becomes a combo item keyed by its DN and shown
			// by its cn. A failure ends the fill silently, leaving the combo box partly filled or
			// empty.
			try
			{
				// A new entry can take an RTP proxy server the list does not hold yet.
				ArrayList oServers = ((DServer)ServerNode.DS).Ldap.searchAllDirectory("(&(apatModelT=" + Common.AP_MODEL_RTP_PROXY + ")(objectClass=apocDevice))", Common.PATH_DEVICES);
				for(int i = 0; i < oServers.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oServers[i];
					// Becomes true when any row in the parent form's list has this entry's DN; the
					// whole list is scanned for each server.
					bool bListed = false;
					foreach(MnmItem oItem in m_oFrame.GetLvControl().Items)
						bListed |= oItem.Entry.getDn() == oEntry.getDn();
					// In modify mode every server is listed, so the path constructor can find and
					// preset its server.
					if(!bListed || m_nContentType != CT_ADD)
						cbRtpProxyServer.Items.Add(new ListObject(oEntry.getDn(), ((CAttribute)oEntry.Attributes["cn"]).Value));
				}
			}catch(Exception){}
		}
		#region Button Eevents Handling

		/// <summary>
		/// Check data
		/// </summary>
		/// <returns></returns>
		private bool IsValidate()
		{
			// Nothing is selected when the combo box is empty, for example in add mode once every
			// server already appears in the parent list.
			if(cbRtpProxyServer.SelectedIndex == -1)
			{
				cbRtpProxyServer.Focus();
				MessageBox.Show(this, "Select RTP proxy server!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			// At least one row across both tabs is needed; an empty IPv4 tab is accepted if IPv6
			// has a row.
			if(lvIPv4.Items.Count == 0 && lvIPv6.Items.Count == 0)
			{
				MessageBox.Show(this, "Please enter to network domain!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			return true;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if(this.IsValidate())
			{				
				try
				{	
					// One rpatNetDomainConf value per row, on the profile of the chosen server.
					ArrayList oConf = new ArrayList();
					// The index sets ip.ver: 0 writes IP_IPv4 and 1 writes IP_IPv6. A row's
					// version therefore comes from the tab it sits in, not from the value it was
					// read from.
					CListView[] lvDomains = new CListView[] { lvIPv4, lvIPv6 };
					for(int n = 0; n < lvDomains.Length; n++)
					{
						foreach(ListViewItem oItem in lvDomains[n].Items)
						{
							// The port column must contain a '~'. "10000 ~ 20000" gives 10000 and
							// 20000 after Trim. Text without a '~' makes sRange[1] throw, and the
							// catch below reports it.
							string[] sRange = oItem.SubItems[2].Text.Split('~');
							oConf.Add("name=" + oItem.SubItems[0].Text + "&ip.ver=" + (n == 0 ? Common.IP_IPv4 : Common.IP_IPv6) + "&ip=" + oItem.SubItems[1].Text
								+ "&min.port.range=" + sRange[0].Trim() + "&max.port.range=" + sRange[1].Trim());
						}
					}
					CManager oLdap = ((DServer)ServerNode.DS).Ldap;
					string sDeviceDn = ((ListObject)cbRtpProxyServer.SelectedItem).GetKey();
					Hashtable oAttrs = new Hashtable();
					// The attribute values are built only from the rows shown now, so a row
					// deleted here is not among them.
					oAttrs.Add("rpatNetDomainConf", new CAttribute("rpatNetDomainConf", oConf));
					// The profile DN is looked up again from the chosen device at save time.
					oLdap.setPropertyMultiValue(((CAttribute)oLdap.getProperty(sDeviceDn)[Common.RTPPROXY_PROFILEREF]).Value, oAttrs);

					// The refresh and close happen only after the write returns. On an exception
					// the form stays open with its rows, so the user can retry or cancel.
					m_oFrame.LoadRtpProxyList();
					this.Close();
				}
				catch(Exception ex)
				{
					Trace.WriteLineIf(Common.DEBUG_EXCEPTION, ex.ToString());
					MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}	
			}			
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// The button also carries DialogResult.Cancel and is the form's CancelButton, so
			// Escape closes the form as well.
			this.Close();
		}

		/// <summary>
		/// Add a new network domain
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnIPv4Add_Click(object sender, System.EventArgs e)
		{
			// The second argument matches the tab index used in btnOk_Click: 0 for IPv4, 1 for
			// IPv6. The child form receives this form, which exposes both lists through GetLvIPv4
			// and GetLvIPv6.
			RtpProxyNetworkDomainPropertiesFrm oFrm = new RtpProxyNetworkDomainPropertiesFrm(this, 0);
			oFrm.ShowDialog(this);
		}

		/// <summary>
		/// Delete a selected item
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnIPv4Delete_Click(object sender, System.EventArgs e)
		{
			// MultiSelect is off, so at most one row is selected; with none selected, nothing
			// happens.
			if(this.lvIPv4.SelectedItems.Count > 0)
			{
				MnmItem lvItem = (MnmItem) this.lvIPv4.SelectedItems[0];
				this.lvIPv4.Items.Remove(lvItem);
			}
		}

		/// <summary>
		/// Add a new network domain
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnIPv6Add_Click(object sender, System.EventArgs e)
		{
			RtpProxyNetworkDomainPropertiesFrm oFrm = new RtpProxyNetworkDomainPropertiesFrm(this, 1);
			oFrm.ShowDialog(this);
		}

		/// <summary>
		/// Delete a selected item
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnIPv6Delete_Click(object sender, System.EventArgs e)
		{
			// Same rule as the IPv4 delete: only the single selected row is removed.
			if(this.lvIPv6.SelectedItems.Count > 0)
			{
				MnmItem lvItem = (MnmItem) this.lvIPv6.SelectedItems[0];
				this.lvIPv6.Items.Remove(lvItem);
			}
		}

		private void lvIPv4_DoubleClick(object sender, System.EventArgs e)
		{
			if(this.lvIPv4.SelectedItems.Count > 0)
			{	
				MnmItem lvItem = (MnmItem) this.lvIPv4.SelectedItems[0];

				// The selected row is handed to the child form together with the IPv4 tab index.
				RtpProxyNetworkDomainPropertiesFrm oFrm = new RtpProxyNetworkDomainPropertiesFrm(this, 0, lvItem);			
				oFrm.ShowDialog(this);
			}
		}

		private void lvIPv6_DoubleClick(object sender, System.EventArgs e)
		{
			if(this.lvIPv6.SelectedItems.Count > 0)
			{	
				MnmItem lvItem = (MnmItem) this.lvIPv6.SelectedItems[0];

				// The selected row is handed to the child form together with the IPv6 tab index 1.
				RtpProxyNetworkDomainPropertiesFrm oFrm = new RtpProxyNetworkDomainPropertiesFrm(this, 1, lvItem);			
				oFrm.ShowDialog(this);
			}
		}
		#endregion

		#region Utility Functions
		/// <summary>
		/// Gives other forms access to the two lists this form saves from.
		/// </summary>
		public CListView GetLvIPv4()
		{
			return lvIPv4;
		}

		public CListView GetLvIPv6()
		{
			return lvIPv6;
		}

		public MenuNode ServerNode
		{
			// Read from the parent frame on every use; all directory access in this form goes
			// through it.
			get { return m_oFrame.ServerNode; }
		}
		#endregion
	}
}
