/*
 * Shows, inside a group box, the routing pattern address entries linked to one trunk, numbered in
 * load order. SetServerNode must be called before LoadRoutingPatternList, which reads the LDAP
 * connection from that node. Loading runs two searches: one for entries whose cmatTrunkId equals
 * the trunk id, then one scanning entries with cmatRouteTrunks for a segment naming that trunk.
 * Both passes append to the list without clearing it. A right-click enables Properties only over
 * an item, and Properties opens a modal route address dialog for the selected entry.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using weltedex.comm;
using weltedex.share;
using weltedex.share.control;
using weltedex.ldap;
using weltedex.ui.services.cm.dialplan;
using weltedex.ui.services.cm.dialplan.prop;

namespace weltedex.ui.device.component
{
	public class SetRoutingPatternList : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Set only through SetServerNode; it supplies the directory connection and is passed on to
		/// the properties dialog.
		/// </summary>
		private MenuNode m_oServerNode;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader chRoutingPattern;
		private System.Windows.Forms.ContextMenu cmRoutingPattern;
		private System.Windows.Forms.GroupBox gbRoutingPattern;
		private CListView lvRoutingPattern;
		private System.Windows.Forms.MenuItem miProperties;
		private System.Windows.Forms.ColumnHeader chDescription;
		private System.ComponentModel.Container components = null;

		public SetRoutingPatternList()
		{
			InitializeComponent();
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

		private void InitializeComponent()
		{
			this.gbRoutingPattern = new System.Windows.Forms.GroupBox();
			this.lvRoutingPattern = new CListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.chRoutingPattern = new System.Windows.Forms.ColumnHeader();
			this.chDescription = new System.Windows.Forms.ColumnHeader();
			this.cmRoutingPattern = new System.Windows.Forms.ContextMenu();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.gbRoutingPattern.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbRoutingPattern
			// 
			this.gbRoutingPattern.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.gbRoutingPattern.Controls.Add(this.lvRoutingPattern);
			this.gbRoutingPattern.Location = new System.Drawing.Point(0, 0);
			this.gbRoutingPattern.Name = "gbRoutingPattern";
			this.gbRoutingPattern.Size = new System.Drawing.Size(360, 160);
			this.gbRoutingPattern.TabIndex = 33;
			this.gbRoutingPattern.TabStop = false;
			this.gbRoutingPattern.Text = "Routing Pattern";
			// 
			// lvRoutingPattern
			// 
			this.lvRoutingPattern.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lvRoutingPattern.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								this.columnHeader1,
																								this.chRoutingPattern,
																								this.chDescription});
			this.lvRoutingPattern.ContextMenu = this.cmRoutingPattern;
			this.lvRoutingPattern.FullRowSelect = true;
			this.lvRoutingPattern.GridLines = true;
			this.lvRoutingPattern.Location = new System.Drawing.Point(24, 24);
			this.lvRoutingPattern.Name = "lvRoutingPattern";
            this.lvRoutingPattern.Size = new System.Drawing.Size(312, 120);
			this.lvRoutingPattern.TabIndex = 1;
			this.lvRoutingPattern.View = System.Windows.Forms.View.Details;
			this.lvRoutingPattern.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvRoutingPattern_MouseDown);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "No.";
			this.columnHeader1.Width = 33;
			// 
			// chRoutingPattern
			// 
			this.chRoutingPattern.Text = "Routing Pattern";
			this.chRoutingPattern.Width = 104;
			// 
			// chDescription
			// 
			this.chDescription.Text = "Description";
			this.chDescription.Width = 155;
			// 
			// cmRoutingPattern
			// 
			this.cmRoutingPattern.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							 this.miProperties});
			// 
			// miProperties
			// 
			this.miProperties.Index = 0;
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
			// 
			// SetRoutingPatternList
			// 
			this.Controls.Add(this.gbRoutingPattern);
			this.Name = "SetRoutingPatternList";
			this.Size = new System.Drawing.Size(368, 160);
			this.gbRoutingPattern.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		public void SetServerNode(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
		}

		/// <summary>
		/// Replaces each LDAP filter special character with a backslash and two hex digits so the
		/// value matches literally; for example "a*b" becomes "a\2ab". Null is returned unchanged.
		/// </summary>
		private static string EscapeLdapFilterValue(string sValue)
		{
			if (sValue == null)
			{
				return sValue;
			}

			StringBuilder oBuilder = new StringBuilder();
			foreach (char c in sValue)
			{
				switch (c)
				{
					case '\\':
						oBuilder.Append("\\5c");
						break;
					case '*':
						oBuilder.Append("\\2a");
						break;
					case '(':
						oBuilder.Append("\\28");
						break;
					case ')':
						oBuilder.Append("\\29");
						break;
					case '\0':
						oBuilder.Append("\\00");
						break;
					default:
						oBuilder.Append(c);
						break;
				}
			}
			return oBuilder.ToString();
		}

		/// <summary>
		/// Calling it again appends to the existing rows, and any exception is only traced, leaving
		/// rows added before the failure.
		/// </summary>
		public void LoadRoutingPatternList(string sTrunkTerminalId)
		{
			try
			{
				// Only the first filter is escaped; the second pass compares the raw trunk id
				// against each segment value.
				string sFilter = "(&(cmatTrunkId=" + EscapeLdapFilterValue(sTrunkTerminalId)
					+ ")(cmatAddressT=" + 6
					+ ")(objectClass=cmocAddress))" ;

				ArrayList arrayList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.GetSearchBaseDnText(Common.PATH_ADDRESSES));
				for(int i = 0 ; i < arrayList.Count; i++)
				{
					CLdapEntry oCurrentLdapEntry = (CLdapEntry)arrayList[i];
					string[] cmData = new string[3];
					// Numbers continue from the current row count, so rows from the second pass
					// follow on from the first.
					cmData[0] = lvRoutingPattern.Items.Count + 1 + "";
					if( oCurrentLdapEntry.Attributes.ContainsKey("cmatAddressString") )
					{
						cmData[1] = ((CAttribute)oCurrentLdapEntry.Attributes["cmatAddressString"]).Value;
					}
					if( oCurrentLdapEntry.Attributes.ContainsKey("description") )
					{
						cmData[2] = ((CAttribute)oCurrentLdapEntry.Attributes["description"]).Value;
					}
					MnmItem oMnmItem = new MnmItem(cmData, oCurrentLdapEntry);
					
					lvRoutingPattern.Items.Add(oMnmItem);
				}

				// Matches any entry that has a cmatRouteTrunks value; the trunk test happens
				// client-side below.
				string sFilter2 = "(&(cmatRouteTrunks=*)"
					+ "(cmatAddressT=" + 6 + ")"
					+ "(objectClass=cmocAddress)"
					+ ")" ;
				
				arrayList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter2, Common.GetSearchBaseDnText(Common.PATH_ADDRESSES));
				for(int i = 0 ; i < arrayList.Count; i++)
				{
					CLdapEntry oCurrentLdapEntry = (CLdapEntry)arrayList[i];
					string sConvertAttribute = ((CAttribute)oCurrentLdapEntry.Attributes["cmatRouteTrunks"]).Value;
					// The attribute holds '/'-separated segments, each tokenized on '&', and the
					// id value of each segment is compared with the trunk id.
					string[] saRouteTrunks = sConvertAttribute.Split('/');
					for(int j = 0; j < saRouteTrunks.Length; j = j + 1)
					{
						CAttributeTokenizer oAttributeProfileToken = new CAttributeTokenizer(saRouteTrunks[j], "&");
						string sRouteTrunks = oAttributeProfileToken.GetKeyByValue("id","=");
						
						// CompareTo returns 0 only when the two strings are equal.
						if (sRouteTrunks.CompareTo(sTrunkTerminalId) == 0)
						{
							// add row;
							string[] cmData = new string[3];
							cmData[0] = lvRoutingPattern.Items.Count + 1 + "";
							if( oCurrentLdapEntry.Attributes.ContainsKey("cmatAddressString") )
							{
								cmData[1] = ((CAttribute)oCurrentLdapEntry.Attributes["cmatAddressString"]).Value;
							}
							if( oCurrentLdapEntry.Attributes.ContainsKey("description") )
							{
								cmData[2] = ((CAttribute)oCurrentLdapEntry.Attributes["description"]).Value;
							}
							MnmItem oMnmItem = new MnmItem(cmData, oCurrentLdapEntry);
							
							lvRoutingPattern.Items.Add(oMnmItem);

							// insert 다음에 for문을 빠져 나가야 함
							break;
						}
					}
				}
			}
			catch (Exception oException)
			{
				Trace.WriteLineIf(Common.DEBUG_EXCEPTION, oException.ToString());
			}
		}

		private void miRemovePattern_Click(object sender, System.EventArgs e)
		{
			if (lvRoutingPattern.SelectedItems.Count > 0)
			{
				MnmItem oSelectedItem = (MnmItem)lvRoutingPattern.SelectedItems[0];
				lvRoutingPattern.Items.Remove(oSelectedItem);
			}
		}

		/// <summary>
		/// Acts on the first selected row only; with nothing selected it does nothing.
		/// </summary>
		private void miProperties_Click(object sender, System.EventArgs e)
		{
			if (lvRoutingPattern.SelectedItems.Count > 0)
			{
				MnmItem oSelectedItem = (MnmItem)lvRoutingPattern.SelectedItems[0];
				
				RouteAddressPropertiesFrm oRouteAddressPropertiesFrm = new RouteAddressPropertiesFrm((RouteAddressFrm)null, m_oServerNode, oSelectedItem.Entry.getFullPath(), 1);
				oRouteAddressPropertiesFrm.ShowDialog(this);
			}
		}
		
		/// <summary>
		/// Enables Properties only when the right-click lands on a row, so the menu never opens the
		/// dialog for empty space.
		/// </summary>
		private void lvRoutingPattern_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				MnmItem oListViewItem = (MnmItem)lvRoutingPattern.GetItemAt(e.X, e.Y);
				// did they click on an item?
				if(oListViewItem != null)
				{//if they did make sure the correct buttons are enabled 
					miProperties.Enabled = true;
				} 
				// if they didn't click on an item change the menu accordingly 
				else
				{
					miProperties.Enabled = false;
				}
			}
		}
		
		/// <summary>
		/// Exposes the list view so a host form can read the loaded rows.
		/// </summary>
		public ListView RoutingPatternList
		{
			get
			{
				return lvRoutingPattern;
			}
		}
	}
}
