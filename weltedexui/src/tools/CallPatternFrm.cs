/*
 * Shows the call patterns stored under Common.PATH_CALL_PATTERN in the server's LDAP directory as
 * a list, with a context menu for add, delete, refresh and properties. LoadCallPatternList
 * rebuilds the rows from a directory search. Each row is an MnmItem that keeps its CLdapEntry, so
 * later actions can read the entry's DN and attributes without searching again. Add and properties
 * open CallPatternPropertiesFrm modally, passing this control and the server node. Delete removes
 * both the directory entry and its row. Values placed in LDAP filters are escaped first.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using weltedex.comm;
using weltedex.share;
using weltedex.sscp.manager;
using weltedex.sscp.provider;
using weltedex.ldap;
using weltedex.ui.tools.prop;
using weltedex.ui.system.prop;
using static weltedex.debug.DebugView;
using weltedex.debug;

namespace weltedex.ui.tools
{
	/// <summary>
	/// Summary description for CallPatternFrm.
	/// </summary>
	public class CallPatternFrm : weltedex.share.control.ContentControl
	{
		#region Control
		/// <summary>
		/// Handlers cast rows to MnmItem, so only MnmItem rows may be added to this list.
		/// </summary>
		private weltedex.share.control.CListView m_lvCallPattern;
		/// <summary>
		/// Server node whose DS is cast to DServer to reach Ldap for every search and delete.
		/// </summary>
		private MenuNode m_oServerNode;
		private System.Windows.Forms.ColumnHeader chNo;
		private System.Windows.Forms.ColumnHeader chCallPatternName;
		private System.Windows.Forms.ColumnHeader chCallPatterns;
		private System.Windows.Forms.ContextMenu cmCallPattern;
		private System.Windows.Forms.MenuItem miAdd;
		private System.Windows.Forms.MenuItem miRemove;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem miRefresh;
		private System.Windows.Forms.MenuItem miProperties;
		private ColumnHeader chCallPatternDesc;
		#endregion
		private System.ComponentModel.Container components = null;
		public CallPatternFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Runs after InitializeComponent, so the title set here is the final one.
			initComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{				
				if(components != null)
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
            this.m_lvCallPattern = new weltedex.share.control.CListView();
            this.chNo = new System.Windows.Forms.ColumnHeader();
            this.chCallPatternName = new System.Windows.Forms.ColumnHeader();
            this.chCallPatterns = new System.Windows.Forms.ColumnHeader();
            this.chCallPatternDesc = new System.Windows.Forms.ColumnHeader();
            this.cmCallPattern = new System.Windows.Forms.ContextMenu();
            this.miAdd = new System.Windows.Forms.MenuItem();
            this.miRemove = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.miRefresh = new System.Windows.Forms.MenuItem();
            this.miProperties = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // m_lvCallPattern
            // 
            this.m_lvCallPattern.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_lvCallPattern.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNo,
            this.chCallPatternName,
            this.chCallPatterns,
            this.chCallPatternDesc});
            this.m_lvCallPattern.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lvCallPattern.FullRowSelect = true;
            this.m_lvCallPattern.GridLines = true;
            this.m_lvCallPattern.Location = new System.Drawing.Point(0, 0);
            this.m_lvCallPattern.Name = "m_lvCallPattern";
            this.m_lvCallPattern.Size = new System.Drawing.Size(704, 270);
            this.m_lvCallPattern.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_lvCallPattern.TabIndex = 2;
            this.m_lvCallPattern.View = System.Windows.Forms.View.Details;
            this.m_lvCallPattern.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lvCallPattern_MouseDown);
            this.m_lvCallPattern.DoubleClick += new System.EventHandler(this.m_lvCallPattern_DoubleClick);
            // 
            // chNo
            // 
            this.chNo.Text = "No.";
            this.chNo.Width = 40;
            // 
            // chCallPatternName
            // 
            this.chCallPatternName.Text = "Call Pattern Name";
            this.chCallPatternName.Width = 200;
            // 
            // chCallPatterns
            // 
            this.chCallPatterns.Text = "Call Patterns";
            this.chCallPatterns.Width = 200;
            // 
            // chCallPatternDesc
            // 
            this.chCallPatternDesc.Text = "Call Description";
            this.chCallPatternDesc.Width = 250;
            // 
            // cmCallPattern
            // 
            this.cmCallPattern.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAdd,
            this.miRemove,
            this.menuItem3,
            this.miRefresh,
            this.miProperties});
            // 
            // miAdd
            // 
            this.miAdd.Index = 0;
            this.miAdd.Text = "Add Call Pattern";
            this.miAdd.Click += new System.EventHandler(this.miAdd_Click);
            // 
            // miRemove
            // 
            this.miRemove.Index = 1;
            this.miRemove.Text = "Delete";
            this.miRemove.Click += new System.EventHandler(this.miRemove_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 2;
            this.menuItem3.Text = "-";
            // 
            // miRefresh
            // 
            this.miRefresh.Index = 3;
            this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // miProperties
            // 
            this.miProperties.Index = 4;
            this.miProperties.Text = "Properties";
            this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
            // 
            // CallPatternFrm
            // 
            this.ClientSize = new System.Drawing.Size(704, 270);
            this.ContextMenu = this.cmCallPattern;
            this.Controls.Add(this.m_lvCallPattern);
            this.Controls.SetChildIndex(this.m_lvCallPattern, 0);
            this.Name = "CallPatternFrm";
            this.Text = "Call Pattern";
            this.ResumeLayout(false);

		}
		#endregion

		private void initComponent()
		{
			this.Text = "Call Pattern";				
		}
		public System.Windows.Forms.ListView GetListControl()
		{
			return m_lvCallPattern;
		}
		/// <summary>
		/// Clears the list first so that a refresh does not duplicate rows. Any failure is logged
		/// and shown, and then passed to Common.Main.TimeoutRestart with its message.
		/// </summary>
		public void LoadCallPatternList()
		{
			try
			{
				//오브젝트 초기화..
                m_lvCallPattern.Items.Clear();

				//모든 디렉토리 검색..
				ArrayList oAl = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(CConstant.SS_APOCCPATTERN, Common.PATH_CALL_PATTERN);
				// The "No." column is i+1, so numbering follows the order of the search results.
				for(int i=0; i<oAl.Count; i++)
				{
					CLdapEntry oLEntry = ((CLdapEntry)oAl[i]);

					string sName = "";
					string sDesc = "";

					// cn and description are optional; when either is missing, its column shows an
					// empty string.
					if(oLEntry.Attributes.ContainsKey(CConstant.ATTR_NAME_CN))
						sName = ((CAttribute)oLEntry.Attributes[CConstant.ATTR_NAME_CN]).Value;
					if(oLEntry.Attributes.ContainsKey("description"))
						sDesc = ((CAttribute)oLEntry.Attributes["description"]).Value;

					StringBuilder sPatterns = new StringBuilder();
					// Unlike cn and description, apatCPattern is read without a ContainsKey check.
					// All of its values are joined with ", ", so the values "1234" and "5678"
					// display as "1234, 5678".
					ArrayList oAlPatterns = ((CAttribute)oLEntry.Attributes["apatCPattern"]).getValues();
					for(int j=0; j<oAlPatterns.Count; j++)
					{
						if(j != 0)
							sPatterns.Append(", ");
						sPatterns.Append((string)oAlPatterns[j]);
					}
					
					// The four strings fill the four column headers in order, and the entry is
					// stored for later DN lookups.
					MnmItem ListItem = new MnmItem(new string[] {(i+1).ToString(), sName, sPatterns.ToString(), sDesc}, oLEntry);
					
					m_lvCallPattern.Items.Add(ListItem);
				}			
			}
			catch(Exception oEx)
			{
				DebugView.Debug.println(oEx.ToString());
				System.Windows.Forms.MessageBox.Show(this, oEx.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				Common.Main.TimeoutRestart( m_oServerNode, oEx.Message); 
			}
		}
		
		private void miAdd_Click(object sender, System.EventArgs e)
		{
            AddCallPatternFilter();
		}
		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			LoadCallPatternList();
		}
		/// <summary>
		/// Opens the properties dialog in mode 0 with no DN. The finally block restores the cursor
		/// whether the dialog returns or throws; errors are only shown.
		/// </summary>
		public void AddCallPatternFilter()
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				CallPatternPropertiesFrm oDg = new CallPatternPropertiesFrm(this, m_oServerNode, 0);
				oDg.ShowDialog();
			}
			catch(Exception oEx)
			{
				MessageBox.Show(this, oEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			finally
			{
				Cursor = Cursors.Default;	
			}
		}
		
		/// <summary>
		/// Opens the first selected row in mode 1 with its DN. With nothing selected,
		/// SelectedItems[0] throws and the message box reports it.
		/// </summary>
		private void miProperties_Click(object sender, System.EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				MnmItem oMnmItem = (MnmItem)m_lvCallPattern.SelectedItems[0];
				CallPatternPropertiesFrm oDg = new CallPatternPropertiesFrm(this, m_oServerNode, oMnmItem.Entry.getDn(), 1);
				oDg.ShowDialog();
			}
			catch(Exception oEx)
			{
				MessageBox.Show(this, oEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			finally
			{
				Cursor = Cursors.Default;	
			}		
		}		
		
		/// <summary>
		/// Same as Properties, except that errors also go to Common.Main.TimeoutRestart.
		/// </summary>
		private void m_lvCallPattern_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				MnmItem oMnmItem = (MnmItem)m_lvCallPattern.SelectedItems[0];
				CallPatternPropertiesFrm oDg = new CallPatternPropertiesFrm(this, m_oServerNode, oMnmItem.Entry.getDn(), 1);
				oDg.ShowDialog();
			}
			catch(Exception oEx)
			{
				MessageBox.Show(oEx.Message);
				Common.Main.TimeoutRestart( m_oServerNode, oEx.Message); 
			}
			finally
			{
				Cursor = Cursors.Default;	
			}							
		}
		/// <summary>
		/// A right click over a row enables every menu item. A right click on empty space disables
		/// Delete and Properties and leaves Add and Refresh as they were.
		/// </summary>
		private void m_lvCallPattern_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( e.Button.Equals(System.Windows.Forms.MouseButtons.Right) == true )
			{
				MnmItem oMnmItem = (MnmItem)m_lvCallPattern.GetItemAt(e.X, e.Y);

				if( oMnmItem != null )
				{
					for( int i=0; i < cmCallPattern.MenuItems.Count; i++ )
						cmCallPattern.MenuItems[i].Enabled = true;
				}
				else
				{
					miRemove.Enabled = false;
					miProperties.Enabled = false;
				}
			}
		}
		
		private void miRemove_Click(object sender, System.EventArgs e)
		{
			if( MessageBox.Show( this, "Do you want to delete call pattern?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes)
			{
				// 검색한 리스트를 삭제한다..
				try
				{
					// The loop runs once per originally selected row but always takes
					// SelectedItems[0]. Removing a row drops it from the selection, so the next
					// selected row moves to index 0.
					int nCount = m_lvCallPattern.SelectedItems.Count;
					for( int i=nCount-1; i >= 0; i-- )
					{
						// 리스트에서 선택되 있는 넘버를 얻는다..
						MnmItem oMnmItem = (MnmItem)m_lvCallPattern.SelectedItems[0];
						string sId = ((CAttribute)oMnmItem.Entry.Attributes[CConstant.ATTR_NAME_AP_TAG]).Value;

						if( oMnmItem != null )
						{
							// The filter has the form "(&(<tag attribute>=<escaped id>)<class
							// filter>)". For example, an id of "a*b" becomes "a\2ab", so it
							// matches only that literal value.
							string sFilter = "(&("+CConstant.ATTR_NAME_AP_TAG+"=" + EscapeLdapFilterValue(sId) + ")"+CConstant.SS_APOCCPATTERN+")";
							DebugView.Debug.println(sFilter);

							ArrayList oAl = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_CALL_PATTERN);

							((DServer)m_oServerNode.DS).Ldap.deleteEntry(oMnmItem.Entry.getDn());
							//Sync 했을때 Index를 맞추기 위해서..
							m_lvCallPattern.SelectedItems[0].Remove();
						}
						else
							return;
					}	
				}
				catch( Exception ex ){
					// The first failure stops the remaining deletions; rows already deleted stay
					// removed.
					MessageBox.Show(ex.Message);
					Common.Main.TimeoutRestart( m_oServerNode, ex.Message); 
				}
			}
		}
		
		/// <summary>
		/// Returns true when at least one entry under PATH_CALL_PATTERN carries the given tag.
		/// Search errors are rethrown to the caller.
		/// </summary>
		private Boolean IsCallPatternInuse(string sId)
		{			
			try
			{
				string sFilter = "(&("+CConstant.ATTR_NAME_AP_TAG+"=" + EscapeLdapFilterValue(sId) + ")"+CConstant.SS_APOCCPATTERN+")";
				ArrayList oAl = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_CALL_PATTERN);
				if(oAl.Count > 0)
				{
					DebugView.Debug.println(DebugView.DEBUG, "IsCallPatternInuse()..");
					return true;
				}
				return false;
			}
			catch(Exception oEx)
			{
				throw oEx;
			}
		}

		/// <summary>
		/// Replaces backslash, '*', '(', ')' and NUL with a backslash followed by their two hex
		/// digits, and returns null unchanged. For example, "x(1)" becomes "x\281\29".
		/// </summary>
		private static string EscapeLdapFilterValue(string sValue)
		{
			if(sValue == null)
				return sValue;

			StringBuilder sb = new StringBuilder();
			foreach(char c in sValue)
			{
				switch(c)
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
		
		/// <summary>
		/// When a server node is set, tells the owning DsForm to drop this call pattern view.
		/// </summary>
		private void CallPatternFrm_Closed(object sender, System.EventArgs e)
		{
			if( m_oServerNode != null )
			{
				((DsForm)m_oServerNode.Forms).RemoveCallPatternFrm();
			}
		}
    }
}
