/*
 * Builds a modal dialog that creates or edits one call class entry (shown to users as a partition
 * access list) in the directory reached through the server node's Ldap object. The add constructor
 * fills the source lists with every partition, every translation pattern with no call class, and
 * every trunk device with no call class. The edit constructor then reads the stored entry and
 * moves its saved selections into the "selected" lists. Users move items between paired lists. On
 * Ok the call class attributes are written first, and then each linked address and device gets
 * cmatCallClassId set or removed. Which ones change is taken from the NewItems and RemoveItems of
 * each selected list, measured against the baseline fixed by addedItems() in the constructors.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Text;
using weltedex.share;
using static weltedex.debug.DebugView;
using weltedex.comm;
using weltedex.ldap;
using weltedex.ui.device.prop;
using weltedex.ui.device;

namespace weltedex.ui.services.cm.dialplan.prop
{
	/// <summary>
	/// The edit mode, the directory path and the tag of the entry being edited are kept in fields,
	/// so the constructors and btnOk_Click share that state.
	/// </summary>
	public class CallClassPropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The parent list form. When it is null, btnOk_Click neither adds nor updates a row in the
		/// parent list.
		/// </summary>
		private CallClassFrm m_frame;
		/// <summary>
		/// Its DS is cast to DServer on every use to reach the Ldap object behind all directory
		/// reads and writes in this form.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode;

		private weltedex.share.control.CTextBox tbCallClassName;
		private System.Windows.Forms.Label lbCallClassName;

		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private weltedex.share.control.CTextBox tbDescription;
		private System.Windows.Forms.Label lbDescription;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label1;
		private weltedex.share.control.CListBox lstSelectedPartition;
		private weltedex.share.control.CListBox lstPartition;
		private System.Windows.Forms.TabControl tcPartitionAccessList;
		private System.Windows.Forms.TabPage tpPartitionPreference;
		private System.Windows.Forms.TabPage tpPhoneNumber;
		private System.Windows.Forms.ContextMenu cmPartitionProperties;
		private System.Windows.Forms.MenuItem miProperties;
		private System.Windows.Forms.ContextMenu cmPhoneNumber;
		private System.Windows.Forms.MenuItem miPhoneNumberProperties;
		private System.Windows.Forms.TabPage tpDevice;
		private System.Windows.Forms.ContextMenu cmDevice;
		private System.Windows.Forms.MenuItem miDeviceProperties;
		private System.Windows.Forms.TabPage tpGeneral;
		private System.Windows.Forms.TabPage tpTranslationPattern;
		private System.Windows.Forms.TabPage tpTrunk;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private weltedex.share.control.CListBox lstSelectedTrunk;
		private weltedex.share.control.CListBox lstTrunk;
		/// <summary>
		/// Hosts the terminal picker on the Terminal tab. Its SelectedList is filled with linked
		/// terminals and is change-tracked like the other selected lists.
		/// </summary>
		private weltedex.ui.component.RegTerminals m_oRegTerminals;
		/// <summary>
		/// Hosts the phone number picker. Besides its SelectedList, the load methods read its
		/// PartitionHash and UserHash to turn stored tags and uids into display names.
		/// </summary>
		private weltedex.ui.component.RegPhoneNumbers m_oRegPhoneNumbers;
		private System.Windows.Forms.Panel panel2;
		private weltedex.share.control.CListView lvSelectedTranslationPattern;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label label2;
		private weltedex.share.control.CListView lvTranslationPattern;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ContextMenuStrip cmsTranslationPattern;
		private System.Windows.Forms.ToolStripMenuItem miPatternProperties;
		private RibbonStyle.RibbonMenuButton btnAddTranslationPattern;
		private RibbonStyle.RibbonMenuButton btnRemoveTranslationPattern;
		private RibbonStyle.RibbonMenuButton btnAddTrunk;
		private RibbonStyle.RibbonMenuButton btnDeleteTrunk;
		private RibbonStyle.RibbonMenuButton btnAddPartition;
		private RibbonStyle.RibbonMenuButton btnDeletePartition;
		private RibbonStyle.RibbonMenuButton btnDown;
		private RibbonStyle.RibbonMenuButton btnUp;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Starts as ctAdd. The edit constructor sets ctModify, and btnOk_Click switches to
		/// ctModify once it has created a new entry. The mode is passed to Common.isUpdateAttribute
		/// and decides between the create and modify write paths.
		/// </summary>
		private ContentType m_oContentType = ContentType.ctAdd;
		/// <summary>
		/// The DN of the call class entry. It stays empty in add mode until btnOk_Click creates the
		/// entry and stores the new DN.
		/// </summary>
		private string m_sCurrentPath = "";
		/// <summary>
		/// The call class's own cmatTag. The load methods use it in their filters, and btnOk_Click
		/// writes it as cmatCallClassId on linked entries. In add mode it is only assigned after
		/// the entry is created, so all link writes come after creation.
		/// </summary>
		private string m_sCmatTag = "";
		/// <summary>
		/// The name as loaded. It stays empty in add mode, so the duplicate-name check always runs
		/// for a new entry, because an empty name is rejected earlier.
		/// </summary>
		private string m_sOldName = "";

		/// <summary>
		/// Maps each linked address's cmatTag, as a string, to its directory entry.
		/// LoadCallClassAddressList fills it.
		/// </summary>
		private Hashtable m_oOldAddressHash = new Hashtable();
		/// <summary>
		/// Maps each linked device's apatTag, as a string, to its directory entry.
		/// LoadCallClassDeviceList fills it, and Hashtable.Add throws on a repeated tag.
		/// </summary>
		private Hashtable m_oOldDeviceHash = new Hashtable();

		private ListViewItemComparer m_oComparer = new ListViewItemComparer();

		/// <summary>
		/// Add-mode constructor. The edit constructor also runs it first, so the source lists and
		/// baselines exist before any stored data is applied.
		/// </summary>
		public CallClassPropertiesFrm(CallClassFrm frame, weltedex.share.MenuNode oServerNode)
		{
			//
			// 디자이너 지원에 필요합니다.
			//
			try
			{
				m_frame = frame;
				m_oServerNode = oServerNode;
				// The controls must exist before the component set-up and list loading below,
				// because those steps fill the controls.
				InitializeComponent();

				// The components are set up before the load methods run, because those methods
				// read m_oRegPhoneNumbers.PartitionHash to fill partition columns.
				m_oRegPhoneNumbers.InitPhoneNumberList(m_oServerNode);
				m_oRegTerminals.SetServerNode(m_oServerNode);

				// Loads every partition, including ones the edit constructor later moves into the
				// selected list.
				LoadPartitionList();
				LoadTranslationRuleList();
				LoadDeviceList();

				// Same baseline marking as in the edit constructor. Here it covers the freshly
				// loaded source lists before any selection exists.
				this.lstSelectedTrunk.addedItems();
				this.lstSelectedPartition.addedItems();
				this.lvSelectedTranslationPattern.addedItems();
				this.m_oRegPhoneNumbers.SelectedList.addedItems();
				this.m_oRegTerminals.SelectedList.addedItems();
			}
			catch(Exception ex)
			{
				// Any load failure propagates to the caller, so the dialog is not created.
				throw ex;
			}
		}

		/// <summary>
		/// Edit mode: the base constructor runs first, so the full partition, pattern and trunk
		/// lists exist before the stored selections are moved out of them.
		/// </summary>
		public CallClassPropertiesFrm(CallClassFrm frame, weltedex.share.MenuNode oServerNode, string sPath) : this(frame, oServerNode)
		{
			// Both fields are set before the directory read, so the edit mode is in place even
			// when cn or cmatTag is missing from the entry.
			m_sCurrentPath = sPath;
			m_oContentType = ContentType.ctModify;

			try
			{
				// Returns attribute name to CAttribute for the entry at sPath. Attributes the
				// entry lacks are simply not in the table.
				Hashtable hsPart1 = ((DServer)m_oServerNode.DS).Ldap.getProperty(sPath);

				if(hsPart1.ContainsKey("cn") == true)
				{
					// Only the first value of a multi-valued cn is shown.
					this.tbCallClassName.Text = (string)((CAttribute)hsPart1["cn"]).getValues()[0];
					m_sOldName = this.tbCallClassName.Text;
				}

				if(hsPart1.ContainsKey("description") == true)
				{
					this.tbDescription.Text = (string)((CAttribute)hsPart1["description"]).getValues()[0];
				}

				// Each '/'-separated tag is looked up one by one so the stored order is kept in
				// lstSelectedPartition. A tag with no matching entry is dropped silently. The
				// matched partition is taken out of lstPartition so it cannot be selected twice.
				if(hsPart1.ContainsKey("cmatPartitionList") == true)
				{
					// The whole stored list is read as one string through Value, e.g. "3/7/2".
					string sValue = ((CAttribute)hsPart1["cmatPartitionList"]).Value;

					string[] sPartition = sValue.Split('/');

					for(int i=0; i<sPartition.Length; i++)
					{
						// The tag text from the stored list is placed into the filter as it
						// stands.
						string sFilter = "(&(cmatTag=" + sPartition[i] + ")(objectClass=cmocPartition))";
						ArrayList arrEntry = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_PARTITIONS);

						foreach(CLdapEntry oEntry in arrEntry)
						{
							if(oEntry.Attributes.ContainsKey("cn") == false)
							{
								continue;
							}

							// int.Parse throws if cmatTag is not numeric. The exception leaves the
							// constructor through the catch below.
							int nId = int.Parse(((CAttribute)oEntry.Attributes["cmatTag"]).Value);
							string sName = ((CAttribute)oEntry.Attributes["cn"]).Value;

							// The selected list gets a fresh ListObject built from the search
							// result, not the instance held in lstPartition.
							this.lstSelectedPartition.Items.Add(new ListObject(nId, sName, oEntry));

							// A linear search by numeric id finds the same partition in the source
							// list so it can be taken out.
							for(int j=0; j<this.lstPartition.Items.Count; j++)
							{
								ListObject oRouteList = (ListObject)this.lstPartition.Items[j];

								if(oRouteList.GetId() == nId)
								{
									this.lstPartition.Items.Remove(oRouteList);
									break;
								}
							}

							// Only the first entry that has a cn is used for each tag.
							break;
						}
					}
				}

				// Without a cmatTag the linked addresses and devices are not loaded, and
				// m_sCmatTag stays empty.
				if(hsPart1.ContainsKey("cmatTag") == true)
				{
					m_sCmatTag = ((CAttribute)hsPart1["cmatTag"]).Value;
					this.LoadCallClassAddressList(m_sCmatTag);
					this.LoadCallClassDeviceList(m_sCmatTag);
				}

				// The list controls are told their current items are the baseline. NewItems and
				// RemoveItems, used in btnOk_Click, are then measured against what was loaded from
				// the directory. This must run after the load steps above.
				this.lstSelectedTrunk.addedItems();
				this.lstSelectedPartition.addedItems();
				this.lvSelectedTranslationPattern.addedItems();
				this.m_oRegPhoneNumbers.SelectedList.addedItems();
				this.m_oRegTerminals.SelectedList.addedItems();
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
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
			this.components = new System.ComponentModel.Container();
			this.tbCallClassName = new weltedex.share.control.CTextBox();
			this.lbCallClassName = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.lbDescription = new System.Windows.Forms.Label();
			this.cmPhoneNumber = new System.Windows.Forms.ContextMenu();
			this.miPhoneNumberProperties = new System.Windows.Forms.MenuItem();
			this.label5 = new System.Windows.Forms.Label();
			this.lstPartition = new weltedex.share.control.CListBox();
			this.cmPartitionProperties = new System.Windows.Forms.ContextMenu();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.lstSelectedPartition = new weltedex.share.control.CListBox();
			this.tcPartitionAccessList = new System.Windows.Forms.TabControl();
			this.tpGeneral = new System.Windows.Forms.TabPage();
			this.tpPartitionPreference = new System.Windows.Forms.TabPage();
			this.btnAddPartition = new RibbonStyle.RibbonMenuButton();
			this.btnDeletePartition = new RibbonStyle.RibbonMenuButton();
			this.btnDown = new RibbonStyle.RibbonMenuButton();
			this.btnUp = new RibbonStyle.RibbonMenuButton();
			this.tpPhoneNumber = new System.Windows.Forms.TabPage();
			this.m_oRegPhoneNumbers = new weltedex.ui.component.RegPhoneNumbers();
			this.tpDevice = new System.Windows.Forms.TabPage();
			this.m_oRegTerminals = new weltedex.ui.component.RegTerminals();
			this.tpTranslationPattern = new System.Windows.Forms.TabPage();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnAddTranslationPattern = new RibbonStyle.RibbonMenuButton();
			this.btnRemoveTranslationPattern = new RibbonStyle.RibbonMenuButton();
			this.lvSelectedTranslationPattern = new weltedex.share.control.CListView();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.label3 = new System.Windows.Forms.Label();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.lvTranslationPattern = new weltedex.share.control.CListView();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.tpTrunk = new System.Windows.Forms.TabPage();
			this.btnAddTrunk = new RibbonStyle.RibbonMenuButton();
			this.btnDeleteTrunk = new RibbonStyle.RibbonMenuButton();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.lstSelectedTrunk = new weltedex.share.control.CListBox();
			this.cmDevice = new System.Windows.Forms.ContextMenu();
			this.miDeviceProperties = new System.Windows.Forms.MenuItem();
			this.lstTrunk = new weltedex.share.control.CListBox();
			this.cmsTranslationPattern = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miPatternProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.tcPartitionAccessList.SuspendLayout();
			this.tpGeneral.SuspendLayout();
			this.tpPartitionPreference.SuspendLayout();
			this.tpPhoneNumber.SuspendLayout();
			this.tpDevice.SuspendLayout();
			this.tpTranslationPattern.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.tpTrunk.SuspendLayout();
			this.cmsTranslationPattern.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbCallClassName
			// 
			this.tbCallClassName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbCallClassName.Location = new System.Drawing.Point(200, 24);
			this.tbCallClassName.Name = "tbCallClassName";
			this.tbCallClassName.Size = new System.Drawing.Size(280, 21);
			this.tbCallClassName.TabIndex = 0;
			// 
			// lbCallClassName
			// 
			this.lbCallClassName.AutoSize = true;
			this.lbCallClassName.Location = new System.Drawing.Point(24, 32);
			this.lbCallClassName.Name = "lbCallClassName";
			this.lbCallClassName.Size = new System.Drawing.Size(159, 12);
			this.lbCallClassName.TabIndex = 22;
			this.lbCallClassName.Text = "Partition Access List Name";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(264, 344);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 20;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOk.Location = new System.Drawing.Point(184, 344);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 19;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// tbDescription
			// 
			this.tbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbDescription.Location = new System.Drawing.Point(200, 48);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(280, 21);
			this.tbDescription.TabIndex = 2;
			// 
			// lbDescription
			// 
			this.lbDescription.Location = new System.Drawing.Point(24, 56);
			this.lbDescription.Name = "lbDescription";
			this.lbDescription.Size = new System.Drawing.Size(100, 23);
			this.lbDescription.TabIndex = 27;
			this.lbDescription.Text = "Description";
			// 
			// cmPhoneNumber
			// 
			this.cmPhoneNumber.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						   this.miPhoneNumberProperties});
			// 
			// miPhoneNumberProperties
			// 
			this.miPhoneNumberProperties.Index = 0;
			this.miPhoneNumberProperties.Text = "Properties";
			this.miPhoneNumberProperties.Click += new System.EventHandler(this.miPhoneNumberProperties_Click);
			// 
			// label5
			// 
			this.label5.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.label5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.ForeColor = System.Drawing.Color.White;
			this.label5.Location = new System.Drawing.Point(16, 32);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(208, 16);
			this.label5.TabIndex = 33;
			this.label5.Text = "Partition List";
			// 
			// lstPartition
			// 
			this.lstPartition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.lstPartition.ContextMenu = this.cmPartitionProperties;
			this.lstPartition.ItemHeight = 12;
			this.lstPartition.Location = new System.Drawing.Point(16, 48);
			this.lstPartition.Name = "lstPartition";
			this.lstPartition.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstPartition.Size = new System.Drawing.Size(208, 220);
			this.lstPartition.TabIndex = 40;
			this.lstPartition.DoubleClick += new System.EventHandler(this.btnAddPartition_Click);
			this.lstPartition.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstPartition_MouseDown);
			// 
			// cmPartitionProperties
			// 
			this.cmPartitionProperties.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						   this.miProperties});
			// 
			// miProperties
			// 
			this.miProperties.Index = 0;
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(256, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(232, 16);
			this.label1.TabIndex = 35;
			this.label1.Text = "Selected Partitions";
			// 
			// lstSelectedPartition
			// 
			this.lstSelectedPartition.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lstSelectedPartition.ContextMenu = this.cmPartitionProperties;
			this.lstSelectedPartition.ItemHeight = 12;
			this.lstSelectedPartition.Location = new System.Drawing.Point(256, 48);
			this.lstSelectedPartition.Name = "lstSelectedPartition";
			this.lstSelectedPartition.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstSelectedPartition.Size = new System.Drawing.Size(232, 220);
			this.lstSelectedPartition.TabIndex = 34;
			this.lstSelectedPartition.DoubleClick += new System.EventHandler(this.btnDeletePartition_Click);
			this.lstSelectedPartition.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstPartition_MouseDown);
			// 
			// tcPartitionAccessList
			// 
			this.tcPartitionAccessList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tcPartitionAccessList.Controls.Add(this.tpGeneral);
			this.tcPartitionAccessList.Controls.Add(this.tpPartitionPreference);
			this.tcPartitionAccessList.Controls.Add(this.tpPhoneNumber);
			this.tcPartitionAccessList.Controls.Add(this.tpDevice);
			this.tcPartitionAccessList.Controls.Add(this.tpTranslationPattern);
			this.tcPartitionAccessList.Controls.Add(this.tpTrunk);
			this.tcPartitionAccessList.HotTrack = true;
			this.tcPartitionAccessList.Location = new System.Drawing.Point(8, 8);
			this.tcPartitionAccessList.Multiline = true;
			this.tcPartitionAccessList.Name = "tcPartitionAccessList";
			this.tcPartitionAccessList.SelectedIndex = 0;
			this.tcPartitionAccessList.Size = new System.Drawing.Size(512, 328);
			this.tcPartitionAccessList.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
			this.tcPartitionAccessList.TabIndex = 35;
			// 
			// tpGeneral
			// 
			this.tpGeneral.Controls.Add(this.tbCallClassName);
			this.tpGeneral.Controls.Add(this.tbDescription);
			this.tpGeneral.Controls.Add(this.lbDescription);
			this.tpGeneral.Controls.Add(this.lbCallClassName);
			this.tpGeneral.Location = new System.Drawing.Point(4, 22);
			this.tpGeneral.Name = "tpGeneral";
			this.tpGeneral.Size = new System.Drawing.Size(504, 302);
			this.tpGeneral.TabIndex = 3;
			this.tpGeneral.Text = "General";
			// 
			// tpPartitionPreference
			// 
			this.tpPartitionPreference.Controls.Add(this.btnAddPartition);
			this.tpPartitionPreference.Controls.Add(this.btnDeletePartition);
			this.tpPartitionPreference.Controls.Add(this.btnDown);
			this.tpPartitionPreference.Controls.Add(this.btnUp);
			this.tpPartitionPreference.Controls.Add(this.label1);
			this.tpPartitionPreference.Controls.Add(this.lstSelectedPartition);
			this.tpPartitionPreference.Controls.Add(this.label5);
			this.tpPartitionPreference.Controls.Add(this.lstPartition);
			this.tpPartitionPreference.Location = new System.Drawing.Point(4, 22);
			this.tpPartitionPreference.Name = "tpPartitionPreference";
			this.tpPartitionPreference.Size = new System.Drawing.Size(504, 302);
			this.tpPartitionPreference.TabIndex = 0;
			this.tpPartitionPreference.Text = "Partition Preference";
			// 
			// btnAddPartition
			// 
			this.btnAddPartition.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.none;
			this.btnAddPartition.BackColor = System.Drawing.Color.Transparent;
			this.btnAddPartition.ColorBase = System.Drawing.Color.FromArgb(186, 209, 240);
			this.btnAddPartition.ColorBaseStroke = System.Drawing.Color.FromArgb(152, 187, 213);
			this.btnAddPartition.ColorOn = System.Drawing.Color.FromArgb(255, 214, 78);
			this.btnAddPartition.ColorOnStroke = System.Drawing.Color.FromArgb(196, 177, 118);
			this.btnAddPartition.ColorPress = System.Drawing.Color.FromArgb(255, 128, 0);
			this.btnAddPartition.ColorPressStroke = System.Drawing.Color.FromArgb(128, 64, 0);
			this.btnAddPartition.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnAddPartition.FadingSpeed = 20;
			this.btnAddPartition.FlatAppearance.BorderSize = 0;
			this.btnAddPartition.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAddPartition.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnAddPartition.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnAddPartition.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
			this.btnAddPartition.Image = Properties.Resources.forward;
			this.btnAddPartition.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.top;
			this.btnAddPartition.ImageOffset = 2;
			this.btnAddPartition.IsPressed = false;
			this.btnAddPartition.KeepPress = false;
			this.btnAddPartition.Location = new System.Drawing.Point(230, 133);
			this.btnAddPartition.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnAddPartition.MenuPos = new System.Drawing.Point(0, 0);
			this.btnAddPartition.Name = "btnAddPartition";
			this.btnAddPartition.Radius = 8;
			this.btnAddPartition.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.standard;
			this.btnAddPartition.Size = new System.Drawing.Size(22, 22);
			this.btnAddPartition.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.none;
			this.btnAddPartition.SplitDistance = 0;
			this.btnAddPartition.TabIndex = 49;
			this.btnAddPartition.Title = "";
			this.btnAddPartition.UseVisualStyleBackColor = true;
			this.btnAddPartition.Click += new System.EventHandler(this.btnAddPartition_Click);
			// 
			// btnDeletePartition
			// 
			this.btnDeletePartition.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.none;
			this.btnDeletePartition.BackColor = System.Drawing.Color.Transparent;
			this.btnDeletePartition.ColorBase = System.Drawing.Color.FromArgb(186, 209, 240);
			this.btnDeletePartition.ColorBaseStroke = System.Drawing.Color.FromArgb(152, 187, 213);
			this.btnDeletePartition.ColorOn = System.Drawing.Color.FromArgb(255, 214, 78);
			this.btnDeletePartition.ColorOnStroke = System.Drawing.Color.FromArgb(196, 177, 118);
			this.btnDeletePartition.ColorPress = System.Drawing.Color.FromArgb(255, 128, 0);
			this.btnDeletePartition.ColorPressStroke = System.Drawing.Color.FromArgb(128, 64, 0);
			this.btnDeletePartition.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDeletePartition.FadingSpeed = 20;
			this.btnDeletePartition.FlatAppearance.BorderSize = 0;
			this.btnDeletePartition.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDeletePartition.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDeletePartition.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnDeletePartition.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
			this.btnDeletePartition.Image = Properties.Resources.back;
			this.btnDeletePartition.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.top;
			this.btnDeletePartition.ImageOffset = 2;
			this.btnDeletePartition.IsPressed = false;
			this.btnDeletePartition.KeepPress = false;
			this.btnDeletePartition.Location = new System.Drawing.Point(230, 156);
			this.btnDeletePartition.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnDeletePartition.MenuPos = new System.Drawing.Point(0, 0);
			this.btnDeletePartition.Name = "btnDeletePartition";
			this.btnDeletePartition.Radius = 8;
			this.btnDeletePartition.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.standard;
			this.btnDeletePartition.Size = new System.Drawing.Size(22, 22);
			this.btnDeletePartition.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.none;
			this.btnDeletePartition.SplitDistance = 0;
			this.btnDeletePartition.TabIndex = 48;
			this.btnDeletePartition.Title = "";
			this.btnDeletePartition.UseVisualStyleBackColor = true;
			this.btnDeletePartition.Click += new System.EventHandler(this.btnDeletePartition_Click);
			// 
			// btnDown
			// 
			this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDown.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.none;
			this.btnDown.BackColor = System.Drawing.Color.Transparent;
			this.btnDown.ColorBase = System.Drawing.Color.FromArgb(186, 209, 240);
			this.btnDown.ColorBaseStroke = System.Drawing.Color.FromArgb(152, 187, 213);
			this.btnDown.ColorOn = System.Drawing.Color.FromArgb(255, 214, 78);
			this.btnDown.ColorOnStroke = System.Drawing.Color.FromArgb(196, 177, 118);
			this.btnDown.ColorPress = System.Drawing.Color.FromArgb(255, 128, 0);
			this.btnDown.ColorPressStroke = System.Drawing.Color.FromArgb(128, 64, 0);
			this.btnDown.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDown.FadingSpeed = 20;
			this.btnDown.FlatAppearance.BorderSize = 0;
			this.btnDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDown.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnDown.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
			this.btnDown.Image = Properties.Resources.down;
			this.btnDown.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.top;
			this.btnDown.ImageOffset = 2;
			this.btnDown.IsPressed = false;
			this.btnDown.KeepPress = false;
			this.btnDown.Location = new System.Drawing.Point(466, 7);
			this.btnDown.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnDown.MenuPos = new System.Drawing.Point(0, 0);
			this.btnDown.Name = "btnDown";
			this.btnDown.Radius = 8;
			this.btnDown.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.standard;
			this.btnDown.Size = new System.Drawing.Size(22, 22);
			this.btnDown.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.none;
			this.btnDown.SplitDistance = 0;
			this.btnDown.TabIndex = 51;
			this.btnDown.Title = "";
			this.btnDown.UseVisualStyleBackColor = true;
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// btnUp
			// 
			this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnUp.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.none;
			this.btnUp.BackColor = System.Drawing.Color.Transparent;
			this.btnUp.ColorBase = System.Drawing.Color.FromArgb(186, 209, 240);
			this.btnUp.ColorBaseStroke = System.Drawing.Color.FromArgb(152, 187, 213);
			this.btnUp.ColorOn = System.Drawing.Color.FromArgb(255, 214, 78);
			this.btnUp.ColorOnStroke = System.Drawing.Color.FromArgb(196, 177, 118);
			this.btnUp.ColorPress = System.Drawing.Color.FromArgb(255, 128, 0);
			this.btnUp.ColorPressStroke = System.Drawing.Color.FromArgb(128, 64, 0);
			this.btnUp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnUp.FadingSpeed = 20;
			this.btnUp.FlatAppearance.BorderSize = 0;
			this.btnUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnUp.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnUp.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
			this.btnUp.Image = Properties.Resources.go_up;
			this.btnUp.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.top;
			this.btnUp.ImageOffset = 2;
			this.btnUp.IsPressed = false;
			this.btnUp.KeepPress = false;
			this.btnUp.Location = new System.Drawing.Point(442, 7);
			this.btnUp.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnUp.MenuPos = new System.Drawing.Point(0, 0);
			this.btnUp.Name = "btnUp";
			this.btnUp.Radius = 8;
			this.btnUp.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.standard;
			this.btnUp.Size = new System.Drawing.Size(22, 22);
			this.btnUp.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.none;
			this.btnUp.SplitDistance = 0;
			this.btnUp.TabIndex = 50;
			this.btnUp.Title = "";
			this.btnUp.UseVisualStyleBackColor = true;
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// tpPhoneNumber
			// 
			this.tpPhoneNumber.Controls.Add(this.m_oRegPhoneNumbers);
			this.tpPhoneNumber.Location = new System.Drawing.Point(4, 22);
			this.tpPhoneNumber.Name = "tpPhoneNumber";
			this.tpPhoneNumber.Size = new System.Drawing.Size(504, 302);
			this.tpPhoneNumber.TabIndex = 1;
			this.tpPhoneNumber.Text = "Phone Number";
			// 
			// m_oRegPhoneNumbers
			// 
			this.m_oRegPhoneNumbers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_oRegPhoneNumbers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_oRegPhoneNumbers.Location = new System.Drawing.Point(16, 8);
			this.m_oRegPhoneNumbers.Name = "m_oRegPhoneNumbers";
			this.m_oRegPhoneNumbers.Size = new System.Drawing.Size(472, 279);
			this.m_oRegPhoneNumbers.TabIndex = 0;
			// 
			// tpDevice
			// 
			this.tpDevice.Controls.Add(this.m_oRegTerminals);
			this.tpDevice.Location = new System.Drawing.Point(4, 22);
			this.tpDevice.Name = "tpDevice";
			this.tpDevice.Size = new System.Drawing.Size(504, 302);
			this.tpDevice.TabIndex = 2;
			this.tpDevice.Text = "Terminal";
			// 
			// m_oRegTerminals
			// 
			this.m_oRegTerminals.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_oRegTerminals.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_oRegTerminals.Location = new System.Drawing.Point(16, 0);
			this.m_oRegTerminals.Name = "m_oRegTerminals";
			this.m_oRegTerminals.Size = new System.Drawing.Size(472, 288);
			this.m_oRegTerminals.TabIndex = 0;
			// 
			// tpTranslationPattern
			// 
			this.tpTranslationPattern.Controls.Add(this.panel2);
			this.tpTranslationPattern.Controls.Add(this.splitter2);
			this.tpTranslationPattern.Controls.Add(this.panel3);
			this.tpTranslationPattern.Location = new System.Drawing.Point(4, 22);
			this.tpTranslationPattern.Name = "tpTranslationPattern";
			this.tpTranslationPattern.Size = new System.Drawing.Size(504, 302);
			this.tpTranslationPattern.TabIndex = 4;
			this.tpTranslationPattern.Text = "Translation Pattern";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.btnAddTranslationPattern);
			this.panel2.Controls.Add(this.btnRemoveTranslationPattern);
			this.panel2.Controls.Add(this.lvSelectedTranslationPattern);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(236, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(268, 302);
			this.panel2.TabIndex = 35;
			// 
			// btnAddTranslationPattern
			// 
			this.btnAddTranslationPattern.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.none;
			this.btnAddTranslationPattern.BackColor = System.Drawing.Color.Transparent;
			this.btnAddTranslationPattern.ColorBase = System.Drawing.Color.FromArgb(186, 209, 240);
			this.btnAddTranslationPattern.ColorBaseStroke = System.Drawing.Color.FromArgb(152, 187, 213);
			this.btnAddTranslationPattern.ColorOn = System.Drawing.Color.FromArgb(255, 214, 78);
			this.btnAddTranslationPattern.ColorOnStroke = System.Drawing.Color.FromArgb(196, 177, 118);
			this.btnAddTranslationPattern.ColorPress = System.Drawing.Color.FromArgb(255, 128, 0);
			this.btnAddTranslationPattern.ColorPressStroke = System.Drawing.Color.FromArgb(128, 64, 0);
			this.btnAddTranslationPattern.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnAddTranslationPattern.FadingSpeed = 20;
			this.btnAddTranslationPattern.FlatAppearance.BorderSize = 0;
			this.btnAddTranslationPattern.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAddTranslationPattern.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnAddTranslationPattern.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnAddTranslationPattern.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
			this.btnAddTranslationPattern.Image = Properties.Resources.forward;
			this.btnAddTranslationPattern.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.top;
			this.btnAddTranslationPattern.ImageOffset = 2;
			this.btnAddTranslationPattern.IsPressed = false;
			this.btnAddTranslationPattern.KeepPress = false;
			this.btnAddTranslationPattern.Location = new System.Drawing.Point(0, 127);
			this.btnAddTranslationPattern.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnAddTranslationPattern.MenuPos = new System.Drawing.Point(0, 0);
			this.btnAddTranslationPattern.Name = "btnAddTranslationPattern";
			this.btnAddTranslationPattern.Radius = 8;
			this.btnAddTranslationPattern.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.standard;
			this.btnAddTranslationPattern.Size = new System.Drawing.Size(22, 22);
			this.btnAddTranslationPattern.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.none;
			this.btnAddTranslationPattern.SplitDistance = 0;
			this.btnAddTranslationPattern.TabIndex = 47;
			this.btnAddTranslationPattern.Title = "";
			this.btnAddTranslationPattern.UseVisualStyleBackColor = true;
			this.btnAddTranslationPattern.Click += new System.EventHandler(this.btnAddTranslationPattern_Click);
			// 
			// btnRemoveTranslationPattern
			// 
			this.btnRemoveTranslationPattern.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.none;
			this.btnRemoveTranslationPattern.BackColor = System.Drawing.Color.Transparent;
			this.btnRemoveTranslationPattern.ColorBase = System.Drawing.Color.FromArgb(186, 209, 240);
			this.btnRemoveTranslationPattern.ColorBaseStroke = System.Drawing.Color.FromArgb(152, 187, 213);
			this.btnRemoveTranslationPattern.ColorOn = System.Drawing.Color.FromArgb(255, 214, 78);
			this.btnRemoveTranslationPattern.ColorOnStroke = System.Drawing.Color.FromArgb(196, 177, 118);
			this.btnRemoveTranslationPattern.ColorPress = System.Drawing.Color.FromArgb(255, 128, 0);
			this.btnRemoveTranslationPattern.ColorPressStroke = System.Drawing.Color.FromArgb(128, 64, 0);
			this.btnRemoveTranslationPattern.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnRemoveTranslationPattern.FadingSpeed = 20;
			this.btnRemoveTranslationPattern.FlatAppearance.BorderSize = 0;
			this.btnRemoveTranslationPattern.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRemoveTranslationPattern.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnRemoveTranslationPattern.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnRemoveTranslationPattern.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
			this.btnRemoveTranslationPattern.Image = Properties.Resources.back;
			this.btnRemoveTranslationPattern.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.top;
			this.btnRemoveTranslationPattern.ImageOffset = 2;
			this.btnRemoveTranslationPattern.IsPressed = false;
			this.btnRemoveTranslationPattern.KeepPress = false;
			this.btnRemoveTranslationPattern.Location = new System.Drawing.Point(0, 150);
			this.btnRemoveTranslationPattern.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnRemoveTranslationPattern.MenuPos = new System.Drawing.Point(0, 0);
			this.btnRemoveTranslationPattern.Name = "btnRemoveTranslationPattern";
			this.btnRemoveTranslationPattern.Radius = 8;
			this.btnRemoveTranslationPattern.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.standard;
			this.btnRemoveTranslationPattern.Size = new System.Drawing.Size(22, 22);
			this.btnRemoveTranslationPattern.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.none;
			this.btnRemoveTranslationPattern.SplitDistance = 0;
			this.btnRemoveTranslationPattern.TabIndex = 46;
			this.btnRemoveTranslationPattern.Title = "";
			this.btnRemoveTranslationPattern.UseVisualStyleBackColor = true;
			this.btnRemoveTranslationPattern.Click += new System.EventHandler(this.btnRemoveTranslationPattern_Click);
			// 
			// lvSelectedTranslationPattern
			// 
			this.lvSelectedTranslationPattern.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvSelectedTranslationPattern.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																											this.columnHeader3,
																											this.columnHeader4});
			this.lvSelectedTranslationPattern.FullRowSelect = true;
			this.lvSelectedTranslationPattern.GridLines = true;
			this.lvSelectedTranslationPattern.Location = new System.Drawing.Point(24, 32);
			this.lvSelectedTranslationPattern.Name = "lvSelectedTranslationPattern";
			this.lvSelectedTranslationPattern.Size = new System.Drawing.Size(231, 256);
			this.lvSelectedTranslationPattern.TabIndex = 15;
			this.lvSelectedTranslationPattern.UseCompatibleStateImageBehavior = false;
			this.lvSelectedTranslationPattern.View = System.Windows.Forms.View.Details;
			this.lvSelectedTranslationPattern.DoubleClick += new System.EventHandler(this.btnRemoveTranslationPattern_Click);
			this.lvSelectedTranslationPattern.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvTranslationPattern_ColumnClick);
			this.lvSelectedTranslationPattern.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvTranslationPattern_MouseDown);
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Pattern";
			this.columnHeader3.Width = 105;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Partition";
			this.columnHeader4.Width = 92;
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label3.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.ForeColor = System.Drawing.Color.White;
			this.label3.Location = new System.Drawing.Point(24, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(229, 16);
			this.label3.TabIndex = 14;
			this.label3.Text = "Selected Translation Pattern";
			// 
			// splitter2
			// 
			this.splitter2.Location = new System.Drawing.Point(233, 0);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(3, 302);
			this.splitter2.TabIndex = 34;
			this.splitter2.TabStop = false;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.label2);
			this.panel3.Controls.Add(this.lvTranslationPattern);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(233, 302);
			this.panel3.TabIndex = 33;
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label2.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.ForeColor = System.Drawing.Color.White;
			this.label2.Location = new System.Drawing.Point(16, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(217, 16);
			this.label2.TabIndex = 13;
			this.label2.Text = "Translation Pattern List";
			// 
			// lvTranslationPattern
			// 
			this.lvTranslationPattern.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvTranslationPattern.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									this.columnHeader5,
																									this.columnHeader6});
			this.lvTranslationPattern.FullRowSelect = true;
			this.lvTranslationPattern.GridLines = true;
			this.lvTranslationPattern.Location = new System.Drawing.Point(16, 32);
			this.lvTranslationPattern.Name = "lvTranslationPattern";
			this.lvTranslationPattern.Size = new System.Drawing.Size(217, 256);
			this.lvTranslationPattern.TabIndex = 8;
			this.lvTranslationPattern.UseCompatibleStateImageBehavior = false;
			this.lvTranslationPattern.View = System.Windows.Forms.View.Details;
			this.lvTranslationPattern.DoubleClick += new System.EventHandler(this.btnAddTranslationPattern_Click);
			this.lvTranslationPattern.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvTranslationPattern_ColumnClick);
			this.lvTranslationPattern.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvTranslationPattern_MouseDown);
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Pattern";
			this.columnHeader5.Width = 98;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Partition";
			this.columnHeader6.Width = 92;
			// 
			// tpTrunk
			// 
			this.tpTrunk.Controls.Add(this.btnAddTrunk);
			this.tpTrunk.Controls.Add(this.btnDeleteTrunk);
			this.tpTrunk.Controls.Add(this.label9);
			this.tpTrunk.Controls.Add(this.label10);
			this.tpTrunk.Controls.Add(this.lstSelectedTrunk);
			this.tpTrunk.Controls.Add(this.lstTrunk);
			this.tpTrunk.Location = new System.Drawing.Point(4, 22);
			this.tpTrunk.Name = "tpTrunk";
			this.tpTrunk.Size = new System.Drawing.Size(504, 302);
			this.tpTrunk.TabIndex = 5;
			this.tpTrunk.Text = "Trunk";
			// 
			// btnAddTrunk
			// 
			this.btnAddTrunk.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.none;
			this.btnAddTrunk.BackColor = System.Drawing.Color.Transparent;
			this.btnAddTrunk.ColorBase = System.Drawing.Color.FromArgb(186, 209, 240);
			this.btnAddTrunk.ColorBaseStroke = System.Drawing.Color.FromArgb(152, 187, 213);
			this.btnAddTrunk.ColorOn = System.Drawing.Color.FromArgb(255, 214, 78);
			this.btnAddTrunk.ColorOnStroke = System.Drawing.Color.FromArgb(196, 177, 118);
			this.btnAddTrunk.ColorPress = System.Drawing.Color.FromArgb(255, 128, 0);
			this.btnAddTrunk.ColorPressStroke = System.Drawing.Color.FromArgb(128, 64, 0);
			this.btnAddTrunk.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnAddTrunk.FadingSpeed = 20;
			this.btnAddTrunk.FlatAppearance.BorderSize = 0;
			this.btnAddTrunk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAddTrunk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnAddTrunk.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnAddTrunk.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
			this.btnAddTrunk.Image = Properties.Resources.forward;
			this.btnAddTrunk.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.top;
			this.btnAddTrunk.ImageOffset = 2;
			this.btnAddTrunk.IsPressed = false;
			this.btnAddTrunk.KeepPress = false;
			this.btnAddTrunk.Location = new System.Drawing.Point(230, 124);
			this.btnAddTrunk.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnAddTrunk.MenuPos = new System.Drawing.Point(0, 0);
			this.btnAddTrunk.Name = "btnAddTrunk";
			this.btnAddTrunk.Radius = 8;
			this.btnAddTrunk.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.standard;
			this.btnAddTrunk.Size = new System.Drawing.Size(22, 22);
			this.btnAddTrunk.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.none;
			this.btnAddTrunk.SplitDistance = 0;
			this.btnAddTrunk.TabIndex = 47;
			this.btnAddTrunk.Title = "";
			this.btnAddTrunk.UseVisualStyleBackColor = true;
			this.btnAddTrunk.Click += new System.EventHandler(this.btnDeviceAdd_Click);
			// 
			// btnDeleteTrunk
			// 
			this.btnDeleteTrunk.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.none;
			this.btnDeleteTrunk.BackColor = System.Drawing.Color.Transparent;
			this.btnDeleteTrunk.ColorBase = System.Drawing.Color.FromArgb(186, 209, 240);
			this.btnDeleteTrunk.ColorBaseStroke = System.Drawing.Color.FromArgb(152, 187, 213);
			this.btnDeleteTrunk.ColorOn = System.Drawing.Color.FromArgb(255, 214, 78);
			this.btnDeleteTrunk.ColorOnStroke = System.Drawing.Color.FromArgb(196, 177, 118);
			this.btnDeleteTrunk.ColorPress = System.Drawing.Color.FromArgb(255, 128, 0);
			this.btnDeleteTrunk.ColorPressStroke = System.Drawing.Color.FromArgb(128, 64, 0);
			this.btnDeleteTrunk.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDeleteTrunk.FadingSpeed = 20;
			this.btnDeleteTrunk.FlatAppearance.BorderSize = 0;
			this.btnDeleteTrunk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDeleteTrunk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDeleteTrunk.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnDeleteTrunk.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
			this.btnDeleteTrunk.Image = Properties.Resources.back;
			this.btnDeleteTrunk.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.top;
			this.btnDeleteTrunk.ImageOffset = 2;
			this.btnDeleteTrunk.IsPressed = false;
			this.btnDeleteTrunk.KeepPress = false;
			this.btnDeleteTrunk.Location = new System.Drawing.Point(230, 147);
			this.btnDeleteTrunk.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnDeleteTrunk.MenuPos = new System.Drawing.Point(0, 0);
			this.btnDeleteTrunk.Name = "btnDeleteTrunk";
			this.btnDeleteTrunk.Radius = 8;
			this.btnDeleteTrunk.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.standard;
			this.btnDeleteTrunk.Size = new System.Drawing.Size(22, 22);
			this.btnDeleteTrunk.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.none;
			this.btnDeleteTrunk.SplitDistance = 0;
			this.btnDeleteTrunk.TabIndex = 46;
			this.btnDeleteTrunk.Title = "";
			this.btnDeleteTrunk.UseVisualStyleBackColor = true;
			this.btnDeleteTrunk.Click += new System.EventHandler(this.btnDeviceDelete_Click);
			// 
			// label9
			// 
			this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label9.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.label9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label9.ForeColor = System.Drawing.Color.White;
			this.label9.Location = new System.Drawing.Point(256, 16);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(232, 16);
			this.label9.TabIndex = 17;
			this.label9.Text = "Selected Trunks";
			// 
			// label10
			// 
			this.label10.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.label10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label10.ForeColor = System.Drawing.Color.White;
			this.label10.Location = new System.Drawing.Point(16, 16);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(208, 16);
			this.label10.TabIndex = 16;
			this.label10.Text = "Trunk List";
			// 
			// lstSelectedTrunk
			// 
			this.lstSelectedTrunk.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lstSelectedTrunk.ContextMenu = this.cmDevice;
			this.lstSelectedTrunk.ItemHeight = 12;
			this.lstSelectedTrunk.Location = new System.Drawing.Point(256, 32);
			this.lstSelectedTrunk.Name = "lstSelectedTrunk";
			this.lstSelectedTrunk.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstSelectedTrunk.Size = new System.Drawing.Size(232, 244);
			this.lstSelectedTrunk.TabIndex = 15;
			this.lstSelectedTrunk.DoubleClick += new System.EventHandler(this.btnDeviceDelete_Click);
			this.lstSelectedTrunk.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstDeviceList_MouseDown);
			// 
			// cmDevice
			// 
			this.cmDevice.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.miDeviceProperties});
			// 
			// miDeviceProperties
			// 
			this.miDeviceProperties.Index = 0;
			this.miDeviceProperties.Text = "Properties";
			this.miDeviceProperties.Click += new System.EventHandler(this.miDeviceProperties_Click);
			// 
			// lstTrunk
			// 
			this.lstTrunk.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left);
			this.lstTrunk.ContextMenu = this.cmDevice;
			this.lstTrunk.ItemHeight = 12;
			this.lstTrunk.Location = new System.Drawing.Point(16, 32);
			this.lstTrunk.Name = "lstTrunk";
			this.lstTrunk.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstTrunk.Size = new System.Drawing.Size(208, 244);
			this.lstTrunk.TabIndex = 14;
			this.lstTrunk.DoubleClick += new System.EventHandler(this.btnDeviceAdd_Click);
			this.lstTrunk.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstDeviceList_MouseDown);
			// 
			// cmsTranslationPattern
			// 
			this.cmsTranslationPattern.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																								   this.miPatternProperties});
			this.cmsTranslationPattern.Name = "cmsTranslationPattern";
			this.cmsTranslationPattern.Size = new System.Drawing.Size(128, 26);
			// 
			// miPatternProperties
			// 
			this.miPatternProperties.Name = "miPatternProperties";
			this.miPatternProperties.Size = new System.Drawing.Size(127, 22);
			this.miPatternProperties.Text = "Properties";
			this.miPatternProperties.Click += new System.EventHandler(this.miPatternProperties_Click);
			// 
			// CallClassPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(528, 373);
			this.Controls.Add(this.tcPartitionAccessList);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CallClassPropertiesFrm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Partition Access List Properties";
			this.tcPartitionAccessList.ResumeLayout(false);
			this.tpGeneral.ResumeLayout(false);
			this.tpGeneral.PerformLayout();
			this.tpPartitionPreference.ResumeLayout(false);
			this.tpPhoneNumber.ResumeLayout(false);
			this.tpDevice.ResumeLayout(false);
			this.tpTranslationPattern.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.tpTrunk.ResumeLayout(false);
			this.cmsTranslationPattern.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region 일반 함수
		/// <summary>
		/// Clears lstPartition and refills it with every cmocPartition entry under the partitions
		/// path. Each entry must have a numeric cmatTag and a cn. Otherwise reading Value or
		/// parsing throws, and the error leaves through the rethrow.
		/// </summary>
		private void LoadPartitionList()
		{
			try
			{
				this.lstPartition.Items.Clear();

				// No other attributes filter the search, so partitions already in use elsewhere
				// are listed too.
				ArrayList arrEntry = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocPartition)", Common.PATH_PARTITIONS);

				for(int i=0; i<arrEntry.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)arrEntry[i];

					int nId = int.Parse(((CAttribute)oEntry.Attributes["cmatTag"]).Value);
					string sName = ((CAttribute)oEntry.Attributes["cn"]).Value;
					this.lstPartition.Items.Add(new ListObject(nId, sName, oEntry));
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Fills lvTranslationPattern with two columns, pattern string and partition name, for each
		/// translation pattern not yet linked to a call class.
		/// </summary>
		private void LoadTranslationRuleList()
		{
			try
			{
				string sName = "";
				string sTag = "";
				string sTagTmp = "";
				string[] sColumn = new string[2];

				// Only translation patterns not yet assigned to any call class are offered,
				// because of !(cmatCallClassId=*).
				string sFilter = "(&(cmatAddressT="+Define.EM_TRANSLATION_PATTERN.ToString()+")(!(cmatCallClassId=*))(objectClass=cmocAddress))";
				ArrayList arrEntry1 = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_TRANSLATION_PATTERN);
				for(int i=0; i<arrEntry1.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)arrEntry1[i];
					sTagTmp = "";
					// The tag stays a string and becomes the item's Id, which is carried along
					// when the item moves between the pattern lists.
					sTagTmp = ((CAttribute)oEntry.Attributes["cmatTag"]).Value;

					// A pattern entry without cmatAddressString throws here and stops the whole
					// load.
					sColumn[0] = ((CAttribute)oEntry.Attributes["cmatAddressString"]).Value;
					sColumn[1] = "";

					// The partition column stays blank when the pattern has no cmatPartitionId or
					// the tag is not a key of PartitionHash.
					if(oEntry.Attributes.ContainsKey("cmatPartitionId") == true)
					{
						string sPartitionTag = ((CAttribute)oEntry.Attributes["cmatPartitionId"]).Value;

						if(this.m_oRegPhoneNumbers.PartitionHash.ContainsKey(sPartitionTag) == true)
						{
							sColumn[1] = this.m_oRegPhoneNumbers.PartitionHash[sPartitionTag].ToString();
						}
					}

					MnmItem item = new MnmItem(sColumn, oEntry);
					item.Id = sTagTmp;
					this.lvTranslationPattern.Items.Add(item);
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Fills lstTrunk with trunk-type devices (gatekeeper, gateway proxy, gateway) that have no
		/// cmatCallClassId. Each device becomes a ListObject carrying its apatTag as id and its
		/// model type as list type.
		/// </summary>
		private void LoadDeviceList()
		{
			try
			{
				int nTag = 0;
				int nDevType = 0;
				string sName = "";

				// Only unassigned gatekeepers, gateway proxies and gateways are offered as trunks.
				// Errors here are only logged, so the dialog still opens with an empty trunk list.
				string sFilter = "(&(!(cmatCallClassId=*))(objectClass=cmocDevice)(|(apatModelT="+Define.MT_GATEKEEPER.ToString()+")(apatModelT="+Define.MT_GATEWAY_PROXY.ToString()+")(apatModelT="+Define.MT_GATEWAY.ToString()+")))";
				ArrayList arrEntry = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_DEVICES);

				for(int i=0; i<arrEntry.Count; i++)
				{
					// The values are reset for each entry, so a device without cn is listed with
					// an empty name instead of the previous device's name.
					nTag = 0;
					sName = "";
					nDevType = 0;

					CLdapEntry oEntry = (CLdapEntry)arrEntry[i];

					// apatTag and apatModelT are required and numeric. A device lacking either
					// throws and is only logged by the catch below, which also stops listing the
					// rest.
					nTag = int.Parse(((CAttribute)oEntry.Attributes["apatTag"]).Value);

					if(oEntry.Attributes.ContainsKey("cn") == true)
					{
						sName = ((CAttribute)oEntry.Attributes["cn"]).Value;
					}
					nDevType = int.Parse(((CAttribute)oEntry.Attributes["apatModelT"]).Value);

					ListObject oDevice = new ListObject(nTag, sName, oEntry);
					// The model type stored here is what miDeviceProperties_Click later switches
					// on to pick a properties dialog.
					oDevice.SetListType(nDevType);

					// The switch repeats the filter's three model types, so an entry of any other
					// type that the search returns is skipped.
					switch(nDevType)
					{
						case Define.MT_GATEKEEPER:
						case Define.MT_GATEWAY_PROXY:
						case Define.MT_GATEWAY:
						{
							this.lstTrunk.Items.Add(oDevice);
							break;
						}
					}
				}
			}
			catch(Exception ex)
			{
				weltedex.debug.DebugView.Debug.println(ex.ToString());
			}
		}


		/// <summary>
		/// Loads the addresses linked to this call class. Translation patterns go to the pattern
		/// list; all other address types go to the phone number list with partition and user
		/// columns. Every tag is recorded in m_oOldAddressHash, and a duplicate tag would throw
		/// from Hashtable.Add.
		/// </summary>
		private void LoadCallClassAddressList(string sCallClassId)
		{
			try
			{
				string sName = "";
				int nTag = 0;
				// Starts at EM_TERMINAL but is overwritten from cmatAddressT for every entry.
				int nTranslationT = Define.EM_TERMINAL;

				// Finds every address, of any type, whose cmatCallClassId equals this call class's
				// tag.
				string sFilter = "(&(cmatCallClassId="+sCallClassId+")(objectClass=cmocAddress))";
				ArrayList arrEntry = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_ADDRESSES);

				for(int i=0; i<arrEntry.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)arrEntry[i];

					// cmatTag, cmatAddressString and cmatAddressT are required. A missing or
					// non-numeric one throws and aborts the edit constructor.
					nTag = int.Parse(((CAttribute)oEntry.Attributes["cmatTag"]).Value);
					sName = ((CAttribute)oEntry.Attributes["cmatAddressString"]).Value;
					nTranslationT = int.Parse(((CAttribute)oEntry.Attributes["cmatAddressT"]).Value);

					if(nTranslationT == Define.EM_TRANSLATION_PATTERN)
					{
						// Two columns, pattern and partition, match the layout of
						// lvSelectedTranslationPattern and of the items built by
						// LoadTranslationRuleList.
						string[] sColumn = new string[2];
						sColumn[0] = sName;
						sColumn[1] = "";
						if(oEntry.Attributes.ContainsKey("cmatPartitionId") == true)
						{
							string sPartitionTag = ((CAttribute)oEntry.Attributes["cmatPartitionId"]).Value;

							if(this.m_oRegPhoneNumbers.PartitionHash.ContainsKey(sPartitionTag) == true)
							{
								sColumn[1] = this.m_oRegPhoneNumbers.PartitionHash[sPartitionTag].ToString();
							}
						}

						MnmItem item = new MnmItem(sColumn, oEntry);
						item.Id = nTag.ToString();
						this.lvSelectedTranslationPattern.Items.Add(item);
					}
					else
					{
						// Three columns: address string, partition name, and user name. The last
						// two stay empty when no lookup matches.
						string[] sColumn = new string[3];
						sColumn[0] = sName;
						sColumn[1] = "";

						if(oEntry.Attributes.ContainsKey("cmatPartitionId") == true)
						{
							string sPartitionTag = ((CAttribute)oEntry.Attributes["cmatPartitionId"]).Value;

							if(this.m_oRegPhoneNumbers.PartitionHash.ContainsKey(sPartitionTag) == true)
							{
								sColumn[1] = this.m_oRegPhoneNumbers.PartitionHash[sPartitionTag].ToString();
							}
						}

						sColumn[2] = "";
						// The user column is looked up in UserHash by the address's cmatuid value.
						if(oEntry.Attributes.ContainsKey("cmatuid") == true)
						{
							string sUserUID = ((CAttribute)oEntry.Attributes["cmatuid"]).Value;

							if(this.m_oRegPhoneNumbers.UserHash.ContainsKey(sUserUID) == true)
							{
								sColumn[2] = this.m_oRegPhoneNumbers.UserHash[sUserUID].ToString();
							}
						}

						MnmItem item = new MnmItem(sColumn, oEntry);
						item.Id = nTag.ToString();
						this.m_oRegPhoneNumbers.SelectedList.Items.Add(item);
					}

					m_oOldAddressHash.Add(nTag.ToString(), oEntry);

				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Loads the devices linked to this call class. Trunk types go to lstSelectedTrunk, and
		/// terminal types go to the terminal list.
		/// </summary>
		private void LoadCallClassDeviceList(string sCallClassId)
		{
			try
			{
				string sName = "";
				int nTag = 0;
				int nDevType = 0;

				// Unlike LoadDeviceList, this filter also takes the terminal types (CTI port,
				// phone, ATA, H.323 trunk), because linked terminals are loaded here as well.
				string sFilter = "(&(cmatCallClassId="+sCallClassId+")(objectClass=cmocDevice)(|(apatModelT="+Define.MT_GATEKEEPER.ToString()+")(apatModelT="+Define.MT_GATEWAY_PROXY.ToString()+")(apatModelT="+Define.MT_GATEWAY.ToString()+")(apatModelT="+Define.MT_CTI_PORT.ToString()+")(apatModelT="+Define.MT_PHONE.ToString()+")(apatModelT="+Define.MT_ATA.ToString()+")(apatModelT="+Define.MT_H323_TRUNK.ToString()+")))";
				ArrayList arrEntry = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, Common.PATH_DEVICES);

				for(int i=0; i<arrEntry.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)arrEntry[i];

					nTag = int.Parse(((CAttribute)oEntry.Attributes["apatTag"]).Value);

					if(oEntry.Attributes.ContainsKey("cn") == true)
					{
						sName = ((CAttribute)oEntry.Attributes["cn"]).Value;
					}
					nDevType = int.Parse(((CAttribute)oEntry.Attributes["apatModelT"]).Value);

					ListObject oDevice = new ListObject(nTag, sName, oEntry);
					oDevice.SetListType(nDevType);

					// Every model type the filter admits falls into one of the two case groups.
					// Both groups are recorded in m_oOldDeviceHash below.
					switch(nDevType)
					{
						case Define.MT_GATEKEEPER:
						case Define.MT_GATEWAY_PROXY:
						case Define.MT_GATEWAY:
						{
							this.lstSelectedTrunk.Items.Add(oDevice);

							break;
						}
						case Define.MT_PHONE:
						case Define.MT_ATA:
						case Define.MT_CTI_PORT:
						case Define.MT_H323_TRUNK:
						{
							string[] sColumn = new string[3];
							sColumn[0] = sName;
							// The type column comes from Common.GetTerminalTypeName for the entry.
							sColumn[1] = Common.GetTerminalTypeName(oEntry);

							// apatModel is taken to be "key=value,...". The text between the first
							// '=' and the first ',' is shown, e.g. "cn=X100,ou=m" gives "X100". A
							// value without a ',' throws here.
							string sModel = ((CAttribute)oEntry.Attributes["apatModel"]).Value;
							sModel = sModel.Substring(0,sModel.IndexOf(','));
							sModel = sModel.Substring(sModel.IndexOf('=')+1);
							sColumn[2] = sModel;

							MnmItem item = new MnmItem(sColumn, oEntry);
							item.Id = nTag.ToString();
							this.m_oRegTerminals.SelectedList.Items.Add(item);

							break;
						}
					}

					m_oOldDeviceHash.Add(nTag.ToString(), oEntry);
		
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		   
		}
		#endregion

		#region private boolean IsValidateInputField() 입력된 데이터의 정합성을 체크하는 함수
		/// <summary>
		///  @brief : 입력된 데이터의 정합성을 체크하는 함수
		/// </summary>
		private bool IsValidateInputField() 
		{
			// The checks run in order, and the first failure shows a warning, moves focus or the
			// tab, and returns false.
			if(this.tbCallClassName.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to partition access list name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbCallClassName.Focus();
				return false;
			}

			// Common.IsSpecificChar decides which characters are rejected, and the message lists
			// them for the user.
			if(Common.IsSpecificChar(this.tbCallClassName.Text) == true)
			{
				MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a partition access list name!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbCallClassName.Focus();
				return false;
			}

			// An empty preference list is rejected, which guarantees the partition text built in
			// btnOk_Click is never empty.
			if(this.lstSelectedPartition.Items.Count == 0)
			{
				MessageBox.Show(this, "Please select to partition preference.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tcPartitionAccessList.SelectedTab = this.tpPartitionPreference;
				return false;
			}

			// The duplicate name check is skipped when the name is unchanged, so an existing entry
			// can be saved under its own name.
			if(m_sOldName.CompareTo(this.tbCallClassName.Text) != 0 
				&& Common.IsDuplicateName(((DServer)m_oServerNode.DS).Ldap, Common.PATH_CALLCLASSES, "cn", this.tbCallClassName.Text) == true)
			{
				MessageBox.Show(this, "Already exist same name '"+this.tbCallClassName.Text+"'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbCallClassName.Focus();
				return false;
			}

			return true;
		}
		#endregion

		#region ToolBar Button Event
		/// <summary>
		/// Validates the input, writes the call class entry (created in add mode, updated in modify
		/// mode), updates the parent list row, then links and unlinks addresses and devices. On
		/// success the dialog closes.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			Hashtable oPropertiesHash;

			try
			{
				// The wait cursor is restored in the finally block on every path, including early
				// returns and exceptions.
				this.Cursor = Cursors.WaitCursor;
				// When validation fails nothing is written and the dialog stays open.
				if(this.IsValidateInputField() == true)
				{
					// Nothing changed, so the dialog closes without writing anything.
					if(Common.isChangedControl(this) == false)
					{
						// Common.isChangedControl is given the whole form, so a change in any
						// tracked control counts.
						this.Close();
						return;
					}

					// Collects only the attributes to write. In modify mode, attributes left out
					// of this table are untouched by setPropertyMultiValue.
					oPropertiesHash = new Hashtable();

					// Common.isUpdateAttribute decides per control, given the current mode,
					// whether that control's attribute is written.
					if(Common.isUpdateAttribute(m_oContentType, this.tbCallClassName))
					{
						oPropertiesHash.Add("cn", new CAttribute("cn", this.tbCallClassName.Text, true));
					}
					if(Common.isUpdateAttribute(m_oContentType, this.tbDescription))
					{
						if(this.tbDescription.Text.Length > 0)
						{
							oPropertiesHash.Add("description", new CAttribute("description", this.tbDescription.Text, false));
						}
						else if(m_oContentType == ContentType.ctModify)
						{
							// In modify mode an emptied description is sent as a delete. In add
							// mode an empty description is simply not written.
							oPropertiesHash.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
						}
					}
					// The partition order in the list is the stored preference order. Tags are
					// joined with '/', e.g. tags 3, 7, 2 become "3/7/2". The constructor splits
					// this same format on '/'.
					if(Common.isUpdateAttribute(m_oContentType, this.lstSelectedPartition))
					{
						StringBuilder sbPartitionId = new StringBuilder();

						for(int i=0; i<this.lstSelectedPartition.Items.Count; i++)
						{
							ListObject oPartition = (ListObject)this.lstSelectedPartition.Items[i];

							if(i > 0)
							{
								sbPartitionId.Append("/");
							}

							sbPartitionId.Append(oPartition.GetId());
						}

						oPropertiesHash.Add("cmatPartitionList", new CAttribute("cmatPartitionList", sbPartitionId.ToString(), false));
					}

					// Add path: a new cmatTag is taken from the directory and the entry is
					// created. The form then switches to ctModify with the new DN and tag, so the
					// link-update steps below use this tag.
					if(m_oContentType == ContentType.ctAdd)
					{
						// getUid returns the new tag as a string. It is parsed to int, so a
						// non-numeric result throws before any entry is created.
						string sUid   = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.PATH_CALLCLASSES, "(cmatTag=*)", "cmatTag");
						ArrayList arrUid = new ArrayList();
						arrUid.Add(int.Parse(sUid));

						// The tag is stored as an int in an ArrayList, so the attribute carries a
						// numeric value rather than the string form.
						oPropertiesHash.Add("cmatTag", new CAttribute("cmatTag", arrUid, true));

						// The new entry is named by cmatTag under the call classes path, and
						// carries everything collected in oPropertiesHash.
						CLdapEntry oEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_CALLCLASSES, "cmatTag", sUid, "cmocCallClass", oPropertiesHash);
						m_oContentType = ContentType.ctModify;
						m_sCurrentPath = oEntry.getDn();
						m_sCmatTag = sUid;

						if(m_frame != null)
						{
							// Four cells, in order: row number, name, partition names joined by ",
							// ", and description.
							string[] sCellValue = new string[4];
							// The new row's number is its position as the last row, counted from
							// 1.
							sCellValue[0] = (m_frame.GetListControl().Items.Count + 1).ToString();
							sCellValue[1] = this.tbCallClassName.Text;

							string sPartition = "";

							for(int i=0; i<this.lstSelectedPartition.Items.Count; i++)
							{
								ListObject oPartition = (ListObject)this.lstSelectedPartition.Items[i];

								sPartition += oPartition.ToString() + ", ";
							}

							// The trailing ", " is trimmed. With no partitions the cell is left
							// unset, but validation already requires at least one partition.
							if(sPartition.Length > 0)
							{
								sCellValue[2] = sPartition.Substring(0,sPartition.Length-2);
							}

							sCellValue[3] = this.tbDescription.Text;

							m_frame.GetListControl().Items.Add(new MnmItem(sCellValue, oEntry));
						}
					}
					else if(m_oContentType == ContentType.ctModify)
					{
						ArrayList arrRemoveProperty = new ArrayList();
						// cmatPartitionId is removed from the call class entry on every modify
						// save, before the collected properties are written.
						arrRemoveProperty.Add("cmatPartitionId");

						if(arrRemoveProperty.Count > 0)
						{
							((DServer)m_oServerNode.DS).Ldap.removeProperties(m_sCurrentPath, arrRemoveProperty);
						}

						((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, oPropertiesHash);

						if(m_frame != null)
						{
							// The row being edited is taken to be the first selected row of the
							// parent list.
							MnmItem item = (MnmItem)m_frame.GetListControl().SelectedItems[0];

							// SubItems 1 to 3 match the name, partitions and description cells
							// built in the add path.
							item.SubItems[1].Text = this.tbCallClassName.Text;

							string sPartition = "";

							for(int i=0; i<this.lstSelectedPartition.Items.Count; i++)
							{
								ListObject oPartition = (ListObject)this.lstSelectedPartition.Items[i];

								sPartition += oPartition.ToString() + ", ";
							}

							if(sPartition.Length > 0)
							{
								item.SubItems[2].Text = sPartition.Substring(0,sPartition.Length-2);
							}

							item.SubItems[3].Text = this.tbDescription.Text;
						}
					}

					// Marks the call classes path as modified once the entry itself has been
					// written. Address links follow it, and the addresses path gets its own mark
					// further on.
					Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_CALLCLASSES);

					// A failure to unlink one address is swallowed so the remaining entries are
					// still processed; the add loops below have no such guard, so one failing add
					// aborts the rest.
					for(int i=0; i<m_oRegPhoneNumbers.SelectedList.RemoveItems.Count; i++)
					{
						// RemoveItems holds phone numbers present at load time that are no longer
						// selected. Only this call class's tag value is removed from their
						// cmatCallClassId.
						MnmItem oEntry = (MnmItem)m_oRegPhoneNumbers.SelectedList.RemoveItems[i];
						try
						{
							((DServer)this.m_oServerNode.DS).Ldap.removeOneProperty(oEntry.Entry.getDn(), "cmatCallClassId", this.m_sCmatTag);
						}
						catch(Exception ex)
						{
							string sTemp = ex.Message;
						}
					}

					for(int i=0; i<this.lvSelectedTranslationPattern.RemoveItems.Count; i++)
					{
						MnmItem oEntry = (MnmItem)this.lvSelectedTranslationPattern.RemoveItems[i];
						try
						{
							((DServer)this.m_oServerNode.DS).Ldap.removeOneProperty(oEntry.Entry.getDn(), "cmatCallClassId", this.m_sCmatTag);
						}
						catch(Exception ex)
						{
							string sTemp = ex.Message;
						}
					}

					// One attribute table, cmatCallClassId set to this call class's tag, is reused
					// for every newly selected address and pattern.
					Hashtable hsPart = new Hashtable();
					hsPart.Add("cmatCallClassId", new CAttribute("cmatCallClassId", this.m_sCmatTag, false));

					// An exception from any of these writes is not caught here. It reaches the
					// outer catch, which skips all later steps, including the device links.
					for(int i=0; i<this.m_oRegPhoneNumbers.SelectedList.NewItems.Count; i++)
					{
						MnmItem oEntry = (MnmItem)this.m_oRegPhoneNumbers.SelectedList.NewItems[i];
						((DServer)this.m_oServerNode.DS).Ldap.setPropertyMultiValue(oEntry.Entry.getDn(), hsPart);
					}

					for(int i=0; i<this.lvSelectedTranslationPattern.NewItems.Count; i++)
					{
						MnmItem oEntry = (MnmItem)this.lvSelectedTranslationPattern.NewItems[i];
						((DServer)this.m_oServerNode.DS).Ldap.setPropertyMultiValue(oEntry.Entry.getDn(), hsPart);
					}

					// Marks the addresses path as modified after the address and pattern links
					// have been written.
					Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);

					// arrNo is shared by the terminal and trunk loops. In the add loops it is not
					// reset per item, so an entry without cmatTerminalRef reuses the previous
					// entry's references.
					ArrayList arrNo = new ArrayList();
					// Terminals removed from the selection are unlinked, along with the DNs in
					// their cmatTerminalRef. A failure is logged with the terminal's DN and the
					// loop goes on.
					for (int i=0; i<m_oRegTerminals.SelectedList.RemoveItems.Count; i++) 
					{
						MnmItem oEntry = (MnmItem)m_oRegTerminals.SelectedList.RemoveItems[i];
						try
						{
							// Every DN in cmatTerminalRef is unlinked too, each under its own try,
							// before the terminal entry itself.
							if(oEntry.Entry.Attributes.ContainsKey("cmatTerminalRef") == true)
							{
								arrNo = ((CAttribute)oEntry.Entry.Attributes["cmatTerminalRef"]).getValues();
								for(int j=0; j<arrNo.Count; j++)
								{
									try
									{
										((DServer)this.m_oServerNode.DS).Ldap.removeOneProperty(arrNo[j].ToString(), "cmatCallClassId", this.m_sCmatTag);
									}
									catch(Exception ex)
									{
										string sTemp = ex.Message;
									}
								}
							}
							((DServer)this.m_oServerNode.DS).Ldap.removeOneProperty(oEntry.Entry.getDn(), "cmatCallClassId", this.m_sCmatTag);
						}
						catch(Exception ex)
						{
							string sTemp = ex.Message;
							weltedex.debug.DebugView.Debug.println("dn: "+oEntry.Entry.getDn() + " , " + sTemp);
						}
					}

					// Trunks removed from the selection are unlinked in the same way. Each is a
					// ListObject, not an MnmItem, because the trunk lists are list boxes.
					for (int i=0; i<this.lstSelectedTrunk.RemoveItems.Count; i++) 
					{
						ListObject oEntry = (ListObject)lstSelectedTrunk.RemoveItems[i];
						try
						{
							// Only the first value of cmatTerminalRef is read here as a single DN.
							// It is unlinked only after the trunk's own removal succeeds.
							string dnChild = "";
							if(oEntry.Entry.Attributes.ContainsKey("cmatTerminalRef") == true)
							{
								dnChild = ((CAttribute)oEntry.Entry.Attributes["cmatTerminalRef"]).Value;
							}
							((DServer)this.m_oServerNode.DS).Ldap.removeOneProperty(oEntry.Entry.getDn(), "cmatCallClassId", this.m_sCmatTag);
							if (dnChild.Length > 0) {
								try
								{
									((DServer)this.m_oServerNode.DS).Ldap.removeOneProperty(dnChild, "cmatCallClassId", this.m_sCmatTag);
								}
								catch(Exception ex)
								{
									string sTemp = ex.Message;
								}
							}
						}
						catch(Exception ex)
						{
							string sTemp = ex.Message;
							weltedex.debug.DebugView.Debug.println("dn : "+oEntry.Entry.getDn()+", "+sTemp);
						}
					}


					// arrNo is cleared here so the add loops start without references left from
					// the removal loops.
					Hashtable hsPart2 = new Hashtable();
					arrNo.Clear();
					// Same content as hsPart. Both the terminal and trunk add loops use it.
					hsPart2.Add("cmatCallClassId", new CAttribute("cmatCallClassId", this.m_sCmatTag, false));

					// Each newly selected terminal is linked before its referenced DNs. A failure
					// on the terminal itself throws to the outer catch, while failures on
					// referenced DNs are only logged.
					for(int i=0; i<this.m_oRegTerminals.SelectedList.NewItems.Count; i++)
					{
						MnmItem oEntry = (MnmItem)m_oRegTerminals.SelectedList.NewItems[i];
						if(oEntry.Entry.Attributes.ContainsKey("cmatTerminalRef") == true)
						{
							arrNo = ((CAttribute)oEntry.Entry.Attributes["cmatTerminalRef"]).getValues();
						}

						((DServer)this.m_oServerNode.DS).Ldap.setPropertyMultiValue(oEntry.Entry.getDn(), hsPart2);
						for(int j=0; j<arrNo.Count; j++)
						{
							try
							{
								((DServer)this.m_oServerNode.DS).Ldap.setPropertyMultiValue(arrNo[j].ToString(), hsPart2);
							}
							catch(Exception ex)
							{
								weltedex.debug.DebugView.Debug.println("error dn="+arrNo[j].ToString()+"\r\n"+ex.ToString());
							}
						}
					}

					// Newly selected trunks are linked the same way as terminals, including every
					// DN listed in cmatTerminalRef.
					for(int i=0; i<this.lstSelectedTrunk.NewItems.Count; i++)
					{
						ListObject oEntry = (ListObject)lstSelectedTrunk.NewItems[i];
						if(oEntry.Entry.Attributes.ContainsKey("cmatTerminalRef") == true)
						{
							arrNo = ((CAttribute)oEntry.Entry.Attributes["cmatTerminalRef"]).getValues();
						}

						((DServer)this.m_oServerNode.DS).Ldap.setPropertyMultiValue(oEntry.Entry.getDn(), hsPart2);
						for(int j=0; j<arrNo.Count; j++)
						{
							try
							{
								((DServer)this.m_oServerNode.DS).Ldap.setPropertyMultiValue(arrNo[j].ToString(), hsPart2);
							}
							catch(Exception ex)
							{
								weltedex.debug.DebugView.Debug.println("error dn="+arrNo[j].ToString()+"\r\n"+ex.ToString());
							}
						}
					}

					// Reached only when every step above completed. Any uncaught exception jumps
					// to the catch block, so the dialog stays open.
					this.Close();
				}
			}
			catch (Exception ex)
			{
				weltedex.debug.DebugView.Debug.println(ex.ToString());
				// The raw exception message is shown to the user before the restart call below.
				MessageBox.Show(ex.Message);

				// On any failure the message is shown and then passed to TimeoutRestart together
				// with the server node.
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// btnCancel is also the form's CancelButton with DialogResult Cancel, so Esc ends the
		/// dialog the same way, and nothing is written.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion

		/// <summary>
		/// Opens the phone-address or translation-pattern properties dialog for the selected item
		/// of the list the menu was opened on. Other list types open nothing.
		/// </summary>
		private void miPhoneNumberProperties_Click(object sender, System.EventArgs e)
		{
			ListObject oTerminal = null;
			// SourceControl is cast to ListBox and its selection to ListObject. Any other control
			// or item type throws here.
			oTerminal = (ListObject)((ListBox)this.cmPhoneNumber.SourceControl).SelectedItem;

			if(oTerminal != null)
			{
				if (oTerminal.GetListType() == Define.EM_TERMINAL)
				{
					PhoneAddressPropertiesFrm f1 = new PhoneAddressPropertiesFrm(null, m_oServerNode, oTerminal.Entry.getDn());
					f1.ShowDialog(this);
				}
				else if (oTerminal.GetListType() == Define.EM_TRANSLATION_PATTERN)
				{
					TranslationPatternPropertiesFrm f1 = new TranslationPatternPropertiesFrm(null, m_oServerNode, oTerminal.Entry.getDn());
					f1.ShowDialog(this);
				}
			}
		}

		/// <summary>
		/// Enables the phone number Properties item only while the list box has a selected item.
		/// Exceptions from the casts are ignored.
		/// </summary>
		private void lstPhoneAddress_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				ListObject oTerminal = (ListObject)((ListBox)sender).SelectedItem;
				if(oTerminal != null)
				{
					miPhoneNumberProperties.Enabled = true;
				}
				else
				{
					miPhoneNumberProperties.Enabled = false;
				}
			}
			catch(Exception ex)
			{
			}
		}

		/// <summary>
		/// Bound to the add button and to double-clicking lstPartition. It moves every selected
		/// partition to the end of lstSelectedPartition, in selection order.
		/// </summary>
		private void btnAddPartition_Click(object sender, System.EventArgs e)
		{
			if(this.lstPartition.SelectedItems.Count > 0)
			{
				// The loop always takes index 0 because removing an item shrinks SelectedItems. A
				// new ListObject is added in place of the old one, so list membership changes are
				// tracked.
				while(this.lstPartition.SelectedItems.Count > 0)
				{
					ListObject oPartition = (ListObject)this.lstPartition.SelectedItems[0];
					// The copy keeps the id, display text and entry. That is all the save step and
					// miProperties_Click need.
					ListObject oTmp = new ListObject(oPartition.GetId(), oPartition.ToString());
					oTmp.Entry = oPartition.Entry;

					this.lstSelectedPartition.Items.Add(oTmp);
					this.lstPartition.Items.Remove(oPartition);
				}
			}
			else
			{
				MessageBox.Show(this, "Select to partitions.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Bound to the remove button and to double-clicking lstSelectedPartition. It moves the
		/// selected partitions back to the end of lstPartition, so the source list order is not
		/// kept.
		/// </summary>
		private void btnDeletePartition_Click(object sender, System.EventArgs e)
		{
			if(this.lstSelectedPartition.SelectedItems.Count > 0)
			{
				while(this.lstSelectedPartition.SelectedItems.Count > 0)
				{
					ListObject oPartition = (ListObject)this.lstSelectedPartition.SelectedItems[0];
					ListObject oTmp = new ListObject(oPartition.GetId(), oPartition.ToString());
					oTmp.Entry = oPartition.Entry;

					this.lstPartition.Items.Add(oTmp);
					this.lstSelectedPartition.Items.Remove(oPartition);
				}
			}
			else
			{
				MessageBox.Show(this, "Select route list.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void btnUp_Click(object sender, System.EventArgs e)
		{
			// Index 0 cannot move up. The swap keeps the preference order that is written out as
			// cmatPartitionList.
			if(this.lstSelectedPartition.SelectedIndex > 0)
			{
				int nIdx = this.lstSelectedPartition.SelectedIndex;
				ListObject ItemTmp = (ListObject)this.lstSelectedPartition.SelectedItem;

				// Example: with [A, B, C] and C selected at index 2, the list becomes [A, C, B],
				// and selection moves to index 1 so repeated clicks keep moving C.
				this.lstSelectedPartition.Items[nIdx] = (ListObject)this.lstSelectedPartition.Items[nIdx-1];
				this.lstSelectedPartition.Items[nIdx-1] = ItemTmp;

				// Only the item at SelectedIndex moves. ClearSelected drops any other items
				// selected in this multi-select list.
				this.lstSelectedPartition.ClearSelected();
				this.lstSelectedPartition.SelectedIndex = nIdx - 1;
			}
		}

		private void btnDown_Click(object sender, System.EventArgs e)
		{
			// The last item cannot move down. A SelectedIndex of -1, meaning nothing is selected,
			// is excluded as well.
			if(this.lstSelectedPartition.SelectedIndex >= 0 && this.lstSelectedPartition.SelectedIndex < this.lstSelectedPartition.Items.Count-1)
			{
				int nIdx = this.lstSelectedPartition.SelectedIndex;
				ListObject ItemTmp = (ListObject)this.lstSelectedPartition.SelectedItem;

				// Example: with [A, B, C] and A selected at index 0, the list becomes [B, A, C],
				// and selection follows A to index 1.
				this.lstSelectedPartition.Items[nIdx] = (ListObject)this.lstSelectedPartition.Items[nIdx+1];
				this.lstSelectedPartition.Items[nIdx+1] = ItemTmp;

				this.lstSelectedPartition.ClearSelected();
				this.lstSelectedPartition.SelectedIndex = nIdx + 1;
			}
		}

		/// <summary>
		/// Opens PartitionPropertiesFrm modally for the chosen partition. Its result is not read
		/// and neither list is refreshed afterwards.
		/// </summary>
		private void miProperties_Click(object sender, System.EventArgs e)
		{
			ListObject oPartition = null;

			// The context menu is shared by both partition lists, so focus decides which selection
			// to open.
			if(this.lstPartition.Focused == true)
			{
				oPartition = (ListObject)this.lstPartition.SelectedItem;
			}
			else
			{
				oPartition = (ListObject)this.lstSelectedPartition.SelectedItem;
			}

			if(oPartition != null)
			{
				PartitionPropertiesFrm f1 = new PartitionPropertiesFrm(null, m_oServerNode, oPartition.Entry.getDn());
				f1.ShowDialog(this);
			}
		}

		/// <summary>
		/// Shared by both partition lists. It enables Properties only when the list that was
		/// clicked has a selected item, and ignores exceptions from the casts.
		/// </summary>
		private void lstPartition_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				ListObject oPartition = (ListObject)((ListBox)sender).SelectedItem;
				if(oPartition != null)
				{
					this.miProperties.Enabled = true;
				}
				else
				{
					this.miProperties.Enabled = false;
				}
			}
			catch(Exception ex)
			{
			}
		}

		/// <summary>
		/// Moves selected trunks from lstTrunk into lstSelectedTrunk. The pair is chosen from the
		/// sender's parent, so it serves both the button and a double-click on the list.
		/// </summary>
		private void btnDeviceAdd_Click(object sender, EventArgs e)
		{
			ListBox srcList = null;
			ListBox destList = null;
			String tagName = "";
			// The sender is a button or a list box. In either case its parent's name picks the
			// list pair, and only the trunk page is mapped. Any other parent leaves srcList null.
			try {
				// A sender that is not a Button raises InvalidCastException, and the handler then
				// reads it as a ListBox.
				tagName = ((Button)sender).Parent.Name;
			}
			catch (InvalidCastException ice) {
				tagName = ((ListBox)sender).Parent.Name;
			}
			if(tagName.CompareTo(this.tpTrunk.Name) == 0)
			{
				srcList = this.lstTrunk;
				destList = this.lstSelectedTrunk;
			}

			// Selected trunks are moved into lstSelectedTrunk as new objects that keep the same
			// entry and model type.
			if(srcList.SelectedItems.Count > 0)
			{
				while(srcList.SelectedItems.Count > 0)
				{
					ListObject oDevice = (ListObject)srcList.SelectedItems[0];
					ListObject oTmp = new ListObject(oDevice.GetId(), oDevice.ToString());
					oTmp.Entry = oDevice.Entry;
					// The model type is copied so miDeviceProperties_Click can still pick the
					// right dialog for the moved item.
					oTmp.SetListType(oDevice.GetListType());

					destList.Items.Add(oTmp);
					srcList.Items.Remove(oDevice);
				}
			}
			else
			{
				MessageBox.Show(this, "Select to devices.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// The reverse of btnDeviceAdd_Click. It moves the selected items from lstSelectedTrunk
		/// back to the end of lstTrunk, with the same parent-name lookup.
		/// </summary>
		private void btnDeviceDelete_Click(object sender, EventArgs e)
		{
			ListBox srcList = null;
			ListBox destList = null;
			String tagName = "";
			try {
				tagName = ((Button)sender).Parent.Name;
			}
			catch (InvalidCastException ice) {
				tagName = ((ListBox)sender).Parent.Name;
			}
			if(tagName.CompareTo(this.tpTrunk.Name) == 0)
			{
				srcList = this.lstTrunk;
				destList = this.lstSelectedTrunk;
			}

			if(destList.SelectedItems.Count > 0)
			{
				while(destList.SelectedItems.Count > 0)
				{
					ListObject oDevice = (ListObject)destList.SelectedItems[0];
					ListObject oTmp = new ListObject(oDevice.GetId(), oDevice.ToString());
					oTmp.Entry = oDevice.Entry;
					oTmp.SetListType(oDevice.GetListType());

					srcList.Items.Add(oTmp);
					destList.Items.Remove(oDevice);
				}
			}
			else
			{
				MessageBox.Show(this, "Select device list.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Opens the properties dialog matching the device's model type for the selection in
		/// whichever trunk list the menu was opened on.
		/// </summary>
		private void miDeviceProperties_Click(object sender, EventArgs e)
		{
			ListObject oDevice = null;
			oDevice = (ListObject)((ListBox)this.cmDevice.SourceControl).SelectedItem;

			if(oDevice != null)
			{
				// Model types without a case here, such as H.323 trunk, open no dialog.
				switch (oDevice.GetListType()) {
					case Define.MT_GATEKEEPER :
					{
						GatekeeperPropertiesFrm oFrm = new GatekeeperPropertiesFrm(null, this.m_oServerNode, oDevice.Entry.getDn());
						oFrm.ShowDialog(this);
						break;
					}
					case Define.MT_PHONE :
					case Define.MT_ATA :
					case Define.MT_CTI_PORT :
					{
						DevicePropertiesFrm oFrm = new DevicePropertiesFrm(null, this.m_oServerNode, oDevice.Entry.getDn() , "");
						oFrm.ShowDialog(this);
						break;
					}
					case Define.MT_GATEWAY_PROXY :
					{
						ProxyServerPropertiesFrm oFrm = new ProxyServerPropertiesFrm(null, this.m_oServerNode, oDevice.Entry.getDn());
						oFrm.ShowDialog(this);
						break;
					}
					case Define.MT_GATEWAY :
					{
						TrunkGatewayPropertiesFrm oFrm = new TrunkGatewayPropertiesFrm(null, this.m_oServerNode, oDevice.Entry.getDn());
						oFrm.ShowDialog(this);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Shared by both trunk lists. It enables the device Properties item only while the clicked
		/// list has a selected item, and ignores cast errors.
		/// </summary>
		private void lstDeviceList_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				ListObject oDevice = (ListObject)((ListBox)sender).SelectedItem;
				if(oDevice != null)
				{
					this.miDeviceProperties.Enabled = true;
				}
				else
				{
					this.miDeviceProperties.Enabled = false;
				}
			}
			catch(Exception ex)
			{
			}
		}

		/// <summary>
		/// The sort direction toggles with each click, and both pattern lists share this one
		/// comparer state.
		/// </summary>
		private void lvTranslationPattern_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// The clicked column index picks which sub-item the comparer reads. bNumeric is false
			// for both columns, pattern and partition.
			this.m_oComparer.Column = e.Column;
			this.m_oComparer.bNumeric = false;

			// Determine what the last sort order was and change it.
			if (this.m_oComparer.SortingType == SortOrder.Ascending)
			{
				this.m_oComparer.SortingType = SortOrder.Descending;
			}
			else
			{
				this.m_oComparer.SortingType = SortOrder.Ascending;
			}

			// Set the ListViewItemSorter property to the comparer.
			((weltedex.share.control.CListView)sender).ListViewItemSorter = this.m_oComparer;
			// Call the sort method to manually sort.
			((weltedex.share.control.CListView)sender).Sort();
		}

		/// <summary>
		/// GetItemAt tests the item under the mouse pointer, not the current selection, so clicking
		/// empty space disables Properties.
		/// </summary>
		private void lvTranslationPattern_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				MnmItem oPattern = (MnmItem)((weltedex.share.control.CListView)sender).GetItemAt(e.X, e.Y);
				if(oPattern != null)
				{
					this.miPatternProperties.Enabled = true;
				}
				else
				{
					this.miPatternProperties.Enabled = false;
				}
			}
			catch(Exception ex)
			{
			}
		}

		/// <summary>
		/// Opens TranslationPatternPropertiesFrm modally for the first selected row of the list the
		/// strip was opened on. The lists are not refreshed afterwards.
		/// </summary>
		private void miPatternProperties_Click(object sender, EventArgs e)
		{
			MnmItem oItem = null;
			// This is indexed without a count check, so it relies on a selected row being present
			// when the menu opens.
			oItem = (MnmItem)((weltedex.share.control.CListView)this.cmsTranslationPattern.SourceControl).SelectedItems[0];

			if(oItem != null)
			{
				TranslationPatternPropertiesFrm f1 = new TranslationPatternPropertiesFrm(null, m_oServerNode, oItem.Entry.getDn());
				f1.ShowDialog(this);
			}
		}

		/// <summary>
		/// Bound to the add button and to double-clicking lvTranslationPattern. With nothing
		/// selected the loop does nothing and, unlike the partition buttons, shows no warning.
		/// </summary>
		private void btnAddTranslationPattern_Click(object sender, EventArgs e)
		{
			// Copies keep the same entry and Id, so saving links or unlinks the same directory
			// entry.
			while(this.lvTranslationPattern.SelectedItems.Count > 0)
			{
				MnmItem oPattern = (MnmItem)this.lvTranslationPattern.SelectedItems[0];

				string[] sColumn = new string[2];
				// The shown texts are copied from the old item, not rebuilt from the entry, so the
				// partition column keeps whatever was shown at load time.
				sColumn[0] = oPattern.SubItems[0].Text;
				sColumn[1] = oPattern.SubItems[1].Text;

				MnmItem oTmp = new MnmItem(sColumn, oPattern.Entry);
				oTmp.Id = oPattern.Id;

				this.lvSelectedTranslationPattern.Items.Add(oTmp);
				this.lvTranslationPattern.Items.Remove(oPattern);
			}
		}

		/// <summary>
		/// Bound to the remove button and to double-clicking lvSelectedTranslationPattern. It moves
		/// selected patterns back to the end of lvTranslationPattern.
		/// </summary>
		private void btnRemoveTranslationPattern_Click(object sender, EventArgs e)
		{
			while(this.lvSelectedTranslationPattern.SelectedItems.Count > 0)
			{
				MnmItem oPattern = (MnmItem)this.lvSelectedTranslationPattern.SelectedItems[0];

				string[] sColumn = new string[2];
				sColumn[0] = oPattern.SubItems[0].Text;
				sColumn[1] = oPattern.SubItems[1].Text;

				MnmItem oTmp = new MnmItem(sColumn, oPattern.Entry);
				oTmp.Id = oPattern.Id;

				this.lvTranslationPattern.Items.Add(oTmp);
				this.lvSelectedTranslationPattern.Items.Remove(oPattern);
			}
		}
	}
}
