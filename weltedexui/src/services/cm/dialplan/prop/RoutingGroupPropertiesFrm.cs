/*
 * Lets the user create or edit one routing group and choose which trunk terminals it uses, and in
 * what order. The base constructor loads every entry matched by TRUNK_FILTER into lstTrunk. The
 * path constructor then moves the stored trunks, in stored order, into lstSelectedTrunk, so each
 * trunk sits in exactly one of the two lists. The Add, Delete, Up and Down handlers only move
 * items between or within these lists. On Ok, the selected list is joined into the '/' string for
 * cmatTrunkList, and GetTrunkHash with GetTrunkNames turns the same string into the names shown in
 * the owner's list row.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using static weltedex.debug.DebugView;
using weltedex.ui.services.cm.dialplan;

namespace weltedex.ui.services.cm.dialplan.prop
{
	/// <summary>
	/// Dialog for adding or editing one routing group (cmocRoutingGroup under
	/// Common.PATH_ROUTING_GROUP): cn, description, cmatTag and cmatTrunkList, the '/'-joined
	/// cmatTag values of its trunk terminals in hunting order.
	/// </summary>
	public class RoutingGroupPropertiesFrm : Form
	{
		#region Variable
		/// <summary>
		/// Owning list form. It may be null, in which case only the directory is written.
		/// </summary>
		private RoutingGroupFrm		m_frame = null;
		private MenuNode			m_oServerNode = null;
		/// <summary>
		/// Switched to ctModify only by the path constructor; it decides between creating an entry
		/// and rewriting m_sCurrentPath.
		/// </summary>
		private ContentType			m_oContentType = ContentType.ctAdd;
		private string				m_sCurrentPath = "";
		/// <summary>
		/// Name loaded in edit mode; the duplicate-name check is skipped while the typed name still
		/// equals it.
		/// </summary>
		private string				m_sOldName = "";
		private CTextBox			tbGroupName;
		private CTextBox			tbDescription;
		private CListBox			lstTrunk;
		private CListBox			lstSelectedTrunk;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lbDescription;
		private System.Windows.Forms.Label lbTrunk;
		private System.Windows.Forms.Label lbSelectedTrunk;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnUp;
		private System.Windows.Forms.Button btnDown;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		#endregion

		private System.ComponentModel.Container components = null;

		public RoutingGroupPropertiesFrm(RoutingGroupFrm frame, MenuNode oServerNode)
		{
			m_frame = frame;
			m_oServerNode = oServerNode;
			InitializeComponent();
			try
			{
				ArrayList oTrunks = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(TRUNK_FILTER, Common.PATH_TRUNK_TERMINAL);
				for (int i = 0; i < oTrunks.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oTrunks[i];
					// Entries lacking cmatTag or cmatOwnerName are skipped. Each item is built
					// from the tag and the owner name, and later code matches trunks by comparing
					// GetKey() with cmatTag values.
					if (oEntry.Attributes.ContainsKey("cmatTag") && oEntry.Attributes.ContainsKey("cmatOwnerName"))
						lstTrunk.Items.Add(new ListObject(((CAttribute)oEntry.Attributes["cmatTag"]).Value, ((CAttribute)oEntry.Attributes["cmatOwnerName"]).Value, oEntry));
				}
			}
			catch(Exception ex)
			{
				Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			lstSelectedTrunk.addedItems();
		}

		public RoutingGroupPropertiesFrm(RoutingGroupFrm frame, MenuNode oServerNode, string sPath) : this(frame, oServerNode)
		{
			m_sCurrentPath = sPath;
			m_oContentType = ContentType.ctModify;
			try
			{
				Hashtable table = ((DServer)this.m_oServerNode.DS).Ldap.getProperty(sPath);
				if(table.ContainsKey("cn"))
				{
					this.tbGroupName.Text = ((CAttribute)table["cn"]).Value;
					m_sOldName = tbGroupName.Text;
				}
				if(table.ContainsKey("description")) this.tbDescription.Text = ((CAttribute)table["description"]).Value;
				if(table.ContainsKey("cmatTrunkList"))
				{
					// Tags are matched in stored order, so lstSelectedTrunk rebuilds the hunting
					// order. A tag with no loaded trunk is dropped, and a repeated tag is matched
					// only once because its trunk has already left lstTrunk. For example, "3/1/7"
					// with trunks 1 and 3 loaded selects 3, then 1.
					string[] arr = ((CAttribute)table["cmatTrunkList"]).Value.Split('/');
					for(int i = 0; i < arr.Length; i++)
					{
						for(int j = 0; j < lstTrunk.Items.Count; j++)
						{
							ListObject oTrunk = (ListObject)lstTrunk.Items[j];
							if(oTrunk.GetKey() == arr[i])
							{
								lstSelectedTrunk.Items.Add(oTrunk);
								// The inner loop breaks right after this removal, so it never
								// reads the shifted indices.
								lstTrunk.Items.Remove(oTrunk);
								break;
							}
						}
					}
				}
				lstSelectedTrunk.addedItems();
			}
			catch(Exception ex)
			{
				Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		// trunk terminals: the three types the trunk list shows (Common.TextsAndChecks.cs IsInUseTrunkHost)
		private static readonly string TRUNK_FILTER = "(&(|(cmatTerminalT=" + (int)Common.CMAT.CMAT_TRUNK_GROUP + ")(cmatTerminalT=" + (int)Common.CMAT.CMAT_TRUNK
			+ ")(cmatTerminalT=" + (int)Common.CMAT.CMAT_H323_USER + "))(objectClass=cmocTerminal))";

		/// <summary>trunk cmatTag -> cmatOwnerName</summary>
		public static Hashtable GetTrunkHash(CManager oLdap)
		{
			// Uses the same filter and base path as the constructor. If two entries share a
			// cmatTag, the indexer lets the later one overwrite the earlier one instead of
			// throwing.
			Hashtable oHash = new Hashtable();
			ArrayList oTrunks = oLdap.searchDirectory(TRUNK_FILTER, Common.PATH_TRUNK_TERMINAL);
			for (int i = 0; i < oTrunks.Count; i++)
			{
				CLdapEntry oEntry = (CLdapEntry)oTrunks[i];
				if (oEntry.Attributes.ContainsKey("cmatTag") && oEntry.Attributes.ContainsKey("cmatOwnerName"))
					oHash[((CAttribute)oEntry.Attributes["cmatTag"]).Value] = ((CAttribute)oEntry.Attributes["cmatOwnerName"]).Value;
			}
			return oHash;
		}

		/// <summary>"1/3" with {1:a, 3:b} gives "a/b"; unknown tags are left out.</summary>
		public static string GetTrunkNames(Hashtable oTrunkHash, string sTrunkList)
		{
			StringBuilder sb = new StringBuilder();
			// A '/' is added only between names that were found, so skipped tags leave no empty
			// slots such as "a//b".
			string[] arr = sTrunkList.Split('/');
			for (int i = 0; i < arr.Length; i++)
			{
				if (!oTrunkHash.ContainsKey(arr[i]))
					continue;
				if (sb.Length > 0)
					sb.Append("/");
				sb.Append(oTrunkHash[arr[i]].ToString());
			}
			return sb.ToString();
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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.tbGroupName = new weltedex.share.control.CTextBox();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.lstTrunk = new weltedex.share.control.CListBox();
			this.lstSelectedTrunk = new weltedex.share.control.CListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lbDescription = new System.Windows.Forms.Label();
			this.lbTrunk = new System.Windows.Forms.Label();
			this.lbSelectedTrunk = new System.Windows.Forms.Label();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnUp = new System.Windows.Forms.Button();
			this.btnDown = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(128, 16);
			this.label1.Text = "Routing Group Name";
			// 
			// tbGroupName
			// 
			this.tbGroupName.Location = new System.Drawing.Point(152, 16);
			this.tbGroupName.Name = "tbGroupName";
			this.tbGroupName.Size = new System.Drawing.Size(304, 21);
			this.tbGroupName.TabIndex = 0;
			// 
			// lbDescription
			// 
			this.lbDescription.Location = new System.Drawing.Point(16, 48);
			this.lbDescription.Name = "lbDescription";
			this.lbDescription.Size = new System.Drawing.Size(128, 16);
			this.lbDescription.Text = "Description";
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(152, 44);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(304, 21);
			this.tbDescription.TabIndex = 1;
			// 
			// lbTrunk
			// 
			this.lbTrunk.Location = new System.Drawing.Point(16, 80);
			this.lbTrunk.Name = "lbTrunk";
			this.lbTrunk.Size = new System.Drawing.Size(168, 16);
			this.lbTrunk.Text = "Trunks";
			// 
			// lstTrunk
			// 
			this.lstTrunk.ItemHeight = 12;
			this.lstTrunk.Location = new System.Drawing.Point(16, 100);
			this.lstTrunk.Name = "lstTrunk";
			this.lstTrunk.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstTrunk.Size = new System.Drawing.Size(168, 172);
			this.lstTrunk.Sorted = true;
			this.lstTrunk.TabIndex = 2;
			this.lstTrunk.DoubleClick += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(192, 140);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(80, 23);
			this.btnAdd.TabIndex = 3;
			this.btnAdd.Text = "Add >>";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(192, 172);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(80, 23);
			this.btnDelete.TabIndex = 4;
			this.btnDelete.Text = "<< Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// lbSelectedTrunk
			// 
			this.lbSelectedTrunk.Location = new System.Drawing.Point(280, 80);
			this.lbSelectedTrunk.Name = "lbSelectedTrunk";
			this.lbSelectedTrunk.Size = new System.Drawing.Size(176, 16);
			this.lbSelectedTrunk.Text = "Selected Trunks (hunting order)";
			// 
			// lstSelectedTrunk
			// 
			this.lstSelectedTrunk.ItemHeight = 12;
			this.lstSelectedTrunk.Location = new System.Drawing.Point(280, 100);
			this.lstSelectedTrunk.Name = "lstSelectedTrunk";
			this.lstSelectedTrunk.Size = new System.Drawing.Size(176, 172);
			this.lstSelectedTrunk.TabIndex = 5;
			this.lstSelectedTrunk.DoubleClick += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnUp
			// 
			this.btnUp.Location = new System.Drawing.Point(464, 140);
			this.btnUp.Name = "btnUp";
			this.btnUp.Size = new System.Drawing.Size(48, 23);
			this.btnUp.TabIndex = 6;
			this.btnUp.Text = "Up";
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// btnDown
			// 
			this.btnDown.Location = new System.Drawing.Point(464, 172);
			this.btnDown.Name = "btnDown";
			this.btnDown.Size = new System.Drawing.Size(48, 23);
			this.btnDown.TabIndex = 7;
			this.btnDown.Text = "Down";
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(176, 288);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 8;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(264, 288);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "Cancel";
			// 
			// RoutingGroupPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(520, 323);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbGroupName);
			this.Controls.Add(this.lbDescription);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.lbTrunk);
			this.Controls.Add(this.lstTrunk);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.lbSelectedTrunk);
			this.Controls.Add(this.lstSelectedTrunk);
			this.Controls.Add(this.btnUp);
			this.Controls.Add(this.btnDown);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RoutingGroupPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Routing Group Properties";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Moves every selected available trunk to the end of the hunting list, keeping their order
		/// in lstTrunk. Reading index 0 each time works because each removal shrinks SelectedItems.
		/// Double-clicking lstTrunk also runs this handler.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			while(lstTrunk.SelectedItems.Count > 0)
			{
				object oItem = lstTrunk.SelectedItems[0];
				lstSelectedTrunk.Items.Add(oItem);
				lstTrunk.Items.Remove(oItem);
			}
		}

		/// <summary>
		/// Moves back only the single selected item. lstTrunk is Sorted, so the item returns to its
		/// sorted place rather than the end.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if(lstSelectedTrunk.SelectedItem != null)
			{
				object oItem = lstSelectedTrunk.SelectedItem;
				lstTrunk.Items.Add(oItem);
				lstSelectedTrunk.Items.Remove(oItem);
			}
		}

		private void btnUp_Click(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected, so the index > 0 test also covers an
			// empty selection.
			int index = lstSelectedTrunk.SelectedIndex;
			if(index > 0)
			{
				object obj = lstSelectedTrunk.Items[index];
				lstSelectedTrunk.Items[index] = lstSelectedTrunk.Items[index - 1];
				lstSelectedTrunk.Items[index - 1] = obj;
				// Reselects the moved trunk so repeated clicks keep moving the same item.
				lstSelectedTrunk.SelectedIndex = index - 1;
			}
		}

		private void btnDown_Click(object sender, System.EventArgs e)
		{
			int index = lstSelectedTrunk.SelectedIndex;
			// The upper bound Count - 1 stops the last item from moving; with 3 items, only
			// indices 0 and 1 can move down.
			if(index >= 0 && index < lstSelectedTrunk.Items.Count - 1)
			{
				object obj = lstSelectedTrunk.Items[index];
				lstSelectedTrunk.Items[index] = lstSelectedTrunk.Items[index + 1];
				lstSelectedTrunk.Items[index + 1] = obj;
				lstSelectedTrunk.SelectedIndex = index + 1;
			}
		}

		/// <summary>
		/// Checks in order: a non-empty name, a name not already used under PATH_ROUTING_GROUP
		/// unless it is unchanged from m_sOldName, and no character rejected by
		/// Common.IsSpecificChar. The first failure warns, focuses the name box and returns false.
		/// </summary>
		private bool IsValidateInputField()
		{
			if(this.tbGroupName.Text.Length == 0)
			{
				this.tbGroupName.Focus();
				MessageBox.Show(this, "Please enter to routing group name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if(m_sOldName.CompareTo(this.tbGroupName.Text) != 0 && Common.IsDuplicateName(((DServer)this.m_oServerNode.DS).Ldap, Common.PATH_ROUTING_GROUP, "cn", this.tbGroupName.Text))
			{
				MessageBox.Show(this, "Already exist same name '" + tbGroupName.Text + "'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbGroupName.Focus();
				return false;
			}
			if(Common.IsSpecificChar(this.tbGroupName.Text))
			{
				MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a routing group name!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbGroupName.Focus();
				return false;
			}
			return true;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!IsValidateInputField())
					return;
				if(!Common.isChangedControl(this))
				{
					Close();
					return;
				}
				Hashtable tableData = new Hashtable();
				if(Common.isUpdateAttribute(m_oContentType, this.tbGroupName))
					tableData.Add("cn", new CAttribute("cn", tbGroupName.Text, true));
				if(Common.isUpdateAttribute(m_oContentType, this.tbDescription))
				{
					if(tbDescription.Text.Length > 0)
						tableData.Add("description", new CAttribute("description", tbDescription.Text, false));
					else if(m_oContentType == ContentType.ctModify)
						tableData.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
				}
				// Built on every save because the display names below need it even when
				// cmatTrunkList itself is not written. Selected tags 3 then 1 give "3/1".
				StringBuilder sbTrunk = new StringBuilder();
				for(int i = 0; i < lstSelectedTrunk.Items.Count; i++)
				{
					if(i > 0)
						sbTrunk.Append("/");
					sbTrunk.Append(((ListObject)lstSelectedTrunk.Items[i]).GetKey());
				}
				if(Common.isUpdateAttribute(m_oContentType, this.lstSelectedTrunk))
				{
					// An empty selection deletes cmatTrunkList in edit mode and omits it in add
					// mode.
					if(sbTrunk.Length > 0)
						tableData.Add("cmatTrunkList", new CAttribute("cmatTrunkList", sbTrunk.ToString(), false));
					else if(m_oContentType == ContentType.ctModify)
						tableData.Add("cmatTrunkList", new CAttribute("cmatTrunkList", LdapModificationType.amtDelete));
				}
				// Reads the trunk entries again from the directory to map the selected tags to
				// owner names for the list row.
				string sTrunkNames = GetTrunkNames(GetTrunkHash(((DServer)this.m_oServerNode.DS).Ldap), sbTrunk.ToString());

				if(m_oContentType == ContentType.ctAdd)
				{
					// The new group's cmatTag comes from getUid over the existing cmatTag values
					// under PATH_ROUTING_GROUP, and the same value is the naming value passed to
					// createCommonEntry.
					string sValue = ((DServer)this.m_oServerNode.DS).Ldap.getUid(Common.PATH_ROUTING_GROUP, "(cmatTag=*)", "cmatTag");
					tableData.Add("cmatTag", new CAttribute("cmatTag", sValue, true));
					CLdapEntry entry = ((DServer)this.m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_ROUTING_GROUP, "cmatTag", sValue, "cmocRoutingGroup", tableData);
					if(this.m_frame != null)
					{
						// The row number is the item count plus one; the columns are number, group
						// name, trunk names and description.
						string [] strList = {(this.m_frame.GetListControl().Items.Count + 1).ToString(), tbGroupName.Text, sTrunkNames, tbDescription.Text};
						this.m_frame.GetListControl().Items.Add(new MnmItem(strList, entry));
					}
				}
				else
				{
					((DServer)this.m_oServerNode.DS).Ldap.setPropertyMultiValue(this.m_sCurrentPath, tableData);
					if(this.m_frame != null && this.m_frame.GetListControl().SelectedItems.Count > 0)
					{
						MnmItem oItem = (MnmItem)this.m_frame.GetListControl().SelectedItems[0];
						oItem.SubItems[1].Text = this.tbGroupName.Text;
						oItem.SubItems[2].Text = sTrunkNames;
						oItem.SubItems[3].Text = this.tbDescription.Text;
					}
				}
				Common.UpdateLastModAttr(((DServer)this.m_oServerNode.DS).Ldap, Common.PATH_ROUTING_GROUP);
				this.Close();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}
	}
}
