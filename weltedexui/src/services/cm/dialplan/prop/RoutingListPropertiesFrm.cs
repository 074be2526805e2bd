/*
 * Shows a dialog for creating or editing one routing list entry in the server's LDAP directory.
 * The two-argument constructor fills the left list with every routing group and prepares the
 * routing pattern control. The three-argument constructor runs that first, then reads an existing
 * entry: it moves its stored groups into the right list in saved order, ticks the hunting-stop
 * boxes, and loads the routing patterns that point at the list's tag. OK validates the input and
 * writes the list entry, then links each selected pattern to the list's tag and trunk string. In
 * modify mode it also strips that link from patterns taken out of the selection.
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
using weltedex.ui.component;
using RibbonStyle;
using weltedex.debug;

namespace weltedex.ui.services.cm.dialplan.prop
{
	/// <summary>
	/// 라우팅 리스트의 속성을 표시하는 Frame
	/// </summary>
	public class RoutingListPropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Parent window, possibly null; when set, saving adds a row to its list control or updates
		/// its selected row.
		/// </summary>
		private RoutingListFrm	m_oFrame;
		private MenuNode m_oServerNode;
		/// <summary>
		/// Starts as add; the path constructor switches it to modify, and a successful creation in
		/// btnOk_Click switches it too.
		/// </summary>
		private ContentType m_oContentType = ContentType.ctAdd;
		/// <summary>
		/// DN of the entry being edited; stays empty in add mode until the entry is created.
		/// </summary>
		private string m_sCurrentPath = "";
		/// <summary>
		/// cmatTag of this routing list; every selected routing pattern gets it as its
		/// cmatRoutingListId.
		/// </summary>
		private string m_sTag = "";
		/// <summary>
		/// Name loaded in modify mode; the duplicate-name check is skipped while the name still
		/// equals it, and it is empty in add mode so the check always runs there.
		/// </summary>
		private string m_sOldName = "";
		private CListBox lstSelectedRoutingGroup;
		private CListBox lstRoutingGroup;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private CTextBox tbDescription;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label8;
		private CTextBox tbRoutingListName;
		private ListViewItemComparer		m_oComparer = new ListViewItemComparer();
		private System.Windows.Forms.ContextMenu cmRoutingGroup;
		private System.Windows.Forms.MenuItem miTranslationRule;
		private System.Windows.Forms.Button btnTranslationRule;

		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tpRoutingGroup;
		private System.Windows.Forms.TabPage tpRoutingPattern;
		/// <summary>
		/// Maps partition id to partition name, used to fill the second column of loaded routing
		/// patterns.
		/// </summary>
		private System.Collections.Hashtable m_oPartitionHash = new Hashtable();
		private System.Windows.Forms.MenuItem miLeftProperties;
		private System.Windows.Forms.MenuItem miRightProperties;
		private System.Windows.Forms.ContextMenu cmLeftRoutingGroup;
		private RibbonMenuButton btnAdd;
		private RibbonMenuButton btnDelete;
		private RibbonMenuButton btnDown;
		private RibbonMenuButton btnUp;
		private System.Windows.Forms.TabPage tpHuntingStopCondition;
		private CCheckBox ckRemoteNoBusy;
		private CCheckBox ckRemoteNoAnswer;
		private CCheckBox ckRemoteNoService;
		private RegRoutingPatterns m_oRegRoutingPatterns;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// 새로운 라우팅리스트 를 추가하는 경우에 대한 생성자
		/// </summary>
		public RoutingListPropertiesFrm(RoutingListFrm oFrame, MenuNode oServerNode)
		{
			try 
			{
				m_oFrame		= oFrame;
				m_oServerNode	= oServerNode;
				
				InitializeComponent();
				// Loaded here so the path constructor, which runs after this one, can resolve
				// partition names.
				m_oPartitionHash = Common.GetPartitionList(((DServer)m_oServerNode.DS).Ldap);

				m_oRegRoutingPatterns.SetServerNode(m_oServerNode, true);
				// Must run before the path constructor matches stored group ids, since that
				// matching only searches lstRoutingGroup.
				LoadRoutingGroupList();
				// Called once the lists hold their initial contents; the path constructor calls it
				// again after loading the entry.
				lstSelectedRoutingGroup.addedItems();
				m_oRegRoutingPatterns.SelectedList.addedItems();
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// 기존에 생성된 라우팅리스트 에 대한 등록정보 보여주기 생성자
		/// </summary>
		public RoutingListPropertiesFrm(RoutingListFrm oFrame, MenuNode oServerNode, string sPath) : this(oFrame, oServerNode)
		{
			try 
			{
				m_sCurrentPath	= sPath;
			
				m_oContentType	= ContentType.ctModify;

				// Returns attribute name to CAttribute; cmatTag and cn are read below without a
				// presence check, so the entry must carry both.
				Hashtable oProps = ((DServer)(m_oServerNode.DS)).Ldap.getProperty(sPath); 
				m_sTag = ((CAttribute)oProps["cmatTag"]).Value;
				tbRoutingListName.Text = ((CAttribute)oProps["cn"]).Value;
				m_sOldName = tbRoutingListName.Text;
				if (oProps.ContainsKey("description"))
				{
					tbDescription.Text = ((CAttribute)oProps["description"]).Value;
				}

				if (oProps.ContainsKey("apatProps"))
				{
					string sProps=((CAttribute)oProps["apatProps"]).Value;
					// apatProps uses the form btnOk_Click writes, e.g.
					// "remote.no.answer=TRUE&remote.no.busy=FALSE&remote.no.service=FALSE"; a box
					// is ticked only when its key is present and its value upper-cases to TRUE.
					CAttributeToken oToken = new CAttributeToken(sProps);
					if (oToken.Name.ContainsKey("remote.no.answer"))
					{
						string sFlag = oToken.Name["remote.no.answer"].ToString();
						if (sFlag.ToUpper().CompareTo("TRUE") == 0)
						{
							ckRemoteNoAnswer.Checked = true;
						}
					}
					if (oToken.Name.ContainsKey("remote.no.busy"))
					{
						string sFlag = oToken.Name["remote.no.busy"].ToString();
						if (sFlag.ToUpper().CompareTo("TRUE") == 0)
						{
							ckRemoteNoBusy.Checked = true;
						}
					}
					if (oToken.Name.ContainsKey("remote.no.service"))
					{
						string sFlag = oToken.Name["remote.no.service"].ToString();
						if (sFlag.ToUpper().CompareTo("TRUE") == 0)
						{
							ckRemoteNoService.Checked = true;
						}
					}
				}
				// routing group list
				if (oProps.ContainsKey("cmatRoutingGroupList"))
				{
					// Stored form, as btnOk_Click builds it:
					// "gid=3&calling=A&called=B/gid=7&calling=&called=", one '/'-separated segment
					// per group in preference order.
					string sRouteTrunks = ((CAttribute)oProps["cmatRoutingGroupList"]).Value;

					string[] arr = sRouteTrunks.Split('/');
					for(int i=0; i < arr.Length; i++)
					{
						// Skips empty segments, such as the one an empty attribute value yields.
						if(arr[i].CompareTo("")!=0)
						{
							CAttributeTokenizer tk = new CAttributeTokenizer(arr[i], "&");
							string sId = tk.GetKeyByValue("gid", "=");
							string sCalling = tk.GetKeyByValue("calling", "=");
							string sCalled = tk.GetKeyByValue("called", "=");
							// Linear search of the left list for the group id; a match is copied
							// to the right list with key "calling/called" and removed from the
							// left, so a group appears in only one list. A stored id missing from
							// the left list is dropped silently.
							for(int j=0; j < lstRoutingGroup.Items.Count; j++)
							{
								ListObject listObj = (ListObject)lstRoutingGroup.Items[j];
								if(listObj.GetId() == Int32.Parse(sId))
								{
									ListObject obj = new ListObject(listObj.GetId(), listObj.ToString(), listObj.Entry);
									obj.SetData(listObj.GetData());
									obj.SetKey(sCalling+"/"+sCalled);
									lstSelectedRoutingGroup.Items.Add(obj);
									lstRoutingGroup.Items.Remove(listObj);
									break;
								}
							}
						}
					}
				}
				
				// routing pattern
				string sFilter = "(&(cmatRoutingListId=" + m_sTag + ")(cmatAddressT=" + 6 + ")(objectClass=cmocAddress))";
				ArrayList list = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory(sFilter, Common.PATH_ROUTE_PATTERN);
				for(int i=0; i < list.Count;i++)
				{
					CLdapEntry entry = (CLdapEntry)list[i];
					string tag = ((CAttribute)entry.Attributes["cmatTag"]).Value;
					string sAddr = ((CAttribute)entry.Attributes["cmatAddressString"]).Value;
					// Two columns: the address string, then the partition name, which stays blank
					// when the entry has no partition id or the id is not in m_oPartitionHash.
					string[] items = new string [2];
					items[0] = sAddr;
					items[1] = "";
					if(entry.Attributes.ContainsKey("cmatPartitionId"))
					{
						string pid = ((CAttribute)entry.Attributes["cmatPartitionId"]).Value;
						if(m_oPartitionHash.ContainsKey(pid))
						{
							items[1] = m_oPartitionHash[pid].ToString();
						}
					}
					MnmItem item = new MnmItem(items, entry);
					// The tag is kept as Id because btnOk_Click rebuilds each pattern's DN as
					// "cmatTag=<Id>," plus the route pattern path.
					item.Id = tag;
					m_oRegRoutingPatterns.SelectedList.Items.Add(item);
				}
				lstSelectedRoutingGroup.addedItems();
				m_oRegRoutingPatterns.SelectedList.addedItems();
			}
			catch(Exception e)
			{
				// Logs the error before passing it on to the caller.
				DebugView.Debug.println(e.ToString());
				throw e;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.tbRoutingListName = new weltedex.share.control.CTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.btnTranslationRule = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.lstSelectedRoutingGroup = new weltedex.share.control.CListBox();
			this.cmRoutingGroup = new System.Windows.Forms.ContextMenu();
			this.miTranslationRule = new System.Windows.Forms.MenuItem();
			this.miRightProperties = new System.Windows.Forms.MenuItem();
			this.lstRoutingGroup = new weltedex.share.control.CListBox();
			this.cmLeftRoutingGroup = new System.Windows.Forms.ContextMenu();
			this.miLeftProperties = new System.Windows.Forms.MenuItem();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tpRoutingGroup = new System.Windows.Forms.TabPage();
			this.btnAdd = new RibbonStyle.RibbonMenuButton();
			this.btnDelete = new RibbonStyle.RibbonMenuButton();
			this.btnDown = new RibbonStyle.RibbonMenuButton();
			this.btnUp = new RibbonStyle.RibbonMenuButton();
			this.tpRoutingPattern = new System.Windows.Forms.TabPage();
			this.m_oRegRoutingPatterns = new weltedex.ui.component.RegRoutingPatterns();
			this.tpHuntingStopCondition = new System.Windows.Forms.TabPage();
			this.ckRemoteNoService = new weltedex.share.control.CCheckBox();
			this.ckRemoteNoBusy = new weltedex.share.control.CCheckBox();
			this.ckRemoteNoAnswer = new weltedex.share.control.CCheckBox();
			this.tabControl1.SuspendLayout();
			this.tpRoutingGroup.SuspendLayout();
			this.tpRoutingPattern.SuspendLayout();
			this.tpHuntingStopCondition.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(437, 410);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 30;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnOk.Location = new System.Drawing.Point(357, 410);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 29;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// tbDescription
			// 
			this.tbDescription.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.tbDescription.Location = new System.Drawing.Point(152, 40);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(364, 21);
			this.tbDescription.TabIndex = 1;
			// 
			// tbRoutingListName
			// 
			this.tbRoutingListName.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.tbRoutingListName.Location = new System.Drawing.Point(152, 16);
			this.tbRoutingListName.Name = "tbRoutingListName";
			this.tbRoutingListName.Size = new System.Drawing.Size(364, 21);
			this.tbRoutingListName.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(109, 12);
			this.label1.TabIndex = 27;
			this.label1.Text = "Routing List Name";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(24, 48);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(68, 12);
			this.label5.TabIndex = 28;
			this.label5.Text = "Description";
			// 
			// btnTranslationRule
			// 
			this.btnTranslationRule.Enabled = false;
			this.btnTranslationRule.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnTranslationRule.Location = new System.Drawing.Point(258, 9);
			this.btnTranslationRule.Name = "btnTranslationRule";
			this.btnTranslationRule.Size = new System.Drawing.Size(95, 20);
			this.btnTranslationRule.TabIndex = 10;
			this.btnTranslationRule.Text = "Translation Rule";
			this.btnTranslationRule.Click += new System.EventHandler(this.btnTranslationRule_Click);
			// 
			// label2
			// 
			this.label2.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.label2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.ForeColor = System.Drawing.Color.White;
			this.label2.Location = new System.Drawing.Point(258, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(218, 16);
			this.label2.TabIndex = 9;
			this.label2.Text = "Selected Routing Group";
			// 
			// label8
			// 
			this.label8.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.label8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label8.ForeColor = System.Drawing.Color.White;
			this.label8.Location = new System.Drawing.Point(16, 32);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(208, 16);
			this.label8.TabIndex = 8;
			this.label8.Text = "Routing Group List";
			// 
			// lstSelectedRoutingGroup
			// 
			this.lstSelectedRoutingGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.lstSelectedRoutingGroup.ContextMenu = this.cmRoutingGroup;
			this.lstSelectedRoutingGroup.ItemHeight = 12;
			this.lstSelectedRoutingGroup.Location = new System.Drawing.Point(258, 48);
			this.lstSelectedRoutingGroup.Name = "lstSelectedRoutingGroup";
			this.lstSelectedRoutingGroup.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstSelectedRoutingGroup.Size = new System.Drawing.Size(218, 232);
			this.lstSelectedRoutingGroup.TabIndex = 1;
			this.lstSelectedRoutingGroup.DoubleClick += new System.EventHandler(this.btnDelete_Click);
			this.lstSelectedRoutingGroup.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstSelectedRoutingGroup_MouseDown);
			// 
			// cmRoutingGroup
			// 
			this.cmRoutingGroup.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						   this.miTranslationRule,
																						   this.miRightProperties});
			// 
			// miTranslationRule
			// 
			this.miTranslationRule.Index = 0;
			this.miTranslationRule.Text = "Translation Rule";
			this.miTranslationRule.Click += new System.EventHandler(this.btnTranslationRule_Click);
			// 
			// miRightProperties
			// 
			this.miRightProperties.Index = 1;
			this.miRightProperties.Text = "Properties";
			this.miRightProperties.Click += new System.EventHandler(this.miRightProperties_Click);
			// 
			// lstRoutingGroup
			// 
			this.lstRoutingGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.lstRoutingGroup.ContextMenu = this.cmLeftRoutingGroup;
			this.lstRoutingGroup.ItemHeight = 12;
			this.lstRoutingGroup.Location = new System.Drawing.Point(16, 48);
			this.lstRoutingGroup.Name = "lstRoutingGroup";
			this.lstRoutingGroup.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstRoutingGroup.Size = new System.Drawing.Size(208, 232);
			this.lstRoutingGroup.Sorted = true;
			this.lstRoutingGroup.TabIndex = 0;
			this.lstRoutingGroup.DoubleClick += new System.EventHandler(this.btnAdd_Click);
			this.lstRoutingGroup.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstSelectedRoutingGroup_MouseDown);
			// 
			// cmLeftRoutingGroup
			// 
			this.cmLeftRoutingGroup.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							   this.miLeftProperties});
			// 
			// miLeftProperties
			// 
			this.miLeftProperties.Index = 0;
			this.miLeftProperties.Text = "Properties";
			this.miLeftProperties.Click += new System.EventHandler(this.miRightProperties_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tpRoutingGroup);
			this.tabControl1.Controls.Add(this.tpRoutingPattern);
			this.tabControl1.Controls.Add(this.tpHuntingStopCondition);
			this.tabControl1.Location = new System.Drawing.Point(16, 80);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(500, 316);
			this.tabControl1.TabIndex = 2;
			// 
			// tpRoutingGroup
			// 
			this.tpRoutingGroup.Controls.Add(this.btnAdd);
			this.tpRoutingGroup.Controls.Add(this.btnDelete);
			this.tpRoutingGroup.Controls.Add(this.btnDown);
			this.tpRoutingGroup.Controls.Add(this.btnUp);
			this.tpRoutingGroup.Controls.Add(this.lstSelectedRoutingGroup);
			this.tpRoutingGroup.Controls.Add(this.label8);
			this.tpRoutingGroup.Controls.Add(this.label2);
			this.tpRoutingGroup.Controls.Add(this.btnTranslationRule);
			this.tpRoutingGroup.Controls.Add(this.lstRoutingGroup);
			this.tpRoutingGroup.Location = new System.Drawing.Point(4, 22);
			this.tpRoutingGroup.Name = "tpRoutingGroup";
			this.tpRoutingGroup.Size = new System.Drawing.Size(492, 290);
			this.tpRoutingGroup.TabIndex = 0;
			this.tpRoutingGroup.Text = "Routing Group Preference";
			// 
			// btnAdd
			// 
			this.btnAdd.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.DOWN;
			this.btnAdd.BackColor = System.Drawing.Color.Transparent;
			this.btnAdd.ColorBase = System.Drawing.Color.FromArgb(((System.Byte)(186)), ((System.Byte)(209)), ((System.Byte)(240)));
			this.btnAdd.ColorBaseStroke = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(187)), ((System.Byte)(213)));
			this.btnAdd.ColorOn = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(214)), ((System.Byte)(78)));
			this.btnAdd.ColorOnStroke = System.Drawing.Color.FromArgb(((System.Byte)(196)), ((System.Byte)(177)), ((System.Byte)(118)));
			this.btnAdd.ColorPress = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			this.btnAdd.ColorPressStroke = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(64)), ((System.Byte)(0)));
			this.btnAdd.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnAdd.FadingSpeed = 20;
			this.btnAdd.FlatAppearance.BorderSize = 0;
			this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnAdd.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnAdd.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.TILE;
			this.btnAdd.Image = global::Properties.Resources.forward;
			this.btnAdd.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.CENTER;
			this.btnAdd.ImageOffset = 2;
			this.btnAdd.IsPressed = false;
			this.btnAdd.KeepPress = false;
			this.btnAdd.Location = new System.Drawing.Point(230, 129);
			this.btnAdd.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnAdd.MenuPos = new System.Drawing.Point(0, 0);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Radius = 8;
			this.btnAdd.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.ALWAYS;
			this.btnAdd.Size = new System.Drawing.Size(22, 22);
			this.btnAdd.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.NONE;
			this.btnAdd.SplitDistance = 0;
			this.btnAdd.TabIndex = 41;
			this.btnAdd.Title = "";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.DOWN;
			this.btnDelete.BackColor = System.Drawing.Color.Transparent;
			this.btnDelete.ColorBase = System.Drawing.Color.FromArgb(((System.Byte)(186)), ((System.Byte)(209)), ((System.Byte)(240)));
			this.btnDelete.ColorBaseStroke = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(187)), ((System.Byte)(213)));
			this.btnDelete.ColorOn = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(214)), ((System.Byte)(78)));
			this.btnDelete.ColorOnStroke = System.Drawing.Color.FromArgb(((System.Byte)(196)), ((System.Byte)(177)), ((System.Byte)(118)));
			this.btnDelete.ColorPress = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			this.btnDelete.ColorPressStroke = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(64)), ((System.Byte)(0)));
			this.btnDelete.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDelete.FadingSpeed = 20;
			this.btnDelete.FlatAppearance.BorderSize = 0;
			this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDelete.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnDelete.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.TILE;
			this.btnDelete.Image = global::Properties.Resources.back;
			this.btnDelete.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.CENTER;
			this.btnDelete.ImageOffset = 2;
			this.btnDelete.IsPressed = false;
			this.btnDelete.KeepPress = false;
			this.btnDelete.Location = new System.Drawing.Point(230, 152);
			this.btnDelete.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnDelete.MenuPos = new System.Drawing.Point(0, 0);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Radius = 8;
			this.btnDelete.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.ALWAYS;
			this.btnDelete.Size = new System.Drawing.Size(22, 22);
			this.btnDelete.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.NONE;
			this.btnDelete.SplitDistance = 0;
			this.btnDelete.TabIndex = 40;
			this.btnDelete.Title = "";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnDown
			// 
			this.btnDown.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnDown.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.DOWN;
			this.btnDown.BackColor = System.Drawing.Color.Transparent;
			this.btnDown.ColorBase = System.Drawing.Color.FromArgb(((System.Byte)(186)), ((System.Byte)(209)), ((System.Byte)(240)));
			this.btnDown.ColorBaseStroke = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(187)), ((System.Byte)(213)));
			this.btnDown.ColorOn = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(214)), ((System.Byte)(78)));
			this.btnDown.ColorOnStroke = System.Drawing.Color.FromArgb(((System.Byte)(196)), ((System.Byte)(177)), ((System.Byte)(118)));
			this.btnDown.ColorPress = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			this.btnDown.ColorPressStroke = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(64)), ((System.Byte)(0)));
			this.btnDown.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDown.FadingSpeed = 20;
			this.btnDown.FlatAppearance.BorderSize = 0;
			this.btnDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDown.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnDown.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.TILE;
			this.btnDown.Image = global::Properties.Resources.down;
			this.btnDown.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.CENTER;
			this.btnDown.ImageOffset = 2;
			this.btnDown.IsPressed = false;
			this.btnDown.KeepPress = false;
			this.btnDown.Location = new System.Drawing.Point(455, 7);
			this.btnDown.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnDown.MenuPos = new System.Drawing.Point(0, 0);
			this.btnDown.Name = "btnDown";
			this.btnDown.Radius = 8;
			this.btnDown.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.ALWAYS;
			this.btnDown.Size = new System.Drawing.Size(22, 22);
			this.btnDown.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.NONE;
			this.btnDown.SplitDistance = 0;
			this.btnDown.TabIndex = 43;
			this.btnDown.Title = "";
			this.btnDown.UseVisualStyleBackColor = true;
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// btnUp
			// 
			this.btnUp.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnUp.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.DOWN;
			this.btnUp.BackColor = System.Drawing.Color.Transparent;
			this.btnUp.ColorBase = System.Drawing.Color.FromArgb(((System.Byte)(186)), ((System.Byte)(209)), ((System.Byte)(240)));
			this.btnUp.ColorBaseStroke = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(187)), ((System.Byte)(213)));
			this.btnUp.ColorOn = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(214)), ((System.Byte)(78)));
			this.btnUp.ColorOnStroke = System.Drawing.Color.FromArgb(((System.Byte)(196)), ((System.Byte)(177)), ((System.Byte)(118)));
			this.btnUp.ColorPress = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			this.btnUp.ColorPressStroke = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(64)), ((System.Byte)(0)));
			this.btnUp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnUp.FadingSpeed = 20;
			this.btnUp.FlatAppearance.BorderSize = 0;
			this.btnUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnUp.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnUp.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.TILE;
			this.btnUp.Image = global::Properties.Resources.go_up;
			this.btnUp.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.CENTER;
			this.btnUp.ImageOffset = 2;
			this.btnUp.IsPressed = false;
			this.btnUp.KeepPress = false;
			this.btnUp.Location = new System.Drawing.Point(431, 7);
			this.btnUp.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnUp.MenuPos = new System.Drawing.Point(0, 0);
			this.btnUp.Name = "btnUp";
			this.btnUp.Radius = 8;
			this.btnUp.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.ALWAYS;
			this.btnUp.Size = new System.Drawing.Size(22, 22);
			this.btnUp.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.NONE;
			this.btnUp.SplitDistance = 0;
			this.btnUp.TabIndex = 42;
			this.btnUp.Title = "";
			this.btnUp.UseVisualStyleBackColor = true;
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// tpRoutingPattern
			// 
			this.tpRoutingPattern.Controls.Add(this.m_oRegRoutingPatterns);
			this.tpRoutingPattern.Location = new System.Drawing.Point(4, 22);
			this.tpRoutingPattern.Name = "tpRoutingPattern";
			this.tpRoutingPattern.Size = new System.Drawing.Size(492, 290);
			this.tpRoutingPattern.TabIndex = 1;
			this.tpRoutingPattern.Text = "Routing Pattern";
			// 
			// m_oRegRoutingPatterns
			// 
			this.m_oRegRoutingPatterns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_oRegRoutingPatterns.Location = new System.Drawing.Point(11, 3);
			this.m_oRegRoutingPatterns.Name = "m_oRegRoutingPatterns";
			this.m_oRegRoutingPatterns.Size = new System.Drawing.Size(467, 275);
			this.m_oRegRoutingPatterns.TabIndex = 0;
			// 
			// tpHuntingStopCondition
			// 
			this.tpHuntingStopCondition.Controls.Add(this.ckRemoteNoService);
			this.tpHuntingStopCondition.Controls.Add(this.ckRemoteNoBusy);
			this.tpHuntingStopCondition.Controls.Add(this.ckRemoteNoAnswer);
			this.tpHuntingStopCondition.Location = new System.Drawing.Point(4, 22);
			this.tpHuntingStopCondition.Name = "tpHuntingStopCondition";
			this.tpHuntingStopCondition.Padding = new System.Windows.Forms.Padding(3);
			this.tpHuntingStopCondition.Size = new System.Drawing.Size(492, 290);
			this.tpHuntingStopCondition.TabIndex = 2;
			this.tpHuntingStopCondition.Text = "Hunting Stop Condition";
			this.tpHuntingStopCondition.UseVisualStyleBackColor = true;
			// 
			// ckRemoteNoService
			// 
			this.ckRemoteNoService.AutoSize = true;
			this.ckRemoteNoService.Location = new System.Drawing.Point(27, 69);
			this.ckRemoteNoService.Name = "ckRemoteNoService";
			this.ckRemoteNoService.Size = new System.Drawing.Size(165, 16);
			this.ckRemoteNoService.TabIndex = 0;
			this.ckRemoteNoService.Text = "Remote No Service (503)";
			this.ckRemoteNoService.UseVisualStyleBackColor = true;
			// 
			// ckRemoteNoBusy
			// 
			this.ckRemoteNoBusy.AutoSize = true;
			this.ckRemoteNoBusy.Location = new System.Drawing.Point(27, 47);
			this.ckRemoteNoBusy.Name = "ckRemoteNoBusy";
			this.ckRemoteNoBusy.Size = new System.Drawing.Size(162, 16);
			this.ckRemoteNoBusy.TabIndex = 0;
			this.ckRemoteNoBusy.Text = "Remote User Busy (486)";
			this.ckRemoteNoBusy.UseVisualStyleBackColor = true;
			// 
			// ckRemoteNoAnswer
			// 
			this.ckRemoteNoAnswer.AutoSize = true;
			this.ckRemoteNoAnswer.Location = new System.Drawing.Point(27, 25);
			this.ckRemoteNoAnswer.Name = "ckRemoteNoAnswer";
			this.ckRemoteNoAnswer.Size = new System.Drawing.Size(166, 16);
			this.ckRemoteNoAnswer.TabIndex = 0;
			this.ckRemoteNoAnswer.Text = "Remote No Answer (408)";
			this.ckRemoteNoAnswer.UseVisualStyleBackColor = true;
			// 
			// RoutingListPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(540, 449);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.tbRoutingListName);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label5);
			this.Name = "RoutingListPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Routing List Properties";
			this.tabControl1.ResumeLayout(false);
			this.tpRoutingGroup.ResumeLayout(false);
			this.tpRoutingPattern.ResumeLayout(false);
			this.tpHuntingStopCondition.ResumeLayout(false);
			this.tpHuntingStopCondition.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


		#region 구현부

		/// <summary>
		/// Fills the sorted left list with every routing group: id from cmatTag, name from cn, and
		/// data from cmatTrunkList, or "" when the group has no trunks. Errors are only logged, so
		/// a non-numeric cmatTag stops loading at that entry and leaves the list partial.
		/// </summary>
		private void LoadRoutingGroupList()
		{
			try
			{
				ArrayList list = ((DServer)(m_oServerNode.DS)).Ldap.searchDirectory("(objectClass=cmocRoutingGroup)", Common.PATH_ROUTING_GROUP);		
	
				lstRoutingGroup.Items.Clear();
				for (int i=0; i<list.Count; i++)
				{
					CLdapEntry entry = (CLdapEntry)list[i];

					int id = Int32.Parse(((CAttribute)entry.Attributes["cmatTag"]).Value);
					string nm = ((CAttribute)entry.Attributes["cn"]).Value;
					string sTrunks="";
					if(entry.Attributes.ContainsKey("cmatTrunkList"))
					{
						sTrunks = ((CAttribute)entry.Attributes["cmatTrunkList"]).Value;
					}
					ListObject item = new ListObject(id, nm, entry);
					item.SetData(sTrunks);
					lstRoutingGroup.Items.Add(item);
				}
			}
			catch(Exception e)
			{
				DebugView.Debug.println(e.ToString());
			}
		}

		/// <summary>
		/// Checks run in order: name present, no special characters, at least one selected group,
		/// name not already used. The first failure warns the user and returns false.
		/// </summary>
		private bool IsValidateInputField()
		{
			try
			{
				if(tbRoutingListName.Text.Length == 0)
				{
					tbRoutingListName.Focus();
					// 이름을 입력하세요
					MessageBox.Show(this, "Please enter to routing list name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}

				if(Common.IsSpecificChar(tbRoutingListName.Text))
				{
					MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a routing list name!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					tbRoutingListName.Focus();
					
					return false;
				}

				if(lstSelectedRoutingGroup.Items.Count == 0)
				{
					MessageBox.Show(this, "select to routing group.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}

				// 라우팅리스트 명
				if(m_sOldName.CompareTo(tbRoutingListName.Text) != 0 && Common.IsDuplicateName(((DServer)(m_oServerNode.DS)).Ldap, Common.PATH_ROUTING_LIST, "cn", tbRoutingListName.Text))
				{
					// Reached only when the name differs from the loaded one and another routing
					// list already has that cn.
					MessageBox.Show(this, "Already exist same name '" + tbRoutingListName.Text + "'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					tbRoutingListName.Focus();
					return false;
				}

				return true;
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// routing group list add
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// Also bound to double-click on the left list.
			if(lstRoutingGroup.SelectedItems.Count > 0)
			{
				// Always takes SelectedItems[0] because each removal shrinks the selection, ending
				// the loop once every selected item has moved.
				while(lstRoutingGroup.SelectedItems.Count > 0)
				{
					ListObject item = (ListObject)lstRoutingGroup.SelectedItems[0];
					// The copy keeps id, name, entry and trunk data but has no key, so a newly
					// added group saves empty calling and called values.
					ListObject obj = new ListObject(item.GetId(), item.ToString(), item.Entry);
					obj.SetData(item.GetData());
					lstSelectedRoutingGroup.Items.Add(obj);
					lstRoutingGroup.Items.Remove(item);
				}
			}
			else
			{
				MessageBox.Show(this, "Select to routing group.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// routing group list delete
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// Also bound to double-click on the right list. Items returned to the sorted left list
			// lose their key, so any calling/called values set on them are discarded.
			if(lstSelectedRoutingGroup.SelectedItems.Count > 0)
			{
				while(lstSelectedRoutingGroup.SelectedItems.Count > 0)
				{
					ListObject item = (ListObject)lstSelectedRoutingGroup.SelectedItems[0];
					ListObject obj = new ListObject(item.GetId(), item.ToString(), item.Entry);
					obj.SetData(item.GetData());
					lstRoutingGroup.Items.Add(obj);
					lstSelectedRoutingGroup.Items.Remove(item);
				}
			}
			else
			{
				MessageBox.Show(this, "Select to routing group.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// routing group list move up
		/// </summary>
		private void btnUp_Click(object sender, System.EventArgs e)
		{
			// Index 0 (already first) and -1 (nothing selected) do nothing. With several items
			// selected, SelectedIndex is the first of them.
			if(lstSelectedRoutingGroup.SelectedIndex > 0)
			{
				int index = lstSelectedRoutingGroup.SelectedIndex;
				ListObject obj = (ListObject)lstSelectedRoutingGroup.SelectedItem;
				// Swaps with the previous item, e.g. index 2 swaps items 1 and 2 and then
				// reselects index 1. Order matters because the saved group string follows list
				// order.
				lstSelectedRoutingGroup.Items[index] = (ListObject)lstSelectedRoutingGroup.Items[index-1];
				lstSelectedRoutingGroup.Items[index-1] = obj;
				lstSelectedRoutingGroup.ClearSelected();
				lstSelectedRoutingGroup.SelectedIndex = index-1;		
			}
		}

		/// <summary>
		/// routing group list move down
		/// </summary>
		private void btnDown_Click(object sender, System.EventArgs e)
		{
			// Valid only from 0 to Count-2; e.g. with 3 items, index 1 swaps items 1 and 2 and
			// reselects 2, while index 2 does nothing.
			if(lstSelectedRoutingGroup.SelectedIndex >= 0 && lstSelectedRoutingGroup.SelectedIndex < lstSelectedRoutingGroup.Items.Count - 1)
			{
				int index = lstSelectedRoutingGroup.SelectedIndex;
				ListObject obj = (ListObject)lstSelectedRoutingGroup.SelectedItem;
				lstSelectedRoutingGroup.Items[index] = (ListObject)lstSelectedRoutingGroup.Items[index+1];
				lstSelectedRoutingGroup.Items[index+1] = obj;
				lstSelectedRoutingGroup.ClearSelected();
				lstSelectedRoutingGroup.SelectedIndex = index+1;
			}
		}

		/// <summary>
		/// 라우팅리슽에 대한 생성/편집 저장의 처리 이벤트
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(IsValidateInputField())
				{
					//If the change value does not exist, the update is canceled. 변경된 값이 없을 경우 갱신 취소합니다.
					if(!Common.isChangedControl(this))
					{
						Close();
						return ;
					}

					Hashtable oProps = new Hashtable();
					string sListWithTrunk="";
				
					// Each attribute is written only when Common.isUpdateAttribute approves it for
					// the current mode.
					if(Common.isUpdateAttribute(m_oContentType, tbRoutingListName))
					{
						oProps.Add("cn", new CAttribute("cn", tbRoutingListName.Text, true));
					}
					
					// An empty description is never written; clearing it in modify mode is handled
					// by the removal below.
					if(Common.isUpdateAttribute(m_oContentType, tbDescription) && tbDescription.Text.Length > 0)
					{
						oProps.Add("description", new CAttribute("description", tbDescription.Text, false));
					}

					// Always holds all three flags, e.g.
					// "remote.no.answer=TRUE&remote.no.busy=FALSE&remote.no.service=FALSE". It
					// feeds apatProps here and also the cmatProps of every selected pattern below.
					StringBuilder sbProps = new StringBuilder();
					if(ckRemoteNoAnswer.Checked)
					{
						sbProps.Append("remote.no.answer=TRUE");
					}
					else
					{
						sbProps.Append("remote.no.answer=FALSE");
					}
					if(ckRemoteNoBusy.Checked)
					{
						sbProps.Append("&remote.no.busy=TRUE");
					}
					else
					{
						sbProps.Append("&remote.no.busy=FALSE");
					}
					if(ckRemoteNoService.Checked)
					{
						sbProps.Append("&remote.no.service=TRUE");
					}
					else
					{
						sbProps.Append("&remote.no.service=FALSE");
					}
					IDataModel[] arrDM = {ckRemoteNoAnswer, ckRemoteNoBusy, ckRemoteNoService};
					if(Common.isUpdateAttribute(m_oContentType, arrDM))
					{
						oProps.Add("apatProps", new CAttribute("apatProps", sbProps.ToString(), false));
					}

					// For a right list holding gid 3 with key "A/B" and gid 7 with no key, this
					// yields "gid=3&calling=A&called=B/gid=7&calling=&called=".
					StringBuilder sb = new StringBuilder();
					// routing group list 처리
					for(int i=0 ; i< lstSelectedRoutingGroup.Items.Count; i++)
					{
						ListObject item = (ListObject)lstSelectedRoutingGroup.Items[i];
						string sCalling ="";
						string sCalled ="";

						if(item.GetKey()!=null && item.GetKey().CompareTo("")!=0)
						{
							// "A/B" gives calling A and called B; "A" gives calling A and an empty
							// called value.
							string[] arr = item.GetKey().Split('/');
							if(arr.Length > 0)
							{
								sCalling = arr[0];
							}
							if(arr.Length > 1)
							{
								sCalled = arr[1];
							}
						}

						if(i > 0)
						{
							sb.Append("/");
						}
						sb.Append("gid=").Append(item.GetId());
						sb.Append("&calling=").Append(sCalling);
						sb.Append("&called=").Append(sCalled);
				
						// Each group's '/'-separated trunk list becomes one segment per trunk,
						// e.g. data "10/11" with key "A/B" gives
						// "id=10&calling=A&called=B/id=11&calling=A&called=B". A group with no
						// trunks adds nothing.
						if(item.GetData().CompareTo("")!=0)
						{
							if(i>0)
							{
								sListWithTrunk +="/";
							}
							 string[] tmp = item.GetData().Split('/');
							for(int j=0; j<tmp.Length; j++)
							{
									if(j>0)
									{
										sListWithTrunk +="/";
									}	
									sListWithTrunk = sListWithTrunk +"id="+tmp[j] +"&calling="+ sCalling +"&called="+ sCalled;
							}
						}
					}
					if(Common.isUpdateAttribute(m_oContentType, lstSelectedRoutingGroup))
					{
						oProps.Add("cmatRoutingGroupList", new CAttribute("cmatRoutingGroupList", sb.ToString(), false));
					}

					if(m_oContentType == ContentType.ctAdd)
					{
						// A new tag is taken from existing cmatTag values under the routing list
						// path and becomes the entry's RDN value.
						string sTag = ((DServer)(m_oServerNode.DS)).Ldap.getUid(Common.PATH_ROUTING_LIST, "(cmatTag=*)", "cmatTag");
						oProps.Add("cmatTag", new CAttribute("cmatTag", sTag, true));
						
						CLdapEntry entry = ((DServer)(m_oServerNode.DS)).Ldap.createCommonEntry(Common.PATH_ROUTING_LIST, "cmatTag", sTag, "cmocRoutingList", oProps);
						// Switching to modify and storing the DN and tag makes the pattern updates
						// below use the new tag. It also means the removal loop further down runs
						// after a creation.
						m_oContentType = ContentType.ctModify;
						m_sCurrentPath = entry.getDn();
						m_sTag = sTag;

						if(m_oFrame != null)
						{
							// Columns are row number (current count plus one), name and
							// description.
							string[] items = {(m_oFrame.GetListControl().Items.Count+1).ToString(),
												 tbRoutingListName.Text, 
												 tbDescription.Text};

							m_oFrame.GetListControl().Items.Add(new MnmItem(items, entry));
						}
					}
					else if(m_oContentType == ContentType.ctModify)
					{
						ArrayList removeAttrNames = new ArrayList();
						// Removal runs after the set call, so clearing a description deletes the
						// attribute rather than writing an empty value.
						if(tbDescription.Text.Length == 0 && Common.isUpdateAttribute(m_oContentType, tbDescription))
						{
							removeAttrNames.Add("description");
						}
						((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(m_sCurrentPath, oProps);
						if(removeAttrNames.Count > 0)
						{
							((DServer)(m_oServerNode.DS)).Ldap.removeProperties(m_sCurrentPath, removeAttrNames);
						}

						if(m_oFrame != null)
						{
							// Assumes the parent's selected row is the one being edited; with no
							// selected row, SelectedItems[0] throws.
							MnmItem item = (MnmItem)m_oFrame.GetListControl().SelectedItems[0];
							item.SubItems[1].Text = tbRoutingListName.Text;
							item.SubItems[2].Text = tbDescription.Text;
						}
					}
					Common.UpdateLastModAttr(((DServer)(m_oServerNode.DS)).Ldap, Common.PATH_ROUTING_LIST);

					Hashtable oProp = new Hashtable();
					string sFullDn="";

					// routing pattern 의 갱신, 추가 처리
					for(int i = 0 ; i < m_oRegRoutingPatterns.SelectedList.Items.Count; i++)
					{
						// One table is reused, so it is cleared for each pattern. Every pattern
						// gets the same tag and the same full trunk string.
						oProp.Clear();
						MnmItem item = (MnmItem)m_oRegRoutingPatterns.SelectedList.Items[i];
		
						oProp.Add("cmatRoutingListId", new CAttribute("cmatRoutingListId", m_sTag, false));
						oProp.Add("cmatRouteTrunks", new CAttribute("cmatRouteTrunks", sListWithTrunk, false));

						// Other properties are kept and only the three flags are replaced; per the
						// existing comments, "x=1&remote.no.busy=TRUE" would become "x=1&"
						// followed by sbProps. Patterns without cmatProps do not get one.
						if(item.Entry.Attributes.ContainsKey("cmatProps"))
						{
							string sTmp = ((CAttribute)item.Entry.Attributes["cmatProps"]).Value;
							CAttributeToken oTk = new CAttributeToken(sTmp);
							string[] arrs = {"remote.no.answer", "remote.no.busy", "remote.no.service"};
							string sExistingProp = oTk.GetExcludePropsText(arrs); // existing - 'remote.no.answer', 'remote.no.busy', 'remote.no.service'
							if(sExistingProp.Length > 0) { sExistingProp += "&"; }
							oProp.Add("cmatProps", new CAttribute("cmatProps", sExistingProp + sbProps, false)); // add 'remote.no.answer', 'remote.no.busy', 'remote.no.service'
						}

						ArrayList oList = new ArrayList();
						oList.Add("cmatTrunkId");
						sFullDn = "cmatTag=" + item.Id + "," + Common.PATH_ROUTE_PATTERN;
						// A failure on one pattern is logged and the loop moves on, so some
						// patterns can be updated while others are not.
						try
						{
							((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(sFullDn, oProp);
							((DServer)(m_oServerNode.DS)).Ldap.removeProperties(sFullDn, oList);
						}
						catch(Exception oErr)
						{
							DebugView.Debug.println(oErr.ToString());
						}
					}
					
					if(m_oContentType == ContentType.ctModify)
					{
						// Patterns taken out of the selection lose their link to this list; errors
						// are ignored.
						for(int i = 0 ; i < m_oRegRoutingPatterns.SelectedList.RemoveItems.Count; i++)
						{
							MnmItem item = (MnmItem)m_oRegRoutingPatterns.SelectedList.RemoveItems[i];
	
							ArrayList oList = new ArrayList();
							oList.Add("cmatRoutingListId");
							oList.Add("cmatRouteTrunks");
							sFullDn = "cmatTag=" + item.Id.ToString() + "," + Common.PATH_ROUTE_PATTERN;
							try
							{
								((DServer)(m_oServerNode.DS)).Ldap.removeProperties(sFullDn, oList);
							}
							catch(Exception)
							{
							}
						}
					}
					// Reached only on success; on an exception the dialog stays open, shows the
					// message, and passes it to TimeoutRestart.
					Close();
				}
			}
			catch(Exception err)
			{
				DebugView.Debug.println(err.ToString());
				MessageBox.Show(this, err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Common.Main.TimeoutRestart(m_oServerNode,err.Message);
			}
		}

		/// <summary>
		/// 라우팅리스트의 취소 버튼의 처리 이벤트
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Left or Right selected OBject Change to an enabled, disabled.
		/// </summary>
		private void lstSelectedRoutingGroup_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				// Shared by both lists; it enables the translation rule and properties commands
				// only when the clicked list has a selected item, and any exception is ignored.
				ListObject item = (ListObject)((CListBox)sender).SelectedItem;
				if(item != null)
				{
					miTranslationRule.Enabled = true;
					btnTranslationRule.Enabled = true;
					miLeftProperties.Enabled = true;
					miRightProperties.Enabled = true;
				}
				else
				{
					miTranslationRule.Enabled = false;
					btnTranslationRule.Enabled = false;
					miLeftProperties.Enabled = false;
					miRightProperties.Enabled = false;
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Display a translation rule of the currently selected routing group.
		/// </summary>
		private void btnTranslationRule_Click(object sender, System.EventArgs e)
		{
			// Always reads the right list's selection, even when the button was enabled by a
			// selection in the left list.
			ListObject item = (ListObject)lstSelectedRoutingGroup.SelectedItem;
			
			if(item != null)
			{
				// The dialog receives the list item itself, not a copy. On OK the right list is
				// flagged as changed so the save treats it as modified.
				RoutingGroupTranslationRuleFrm frm = new RoutingGroupTranslationRuleFrm(item, m_oServerNode);
				DialogResult hr = frm.ShowDialog(this);
				if(hr == DialogResult.OK)
				{
					lstSelectedRoutingGroup.DataChanged = true;
				}
			}
		}

		/// <summary>
		/// Routing 그룹 속성으로 이동하는 이벤트 핸들러
		/// </summary>
		private void miRightProperties_Click(object sender, System.EventArgs e)
		{
			ListObject item = null;
			// Shared by both context menus: the left list's selection is used when it has focus,
			// otherwise the right list's. The dialog gets no parent frame, and its result is
			// ignored.
			if(lstRoutingGroup.Focused)
			{
				item = (ListObject)lstRoutingGroup.SelectedItem;
			}
			else
			{
				item = (ListObject)lstSelectedRoutingGroup.SelectedItem;
			}

			if(item != null)
			{
				RoutingGroupPropertiesFrm frm = new RoutingGroupPropertiesFrm(null, m_oServerNode, item.Entry.getDn());
				frm.ShowDialog(this);
			}
		}
		#endregion
	}
}
