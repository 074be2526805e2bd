/*
 * Shows, in a details list view, the routing-pattern directory entries linked to one trunk, with a
 * right-click Properties menu. SetServerNode must be called before LoadRoutingPatternList, because
 * loading casts the node's DS to DServer and runs two LDAP searches under the route-pattern path.
 * One search finds entries whose trunk id equals the given id, and the other finds entries whose
 * route-trunks attribute names that id. Each match becomes a numbered row that carries its LDAP
 * entry, and Properties opens a dialog on the selected row's entry DN.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.ui.services.cm.dialplan;
using weltedex.ui.services.cm.dialplan.prop;
using weltedex.share;
using weltedex.comm;
using weltedex.ldap;
using static weltedex.debug.DebugView;

namespace weltedex.ui.component
{
	/// <summary>
	/// Summary description for SetRoutingPatternList.
	/// </summary>
	public class SetRoutingPatternList : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Null until SetServerNode is called; loading before then throws inside the try block and
		/// is only logged.
		/// </summary>
		private MenuNode m_oServerNode;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader chRoutingPattern;
		private System.Windows.Forms.ContextMenu cmRoutingPattern;
		private System.Windows.Forms.GroupBox gbRoutingPattern;
		private weltedex.share.control.CListView lvRoutingPattern;
		private System.Windows.Forms.MenuItem miProperties;
		private System.Windows.Forms.ColumnHeader chDescription;

		public SetRoutingPatternList()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			this.gbRoutingPattern = new System.Windows.Forms.GroupBox();
			this.lvRoutingPattern = new weltedex.share.control.CListView();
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
			this.gbRoutingPattern.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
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
			this.lvRoutingPattern.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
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
		#endregion

		public void SetServerNode(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
		}

		/// <summary>
		/// Replaces each LDAP filter special character with a backslash and two hex digits, e.g.
		/// "a*(b)" becomes "a\2a\28b\29". Each character is handled once, so the backslashes this
		/// adds are never escaped again. A null value is returned as is.
		/// </summary>
		private static String EscapeLdapFilterValue(String sValue)
		{
			if (sValue == null)
				return sValue;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (char c in sValue)
			{
				switch (c)
				{
					case '\\': sb.Append("\\5c"); break;
					case '*': sb.Append("\\2a"); break;
					case '(': sb.Append("\\28"); break;
					case ')': sb.Append("\\29"); break;
					case '\0': sb.Append("\\00"); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}

		public void LoadRoutingPatternList(String sTrunkTerminalId)
		{
			try
			{
				// The id is escaped so that characters such as '*' or ')' in it cannot change the
				// filter's structure.
				String Filter = "(&(cmatTrunkId=" + EscapeLdapFilterValue(sTrunkTerminalId) + ")(cmatAddressT=" + 6 + ")(objectClass=cmocAddress))";
				ArrayList list = ( ( DServer )(m_oServerNode.DS) ).Ldap.searchDirectory(Filter, Common.PATH_ROUTE_PATTERN);
				for (int i = 0; i < list.Count; i++)
				{
					CLdapEntry ldapEntry = (CLdapEntry)list[i];
					String[] AddrListViewItem = new String[3];
					
					// Numbering follows the current row count, so it carries on across both
					// searches. The list is never cleared here, so a second call appends more
					// rows.
					AddrListViewItem[0] = (lvRoutingPattern.Items.Count + 1) + "";
					// A missing attribute leaves its column null, and that cell shows empty.
					if(ldapEntry.Attributes.ContainsKey("cmatAddressString"))
						AddrListViewItem[1] = ((CAttribute)ldapEntry.Attributes["cmatAddressString"]).Value;
					if(ldapEntry.Attributes.ContainsKey("description"))
						AddrListViewItem[2] = ((CAttribute)ldapEntry.Attributes["description"]).Value;
					MnmItem oItem = new MnmItem(AddrListViewItem, ldapEntry);
					lvRoutingPattern.Items.Add(oItem);
				}

				// The filter only requires the route-trunks attribute to be present, so the match
				// against this trunk is done in code below.
				Filter = "(&(cmatRouteTrunks=*)(cmatAddressT=" + 6 + ")(objectClass=cmocAddress))";
				list = ( ( DServer )(m_oServerNode.DS) ).Ldap.searchDirectory(Filter, Common.PATH_ROUTE_PATTERN);
				for (int i = 0; i < list.Count; i++)
				{
					CLdapEntry ldapEntry = (CLdapEntry)list[i];
					// Indexed without a ContainsKey check because the filter guarantees the
					// attribute exists.
					String routeTrunks = ((CAttribute)ldapEntry.Attributes["cmatRouteTrunks"]).Value;
					
					// For example, "id=5&x=1/id=7" splits into "id=5&x=1" and "id=7", and the
					// tokenizer reads the id from each segment.
					String[] arrayRouteTrunk = routeTrunks.Split('/');

					for (int j = 0; j < arrayRouteTrunk.Length; j++)
					{
						CAttributeTokenizer atRouteTrunk = new CAttributeTokenizer(arrayRouteTrunk[j], "&");
						String id = atRouteTrunk.GetKeyByValue("id", "=");
						
						// Compares against the raw, unescaped id, because this runs on returned
						// attribute values rather than inside a filter.
						if(id.CompareTo(sTrunkTerminalId) == 0)
						{
							String[] AddrListViewItem = new String[3];
					
							AddrListViewItem[0] = (lvRoutingPattern.Items.Count + 1) + "";
							if(ldapEntry.Attributes.ContainsKey("cmatAddressString"))
								AddrListViewItem[1] = ((CAttribute)ldapEntry.Attributes["cmatAddressString"]).Value;
							if(ldapEntry.Attributes.ContainsKey("description"))
								AddrListViewItem[2] = ((CAttribute)ldapEntry.Attributes["description"]).Value;
							MnmItem oItem = new MnmItem(AddrListViewItem, ldapEntry);
							lvRoutingPattern.Items.Add(oItem);

							// Stops at the first matching segment, so an entry that lists the
							// trunk more than once still gets one row.
							break;
						}
					}
				}
			}
			catch (Exception e)
			{
				// Rows added before the failure stay in the list.
				Debug.println(e.ToString());
			}
		}

		private void miAddPattern_Click(object sender, System.EventArgs e)
		{
			PatternProperties frmPatternProperties = new PatternProperties(ref lvRoutingPattern, m_oServerNode);
			frmPatternProperties.ShowDialog(this);
		}

		private void miRemovePattern_Click(object sender, System.EventArgs e)
		{
			if(lvRoutingPattern.SelectedItems.Count > 0)
			{
				MnmItem oItem = (MnmItem)lvRoutingPattern.SelectedItems[0];
				lvRoutingPattern.Items.Remove(oItem);
			}
		}

		private void miProperties_Click(object sender, System.EventArgs e)
		{
			if(lvRoutingPattern.SelectedItems.Count > 0)
			{
				// Only the first selected row is used; the dialog is modal, with no parent route
				// form.
				MnmItem oItem = (MnmItem)lvRoutingPattern.SelectedItems[0];
				RouteAddressPropertiesFrm frmRouteAddressProperties = new RouteAddressPropertiesFrm((RouteAddressFrm)null, m_oServerNode, oItem.Entry.getDn());
				frmRouteAddressProperties.ShowDialog(this);
			}
		}

		private void lvRoutingPattern_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// This runs on mouse-down, before the context menu opens, so Properties is enabled
				// only when the click lands on a row.
				MnmItem itemAtCurrentMousePoint = (MnmItem)lvRoutingPattern.GetItemAt(e.X, e.Y);
				if (itemAtCurrentMousePoint != null)
				{
					miProperties.Enabled = true;
				}
				else
				{
					miProperties.Enabled = false;
				}
			}
		}

		public System.Windows.Forms.ListView RoutingPatternList
		{
			get { return lvRoutingPattern; }
		}
	}
}
