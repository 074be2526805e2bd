/*
 * A dialog that creates a presence group entry in the directory or edits an existing one, and then
 * re-tags the users inside its monitoring boundary. The two-argument constructor sets up add mode
 * and fills the preference combo. The three-argument constructor runs it first, then loads the
 * stored attributes into the controls and resets the change baselines. The boundary handlers pick
 * a display DN first and then a monitoring DN, which must sit under the display DN and must not
 * overlap another group's boundary. btnOk_Click validates, gathers only the changed attributes,
 * creates or modifies the entry, re-tags users when the monitoring DN moved, and sends a notify
 * carrying the group tag in m_sId.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using DebugView = weltedex.debug.DebugView;

namespace weltedex.ui.services.messenger.prop
{
	/// <summary>
	/// Summary description for PresenceGroupPropertiesFrm.
	/// </summary>
	public class PresenceGroupPropertiesFrm : System.Windows.Forms.Form
	{

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Every directory call in this form casts the DS of this node to DServer, so the node must
        /// be set before any search runs.
        /// </summary>
        private weltedex.share.MenuNode m_oServerNode;
        /// <summary>
        /// The owning frame, whose list view gets a new row on add or has its selected row updated
        /// on modify; when it is null the list view is left alone.
        /// </summary>
        private PsGroupFrm m_oFrame = null;
        /// <summary>
        /// Starts in add mode and only the modify constructor switches it; the mode decides whether
        /// OK creates or modifies the entry and whether an emptied value is sent as a delete.
        /// </summary>
        private weltedex.comm.ContentType m_oContentType = weltedex.comm.ContentType.ctAdd;
        /// <summary>
        /// The DN of the entry being edited, which setPropertyMultiValue writes to; it stays empty
        /// in add mode, where the entry is created under PATH_PRESENCE_GROUPS instead.
        /// </summary>
        private String m_sCurrentPath = "";
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tpGeneral;
        private weltedex.share.control.CTextBox tbDescription;
        private System.Windows.Forms.Label label2;
        private weltedex.share.control.CTextBox tbName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tpSpeedButton;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnAdd;
        private weltedex.share.control.CListBox lstSpeedButton;
        private System.Windows.Forms.Label label3;
        private weltedex.share.control.CComboBox cbPreference;
        private System.Windows.Forms.TabPage tpBoundary;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnSelectOrg;
        private weltedex.share.control.CTextBox tbDirectoryOrg;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnSelectMonitorOrg;
        private weltedex.share.control.CTextBox tbMonitoringOrg;
        /// <summary>
        /// The group's msatTag. It is empty in add mode until OK assigns a new tag. It excludes
        /// this group from the overlap search, is the value written to or removed from users, and
        /// ends the notify path.
        /// </summary>
        private String m_sId = "";
        /// <summary>
        /// The DN of the display boundary. Empty means none was chosen, which blocks the monitoring
        /// selector and fails validation.
        /// </summary>
        private String m_sDisplayOrgRef = "";
        /// <summary>
        /// The DN of the monitoring boundary that will be saved and whose users will be tagged; the
        /// text box next to it shows only the organization name.
        /// </summary>
        private String m_sMonitoringOrgRef = "";
        /// <summary>
        /// Holds the monitoring DN as loaded. In add mode it stays empty, so any monitoring DN
        /// chosen counts as a change and triggers user tagging.
        /// </summary>
        private String m_sOldMonitoringOrgRef = "";
        /// <summary>
        /// The add-mode constructor. The modify constructor runs it first, so the preference list
        /// is filled before a stored profile id is matched against it.
        /// </summary>
        public PresenceGroupPropertiesFrm(PsGroupFrm oFrame, weltedex.share.MenuNode oServerNode)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            m_oFrame = oFrame;
            // The node is assigned before loadPsPreference because that method searches the
            // directory through it.
            m_oServerNode = oServerNode;
            // loadPsPreference logs failures instead of throwing, so if its search fails the combo
            // keeps only the items added before the error, starting with the placeholder.
            loadPsPreference();
            // This is the add-mode title; the modify constructor overwrites it after this
            // constructor returns.
            this.Text = "Add a New Presence Group";
            // addedItems and disableFlag appear to record the current state as the baseline for
            // change detection in btnOk_Click.
            lstSpeedButton.addedItems();
            tbDirectoryOrg.disableFlag();
            tbMonitoringOrg.disableFlag();
        }
        /// <summary>
        /// Loads an existing group at sPath. A failure while reading is logged and rethrown, so the
        /// caller gets no half-filled dialog.
        /// </summary>
        public PresenceGroupPropertiesFrm(PsGroupFrm oFrame, weltedex.share.MenuNode oServerNode, String sPath)
            : this(oFrame, oServerNode)
        {
            // The path is stored before the load below, so a load that throws still leaves it set
            // on the abandoned object.
            m_sCurrentPath = sPath;
            m_oContentType = weltedex.comm.ContentType.ctModify;
            this.Text = "Presence Group Properties";
            // enableFlag here and disableFlag at the end of the try block surround the Text
            // assignments made to the two org boxes while loading.
            tbDirectoryOrg.enableFlag();
            tbMonitoringOrg.enableFlag();
            try
            {
                // The returned Hashtable maps each attribute name to a CAttribute, and every read
                // below casts to that type.
                Hashtable oProperty = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.getProperty(sPath);
                // msatTag is read without a ContainsKey check, so an entry missing it fails the
                // whole load.
                m_sId = ((weltedex.ldap.CAttribute)oProperty["msatTag"]).Value;
                if (oProperty.ContainsKey("cn"))
                    tbName.Text = ((weltedex.ldap.CAttribute)oProperty["cn"]).Value;
                if (oProperty.ContainsKey("description"))
                    tbDescription.Text = ((weltedex.ldap.CAttribute)oProperty["description"]).Value;
                if (oProperty.ContainsKey("msatPsPrefProfileId"))
                {
                    String sIdPreference = ((weltedex.ldap.CAttribute)oProperty["msatPsPrefProfileId"]).Value;
                    // The stored id is compared with each item's id. For example, stored "7"
                    // against items with ids -1, 3 and 7 selects index 2. With no match the
                    // selection stays at index 0, the placeholder that loadPsPreference selected.
                    for (int i = 0; i < cbPreference.Items.Count; i++)
                    {
                        weltedex.share.ListObject oListObject = (weltedex.share.ListObject)cbPreference.Items[i];
                        // int.Parse throws on a non-numeric stored id, and that aborts the load
                        // through the outer catch.
                        if (oListObject.GetId() == int.Parse(sIdPreference))
                        {
                            cbPreference.SelectedIndex = i;
                            break;
                        }
                    }
                }
                if (oProperty.ContainsKey("msatDisplayOrgRef"))
                {
                    m_sDisplayOrgRef = ((weltedex.ldap.CAttribute)oProperty["msatDisplayOrgRef"]).Value;
                    // The users root DN is shown as "Organization" instead of a looked-up org
                    // name.
                    if(m_sDisplayOrgRef.CompareTo(weltedex.comm.Common.PATH_USERS) == 0)
                    {
                        tbDirectoryOrg.Text = "Organization";
                    }
                    else
                    {
                        // Any DN other than the users root is turned into a display name by
                        // getOrgName; only the DN is kept in the field.
                        tbDirectoryOrg.Text = weltedex.comm.Common.getOrgName(m_oServerNode, m_sDisplayOrgRef);
                    }
                }
                if (oProperty.ContainsKey("msatMonitoringOrgRef"))
                {
                    m_sMonitoringOrgRef = ((weltedex.ldap.CAttribute)oProperty["msatMonitoringOrgRef"]).Value;
                    // The loaded monitoring ref is kept so that saving can tell a real boundary
                    // change apart and untag the users under the old boundary.
                    m_sOldMonitoringOrgRef = m_sMonitoringOrgRef;
                    if (m_sMonitoringOrgRef.CompareTo(weltedex.comm.Common.PATH_USERS) == 0)
                    {
                        tbMonitoringOrg.Text = "Organization";
                    }
                    else
                    {
                        tbMonitoringOrg.Text = weltedex.comm.Common.getOrgName(m_oServerNode, m_sMonitoringOrgRef);
                    }
                }
                if (oProperty.ContainsKey("msatSpeedButtonProfileId"))
                {
                    // getValues returns every value of the multi-valued attribute as strings, and
                    // these are matched against each profile's msatTag string below.
                    ArrayList aIdSpeedButton = ((weltedex.ldap.CAttribute)oProperty["msatSpeedButtonProfileId"]).getValues();
                    // Clearing first leaves the list holding only profiles from the directory.
                    // They appear in search order, not in the order the ids were stored.
                    lstSpeedButton.Items.Clear();
                    try
                    {
                        // All speed-button profiles are listed and kept only if their tag is among
                        // the group's stored ids. Ids with no matching profile drop silently.
                        ArrayList aLdapEntries = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=msocSpeedButtonProfile)", weltedex.comm.Common.PATH_BUTTON_PROFILE);
                        for (int i = 0; i < aLdapEntries.Count; i++)
                        {
                            weltedex.ldap.CLdapEntry oLdapEntry = (weltedex.ldap.CLdapEntry)aLdapEntries[i];
                            String sId = ((weltedex.ldap.CAttribute)oLdapEntry.Attributes["msatTag"]).Value;
                            String sName = ((weltedex.ldap.CAttribute)oLdapEntry.Attributes["cn"]).Value;
                            if (aIdSpeedButton.Contains(sId))
                            {
                                // The ListObject keeps the parsed tag as its id; btnOk_Click turns
                                // that id back into the strings it saves.
                                lstSpeedButton.Items.Add(new weltedex.share.ListObject(int.Parse(sId), sName, oLdapEntry));
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        // A failure while listing speed-button profiles is only logged, so the
                        // dialog still opens with whatever profiles were added before the error.
                        DebugView.Debug.println(exception.ToString());
                    }
                }
                // The baseline is set again after the stored values are loaded, so loaded data
                // does not count as a user change.
                lstSpeedButton.addedItems();
                tbDirectoryOrg.disableFlag();
                tbMonitoringOrg.disableFlag();
            }
            catch (Exception exception)
            {
                // Unlike the inner catch, this one rethrows after logging, so the caller of the
                // constructor sees the failure.
                DebugView.Debug.println(exception.ToString());
                throw exception;
            }
        }
        /// <summary>
        /// Fills the preference combo with the placeholder and then one item per msocPsPrefProfile
        /// entry under PATH_PS_PREFERENCE, using msatTag as the id and cn as the text.
        /// </summary>
        private void loadPsPreference()
        {
            try
            {
                cbPreference.Items.Clear();
                // The placeholder gets id -1 at index 0. Saving treats index 0 as "no profile".
                cbPreference.Items.Add(new weltedex.share.ListObject(-1, "<N/A>", null));
                String sId = "";
                String sName = "";
                // Each entry must have both msatTag and cn, and the tag must be numeric. Otherwise
                // the cast or int.Parse throws and ends the loop through the catch below.
                ArrayList aLdapEntries = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=msocPsPrefProfile)", weltedex.comm.Common.PATH_PS_PREFERENCE);
                for (int i = 0; i < aLdapEntries.Count; i++)
                {
                    weltedex.ldap.CLdapEntry oLdapEntry = (weltedex.ldap.CLdapEntry)aLdapEntries[i];
                    sId = ((weltedex.ldap.CAttribute)oLdapEntry.Attributes["msatTag"]).Value;
                    sName = ((weltedex.ldap.CAttribute)oLdapEntry.Attributes["cn"]).Value;
                    cbPreference.Items.Add(new weltedex.share.ListObject(int.Parse(sId), sName, oLdapEntry));
                }
                // The placeholder is the default selection, which btnOk_Click reads as "no
                // profile"; the modify constructor may move it to a stored id.
                cbPreference.SelectedIndex = 0;
            }
            catch (Exception exception)
            {
                DebugView.Debug.println(exception.ToString());
            }
        }

        /// <summary>
        /// Sets the display boundary. Picking a new one does not re-check the monitoring org
        /// already chosen; isValidate does that when OK is pressed.
        /// </summary>
        private void btnSelectOrg_Click(object sender, EventArgs e)
        {
            // This is the selector's plain form, with only the server node, unlike the monitoring
            // selector, which also gets the group tag and the display DN.
            OrganizationSelectFrm oFrm = new OrganizationSelectFrm(m_oServerNode);
            if (oFrm.ShowDialog(this) == DialogResult.OK)
            {
                // The name is only for display; the DN stored on the next line is what gets saved.
                tbDirectoryOrg.Text = oFrm.GetOrganizationName();
                m_sDisplayOrgRef = oFrm.GetOrganizationDn();
            }
        }

        private void btnSelectMonitorOrg_Click(object sender, EventArgs e)
        {
            // Monitoring is checked against the display boundary, so the display boundary has to
            // be chosen first.
            if (m_sDisplayOrgRef.CompareTo("") == 0)
            {
                // The same tab switch and focus as the display-boundary check in isValidate, so
                // the user lands on the button that clears the warning.
                tabControl.SelectedTab = tpBoundary;
                btnSelectOrg.Focus();
                MessageBox.Show(this, "Select to display oragnization.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // The selector is opened with the group tag and the current display DN, so it
                // works relative to this group and its display boundary.
                OrganizationSelectFrm oFrm = new OrganizationSelectFrm(m_oServerNode, m_sId, m_sDisplayOrgRef, true);
                if (oFrm.ShowDialog(this) == DialogResult.OK)
                {
                    // The containment check passes the selected org's name, not its DN, because
                    // isIncludeOrg matches a unit's st attribute.
                    if (!isIncludeOrg(m_sDisplayOrgRef, oFrm.GetOrganizationName()))
                    {
                        btnSelectMonitorOrg.Focus();
                        MessageBox.Show(this, "Monitoring organization should be included to display organization child node.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else if (m_sOldMonitoringOrgRef.CompareTo(oFrm.GetOrganizationDn()) != 0 && isRegMonitoringOrgDn(oFrm.GetOrganizationDn(), m_sId))
                    {
                        btnSelectMonitorOrg.Focus();
                        MessageBox.Show(this, "Monitoring organization already included in a presence group.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // The name and DN are stored only after both checks pass; a cancelled or
                    // refused selection keeps the previous monitoring boundary.
                    tbMonitoringOrg.Text = oFrm.GetOrganizationName();
                    m_sMonitoringOrgRef = oFrm.GetOrganizationDn();
                }
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The list is passed by ref, so the select dialog adds profiles straight into this
            // form's list.
            SpeedButtonProfileSelectFrm oFrm = new SpeedButtonProfileSelectFrm(m_oServerNode, ref lstSpeedButton);
            // The dialog result is not checked; whatever the dialog added to the shared list stays
            // there, and btnOk_Click saves it.
            oFrm.ShowDialog(this);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // The list uses MultiSimple selection, so several profiles can be removed in one
            // click.
            if (lstSpeedButton.SelectedItems.Count > 0)
            {
                // Always takes the first selected item, because removing an item also updates
                // SelectedItems.
                while (lstSpeedButton.SelectedItems.Count > 0)
                {
                    weltedex.share.ListObject oListObject = (weltedex.share.ListObject)lstSpeedButton.SelectedItems[0];
                    lstSpeedButton.Items.Remove(oListObject);
                }
            }
            else
            {
                // Nothing is removed when no item is selected; the user only gets this prompt.
                MessageBox.Show(this, "Select to presence groups");
            }
        }

        /// <summary>
        /// Replaces backslash first so the escapes added later are not escaped again. Null becomes
        /// an empty value.
        /// </summary>
        private static String escapeLdapFilterValue(String sValue)
        {
            if (sValue == null)
                return "";
            // For example, "a\b*" becomes "a\5cb\2a" and "(x)" becomes "\28x\29". If the backslash
            // were replaced last, the "\2a" added for the asterisk would turn into "\5c2a".
            return sValue.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
        }

        /// <summary>
        /// A monitoring org must have a cmocUnit whose st attribute equals the org name somewhere
        /// under the display DN. The match is by name, not by DN.
        /// </summary>
        private bool isIncludeOrg(String sSearchBaseDn, String sOrgName)
        {
            // Filter metacharacters in the name are escaped, so a name such as "a*" matches only
            // literally.
            String sFilter = "(&(st=" + escapeLdapFilterValue(sOrgName) + ")(objectClass=cmocUnit))";
            try
            {
                // The search starts at the display DN, and a single match anywhere beneath it is
                // enough to accept the name.
                ArrayList aLdapEntries = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, sSearchBaseDn);
                if (aLdapEntries.Count > 0)
                {
                    return true;
                }
            }
            catch (Exception exception)
            {
                DebugView.Debug.println(exception.ToString());
            }
            // The root "Organization" label has no unit entry, so it is accepted by name whatever
            // the search returned or threw.
            if (sOrgName.ToLower().CompareTo("organization") == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when the candidate DN overlaps another group's monitoring boundary, or is
        /// the whole-organization DN while the display boundary is not. A failed search is logged
        /// and the method returns false.
        /// </summary>
        private bool isRegMonitoringOrgDn(String sSrcOrgDn, String sPresId)
        {
            try
            {
                // With no tag to exclude, this plain filter matches every presence group.
                String sFilter = "(objectClass=msocPresGroup)";
                // Leaving out this group's own tag keeps its stored boundary from clashing with
                // itself. On add m_sId is empty, so all groups are checked.
                if (sPresId.CompareTo("") != 0)
                {
                    sFilter = "(&(objectClass=msocPresGroup)(!(msatTag=" + escapeLdapFilterValue(sPresId) + ")))";
                }
                // The search runs under PATH_PRESENCE_GROUPS, so only group entries stored there
                // are compared.
                ArrayList aLdapEntries = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, weltedex.comm.Common.PATH_PRESENCE_GROUPS);
                for (int i = 0; i < aLdapEntries.Count; i++)
                {
                    weltedex.ldap.CLdapEntry oLdapEntry = (weltedex.ldap.CLdapEntry)aLdapEntries[i];
                    // Groups that have no monitoring boundary yet cannot clash and are skipped.
                    if (oLdapEntry.Attributes.ContainsKey("msatMonitoringOrgRef"))
                    {
                        String sMonitoringOrgDn = ((weltedex.ldap.CAttribute)oLdapEntry.Attributes["msatMonitoringOrgRef"]).Value;
                        // Any substring match in either direction counts as overlap. For example,
                        // "ou=a,o=x" is contained in "ou=b,ou=a,o=x", so both a parent and a child
                        // of a registered boundary are refused.
                        if (sMonitoringOrgDn.IndexOf(sSrcOrgDn) != -1)
                        {
                            System.Diagnostics.Trace.WriteLine("### '" + sSrcOrgDn + "' 가 '" + sMonitoringOrgDn + "'에 포함된다.");
                            return true;
                        }
                        if (sSrcOrgDn.IndexOf(sMonitoringOrgDn) != -1)
                        {
                            System.Diagnostics.Trace.WriteLine("### '" + sMonitoringOrgDn + "' 가 '" + sSrcOrgDn + "'에 포함된다.");
                            return true;
                        }
                    }
                }
                // The whole-organization DN may only be chosen as monitoring boundary when the
                // display boundary is that same DN.
                if (sSrcOrgDn.CompareTo(weltedex.comm.Common.DN_USERS) == 0 && m_sDisplayOrgRef.ToLower().CompareTo(weltedex.comm.Common.DN_USERS) != 0)
                {
                    System.Diagnostics.Trace.WriteLine("### display org가 ou=users가 아니므로 organization을 선택할 수 없다.");
                    return true;
                }
            }
            catch (Exception exception)
            {
                DebugView.Debug.println(exception.ToString());
            }
            System.Diagnostics.Trace.WriteLine("### 포함되지 않는다... ^^");
            return false;
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure: it switches to that
        /// control's tab, focuses the control, warns and returns false. Monitoring containment is
        /// checked by the org name in the text box, not by the DN.
        /// </summary>
        private bool isValidate()
        {
            if (tbName.Text.Length == 0)
            {
                tabControl.SelectedTab = tpGeneral;
                tbName.Focus();
                MessageBox.Show(this, "Please enter to presence group name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            else if (weltedex.comm.Common.IsSpecificChar(tbName.Text))
            {
                tabControl.SelectedTab = tpGeneral;
                tbName.Focus();
                MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a presence group name!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            else if (m_sDisplayOrgRef.CompareTo("") == 0)
            {
                tabControl.SelectedTab = tpBoundary;
                btnSelectOrg.Focus();
                MessageBox.Show(this, "Select to display oragnization.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            else if (tbMonitoringOrg.Text.CompareTo("") == 0)
            {
                tabControl.SelectedTab = tpBoundary;
                btnSelectMonitorOrg.Focus();
                MessageBox.Show(this, "Select to monitoring oragnization.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            else if (m_sDisplayOrgRef.CompareTo("") != 0 && !isIncludeOrg(m_sDisplayOrgRef, tbMonitoringOrg.Text))
            {
                tabControl.SelectedTab = tpBoundary;
                btnSelectMonitorOrg.Focus();
                MessageBox.Show(this, "Monitoring organization should be included to display organization child node.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            else if (m_sOldMonitoringOrgRef.CompareTo(m_sMonitoringOrgRef) != 0 && isRegMonitoringOrgDn(m_sMonitoringOrgRef, m_sId))
            {
                tabControl.SelectedTab = tpBoundary;
                btnSelectMonitorOrg.Focus();
                MessageBox.Show(this, "Monitoring organization already included in a presence group.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Saves the dialog: validates, builds an attribute table of changed controls only, creates
        /// or modifies the entry, stamps the last-modified attribute, re-tags users if needed,
        /// sends a notify and closes. An exception in the main path shows an error and leaves the
        /// dialog open.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
		{
            try
            {
                // Validation runs before the change check, so an unchanged but invalid form still
                // shows its warning instead of closing.
                if (!isValidate())
                    return;
                // When no control changed, the dialog closes with no directory write and no
                // notify.
                if (!weltedex.comm.Common.isChangedControl(this))
                {
                    Close();
                    return;
                }

                // The wait cursor is reset in the finally block on every exit, including the early
                // returns above.
                this.Cursor = Cursors.WaitCursor;
                // Holds attribute name to CAttribute pairs. Add mode uses it for the new entry's
                // attributes and modify mode sends it as the change set.
                Hashtable oAttributes = new Hashtable();
                // isUpdateAttribute decides per control, given the mode, whether that control's
                // value goes into the table.
                if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbName))
                {
                    oAttributes.Add("cn", new weltedex.ldap.CAttribute("cn", tbName.Text, true));
                }
                if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbDescription))
                {
                    // On add, an empty description is simply left out. On modify it becomes a
                    // REMOVE, so clearing the box deletes the attribute.
                    if (tbDescription.Text.Length != 0)
                        oAttributes.Add("description", new weltedex.ldap.CAttribute("description", tbDescription.Text, false));
                    else if (m_oContentType == weltedex.comm.ContentType.ctModify)
                        oAttributes.Add("description", new weltedex.ldap.CAttribute("description", weltedex.ldap.LdapModificationType.amtDelete));
                }
                if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, cbPreference))
                {
                    // Index 0 is the "<N/A>" placeholder from loadPsPreference, so only indexes
                    // above 0 are real profile ids.
                    if (cbPreference.SelectedIndex > 0)
                    {
                        weltedex.share.ListObject oSelectItem = (weltedex.share.ListObject)cbPreference.SelectedItem;
                        // The saved id is the profile's numeric id as a string; for example, item
                        // id 7 is saved as "7".
                        oAttributes.Add("msatPsPrefProfileId", new weltedex.ldap.CAttribute("msatPsPrefProfileId", oSelectItem.GetId().ToString(), false));
                    }
                    else if (m_oContentType == weltedex.comm.ContentType.ctModify)
                        oAttributes.Add("msatPsPrefProfileId", new weltedex.ldap.CAttribute("msatPsPrefProfileId", weltedex.ldap.LdapModificationType.amtDelete));
                }
                if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbDirectoryOrg))
                {
                    // An empty display DN is left out on add and deleted on modify, following the
                    // same pattern as the description.
                    if (m_sDisplayOrgRef.CompareTo("") != 0)
                    {
                        oAttributes.Add("msatDisplayOrgRef", new weltedex.ldap.CAttribute("msatDisplayOrgRef", m_sDisplayOrgRef, false));
                    }
                    else if (m_oContentType == weltedex.comm.ContentType.ctModify)
                        oAttributes.Add("msatDisplayOrgRef", new weltedex.ldap.CAttribute("msatDisplayOrgRef", weltedex.ldap.LdapModificationType.amtDelete));
                }
                if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbMonitoringOrg))
                {
                    // Monitoring ref is written only when it differs from the loaded value. On
                    // modify, an unchanged value takes the else branch and is sent as REMOVE
                    // whenever isUpdateAttribute reports the control changed.
                    if (m_sMonitoringOrgRef.CompareTo(m_sOldMonitoringOrgRef) != 0 && m_sMonitoringOrgRef.CompareTo("") != 0)
                    {
                        oAttributes.Add("msatMonitoringOrgRef", new weltedex.ldap.CAttribute("msatMonitoringOrgRef", m_sMonitoringOrgRef, false));
                    }
                    else if (m_oContentType == weltedex.comm.ContentType.ctModify)
                        oAttributes.Add("msatMonitoringOrgRef", new weltedex.ldap.CAttribute("msatMonitoringOrgRef", weltedex.ldap.LdapModificationType.amtDelete));
                }
                // Ids are collected before the change check, so aIdSpeedButton always mirrors the
                // list's current order.
                ArrayList aIdSpeedButton = new ArrayList();
                for (int i = 0; i < lstSpeedButton.Items.Count; i++)
                {
                    weltedex.share.ListObject oListObject = (weltedex.share.ListObject)lstSpeedButton.Items[i];
                    // Each list item's numeric id is stored as a string, matching the msatTag
                    // strings the modify constructor compares against.
                    aIdSpeedButton.Add(oListObject.GetId().ToString());
                }
                if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, lstSpeedButton))
                {
                    if (aIdSpeedButton.Count > 0)
                        oAttributes.Add("msatSpeedButtonProfileId", new weltedex.ldap.CAttribute("msatSpeedButtonProfileId", aIdSpeedButton, false));
                    else if (m_oContentType == weltedex.comm.ContentType.ctModify)
                        oAttributes.Add("msatSpeedButtonProfileId", new weltedex.ldap.CAttribute("msatSpeedButtonProfileId", weltedex.ldap.LdapModificationType.amtDelete));
                }
                if (m_oContentType == weltedex.comm.ContentType.ctAdd)
                {
                    // A new tag is taken from the existing msatTag values under the
                    // presence-groups path. It becomes both the naming attribute of the entry and
                    // m_sId for the user tagging and the notify below.
                    String sUid = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.getUid(weltedex.comm.Common.PATH_PRESENCE_GROUPS, "(msatTag=*)", "msatTag");
                    oAttributes.Add("msatTag", new weltedex.ldap.CAttribute("msatTag", sUid, true));
                    // The entry is created under PATH_PRESENCE_GROUPS with msatTag as the naming
                    // attribute and msocPresGroup as its object class; the returned entry is
                    // attached to the new list row.
                    weltedex.ldap.CLdapEntry oLdapEntry = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.createCommonEntry(weltedex.comm.Common.PATH_PRESENCE_GROUPS, "msatTag", sUid, "msocPresGroup", oAttributes);

                    if (m_oFrame != null)
                    {
                        // The new row's first column is the list count plus one, so a list of 3
                        // rows gives "4".
                        String[] asLvItems = { (m_oFrame.GetLvControl().Items.Count + 1).ToString(), tbName.Text, tbDescription.Text };
                        weltedex.share.MnmItem oMnmItems = new weltedex.share.MnmItem(asLvItems, oLdapEntry);
                        m_oFrame.GetLvControl().Items.Add(oMnmItems);
                    }
                    // m_sId is set only after the entry exists, but before the user tagging and
                    // the notify that both read it.
                    m_sId = sUid;
                }
                else if (m_oContentType == weltedex.comm.ContentType.ctModify)
                {
                    ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, oAttributes);
                    if (m_oFrame != null)
                    {
                        // Modify assumes the frame's list still has a selected row.
                        // SelectedItems[0] throws when nothing is selected, and the null check
                        // never catches that case.
                        weltedex.share.MnmItem oLv = (weltedex.share.MnmItem)m_oFrame.GetLvControl().SelectedItems[0];
                        if (oLv != null)
                        {
                            // SubItems 1 and 2 are name and description, matching the column order
                            // of asLvItems in the add branch.
                            oLv.SubItems[1].Text = tbName.Text;
                            oLv.SubItems[2].Text = tbDescription.Text;
                        }
                    }
                }
                // The last-modified stamp under PATH_PRESENCE_GROUPS is updated after both add and
                // modify, before any user is re-tagged.
                weltedex.comm.Common.UpdateLastModAttr(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, weltedex.comm.Common.PATH_PRESENCE_GROUPS);
                // Users are re-tagged only when the monitoring boundary moved to a non-empty
                // value. An unchanged boundary leaves member tags alone, so edits to name or
                // profiles cost no per-user writes.
                if (m_sMonitoringOrgRef.CompareTo(m_sOldMonitoringOrgRef) != 0 && m_sMonitoringOrgRef.CompareTo("") != 0)
                {
                    try
                    {
                        // The search limit is lifted so every user under the boundary is returned.
                        // The finally block restores it even when the tagging fails part way.
                        ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.SearchLimitEnable(false);
                        Hashtable oExceptLdapEntries = new Hashtable();
                        // On modify, the old boundary's users lose this group's id first.
                        // oExceptLdapEntries is still empty at this point, so the ContainsKey
                        // check never skips anyone here.
                        if (m_oContentType == weltedex.comm.ContentType.ctModify)
                        {
                            try
                            {
                                // Every msocUser entry under the old boundary is visited, at any
                                // depth that searchAllDirectory returns.
                                ArrayList aLdapEntries = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=msocUser)", m_sOldMonitoringOrgRef);
                                for (int i = 0; i < aLdapEntries.Count; i++)
                                {
                                    weltedex.ldap.CLdapEntry oLdapEntry = (weltedex.ldap.CLdapEntry)aLdapEntries[i];
                                    try
                                    {
                                        if (!oExceptLdapEntries.ContainsKey(oLdapEntry.getDn()))
                                        {
                                            // Only this group's value is removed from the
                                            // multi-valued msatPresGroupId, so tags from other
                                            // groups survive.
                                            ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.removeOneProperty(oLdapEntry.getDn(), "msatPresGroupId", m_sId);
                                        }
                                    }
                                    catch (Exception exception)
                                    {
                                        // A failure for one user is traced and the loop goes on to
                                        // the next, so one bad entry does not stop the untagging.
                                        System.Diagnostics.Trace.WriteLine(exception.ToString());
                                    }
                                }
                            }
                            catch (Exception exception)
                            {
                                DebugView.Debug.println(exception.ToString());
                            }
                        }
                        // The new boundary's users are tagged after the old ones are untagged. A
                        // user under both boundaries is therefore untagged and then tagged again,
                        // and ends up tagged.
                        Hashtable oProperty = new Hashtable();
                        // One property table holding this group's tag is reused for every user
                        // written below.
                        oProperty.Add("msatPresGroupId", m_sId);
                        try
                        {
                            // The users are found under the new monitoring DN, which the
                            // validation above confirmed to lie within the display boundary.
                            ArrayList aMntLdapEntries = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=msocUser)", m_sMonitoringOrgRef);
                            for (int i = 0; i < aMntLdapEntries.Count; i++)
                            {
                                weltedex.ldap.CLdapEntry oLdapEntry = (weltedex.ldap.CLdapEntry)aMntLdapEntries[i];
                                // Hashtable.Add throws on a duplicate DN. That exception would end
                                // the tagging loop through the outer catch, not the per-user one.
                                oExceptLdapEntries.Add(oLdapEntry.getDn(), oLdapEntry);
                                try
                                {
                                    ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setProperty(oLdapEntry.getDn(), oProperty);
                                }
                                catch (Exception exception)
                                {
                                    DebugView.Debug.println(exception.ToString());
                                }
                            }
                        }
                        catch (Exception exception)
                        {
                            DebugView.Debug.println(exception.ToString());
                        }
                    }
                    finally
                    {
                        ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.SearchLimitEnable(true);
                    }
                }
                try
                {
                    // The notify path ends with the group's tag, which for a new group was set
                    // from sUid just above. A failed notify only warns, and the dialog still
                    // closes because the directory is already written.
                    weltedex.comm.Common.SendPsNotify(m_oServerNode, "/configure/presence//presencegroup/update/" + m_sId);
                }
                catch (Exception exception)
                {
                    MessageBox.Show(this, exception.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // The dialog closes after a successful save even when the notify only produced a
                // warning.
                Close();
            }
            catch (Exception exception)
            {
                DebugView.Debug.println(exception.ToString());
                // The error is shown and the dialog stays open so the user can retry, although
                // writes made before the failure are not undone.
                MessageBox.Show(this, exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
		}
        
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only on an explicit Dispose call; base.Dispose runs in both
			// cases.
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
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tpGeneral = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.cbPreference = new weltedex.share.control.CComboBox();
            this.tbDescription = new weltedex.share.control.CTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbName = new weltedex.share.control.CTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tpBoundary = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnSelectMonitorOrg = new System.Windows.Forms.Button();
            this.tbMonitoringOrg = new weltedex.share.control.CTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnSelectOrg = new System.Windows.Forms.Button();
            this.tbDirectoryOrg = new weltedex.share.control.CTextBox();
            this.tpSpeedButton = new System.Windows.Forms.TabPage();
            this.label8 = new System.Windows.Forms.Label();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lstSpeedButton = new weltedex.share.control.CListBox();
            this.tabControl.SuspendLayout();
            this.tpGeneral.SuspendLayout();
            this.tpBoundary.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tpSpeedButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(313, 333);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(232, 333);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tpGeneral);
            this.tabControl.Controls.Add(this.tpBoundary);
            this.tabControl.Controls.Add(this.tpSpeedButton);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(376, 311);
            this.tabControl.TabIndex = 3;
            // 
            // tpGeneral
            // 
            this.tpGeneral.Controls.Add(this.label3);
            this.tpGeneral.Controls.Add(this.cbPreference);
            this.tpGeneral.Controls.Add(this.tbDescription);
            this.tpGeneral.Controls.Add(this.label2);
            this.tpGeneral.Controls.Add(this.tbName);
            this.tpGeneral.Controls.Add(this.label1);
            this.tpGeneral.Location = new System.Drawing.Point(4, 21);
            this.tpGeneral.Name = "tpGeneral";
            this.tpGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tpGeneral.Size = new System.Drawing.Size(368, 286);
            this.tpGeneral.TabIndex = 0;
            this.tpGeneral.Text = "General";
            this.tpGeneral.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 94);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(164, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "Presence Server Preference";
            // 
            // cbPreference
            // 
            this.cbPreference.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPreference.FormattingEnabled = true;
            this.cbPreference.Location = new System.Drawing.Point(190, 89);
            this.cbPreference.Name = "cbPreference";
            this.cbPreference.Size = new System.Drawing.Size(168, 20);
            this.cbPreference.TabIndex = 4;
            // 
            // tbDescription
            // 
            this.tbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDescription.Location = new System.Drawing.Point(120, 49);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(228, 21);
            this.tbDescription.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "Description";
            // 
            // tbName
            // 
            this.tbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbName.Location = new System.Drawing.Point(120, 22);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(228, 21);
            this.tbName.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "Group Name";
            // 
            // tpBoundary
            // 
            this.tpBoundary.Controls.Add(this.groupBox2);
            this.tpBoundary.Controls.Add(this.groupBox1);
            this.tpBoundary.Location = new System.Drawing.Point(4, 21);
            this.tpBoundary.Name = "tpBoundary";
            this.tpBoundary.Padding = new System.Windows.Forms.Padding(3);
            this.tpBoundary.Size = new System.Drawing.Size(368, 286);
            this.tpBoundary.TabIndex = 2;
            this.tpBoundary.Text = "Boundary";
            this.tpBoundary.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.btnSelectMonitorOrg);
            this.groupBox2.Controls.Add(this.tbMonitoringOrg);
            this.groupBox2.Location = new System.Drawing.Point(20, 137);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(337, 105);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Monitoring Boundary";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(22, 28);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(309, 32);
            this.label5.TabIndex = 7;
            this.label5.Text = "Choose organization for monitoring boundary setting of directory.";
            // 
            // btnSelectMonitorOrg
            // 
            this.btnSelectMonitorOrg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectMonitorOrg.Location = new System.Drawing.Point(263, 61);
            this.btnSelectMonitorOrg.Name = "btnSelectMonitorOrg";
            this.btnSelectMonitorOrg.Size = new System.Drawing.Size(54, 23);
            this.btnSelectMonitorOrg.TabIndex = 6;
            this.btnSelectMonitorOrg.Text = "Select";
            this.btnSelectMonitorOrg.UseVisualStyleBackColor = true;
            this.btnSelectMonitorOrg.Click += new System.EventHandler(this.btnSelectMonitorOrg_Click);
            // 
            // tbMonitoringOrg
            // 
            this.tbMonitoringOrg.Location = new System.Drawing.Point(24, 63);
            this.tbMonitoringOrg.Name = "tbMonitoringOrg";
            this.tbMonitoringOrg.ReadOnly = true;
            this.tbMonitoringOrg.Size = new System.Drawing.Size(233, 21);
            this.tbMonitoringOrg.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.btnSelectOrg);
            this.groupBox1.Controls.Add(this.tbDirectoryOrg);
            this.groupBox1.Location = new System.Drawing.Point(20, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(337, 105);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Directory Boundary";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(16, 31);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(309, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "Choose organization for boundary setting of directory.";
            // 
            // btnSelectOrg
            // 
            this.btnSelectOrg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectOrg.Location = new System.Drawing.Point(263, 53);
            this.btnSelectOrg.Name = "btnSelectOrg";
            this.btnSelectOrg.Size = new System.Drawing.Size(54, 23);
            this.btnSelectOrg.TabIndex = 6;
            this.btnSelectOrg.Text = "Select";
            this.btnSelectOrg.UseVisualStyleBackColor = true;
            this.btnSelectOrg.Click += new System.EventHandler(this.btnSelectOrg_Click);
            // 
            // tbDirectoryOrg
            // 
            this.tbDirectoryOrg.Location = new System.Drawing.Point(24, 55);
            this.tbDirectoryOrg.Name = "tbDirectoryOrg";
            this.tbDirectoryOrg.ReadOnly = true;
            this.tbDirectoryOrg.Size = new System.Drawing.Size(233, 21);
            this.tbDirectoryOrg.TabIndex = 0;
            // 
            // tpSpeedButton
            // 
            this.tpSpeedButton.Controls.Add(this.label8);
            this.tpSpeedButton.Controls.Add(this.btnRemove);
            this.tpSpeedButton.Controls.Add(this.btnAdd);
            this.tpSpeedButton.Controls.Add(this.lstSpeedButton);
            this.tpSpeedButton.Location = new System.Drawing.Point(4, 21);
            this.tpSpeedButton.Name = "tpSpeedButton";
            this.tpSpeedButton.Padding = new System.Windows.Forms.Padding(3);
            this.tpSpeedButton.Size = new System.Drawing.Size(368, 286);
            this.tpSpeedButton.TabIndex = 1;
            this.tpSpeedButton.Text = "SpeedButton";
            this.tpSpeedButton.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(22, 18);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(329, 16);
            this.label8.TabIndex = 31;
            this.label8.Text = "Additional Speed button Profile";
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRemove.Location = new System.Drawing.Point(103, 261);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 4;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAdd.Location = new System.Drawing.Point(22, 261);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lstSpeedButton
            // 
            this.lstSpeedButton.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstSpeedButton.FormattingEnabled = true;
            this.lstSpeedButton.ItemHeight = 12;
            this.lstSpeedButton.Location = new System.Drawing.Point(22, 34);
            this.lstSpeedButton.Name = "lstSpeedButton";
            this.lstSpeedButton.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.lstSpeedButton.Size = new System.Drawing.Size(329, 220);
            this.lstSpeedButton.TabIndex = 0;
            // 
            // PresenceGroupPropertiesFrm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(400, 368);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "PresenceGroupPropertiesFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Presence Group Properties";
            this.tabControl.ResumeLayout(false);
            this.tpGeneral.ResumeLayout(false);
            this.tpGeneral.PerformLayout();
            this.tpBoundary.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tpSpeedButton.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
