/*
 * Implements a dialog that searches LDAP terminals by a chosen attribute and match rule, and lists
 * each distinct device name with its model, host and description. The constructor fills the filter
 * combo and loads the pool, profile, location and model lists once. After that, the filter combo
 * decides which rules and search values are offered. The search button combines the user's clause
 * with a fixed terminal-type clause and fills the table. OK copies the chosen row back into the
 * caller's text box and terminal id list.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using System.Text;
using weltedex.share;
using weltedex.share.control;
using weltedex.ldap;
using static weltedex.debug.DebugView;
using DServer = weltedex.comm.DServer;
using XPTable.Models;
using XPTable.Renderers;
using cdr.comm;


namespace cdr.ui.statistics.call.prop
{
    /// <summary>
    /// Results go back through objects the caller passed in. The caller's text box gets the device
    /// name, and the caller's ArrayList is cleared and refilled with terminal ids.
    /// </summary>
    public class DeviceSelectFrm : Form
    {
        /// <summary>
        /// InitializeComponent must run first because it creates the combos and wires their events.
        /// initCombo selects index 0, which raises cbFilter_SelectedIndexChanged before
        /// InitSearchDataList has run. This works only because "&lt;ALL&gt;" takes the default
        /// branch, which reads none of the still-null lists.
        /// </summary>
        public DeviceSelectFrm(ref CTextBox tbName, ref ArrayList oTerminalId, MenuNode oServerNode)
        {
            m_oName  = tbName;
            m_oTerminalId = oTerminalId;
            m_oServerNode = oServerNode;
            
            InitializeComponent();
            
            this.tDevice.HeaderRenderer = new GradientHeaderRenderer();
            this.tDevice.HeaderRenderer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8);

            initCombo();
            InitSearchDataList();
        }

        /// <summary>
        /// Each filter key is the LDAP attribute name that GetSearchFilter places directly into the
        /// filter, except FILTER_ALL, which adds no clause.
        /// </summary>
        private void initCombo()
        {
            cbFilter.Items.Clear();
            cbFilter.Items.Add(new ListObject(FILTER_ALL, "<ALL>"));
            cbFilter.Items.Add(new ListObject(FILTER_DEVICE_NAME, "Device Name"));

            cbFilter.Items.Add(new ListObject(FILTER_DEVICE_MODEL, "Model"));
            cbFilter.Items.Add(new ListObject(FILTER_DEVICE_POOL, "Device Pool"));
            cbFilter.Items.Add(new ListObject(FILTER_DEVICE_PROFILE, "Device Profile"));
            cbFilter.Items.Add(new ListObject(FILTER_LOCATION, "Location"));
            
            cbFilter.Items.Add(new ListObject(FILTER_VERSION, "Version", "*"));
            cbFilter.Items.Add(new ListObject(FILTER_STATUS, "Status", "*"));
            cbFilter.Items.Add(new ListObject(FILTER_IP_ADDRESS, "IP Address", "*"));
            cbFilter.Items.Add(new ListObject(FILTER_PHONE_NUMBER, "Phone Number", "*"));

            cbFilter.SelectedIndex = 0;

            // Called directly as well as through the selection event, so cbRule is filled even if
            // setting index 0 raised no event.
            changedRuleCombo();
        }

        /// <summary>
        /// Free-text attributes get all four rules. Attributes picked from a fixed list (model,
        /// pool, profile, location, status) get only "is exactly", so the rule combo always has a
        /// selection for GetSearchFilter.
        /// </summary>
        private void changedRuleCombo()
        {
            ListObject selectedFilter = (ListObject)cbFilter.SelectedItem;

            if (selectedFilter == null)
            {
                return;
            }

            switch (selectedFilter.GetKey())
            {
                case FILTER_ALL:
                case FILTER_DEVICE_NAME:
                case FILTER_VERSION:
                case FILTER_IP_ADDRESS:
                case FILTER_PHONE_NUMBER:
                    cbRule.Items.Clear();
                    cbRule.Items.Add(new ListObject(RULE_BEGINS_WITH, "begins with"));
                    cbRule.Items.Add(new ListObject(RULE_CONTAINS, "contains"));
                    cbRule.Items.Add(new ListObject(RULE_ENDS_WITH, "ends with"));
                    cbRule.Items.Add(new ListObject(RULE_IS_EXACTLY, "is exactly"));
                    // Uses the constant as an index, which works only while the items are added in
                    // the order of their ids 0 to 3, so index 1 is "contains".
                    cbRule.SelectedIndex = RULE_CONTAINS;
                    break;

                case FILTER_DEVICE_MODEL:
                case FILTER_DEVICE_POOL:
                case FILTER_DEVICE_PROFILE:
                case FILTER_LOCATION:
                case FILTER_STATUS:
                    cbRule.Items.Clear();
                    cbRule.Items.Add(new ListObject(RULE_IS_EXACTLY, "is exactly"));
                    cbRule.SelectedIndex = 0;
                    break;

                default:
                    break;
            }
        }

        
        /// <summary>
        /// Besides labelling the filter combo, FILTER_DEVICE_NAME and FILTER_IP_ADDRESS are also
        /// read from each result entry in btnSearch_Click.
        /// </summary>
        public const string FILTER_ALL          = "all";
        public const string FILTER_DEVICE_NAME  = "cmatOwnerName";

        public const string FILTER_DEVICE_MODEL    = "apatModelName";
        public const string FILTER_DEVICE_POOL     = "apatDevicePoolId";
        public const string FILTER_DEVICE_PROFILE  = "apatDevProfileId";
        public const string FILTER_LOCATION        = "apatLocationId";

        public const string FILTER_VERSION      = "apatVersion";
        public const string FILTER_STATUS       = "cmatTerminalState";
        public const string FILTER_IP_ADDRESS   = "cmatUserInputIp";
        public const string FILTER_PHONE_NUMBER = "cmatAddressString";

        /// <summary>
        /// Filled once in the constructor and not refreshed while the dialog is open.
        /// cbFilter_SelectedIndexChanged copies these lists into cbSearch as its choices.
        /// </summary>
        ArrayList m_oDevicePoolList = null;
        ArrayList m_oDevProfileList = null;
        ArrayList m_oLocationList = null;
        ArrayList m_oTerminalModelList = null;
        
        // 0: begins with
        // 1: contains
        // 2: ends with
        // 3: is exactly
        const int RULE_BEGINS_WITH = 0;
        /// <summary>
        /// Besides naming the rules, these values are the list indexes of the rules in the
        /// four-rule cbRule list.
        /// </summary>
        const int RULE_CONTAINS = 1;
        const int RULE_ENDS_WITH = 2;
        const int RULE_IS_EXACTLY = 3;

        /// <summary>
        /// All four lookups use the same server node's LDAP connection, so the value lists match
        /// the directory that btnSearch_Click queries.
        /// </summary>
        private void InitSearchDataList()
        {
            m_oDevicePoolList = Common.GetDevicePoolArrayList(((DServer)m_oServerNode.DS).Ldap);
            m_oDevProfileList = Common.GetDeviceProfileList(((DServer)m_oServerNode.DS).Ldap);
            m_oLocationList = Common.GetLocationList(((DServer)m_oServerNode.DS).Ldap);
            m_oTerminalModelList = Common.GetTerminalModelList(((DServer)m_oServerNode.DS).Ldap);
        }

        /// <summary>
        /// Rebuilds the rule combo and the search values for the new filter. List-based filters
        /// switch cbSearch to DropDownList, which tells GetSearchFilter to use the selected item's
        /// key instead of typed text.
        /// </summary>
        private void cbFilter_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ListObject lsFilter = (ListObject)cbFilter.SelectedItem;            
            
            changedRuleCombo();         
            cbSearch.Items.Clear();
            
            if (lsFilter == null)
            {
                return;
            }

            switch (lsFilter.GetKey())
            {
                case FILTER_STATUS:
                    cbSearch.DropDownStyle = ComboBoxStyle.DropDownList;
                    // The key, not the label, is what goes into the filter. For example, choosing
                    // "Registered" gives cmatTerminalState=1.
                    cbSearch.Items.Add(new ListObject("1", "Registered"));
                    cbSearch.Items.Add(new ListObject("2", "Unregistered"));
                    cbSearch.Items.Add(new ListObject("100", "Static"));
                    cbSearch.Items.Add(new ListObject("101", "Disabled"));
                    cbSearch.SelectedIndex = 0;
                    break;

                case FILTER_DEVICE_POOL:
                    cbSearch.DropDownStyle = ComboBoxStyle.DropDownList;
                    for (int i=0; i<m_oDevicePoolList.Count; i++)
                    {
                        cbSearch.Items.Add(m_oDevicePoolList[i]);
                    }

                    // Selects the first entry only when one exists. With an empty list,
                    // GetSearchFilter finds no selected item and searches for an empty value.
                    if (cbSearch.Items.Count > 0)
                    {
                        cbSearch.SelectedIndex = 0;
                    }
                    break;

                case FILTER_DEVICE_PROFILE:
                    cbSearch.DropDownStyle = ComboBoxStyle.DropDownList;
                    for (int i=0; i<m_oDevProfileList.Count; i++)
                    {
                        cbSearch.Items.Add(m_oDevProfileList[i]);
                    }
                    
                    if (cbSearch.Items.Count > 0)
                    {
                        cbSearch.SelectedIndex = 0;
                    }
                    break;

                case FILTER_LOCATION:
                    cbSearch.DropDownStyle = ComboBoxStyle.DropDownList;
                    for (int i=0; i<m_oLocationList.Count; i++)
                    {
                        cbSearch.Items.Add(m_oLocationList[i]);
                    }

                    if (cbSearch.Items.Count > 0)
                    {
                        cbSearch.SelectedIndex = 0;
                    }
                    break;

                case FILTER_DEVICE_MODEL:
                    cbSearch.DropDownStyle = ComboBoxStyle.DropDownList;                    
                    for (int i=0; i<m_oTerminalModelList.Count; i++)
                    {
                        // Each model item is rebuilt with its display text as both key and text,
                        // so the search value is the model name the user sees.
                        ListObject oListObject = (ListObject)m_oTerminalModelList[i];
                        ListObject oCmbItem = new ListObject(oListObject.ToString(), oListObject.ToString());                        
                        cbSearch.Items.Add(oCmbItem);  
                    }

                    if (cbSearch.Items.Count > 0)
                    {
                        cbSearch.SelectedIndex = 0;
                    }
                    break;

                default:
                    // Every other filter, "<ALL>" included, returns to a free-text box, and the
                    // text the user typed becomes the search value.
                    cbSearch.DropDownStyle = ComboBoxStyle.Simple;
                    break;
            }
        }

        /// <summary>
        /// Escapes backslash, asterisk, parentheses and NUL as hex pairs, so user input cannot add
        /// wildcards or change the filter's structure. For example, "a(b)*" becomes "a\28b\29\2a",
        /// and null becomes an empty string.
        /// </summary>
        private static string EscapeLdapFilterValue(string sValue)
        {
            if (sValue == null)
            {
                return "";
            }

            StringBuilder sbValue = new StringBuilder();
            foreach (char c in sValue)
            {
                switch (c)
                {
                    case '\\': sbValue.Append("\\5c"); break;
                    case '*':  sbValue.Append("\\2a"); break;
                    case '(':  sbValue.Append("\\28"); break;
                    case ')':  sbValue.Append("\\29"); break;
                    case '\0': sbValue.Append("\\00"); break;
                    default:   sbValue.Append(c); break;
                }
            }
            return sbValue.ToString();
        }
        
        /// <summary>
        /// Builds one attribute clause from the filter, rule and search value, or returns an empty
        /// string for "&lt;ALL&gt;". Example: Device Name, contains, text "ab*" gives
        /// "(cmatOwnerName=*ab\2a*)". Escaping happens before the rule's own wildcards are added,
        /// so only those wildcards take effect.
        /// </summary>
        private string GetSearchFilter(ComboBox cbFilterName)
        {
            ListObject lsFilterName = (ListObject)cbFilterName.SelectedItem;
            ListObject lsRule = (ListObject)cbRule.SelectedItem;
            string strSearch = "";

            // The drop-down style set in cbFilter_SelectedIndexChanged tells whether the value
            // comes from a list item's key or from typed text.
            if (cbSearch.DropDownStyle == ComboBoxStyle.DropDownList)
            {
                ListObject selectedItem = (ListObject)cbSearch.SelectedItem;

                if (selectedItem != null)
                {
                    strSearch = selectedItem.GetKey();
                }
            }
            else
            {
                strSearch = cbSearch.Text;
            }


            // Checked before escaping and before the rule is read, so the "<ALL>" case adds
            // nothing to the query.
            if (lsFilterName.GetKey().CompareTo(FILTER_ALL) == 0)
            {
                return "";
            }

            strSearch = EscapeLdapFilterValue(strSearch);
            
            StringBuilder sbStr = new StringBuilder();
            
            sbStr.Append("(");
            
            switch (lsRule.GetId())
            {
                case RULE_BEGINS_WITH:
                    sbStr.Append(lsFilterName.GetKey()).Append("=").Append(strSearch).Append("*");
                    break;

                case RULE_CONTAINS:
                    sbStr.Append(lsFilterName.GetKey()).Append("=").Append("*").Append(strSearch).Append("*");
                    break;

                case RULE_ENDS_WITH:
                    sbStr.Append(lsFilterName.GetKey()).Append("=").Append("*").Append(strSearch);
                    break;
                
                // RULE_IS_EXACTLY and any unrecognised id both give an exact-match clause with no
                // wildcards.
                default:
                    sbStr.Append(lsFilterName.GetKey()).Append("=").Append(strSearch);
                    break;
            }

            sbStr.Append(")");
            
            return sbStr.ToString();
        }
        
        /// <summary>
        /// Builds "(&amp;" plus the user clause plus an objectClass and terminal-type OR clause,
        /// then closes both ANDs. With "&lt;ALL&gt;" the outer AND holds only the fixed clause. One
        /// full example is
        /// "(&amp;(cmatOwnerName=*ab*)(&amp;(objectClass=cmocTerminal)(|(cmatTerminalT=5)...(cmatTerminalT=3))))".
        /// </summary>
        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            StringBuilder sbFilter = new StringBuilder();
            sbFilter.Append("(&");

            ListObject selectedFilter = (ListObject)cbFilter.SelectedItem;
            sbFilter.Append(GetSearchFilter(cbFilter));
            
            sbFilter.Append("(&");
            sbFilter.Append("(objectClass=cmocTerminal)");
            sbFilter.Append("(|(cmatTerminalT=").Append(5);
            sbFilter.Append(")(cmatTerminalT=").Append(2);
            sbFilter.Append(")(cmatTerminalT=").Append(12);
            sbFilter.Append(")(cmatTerminalT=").Append(11);
            sbFilter.Append(")(cmatTerminalT=").Append(9);
            sbFilter.Append(")(cmatTerminalT=").Append(10);
            sbFilter.Append(")(cmatTerminalT=").Append(1);
            // Closes the last type term and the OR group. The next two appends close the inner AND
            // and then the outer AND.
            sbFilter.Append(")(cmatTerminalT=").Append(3).Append("))");
            sbFilter.Append(")");
            sbFilter.Append(")");

            Debug.println("");
            Debug.println("Filter = " + sbFilter.ToString());
            Debug.println("");

            string        strPath       = "";
            Hashtable     oEntryList    = null;

            int nCount = 0;
            // Rows are cleared before the query runs. If the search throws, the table keeps
            // whatever rows were added before the exception.
            this.tDevice.TableModel.Rows.Clear();

            strPath = Common.PATH_TERMINALS;
            // A lookup of device entries keyed by DN. It is checked first so that most terminals
            // need no further LDAP request.
            oEntryList = Common.GetDeviceEntryList(((DServer)m_oServerNode.DS).Ldap);

            try
            {                    
                // One buffer is reused for every row, and each branch sets all four cells before
                // it builds a row.
                string[] arrText = new string[4];
                ArrayList oLdapResult = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sbFilter.ToString(), strPath);

                // The first row always stands for every device, and it has no LDAP entry behind
                // it. If it is picked, btnOk_Click returns "<ALL>" with an empty terminal id list.
                string[] arrHeaderNames = { "<ALL>", null, null, "All Device" };
                PartyItem allDevice = new PartyItem(arrHeaderNames, null);
                this.tDevice.TableModel.Rows.Add(allDevice);

                // Records the terminal names already handled, so only the first entry with a given
                // name can add a row.
                Hashtable oPreWorkDeviceList = new Hashtable();

                for (int i = 0; i < oLdapResult.Count; i++)
                {
                    
                    CLdapEntry oEntry = (CLdapEntry)oLdapResult[i];
                    // Cast without a presence check, so an entry that lacks the name attribute
                    // throws and stops the loop through the catch below.
                    string sTerminalName = ((CAttribute)oEntry.Attributes[FILTER_DEVICE_NAME]).Value;
                    string sOwner = "";
                    if(oEntry.Attributes.ContainsKey("cmatOwner"))
                        sOwner = ((CAttribute)oEntry.Attributes["cmatOwner"]).Value;

                    // A name is recorded even when no row was added for it. Later entries with the
                    // same name are skipped either way.
                    if (oPreWorkDeviceList.ContainsKey(sTerminalName))
                    {
                        continue;
                    }

                    arrText[0] = sTerminalName;
                    if (oEntry.Attributes.ContainsKey(FILTER_IP_ADDRESS))
                    {
                        arrText[2] = ((CAttribute)oEntry.Attributes[FILTER_IP_ADDRESS]).Value;
                    }
                    else
                    {
                        arrText[2] = "";
                    }
                    
                    // Device Model
                    if (oEntryList.ContainsKey(oEntry.getDn()))
                    {
                        CLdapEntry oDeviceEntry = (CLdapEntry)oEntryList[oEntry.getDn()];
                        string sTerminalModel = ((CAttribute)oDeviceEntry.Attributes["apatModel"]).Value;
                        // Keeps the value of the first RDN. For example, "cn=7960,ou=models"
                        // becomes "cn=7960" and then "7960". A value without a comma makes
                        // Substring throw, which the catch reports, and the remaining entries are
                        // not listed.
                        sTerminalModel = sTerminalModel.Substring(0, sTerminalModel.IndexOf(','));
                        sTerminalModel = sTerminalModel.Substring(sTerminalModel.IndexOf('=') + 1);
                        
                        arrText[1] = sTerminalModel;
                        // Description
                        if (oDeviceEntry.Attributes.ContainsKey("description"))
                        {
                            arrText[3] = ((CAttribute)oDeviceEntry.Attributes["description"]).Value;
                        }
                        else
                        {
                            arrText[3] = "";
                        }

                        PartyItem item = new PartyItem(arrText, oDeviceEntry);
                        this.tDevice.TableModel.Rows.Add(item);

                        nCount++;
                    }
                    else if (sOwner.CompareTo("") != 0)
                    {
                        // One extra LDAP read per terminal that reaches this branch.
                        Hashtable htResult = ((DServer)m_oServerNode.DS).Ldap.getProperty(sOwner);

                        string sTerminalModel = ((CAttribute)htResult["apatModel"]).Value;
                        sTerminalModel = sTerminalModel.Substring(0, sTerminalModel.IndexOf(','));
                        sTerminalModel = sTerminalModel.Substring(sTerminalModel.IndexOf('=') + 1);                      


                        arrText[1] = sTerminalModel;
                        // Description
                        if (htResult.ContainsKey("description"))
                        {
                            arrText[3] = ((CAttribute)htResult["description"]).Value;
                        }
                        else
                        {
                            arrText[3] = "";
                        }

                        // The row gets an entry for the owner holding the properties just read;
                        // btnOk_Click reads terminal ids from this entry's attributes.
                        CLdapEntry oLdapEntry = new CLdapEntry("dc=minetor,dc=com", Common.GetRdnText(sOwner), sOwner, 5);
                        // The row gets an entry for the owner holding the properties just read.
                        // btnOk_Click reads terminal ids from this entry's attributes.
                        oLdapEntry.m_oAttributes = htResult;
                        PartyItem item = new PartyItem(arrText, oLdapEntry);
                        this.tDevice.TableModel.Rows.Add(item);

                        nCount++;
                    }
                    else
                    {
                        
                        // Used when neither the cache nor an owner applies. The terminal's DN is
                        // placed into the filter without escaping.
                        string filterDevices = "(&(objectClass=cmocDevice)(cmatTerminalRef=" + oEntry.getDn() + "))";
                        ArrayList ldapResult2 = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(filterDevices, Common.PATH_DEVICES);

                        
                        // Only the first matching device is used. If no device matches, no row is
                        // added, but the name is still recorded below.
                        if (ldapResult2.Count > 0)
                        {
                            CLdapEntry oDeviceEntry = (CLdapEntry)ldapResult2[0];
                            string sTerminalModel = ((CAttribute)oDeviceEntry.Attributes["apatModel"]).Value;
                            sTerminalModel = sTerminalModel.Substring(0, sTerminalModel.IndexOf(','));
                            sTerminalModel = sTerminalModel.Substring(sTerminalModel.IndexOf('=') + 1);

                            arrText[1] = sTerminalModel;
                            // Description
                            if (oDeviceEntry.Attributes.ContainsKey("description"))
                            {
                                arrText[3] = ((CAttribute)oDeviceEntry.Attributes["description"]).Value;
                            }
                            else
                            {
                                arrText[3] = "";
                            }


                            PartyItem item = new PartyItem(arrText, oDeviceEntry);
                            this.tDevice.TableModel.Rows.Add(item);

                            nCount++;
                        }
                    }
                    oPreWorkDeviceList.Add(sTerminalName, "");
                }
            }
            catch (Exception exception)
            {
                Debug.println(exception.ToString());
                // Any failure during the search or while building rows ends with this one message.
                // Rows added earlier stay in the table.
                MessageBox.Show(this, exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// Also handles double-click on the table. Only the first selected row counts, and its
        /// first cell becomes the caller's device name.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if (tDevice.SelectedItems.Length > 0)
            {
                PartyItem item = (PartyItem)tDevice.SelectedItems[0];
                
                m_oName.Text = item.Cells[0].Text;
                // The caller's list is cleared even when the chosen row has no entry, such as
                // "<ALL>", so it comes back empty in that case.
                m_oTerminalId.Clear();

                if (item.Entry != null && item.Entry.Attributes.ContainsKey("cmatTerminalRef"))
                {
                    // Each reference is reduced to the parsed value of its RDN. A value that fails
                    // to parse is skipped silently, and the rest are still added.
                    ArrayList oTerminals = ((CAttribute)item.Entry.Attributes["cmatTerminalRef"]).getValues();
                    for (int i = 0; i < oTerminals.Count; i++)
                    {
                        try
                        {
                            string arrValue = Common.GetParsedRdnValue(Common.GetRdnText(oTerminals[i].ToString()));
                            m_oTerminalId.Add(arrValue);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                // The form closes only when a row was selected. Otherwise the warning below leaves
                // the dialog open.
                Close();
            }
            else
            {
                MessageBox.Show(this, "Select device name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        
        
        /// <summary>
        /// Enter in the search box runs the same search as the button and moves focus to the
        /// button.
        /// </summary>
        private void cbSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                btnSearch.Focus();
                btnSearch_Click(btnSearch, null);
            }
        }


        
        #region Component Designer generated code
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only managed components are released, and only when called from Dispose rather than
            // from a finalizer.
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
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tcDescription = new XPTable.Models.TextColumn();
            this.tcName = new XPTable.Models.TextColumn();
            this.columnModel1 = new XPTable.Models.ColumnModel();
            this.tcModel = new XPTable.Models.TextColumn();
            this.tcHost = new XPTable.Models.TextColumn();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.tableModel1 = new XPTable.Models.TableModel();
            this.cbRule = new weltedex.share.control.CComboBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbSearch = new weltedex.share.control.CComboBox();
            this.cbFilter = new weltedex.share.control.CComboBox();
            this.tDevice = new weltedex.share.control.CTable();

            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tDevice)).BeginInit();
            this.SuspendLayout();

            // 
            // tcDescription
            // 
            this.tcDescription.Editable = false;
            this.tcDescription.Text = "Description";
            this.tcDescription.Width = 100;
            // 
            // tcName
            // 
            this.tcName.Editable = false;
            this.tcName.Text = "Device Name";
            this.tcName.Width = 120;
            // 
            // columnModel1
            // 
            this.columnModel1.Columns.AddRange(new XPTable.Models.Column[] {
                                                                               this.tcName,
                                                                               this.tcModel,
                                                                               this.tcHost,
                                                                               this.tcDescription});


            // 
            // tcModel
            // 
            this.tcModel.Editable = false;
            this.tcModel.Text = "Model";
            this.tcModel.Width = 80;
            // 
            // tcHost
            // 
            this.tcHost.Editable = false;
            this.tcHost.Text = "Host";
            this.tcHost.Width = 80;


            // 
            // btnCancel
            // 

            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(345, 381);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(68, 27);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 

            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(272, 381);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(68, 27);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // cbRule
            // 
            this.cbRule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRule.Location = new System.Drawing.Point(118, 25);
            this.cbRule.Name = "cbRule";
            this.cbRule.Size = new System.Drawing.Size(78, 21);
            this.cbRule.TabIndex = 24;
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.Location = new System.Drawing.Point(336, 25);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(53, 27);
            this.btnSearch.TabIndex = 2;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click +=new EventHandler(btnSearch_Click);

            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.cbSearch);
            this.groupBox1.Controls.Add(this.cbRule);
            this.groupBox1.Controls.Add(this.btnSearch);
            this.groupBox1.Controls.Add(this.cbFilter);
            this.groupBox1.Location = new System.Drawing.Point(10, 9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(403, 66);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Find";
            // 
            // cbSearch
            // 
            this.cbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSearch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.cbSearch.Location = new System.Drawing.Point(202, 25);
            this.cbSearch.Name = "cbSearch";
            this.cbSearch.Size = new System.Drawing.Size(128, 21);
            this.cbSearch.TabIndex = 25;
            this.cbSearch.KeyPress +=new KeyPressEventHandler(cbSearch_KeyPress);

            // 
            // cbFilter
            // 
            this.cbFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFilter.FormattingEnabled = true;
            this.cbFilter.Location = new System.Drawing.Point(12, 25);
            this.cbFilter.Name = "cbFilter";
            this.cbFilter.Size = new System.Drawing.Size(100, 21);
            this.cbFilter.TabIndex = 0;
            this.cbFilter.SelectedIndexChanged +=new EventHandler(cbFilter_SelectedIndexChanged);

            // 
            // tDevice
            // 
            this.tDevice.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tDevice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tDevice.ColumnModel = this.columnModel1;
            this.tDevice.FullRowSelect = true;
            this.tDevice.GridLines = XPTable.Models.GridLines.Both;
            this.tDevice.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
            this.tDevice.HeaderFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
            this.tDevice.Location = new System.Drawing.Point(10, 91);
            this.tDevice.Name = "tDevice";
            this.tDevice.NoItemsText = "";
            this.tDevice.Size = new System.Drawing.Size(403, 284);
            this.tDevice.TabIndex = 5;
            this.tDevice.TableModel = this.tableModel1;
            this.tDevice.Text = "table1";
            this.tDevice.DoubleClick += new System.EventHandler(this.btnOk_Click);


            // 
            // DeviceSelectFrm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(423, 418);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tDevice);
            
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "DeviceSelectFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Device";

            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tDevice)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        #endregion

        #region Component Designer generated code
        private XPTable.Models.TextColumn tcDescription;
        private XPTable.Models.TextColumn tcName;
        private XPTable.Models.ColumnModel columnModel1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private XPTable.Models.TableModel tableModel1;
        private weltedex.share.control.CComboBox cbRule;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.GroupBox groupBox1;
        private weltedex.share.control.CComboBox cbFilter;
        private weltedex.share.control.CTable tDevice;
        private XPTable.Models.TextColumn tcHost;
        private weltedex.share.control.CComboBox cbSearch;
        private XPTable.Models.TextColumn tcModel;

        private System.ComponentModel.IContainer components = null;        
        /// <summary>
        /// Supplies the DServer whose LDAP connection every lookup and search in this form uses.
        /// </summary>
        private MenuNode m_oServerNode;
        /// <summary>
        /// The caller's text box, which receives the chosen device name in btnOk_Click.
        /// </summary>
        private CTextBox m_oName;
        /// <summary>
        /// The caller's list, which btnOk_Click clears and refills with the chosen device's
        /// terminal ids.
        /// </summary>
        ArrayList m_oTerminalId;

        #endregion
    }
}
