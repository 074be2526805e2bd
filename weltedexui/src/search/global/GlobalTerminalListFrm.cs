/*
 * Lists terminal entries from the directory's device path that match the filter chosen in the
 * filter box, and offers reset, delete and properties actions on the rows. The constructor stores
 * the server node, builds the controls, applies the user level, initializes the filter box and
 * shows the overall terminal count. Each filter event clears the list, runs searchAllDirectory,
 * builds one MnmItem per entry with nine subitems in column order, updates the result count and
 * then passes the list to TerminalStatusRequest. Every handler reaches the directory and user
 * level through the DServer cast from m_oServerNode.DS. A right click sets which menu items are
 * enabled, and column clicks toggle the sort direction on one shared comparer.
 */
using System;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using weltedex.share;
using weltedex.share.control;
using weltedex.ui.device;
using weltedex.ui.device.prop;
using weltedex.comm;
using weltedex.ldap;
using static weltedex.debug.DebugView;
namespace weltedex.ui.search.global
{
	/// <summary>
	/// Search page listing terminals under the device path, with delete, properties and soft phone
	/// reset from the context menu.
	/// </summary>
	public class GlobalTerminalListFrm : ContentControl, IUserLevel
	{
		/// <summary>
		/// Set first in the constructor, because levelControl, InitFilter, the count query and
		/// every handler cast its DS to DServer for Ldap access.
		/// </summary>
		private MenuNode m_oServerNode;
		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.StatusBar sbTerminal;
		private System.Windows.Forms.StatusBarPanel pnlTotal;
		private System.Windows.Forms.StatusBarPanel pnlSearchCount;
		private System.Windows.Forms.StatusBarPanel pnlResult;
		private FilterBox m_oFilterBox;
		private weltedex.share.control.CListView lvTerminal;
		private System.Windows.Forms.ColumnHeader chVersion;
		private System.Windows.Forms.ColumnHeader chPhoneNumber;
		private System.Windows.Forms.ContextMenu cmTerminal;
		private System.Windows.Forms.MenuItem miDelete;
		private System.Windows.Forms.MenuItem miProperties;
		private System.Windows.Forms.ColumnHeader chDeviceName;
		private System.Windows.Forms.ColumnHeader chType;
		private System.Windows.Forms.ColumnHeader chModelName;
		private System.Windows.Forms.ColumnHeader chStatus;
        private ColumnHeader chIPAddress;
        private ColumnHeader chDescription;
        private ColumnHeader chOrganization;
        private MenuItem miReset;
        /// <summary>
        /// One comparer lives as long as the control, so SortingType carries over between clicks,
        /// including clicks on a different column.
        /// </summary>
        private ListViewItemComparer m_oComparer = new ListViewItemComparer();

		private System.ComponentModel.Container components = null;

