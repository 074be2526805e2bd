/*
 * Builds LDAP-style filter text from up to three rows of filter-name, rule and value combo boxes,
 * and hands it to subscribers of OnFilterEvent. InitFilter must run first. It stores the server
 * node and search category, fills the name, rule and condition lists, and loads the partition and
 * address-pool lists through the server's Ldap object. Picking a filter name refills that row's
 * rule list and switches its value box between free text and a fixed drop-down list. The Advanced
 * Search link shows rows two and three, and Find (or Enter in a value box) joins the row terms by
 * the chosen conditions and raises the event.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace weltedex.ui.search
{
	/// <summary>
	/// SSCPFilterBox에 대한 요약 설명입니다.
	/// </summary>
	public class SSCPFilterBox : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox gbFilter;
		private System.Windows.Forms.Button btnFind;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.LinkLabel btnAdvanced;
		private System.Windows.Forms.Label label3;

		#region Comparison
		/// <summary>
		/// Rule ids are stored as ListObject ids in the rule combos and switched on in
		/// GetSearchFilter; InitRuleList offers only IS_EXACTLY, GREATER_THAN_EQUAL and
		/// LESS_THAN_EQUAL.
		/// </summary>
		public const int RULE_BEGINS_WITH = 0;
		public const int RULE_CONTAINS = 1;
		public const int RULE_ENDS_WITH = 2;
		public const int RULE_IS_EXACTLY = 3;
		public const int RULE_NOT = 4;
		public const int RULE_GREATER_THAN_EQUAL = 5;
		public const int RULE_LESS_THAN_EQUAL = 6;
		#endregion

		#region Search Category
		/// <summary>
		/// The switches in InitSearchDataList, InitFilterNameList and btnFind_Click test for this
		/// category value.
		/// </summary>
		public const int SEARCH_UMS_ADDRESS = 5;
		#endregion

		#region Filter Key
		/// <summary>
		/// Filter keys are written verbatim as the attribute on the left of each filter term, e.g.
		/// FILTER_UMS_USER_ID yields "(ui=...)".
		/// </summary>
		public const string FILTER_UMS_ADDRESS			= "ad";
		public const string FILTER_UMS_ADDRESS_POOL		= "ap";
		public const string FILTER_UMS_PARTITION		= "pa";
		public const string FILTER_UMS_USER_ID			= "ui";
		public const string FILTER_UMS_INBOX			= "ic";
		public const string FILTER_UMS_SAVEBOX			= "sc";
		public const string FILTER_UMS_GARBAGEBOX		= "ga";
		public const string FILTER_UMS_QUOTA_SPACE		= "qt";
		public const string FILTER_UMS_USED_SPACE		= "us";

		#endregion

		#region Condition
		/// <summary>
		/// Condition ids for the ListObjects in cbCondition1 and cbCondition2; CONDITION_NO
		/// disables the row the combo governs.
		/// </summary>
		public const int CONDITION_NO = -1;
		public const int CONDITION_AND = 1;
		public const int CONDITION_OR =2 ;
		#endregion

		#region Event
		/// <summary>
		/// Backing delegate for OnFilterEvent; btnFind_Click invokes it only when at least one
		/// handler is attached.
		/// </summary>
		private FilterEventHandler m_oFilterEventHandler;
		#endregion

		private weltedex.share.control.CComboBox cbName1;
		private weltedex.share.control.CComboBox cbRule1;
		private weltedex.share.control.CComboBox cbSearch1;
		private weltedex.share.control.CComboBox cbSearch2;
		private weltedex.share.control.CComboBox cbRule2;
		private weltedex.share.control.CComboBox cbName2;
		private weltedex.share.control.CComboBox cbCondition1;
		private weltedex.share.control.CComboBox cbSearch3;
		private weltedex.share.control.CComboBox cbRule3;
		private weltedex.share.control.CComboBox cbName3;
		private weltedex.share.control.CComboBox cbCondition2;

		/// <summary>
		/// Search category set by InitFilter. It decides which filter names are listed and which
		/// lookup lists are loaded. With only condition one set, it also decides whether
		/// btnFind_Click joins rows infix or as a prefixed group.
		/// </summary>
		private int m_nSearchItem = SEARCH_UMS_ADDRESS;

		private System.Collections.ArrayList m_oDevicePoolList = null;
		private System.Collections.ArrayList m_oDevProfileList = null;
		private System.Collections.ArrayList m_oLocationList = null;
		private System.Collections.ArrayList m_oTerminalModelList = null;
		/// <summary>
		/// Filled by InitSearchDataList and copied item by item into a value box when Partition is
		/// chosen; null until InitFilter runs.
		/// </summary>
		private System.Collections.ArrayList m_oPartitionList = null;
		private System.Collections.ArrayList m_oPickupGroupList = null;
		private System.Collections.ArrayList m_oParkGroupList = null;
		private System.Collections.ArrayList m_oPartitionAccessList = null;
		private System.Collections.ArrayList m_oHuntGroupList = null;
		private System.Collections.ArrayList m_oParkAddressPoolList = null;
		/// <summary>
		/// Filled by InitSearchDataList and copied into a value box when Address Pool is chosen;
		/// null until InitFilter runs.
		/// </summary>
		private System.Collections.ArrayList m_oAddressPoolList = null;
		/// <summary>
		/// Server node passed to InitFilter; its DS is cast to DServer to reach the Ldap object for
		/// the lookups.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The Synchronized attribute makes add and remove lock on this instance, so concurrent
		/// subscriptions cannot lose a handler from the combined delegate.
		/// </summary>
		public event FilterEventHandler OnFilterEvent
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add{m_oFilterEventHandler += value ;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove{m_oFilterEventHandler -= value;}
		}

		public SSCPFilterBox()
		{
			// 디자인러에 필요합니다.
			InitializeComponent();
		}

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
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

		#region 구성 요소 디자이너에서 생성한 코드 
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
			this.cbSearch3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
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
			this.cbSearch2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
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
			this.cbSearch1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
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
			// SSCPFilterBox
			// 
			this.Controls.Add(this.gbFilter);
			this.Name = "SSCPFilterBox";
			this.Size = new System.Drawing.Size(512, 128);
			this.gbFilter.ResumeLayout(false);
			this.gbFilter.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region Method of this Class
		/// <summary>
		/// Must be called before Find is used. Setting each name combo's index fires
		/// cbName1_SelectedIndexChanged, which already fills that row's rule list. The lookup lists
		/// load last, which works because the first name, Address, takes the default branch of
		/// ChangedFilterName and touches neither list.
		/// </summary>
		public void InitFilter(weltedex.share.MenuNode oServerNode, int nSearchItem)
		{
			this.m_oServerNode = oServerNode;
			m_nSearchItem = nSearchItem;

			InitFilterNameList(this.cbName1);
			InitFilterNameList(this.cbName2);
			InitFilterNameList(this.cbName3);

			InitRuleList(this.cbName1, this.cbRule1);
			InitRuleList(this.cbName2, this.cbRule2);
			InitRuleList(this.cbName3, this.cbRule3);
	
			InitConditionList(cbCondition1);
			InitConditionList(cbCondition2);

			InitSearchDataList();
		}

		private void InitSearchDataList()
		{
			switch(m_nSearchItem)
			{
				// Both lookups use the same server's Ldap object. The results are kept for the
				// life of the control and reused on every name change.
				case SEARCH_UMS_ADDRESS:
					this.m_oPartitionList = weltedex.comm.Common.GetPartitionArrayList(((weltedex.comm.DServer)m_oServerNode.DS).Ldap);
					this.m_oAddressPoolList = weltedex.comm.Common.GetAddressPoolArrayList(((weltedex.comm.DServer)m_oServerNode.DS).Ldap);
					break;
			}
		}

		private void InitFilterNameList(ComboBox oFilterNameCombo)
		{
			oFilterNameCombo.Items.Clear();

			switch(m_nSearchItem)
			{
				case SEARCH_UMS_ADDRESS:
					oFilterNameCombo.Items.Add(new weltedex.share.ListObject(FILTER_UMS_ADDRESS, "Address"));
					oFilterNameCombo.Items.Add(new weltedex.share.ListObject(FILTER_UMS_ADDRESS_POOL, "Address Pool"));
					oFilterNameCombo.Items.Add(new weltedex.share.ListObject(FILTER_UMS_PARTITION, "Partition"));
					oFilterNameCombo.Items.Add(new weltedex.share.ListObject(FILTER_UMS_USER_ID, "User ID"));
					oFilterNameCombo.Items.Add(new weltedex.share.ListObject(FILTER_UMS_INBOX, "In Box"));
					oFilterNameCombo.Items.Add(new weltedex.share.ListObject(FILTER_UMS_SAVEBOX, "Save Box"));
					oFilterNameCombo.Items.Add(new weltedex.share.ListObject(FILTER_UMS_QUOTA_SPACE, "Quota Space"));
					oFilterNameCombo.Items.Add(new weltedex.share.ListObject(FILTER_UMS_USED_SPACE, "Used Space"));
					oFilterNameCombo.Items.Add(new weltedex.share.ListObject(FILTER_UMS_GARBAGEBOX, "Message Box"));
					break;
			}
			// Clearing drops the selection to -1, so setting index 0 raises SelectedIndexChanged
			// and resets the row's value box and rule list to the Address defaults.
			oFilterNameCombo.SelectedIndex = 0;
		}

		/// <summary>
		/// Fills the rule combo from the key of the selected filter name. List-valued names get
		/// only "is exactly", while Address, the box counts and the space values also get &gt;= and
		/// &lt;=. With no selected name it returns and keeps the old rules; an unknown key leaves
		/// the rule combo empty.
		/// </summary>
		private void InitRuleList(ComboBox oFilterNameCombo, ComboBox oRuleCombo)
		{
			weltedex.share.ListObject oSelectedItem = (weltedex.share.ListObject)oFilterNameCombo.SelectedItem;
			if(oSelectedItem == null)
				return;

			oRuleCombo.Items.Clear();

			switch(oSelectedItem.GetKey())
			{
				case FILTER_UMS_ADDRESS_POOL:
				case FILTER_UMS_PARTITION:
				case FILTER_UMS_GARBAGEBOX:
				case FILTER_UMS_USER_ID:
					oRuleCombo.Items.Add(new weltedex.share.ListObject(RULE_IS_EXACTLY, "is exactly"));
					oRuleCombo.SelectedIndex = 0;
					break;
				case FILTER_UMS_ADDRESS:
				case FILTER_UMS_INBOX:
				case FILTER_UMS_SAVEBOX:
				case FILTER_UMS_USED_SPACE:
				case FILTER_UMS_QUOTA_SPACE:
					oRuleCombo.Items.Add(new weltedex.share.ListObject(RULE_IS_EXACTLY, "is exactly"));
					oRuleCombo.Items.Add(new weltedex.share.ListObject(RULE_GREATER_THAN_EQUAL, ">="));
					oRuleCombo.Items.Add(new weltedex.share.ListObject(RULE_LESS_THAN_EQUAL, "<="));
					
					oRuleCombo.SelectedIndex = 0;
					break;
				default :
					break;
			}
		}

		/// <summary>
		/// Starting at No Condition and calling ChangedCondition disables the row this combo
		/// governs, so a fresh filter uses row one only.
		/// </summary>
		private void InitConditionList(ComboBox oConditionCombo)
		{
			oConditionCombo.Items.Clear();
			oConditionCombo.Items.Add(new weltedex.share.ListObject(CONDITION_NO, "No Condition"));
			oConditionCombo.Items.Add(new weltedex.share.ListObject(CONDITION_AND, "And"));
			oConditionCombo.Items.Add(new weltedex.share.ListObject(CONDITION_OR, "Or"));
	
			oConditionCombo.SelectedIndex = 0;
			ChangedCondition(oConditionCombo);
		}

		/// <summary>
		/// Advanced mode is read from cbCondition1.Visible and flipped. Find moves from y 40 to 88
		/// because cbCondition1 and cbCondition2 take its old place and the slot below it (y 40 and
		/// 64). The parent grows or shrinks by 48, the height of the two extra rows at 24 each, so
		/// the control must have a parent. Refilling the name lists resets every row to Address.
		/// </summary>
		private void ChangedAdvancedMode()
		{
			bool bIsAdvancedMode = !cbCondition1.Visible;
			this.cbName2.Visible = bIsAdvancedMode;	
			this.cbName3.Visible = bIsAdvancedMode;
			this.cbRule2.Visible = bIsAdvancedMode;
			this.cbRule3.Visible = bIsAdvancedMode;
			this.cbSearch2.Visible = bIsAdvancedMode;
			this.cbSearch3.Visible = bIsAdvancedMode;
			this.cbCondition1.Visible = bIsAdvancedMode;
			this.cbCondition2.Visible = bIsAdvancedMode;

			if(bIsAdvancedMode)
			{
				btnFind.Top = 88;
				this.Parent.Height += 48;
			}
			else
			{
				btnFind.Top = 40;
				this.Parent.Height -= 48;
			}

			InitFilterNameList(this.cbName1);
			InitFilterNameList(this.cbName2);
			InitFilterNameList(this.cbName3);
		}

		/// <summary>
		/// Advanced state has no separate flag; it is the visibility of cbCondition1, which
		/// ChangedAdvancedMode toggles.
		/// </summary>
		private bool IsAdvancedMode()
		{
			return cbCondition1.Visible;
		}

		/// <summary>
		/// Condition one governs row two and cbCondition2; any other combo, here cbCondition2,
		/// governs row three. Disabling cbCondition2 keeps its selection, and btnFind_Click still
		/// reads it.
		/// </summary>
		private void ChangedCondition(ComboBox oConditionCombo)
		{
			weltedex.share.ListObject oCondition = (weltedex.share.ListObject)oConditionCombo.SelectedItem;
			bool bEnable = true;
			if(oCondition.GetId() == CONDITION_NO)
				bEnable = false;

			if(oConditionCombo.Equals(this.cbCondition1))
			{
				this.cbName2.Enabled = bEnable;
				this.cbRule2.Enabled = bEnable;
				this.cbSearch2.Enabled = bEnable;
				this.cbCondition2.Enabled = bEnable;
			}
			else
			{
				this.cbName3.Enabled = bEnable;
				this.cbRule3.Enabled = bEnable;
				this.cbSearch3.Enabled = bEnable;
			}			
		}
	
		/// <summary>
		/// Rebuilds the value box for the row whose name changed. Partition and Address Pool list
		/// the loaded lookup items, and Message Box offers Garbage (key "1") and Non-garbage (key
		/// "0"). Every other name switches to a free-text Simple box. In list styles the first
		/// entry is selected, so the value is empty only when the lookup list is.
		/// </summary>
		private void ChangedFilterName(ComboBox oFilterCombo)
		{
			weltedex.share.ListObject oFilterName = (weltedex.share.ListObject)oFilterCombo.SelectedItem;
			ComboBox oSearch = null;

			if(oFilterCombo.Equals(this.cbName1))
			{
				oSearch = this.cbSearch1;
			}
			else if(oFilterCombo.Equals(this.cbName2))
			{
				oSearch = this.cbSearch2;
			}
			else
			{
				oSearch = this.cbSearch3;
			}

			oSearch.Items.Clear();

			if(oFilterName != null)
			{	
				switch(oFilterName.GetKey())
				{
					case FILTER_UMS_PARTITION:
                        oSearch.DropDownStyle = ComboBoxStyle.DropDownList;
                        
						for(int i = 0; i < this.m_oPartitionList.Count; i++)
						{
							oSearch.Items.Add(m_oPartitionList[i]);
						}
						if(oSearch.Items.Count > 0)
						{
							oSearch.SelectedIndex = 0;
						}											
						break;
					case FILTER_UMS_ADDRESS_POOL:
                        oSearch.DropDownStyle = ComboBoxStyle.DropDownList;

						for(int i = 0; i < this.m_oAddressPoolList.Count; i++)
						{
							oSearch.Items.Add(m_oAddressPoolList[i]);
						}
						if(oSearch.Items.Count > 0)
						{
							oSearch.SelectedIndex = 0;
						}											
						break;
					case FILTER_UMS_GARBAGEBOX:
						oSearch.DropDownStyle = ComboBoxStyle.DropDownList;
						
						oSearch.Items.Add(new weltedex.share.ListObject("1", "Garbage"));
						oSearch.Items.Add(new weltedex.share.ListObject("0", "Non-garbage"));

						if(oSearch.Items.Count > 0)
						{
							oSearch.SelectedIndex = 0;
						}											
						break;
					default:
						oSearch.DropDownStyle = ComboBoxStyle.Simple;
						break;
				}
			}
		}	

		/// <summary>
		/// Returns one parenthesized term for a row. The value is the selected item's key for a
		/// drop-down list, or the typed text otherwise. Example: name User ID, rule "is exactly"
		/// and text bob gives (ui=bob). With no text it gives (ui=*), and RULE_NOT with no text
		/// gives (!(ui=*)).
		/// </summary>
		private string GetSearchFilter(ComboBox cbFilterName)
		{
			ComboBox cbRule = null;
			ComboBox cbSearch = null;
			if(cbFilterName.Equals(this.cbName1))
			{
				cbRule = this.cbRule1;
				cbSearch = this.cbSearch1;
			}
			else if(cbFilterName.Equals(this.cbName2))
			{
				cbRule = this.cbRule2;
				cbSearch = this.cbSearch2;
			}
			else
			{
				cbRule = this.cbRule3;
				cbSearch = this.cbSearch3;
			}

			weltedex.share.ListObject oFilterName = (weltedex.share.ListObject)cbFilterName.SelectedItem;
			weltedex.share.ListObject oRule = (weltedex.share.ListObject)cbRule.SelectedItem;
			string oSearch = "";
			weltedex.share.ListObject oSearchObject;

			if(cbSearch.DropDownStyle == ComboBoxStyle.DropDownList)
			{
				oSearchObject = (weltedex.share.ListObject)cbSearch.SelectedItem;
				if(oSearchObject != null)
				{
					oSearch = oSearchObject.GetKey();
				}
			}
			else
			{
				oSearch = cbSearch.Text;
				// The scaling applies only to the Quota Space key; Used Space values pass through
				// unscaled.
				if(oFilterName.GetKey().ToString().CompareTo(FILTER_UMS_QUOTA_SPACE) == 0)
				{
					if(oSearch != "")
					{
						// Quota Space is typed in one unit and stored 1024 times larger, so "5"
						// becomes "5120". Only the Simple (free-text) box gets this scaling. A
						// non-numeric or out-of-range entry is sent as typed.
						int nQuota;
						if(int.TryParse(oSearch, out nQuota))
						{
							oSearch = ((long)nQuota*1024).ToString();
						}
					}
				}
			}

			System.Text.StringBuilder oFilter = new System.Text.StringBuilder();
			oFilter.Append("(");

            string sFilterName = oFilterName.GetKey();

            // An empty value turns the term into a presence test rather than an equality with
            // nothing.
            if(oSearch.CompareTo("") == 0)
			{
				switch(oRule.GetId())
				{
					case RULE_NOT:
						oFilter.Append("!(").Append(sFilterName).Append("=*)");
						break;
					default:
						oFilter.Append(sFilterName).Append("=*");
						break;
				}
			}
			else
			{
				// "Is exactly" falls to the default branch and gives name=value. The >= and <=
				// rules write their operators without wildcards, e.g. a typed quota of 5 gives
				// (qt>=5120).
				switch(oRule.GetId())
				{
					case RULE_BEGINS_WITH:
						oFilter.Append(sFilterName).Append("=").Append(oSearch).Append("*");
						break;
					case RULE_CONTAINS:
						oFilter.Append(sFilterName).Append("=").Append("*").Append(oSearch).Append("*");
						break;
					case RULE_ENDS_WITH:
						oFilter.Append(sFilterName).Append("=").Append("*").Append(oSearch);
						break;
					case RULE_NOT:
						oFilter.Append("!(").Append(sFilterName).Append("=").Append(oSearch).Append(")");
						break;
					case RULE_GREATER_THAN_EQUAL:
						oFilter.Append(sFilterName).Append(">=").Append(oSearch);
						break;
					case RULE_LESS_THAN_EQUAL:
						oFilter.Append(sFilterName).Append("<=").Append(oSearch);
						break;
					default:
						oFilter.Append(sFilterName).Append("=").Append(oSearch);
						break;
				}
			}
			oFilter.Append(")");

			return oFilter.ToString();
		}
		#endregion

		#region Event Handler
		/// <summary>
		/// Shared by both condition combos; the sender decides which row is enabled.
		/// </summary>
		private void cbCondition1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ChangedCondition((ComboBox)sender);
		}

		/// <summary>
		/// Shared by all three name combos; the sender's Name picks the matching rule combo. The
		/// value box is rebuilt before the rule list.
		/// </summary>
		private void cbName1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ChangedFilterName((ComboBox)sender);

			if(((ComboBox)sender).Name.CompareTo(this.cbName1.Name) == 0)
			{
				InitRuleList(this.cbName1, this.cbRule1);
			}
			else if(((ComboBox)sender).Name.CompareTo(this.cbName2.Name) == 0)
			{
				InitRuleList(this.cbName2, this.cbRule2);
			}
			else
			{
				InitRuleList(this.cbName3, this.cbRule3);
			}
		}

		/// <summary>
		/// Outside advanced mode only row one is used. With both conditions set, the three terms
		/// are joined infix in order with no grouping, e.g. (ad=100)&amp;(ui=bob)|(pa=x). With only
		/// condition one, the address category also joins infix and other categories use a prefix
		/// group (&amp;(r1)(r2)). With only condition two, rows one and three form a prefix group;
		/// with neither, row one is sent alone.
		/// </summary>
		private void btnFind_Click(object sender, System.EventArgs e)
		{	
			bool bIsWholeSearch = false;
			System.Text.StringBuilder oFilter = new System.Text.StringBuilder();

			weltedex.share.ListObject oCondition1 = (weltedex.share.ListObject)this.cbCondition1.SelectedItem;
			weltedex.share.ListObject oCondition2 = (weltedex.share.ListObject)this.cbCondition2.SelectedItem;

			// Visibility of cbCondition1 serves as the advanced-mode flag.
			if(cbCondition1.Visible)
			{
				if(oCondition1.GetId() != CONDITION_NO && oCondition2.GetId() != CONDITION_NO)
				{
					oFilter.Append(GetSearchFilter(this.cbName1));
				
					if(oCondition1.GetId() == CONDITION_AND)
					{
						oFilter.Append("&");
					}
					else
					{
						oFilter.Append("|");
					}

					oFilter.Append(GetSearchFilter(this.cbName2));

					if(oCondition2.GetId() == CONDITION_AND)
					{
						oFilter.Append("&");
					}
					else
					{
						oFilter.Append("|");
					}

					oFilter.Append(GetSearchFilter(this.cbName3));
				}
				else if(oCondition1.GetId() != CONDITION_NO)
				{
					if(this.m_nSearchItem != SEARCH_UMS_ADDRESS)
					{
						if(oCondition1.GetId() == CONDITION_AND)
						{
							oFilter.Append("(&");
						}
						else
						{
							oFilter.Append("(|");
						}

						oFilter.Append(GetSearchFilter(this.cbName1));
						oFilter.Append(GetSearchFilter(this.cbName2));
						oFilter.Append(")");
					}
					else if(this.m_nSearchItem == SEARCH_UMS_ADDRESS)
					{
						oFilter.Append(GetSearchFilter(this.cbName1));
						if(oCondition1.GetId() == CONDITION_AND)
						{
							oFilter.Append("&");
						}
						else
						{
							oFilter.Append("|");
						}
					
						oFilter.Append(GetSearchFilter(this.cbName2));
					}
				}
				else if(oCondition2.GetId() != CONDITION_NO)
				{					
					if(oCondition2.GetId() == CONDITION_AND)
					{
						oFilter.Append("(&");
					}
					else
					{
						oFilter.Append("(|");
					}

					oFilter.Append(GetSearchFilter(this.cbName1));
					oFilter.Append(GetSearchFilter(this.cbName3));
					oFilter.Append(")");
				}
				else
				{
					weltedex.share.ListObject oSearchWord = (weltedex.share.ListObject)this.cbName1.SelectedItem;
					oFilter.Append(GetSearchFilter(this.cbName1));

					// bIsWholeSearch is set only when the selected filter-name item's GetData()
					// equals "*"; it goes to FilterEvent unchanged.
					if(oSearchWord.GetData().CompareTo("*") == 0)
					{
						bIsWholeSearch = true;
					}
				}
			}
			else
			{
				weltedex.share.ListObject oSearchWord = (weltedex.share.ListObject)this.cbName1.SelectedItem;
				oFilter.Append(GetSearchFilter(this.cbName1));

				if(oSearchWord.GetData().CompareTo("*") == 0)
				{
					bIsWholeSearch = true;
				}
			}

			// With no subscriber the built filter is discarded.
			if(m_oFilterEventHandler != null)
			{
				m_oFilterEventHandler(new FilterEvent(oFilter.ToString(), bIsWholeSearch));
			}

		}
		#endregion

		private void btnAdvanced_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ChangedAdvancedMode();
		}

		/// <summary>
		/// Shared by all three value boxes. Enter (character 13) moves focus to Find and runs its
		/// handler directly, with null event args.
		/// </summary>
		private void cbSearch1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == 13)
			{
				this.btnFind.Focus();
				btnFind_Click(btnFind, null);
			}
		}

	}
}
