/*
 * Loads every device of one model type into lvServer and lets the user build an ordered preference
 * list in lvPreference. On Ok it writes the cluster entry, creating it under a fresh apatTag or
 * modifying the one at m_sCurrentPath. It then adds cmatPrefProfileId to the profiles of servers
 * in lvPreference.NewItems and removes it from those in RemoveItems. The protected constructor
 * takes the model type, reference attribute, paths and kind label, and the public ones fix these
 * to recording values. loadCluster must run after loadServerList, since it matches stored ids
 * against lvServer rows.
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

namespace weltedex.ui.services.recording.prop
{
	/// <summary>
	/// Dialog for adding or editing one recording server cluster (apocPreference under
	/// Common.PATH_RECORDING_PREFERENCE): cn, description, apatTag and apatList, the '&amp;'-joined
	/// profile tags of its recording servers in preference order. Each member's profile entry
	/// (under Common.PATH_RECORDING_PROFILE) gets or loses cmatPrefProfileId, as in the IVR and
	/// transcoding cluster dialogs. The RTP proxy cluster dialog is this one on its own paths.
	/// </summary>
	public class RecordingPreferencePropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// apatModelT value used by loadServerList to filter devices.
		/// </summary>
		private int m_nModelType;
		/// <summary>
		/// Device attribute whose RDN value, when present, replaces the device's apatTag as the
		/// server Id.
		/// </summary>
		private string m_sProfileRef;
		private string m_sClusterPath;
		private string m_sProfilePath;
		private string m_sKind;
		private ListView m_lvFrame = null;	// the list screen's rows
		private MenuNode m_oServerNode;
		private ContentType m_oContentType = ContentType.ctAdd;
		private string m_sCurrentPath = "";
		/// <summary>
		/// The cluster's apatTag, either read by loadCluster or assigned on add. It is the value
		/// written to, and removed from, member profiles as cmatPrefProfileId.
		/// </summary>
		private string m_sCurrentClusterId = "";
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

		/// <summary>
		/// Add-mode constructor. If oParent is null, saving updates no list row.
		/// </summary>
		public RecordingPreferencePropertiesFrm(RecordingServerClusterFrm oParent, MenuNode oServerNode)
			: this(oParent == null ? null : oParent.GetLvControl(), oServerNode, Common.AP_MODEL_RECORDING_SERVER, "recatProfileRef",
				Common.PATH_RECORDING_PREFERENCE, Common.PATH_RECORDING_PROFILE, "Recording Server")
		{
		}

		/// <summary>
		/// Calls loadCluster only after the chained constructor has filled lvServer, which
		/// loadCluster matches against.
		/// </summary>
		public RecordingPreferencePropertiesFrm(RecordingServerClusterFrm oParent, MenuNode oServerNode, string sPath) : this(oParent, oServerNode)
		{
			loadCluster(sPath);
		}

		protected RecordingPreferencePropertiesFrm(ListView lvFrame, MenuNode oServerNode, int nModelType, string sProfileRef, string sClusterPath, string sProfilePath, string sKind)
		{
			m_lvFrame = lvFrame;
			m_oServerNode = oServerNode;
			m_nModelType = nModelType;
			m_sProfileRef = sProfileRef;
			m_sClusterPath = sClusterPath;
			m_sProfilePath = sProfilePath;
			m_sKind = sKind;
			InitializeComponent();
			loadServerList();
			this.Text = "Add a New " + m_sKind + " Cluster";
			// Called here with the preference list still empty. loadCluster calls it again after
			// filling the list.
			lvPreference.addedItems();
		}

		protected void loadCluster(string sPath)
		{
			m_sCurrentPath = sPath;
			m_oContentType = ContentType.ctModify;
			this.Text = m_sKind + " Cluster Properties";

			Hashtable ht = ((DServer)m_oServerNode.DS).Ldap.getProperty(sPath);
			if (ht.ContainsKey("cn"))
				tbName.Text = ((CAttribute)ht["cn"]).Value;
			if (ht.ContainsKey("description"))
				tbDescription.Text = ((CAttribute)ht["description"]).Value;
			if (ht.ContainsKey("apatTag"))
				m_sCurrentClusterId = ((CAttribute)ht["apatTag"]).Value;
			if (ht.ContainsKey("apatList"))
			{
				// Ids are taken in stored order. An id with no matching row in lvServer is
				// skipped, so "3&7" with only server 7 loaded gives one row.
				foreach (string sId in ((CAttribute)ht["apatList"]).Value.Split('&'))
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
			lvPreference.addedItems();
		}

		/// <summary>
		/// Servers of this kind under PATH_DEVICES; Id is the tag of the server's profile entry
		/// (the RDN value of its profile reference, else its apatTag).
		/// </summary>
		private void loadServerList()
		{
			ArrayList list = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(&(apatModelT=" + m_nModelType + ")(objectClass=apocDevice))", Common.PATH_DEVICES);
			for (int i = 0; i < list.Count; i++)
			{
				CLdapEntry entry = (CLdapEntry)list[i];
				string sId = ((CAttribute)entry.Attributes["apatTag"]).Value;
				string sIp = "";
				// An IPv4 address is preferred, an IPv6 address is the fallback, and the column
				// stays empty if neither exists.
				if (entry.Attributes.ContainsKey("apatIpAddress"))
					sIp = ((CAttribute)entry.Attributes["apatIpAddress"]).Value;
				else if (entry.Attributes.ContainsKey("apatIp6Address"))
					sIp = ((CAttribute)entry.Attributes["apatIp6Address"]).Value;
				// With the profile reference present, the Id comes from Common.GetRdnValue on it.
				// Save builds the profile DN as apatTag=Id under m_sProfilePath.
				if (entry.Attributes.ContainsKey(m_sProfileRef))
					sId = Common.GetRdnValue(((CAttribute)entry.Attributes[m_sProfileRef]).Value);

				MnmItem item = new MnmItem(new string[] { ((CAttribute)entry.Attributes["cn"]).Value, sIp }, entry);
				item.Id = sId;
				lvServer.Items.Add(item);
			}
		}

		/// <summary>
		/// Makes a new item with the same texts, entry and Id, because a ListViewItem can belong to
		/// only one ListView.
		/// </summary>
		private static MnmItem CopyItem(MnmItem oSrc)
		{
			MnmItem oItem = new MnmItem(new string[] { oSrc.SubItems[0].Text, oSrc.SubItems[1].Text }, oSrc.Entry);
			oItem.Id = oSrc.Id;
			return oItem;
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// Also bound to a double-click on lvServer. Each selected server is compared by Id, so
			// a server already in the preference list only triggers a warning.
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
			// Always removes the first selected item, because each removal shrinks SelectedItems.
			while (lvPreference.SelectedItems.Count > 0)
				lvPreference.Items.Remove(lvPreference.SelectedItems[0]);
		}

		/// <summary>
		/// Moves only the first selected item by nStep, and a move past either end does nothing.
		/// For example, with three items and index 2 selected, Down gives 3, which is not less than
		/// 3, so the method returns.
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
			// Reselects the moved item so repeated Up or Down clicks keep moving the same item.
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

		private bool IsValidate()
		{
			if (tbName.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to cluster name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			if (Common.IsSpecificChar(tbName.Text))
			{
				MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a profile!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if (lvPreference.Items.Count == 0)
			{
				MessageBox.Show(this, "Please enter to cluster server.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			// The duplicate lookup runs only when the name was edited, so saving an unchanged name
			// does not match the cluster itself.
			if (tbName.isChanged() && Common.IsDuplicateName(((DServer)m_oServerNode.DS).Ldap, m_sClusterPath, "cn", tbName.Text))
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
				// If nothing changed, the dialog closes before any write, and the membership loops
				// are skipped too.
				if (!Common.isChangedControl(this))
				{
					this.Close();
					return;
				}
				Hashtable ht = new Hashtable();
				// Joins the Ids with '&' in display order, so rows 4, 9, 2 give "4&9&2", the same
				// form loadCluster splits.
				StringBuilder sbList = new StringBuilder();
				for (int i = 0; i < lvPreference.Items.Count; i++)
				{
					if (i > 0)
						sbList.Append("&");
					sbList.Append(((MnmItem)lvPreference.Items[i]).Id);
				}
				if (Common.isUpdateAttribute(m_oContentType, lvPreference))
					ht.Add("apatList", new CAttribute("apatList", sbList.ToString()));
				if (Common.isUpdateAttribute(m_oContentType, tbName))
					ht.Add("cn", new CAttribute("cn", tbName.Text));
				if (Common.isUpdateAttribute(m_oContentType, tbDescription))
				{
					if (tbDescription.Text.Length > 0)
						ht.Add("description", new CAttribute("description", tbDescription.Text));
					else if (m_oContentType == ContentType.ctModify)
						ht.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
				}

				if (m_oContentType == ContentType.ctAdd)
				{
					// The new tag is obtained before creation because it is both the entry's RDN
					// value and the cmatPrefProfileId given to member profiles.
					m_sCurrentClusterId = ((DServer)m_oServerNode.DS).Ldap.getUid(m_sClusterPath, "(apatTag=*)", "apatTag");
					ht.Add("apatTag", new CAttribute("apatTag", m_sCurrentClusterId));
					CLdapEntry entry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(m_sClusterPath, "apatTag", m_sCurrentClusterId, "apocPreference", ht);
					if (m_lvFrame != null)
						m_lvFrame.Items.Add(new MnmItem(new string[] { (m_lvFrame.Items.Count + 1).ToString(), tbName.Text, tbDescription.Text }, entry));
				}
				else
				{
					((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, ht);
					if (m_lvFrame != null && m_lvFrame.SelectedItems.Count > 0)
					{
						MnmItem item = (MnmItem)m_lvFrame.SelectedItems[0];
						item.SubItems[1].Text = tbName.Text;
						item.SubItems[2].Text = tbDescription.Text;
					}
				}

				// Each profile update has its own try, so one failing member is only logged and
				// does not stop the others or the close.
				for (int i = 0; i < lvPreference.NewItems.Count; i++)
				{
					try
					{
						Hashtable oProfile = new Hashtable();
						oProfile.Add("cmatPrefProfileId", new CAttribute("cmatPrefProfileId", m_sCurrentClusterId));
						((DServer)m_oServerNode.DS).Ldap.addProperty("apatTag=" + ((MnmItem)lvPreference.NewItems[i]).Id + "," + m_sProfilePath, oProfile);
					}
					catch (Exception exception)
					{
						Debug.println(exception.ToString());
					}
				}
				// Removes only this cluster's value of cmatPrefProfileId from each dropped
				// member's profile.
				for (int i = 0; i < lvPreference.RemoveItems.Count; i++)
				{
					try
					{
						((DServer)m_oServerNode.DS).Ldap.removeOneProperty("apatTag=" + ((MnmItem)lvPreference.RemoveItems[i]).Id + "," + m_sProfilePath, "cmatPrefProfileId", m_sCurrentClusterId);
					}
					catch (Exception exception)
					{
						Debug.println(exception.ToString());
					}
				}
				// Reached only when the cluster write succeeded. An earlier exception keeps the
				// dialog open with its message shown.
				this.Close();
			}
			catch (Exception exception)
			{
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
			// RecordingPreferencePropertiesFrm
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
			this.Name = "RecordingPreferencePropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
