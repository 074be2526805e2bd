/*
 * Two-list picker. initBox fills the left list from a directory search. Add copies highlighted
 * entries to the right list unless an entry with the same DN key is already there, and Remove
 * deletes highlighted entries from it. Double-clicking either list runs the same handlers. The
 * resize handler sets the lists side by side with the buttons in the gap.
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
	/// Picks directory entries of one kind into SelectedList (a CListBox of ListObjects keyed by
	/// DN). Only the user kind (lbtUser: cmocUser under PATH_USERS, shown "sn givenName (cn)") is
	/// filled, the one its dialog asks for.
	/// </summary>
	public class RegListBox : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Defaults to the user kind, so initBox fills the list unless Type is changed first.
		/// </summary>
		private ListBoxType m_oType = ListBoxType.lbtUser;
		private System.Windows.Forms.GroupBox gbTitle;
		private weltedex.share.control.CListBox lstAll;
		private weltedex.share.control.CListBox lstSelected;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnRemove;
		private System.ComponentModel.Container components = null;

		public RegListBox()
		{
			InitializeComponent();
		}

		public string Title
		{
			get { return gbTitle.Text; }
			set { gbTitle.Text = value; }
		}

		public ListBoxType Type
		{
			get { return m_oType; }
			set { m_oType = value; }
		}

		public CListBox SelectedList
		{
			get { return lstSelected; }
		}

		public void initBox(MenuNode oServerNode)
		{
			// The list is cleared before the type check, so any other type leaves it empty.
			lstAll.Items.Clear();
			if (m_oType != ListBoxType.lbtUser)
				return;
			ArrayList entries = ((DServer)oServerNode.DS).Ldap.searchAllDirectory("(objectClass=cmocUser)", Common.PATH_USERS);
			for (int i = 0; i < entries.Count; i++)
			{
				CLdapEntry entry = (CLdapEntry)entries[i];
				// The label uses whichever parts exist. With sn "S", givenName "G" and cn "c" it
				// is "S G (c)"; with no sn it is "G (c)".
				string sName = "";
				if (entry.Attributes.ContainsKey("sn"))
					sName = ((CAttribute)entry.Attributes["sn"]).Value + " ";
				if (entry.Attributes.ContainsKey("givenName"))
					sName += ((CAttribute)entry.Attributes["givenName"]).Value;
				if (entry.Attributes.ContainsKey("cn"))
					sName += " (" + ((CAttribute)entry.Attributes["cn"]).Value + ")";
				lstAll.Items.Add(new ListObject(entry.getDn(), sName));
			}
		}

		private bool IsSelected(string sKey)
		{
			for (int i = 0; i < lstSelected.Items.Count; i++)
			{
				if (((ListObject)lstSelected.Items[i]).GetKey() == sKey)
					return true;
			}
			return false;
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			for (int i = 0; i < lstAll.SelectedItems.Count; i++)
			{
				ListObject oItem = (ListObject)lstAll.SelectedItems[i];
				if (!IsSelected(oItem.GetKey()))
					lstSelected.Items.Add(oItem);
			}
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			// Each removal shrinks SelectedItems, so always taking index 0 empties the selection
			// without index shifts.
			while (lstSelected.SelectedItems.Count > 0)
				lstSelected.Items.Remove(lstSelected.SelectedItems[0]);
		}

		private void gbTitle_Resize(object sender, System.EventArgs e)
		{
			// Margins and gap total 112: left list at 8, buttons at w+16 (80 wide), right list at
			// w+104, and 8 to spare. A width of 375 gives w=131 by integer division. Height minus
			// 28 leaves 20 above and 8 below.
			int nListWidth = (gbTitle.Width - 112) / 2;
			lstAll.SetBounds(8, 20, nListWidth, gbTitle.Height - 28);
			lstSelected.SetBounds(nListWidth + 104, 20, nListWidth, gbTitle.Height - 28);
			btnAdd.Left = nListWidth + 16;
			btnRemove.Left = nListWidth + 16;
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
			this.gbTitle = new System.Windows.Forms.GroupBox();
			this.lstAll = new weltedex.share.control.CListBox();
			this.lstSelected = new weltedex.share.control.CListBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.gbTitle.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbTitle
			// 
			this.gbTitle.Controls.Add(this.lstAll);
			this.gbTitle.Controls.Add(this.btnAdd);
			this.gbTitle.Controls.Add(this.btnRemove);
			this.gbTitle.Controls.Add(this.lstSelected);
			this.gbTitle.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbTitle.Name = "gbTitle";
			this.gbTitle.TabIndex = 0;
			this.gbTitle.TabStop = false;
			this.gbTitle.Resize += new System.EventHandler(this.gbTitle_Resize);
			// 
			// lstAll
			// 
			this.lstAll.Name = "lstAll";
			this.lstAll.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstAll.Sorted = true;
			this.lstAll.TabIndex = 0;
			this.lstAll.DoubleClick += new System.EventHandler(this.btnAdd_Click);
			// 
			// lstSelected
			// 
			this.lstSelected.Name = "lstSelected";
			this.lstSelected.TabIndex = 3;
			this.lstSelected.DoubleClick += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(140, 80);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(80, 23);
			this.btnAdd.TabIndex = 1;
			this.btnAdd.Text = "Add >>";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Location = new System.Drawing.Point(140, 112);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(80, 23);
			this.btnRemove.TabIndex = 2;
			this.btnRemove.Text = "<< Remove";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// RegListBox
			// 
			this.Controls.Add(this.gbTitle);
			this.Name = "RegListBox";
			this.Size = new System.Drawing.Size(375, 300);
			this.gbTitle.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
