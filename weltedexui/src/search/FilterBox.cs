/*
 * Builds a directory search filter string from up to three rows, each made of a filter name, a
 * match rule and a value, and hands the string to subscribers of OnFilterEvent. InitFilter stores
 * the server node and the search kind, fills every row's name and rule lists, resets both
 * condition boxes and loads the lookup lists that id-style values are picked from. Choosing a
 * filter name rebuilds that row's value box and rule list. The Advanced Search link shows or hides
 * rows two and three, and the visibility of cbCondition1 serves as the mode flag. Find or Enter
 * runs btnFind_Click, which joins the row clauses by the chosen conditions, appends a clause fixed
 * by the search kind, wraps everything in one AND and raises the event.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text;

using weltedex;
using weltedex.share;
using weltedex.comm;
using weltedex.share.control;

namespace weltedex.ui.search
{
    /// <summary>
    /// Filter 의 요약 설명입니다.
    /// </summary>
    public class FilterBox : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Search kinds passed to InitFilter; switches on m_nSearchItem use them to pick the filter
        /// names, the lookup lists to fetch and the object-type clause that btnFind_Click appends.
        /// The values skip 5, and SEARCH_MEDIA_FILE_SYNC has a name list but no lookup lists and no
        /// type clause.
        /// </summary>
        public const int SEARCH_USER=0;
        public const int SEARCH_TERMINAL=1;
        public const int SEARCH_PHONE_NUMBER=2;
        public const int SEARCH_ADDRESS=3;
        public const int SEARCH_MEDIA_ADDRESS=4;
        public const int SEARCH_UMS_LDAP_ADDRESS=6;
        public const int SEARCH_LOCATION=7;
        public const int SEARCH_ROUTING_PATTERN=8;
        public const int SEARCH_UMS_SYNC_SEARCH=9;
        public const int SEARCH_ADDRESS_POOL = 10;
        public const int SEARCH_MEDIA_DATA_SYNC_SEARCH = 11;
        public const int SEARCH_MEDIA_FILE_SYNC = 12;
        public const int SEARCH_MALICIOUS_NUMBER = 13;

        /// <summary>
        /// Attribute names written on the left of each clause and kept as the keys of the
        /// filter-name entries. Several keys are the same string "cn", so InitRuleList and
        /// ChangedFilterName, which switch on the key, treat user ID, device name and location name
        /// alike: four text rules and a typed value.
        /// </summary>
        private const string FILTER_USER_NAME="sn";
        private const string FILTER_USER_ID="cn";
        private const string FILTER_DISPLAY_NAME="displayName";
        private const string FILTER_EMAIL="mail";
        private const string FILTER_HOME_PHONE="homePhone";
        private const string FILTER_MOBILE="mobile";

        /// <summary>
        /// One attribute serves several search kinds under different labels, such as "Address",
        /// "Routing Pattern" and "Malicious Number", and it is the only key that gets the &gt;= and
        /// &lt;= rules.
        /// </summary>
        private const string FILTER_PHONE_NUMBER="cmatAddressString";

        private const string FILTER_DEVICE_NAME="cn";
        private const string FILTER_DEVICE_TYPE="apatModelT";
        private const string FILTER_DEVICE_MODEL="apatModel";
        private const string FILTER_DEVICE_POOL="apatDevicePoolId";
        private const string FILTER_DEVICE_PROFILE="apatDevProfileId";
        private const string FILTER_LOCATION="apatLocationId";
        private const string FILTER_VERSION="apatVersion";
        private const string FILTER_STATUS="cmatTerminalState";
        private const string FILTER_IP_ADDRESS="apatIpAddress";

        private const string FILTER_PARTITION="cmatPartitionId";
        private const string FILTER_PICKUP_GROUP="cmatPickupGroupId";
        private const string FILTER_PARK_GROUP="cmatParkGroupId";
        private const string FILTER_PARTITION_ACCESS="cmatCallClassId";

        private const string FILTER_ADDRESS_TYPE = "cmatAddressT";
        private const string FILTER_ADDRESS_POOL = "cmatAddrPoolId";

        private const string FILTER_NAME = "cn";
        private const string FITLER_LOCATION_GROUP = "apatLocationGroupId";

        private const string FILTER_TRUNK="cmatTrunkId";
        private const string FILTER_AAR="cmatAARId";
        private const string FILTER_ROUTING_LIST="cmatRoutingListId";

        private const string FILTER_MEDIA_FILE = "mdatMediaFile";
        private const string FILTER_MALICIOUS_USER = "cmatRegisteredUser";

        /// <summary>
        /// Rule ids stored in the rule boxes; GetSearchFilter maps each one to a wildcard placement
        /// or an operator. For example, begins with "12" on the phone-number key gives
        /// (cmatAddressString=12*), and &gt;= "12" gives (cmatAddressString&gt;=12).
        /// </summary>
        private const int RULE_BEGINS_WITH=0;
        private const int RULE_CONTAINS=1;
        private const int RULE_ENDS_WITH=2;
        private const int RULE_IS_EXACTLY=3;
        private const int RULE_NOT=4;
        private const int RULE_GREATER_THAN_EQUAL=5;
        private const int RULE_LESS_THAN_EQUAL=6;

        /// <summary>
        /// Condition ids stored in both condition boxes. CONDITION_NO disables the row that a box
        /// gates, and And or Or chooses &amp; or | for the group that btnFind_Click opens.
        /// </summary>
        private const int CONDITION_NO=-1;
        private const int CONDITION_AND=1;
        private const int CONDITION_OR=2;

        /// <summary>
        /// The add and remove accessors lock on this instance when changing the handler list.
        /// </summary>
        private FilterEventHandler   t;
        /// <summary>
        /// Subscribers receive a FilterEvent holding the finished filter string and the flag set
        /// for a single-row user phone-number search. It is raised only from btnFind_Click, after
        /// the filter has been closed.
        /// </summary>
        public event FilterEventHandler OnFilterEvent
        {
            add
            {
                lock ( this )
                {
                    this.t += value;
                }
            }
            remove
            {
                lock ( this )
                {
                    this.t -= value;
                }
            }
        }

        /// <summary>
        /// Defaults to SEARCH_USER, so any list built before InitFilter stores another kind follows
        /// the user kind.
        /// </summary>
        private int m_nSearchItem=SEARCH_USER;
        /// <summary>
        /// Its DS is cast to DServer to reach the Ldap handle through which every lookup list is
        /// fetched.
        /// </summary>
        private MenuNode m_oServerNode=null;

        /// <summary>
        /// Lookup lists that loadListToCombo copies into a value box. Each one stays null until
        /// InitSearchDataList loads it for a kind whose filter names use it. GetSearchFilter casts
        /// the selected value item to ListObject, so the entries must be ListObjects.
        /// </summary>
        private ArrayList m_oDevicePoolList=null;
        private ArrayList m_oDevProfileList=null;
        private ArrayList m_oLocationList=null;
        private ArrayList m_oTerminalModelList=null;

        private ArrayList m_oPartitionList=null;
        private ArrayList m_oPickupGroupList=null;
        private ArrayList m_oParkGroupList=null;
        private ArrayList m_oPartitionAccessList=null;
        private ArrayList m_oHuntGroupList=null;

        private ArrayList m_oParkAddressPoolList = null;
        private ArrayList m_oAddressPoolList = null;
        private ArrayList m_oLocationGroupList = null;

        private ArrayList m_oTrunkList = null;
        private ArrayList m_oAARList = null;
        private ArrayList m_oRoutingList = null;

        private System.Windows.Forms.GroupBox gbFilter;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.LinkLabel btnAdvanced;
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Row n is made of cbName n, cbRule n and cbSearch n. cbCondition1 sits at the right of
        /// row one and joins it to row two; cbCondition2 sits at the right of row two and gates row
        /// three.
        /// </summary>
        private weltedex.share.control.CComboBox cbSearch1;
        private weltedex.share.control.CComboBox cbRule1;
        private weltedex.share.control.CComboBox cbName1;
        private weltedex.share.control.CComboBox cbSearch3;
        private weltedex.share.control.CComboBox cbRule3;
        private weltedex.share.control.CComboBox cbName3;
        private weltedex.share.control.CComboBox cbCondition2;
        private weltedex.share.control.CComboBox cbSearch2;
        private weltedex.share.control.CComboBox cbRule2;
        private weltedex.share.control.CComboBox cbName2;
        private weltedex.share.control.CComboBox cbCondition1;

        /// <summary>
        /// Set through SetAddressPoolId and read only by the SEARCH_ADDRESS_POOL case of
        /// btnFind_Click, where it is escaped like any typed value.
        /// </summary>
        private string m_sAddressPoolId;

        /// <summary>
        /// The rows have no entries until InitFilter runs, so a host must call it before Find can
        /// build a filter.
        /// </summary>
        public FilterBox()
        {
            // Windows Form 디자이너 지원에 필요합니다.
            InitializeComponent();
        }
        /// <summary>
        /// 사용된 모든 리소스를 정리합니다.
        /// </summary>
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

        #region Windows Form 디자이너에서 생성한 코드 
        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbFilter = new System.Windows.Forms.GroupBox();
            this.btnFind = new System.Windows.Forms.Button();
            this.cbSearch3 = new weltedex.share.control.CComboBox();
            this.cbRule3 = new weltedex.share.control.CComboBox();
            this.cbName3 = new weltedex.share.control.CComboBox();
            this.cbCondition2 = new weltedex.share.control.CComboBox();
            this.cbSearch2 = new weltedex.share.control.CComboBox();
            this.cbRule2 = new weltedex.share.control.CComboBox();
            this.cbName2 = new weltedex.share.control.CComboBox();
            this.cbCondition1 = new weltedex.share.control.CComboBox();
            this.cbSearch1 = new weltedex.share.control.CComboBox();
            this.cbRule1 = new weltedex.share.control.CComboBox();
            this.cbName1 = new weltedex.share.control.CComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnAdvanced = new System.Windows.Forms.LinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.gbFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbFilter
            // 
            this.gbFilter.Controls.Add(this.btnFind);
            this.gbFilter.Controls.Add(this.cbSearch3);
            this.gbFilter.Controls.Add(this.cbRule3);
            this.gbFilter.Controls.Add(this.cbName3);
            this.gbFilter.Controls.Add(this.cbCondition2);
            this.gbFilter.Controls.Add(this.cbSearch2);
            this.gbFilter.Controls.Add(this.cbRule2);
            this.gbFilter.Controls.Add(this.cbName2);
            this.gbFilter.Controls.Add(this.cbCondition1);
            this.gbFilter.Controls.Add(this.cbSearch1);
            this.gbFilter.Controls.Add(this.cbRule1);
            this.gbFilter.Controls.Add(this.cbName1);
            this.gbFilter.Controls.Add(this.label2);
            this.gbFilter.Controls.Add(this.label1);
            this.gbFilter.Controls.Add(this.btnAdvanced);
            this.gbFilter.Controls.Add(this.label3);
            this.gbFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbFilter.Location = new System.Drawing.Point(0, 0);
            this.gbFilter.Name = "gbFilter";
            this.gbFilter.Size = new System.Drawing.Size(512, 128);
            this.gbFilter.TabIndex = 1;
            this.gbFilter.TabStop = false;
            this.gbFilter.Text = "Filter";
            // 
            // btnFind
            // 
            this.btnFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFind.Location = new System.Drawing.Point(392, 40);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(104, 23);
            this.btnFind.TabIndex = 3;
            this.btnFind.Text = "Find";
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // cbSearch3
            // 
            this.cbSearch3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSearch3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.cbSearch3.Location = new System.Drawing.Point(232, 88);
            this.cbSearch3.Name = "cbSearch3";
            this.cbSearch3.Size = new System.Drawing.Size(152, 20);
            this.cbSearch3.TabIndex = 32;
            this.cbSearch3.Visible = false;
            this.cbSearch3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbSearch1_KeyPress);
            // 
            // cbRule3
            // 
            this.cbRule3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRule3.Location = new System.Drawing.Point(136, 88);
            this.cbRule3.Name = "cbRule3";
            this.cbRule3.Size = new System.Drawing.Size(88, 20);
            this.cbRule3.TabIndex = 31;
            this.cbRule3.Visible = false;
            // 
            // cbName3
            // 
            this.cbName3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbName3.Location = new System.Drawing.Point(16, 88);
            this.cbName3.Name = "cbName3";
            this.cbName3.Size = new System.Drawing.Size(112, 20);
            this.cbName3.TabIndex = 30;
            this.cbName3.Visible = false;
            this.cbName3.SelectedIndexChanged += new System.EventHandler(this.cbName1_SelectedIndexChanged);
            // 
            // cbCondition2
            // 
            this.cbCondition2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbCondition2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCondition2.Location = new System.Drawing.Point(392, 64);
            this.cbCondition2.Name = "cbCondition2";
            this.cbCondition2.Size = new System.Drawing.Size(104, 20);
            this.cbCondition2.TabIndex = 29;
            this.cbCondition2.Visible = false;
            this.cbCondition2.SelectedIndexChanged += new System.EventHandler(this.cbCondition1_SelectedIndexChanged);
            // 
            // cbSearch2
            // 
            this.cbSearch2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSearch2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.cbSearch2.Location = new System.Drawing.Point(232, 64);
            this.cbSearch2.Name = "cbSearch2";
            this.cbSearch2.Size = new System.Drawing.Size(152, 20);
            this.cbSearch2.TabIndex = 28;
            this.cbSearch2.Visible = false;
            this.cbSearch2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbSearch1_KeyPress);
            // 
            // cbRule2
            // 
            this.cbRule2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRule2.Location = new System.Drawing.Point(136, 64);
            this.cbRule2.Name = "cbRule2";
            this.cbRule2.Size = new System.Drawing.Size(88, 20);
            this.cbRule2.TabIndex = 27;
            this.cbRule2.Visible = false;
            // 
            // cbName2
            // 
            this.cbName2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbName2.Location = new System.Drawing.Point(16, 64);
            this.cbName2.Name = "cbName2";
            this.cbName2.Size = new System.Drawing.Size(112, 20);
            this.cbName2.TabIndex = 26;
            this.cbName2.Visible = false;
            this.cbName2.SelectedIndexChanged += new System.EventHandler(this.cbName1_SelectedIndexChanged);
            // 
            // cbCondition1
            // 
            this.cbCondition1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbCondition1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCondition1.Location = new System.Drawing.Point(392, 40);
            this.cbCondition1.Name = "cbCondition1";
            this.cbCondition1.Size = new System.Drawing.Size(104, 20);
            this.cbCondition1.TabIndex = 25;
            this.cbCondition1.Visible = false;
            this.cbCondition1.SelectedIndexChanged += new System.EventHandler(this.cbCondition1_SelectedIndexChanged);
            // 
            // cbSearch1
            // 
            this.cbSearch1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSearch1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.cbSearch1.Location = new System.Drawing.Point(232, 40);
            this.cbSearch1.Name = "cbSearch1";
            this.cbSearch1.Size = new System.Drawing.Size(152, 20);
            this.cbSearch1.TabIndex = 24;
            this.cbSearch1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbSearch1_KeyPress);
            // 
            // cbRule1
            // 
            this.cbRule1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRule1.Location = new System.Drawing.Point(136, 40);
            this.cbRule1.Name = "cbRule1";
            this.cbRule1.Size = new System.Drawing.Size(88, 20);
            this.cbRule1.TabIndex = 23;
            // 
            // cbName1
            // 
            this.cbName1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbName1.Location = new System.Drawing.Point(16, 40);
            this.cbName1.Name = "cbName1";
            this.cbName1.Size = new System.Drawing.Size(112, 20);
            this.cbName1.TabIndex = 22;
            this.cbName1.SelectedIndexChanged += new System.EventHandler(this.cbName1_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(232, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(33, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "Word";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "Filter Name";
            // 
            // btnAdvanced
            // 
            this.btnAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdvanced.AutoSize = true;
            this.btnAdvanced.Location = new System.Drawing.Point(392, 24);
            this.btnAdvanced.Name = "btnAdvanced";
            this.btnAdvanced.Size = new System.Drawing.Size(105, 12);
            this.btnAdvanced.TabIndex = 4;
            this.btnAdvanced.TabStop = true;
            this.btnAdvanced.Text = "Advanced Search";
            this.btnAdvanced.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnAdvanced_LinkClicked);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(136, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(30, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = "Rule";
            // 
            // FilterBox
            // 
            this.Controls.Add(this.gbFilter);
            this.Name = "FilterBox";
            this.Size = new System.Drawing.Size(512, 128);
            this.gbFilter.ResumeLayout(false);
            this.gbFilter.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region About Search
        /// <summary>
        /// Sets up all three rows and both conditions for one search kind. It must be called before
        /// the first search, because btnFind_Click reads the selected items of the condition boxes.
        /// </summary>
        public void InitFilter(MenuNode oServerNode, int nSearchItem)
        {
            // Both values are stored before the lists are built, because InitFilterNameList and
            // the name-change handler read m_nSearchItem.
            m_oServerNode=oServerNode;
            m_nSearchItem=nSearchItem;

            // Each call selects the first name, which fires cbName1_SelectedIndexChanged and fills
            // the value box before the lookup lists are loaded. The first entry of every kind is a
            // free-text key, such as the user name, the device name or the phone number, so no
            // null list is touched at this point.
            InitFilterNameList(cbName1);
            InitFilterNameList(cbName2);
            InitFilterNameList(cbName3);

            // The handler has already built these rules; calling it again leaves the same entries,
            // with the first one selected.
            InitRuleList(cbName1, cbRule1);
            InitRuleList(cbName2, cbRule2);
            InitRuleList(cbName3, cbRule3);

            // Both conditions return to "No Condition", so rows two and three start disabled even
            // if an earlier search left them linked.
            InitConditionList(cbCondition1);
            InitConditionList(cbCondition2);

            // The lists are loaded last, and later name changes read them. A new InitFilter
            // replaces the lists for the new kind, while lists loaded for another kind stay as
            // they were.
            InitSearchDataList();
        }
        
        /// <summary>
        /// Used only by SEARCH_ADDRESS_POOL to leave entries of this pool out of the results.
        /// </summary>
        public void SetAddressPoolId(string sId)
        {
            m_sAddressPoolId = sId;
        }

        /// <summary>
        /// Lookup lists are fetched only for the kinds whose filter names need them. m_oServerNode
        /// must carry a DServer, and InitFilter must run before any value box is filled from these
        /// lists.
        /// </summary>
        private void InitSearchDataList()
        {
            // Each list is fetched once here and reused for all three rows and every later name
            // change until InitFilter runs again. SEARCH_USER, SEARCH_MEDIA_FILE_SYNC and
            // SEARCH_MALICIOUS_NUMBER load nothing, because none of their filter names needs a
            // list.
            switch(m_nSearchItem)
            {
                case SEARCH_USER:
                    // Nothing to do
                    break;
                case SEARCH_TERMINAL:
                    m_oDevicePoolList=Common.GetDevicePoolArrayList(((DServer)m_oServerNode.DS).Ldap);
                    m_oDevProfileList=Common.GetDeviceProfileList(((DServer)m_oServerNode.DS).Ldap);
                    m_oLocationList=Common.GetLocationList(((DServer)m_oServerNode.DS).Ldap);
                    m_oTerminalModelList=Common.GetTerminalModelList(((DServer)m_oServerNode.DS).Ldap);
                    break;
                // The four lists match the four id-style names these kinds offer: partition,
                // partition access list, park group and pickup group.
                case SEARCH_PHONE_NUMBER:
                case SEARCH_ADDRESS:
                    m_oPartitionList=Common.GetPartitionArrayList(((DServer)m_oServerNode.DS).Ldap);
                    m_oPartitionAccessList=Common.GetPartitionAccessArrayList(((DServer)m_oServerNode.DS).Ldap);
                    m_oParkGroupList=Common.GetParkGroupArrayList(((DServer)m_oServerNode.DS).Ldap);
                    m_oPickupGroupList=Common.GetPickupGroupArrayList(((DServer)m_oServerNode.DS).Ldap);
                    break;
                // Partition and address pool match the id-style names of these kinds; Address Type
                // uses fixed entries instead of a list.
                case SEARCH_MEDIA_ADDRESS:
                case SEARCH_ADDRESS_POOL:
                    m_oPartitionList = Common.GetPartitionArrayList(((DServer)m_oServerNode.DS).Ldap);
                    m_oAddressPoolList = Common.GetAddressPoolArrayList(((DServer)m_oServerNode.DS).Ldap);
                    break;
                // The same two lists as the case above, for the kinds that offer partition and
                // address pool but no address type.
                case SEARCH_UMS_LDAP_ADDRESS:
                case SEARCH_UMS_SYNC_SEARCH:
                case SEARCH_MEDIA_DATA_SYNC_SEARCH:
                    m_oPartitionList = Common.GetPartitionArrayList(((DServer)m_oServerNode.DS).Ldap);
                    m_oAddressPoolList = Common.GetAddressPoolArrayList(((DServer)m_oServerNode.DS).Ldap);
                    break;
                // Only the location group name needs a list; the location name is typed.
                case SEARCH_LOCATION:
                    m_oLocationGroupList = Common.GetLocationGroupList(((DServer)m_oServerNode.DS).Ldap);
                    break;
                // Partition, trunk, AAR and routing list each pick a stored id; the routing
                // pattern itself is typed.
                case SEARCH_ROUTING_PATTERN:
                    m_oPartitionList = Common.GetPartitionArrayList(((DServer)m_oServerNode.DS).Ldap);
                    m_oTrunkList = Common.GetTrunkList(((DServer)m_oServerNode.DS).Ldap);
                    m_oAARList = Common.GetAARList(((DServer)m_oServerNode.DS).Ldap);
                    m_oRoutingList = Common.GetRoutingList(((DServer)m_oServerNode.DS).Ldap);
                    break;
            }
        }

        /// <summary>
        /// Each entry's key is the attribute name and its text is the label. The key later drives
        /// the rule list, the value box style and the left side of the clause.
        /// </summary>
        private void InitFilterNameList(ComboBox oFilterNameCombo)
        {
            // Clearing drops the selection to -1, so setting index 0 below is a real change, and
            // the handler runs even when the list was already at index 0.
            oFilterNameCombo.Items.Clear();

            switch(m_nSearchItem)
            {
                case SEARCH_USER:
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_USER_NAME, "User Name"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_USER_ID, "User ID"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_DISPLAY_NAME, "Nick Name"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_EMAIL, "E-mail"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_HOME_PHONE, "Home Phone"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_MOBILE, "Mobile"));
                    // Phone Number is left out in advanced mode, so it can never be combined with
                    // other user criteria.
                    if ( !IsAdvancedMode() )
                    {
                        // The third argument is the data that btnFind_Click compares with "*" to
                        // set the filter-all flag.
                        oFilterNameCombo.Items.Add(new ListObject(FILTER_PHONE_NUMBER, "Phone Number", "*"));
                    }
                    break;
                case SEARCH_TERMINAL:
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_DEVICE_NAME, "Device Name"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_DEVICE_TYPE, "Device Type"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_DEVICE_MODEL, "Model"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_DEVICE_POOL, "Device Pool"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_DEVICE_PROFILE, "Device Profile"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_LOCATION, "Location"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_VERSION, "Version"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_IP_ADDRESS, "IP Address"));
                    // This phone-number entry has no "*" data, so a terminal search by number
                    // never sets the flag.
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_PHONE_NUMBER, "Phone Number"));
                    break;
                case SEARCH_PHONE_NUMBER:
                case SEARCH_ADDRESS:
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_PHONE_NUMBER, "Phone Number"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_PARTITION, "Partition"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_PICKUP_GROUP, "Pickup Group"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_PARK_GROUP, "Park Group"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_PARTITION_ACCESS, "Partition AccessList"));
                    break;
                case SEARCH_MEDIA_ADDRESS:
                case SEARCH_ADDRESS_POOL:
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_PHONE_NUMBER, "Address"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_ADDRESS_TYPE, "Address Type"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_PARTITION, "Partition"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_ADDRESS_POOL, "Address Pool"));
                    break;
                case SEARCH_UMS_LDAP_ADDRESS:
                case SEARCH_UMS_SYNC_SEARCH:
                case SEARCH_MEDIA_DATA_SYNC_SEARCH:
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_PHONE_NUMBER, "Address"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_PARTITION, "Partition"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_ADDRESS_POOL, "Address Pool"));
                    break;
                case SEARCH_LOCATION:
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_NAME, "Location Name"));
                    oFilterNameCombo.Items.Add(new ListObject(FITLER_LOCATION_GROUP, "Location Group"));
                    break;
                case SEARCH_ROUTING_PATTERN:
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_PHONE_NUMBER, "Routing Pattern"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_PARTITION, "Partition"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_TRUNK, "Trunk"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_AAR, "AAR"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_ROUTING_LIST, "Routing List"));
                    break;

                // A single name, entered as free text; this kind gets no lookup lists and no type
                // clause.
                case SEARCH_MEDIA_FILE_SYNC:
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_MEDIA_FILE, "Media File"));
                    break;
                case SEARCH_MALICIOUS_NUMBER:
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_PHONE_NUMBER, "Malicious Number"));
                    oFilterNameCombo.Items.Add(new ListObject(FILTER_MALICIOUS_USER, "Registered User"));
                    break;
            }

            // Selecting index 0 fires SelectedIndexChanged, which fills the matching value box and
            // rule list. A search kind with no case here leaves the list empty, and setting index
            // 0 on an empty list throws.
            oFilterNameCombo.SelectedIndex=0;
        }

        /// <summary>
        /// The selected rule's id is what GetSearchFilter switches on. Every branch ends with index
        /// 0 selected, so a fresh row starts at "is exactly" for id keys and at "begins with" for
        /// all others.
        /// </summary>
        private void InitRuleList(ComboBox oFilterNameCombo, ComboBox oRuleCombo)
        {
            // Returns with the existing rules left in place when no filter name is selected.
            ListObject oListObj=(ListObject)oFilterNameCombo.SelectedItem;
            if ( oListObj == null )
            {
                return;
            }

            // Clearing comes after the null check, so a box with no selected name keeps a usable
            // rule.
            oRuleCombo.Items.Clear();

            string sKey=oListObj.GetKey();

            // Keys that pick a stored id only support exact matching. Phone numbers also get the
            // range rules, and every other key gets the four text rules.
            switch(sKey)
            {
                // These keys pair with list-style value boxes, so their only rule writes the
                // selected id as attr=value; for example, a partition id P gives
                // (cmatPartitionId=P).
                case FILTER_DEVICE_TYPE:
                case FILTER_DEVICE_MODEL:
                case FILTER_DEVICE_POOL:
                case FILTER_DEVICE_PROFILE:
                case FILTER_LOCATION:
                case FILTER_STATUS:
                case FILTER_PARTITION:
                case FILTER_PICKUP_GROUP:
                case FILTER_PARK_GROUP:
                case FILTER_PARTITION_ACCESS:
                case FILTER_ADDRESS_POOL:
                case FITLER_LOCATION_GROUP:
                case FILTER_TRUNK:
                case FILTER_AAR:
                case FILTER_ROUTING_LIST:
                case FILTER_ADDRESS_TYPE:
                    oRuleCombo.Items.Add(new ListObject(RULE_IS_EXACTLY, "is exactly"));
                    oRuleCombo.SelectedIndex=0;
                    return;
                case FILTER_PHONE_NUMBER:
                    oRuleCombo.Items.Add(new ListObject(RULE_BEGINS_WITH, "begins with"));
                    oRuleCombo.Items.Add(new ListObject(RULE_CONTAINS, "contains"));
                    oRuleCombo.Items.Add(new ListObject(RULE_ENDS_WITH, "ends with"));
                    oRuleCombo.Items.Add(new ListObject(RULE_IS_EXACTLY, "is exactly"));
                    oRuleCombo.Items.Add(new ListObject(RULE_GREATER_THAN_EQUAL, ">="));
                    oRuleCombo.Items.Add(new ListObject(RULE_LESS_THAN_EQUAL, "<="));
                    oRuleCombo.SelectedIndex=0;
                    return;
            }

            // Text keys, including every "cn" key, the user attributes and the media file, get the
            // same rules as phone numbers but without the range pair.
            oRuleCombo.Items.Add(new ListObject(RULE_BEGINS_WITH, "begins with"));
            oRuleCombo.Items.Add(new ListObject(RULE_CONTAINS, "contains"));
            oRuleCombo.Items.Add(new ListObject(RULE_ENDS_WITH, "ends with"));
            oRuleCombo.Items.Add(new ListObject(RULE_IS_EXACTLY, "is exactly"));
            oRuleCombo.SelectedIndex=0;
        }

        private void InitConditionList(ComboBox oConditionCombo)
        {
            oConditionCombo.Items.Clear();

            // "No Condition" comes first so that the reset below leaves the gated row disabled.
            oConditionCombo.Items.Add(new ListObject(CONDITION_NO, "No Condition"));
            oConditionCombo.Items.Add(new ListObject(CONDITION_AND, "And"));
            oConditionCombo.Items.Add(new ListObject(CONDITION_OR, "Or"));
            oConditionCombo.SelectedIndex=0;

            // Called directly because setting SelectedIndex to 0 may not raise
            // SelectedIndexChanged when the index is already 0; this ensures the dependent row
            // starts disabled.
            ChangedCondition(oConditionCombo);
        }

        /// <summary>
        /// Each call flips the mode, so two clicks restore the starting layout. The condition
        /// selections are kept, because nothing here resets them.
        /// </summary>
        private void ChangedAdvancedMode()
        {
            // The visibility of cbCondition1 is the mode flag; IsAdvancedMode reads the same
            // property, so the toggle and the query stay in step.
            bool bAdvanced = !cbCondition1.Visible;

            // Hidden rows keep their selections; btnFind_Click ignores them because it checks
            // cbCondition1.Visible.
            cbName2.Visible = bAdvanced;
            cbName3.Visible = bAdvanced;

            cbRule2.Visible = bAdvanced;
            cbRule3.Visible = bAdvanced;

            cbSearch2.Visible = bAdvanced;
            cbSearch3.Visible = bAdvanced;

            cbCondition1.Visible = bAdvanced;
            cbCondition2.Visible = bAdvanced;

            if ( bAdvanced )
            {
                // The Find button shares its row-one position with cbCondition1, so it moves down
                // to row three while the conditions are shown.
                btnFind.Top = 88;

                // The host's height grows and shrinks by the same 48 pixels as the two extra rows.
                // Parent must be set before advanced mode is toggled.
                this.Parent.Height += 48;
            }
            else
            {
                // The button returns to row one, which cbCondition1 no longer covers.
                btnFind.Top=40;

                this.Parent.Height -= 48;
            }

            //INIT FILTER NAME
            InitFilterNameList(cbName1);
            // The name lists are rebuilt after the visibility change, so IsAdvancedMode already
            // reports the new mode and the user Phone Number entry is added or dropped. Each
            // rebuild reselects the first name and so refills that row's value box and rules.
            InitFilterNameList(cbName2);
            InitFilterNameList(cbName3);
        }

        /// <summary>
        /// The designer starts cbCondition1 hidden, so this reports simple mode until the first
        /// toggle.
        /// </summary>
        private bool IsAdvancedMode()
        {
            return cbCondition1.Visible;
        }

        private void ChangedCondition(ComboBox oConditionCombo)
        {
            ListObject oListObj=(ListObject)oConditionCombo.SelectedItem;

            // A row is enabled for And or Or and disabled for "No Condition".
            bool bState=true;

            if ( oListObj.GetId() == CONDITION_NO )
            {
                bState=false;
            }

            // cbCondition1 gates row 2 and cbCondition2; any other combo gates row 3. Disabling
            // row 2 does not reset cbCondition2, and btnFind_Click reads both conditions
            // independently.
            if ( oConditionCombo.Equals(cbCondition1) )
            {
                cbName2.Enabled=bState;
                cbRule2.Enabled=bState;
                cbSearch2.Enabled=bState;
                cbCondition2.Enabled=bState;
            }
            else
            {
                cbName3.Enabled=bState;
                cbRule3.Enabled=bState;
                cbSearch3.Enabled=bState;
            }
        }

        /// <summary>
        /// Rebuilds the value box in the same row for the selected filter name. Its DropDownStyle
        /// is the switch that GetSearchFilter uses: DropDownList means the selected item's key is
        /// written, and Simple means the typed text is.
        /// </summary>
        private void ChangedFilterName(ComboBox oFilterCombo)
        {
            ListObject oListObj=(ListObject)oFilterCombo.SelectedItem;
            // cbName1 and cbName2 are matched by reference; any other sender is treated as row
            // three.
            ComboBox oComboBox=null;

            if ( oFilterCombo.Equals(cbName1) )
            {
                oComboBox=cbSearch1;
            }
            else if ( oFilterCombo.Equals(cbName2) )
            {
                oComboBox=cbSearch2;
            }
            else
            {
                oComboBox=cbSearch3;
            }

            // The old values are cleared before the null check, so an empty selection leaves an
            // empty value box.
            oComboBox.Items.Clear();

            if ( oListObj == null )
            {
                return;
            }

            string sKey=oListObj.GetKey();

            if ( sKey == null )
            {
                oComboBox.DropDownStyle=ComboBoxStyle.Simple;
                return;
            }

            switch(sKey)
            {
                // Fixed status entries. The key is written, not the label, so choosing
                // "Registered" gives (cmatTerminalState=1).
                case FILTER_STATUS:
                    oComboBox.DropDownStyle=ComboBoxStyle.DropDownList;
                    oComboBox.Items.Add(new ListObject("1", "Registered"));
                    oComboBox.Items.Add(new ListObject("2", "Unregistered"));
                    oComboBox.Items.Add(new ListObject("100", "Static"));
                    oComboBox.Items.Add(new ListObject("101", "Disabled"));
                    oComboBox.SelectedIndex=0;
                    break;
                case FILTER_DEVICE_POOL:
                    loadListToCombo(ref oComboBox, ref m_oDevicePoolList);
                    break;
                case FILTER_DEVICE_PROFILE:
                    loadListToCombo(ref oComboBox, ref m_oDevProfileList);
                    break;
                case FILTER_LOCATION:
                    loadListToCombo(ref oComboBox, ref m_oLocationList);
                    break;
                case FILTER_DEVICE_TYPE:
                    // These four keys are the same model types that the terminal clause in
                    // btnFind_Click accepts, so any choice here narrows the result within that
                    // clause.
                    oComboBox.DropDownStyle=ComboBoxStyle.DropDownList;
                    oComboBox.Items.Add(new ListObject("3", "IP-Phone"));
                    oComboBox.Items.Add(new ListObject("4", "Gateway"));
                    oComboBox.Items.Add(new ListObject("7", "General IP-Phone"));
                    oComboBox.Items.Add(new ListObject("8", "General Gateway"));
                    oComboBox.SelectedIndex=0;
                    break;
                case FILTER_DEVICE_MODEL:
                    loadListToCombo(ref oComboBox, ref m_oTerminalModelList);
                    break;
                case FILTER_PARTITION:
                    loadListToCombo(ref oComboBox, ref m_oPartitionList);
                    break;
                case FILTER_PARTITION_ACCESS:
                    loadListToCombo(ref oComboBox, ref m_oPartitionAccessList);
                    break;
                case FILTER_PARK_GROUP:
                    loadListToCombo(ref oComboBox, ref m_oParkGroupList);
                    break;
                case FILTER_PICKUP_GROUP:
                    loadListToCombo(ref oComboBox, ref m_oPickupGroupList);
                    break;
                case FILTER_ADDRESS_TYPE:
                    // The four keys are the address types listed in the SEARCH_MEDIA_ADDRESS and
                    // SEARCH_ADDRESS_POOL clauses, so each choice narrows the result within them.
                    oComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                    oComboBox.Items.Add(new ListObject("5", "Phone Number"));
                    oComboBox.Items.Add(new ListObject("3", "Hunt Number"));
                    oComboBox.Items.Add(new ListObject("7", "Park Address Pool"));
                    oComboBox.Items.Add(new ListObject("10", "Attendant Queue"));
                    // The list was just filled, so Count is always greater than 0 here.
                    if ( oComboBox.Items.Count > 0 )
                    {
                        oComboBox.SelectedIndex = 0;
                    }
                    break;
                case FILTER_ADDRESS_POOL:
                    loadListToCombo(ref oComboBox, ref m_oAddressPoolList);
                    break;

                case FITLER_LOCATION_GROUP:
                    loadListToCombo(ref oComboBox, ref m_oLocationGroupList);
                    break;

                case FILTER_TRUNK:
                    loadListToCombo(ref oComboBox, ref m_oTrunkList);
                    break;
                case FILTER_AAR:
                    loadListToCombo(ref oComboBox, ref m_oAARList);
                    break;
                case FILTER_ROUTING_LIST:
                    loadListToCombo(ref oComboBox, ref m_oRoutingList);
                    break;

                default:
                    // Text keys get a typed box. Switching from a list key back to one of these
                    // restores the Simple style, so GetSearchFilter reads Text again.
                    oComboBox.DropDownStyle=ComboBoxStyle.Simple;
                    break;
            }
        }

        /// <summary>
        /// Sorted is set after the items are added, so the first item selected is the first in sort
        /// order. Lists not loaded for the current search kind are null and throw on Count.
        /// </summary>
        private void loadListToCombo(ref ComboBox cbSearch, ref ArrayList oList)
        {
            // Set first so that GetSearchFilter treats this box as a list and writes the selected
            // key.
            cbSearch.DropDownStyle = ComboBoxStyle.DropDownList;
            for(int i=0;i<oList.Count;i++)
            {
                cbSearch.Items.Add(oList[i]);
            }
            cbSearch.Sorted=true;
            // An empty lookup list leaves nothing selected, and GetSearchFilter then writes a
            // presence test such as (cmatTrunkId=*).
            if ( cbSearch.Items.Count > 0 )
            {
                cbSearch.SelectedIndex=0;
            }
        }

        private static string EscapeFilterValue(string sValue)
        {
            // Null input is returned unchanged.
            if ( sValue == null )
            {
                return sValue;
            }

            StringBuilder sbValue = new StringBuilder();
            // Every character not matched below is copied unchanged, so ordinary text such as
            // "kim" passes through as it is.
            foreach ( char c in sValue )
            {
                switch ( c )
                {
                    // Each escaped character becomes a backslash followed by two hex digits, for
                    // example "a(b" becomes "a\28b". The backslash must itself be escaped so that
                    // existing backslashes are not read as escape prefixes.
                    case '\\': sbValue.Append("\\5c"); break;
                    case '(':  sbValue.Append("\\28"); break;
                    case ')':  sbValue.Append("\\29"); break;
                    case '\0': sbValue.Append("\\00"); break;
                    default:   sbValue.Append(c); break;
                }
            }
            return sbValue.ToString();
        }

        /// <summary>
        /// Builds one parenthesised clause for a row. The row is found from its name box by
        /// reference, and any box other than cbName1 or cbName2 reads row three.
        /// </summary>
        private string GetSearchFilter(ComboBox cbFilterName)
        {
            ComboBox cbRule=null;
            ComboBox cbSearch=null;

            if ( cbFilterName.Equals(cbName1) )
            {
                cbRule=cbRule1;
                cbSearch=cbSearch1;
            }
            else if ( cbFilterName.Equals(cbName2) )
            {
                cbRule=cbRule2;
                cbSearch=cbSearch2;
            }
            else
            {
                cbRule=cbRule3;
                cbSearch=cbSearch3;
            }

            // The filter name supplies the attribute, and the rule box supplies the id that places
            // the wildcards or the operator.
            ListObject oFilterObj=(ListObject)cbFilterName.SelectedItem;
            ListObject oRuleObj=(ListObject)cbRule.SelectedItem;

            string sSearch="";
            // List-style value boxes supply the key of the selected item, such as a status code or
            // a pool id, rather than the text shown. If nothing is selected, the value stays empty
            // and the clause becomes a presence test.
            if ( cbSearch.DropDownStyle == ComboBoxStyle.DropDownList )
            {
                ListObject pData;
                pData = (ListObject)cbSearch.SelectedItem;
                if (pData != null)
                {
                    sSearch = pData.GetKey();
                }
            }
            else
            {
                // Whatever is typed, including leading or trailing spaces, goes into the value
                // unchanged apart from the escaping below.
                sSearch = cbSearch.Text;
            }

            // Backslash, parentheses and NUL are escaped before the value is placed in the filter,
            // so typed text cannot close or open filter groups. '*' is left as typed and still
            // acts as a wildcard.
            sSearch = EscapeFilterValue(sSearch);

            StringBuilder sbAttr = new StringBuilder();
            sbAttr.Append("(");
            string pFilterKey=oFilterObj.GetKey();
            // An empty value matches on whether the attribute is present, not on its value. With
            // RULE_NOT this gives (!(attr=*)), and with any other rule it gives (attr=*), so all
            // the begins/contains rules collapse to a presence test.
            if ( sSearch.CompareTo("") == 0 )// ldap filter 수정
            {
                // RULE_NOT is never added to any rule list, so only a caller that sets it directly
                // can produce the negated forms.
                int pRule=oRuleObj.GetId();
                if ( pRule == RULE_NOT )
                {
                    sbAttr.Append("!(").Append(pFilterKey).Append("=*)");
                }
                else
                {
                    sbAttr.Append(pFilterKey).Append("=*");
                }
            }
            else
            {
                // For a typed value "abc" on mail, begins with gives (mail=abc*), contains gives
                // (mail=*abc*) and ends with gives (mail=*abc); is exactly falls to the default
                // and gives (mail=abc).
                switch(oRuleObj.GetId())
                {
                    case RULE_BEGINS_WITH:
                        sbAttr.Append(pFilterKey).Append("=").Append(sSearch).Append("*");
                        break;
                    case RULE_CONTAINS:
                        sbAttr.Append(pFilterKey).Append("=").Append("*").Append(sSearch).Append("*");
                        break;
                    case RULE_ENDS_WITH:
                        sbAttr.Append(pFilterKey).Append("=").Append("*").Append(sSearch);
                        break;
                    case RULE_NOT:
                        sbAttr.Append("!(").Append(pFilterKey).Append("=").Append(sSearch).Append(")");
                        break;
                    case RULE_GREATER_THAN_EQUAL:
                        // Range rules write the operator with no wildcard, for example
                        // (cmatAddressString<=5999).
                        sbAttr.Append(pFilterKey).Append(">=").Append(sSearch);
                        break;
                    case RULE_LESS_THAN_EQUAL:
                        sbAttr.Append(pFilterKey).Append("<=").Append(sSearch);
                        break;
                    default:
                        sbAttr.Append(pFilterKey).Append("=").Append(sSearch);
                        break;
                }
            }

            // Closes the parenthesis opened above, so every return is one balanced clause.
            sbAttr.Append(")");

            return sbAttr.ToString();
        }
        #endregion

        private void cbCondition1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ChangedCondition((ComboBox)sender);
        }

        /// <summary>
        /// One handler serves all three name boxes through the designer wiring.
        /// </summary>
        private void cbName1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ChangedFilterName((ComboBox)sender);

            // Rows are matched by control Name. ChangedFilterName runs first, so the value box
            // style is already set when the rules are rebuilt.
            if ( ((ComboBox)sender).Name.CompareTo(cbName1.Name) == 0 )
            {
                this.InitRuleList(cbName1, cbRule1);
            }
            else if ( ((ComboBox)sender).Name.CompareTo(cbName2.Name) == 0 )
            {
                this.InitRuleList(cbName2, cbRule2);
            }
            else
            {
                this.InitRuleList(cbName3, cbRule3);
            }
        }

        private void btnFind_Click(object sender, System.EventArgs e)
        {
            // Stays false unless only row one is used and its name carries the "*" data.
            bool bFilterAll=false;

            StringBuilder sbFilter=new StringBuilder();

            // Every filter is an AND of the user criteria and the object-type clause appended
            // below, closed by the final parenthesis. For example, a user-name search for "kim"
            // gives (&(sn=kim*)(objectClass=cmocUser)).
            sbFilter.Append("(&");

            // Both are read in either mode, but they are used only when the condition boxes are
            // visible.
            ListObject oConditionObj1=(ListObject)cbCondition1.SelectedItem;
            ListObject oConditionObj2=(ListObject)cbCondition2.SelectedItem;

            if ( cbCondition1.Visible == true )
            {
                // With both conditions set, the first operator joins row 1 with a nested group,
                // and the second operator joins rows 2 and 3 inside that group. "A and B or C"
                // becomes (&(A)(|(B)(C))), so the second operator always binds tighter than the
                // first.
                if ( oConditionObj1.GetId() != CONDITION_NO &&
                    oConditionObj2.GetId() != CONDITION_NO )
                {
                    // Each condition's operator picks & or | for its own group only.
                    if ( oConditionObj1.GetId() == CONDITION_AND )
                    {
                        sbFilter.Append("(&");
                    }
                    else
                    {
                        sbFilter.Append("(|");
                    }

                    // Row one sits inside the first group, ahead of the nested one. With Or then
                    // And and rows A, B and C, the result is (|(A)(&(B)(C))).
                    sbFilter.Append(this.GetSearchFilter(this.cbName1));

                    if ( oConditionObj2.GetId() == CONDITION_AND )
                    {
                        sbFilter.Append("(&");
                    }
                    else
                    {
                        sbFilter.Append("(|");
                    }

                    sbFilter.Append(this.GetSearchFilter(this.cbName2));
                    sbFilter.Append(this.GetSearchFilter(this.cbName3));
                    sbFilter.Append(")");

                    // Closes the group opened for the first condition; the line above closes the
                    // inner group for the second condition.
                    sbFilter.Append(")");
                }
                else if ( oConditionObj1.GetId() != CONDITION_NO )
                {
                    // Only the first condition is set, so rows one and two are joined and row
                    // three is left out even if it holds a value.
                    if ( oConditionObj1.GetId() == CONDITION_AND )
                    {
                        sbFilter.Append("(&");
                    }
                    else
                    {
                        sbFilter.Append("(|");
                    }

                    sbFilter.Append(this.GetSearchFilter(this.cbName1));
                    sbFilter.Append(this.GetSearchFilter(this.cbName2));
                    sbFilter.Append(")");
                }
                else if ( oConditionObj2.GetId() != CONDITION_NO )
                {
                    // Reached when cbCondition2 kept And or Or after cbCondition1 went back to "No
                    // Condition"; rows one and three are joined and row two is skipped.
                    if ( oConditionObj2.GetId() == CONDITION_AND )
                    {
                        sbFilter.Append("(&");
                    }
                    else
                    {
                        sbFilter.Append("(|");
                    }

                    sbFilter.Append(this.GetSearchFilter(this.cbName1));
                    sbFilter.Append(this.GetSearchFilter(this.cbName3));
                    sbFilter.Append(")");
                }
                else
                {
                    // With no condition, row one stands alone. Only here and in simple mode can
                    // the filter-all flag be set.
                    ListObject oListObj=(ListObject)cbName1.SelectedItem;
                    sbFilter.Append(this.GetSearchFilter(this.cbName1));
                    // The "*" data marker is only attached to the Phone Number entry in the user
                    // list, so bFilterAll is true only for a single-row user search by phone
                    // number.
                    if ( oListObj.GetData().CompareTo("*") == 0 )
                    {
                        bFilterAll = true;
                    }
                }
            }
            else
            {
                // In simple mode the condition boxes are ignored whatever they hold, and only row
                // one counts.
                ListObject oListObj=(ListObject)cbName1.SelectedItem;
                sbFilter.Append(this.GetSearchFilter(this.cbName1));
                if ( oListObj.GetData().CompareTo("*") == 0 )
                {
                    bFilterAll = true;
                }
            }

            // Search kinds with no case here, such as SEARCH_MEDIA_FILE_SYNC, add no type clause,
            // so only the user criteria restrict the result.
            switch(m_nSearchItem)
            {
                // Each case appends one or more clauses inside the outer AND. A user search with
                // User ID begins with "a" gives (&(cn=a*)(objectClass=cmocUser)).
                case SEARCH_USER:
                    sbFilter.Append("(objectClass=cmocUser)");
                    break;
                case SEARCH_TERMINAL:
                    // The device clause is itself an AND of two ORs: either device class, and a
                    // model type among the four that the Device Type list offers.
                    sbFilter.Append("(&");
                    sbFilter.Append("(|(objectClass=cmocDevice)(objectClass=apocDevice))");
                    sbFilter.Append("(|(apatModelT=").Append(3);
                    sbFilter.Append(")(apatModelT=").Append(4);
                    sbFilter.Append(")(apatModelT=").Append(7);
                    sbFilter.Append(")(apatModelT=").Append(8).Append("))");
                    sbFilter.Append(")");
                    break;
                case SEARCH_PHONE_NUMBER:
                    // Address types 3, 5 and 7, which the Address Type list labels Hunt Number,
                    // Phone Number and Park Address Pool.
                    sbFilter.Append("(|(cmatAddressT=").Append(3);
                    sbFilter.Append(")(cmatAddressT=").Append(5);
                    sbFilter.Append(")(cmatAddressT=").Append(7);
                    sbFilter.Append("))");
                    break;
                case SEARCH_ADDRESS:
                    // Matches either a conference address object or an address object whose type
                    // is 5 or 4.
                    sbFilter.Append("(|(objectClass=cmocConfAddress)");
                    sbFilter.Append("(&(objectClass=cmocAddress)");
                    sbFilter.Append("(|(cmatAddressT=").Append(5);
                    sbFilter.Append(")(cmatAddressT=").Append(4).Append(")))");
                    sbFilter.Append(")");
                    break;
                case SEARCH_MEDIA_ADDRESS:
                    // Two separate clauses go straight into the outer AND: one of two address
                    // classes, and one of four address types.
                    sbFilter.Append("(|(objectClass=cmocAddress)");
                    sbFilter.Append("(objectClass=mdocAddress))");
                    sbFilter.Append("(|(cmatAddressT=").Append(5);
                    sbFilter.Append(")(cmatAddressT=").Append(3);
                    sbFilter.Append(")(cmatAddressT=").Append(7);
                    sbFilter.Append(")(cmatAddressT=").Append(10).Append("))");
                    break;
                case SEARCH_UMS_LDAP_ADDRESS:
                    // One nested AND: type 5 or 10, and an entry that carries both classes.
                    sbFilter.Append("(&(|(cmatAddressT=").Append(5);
                    sbFilter.Append(")(cmatAddressT=").Append(10).Append("))");
                    sbFilter.Append("(&(objectClass=cmocAddress)(objectClass=umocMailAddr)))");
                    break;
                case SEARCH_LOCATION:
                    sbFilter.Append("(objectClass=apocLocation)");
                    break;
                case SEARCH_ROUTING_PATTERN:
                    // Address objects of type 6; the typed pattern is matched on the phone-number
                    // attribute.
                    sbFilter.Append("(&(objectClass=cmocAddress)(cmatAddressT=").Append(6).Append("))");
                    break;
                case SEARCH_UMS_SYNC_SEARCH:
                    // A presence test on umatMailPath plus the class, still ANDed with the row
                    // criteria.
                    sbFilter.Append("(&(umatMailPath=*)(objectClass=umocMailAddr))");
                    break;
                
                case SEARCH_ADDRESS_POOL:
                    // The exclusion clause is only added when a pool id was set through
                    // SetAddressPoolId; null or an empty string adds no clause.
                    bool bExcludePool = !string.IsNullOrEmpty(m_sAddressPoolId);
                    if (bExcludePool)
                    {
                        // Wraps the pool exclusion and the address-type clause in one nested AND
                        // so both apply, for example
                        // (&(!(cmatAddrPoolId=X))(|(cmatAddressT=5)...)). The closing parenthesis
                        // appended further down must stay paired with this opening.
                        sbFilter.Append("(&(!(cmatAddrPoolId=" + EscapeFilterValue(m_sAddressPoolId) + "))");
                    }
                    sbFilter.Append("(|(cmatAddressT=").Append(5);
                    sbFilter.Append(")(cmatAddressT=").Append(3);
                    sbFilter.Append(")(cmatAddressT=").Append(7);
                    sbFilter.Append(")(cmatAddressT=").Append(10).Append("))");
                    if (bExcludePool)
                    {
                        sbFilter.Append(")");
                    }
                    break;

                case SEARCH_MEDIA_DATA_SYNC_SEARCH:
                    // The same form as the sync search above, with the media file attribute and
                    // its class.
                    sbFilter.Append("(&(mdatMediaFile=*)(objectClass=mdocMediaAddr))");
                    break;

                case SEARCH_MALICIOUS_NUMBER:
                    sbFilter.Append("(objectClass=cmocMaliciousNumber)");
                    break;
            }

            // Closes the outer AND opened at the start. For a simple-mode user search by Phone
            // Number beginning with "02", the result is
            // (&(cmatAddressString=02*)(objectClass=cmocUser)) and the flag is true.
            sbFilter.Append(")");

            // The handler field is copied to no local before the call; listeners are invoked on
            // the UI thread that handled the click.
            if ( t != null )
            {
                t(new FilterEvent(sbFilter.ToString(), bFilterAll));
            }
        }

        private void btnAdvanced_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // The link only toggles the layout; no search runs.
            ChangedAdvancedMode();
        }

        /// <summary>
        /// Enter in any value box runs the search as if Find were clicked. The EventArgs passed is
        /// null, which btnFind_Click never reads.
        /// </summary>
        private void cbSearch1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if ( e.KeyChar == '\r' )
            {
                // Focus moves to Find before the search runs, which is where a click would leave
                // it.
                btnFind.Focus();
                btnFind_Click(btnFind, null);
            }
        }
    }
}
