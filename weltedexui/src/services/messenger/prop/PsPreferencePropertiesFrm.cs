/*
 * Edits one presence server preference. The left list shows every presence-server device, and the
 * right list is the ordered preference the user builds by adding, removing and moving servers. The
 * add constructor only loads the devices; the edit constructor chains to it first, so the devices
 * exist before the stored tag list is matched against them. Rows in both lists carry the device's
 * apatTag as Id. After validation, OK joins the right list's Ids in order and either creates a new
 * entry or writes only the changed attributes. It then mirrors the name and description into the
 * parent frame's list.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using weltedex.comm;
using weltedex.share;
using weltedex.ldap;
using static weltedex.debug.DebugView;

namespace weltedex.ui.services.messenger.prop
{
	/// <summary>
	/// Dialog for adding or editing one presence server preference (msocPsPrefProfile under
	/// Common.PATH_PS_PREFERENCE): cn, description, msatTag and msatPsPrefList, the '&amp;'-joined
	/// apatTag values of its presence servers in preference order (the list
	/// DeviceFactory.RemovePresenceServer edits).
	/// </summary>
	public class PsPreferencePropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Value matched against apatModelT to pick the presence-server devices.
		/// </summary>
		private const int MODEL_TYPE = Common.AP_MODEL_PRESENCE_SERVER;
		private PsPreferenceFrm m_oFrame = null;
		private MenuNode m_oServerNode;
		/// <summary>
		/// Stays ctAdd unless the editing constructor runs; it decides create versus update in
		/// btnOk_Click and is passed to Common.isUpdateAttribute.
		/// </summary>
		private ContentType m_oContentType = ContentType.ctAdd;
		/// <summary>
		/// DN of the entry being edited; empty when adding.
		/// </summary>
		private string m_sCurrentPath = "";
		/// <summary>
		/// msatTag of the entry being edited, or the tag assigned on save when adding.
		/// </summary>
		private string m_sCurrentTag = "";
		private weltedex.share.control.CTextBox tbName;
		private weltedex.share.control.CTextBox tbDescription;
		private weltedex.share.control.CListView lvServer;
		private weltedex.share.control.CListView lvPreference;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnUp;
		private System.Windows.Forms.Button btnDown;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.IContainer components = null;

		public PsPreferencePropertiesFrm(PsPreferenceFrm oParent, MenuNode oServerNode)
		{
			m_oFrame = oParent;
			m_oServerNode = oServerNode;
			InitializeComponent();
			loadServerList();
			this.Text = "Add a New Presence Server Preference";
			lvPreference.addedItems();
		}

		/// <summary>
		/// Calls the add constructor first, so lvServer is filled before the stored Ids are looked
		/// up in it.
		/// </summary>
		public PsPreferencePropertiesFrm(PsPreferenceFrm oParent, MenuNode oServerNode, string sPath) : this(oParent, oServerNode)
		{
			m_sCurrentPath = sPath;
			m_oContentType = ContentType.ctModify;
			this.Text = "Presence Server Preference Properties";

			Hashtable ht = ((DServer)m_oServerNode.DS).Ldap.getProperty(sPath);
			if (ht.ContainsKey("cn"))
				tbName.Text = ((CAttribute)ht["cn"]).Value;
			if (ht.ContainsKey("description"))
				tbDescription.Text = ((CAttribute)ht["description"]).Value;
			if (ht.ContainsKey("msatTag"))
				m_sCurrentTag = ((CAttribute)ht["msatTag"]).Value;
			if (ht.ContainsKey("msatPsPrefList"))
			{
				// Stored Ids are applied in saved order: for '3&7' the server with Id 3 goes
				// first, then 7. An Id with no matching device is dropped, so saving writes the
				// list without it.
				foreach (string sId in ((CAttribute)ht["msatPsPrefList"]).Value.Split('&'))
				{
					for (int i = 0; i < lvServer.Items.Count; i++)
					{
						MnmItem oServer = (MnmItem)lvServer.Items[i];
						if (oServer.Id == sId)
						{
							lvPreference.Items.Add(CopyItem(oServer));
							break;
						}
					}
				}
			}
			// Runs again now that lvPreference holds the stored servers, as the add constructor
			// did for the empty list.
			lvPreference.addedItems();
		}

		/// <summary>
		/// Presence servers under PATH_DEVICES; Id is the device's apatTag.
		/// </summary>
		private void loadServerList()
		{
			ArrayList list = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(&(apatModelT=" + MODEL_TYPE + ")(objectClass=apocDevice))", Common.PATH_DEVICES);
			for (int i = 0; i < list.Count; i++)
			{
				CLdapEntry entry = (CLdapEntry)list[i];
				string sId = ((CAttribute)entry.Attributes["apatTag"]).Value;
				// Each device is expected to carry apatTag and cn; the IP column prefers
				// apatIpAddress, falls back to apatIp6Address and stays empty if neither is set.
				string sIp = "";
				if (entry.Attributes.ContainsKey("apatIpAddress"))
					sIp = ((CAttribute)entry.Attributes["apatIpAddress"]).Value;
				else if (entry.Attributes.ContainsKey("apatIp6Address"))
					sIp = ((CAttribute)entry.Attributes["apatIp6Address"]).Value;

				MnmItem item = new MnmItem(new string[] { ((CAttribute)entry.Attributes["cn"]).Value, sIp }, entry);
				item.Id = sId;
				lvServer.Items.Add(item);
			}
		}

		/// <summary>
		/// A ListViewItem can belong to only one ListView, so lvPreference gets a fresh item with
		/// the same two cells, Entry and Id.
		/// </summary>
		private static MnmItem CopyItem(MnmItem oSrc)
		{
			MnmItem oItem = new MnmItem(new string[] { oSrc.SubItems[0].Text, oSrc.SubItems[1].Text }, oSrc.Entry);
			oItem.Id = oSrc.Id;
			return oItem;
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// Each selected server is checked against every preference row by Id; a duplicate gets
			// its own warning while the rest of the selection is still added. The same handler
			// runs on a double-click in lvServer.
			for (int i = 0; i < lvServer.SelectedItems.Count; i++)
			{
				MnmItem oServer = (MnmItem)lvServer.SelectedItems[i];
				bool bRegistered = false;
				for (int j = 0; j < lvPreference.Items.Count; j++)
					bRegistered |= ((MnmItem)lvPreference.Items[j]).Id == oServer.Id;
				if (bRegistered)
					MessageBox.Show(this, "Already server(" + oServer.Text + ") registered.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				else
					lvPreference.Items.Add(CopyItem(oServer));
			}
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// Always removes index 0 because the selected collection shrinks after each removal.
			while (lvPreference.SelectedItems.Count > 0)
				lvPreference.Items.Remove(lvPreference.SelectedItems[0]);
		}

		/// <summary>
		/// Moves only the first selected row by nStep. With rows A, B, C and B selected, a step of
		/// +1 removes B to give A, C, then inserts it at 2 to give A, C, B. A move past either end
		/// does nothing.
		/// </summary>
		private void MoveSelected(int nStep)
		{
			if (lvPreference.SelectedItems.Count == 0)
				return;
			int nIndex = lvPreference.SelectedItems[0].Index;
			if (nIndex + nStep < 0 || nIndex + nStep >= lvPreference.Items.Count)
				return;
			ListViewItem oItem = lvPreference.Items[nIndex];
			lvPreference.Items.RemoveAt(nIndex);
			lvPreference.Items.Insert(nIndex + nStep, oItem);
			// Reselecting keeps the moved row as SelectedItems[0], so repeated clicks keep moving
			// the same row.
			oItem.Selected = true;
		}

		private void btnUp_Click(object sender, System.EventArgs e)
		{
			MoveSelected(-1);
		}

		private void btnDown_Click(object sender, System.EventArgs e)
		{
			MoveSelected(1);
		}

		/// <summary>
		/// Checks run in order and stop at the first failure, each with its own message.
		/// </summary>
		private bool IsValidate()
		{
			if (tbName.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to preference name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			if (Common.IsSpecificChar(tbName.Text))
			{
				MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a profile!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if (lvPreference.Items.Count == 0)
			{
				MessageBox.Show(this, "Please enter to presence server.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			// The duplicate-name lookup runs only when the name changed, so an edited entry that
			// keeps its name is not rejected against itself.
			if (tbName.isChanged() && Common.IsDuplicateName(((DServer)m_oServerNode.DS).Ldap, Common.PATH_PS_PREFERENCE, "cn", tbName.Text))
			{
				MessageBox.Show(this, "Already exist same name '" + tbName.Text + "'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				tbName.Focus();
				return false;
			}
			return true;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!IsValidate())
					return;
				// If nothing changed since loading, the dialog closes without writing.
				if (!Common.isChangedControl(this))
				{
					this.Close();
					return;
				}
				Hashtable ht = new Hashtable();
				StringBuilder sbList = new StringBuilder();
				// Ids are joined with '&' in list order, e.g. 3 and 7 give '3&7', the form the
				// edit constructor splits.
				for (int i = 0; i < lvPreference.Items.Count; i++)
				{
					if (i > 0)
						sbList.Append("&");
					sbList.Append(((MnmItem)lvPreference.Items[i]).Id);
				}
				// Only attributes that Common.isUpdateAttribute accepts for this content type go
				// into ht, so an update writes just those.
				if (Common.isUpdateAttribute(m_oContentType, lvPreference))
					ht.Add("msatPsPrefList", new CAttribute("msatPsPrefList", sbList.ToString()));
				if (Common.isUpdateAttribute(m_oContentType, tbName))
					ht.Add("cn", new CAttribute("cn", tbName.Text));
				if (Common.isUpdateAttribute(m_oContentType, tbDescription))
				{
					// A cleared description is sent as a delete when editing; when adding it is
					// simply left out.
					if (tbDescription.Text.Length > 0)
						ht.Add("description", new CAttribute("description", tbDescription.Text));
					else if (m_oContentType == ContentType.ctModify)
						ht.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
				}

				if (m_oContentType == ContentType.ctAdd)
				{
					// The new msatTag comes from getUid over PATH_PS_PREFERENCE and is both stored
					// as an attribute and passed to createCommonEntry.
					m_sCurrentTag = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.PATH_PS_PREFERENCE, "(msatTag=*)", "msatTag");
					ht.Add("msatTag", new CAttribute("msatTag", m_sCurrentTag));
					CLdapEntry entry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_PS_PREFERENCE, "msatTag", m_sCurrentTag, "msocPsPrefProfile", ht);
					// The parent row is numbered one past the parent list's current count,
					// matching its No. column.
					if (m_oFrame != null)
						m_oFrame.GetLvControl().Items.Add(new MnmItem(new string[] { (m_oFrame.GetLvControl().Items.Count + 1).ToString(), tbName.Text, tbDescription.Text }, entry));
				}
				else
				{
					((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, ht);
					// Treats the parent's first selected row as the one being edited; only its
					// name and description cells change.
					if (m_oFrame != null && m_oFrame.GetLvControl().SelectedItems.Count > 0)
					{
						MnmItem item = (MnmItem)m_oFrame.GetLvControl().SelectedItems[0];
						item.SubItems[1].Text = tbName.Text;
						item.SubItems[2].Text = tbDescription.Text;
					}
				}

				this.Close();
			}
			catch (Exception exception)
			{
				// On failure the dialog stays open, so the user can retry or cancel.
				Debug.println(exception.ToString());
				MessageBox.Show(exception.Message);
			}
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
			this.tbName = new weltedex.share.control.CTextBox();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.lvServer = new weltedex.share.control.CListView();
			this.lvPreference = new weltedex.share.control.CListView();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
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
			this.label1.Size = new System.Drawing.Size(88, 16);
			this.label1.Text = "Name";
			// 
			// tbName
			// 
			this.tbName.Location = new System.Drawing.Point(112, 16);
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(392, 21);
			this.tbName.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 16);
			this.label2.Text = "Description";
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(112, 44);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(392, 21);
			this.tbDescription.TabIndex = 1;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 80);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(200, 16);
			this.label4.Text = "Servers";
			// 
			// lvServer
			// 
			this.lvServer.Columns.Add("Name", 100, HorizontalAlignment.Left);
			this.lvServer.Columns.Add("IP Address", 96, HorizontalAlignment.Left);
			this.lvServer.FullRowSelect = true;
			this.lvServer.GridLines = true;
			this.lvServer.HideSelection = false;
			this.lvServer.Location = new System.Drawing.Point(16, 100);
			this.lvServer.Name = "lvServer";
			this.lvServer.Size = new System.Drawing.Size(204, 180);
			this.lvServer.TabIndex = 2;
			this.lvServer.View = System.Windows.Forms.View.Details;
			this.lvServer.DoubleClick += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(228, 150);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(56, 23);
			this.btnAdd.TabIndex = 3;
			this.btnAdd.Text = ">>";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(228, 182);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(56, 23);
			this.btnDelete.TabIndex = 4;
			this.btnDelete.Text = "<<";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(292, 80);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(200, 16);
			this.label8.Text = "Preference";
			// 
			// lvPreference
			// 
			this.lvPreference.Columns.Add("Name", 100, HorizontalAlignment.Left);
			this.lvPreference.Columns.Add("IP Address", 96, HorizontalAlignment.Left);
			this.lvPreference.FullRowSelect = true;
			this.lvPreference.GridLines = true;
			this.lvPreference.HideSelection = false;
			this.lvPreference.Location = new System.Drawing.Point(292, 100);
			this.lvPreference.Name = "lvPreference";
			this.lvPreference.Size = new System.Drawing.Size(212, 180);
			this.lvPreference.TabIndex = 5;
			this.lvPreference.View = System.Windows.Forms.View.Details;
			// 
			// btnUp
			// 
			this.btnUp.Location = new System.Drawing.Point(512, 150);
			this.btnUp.Name = "btnUp";
			this.btnUp.Size = new System.Drawing.Size(48, 23);
			this.btnUp.TabIndex = 6;
			this.btnUp.Text = "Up";
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// btnDown
			// 
			this.btnDown.Location = new System.Drawing.Point(512, 182);
			this.btnDown.Name = "btnDown";
			this.btnDown.Size = new System.Drawing.Size(48, 23);
			this.btnDown.TabIndex = 7;
			this.btnDown.Text = "Down";
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(200, 296);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 8;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(288, 296);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "Cancel";
			// 
			// PsPreferencePropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(568, 331);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.lvServer);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.lvPreference);
			this.Controls.Add(this.btnUp);
			this.Controls.Add(this.btnDown);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PsPreferencePropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
