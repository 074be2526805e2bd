/*
 * Shows the audio codec class entries stored in an LDAP directory in a list view, and lets the
 * user add, open, delete, refresh and sort them. Loading wraps each search result in an MnmItem
 * that keeps its CLdapEntry, and later handlers use that entry for its DN and cmatTag. Deleting
 * first checks whether any rcodec policy's apatProps points at the class through aud.cclass. If
 * one does, the user must confirm, and that reference is emptied in every matching policy before
 * the entry is deleted. Users at the ulMonitor level get no context menu.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;

namespace weltedex.ui.system.cclass
{
	public  class AudioCodecClassFrm : ContentControl, weltedex.comm.IUserLevel
	{
		/// <summary>
		/// Server menu node. Its DS is cast to DServer for LDAP access and the user level, and its
		/// Forms to DsForm when the panel closes.
		/// </summary>
		private MenuNode m_oServerNode;
		/// <summary>
		/// Last direction applied by a column click. It is shared by all columns, so clicking a
		/// different column still flips the direction.
		/// </summary>
		private SortOrder m_oSorting;

		private weltedex.share.control.CListView lvCodecClass;
		private ColumnHeader chNo;
		private ColumnHeader chName;
		private ColumnHeader chDescription;
		private ContextMenu cmCodecClass;
		private MenuItem miAdd;
		private MenuItem miRemove;
		private MenuItem menuItem3;
		private MenuItem miRefresh;
		private MenuItem miProperties;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AudioCodecClassFrm(MenuNode oServerNode)
		{
			//
			// Required for Windows Form Designer support
			//
			m_oServerNode = oServerNode;
			InitializeComponent();
			initComponent();
			m_oSorting = SortOrder.None;
			// Runs after InitializeComponent because it clears the context menu that
			// InitializeComponent assigns.
			levelControl();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lvCodecClass = new weltedex.share.control.CListView();
			this.chNo = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chDescription = new System.Windows.Forms.ColumnHeader();
			this.cmCodecClass = new System.Windows.Forms.ContextMenu();
			this.miAdd = new System.Windows.Forms.MenuItem();
			this.miRemove = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.miRefresh = new System.Windows.Forms.MenuItem();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// lvCodecClass
			// 
			this.lvCodecClass.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvCodecClass.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.chNo,
																							this.chName,
																							this.chDescription});
			this.lvCodecClass.ContextMenu = this.cmCodecClass;
			this.lvCodecClass.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvCodecClass.FullRowSelect = true;
			this.lvCodecClass.GridLines = true;
			this.lvCodecClass.Location = new System.Drawing.Point(0, 0);
			this.lvCodecClass.Name = "lvCodecClass";
			this.lvCodecClass.Size = new System.Drawing.Size(608, 437);
			this.lvCodecClass.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvCodecClass.TabIndex = 5;
			this.lvCodecClass.View = System.Windows.Forms.View.Details;
			this.lvCodecClass.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvCodecClass_MouseDown);
			this.lvCodecClass.DoubleClick += new System.EventHandler(this.lvCodecClass_DoubleClick);
			this.lvCodecClass.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvCodecClass_ColumnClick);
			// 
			// chNo
			// 
			this.chNo.Text = "No.";
			this.chNo.Width = 40;
			// 
			// chName
			// 
			this.chName.Text = "Class Name";
			this.chName.Width = 170;
			// 
			// chDescription
			// 
			this.chDescription.Text = "Description";
			this.chDescription.Width = 340;
			// 
			// cmCodecClass
			// 
			this.cmCodecClass.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.miAdd,
																						 this.miRemove,
																						 this.menuItem3,
																						 this.miRefresh,
																						 this.miProperties});
			// 
			// miAdd
			// 
			this.miAdd.Index = 0;
			this.miAdd.Text = "Add Audio Codec Class";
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
			this.miProperties.Click += new System.EventHandler(this.lvCodecClass_DoubleClick);
			// 
			// AudioCodecClassFrm
			// 
			this.ClientSize = new System.Drawing.Size(608, 437);
			this.Controls.Add(this.lvCodecClass);
			this.Controls.SetChildIndex(this.lvCodecClass, 0);
			this.Name = "AudioCodecClassFrm";
			this.Text = "Audio Codec Class";
			this.ResumeLayout(false);

		}
		#endregion

		private void initComponent()
		{
			this.Text = "Audio Codec Class";
		}
		
		public void levelControl()
		{			
			if ( ((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor )
			{
				this.lvCodecClass.ContextMenu = null;
				this.lvCodecClass.ContextMenuStrip = null;
			}
		}

		public void LoadAudioCodecClassList()
		{
			try
			{
				String sClassName = "";
				String sDescription = "";
		 
				lvCodecClass.Items.Clear();

				ArrayList list  = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocCClass)", Common.PATH_AUDIO_CCLASS);
					
				for(int i=0; i < list.Count; i++)
				{
					CLdapEntry entry = (CLdapEntry)list[i]; 			
					String[] sCtrlText = new String[3];	
				
					// Reset for each entry so that one without a description does not show the
					// previous entry's text.
					sDescription = "";
					sClassName	= ((CAttribute)entry.Attributes["cn"]).Value;			

					if(entry.Attributes.ContainsKey("description"))
						sDescription = ((CAttribute)entry.Attributes["description"]).Value;
						

					// Row numbers are 1-based and follow search order, so the third result shows
					// "3".
					sCtrlText[0] = (i+1).ToString();
					sCtrlText[1] = sClassName;
					sCtrlText[2] = sDescription;
				
					MnmItem nodeListItem = new MnmItem(sCtrlText, entry);
					lvCodecClass.Items.Add(nodeListItem);
				}
			}
			catch(NullReferenceException ex)
			{
				// Null references are only logged, and the rows added before the failure stay in
				// the list. Other exceptions are logged and also shown to the user.
				weltedex.debug.DebugView.Debug.println(ex.ToString());
			}
			catch(Exception ex)
			{	    	
				weltedex.debug.DebugView.Debug.println(ex.ToString());
	
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		private void AudioCodecClassFrm_Closed(object sender, System.EventArgs e) {
			
			// Calls RemoveAudioCodecClassFrm on the node's DsForm only when a node is present.
			if (m_oServerNode != null )
				((DsForm)m_oServerNode.Forms).RemoveAudioCodecClassFrm();
		}

		private void lvCodecClass_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			ListViewItemComparer oSorter = new ListViewItemComparer(e.Column);
			
			// Column 0 holds row numbers, so it is compared as numbers and "10" sorts after "9".
			if( e.Column == 0 )
				oSorter.bNumeric = true;
			
			switch(m_oSorting) 
			{
				case SortOrder.Ascending:
				// None and Ascending both lead to Descending, so the first click on any column
				// sorts it in descending order and the next click sorts it ascending.
				case SortOrder.None:
					oSorter.SortingType = SortOrder.Descending;
					lvCodecClass.ListViewItemSorter = oSorter;
					lvCodecClass.Sort();
					m_oSorting = SortOrder.Descending;
					break;
				case SortOrder.Descending:
					oSorter.SortingType = SortOrder.Ascending;
					lvCodecClass.ListViewItemSorter = oSorter;
					lvCodecClass.Sort();
					m_oSorting = SortOrder.Ascending;
					break;
			}
		}

		private void lvCodecClass_DoubleClick(object sender, System.EventArgs e) {
			MnmItem item;
			try
			{
				this.Cursor = Cursors.WaitCursor;
				
				// Throws when nothing is selected. The exception is shown and passed to
				// TimeoutRestart like any other failure. The Properties menu item also lands here.
				item = (MnmItem) lvCodecClass.SelectedItems[0];
				weltedex.ui.system.cclass.prop.AudioCodecClassPropertiesFrm oPropertiesFrm = new weltedex.ui.system.cclass.prop.AudioCodecClassPropertiesFrm(this, m_oServerNode, item.Entry.getDn());
				oPropertiesFrm.ShowDialog(this);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void lvCodecClass_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			// A right-click on a row enables every menu item. A click on empty space disables
			// Delete and Properties, and they stay disabled until a later right-click lands on a
			// row.
			if (e.Button == MouseButtons.Right) {
				MnmItem lstItem = (MnmItem) lvCodecClass.GetItemAt(e.X, e.Y);
				if (lstItem != null) {				
					for (int i = 0; i < cmCodecClass.MenuItems.Count; i++ ) {
						cmCodecClass.MenuItems[i].Enabled = true;
					}
				} else {
					miRemove.Enabled = false;
					miProperties.Enabled = false;
				}
			}
		}

		public ListView GetLvControl() {
			return lvCodecClass;
		}

		public void AddCodecClass() {
			try
			{
				Cursor = Cursors.WaitCursor;
				// Opens the properties dialog without a DN, unlike the double-click path, which
				// passes the selected entry's DN.
				weltedex.ui.system.cclass.prop.AudioCodecClassPropertiesFrm oPropertiesFrm = new weltedex.ui.system.cclass.prop.AudioCodecClassPropertiesFrm(this, m_oServerNode);
				oPropertiesFrm.ShowDialog(this);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}
		private void miAdd_Click(object sender, System.EventArgs e) {	
			AddCodecClass();
		}

		private void miRemove_Click(object sender, System.EventArgs e){
			if (MessageBox.Show(this, "Do you want to delete audio codec class?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {				
				try
				{
					bool isOK = false;
					int nCount = lvCodecClass.SelectedItems.Count;
					// Walks the selection backwards because each handled item is removed from
					// SelectedItems at the end of the pass, which keeps the lower indexes valid.
					for (int i=nCount-1; i>=0; i--)
					{
						MnmItem lstItem = (MnmItem) lvCodecClass.SelectedItems[i];
						String tag = ((CAttribute)lstItem.Entry.Attributes["cmatTag"]).Value;
						
						if (IsAudioCodecClassInuse(tag))
						{
							DialogResult dlg;
	            			
							// After the user picks OK ("apply to all") in the multi-select dialog,
							// every later in-use class is deleted without asking again.
							if(isOK==false)
							{
								// With several items selected, AddressRemoveFrm is shown and may
								// return OK, No or Cancel. With one item, the plain Yes/No box is
								// shown instead. No skips the item, so its row and last-mod update
								// are also skipped. Cancel ends the loop.
								if(nCount > 1)
								{
									weltedex.ui.services.AddressRemoveFrm addressRemoveFrm = new weltedex.ui.services.AddressRemoveFrm();
									addressRemoveFrm.Message = "Audio codec class already included. Do you want to delete class?";									
									dlg = addressRemoveFrm.ShowDialog(this);
								}
								else
								{
									dlg = MessageBox.Show(this, "Audio codec class already included. Do you want to delete class?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
								}

								if (dlg == DialogResult.OK)	//apply to all Case
								{
									isOK = true;
									dlg = DialogResult.Yes;
								}
								else if (dlg == DialogResult.No)
								{
									continue; //skip this item
								}
								else if (dlg == DialogResult.Cancel)
								{
									break;
								}
							}
							else
								dlg = DialogResult.Yes;

							if (dlg == DialogResult.Yes){
								if (lstItem != null) {									

									// Searches the policies again, separately from the search in
									// IsAudioCodecClassInuse.
									ArrayList rcodecPolicylist  = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=cmocRCodecPolicy)", Common.PATH_RCODEC_POLICY);
									String appendProps = "";
									String keyValue = "";
									Hashtable htbl = new Hashtable();

									for(int j = 0; j < rcodecPolicylist.Count; j++)
									{
										CLdapEntry entry = (CLdapEntry)rcodecPolicylist[j]; 			
										appendProps		= "";
										keyValue		= "";

										if(entry.Attributes.ContainsKey("apatProps"))
										{
											appendProps		= ((CAttribute)entry.Attributes["apatProps"]).Value;
											
											CAttributeTokenizer tokenizer = new CAttributeTokenizer(appendProps, "&");
											keyValue = tokenizer.GetKeyByValue("aud.cclass", "=");

											if( keyValue.CompareTo(tag)==0 )
											{												
												// Leaves the key in place with an empty value. For
												// example, with tag 7, "a=1&aud.cclass=7&b=2"
												// becomes "a=1&aud.cclass=&b=2". htbl is reused for
												// each policy, and only its apatProps key is
												// overwritten.
												htbl["apatProps"] = new CAttribute("apatProps", appendProps.Replace("aud.cclass="+tag, "aud.cclass="), false);	
												((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(entry.getDn(), htbl);												
											}
										}
									}
									
									((DServer)m_oServerNode.DS).Ldap.deleteEntry(lstItem.Entry.getDn());
								}	else {								
									return;
								}
							} else {								
								return;
							}
						}
						else
						{
							if (lstItem != null) {
								((DServer)m_oServerNode.DS).Ldap.deleteEntry(lstItem.Entry.getDn());
							}	else {								
								return;
							}
						}
						// Touches the last-modified attribute under the codec class path after
						// each deletion, then drops the row. Items skipped with continue reach
						// neither step.
						Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_AUDIO_CCLASS);
						lvCodecClass.SelectedItems[i].Remove();
					}
				}
				catch (Exception ex) {
					MessageBox.Show(ex.Message);
					Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
				}			
			}
		}

		private void miRefresh_Click(object sender, System.EventArgs e) {
			// F5 triggers the same full reload, which clears the list and renumbers the rows.
			LoadAudioCodecClassList();
		}

		/// <summary>
		/// Returns true at the first rcodec policy whose aud.cclass value in apatProps equals sId.
		/// Policies without apatProps are skipped.
		/// </summary>
		private bool IsAudioCodecClassInuse(String sId)
		{
			try{
				ArrayList rcodecPolicylist  = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=cmocRCodecPolicy)", Common.PATH_RCODEC_POLICY);
				String appendProps = "";
				String keyValue = "";

				for(int i = 0; i < rcodecPolicylist.Count; i++)
				{
					CLdapEntry entry = (CLdapEntry)rcodecPolicylist[i]; 			
					appendProps		= "";
					keyValue		= "";

					if(entry.Attributes.ContainsKey("apatProps"))
					{
						appendProps		= ((CAttribute)entry.Attributes["apatProps"]).Value;
						
						CAttributeTokenizer tokenizer = new CAttributeTokenizer(appendProps, "&");
						keyValue = tokenizer.GetKeyByValue("aud.cclass", "=");

						if( keyValue.CompareTo(sId)==0 )
							return true;
					}
				}

				return false;
			}catch(Exception ex){
				throw ex;
			}
		}

	}
}
