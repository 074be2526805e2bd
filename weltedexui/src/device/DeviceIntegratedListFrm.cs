/*
 * Browses the device tree of the directory one organizational unit at a time and sorts what it
 * finds onto four list tabs. updateDeviceList is the single loader. The constructor, the Up and
 * Refresh actions, double-clicking an organization and some property forms all call it with a DN.
 * It rebuilds every list from two searches: one over all terminal entries and one over the entries
 * of the current unit. The context menu is rebuilt from the selected tab each time it opens.
 * Properties and Delete choose their action from the tab and from each row's model type, which is
 * stored in MnmItem.Type. Directory errors show a message and pass the server node to
 * Common.Main.TimeoutRestart.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

using weltedex.comm;
using weltedex.share;
using weltedex.share.control;
using weltedex.ldap;
using weltedex.ui.device.prop;

namespace weltedex.ui.device
{
	/// <summary>
	/// Devices of one organization (an OU under PATH_DEVICES), on four tabs: 0 its
	/// sub-organizations, 1 servers, 2 trunks (H.323 gatekeepers, SIP proxies, trunk gateways),
	/// 3 terminals. The property forms add their new rows to getListView(n) and create new
	/// entries under CurrentDn; double-clicking an organization opens it.
	/// </summary>
	public class DeviceIntegratedListFrm : weltedex.share.control.ContentControl, IUserLevel
	{
		/// <summary>
		/// Tab indices; they match the order in which the pages are added to tcDevice and the cases
		/// in getListView.
		/// </summary>
		public const int TAB_ORGANIZATION = 0;
		public const int TAB_SERVER = 1;
		public const int TAB_TRUNK = 2;
		public const int TAB_TERMINAL = 3;

		private MenuNode m_oServerNode;
		/// <summary>
		/// Starts empty and is set by every call to updateDeviceList.
		/// </summary>
		private string m_sCurrentDn = "";

		private System.Windows.Forms.Panel pnlLocation;
		private System.Windows.Forms.Label lbLocation;
		private System.Windows.Forms.TextBox tbLocation;
		private System.Windows.Forms.Button btnToParent;
		private System.Windows.Forms.Button btnFullSearch;
		private System.Windows.Forms.TabControl tcDevice;
		private System.Windows.Forms.TabPage tpOrganization;
		private System.Windows.Forms.TabPage tpServer;
		private System.Windows.Forms.TabPage tpTrunk;
		private System.Windows.Forms.TabPage tpTerminal;
		private weltedex.share.control.CListView lvOrganization;
		private weltedex.share.control.CListView lvServer;
		private weltedex.share.control.CListView lvTrunk;
		private weltedex.share.control.CListView lvTerminal;
		private System.Windows.Forms.ContextMenuStrip cmsDevice;
		private System.Windows.Forms.ToolStripMenuItem miAdd;
		private System.Windows.Forms.ToolStripMenuItem miDelete;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem miRefresh;
		private System.Windows.Forms.ToolStripMenuItem miProperties;
		private System.ComponentModel.IContainer components = null;

		public DeviceIntegratedListFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;

			InitializeComponent();

			// The menu items are removed before the first load, so a monitor-level user never sees
			// Add or Delete.
			levelControl();
			// The first view is the root of the device path.
			updateDeviceList(Common.GetSearchBaseDnText(Common.PATH_DEVICES));
		}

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
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pnlLocation = new System.Windows.Forms.Panel();
			this.lbLocation = new System.Windows.Forms.Label();
			this.tbLocation = new System.Windows.Forms.TextBox();
			this.btnToParent = new System.Windows.Forms.Button();
			this.btnFullSearch = new System.Windows.Forms.Button();
			this.tcDevice = new System.Windows.Forms.TabControl();
			this.tpOrganization = new System.Windows.Forms.TabPage();
			this.tpServer = new System.Windows.Forms.TabPage();
			this.tpTrunk = new System.Windows.Forms.TabPage();
			this.tpTerminal = new System.Windows.Forms.TabPage();
			this.lvOrganization = new weltedex.share.control.CListView();
			this.lvServer = new weltedex.share.control.CListView();
			this.lvTrunk = new weltedex.share.control.CListView();
			this.lvTerminal = new weltedex.share.control.CListView();
			this.cmsDevice = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
			this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.pnlLocation.SuspendLayout();
			this.tcDevice.SuspendLayout();
			this.cmsDevice.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlLocation
			// 
			this.pnlLocation.Controls.Add(this.lbLocation);
			this.pnlLocation.Controls.Add(this.tbLocation);
			this.pnlLocation.Controls.Add(this.btnToParent);
			this.pnlLocation.Controls.Add(this.btnFullSearch);
			this.pnlLocation.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlLocation.Location = new System.Drawing.Point(0, 26);
			this.pnlLocation.Name = "pnlLocation";
			this.pnlLocation.Size = new System.Drawing.Size(658, 32);
			this.pnlLocation.TabIndex = 2;
			// 
			// lbLocation
			// 
			this.lbLocation.Location = new System.Drawing.Point(8, 9);
			this.lbLocation.Name = "lbLocation";
			this.lbLocation.Size = new System.Drawing.Size(104, 16);
			this.lbLocation.TabIndex = 0;
			this.lbLocation.Text = "Current Location";
			// 
			// tbLocation
			// 
			this.tbLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbLocation.Location = new System.Drawing.Point(112, 5);
			this.tbLocation.Name = "tbLocation";
			this.tbLocation.ReadOnly = true;
			this.tbLocation.Size = new System.Drawing.Size(400, 21);
			this.tbLocation.TabIndex = 1;
			// 
			// btnToParent
			// 
			this.btnToParent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnToParent.Location = new System.Drawing.Point(600, 4);
			this.btnToParent.Name = "btnToParent";
			this.btnToParent.Size = new System.Drawing.Size(48, 23);
			this.btnToParent.TabIndex = 2;
			this.btnToParent.Text = "Up";
			this.btnToParent.Click += new System.EventHandler(this.btnToParent_Click);
			// 
			// btnFullSearch
			// 
			this.btnFullSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnFullSearch.Location = new System.Drawing.Point(520, 4);
			this.btnFullSearch.Name = "btnFullSearch";
			this.btnFullSearch.Size = new System.Drawing.Size(72, 23);
			this.btnFullSearch.TabIndex = 3;
			this.btnFullSearch.Text = "Full Search";
			this.btnFullSearch.Click += new System.EventHandler(this.btnFullSearch_Click);
			// 
			// tcDevice
			// 
			this.tcDevice.Controls.Add(this.tpOrganization);
			this.tcDevice.Controls.Add(this.tpServer);
			this.tcDevice.Controls.Add(this.tpTrunk);
			this.tcDevice.Controls.Add(this.tpTerminal);
			this.tcDevice.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcDevice.Location = new System.Drawing.Point(0, 58);
			this.tcDevice.Name = "tcDevice";
			this.tcDevice.SelectedIndex = 0;
			this.tcDevice.Size = new System.Drawing.Size(658, 409);
			this.tcDevice.TabIndex = 3;
			// 
			// tpOrganization .. tpTerminal
			// 
			this.tpOrganization.Controls.Add(this.lvOrganization);
			this.tpOrganization.Name = "tpOrganization";
			this.tpOrganization.Text = "Organization";
			this.tpServer.Controls.Add(this.lvServer);
			this.tpServer.Name = "tpServer";
			this.tpServer.Text = "Server";
			this.tpTrunk.Controls.Add(this.lvTrunk);
			this.tpTrunk.Name = "tpTrunk";
			this.tpTrunk.Text = "Trunk";
			this.tpTerminal.Controls.Add(this.lvTerminal);
			this.tpTerminal.Name = "tpTerminal";
			this.tpTerminal.Text = "Terminal";
			// 
			// lvOrganization .. lvTerminal
			// 
			InitListView(this.lvOrganization, "lvOrganization", new string[] { "Organization Name", "Description" }, new int[] { 200, 300 });
			InitListView(this.lvServer, "lvServer", new string[] { "Server Name", "Model", "Status", "IP Address", "Device Pool", "Description" },
				new int[] { 120, 100, 80, 110, 90, 140 });
			InitListView(this.lvTrunk, "lvTrunk", new string[] { "Trunk Name", "Model", "Status", "IP Address", "Trunk Status", "Device Pool", "Call Manager", "Description" },
				new int[] { 110, 100, 80, 110, 70, 90, 90, 120 });
			InitListView(this.lvTerminal, "lvTerminal", new string[] { "Terminal Name", "Type", "Model", "Version", "Status", "IP Address", "Phone Number", "Call Manager", "Device Pool", "Description" },
				new int[] { 110, 80, 80, 60, 80, 100, 100, 90, 80, 120 });
			// 
			// cmsDevice
			// 
			this.cmsDevice.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miAdd,
			this.miDelete,
			this.toolStripSeparator1,
			this.miRefresh,
			this.miProperties});
			this.cmsDevice.Name = "cmsDevice";
			this.cmsDevice.Opening += new System.ComponentModel.CancelEventHandler(this.cmsDevice_Opening);
			// 
			// miAdd
			// 
			this.miAdd.Name = "miAdd";
			this.miAdd.Text = "Add";
			// 
			// miDelete
			// 
			this.miDelete.Name = "miDelete";
			this.miDelete.Text = "Delete";
			this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
			// 
			// miRefresh
			// 
			this.miRefresh.Name = "miRefresh";
			this.miRefresh.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.miRefresh.Text = "Refresh";
			this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
			// 
			// miProperties
			// 
			this.miProperties.Name = "miProperties";
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
			// 
			// DeviceIntegratedListFrm
			// 
			this.Controls.Add(this.tcDevice);
			this.Controls.Add(this.pnlLocation);
			this.Controls.SetChildIndex(this.pnlLocation, 0);
			this.Controls.SetChildIndex(this.tcDevice, 0);
			this.Name = "DeviceIntegratedListFrm";
			this.Text = "Devices";
			this.pnlLocation.ResumeLayout(false);
			this.tcDevice.ResumeLayout(false);
			this.cmsDevice.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Columns and widths are paired by index, so nWidths must be at least as long as sColumns.
		/// Every list shares one context menu and one double-click handler, which tell the lists
		/// apart by sender or by the selected tab.
		/// </summary>
		private void InitListView(CListView oList, string sName, string[] sColumns, int[] nWidths)
		{
			for(int i = 0; i < sColumns.Length; i++)
			{
				ColumnHeader oColumn = new ColumnHeader();
				oColumn.Text = sColumns[i];
				oColumn.Width = nWidths[i];
				oList.Columns.Add(oColumn);
			}
			oList.View = System.Windows.Forms.View.Details;
			oList.ContextMenuStrip = this.cmsDevice;
			oList.Dock = System.Windows.Forms.DockStyle.Fill;
			oList.FullRowSelect = true;
			oList.GridLines = true;
			oList.HideSelection = false;
			oList.Name = sName;
			oList.DoubleClick += new System.EventHandler(this.lvDevice_DoubleClick);
		}

		#region IUserLevel 멤버
		public void levelControl()
		{
			// The removal lasts for the life of this form; a monitor user keeps only Refresh and
			// Properties.
			if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				cmsDevice.Items.Remove(miAdd);
				cmsDevice.Items.Remove(miDelete);
			}
		}
		#endregion

		/// <summary>
		/// The organization shown; property forms create their entries under it.
		/// </summary>
		public string CurrentDn
		{
			get { return m_sCurrentDn; }
			set { m_sCurrentDn = value; }
		}

		/// <summary>
		/// 0 organizations, 1 servers, 2 trunks, 3 terminals.
		/// </summary>
		public CListView getListView(int nTab)
		{
			// Any value other than 0, 1 or 2, including -1 when no tab is selected, returns the
			// terminal list.
			switch(nTab)
			{
				case TAB_ORGANIZATION: return lvOrganization;
				case TAB_SERVER: return lvServer;
				case TAB_TRUNK: return lvTrunk;
				default: return lvTerminal;
			}
		}

		public void selectedTab(int nTab)
		{
			tcDevice.SelectedIndex = nTab;
		}

		private static string GetValue(CLdapEntry oEntry, string sName)
		{
			// A missing attribute reads as an empty string, so callers test Length rather than
			// null.
			return oEntry.Attributes.ContainsKey(sName) ? ((CAttribute)oEntry.Attributes[sName]).Value : "";
		}

		/// <summary>
		/// Shows the organization sDn: its sub-organizations and the devices directly in it.
		/// </summary>
		public void updateDeviceList(string sDn)
		{
			// All four lists are cleared before the try, so a failed search leaves them empty
			// rather than showing old rows.
			m_sCurrentDn = sDn;
			lvOrganization.Items.Clear();
			lvServer.Items.Clear();
			lvTrunk.Items.Clear();
			lvTerminal.Items.Clear();
			try
			{
				this.Cursor = Cursors.WaitCursor;
				CManager oLdap = ((DServer)m_oServerNode.DS).Ldap;
				tbLocation.Text = Common.ConvertDnToTreePath(oLdap, m_sCurrentDn);
				// Up is disabled only at the device root. The comparison ignores letter case, so a
				// DN that differs from the root only in case still counts as the root.
				btnToParent.Enabled = m_sCurrentDn.ToLower().CompareTo(Common.GetSearchBaseDnText(Common.PATH_DEVICES).ToLower()) != 0;

				Hashtable oPools = Common.GetDevicePoolList(oLdap);
				// Terminal entries by DN, so each device row finds its terminal without another
				// directory call.
				Hashtable oTerminals = new Hashtable();
				// The search starts at the parent of the terminal path. Keys are lower-cased DNs
				// and the first entry for a DN wins, so later duplicates are ignored.
				ArrayList oList = oLdap.searchAllDirectory("(objectClass=cmocTerminal)", Common.GetParentsDnText(Common.GetSearchBaseDnText(Common.PATH_TERMINAL)));
				for(int i = 0; i < oList.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oList[i];
					if(!oTerminals.ContainsKey(oEntry.getDn().ToLower()))
						oTerminals.Add(oEntry.getDn().ToLower(), oEntry);
				}

				oList = oLdap.searchDirectory("(|(objectClass=organizationalUnit)(objectClass=apocDevice)(objectClass=cmocDevice))", m_sCurrentDn);
				for(int i = 0; i < oList.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oList[i];
					// Organization entries always go to the organization tab, whatever other
					// classes they carry.
					if(oEntry.getEntryType() == CLdapEntry.TYPE_OU)
					{
						AddOrganizationRow(oEntry);
						continue;
					}

					int nModelType;
					// Device entries without a numeric apatModelT are not listed at all.
					if(!int.TryParse(GetValue(oEntry, "apatModelT"), out nModelType))
						continue;

					string sPool = GetValue(oEntry, "apatDevicePoolId");
					// The pool id is replaced by its display name; an unknown or missing id shows
					// as empty.
					sPool = oPools.ContainsKey(sPool) ? oPools[sPool].ToString() : "";
					CLdapEntry oTerminal = null;
					if(oEntry.Attributes.ContainsKey("cmatTerminalRef"))
					{
						// Only the first terminal reference is used. A reference that is not in
						// the table leaves oTerminal null, and the row then shows the unknown
						// state with no version or number.
						ArrayList oRefs = ((CAttribute)oEntry.Attributes["cmatTerminalRef"]).getValues();
						if(oRefs.Count > 0)
							oTerminal = (CLdapEntry)oTerminals[oRefs[0].ToString().ToLower()];
					}

					// Any model type not named in these cases, including unknown values, lands on
					// the Server tab.
					switch(nModelType)
					{
						case Common.AP_MODEL_IPPHONE:
						case Common.AP_MODEL_GATEWAY:
						case Common.AP_MODEL_GENERAL_IPPHONE:
						case Common.AP_MODEL_GENERAL_GATEWAY:
							AddTerminalRow(oEntry, nModelType, oTerminal, sPool);
							break;
						case Common.AP_MODEL_GATE_KEEPER:
						case Common.AP_MODEL_PROXY_SERVER:
						case Common.AP_MODEL_TRUNK:
							AddTrunkRow(oEntry, nModelType, oTerminal, sPool);
							break;
						default:
							AddServerRow(oEntry, nModelType, sPool);
							break;
					}
				}

				// The states of terminals and trunks come from the call managers.
				new TerminalStatusRequest(ref lvTerminal, m_oServerNode, TerminalListType.tDevice);
				// Both requests start only after the lists are filled; the created objects are not
				// kept.
				new TerminalStatusRequest(ref lvTrunk, m_oServerNode, TerminalListType.tTrunk);
			}
			catch(Exception exp)
			{
				weltedex.debug.DebugView.Debug.println(exp.ToString());
				MessageBox.Show(this, exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void AddOrganizationRow(CLdapEntry oEntry)
		{
			// The st attribute is preferred as the display name, with ou used when st is empty or
			// absent.
			string sName = GetValue(oEntry, "st");
			if(sName.Length == 0)
				sName = GetValue(oEntry, "ou");
			MnmItem oItem = new MnmItem(new string[] { sName, GetValue(oEntry, "description") }, oEntry);
			oItem.ImageIndex = 0;
			lvOrganization.Items.Add(oItem);
		}

		private static string GetModelName(CLdapEntry oEntry, int nModelType)
		{
			string sModel = GetValue(oEntry, "apatModel");
			// A value with no '=' is not a DN, so the generic name of the model type is shown
			// instead; for example, an empty apatModel gives the type name.
			if(sModel.IndexOf('=') < 0)
				return Common.GetModelTypeString(nModelType);
			// "cn=X100,ou=device_model,..." shows as "X100"
			return Common.GetParsedRdnValue(Common.GetRdnText(sModel));
		}

		private static string GetIpAddress(CLdapEntry oEntry, CLdapEntry oTerminal)
		{
			// Order of preference: the terminal's user-entered IP, then the device's IPv4 address,
			// then its IPv6 address, which may itself be empty.
			if(oTerminal != null && GetValue(oTerminal, "cmatUserInputIp").Length > 0)
				return GetValue(oTerminal, "cmatUserInputIp");
			if(GetValue(oEntry, "apatIpAddress").Length > 0)
				return GetValue(oEntry, "apatIpAddress");
			return GetValue(oEntry, "apatIp6Address");
		}

		/// <summary>
		/// The terminal's stored state; a disabled terminal (cmatIsEnable FALSE) shows Disabled.
		/// </summary>
		private static string GetState(CLdapEntry oTerminal)
		{
			int nState = Common.TERMINAL_STATE_UNKNOWN;
			if(oTerminal != null)
			{
				int.TryParse(GetValue(oTerminal, "cmatTerminalState"), out nState);
				// Disabled overrides any stored state. The match is exact and case-sensitive, so
				// "false" would not count.
				if(GetValue(oTerminal, "cmatIsEnable").CompareTo("FALSE") == 0)
					nState = Common.TERMINAL_STATE_DISABLE;
			}
			return Common.GetTerminalStateString(nState);
		}

		private void AddServerRow(CLdapEntry oEntry, int nModelType, string sPool)
		{
			// Servers always show the unknown state. They get no terminal lookup, so the IP comes
			// from the device attributes alone.
			string[] sItem = { GetValue(oEntry, "cn"), GetModelName(oEntry, nModelType), Common.GetTerminalStateString(Common.TERMINAL_STATE_UNKNOWN),
				GetIpAddress(oEntry, null), sPool, GetValue(oEntry, "description") };
			MnmItem oItem = new MnmItem(sItem, 2, oEntry);
			oItem.Type = nModelType;
			lvServer.Items.Add(oItem);
		}

		private void AddTrunkRow(CLdapEntry oEntry, int nModelType, CLdapEntry oTerminal, string sPool)
		{
			string[] sItem = new string[8];
			// The slots are indexed through Column values, so the array of eight must cover every
			// index those values take.
			sItem[(int)Column.coName] = GetValue(oEntry, "cn");
			sItem[(int)Column.coModel] = Common.GetModelTypeString(nModelType);
			sItem[(int)Column.coState] = GetState(oTerminal);
			sItem[(int)Column.coIpAddress] = GetIpAddress(oEntry, oTerminal);
			sItem[(int)Column.coStatus] = Common.GetTrunkStatusString(0);
			sItem[(int)Column.coDevicePool] = sPool;
			sItem[(int)Column.coProtocolId] = "";
			sItem[(int)Column.coDescription] = GetValue(oEntry, "description");
			MnmItem oItem = new MnmItem(sItem, (nModelType == Common.AP_MODEL_GATE_KEEPER) ? 1 : 2, oEntry);
			oItem.Type = nModelType;
			lvTrunk.Items.Add(oItem);
		}

		private void AddTerminalRow(CLdapEntry oEntry, int nModelType, CLdapEntry oTerminal, string sPool)
		{
			// Ten slots in the column order of lvTerminal; the Call Manager slot starts empty.
			string[] sItem = new string[10];
			sItem[0] = GetValue(oEntry, "cn");
			sItem[1] = Common.GetTerminalTypeName(oEntry);
			sItem[2] = GetModelName(oEntry, nModelType);
			sItem[3] = (oTerminal != null) ? GetValue(oTerminal, "apatVersion") : "";
			sItem[4] = GetState(oTerminal);
			sItem[5] = GetIpAddress(oEntry, oTerminal);
			sItem[6] = "";
			if(oTerminal != null && oTerminal.Attributes.ContainsKey("cmatAddressString"))
			{
				ArrayList oNumbers = ((CAttribute)oTerminal.Attributes["cmatAddressString"]).getValues();
				// All of the terminal's numbers are joined with commas; for example, two numbers
				// show as "1001, 1002".
				StringBuilder sb = new StringBuilder();
				for(int i = 0; i < oNumbers.Count; i++)
				{
					if(sb.Length > 0) sb.Append(", ");
					sb.Append(oNumbers[i].ToString());
				}
				sItem[6] = sb.ToString();
			}
			sItem[7] = "";
			sItem[8] = sPool;
			sItem[9] = GetValue(oEntry, "description");
			MnmItem oItem = new MnmItem(sItem, (nModelType == Common.AP_MODEL_IPPHONE || nModelType == Common.AP_MODEL_GENERAL_IPPHONE) ? 1 : 2, oEntry);
			oItem.Type = nModelType;
			lvTerminal.Items.Add(oItem);
		}

		private CListView CurrentList
		{
			// Follows the selected tab, so the handlers below act on the list the user is looking
			// at.
			get { return getListView(tcDevice.SelectedIndex); }
		}

		/// <summary>
		/// The Add menu offers what the selected tab holds.
		/// </summary>
		private void cmsDevice_Opening(object sender, CancelEventArgs e)
		{
			// The Add submenu is rebuilt on every opening, so it always matches the selected tab.
			miAdd.DropDownItems.Clear();
			switch(tcDevice.SelectedIndex)
			{
				case TAB_ORGANIZATION:
					miAdd.DropDownItems.Add("Add Organization", null, new EventHandler(this.miAddOrganization_Click));
					break;
				case TAB_SERVER:
					miAdd.DropDownItems.Add("Add Auto-upgrade Server", null, new EventHandler(this.miAddAutoUpgradeServer_Click));
					miAdd.DropDownItems.Add("Add Broadcasting Server", null, new EventHandler(this.miAddBroadcastingServer_Click));
					break;
				case TAB_TRUNK:
					miAdd.DropDownItems.Add("Add Trunk Gateway", null, new EventHandler(this.miAddTrunk_Click));
					miAdd.DropDownItems.Add("Add H.323 Gatekeeper", null, new EventHandler(this.miAddGatekeeper_Click));
					miAdd.DropDownItems.Add("Add SIP Proxy Server", null, new EventHandler(this.miAddProxyServer_Click));
					break;
				default:
					miAdd.DropDownItems.Add("Add Terminal", null, new EventHandler(this.miAddTerminal_Click));
					break;
			}
			// Delete and Properties need a selection in the visible list.
			bool bSelected = CurrentList.SelectedItems.Count > 0;
			miDelete.Enabled = bSelected;
			miProperties.Enabled = bSelected;
		}

		private void miAddOrganization_Click(object sender, EventArgs e)
		{
			new DeviceOrganizationPropertiesFrm(this, m_oServerNode, m_sCurrentDn).ShowDialog(this);
		}

		private void miAddAutoUpgradeServer_Click(object sender, EventArgs e)
		{
			new AutoUpgradeServerPropertiesFrm(this, m_oServerNode).ShowDialog(this);
		}

		private void miAddBroadcastingServer_Click(object sender, EventArgs e)
		{
			new BroadcastingServerPropertiesFrm(this, m_oServerNode).ShowDialog(this);
		}

		private void miAddTrunk_Click(object sender, EventArgs e)
		{
			new TrunkGatewayPropertiesFrm(this, m_oServerNode).ShowDialog(this);
		}

		private void miAddGatekeeper_Click(object sender, EventArgs e)
		{
			new GatekeeperPropertiesFrm(this, m_oServerNode).ShowDialog(this);
		}

		private void miAddProxyServer_Click(object sender, EventArgs e)
		{
			// Unlike the other forms, this one gets null instead of this list form, and the whole
			// view is reloaded after it closes.
			new ProxyServerPropertiesFrm(null, m_oServerNode).ShowDialog(this);
			updateDeviceList(m_sCurrentDn);
		}

		private void miAddTerminal_Click(object sender, EventArgs e)
		{
			new DevicePropertiesFrm(this, m_oServerNode, m_sCurrentDn).ShowDialog(this);
		}

		/// <summary>
		/// An organization opens; any other row shows its properties.
		/// </summary>
		private void lvDevice_DoubleClick(object sender, EventArgs e)
		{
			// Double-clicking an organization moves into it; with no selection nothing happens.
			if(sender == lvOrganization)
			{
				if(lvOrganization.SelectedItems.Count > 0)
					updateDeviceList(((MnmItem)lvOrganization.SelectedItems[0]).Entry.getDn());
			}
			else
			{
				miProperties_Click(sender, e);
			}
		}

		private void miProperties_Click(object sender, EventArgs e)
		{
			// Only the first selected row is opened, even when several are selected.
			if(CurrentList.SelectedItems.Count == 0)
				return;

			MnmItem oItem = (MnmItem)CurrentList.SelectedItems[0];
			string sDn = oItem.Entry.getDn();
			try
			{
				this.Cursor = Cursors.WaitCursor;
				switch(tcDevice.SelectedIndex)
				{
					case TAB_ORGANIZATION:
						new DeviceOrganizationPropertiesFrm(this, m_oServerNode, CLdapEntry.TYPE_OU, sDn).ShowDialog(this);
						break;
					case TAB_SERVER:
						// Server rows choose their form by model type. Any other server type opens
						// the general form, and the view is reloaded afterwards.
						if(oItem.Type == Common.AP_MODEL_AUTO_UPGRADE_SERVER)
							new AutoUpgradeServerPropertiesFrm(this, m_oServerNode, sDn).ShowDialog(this);
						else if(oItem.Type == Common.AP_MODEL_BROADCASTING_SERVER)
							new BroadcastingServerPropertiesFrm(this, m_oServerNode, sDn).ShowDialog(this);
						else
						{
							new ServerPropertiesFrm(m_oServerNode, sDn).ShowDialog(this);
							updateDeviceList(m_sCurrentDn);
						}
						break;
					case TAB_TRUNK:
						if(oItem.Type == Common.AP_MODEL_GATE_KEEPER)
							new GatekeeperPropertiesFrm(this, m_oServerNode, sDn).ShowDialog(this);
						else if(oItem.Type == Common.AP_MODEL_PROXY_SERVER)
						{
							new ProxyServerPropertiesFrm(null, m_oServerNode, sDn).ShowDialog(this);
							updateDeviceList(m_sCurrentDn);
						}
						else
							new TrunkGatewayPropertiesFrm(this, m_oServerNode, sDn).ShowDialog(this);
						break;
					default:
						new DevicePropertiesFrm(this, m_oServerNode, sDn, m_sCurrentDn).ShowDialog(this);
						break;
				}
			}
			catch(Exception exp)
			{
				weltedex.debug.DebugView.Debug.println(exp.ToString());
				MessageBox.Show(this, exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Deletes the selected rows with the DeviceFactory removal of their kind; an organization
		/// goes with everything under it.
		/// </summary>
		private void miDelete_Click(object sender, EventArgs e)
		{
			if(CurrentList.SelectedItems.Count == 0)
				return;
			if(MessageBox.Show(this, "Do you want to delete the selected items?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;

			try
			{
				this.Cursor = Cursors.WaitCursor;
				// Each removed row leaves the selection, so the loop always takes the first one.
				// If a removal throws, the loop stops, and rows already deleted stay off the list.
				while(CurrentList.SelectedItems.Count > 0)
				{
					MnmItem oItem = (MnmItem)CurrentList.SelectedItems[0];
					CLdapEntry oEntry = oItem.Entry;
					// The tab is tested first, so on the organization tab every row goes through
					// the unit removal whatever its Type. The model checks then come before the
					// server-tab fallback.
					if(tcDevice.SelectedIndex == TAB_ORGANIZATION)
						Common.RemoveOuGroupEntrys(m_oServerNode, oEntry.getDn());
					else if(oItem.Type == Common.AP_MODEL_AUTO_UPGRADE_SERVER)
						DeviceFactory.RemoveAutoUpgradeServer(m_oServerNode, oEntry);
					else if(oItem.Type == Common.AP_MODEL_BROADCASTING_SERVER)
						DeviceFactory.RemoveBroadcastingServer(m_oServerNode, oEntry.getDn());
					else if(oItem.Type == Common.AP_MODEL_GATE_KEEPER)
						DeviceFactory.RemoveGatekeeper(m_oServerNode, oEntry);
					else if(oItem.Type == Common.AP_MODEL_PROXY_SERVER)
						DeviceFactory.RemoveProxyServer(m_oServerNode, oEntry);
					else if(oItem.Type == Common.AP_MODEL_TRUNK)
						DeviceFactory.RemoveTrunk(m_oServerNode, oEntry);
					else if(tcDevice.SelectedIndex == TAB_SERVER)
						DeviceFactory.removeServer(m_oServerNode, oEntry.getDn());
					else
						DeviceFactory.RemoveDevice(m_oServerNode, oEntry.getDn());
					CurrentList.Items.Remove(oItem);
				}
				// After organizations are removed, the menu tree under the current DN is refreshed
				// as well.
				if(tcDevice.SelectedIndex == TAB_ORGANIZATION)
					Common.Main.updateMenuNode(m_oServerNode, m_sCurrentDn);
			}
			catch(Exception exp)
			{
				weltedex.debug.DebugView.Debug.println(exp.ToString());
				MessageBox.Show(this, exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void miRefresh_Click(object sender, EventArgs e)
		{
			updateDeviceList(m_sCurrentDn);
		}

		private void btnToParent_Click(object sender, EventArgs e)
		{
			// Moves to the parent DN; updateDeviceList disables this button at the device root.
			updateDeviceList(Common.GetParentsDnText(m_sCurrentDn));
		}

		// the terminal search of the whole directory, as the older device list opened it
		private void btnFullSearch_Click(object sender, EventArgs e)
		{
			// Opens a separate content window instead of changing this view.
			weltedex.ui.search.global.GlobalTerminalListFrm frm = new weltedex.ui.search.global.GlobalTerminalListFrm(m_oServerNode);
			Common.Main.showContent(frm);
			frm.Show();
		}
	}
}
