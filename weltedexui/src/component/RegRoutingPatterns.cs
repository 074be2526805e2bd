/*
 * Lists every route pattern entry from the directory on the left and lets the user copy rows into
 * a right-hand list, whose contents the owning control reads back. SetServerNode runs one
 * directory search per call and builds each row with its partition name looked up in a partition
 * table. The Add handler copies rows across and uses IsSelected on the Id to skip duplicates; the
 * Remove handler drops rows. Double-clicking either list runs the same handlers as the buttons.
 * InitializeComponent calls the resize handler once, so the two lists are laid out before any real
 * resize event arrives.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;

namespace weltedex.ui.component
{
	/// <summary>
	/// Picks route patterns (cmatAddressT=6 under PATH_ROUTE_PATTERN) into SelectedList. Rows are
	/// MnmItems (pattern, partition) with Id = cmatTag and Entry = the pattern entry; the owning
	/// dialog reads SelectedList.NewItems/RemoveItems after its addedItems() baseline.
	/// </summary>
	public class RegRoutingPatterns : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lbAll;
		private System.Windows.Forms.Label lbSelected;
		private weltedex.share.control.CListView lvAll;
		private weltedex.share.control.CListView lvSelected;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnRemove;
		private System.ComponentModel.Container components = null;

		public RegRoutingPatterns()
		{
			InitializeComponent();
		}

		public CListView SelectedList
		{
			get { return lvSelected; }
		}

		/// <summary>
		/// bLoadList: fill the pattern list from the directory now (both dialogs do).
		/// </summary>
		public void SetServerNode(MenuNode oServerNode, bool bLoadList)
		{
			// The list is cleared even when bLoadList is false, so a call without loading leaves
			// it empty.
			lvAll.Items.Clear();
			if (!bLoadList)
				return;
			CManager oLdap = ((DServer)oServerNode.DS).Ldap;
			Hashtable oPartitionHash = Common.GetPartitionList(oLdap);
			ArrayList entries = oLdap.searchDirectory("(&(cmatAddressT=" + Common.CMAT_ADDRT_ROUTE_ADDRESS + ")(objectClass=cmocAddress))", Common.PATH_ROUTE_PATTERN);
			for (int i = 0; i < entries.Count; i++)
			{
				CLdapEntry entry = (CLdapEntry)entries[i];
				// Entries with no tag or no pattern are skipped, because the tag becomes the row
				// Id that the duplicate check relies on.
				if (!entry.Attributes.ContainsKey("cmatTag") || !entry.Attributes.ContainsKey("cmatAddressString"))
					continue;
				string[] sItem = { ((CAttribute)entry.Attributes["cmatAddressString"]).Value, "" };
				if (entry.Attributes.ContainsKey("cmatPartitionId"))
				{
					string sValue = ((CAttribute)entry.Attributes["cmatPartitionId"]).Value;
					// A partition id that is not in the table leaves the partition column empty.
					if (oPartitionHash.ContainsKey(sValue)) sItem[1] = oPartitionHash[sValue].ToString();
				}
				MnmItem oItem = new MnmItem(sItem, entry);
				oItem.Id = ((CAttribute)entry.Attributes["cmatTag"]).Value;
				lvAll.Items.Add(oItem);
			}
		}

		private bool IsSelected(string sId)
		{
			for (int i = 0; i < lvSelected.Items.Count; i++)
			{
				if (((MnmItem)lvSelected.Items[i]).Id == sId)
					return true;
			}
			return false;
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			for (int i = 0; i < lvAll.SelectedItems.Count; i++)
			{
				MnmItem oSrc = (MnmItem)lvAll.SelectedItems[i];
				// Rows already in the selected list are skipped by Id, so adding the same pattern
				// twice does not duplicate it.
				if (IsSelected(oSrc.Id))
					continue;
				string[] sItem = { oSrc.SubItems[0].Text, oSrc.SubItems[1].Text };
				MnmItem oItem = new MnmItem(sItem, oSrc.Entry);
				oItem.Id = oSrc.Id;
				lvSelected.Items.Add(oItem);
			}
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			// Removes the first selected item until none remain, because the selection shrinks as
			// each item leaves the list.
			while (lvSelected.SelectedItems.Count > 0)
				lvSelected.Items.Remove(lvSelected.SelectedItems[0]);
		}

		private void RegRoutingPatterns_Resize(object sender, System.EventArgs e)
		{
			// 96 pixels between the lists hold the buttons. At the default width of 472 each list
			// gets (472 - 96) / 2 = 188, the buttons sit at 196 and the right list starts at 284.
			int nListWidth = (this.Width - 96) / 2;
			lvAll.SetBounds(0, 20, nListWidth, this.Height - 20);
			lbSelected.Left = nListWidth + 96;
			lvSelected.SetBounds(nListWidth + 96, 20, nListWidth, this.Height - 20);
			btnAdd.Left = nListWidth + 8;
			btnRemove.Left = nListWidth + 8;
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

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lbAll = new System.Windows.Forms.Label();
			this.lbSelected = new System.Windows.Forms.Label();
			this.lvAll = new weltedex.share.control.CListView();
			this.lvSelected = new weltedex.share.control.CListView();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbAll
			// 
			this.lbAll.Location = new System.Drawing.Point(0, 4);
			this.lbAll.Name = "lbAll";
			this.lbAll.Size = new System.Drawing.Size(160, 16);
			this.lbAll.Text = "Route Patterns";
			// 
			// lbSelected
			// 
			this.lbSelected.Location = new System.Drawing.Point(284, 4);
			this.lbSelected.Name = "lbSelected";
			this.lbSelected.Size = new System.Drawing.Size(160, 16);
			this.lbSelected.Text = "Selected Route Patterns";
			// 
			// lvAll
			// 
			this.lvAll.Columns.Add("Route Pattern", 120, HorizontalAlignment.Left);
			this.lvAll.Columns.Add("Partition", 60, HorizontalAlignment.Left);
			this.lvAll.FullRowSelect = true;
			this.lvAll.GridLines = true;
			this.lvAll.HideSelection = false;
			this.lvAll.Name = "lvAll";
			this.lvAll.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvAll.TabIndex = 0;
			this.lvAll.View = System.Windows.Forms.View.Details;
			this.lvAll.DoubleClick += new System.EventHandler(this.btnAdd_Click);
			// 
			// lvSelected
			// 
			this.lvSelected.Columns.Add("Route Pattern", 120, HorizontalAlignment.Left);
			this.lvSelected.Columns.Add("Partition", 60, HorizontalAlignment.Left);
			this.lvSelected.FullRowSelect = true;
			this.lvSelected.GridLines = true;
			this.lvSelected.HideSelection = false;
			this.lvSelected.Name = "lvSelected";
			this.lvSelected.TabIndex = 3;
			this.lvSelected.View = System.Windows.Forms.View.Details;
			this.lvSelected.DoubleClick += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(196, 80);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(80, 23);
			this.btnAdd.TabIndex = 1;
			this.btnAdd.Text = "Add >>";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Location = new System.Drawing.Point(196, 112);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(80, 23);
			this.btnRemove.TabIndex = 2;
			this.btnRemove.Text = "<< Remove";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// RegRoutingPatterns
			// 
			this.Controls.Add(this.lbAll);
			this.Controls.Add(this.lbSelected);
			this.Controls.Add(this.lvAll);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.lvSelected);
			this.Name = "RegRoutingPatterns";
			this.Size = new System.Drawing.Size(472, 280);
			this.Resize += new System.EventHandler(this.RegRoutingPatterns_Resize);
			this.ResumeLayout(false);
			this.RegRoutingPatterns_Resize(this, EventArgs.Empty);

		}
		#endregion
	}
}