        /// <summary>
        /// InitializeComponent must run before levelControl clears the list's menu, and
        /// m_oServerNode must be set before levelControl and InitFilter read it.
        /// </summary>
        public GlobalTerminalListFrm(MenuNode oServerNode)
		{
            m_oServerNode = oServerNode;
			InitializeComponent();
			initComponent();
			levelControl();
            // The second argument to InitFilter is passed as 1; its meaning is defined by
            // FilterBox.
            m_oFilterBox.InitFilter(m_oServerNode, 1);
            // This count covers all terminals and does not depend on any filter, while
            // pnlSearchCount is rewritten after each search.
            pnlTotal.Text = "Total Terminals : " + Common.GetTerminalTotalCount(((DServer)m_oServerNode.DS).Ldap).ToString();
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.pnlTop = new System.Windows.Forms.Panel();
            this.m_oFilterBox = new FilterBox();
            this.sbTerminal = new System.Windows.Forms.StatusBar();
            this.pnlTotal = new System.Windows.Forms.StatusBarPanel();
            this.pnlSearchCount = new System.Windows.Forms.StatusBarPanel();
            this.pnlResult = new System.Windows.Forms.StatusBarPanel();
            this.lvTerminal = new weltedex.share.control.CListView();
            this.chDeviceName = new System.Windows.Forms.ColumnHeader();
            this.chOrganization = new System.Windows.Forms.ColumnHeader();
            this.chType = new System.Windows.Forms.ColumnHeader();
            this.chModelName = new System.Windows.Forms.ColumnHeader();
            this.chVersion = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chIPAddress = new System.Windows.Forms.ColumnHeader();
            this.chPhoneNumber = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.cmTerminal = new System.Windows.Forms.ContextMenu();
            this.miDelete = new System.Windows.Forms.MenuItem();
            this.miProperties = new System.Windows.Forms.MenuItem();
            this.miReset = new System.Windows.Forms.MenuItem();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlSearchCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlResult)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.m_oFilterBox);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 25);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(912, 96);
            this.pnlTop.TabIndex = 6;
            // 
            // m_oFilterBox
            // 
            this.m_oFilterBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_oFilterBox.Location = new System.Drawing.Point(16, 8);
            this.m_oFilterBox.Name = "m_oFilterBox";
            this.m_oFilterBox.Size = new System.Drawing.Size(878, 80);
            this.m_oFilterBox.TabIndex = 0;
            this.m_oFilterBox.OnFilterEvent += new FilterEventHandler(this.m_oFilterBox_OnFilterEvent);
            // 
            // sbTerminal
            // 
            this.sbTerminal.Location = new System.Drawing.Point(0, 511);
            this.sbTerminal.Name = "sbTerminal";
            this.sbTerminal.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.pnlTotal,
            this.pnlSearchCount,
            this.pnlResult});
            this.sbTerminal.ShowPanels = true;
            this.sbTerminal.Size = new System.Drawing.Size(912, 22);
            this.sbTerminal.TabIndex = 8;
            // 
            // pnlTotal
            // 
            this.pnlTotal.Name = "pnlTotal";
            this.pnlTotal.Text = "Total Terminals : 0";
            this.pnlTotal.Width = 150;
            // 
            // pnlSearchCount
            // 
            this.pnlSearchCount.Name = "pnlSearchCount";
            this.pnlSearchCount.Text = "Search Results : 0";
            this.pnlSearchCount.Width = 150;
            // 
            // pnlResult
            // 
            this.pnlResult.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.pnlResult.Name = "pnlResult";
            this.pnlResult.Width = 595;
            // 
            // lvTerminal
            // 
            this.lvTerminal.AllowDrop = true;
            this.lvTerminal.BackColor = System.Drawing.SystemColors.Window;
            this.lvTerminal.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvTerminal.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDeviceName,
            this.chOrganization,
            this.chType,
            this.chModelName,
            this.chVersion,
            this.chStatus,
            this.chIPAddress,
            this.chPhoneNumber,
            this.chDescription});
            this.lvTerminal.ContextMenu = this.cmTerminal;
            this.lvTerminal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvTerminal.FullRowSelect = true;
            this.lvTerminal.GridLines = true;
            this.lvTerminal.Location = new System.Drawing.Point(0, 121);
            this.lvTerminal.Name = "lvTerminal";
            this.lvTerminal.Size = new System.Drawing.Size(912, 390);
            this.lvTerminal.TabIndex = 9;
            this.lvTerminal.UseCompatibleStateImageBehavior = false;
            this.lvTerminal.View = System.Windows.Forms.View.Details;
            this.lvTerminal.DoubleClick += new System.EventHandler(this.miProperties_Click);
            this.lvTerminal.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvTerminal_ColumnClick);
            this.lvTerminal.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvTerminal_MouseDown);
            // 
            // chDeviceName
            // 
            this.chDeviceName.Text = "Terminal Name";
            this.chDeviceName.Width = 110;
            // 
            // chOrganization
            // 
            this.chOrganization.Text = "Organization";
            this.chOrganization.Width = 86;
            // 
            // chType
            // 
            this.chType.Text = "Type";
            this.chType.Width = 68;
            // 
            // chModelName
            // 
            this.chModelName.Text = "Model";
            this.chModelName.Width = 74;
            // 
            // chVersion
            // 
            this.chVersion.Text = "Version";
            this.chVersion.Width = 59;
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            this.chStatus.Width = 83;
            // 
            // chIPAddress
            // 
            this.chIPAddress.Text = "IP Address";
            this.chIPAddress.Width = 91;
            // 
            // chPhoneNumber
            // 
            this.chPhoneNumber.Text = "Phone Number";
            this.chPhoneNumber.Width = 111;
            // 
            // chDescription
            // 
            this.chDescription.Text = "Description";
            this.chDescription.Width = 127;
            // 
            // cmTerminal
            // 
            this.cmTerminal.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miReset,
            this.miDelete,
            this.miProperties});
            // 
            // miDelete
            // 
            this.miDelete.Index = 1;
            this.miDelete.Text = "Delete";
            this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
            // 
            // miProperties
            // 
            this.miProperties.Index = 2;
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
            // 
            // miReset
            // 
            this.miReset.Index = 0;
            this.miReset.Text = "Reset";
            this.miReset.Click += new System.EventHandler(this.miReset_Click);
            // 
            // GlobalTerminalListFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.Controls.Add(this.lvTerminal);
            this.Controls.Add(this.sbTerminal);
            this.Controls.Add(this.pnlTop);
            this.Name = "GlobalTerminalListFrm";
            this.Size = new System.Drawing.Size(912, 533);
            this.Controls.SetChildIndex(this.pnlTop, 0);
            this.Controls.SetChildIndex(this.sbTerminal, 0);
            this.Controls.SetChildIndex(this.lvTerminal, 0);
            this.pnlTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlTotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlSearchCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlResult)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		#region member methods
		private void initComponent()
		{
            Text = "Search - Terminals";
		}

		public void levelControl()
		{
			// Monitor level users get no context menu, so delete, reset and properties cannot be
			// reached from the list.
			if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				lvTerminal.ContextMenu = null;
				lvTerminal.ContextMenuStrip = null;
			}
		}

		#endregion

		/// <summary>
		/// Subitem slots follow the header order: 0 name, 1 organization, 2 type, 3 model, 4
		/// version, 5 status, 6 IP address, 7 phone number, 8 description.
		/// </summary>
		private void m_oFilterBox_OnFilterEvent(FilterEvent e)
		{
			lvTerminal.Items.Clear();
			// Cleared so an error message from an earlier search does not stay next to new
			// results.
			pnlResult.Text = "";	
			Cursor = Cursors.WaitCursor;
			
			try
			{
				// One array is reused for every row; MnmItem receives it on each pass, and every
				// slot is rewritten before the next item is built.
				string[] sSubItems = new string[9];
				ArrayList oList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(e.Filter, Common.PATH_DEVICES);
				for(int i = 0; i < oList.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oList[i];
					// Like apatModelT and apatModel, cn is read without a presence check, so an
					// entry lacking it ends the listing through the catch below.
					sSubItems[0] = ((CAttribute)oEntry.Attributes["cn"]).Value;
                    sSubItems[1] = Common.GetOrganizationPathText(oEntry.getDn());

					// int.Parse throws when apatModelT is missing or not numeric, which ends the
					// whole listing; rows added before that point stay in the list.
					int nType = int.Parse(((CAttribute)oEntry.Attributes["apatModelT"]).Value);
					// nType is also stored on the item, where the reset handler tests it against
					// model type 3.
					sSubItems[2] = Common.GetModelTypeString(nType);
					
					string sModel = ((CAttribute)oEntry.Attributes["apatModel"]).Value;
					// apatModel holds a DN; this keeps the value of its first component, e.g.
					// "cn=X100,ou=models" gives "X100". A value without a comma makes Substring
					// throw.
					sModel = sModel.Substring(0, sModel.IndexOf(','));
					// If the component has no '=', IndexOf gives -1 and the +1 makes the start
					// index 0, so "X100" stays "X100".
					sModel = sModel.Substring(sModel.IndexOf('=') + 1);
					sSubItems[3] = sModel;

                    // Because the array is shared, each optional slot gets "" when its attribute
                    // is absent, so values never carry over from the previous entry.
                    if (oEntry.Attributes.ContainsKey("description"))
                    {
                        sSubItems[8] = ((CAttribute)oEntry.Attributes["description"]).Value;
                    }
                    else
                    {
                        sSubItems[8] = "";
                    }

                    sSubItems[4] = "";
					if(oEntry.Attributes.ContainsKey("apatVersion"))
					{
						sSubItems[4] = ((CAttribute)oEntry.Attributes["apatVersion"]).Value;
					}
					
					// Every row starts with the state text for 100; TerminalStatusRequest created
					// below receives the list to fill in live status.
					sSubItems[5] = Common.GetTerminalStateString(100);


					sSubItems[6] = "";
					if(oEntry.Attributes.ContainsKey("apatIpAddress"))
					{
						sSubItems[6] = ((CAttribute)oEntry.Attributes["apatIpAddress"]).Value;
					}

                    sSubItems[7] = "";
                    // A new builder is created for each entry so that phone numbers do not pile up
                    // across rows.
                    StringBuilder oBuilder = new StringBuilder();
                    if (oEntry.Attributes.ContainsKey("cmatAddressString"))
					{
                        // Multiple address values are joined with commas, e.g. "1001,1002".
                        ArrayList oValues = ((CAttribute)oEntry.Attributes["cmatAddressString"]).getValues();
                        for (int x = 0; x < oValues.Count; x++)
                        {
                            if(oBuilder.Length > 0)
                                oBuilder.Append(",");
                            oBuilder.Append(oValues[x].ToString());
                        }
					}
                    // The builder is still empty when the attribute is absent or has no values,
                    // which leaves slot 7 as "".
                    if (oBuilder.Length > 0)
                    {
                        sSubItems[7] = oBuilder.ToString();
                    }
				
					// The entry is kept on the item because delete, properties and reset later
					// read its DN and attributes through oItem.Entry.
					MnmItem oItem = new MnmItem(sSubItems, oEntry);
					oItem.Type = nType;
					lvTerminal.Items.Add(oItem);
				}
			}
			catch(Exception e2)
			{
				// The error is shown in the result panel with a leading space, and the rows added
				// before the failure stay listed.
				Debug.println(e2.ToString());
				pnlResult.Text = " " + e2.Message;
			}
			finally
			{
				Cursor = Cursors.Default;
			}

			// This runs after the finally block, so after an error it counts only the rows added
			// before the failure.
			pnlSearchCount.Text = "Search Results : " + lvTerminal.Items.Count.ToString();


			// This also runs after a failed search, so it receives whatever partial list exists.
			TerminalStatusRequest oTStatus = new TerminalStatusRequest(ref lvTerminal, m_oServerNode, TerminalListType.tGlobal);
		}

		/// <summary>
		/// A single confirmation covers every selected terminal.
		/// </summary>
		private void miDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (lvTerminal.SelectedItems.Count == 0) return;
				if (MessageBox.Show(this, "Are you sure you want to delete terminal?", "Delete", 
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
		
				Cursor = Cursors.WaitCursor;
                // Always removes the first selected item, so the loop shrinks the selection until
                // it is empty; if RemoveDevice throws, the item stays listed and the remaining
                // ones are not processed.
                while (lvTerminal.SelectedItems.Count != 0)
                {
                    MnmItem oItem = (MnmItem)lvTerminal.SelectedItems[0];
                    // The row is removed from the list only after RemoveDevice returns for that
                    // DN.
                    DeviceFactory.RemoveDevice(m_oServerNode, oItem.Entry.getDn());
                    lvTerminal.SelectedItems[0].Remove();
                }
				
				// The last modified marker on the device path is updated only after every removal
				// succeeded.
				Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_DEVICES);
			}
			catch(Exception e2)
			{
				MessageBox.Show(this, e2.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// After showing the message, the server node and error text go to the main frame's
				// TimeoutRestart, as in the properties handler.
				Common.Main.TimeoutRestart(m_oServerNode, e2.Message);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Also wired to the list's double click, so double clicking a row opens the same modal
		/// dialog for the first selected item only.
		/// </summary>
		private void miProperties_Click(object sender, System.EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
			
				if(lvTerminal.SelectedItems.Count > 0)
				{
					MnmItem oItem = (MnmItem)lvTerminal.SelectedItems[0];
					// The parent DN is everything after the first comma, e.g. "cn=t1,ou=devices"
					// gives "ou=devices".
					int nIndex = oItem.Entry.getDn().IndexOf(',');
					// A DN with no comma makes IndexOf return -1 and Substring start at 0, so the
					// whole DN is passed as the parent.
					string sParentDn = oItem.Entry.getDn().Substring(nIndex + 1);
					DevicePropertiesFrm frm = new DevicePropertiesFrm(null, m_oServerNode, oItem.Entry.getDn(), sParentDn);
					frm.Text = "Terminal Properties";
					frm.ShowDialog(this);
				}
			}
			catch(Exception e2)
			{
				MessageBox.Show(this, e2.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				Common.Main.TimeoutRestart(m_oServerNode, e2.Message);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void lvTerminal_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// GetItemAt returns null over empty space, and casting null to MnmItem succeeds,
				// so the null check below decides.
				MnmItem oItem = (MnmItem)lvTerminal.GetItemAt(e.X, e.Y);
				// All menu items are disabled first and enabled again only when the click lands on
				// an item, so right clicking empty space shows a disabled menu.
				for (int i=0; i<cmTerminal.MenuItems.Count; i++)
				{
					cmTerminal.MenuItems[i].Enabled = false;
				}

				if (oItem != null) 
				{
                    miReset.Enabled = true;
					miDelete.Enabled = true;
					miProperties.Enabled = true;
				}
			}
		}


		/// <summary>
		/// Each click flips the stored direction, so a click on a new column continues from the
		/// last direction instead of always starting ascending.
		/// </summary>
		private void lvTerminal_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			m_oComparer.Column = e.Column;			
			// Sorting is always textual, so numeric columns order as strings.
			m_oComparer.bNumeric = false;

			if (m_oComparer.SortingType == SortOrder.Ascending) 
            {
				m_oComparer.SortingType = SortOrder.Descending;
			}
			else 
            {
				m_oComparer.SortingType = SortOrder.Ascending;
			}

			((CListView)sender).ListViewItemSorter = m_oComparer;
			((CListView)sender).Sort();
		}

        /// <summary>
        /// Unlike properties, the reset handler walks every selected item.
        /// </summary>
        private void miReset_Click(object sender, EventArgs e)
        {
            try
            {
                string sName = "";
                string sTeminalRef = "";
                bool bFlag = false;

                for (int i = 0; i < lvTerminal.SelectedItems.Count; i++)
                {
                    MnmItem oItem = (MnmItem)lvTerminal.SelectedItems[i];
                    // Only items with entry type 5 and model type 3 are reset; other selected
                    // items are skipped without notice.
                    if (oItem.Entry.getEntryType() == 5 && oItem.Type == 3)
                    {
                        // Both values are reset to "0" for each qualifying item, so a tag found
                        // for one phone is never sent for the next.
                        sName = "0";
                        sTeminalRef = "0";
                        if (oItem.Entry.Attributes.ContainsKey("cmatTerminalRef"))
                        {
                            string sDn = ((CAttribute)oItem.Entry.Attributes["cmatTerminalRef"]).Value;
                            // The reference DN is converted by GetSearchBaseDnText, and
                            // getProperty returns the referenced entry's attributes as a Hashtable
                            // keyed by attribute name.
                            Hashtable oHash = ((DServer)m_oServerNode.DS).Ldap.getProperty(Common.GetSearchBaseDnText(sDn));
                            if (oHash.ContainsKey("cmatTag"))
                            {
                                sName = ((CAttribute)oHash["cmatTag"]).Value;
                            }
                            // The reset is sent only when the referenced terminal has cmatIp;
                            // sName stays "0" if cmatTag is absent.
                            if (oHash.ContainsKey("cmatIp"))
                            {
                                Common.IpPhoneResetNotify(m_oServerNode, sName);
                                bFlag = true;
                            }
                        }
                    }
                }

                // The success message appears if at least one reset was sent; an exception partway
                // through reports failure even though earlier phones were already notified.
                if (bFlag)
                {
                    MessageBox.Show(this, "Phone reset OK!", "Reset", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception e2)
            {
                MessageBox.Show(this, "Phone reset fail! : " + e2.Message, "Fail", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
	}
}
