/*
 * Shows a tree of the directory's organizational units and reports which unit the user confirms.
 * The constructor loads everything up front. In monitoring mode it first collects the units
 * already monitored by other presence groups. It then builds the tree from one LDAP search, hiding
 * those units and any unit unrelated to the currently selected one. The OK handler stores the
 * chosen node, and callers read its name and DN through the two getters, which return placeholders
 * when nothing was confirmed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.share;
using weltedex.comm;
using weltedex.ldap;
using static weltedex.debug.DebugView;
namespace weltedex.ui.services.messenger.prop
{
	public class OrganizationSelectFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TreeView tvOrganization;
		private MainFrm	m_oFrame = null;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Button btnOk;
        /// <summary>
        /// Server node whose DServer is queried for both LDAP searches and handed to TimeoutRestart
        /// when loading fails.
        /// </summary>
        private MenuNode m_oServerNode;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Used as a set of organization DNs (key and value are the same) taken by other presence
		/// groups; filled only in monitoring mode, before the tree is built.
		/// </summary>
		private Hashtable m_oMonitoringOrgHash = new Hashtable();
		/// <summary>
		/// DN of the unit currently chosen for the group; empty when opened through the
		/// single-argument constructor.
		/// </summary>
		private string m_sSelectedOrgDn = "";
		/// <summary>
		/// Tag of the presence group being edited, so that its own monitoring reference is not
		/// counted as taken.
		/// </summary>
		private string m_sPresGroupId = "";
		private bool m_bMonitoringOrg = false;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (components != null) components.Dispose();			
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrganizationSelectFrm));
			this.btnCancel = new System.Windows.Forms.Button();
			this.tvOrganization = new System.Windows.Forms.TreeView();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.btnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(277, 406);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "Cancel";
			// 
			// tvOrganization
			// 
			this.tvOrganization.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.tvOrganization.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tvOrganization.Cursor = System.Windows.Forms.Cursors.Hand;
			this.tvOrganization.ImageIndex = 0;
			this.tvOrganization.ImageList = this.imageList1;
			this.tvOrganization.Location = new System.Drawing.Point(12, 12);
			this.tvOrganization.Name = "tvOrganization";
			this.tvOrganization.SelectedImageIndex = 0;
			this.tvOrganization.Size = new System.Drawing.Size(340, 386);
			this.tvOrganization.TabIndex = 8;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnOk.Location = new System.Drawing.Point(196, 406);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 10;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// OrganizationSelectFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(364, 441);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.tvOrganization);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "OrganizationSelectFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Organization";
			this.ResumeLayout(false);

		}

		public OrganizationSelectFrm(MenuNode oServerNode, string sPresGroupId, string sSelectOrgDn, bool isMonitoringOrg)
		{
			InitializeComponent();
            m_oServerNode = oServerNode;
			m_sPresGroupId = sPresGroupId;
			m_sSelectedOrgDn = sSelectOrgDn;
			m_bMonitoringOrg = isMonitoringOrg;

			// The monitoring set must be filled before loadOrganization runs, because the tree
			// filter reads it.
			if(m_bMonitoringOrg)
			{
				loadPresenceGroupMonitoringOrg();
			}

			loadOrganization();
		}

        /// <summary>
        /// Plain selection mode: no presence group, no preselected DN and no monitoring filter.
        /// </summary>
        public OrganizationSelectFrm(MenuNode oServerNode)
            : this(oServerNode, "", "", false)
        {
        }


        /// <summary>
        /// Set only when OK is pressed with a node selected; stays null after Cancel or closing the
        /// window.
        /// </summary>
        private MenuNode m_oSelectOrgNode = null;
		private void loadOrganization()
		{
			Hashtable oOrgHash = new Hashtable();
            try
            {
                tvOrganization.Nodes.Clear();
                MenuNode oRootNode = new MenuNode("Organization", 0, 0);
                tvOrganization.Nodes.Add(oRootNode);

                // The tree is built in search result order: a child is attached only if its
                // parent's DN key is already in oOrgHash, so a unit returned before its parent
                // is silently left out of the tree.
                ArrayList oList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=organizationalUnit)", Common.PATH_USERS);
                for (int i = 0; i < oList.Count; i++)
                {
                    CLdapEntry oEntry = (CLdapEntry)oList[i];
                    // The ou value is what gets matched against the reserved names; st, when
                    // present, changes only the label shown.
                    string sOrgName = ((CAttribute)oEntry.Attributes["ou"]).Value;
                    string sDisplayOrgName = sOrgName;
                    if (oEntry.Attributes.ContainsKey("st"))
                    {
                        sDisplayOrgName = ((CAttribute)oEntry.Attributes["st"]).Value;
                    }
                    // The "users" unit becomes the root itself rather than a child, so its direct
                    // sub-units hang under the root.
                    if (sOrgName.CompareTo("users") == 0)
                    {
                        oRootNode.SetLdapEntry(oEntry);
                        oOrgHash.Add(oEntry.getDn(), oRootNode);
                    }
                    else if (sOrgName.CompareTo("_builtInUsers") == 0 || sOrgName.CompareTo("builtinGroups") == 0)
                    {
                        continue;
                    }
                    else
                    {
                        if (m_bMonitoringOrg)
                        {
                            if (m_oMonitoringOrgHash.ContainsKey(oEntry.getDn()))
                                continue;
                            else
                            {
                                // Keeps ancestors of the selected unit, whose name appears as an
                                // ou= component of the selected DN, and keeps the selected unit
                                // and its descendants, whose DNs contain it. With an empty
                                // selected DN, IndexOf returns 0 and no unit is dropped here.
                                if (!isParentInOrg(m_sSelectedOrgDn, sOrgName) && oEntry.getDn().IndexOf(m_sSelectedOrgDn) == -1)
                                    continue;
                            }
                        }

                        // The parent key is the DN without its first component, e.g. "ou=sales,ou=users,dc=x"
                        // gives "ou=users,dc=x"; a DN with a single component is never added.
                        String[] sArrSplit = oEntry.getDn().Split(new char[] { ',' });
                        if (sArrSplit.Length > 1)
                        {
                            string sParentDn = oEntry.getDn().Substring(oEntry.getDn().IndexOf(',') + 1);
                            MenuNode oChildNode = new MenuNode(sDisplayOrgName, oEntry);
                            oChildNode.ImageIndex = 1;
                            oChildNode.SelectedImageIndex = 1;
                            try
                            {
                                // Keys are the full DNs of the units, so units with the same
                                // short name under different parents are kept apart.
                                oOrgHash.Add(oEntry.getDn(), oChildNode);
                            }
                            catch (Exception e)
                            {
                                // A duplicate DN throws on Add; it is only logged, and the new
                                // node is still attached to its parent below.
                                Debug.println(e.ToString());
                            }
                            if (oOrgHash.ContainsKey(sParentDn))
                            {
                                MenuNode oParentNode = (MenuNode)oOrgHash[sParentDn];
                                oParentNode.Nodes.Add(oChildNode);
                            }
                        }
                    }
                }

                tvOrganization.ExpandAll();
            }
            catch (Exception e)
            {
                // Any failure, such as an entry without an ou attribute, aborts the whole load,
                // leaving the tree as built so far, and is reported before TimeoutRestart is
                // called.
                Debug.println(e.ToString());
                MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Common.Main.TimeoutRestart(m_oServerNode, e.Message);
            }
		}

		private void loadPresenceGroupMonitoringOrg()
		{
			try
			{
				m_oMonitoringOrgHash.Clear();
				
				ArrayList oList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=msocPresGroup)", Common.PATH_PRESENCE_GROUPS);
				for(int i = 0; i < oList.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oList[i];
					string sTag = ((CAttribute)oEntry.Attributes["msatTag"]).Value;
					// The group being edited is skipped so that the unit it monitors stays
					// selectable.
					if(m_sPresGroupId.CompareTo(sTag) == 0)
					{
						continue;
					}	
					
					if(oEntry.Attributes.ContainsKey("msatMonitoringOrgRef"))
					{
						string sOrgDn = ((CAttribute)oEntry.Attributes["msatMonitoringOrgRef"]).Value;
						// The currently selected DN is never put in the set, even when another
						// group also references it.
						if(sOrgDn.CompareTo(m_sSelectedOrgDn) == 0)
						{
							continue;
						}
						
						// The ContainsKey check avoids the exception Hashtable.Add raises for a
						// repeated DN.
						if(!m_oMonitoringOrgHash.ContainsKey(sOrgDn))
						{
							m_oMonitoringOrgHash.Add(sOrgDn, sOrgDn);
						}
					}
				}
			}
			catch(Exception e)
			{
				// Errors are only logged, so the set may be partial and fewer units are hidden.
				Debug.println(e.ToString());
			}
		}						

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if(tvOrganization.SelectedNode == null)
			{
				MessageBox.Show(this, "Select organization node!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}		
			
			// Any node can be confirmed, the root included.
			m_oSelectOrgNode = (MenuNode)tvOrganization.SelectedNode;
			DialogResult = DialogResult.OK;
			Close();
		}

		public string GetOrganizationName()
		{
			if(m_oSelectOrgNode != null)
				return m_oSelectOrgNode.Text;
			// "<N/A>" signals that no unit was confirmed.
			return "<N/A>";
		}

		public string GetOrganizationDn()
		{
			if(m_oSelectOrgNode != null)
				return m_oSelectOrgNode.getLdapEntry().getDn();
			return "";
		}

		private bool isParentInOrg(string sOrgDn, string sOrgName)
		{
			// Compares each comma-separated component with "ou=" plus the name;
			// "ou=sales,ou=users,dc=x" with name "users" returns true, with name "user" false.
			String[] sArrSplit = sOrgDn.Split(new char[]{','});
			
			for(int i = 0; i < sArrSplit.Length; i++)
			{
				if(sArrSplit[i].CompareTo("ou=" + sOrgName) == 0)
				{
					return true;
				}
			}

			return false;
		}
	}
}
