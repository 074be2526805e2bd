/*
 * Shows a dialog that creates a new location entry in the LDAP directory, or edits one, and
 * assigns trunk and terminal devices to it. The base constructor builds the controls and lists
 * unassigned trunks. It also loads the location group combo. The path constructor chains to it,
 * then reads the stored attributes and the devices already tied to the location. On Ok, validated
 * input becomes an attribute table that either creates the entry under a new tag or updates the
 * existing path. The tag is then added to or removed from each moved device through
 * apatLocationId. m_oContentType, m_sTag and m_sCurrentPath carry the state from loading to
 * saving.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

using weltedex.share.control;

namespace weltedex.ui.system.prop
{
	public class LocationPropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Stored as the total when Unlimited is chosen. The edit constructor treats this value and
		/// an empty total alike and leaves Unlimited checked.
		/// </summary>
		private const string BANDWITH_UNLIMITED = "-1";

		/// <summary>
		/// Parent frame whose list view gets a new row after an add or an updated row after a
		/// modify. It may be null, and btnOk_Click checks for that before touching it.
		/// </summary>
		private LocationFrm m_oFrame;
		/// <summary>
		/// Every directory read and write goes through this node's DS cast to DServer. The node is
		/// also handed to each child property dialog.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private weltedex.share.control.CTextBox tbLocationName;
		private weltedex.share.control.CTextBox tbDescription;
		private weltedex.share.control.CTextBox tbAudioBandwidth;
		private weltedex.share.control.CTextBox tbVideoBandwidth;
		private System.Windows.Forms.TabPage tpLocation;
		private System.Windows.Forms.TabPage tpDevices;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private weltedex.share.control.CRadioButton rbTotal;
		private weltedex.share.control.CRadioButton rbUnlimited;
		private weltedex.share.control.CTextBox tbTotal;
		private System.Windows.Forms.GroupBox gbBandwidth;
		private System.Windows.Forms.ContextMenu cmLocation;
		private System.Windows.Forms.MenuItem miProperties;
		private System.Windows.Forms.TabPage tpTrunk;

		/// <summary>
		/// Starts as add and is switched to modify by the path constructor or after a successful
		/// add. It decides whether Ok creates an entry and whether a cleared field is omitted or
		/// deleted. It is also passed to each isUpdateAttribute check.
		/// </summary>
		private weltedex.comm.ContentType m_oContentType = weltedex.comm.ContentType.ctAdd;
		/// <summary>
		/// DN of the location being edited. It stays empty until the path constructor or a
		/// successful add sets it.
		/// </summary>
		private string m_sCurrentPath = "";
		/// <summary>
		/// The location's apatTag value. Devices are tied to the location by writing this value
		/// into their apatLocationId, and the edit constructor finds them the same way.
		/// </summary>
		private string m_sTag = "";
		/// <summary>
		/// Stays empty when adding. Because an empty name is rejected first, the duplicate-name
		/// check then always runs for a new location.
		/// </summary>
		private string m_sOldName = "";
		private System.Windows.Forms.TabControl tcLocation;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		/// <summary>
		/// Trunks assigned to this location. Its NewItems and RemoveItems lists drive the
		/// apatLocationId writes on save.
		/// </summary>
		private CListBox lstSelectedTrunk;
		/// <summary>
		/// Candidate trunks that have no location yet. Items move between this list and
		/// lstSelectedTrunk through the add and delete handlers.
		/// </summary>
		private CListBox lstTrunk;
		/// <summary>
		/// Terminal tab control. Its SelectedList holds the assigned terminals as MnmItem rows and
		/// supplies NewItems and RemoveItems on save.
		/// </summary>
		private weltedex.ui.component.RegTerminals m_oRegTerminals;
		private weltedex.share.control.CComboBox cbLocationGroup;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.LinkLabel llLocationGroup;
		private RibbonStyle.RibbonMenuButton btnAddTrunk;
		private RibbonStyle.RibbonMenuButton btnDeleteTrunk;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Used directly for a new location and as the first step of the edit constructor. Controls
		/// must exist before the terminal control receives the server node and the lists are
		/// filled.
		/// </summary>
		public LocationPropertiesFrm(LocationFrm oFrame, weltedex.share.MenuNode oServerNode)
		{
			try
			{
				m_oFrame = oFrame;
				m_oServerNode = oServerNode;

				//
				// Windows Form 디자이너 지원에 필요합니다.
				//
				InitializeComponent();

				// The terminal control is created in InitializeComponent, so this call has to
				// follow it.
				this.m_oRegTerminals.SetServerNode(this.m_oServerNode);
				// Fills lstTrunk only. Any error is logged inside LoadDeviceList and does not stop
				// construction.
				this.LoadDeviceList();

				// The combo is filled here, before the edit constructor searches its items for the
				// stored group id.
				weltedex.comm.CmDataFactory.loadLocationGroupCombo(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, ref this.cbLocationGroup);
				// The designer checks Unlimited, so this normally starts with the bandwidth fields
				// disabled.
				this.SetEnableField(rbTotal.Checked);
			}
			catch(Exception exp)
			{
				// Any failure in this block propagates to the caller, and the dialog is not
				// created.
				throw exp;
			}

			// Marks the current contents as the baseline so only later moves count as new or
			// removed. This runs again in the edit constructor after the stored devices are
			// loaded, which resets the baseline to what the directory already holds.
			this.lstSelectedTrunk.addedItems();
			this.m_oRegTerminals.SelectedList.addedItems();
		}
		
		/// <summary>
		/// The base constructor has already run at this point, so lstTrunk, the group combo and the
		/// terminal control are ready. Failures here are only logged, and the dialog can open
		/// partly filled.
		/// </summary>
		public LocationPropertiesFrm(LocationFrm oFrame, weltedex.share.MenuNode oServerNode, string sPath) : this(oFrame, oServerNode)
		{
			this.m_sCurrentPath = sPath;
			this.m_oContentType = weltedex.comm.ContentType.ctModify;
			
			try
			{
				// Returns a table from attribute name to CAttribute. Each optional attribute is
				// checked with ContainsKey before it is read.
				Hashtable oAttrs = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.getProperty(sPath);
				if(oAttrs.ContainsKey("apatTag"))
				{
					// Must be read before the device search below, which filters on this tag.
					this.m_sTag = ((weltedex.ldap.CAttribute)oAttrs["apatTag"]).Value;
				}

				if(oAttrs.ContainsKey("cn"))
				{
					this.tbLocationName.Text = ((weltedex.ldap.CAttribute)oAttrs["cn"]).Value;
					// Kept so IsValidateInputField can skip the duplicate check while the name is
					// unchanged.
					this.m_sOldName = this.tbLocationName.Text;
				}

				if(oAttrs.ContainsKey("description"))
				{
					this.tbDescription.Text = ((weltedex.ldap.CAttribute)oAttrs["description"]).Value;
				}

				if(oAttrs.ContainsKey("apatProps"))
				{
					string tempProps = ((weltedex.ldap.CAttribute)oAttrs["apatProps"]).Value;
					// Splits the stored props on '&'. Each lookup then reads one key of the
					// total.band, audio.band and video.band pairs that btnOk_Click writes.
					weltedex.comm.CAttributeTokenizer tk = new weltedex.comm.CAttributeTokenizer(tempProps,"&");
					string total =  tk.GetKeyByValue("total.band","=");
					string audioTotal = tk.GetKeyByValue("audio.band","=");
					string videoTotal = tk.GetKeyByValue("video.band","=");

					// An empty or "-1" total leaves the Unlimited radio button checked. Only a
					// real number switches the dialog to Limited and fills in the total.
					if(total.CompareTo("") != 0)
					{
						if(total.CompareTo(BANDWITH_UNLIMITED) != 0)
						{
							this.rbTotal.Checked = true;
							this.tbTotal.Text = total;
						}
					}

					if(audioTotal.CompareTo("") != 0)
						this.tbAudioBandwidth.Text = audioTotal;

					if(videoTotal.CompareTo("") != 0)
						this.tbVideoBandwidth.Text = videoTotal;

					// Radio checks made from code may not have enabled the fields yet, so this
					// resyncs the bandwidth fields with the loaded Limited/Unlimited state.
					this.SetEnableField(rbTotal.Checked);
				}

				
				// 국가 설정 읽기
				if(oAttrs.ContainsKey("apatLocationGroupId"))
				{
					// This throws if the stored group id is not an integer. The outer catch only
					// logs it, so the device lists below would then stay empty for this location.
					int nGroupId = int.Parse(((weltedex.ldap.CAttribute)oAttrs["apatLocationGroupId"]).Value);

					// If no combo entry carries the stored id, the selection stays as the group
					// loader left it.
					for(int nIndex = 0; nIndex < this.cbLocationGroup.Items.Count; nIndex++)
					{
						// Combo items are ListObject entries whose GetId holds the group id.
						weltedex.share.ListObject oEntry = (weltedex.share.ListObject)this.cbLocationGroup.Items[nIndex];
						if(oEntry.GetId() == nGroupId)
						{
							this.cbLocationGroup.SelectedIndex = nIndex;
							break;
						}
					}
				}


				// These three values are reset at the top of every loop pass, so a missing cn
				// leaves an empty name rather than the previous device's name.
				int nTag = 0;
				int nModelT = 0;
				string nCN = "";
				
				// Devices belong to this location by matching apatLocationId to the location's tag
				// (not its DN), so m_sTag must be read before this search runs.
				string sFilter = "(&(|(objectClass=cmocDevice)(objectClass=apocDevice))"
					+ "(apatLocationId=" + this.m_sTag + "))";
				// Searches the whole device subtree, so both device object classes tied to this
				// tag are returned in one list.
				ArrayList oArrayList = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, weltedex.comm.Common.PATH_DEVICES);
				
				for(int iteration = 0; iteration < oArrayList.Count; iteration++)
				{
					nTag = nModelT = 0;
					nCN = "";

					weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)oArrayList[iteration];

					// apatTag and apatModelT are required here. A device entry missing either one
					// throws, and the rest of the loading is abandoned.
					nTag = int.Parse(((weltedex.ldap.CAttribute)entry.Attributes["apatTag"]).Value);
					if(entry.Attributes.ContainsKey("cn"))
					{
						nCN = ((weltedex.ldap.CAttribute)entry.Attributes["cn"]).Value;
					}
					nModelT = int.Parse(((weltedex.ldap.CAttribute)entry.Attributes["apatModelT"]).Value);

					// The list object carries the tag as its id, the cn as its text and the entry
					// itself, whose DN is used on save.
					weltedex.share.ListObject listobject = new weltedex.share.ListObject(nTag, nCN, entry);
					// The model type is stored on the item so miProperties_Click can choose which
					// property dialog to open.
					listobject.SetListType(nModelT);

					// Model types 3, 4, 7 and 8 go to the terminal list, and 5, 6 and 99 go to the
					// trunk list. Any other type is skipped.
					switch(nModelT)
					{
						case 4:
						case 3:
						case 7:
						case 8:
						{
							string[] szItem = new string[3];
							szItem[0] = nCN;
							szItem[1] = weltedex.comm.Common.GetTerminalTypeName(entry);
							// apatModel is required for terminal types. An entry without it
							// throws, and the rest of the loading is abandoned.
							string modelname = ((weltedex.ldap.CAttribute)entry.Attributes["apatModel"]).Value;
							// Takes the text between the first '=' and the first ',' of apatModel.
							// For example, "cn=X100,ou=models" gives "X100". A value with no comma
							// throws here.
							modelname = modelname.Substring(0,modelname.IndexOf(','));
							modelname = modelname.Substring(modelname.IndexOf('=') + 1);
							szItem[2] = modelname;

							weltedex.share.MnmItem oItem = new weltedex.share.MnmItem(szItem ,entry);
							// The terminal row's id is the device tag as a string.
							oItem.Id = nTag.ToString();
							this.m_oRegTerminals.SelectedList.Items.Add(oItem);
							break;
						}

						case 5:
						case 6:
						case 99:
						{
							// These trunks never appear in lstTrunk, because LoadDeviceList lists
							// only devices with no apatLocationId.
							this.lstSelectedTrunk.Items.Add(listobject);
							break;
						}					
					}					
				}

				// Resets the change baseline now that the stored assignments are in the lists.
				// Without this, every loaded device would be treated as newly added when saving.
				this.lstSelectedTrunk.addedItems();
				this.m_oRegTerminals.SelectedList.addedItems();
			}
			catch(Exception exp)
			{
				// Only logged. The dialog still opens with whatever was loaded before the failure.
				weltedex.debug.DebugView.Debug.println(exp.ToString());
			}
		}

		/// <summary>
		/// 사용된 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when disposing is true. The base class handles
			// the form itself.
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
			this.label1 = new System.Windows.Forms.Label();
			this.tbLocationName = new weltedex.share.control.CTextBox();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.tbAudioBandwidth = new weltedex.share.control.CTextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.tbVideoBandwidth = new weltedex.share.control.CTextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tcLocation = new System.Windows.Forms.TabControl();
			this.tpLocation = new System.Windows.Forms.TabPage();
			this.llLocationGroup = new System.Windows.Forms.LinkLabel();
			this.cbLocationGroup = new weltedex.share.control.CComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.gbBandwidth = new System.Windows.Forms.GroupBox();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.tbTotal = new weltedex.share.control.CTextBox();
			this.rbTotal = new weltedex.share.control.CRadioButton();
			this.rbUnlimited = new weltedex.share.control.CRadioButton();
			this.tpDevices = new System.Windows.Forms.TabPage();
			this.m_oRegTerminals = new weltedex.ui.component.RegTerminals();
			this.tpTrunk = new System.Windows.Forms.TabPage();
			this.btnAddTrunk = new RibbonStyle.RibbonMenuButton();
			this.btnDeleteTrunk = new RibbonStyle.RibbonMenuButton();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.lstSelectedTrunk = new CListBox();
			this.cmLocation = new System.Windows.Forms.ContextMenu();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.lstTrunk = new CListBox();
			this.tcLocation.SuspendLayout();
			this.tpLocation.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.gbBandwidth.SuspendLayout();
			this.tpDevices.SuspendLayout();
			this.tpTrunk.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(91, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "Location Name";
			// 
			// tbLocationName
			// 
			this.tbLocationName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbLocationName.Location = new System.Drawing.Point(152, 16);
			this.tbLocationName.Name = "tbLocationName";
			this.tbLocationName.Size = new System.Drawing.Size(312, 21);
			this.tbLocationName.TabIndex = 0;
			// 
			// tbDescription
			// 
			this.tbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbDescription.Location = new System.Drawing.Point(152, 40);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(312, 21);
			this.tbDescription.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(24, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(68, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "Description";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(24, 45);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(87, 13);
			this.label6.TabIndex = 8;
			this.label6.Text = "Audio Bandwidth";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(232, 46);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(30, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "kbps";
			// 
			// tbAudioBandwidth
			// 
			this.tbAudioBandwidth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbAudioBandwidth.Location = new System.Drawing.Point(128, 41);
			this.tbAudioBandwidth.Name = "tbAudioBandwidth";
			this.tbAudioBandwidth.Size = new System.Drawing.Size(104, 20);
			this.tbAudioBandwidth.TabIndex = 5;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(24, 69);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(87, 13);
			this.label5.TabIndex = 7;
			this.label5.Text = "Video Bandwidth";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(232, 70);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(30, 13);
			this.label4.TabIndex = 5;
			this.label4.Text = "kbps";
			// 
			// tbVideoBandwidth
			// 
			this.tbVideoBandwidth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbVideoBandwidth.Location = new System.Drawing.Point(128, 65);
			this.tbVideoBandwidth.Name = "tbVideoBandwidth";
			this.tbVideoBandwidth.Size = new System.Drawing.Size(104, 20);
			this.tbVideoBandwidth.TabIndex = 6;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.Location = new System.Drawing.Point(345, 340);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 7;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(425, 340);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// tcLocation
			// 
			this.tcLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tcLocation.Controls.Add(this.tpLocation);
			this.tcLocation.Controls.Add(this.tpDevices);
			this.tcLocation.Controls.Add(this.tpTrunk);
			this.tcLocation.Location = new System.Drawing.Point(8, 8);
			this.tcLocation.Name = "tcLocation";
			this.tcLocation.SelectedIndex = 0;
			this.tcLocation.Size = new System.Drawing.Size(496, 326);
			this.tcLocation.TabIndex = 0;
			// 
			// tpLocation
			// 
			this.tpLocation.Controls.Add(this.llLocationGroup);
			this.tpLocation.Controls.Add(this.cbLocationGroup);
			this.tpLocation.Controls.Add(this.label7);
			this.tpLocation.Controls.Add(this.groupBox1);
			this.tpLocation.Controls.Add(this.label2);
			this.tpLocation.Controls.Add(this.tbLocationName);
			this.tpLocation.Controls.Add(this.tbDescription);
			this.tpLocation.Controls.Add(this.label1);
			this.tpLocation.Location = new System.Drawing.Point(4, 22);
			this.tpLocation.Name = "tpLocation";
			this.tpLocation.Size = new System.Drawing.Size(488, 300);
			this.tpLocation.TabIndex = 0;
			this.tpLocation.Text = "General";
			// 
			// llLocationGroup
			// 
			this.llLocationGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.llLocationGroup.AutoSize = true;
			this.llLocationGroup.Location = new System.Drawing.Point(438, 73);
			this.llLocationGroup.Name = "llLocationGroup";
			this.llLocationGroup.Size = new System.Drawing.Size(26, 12);
			this.llLocationGroup.TabIndex = 10;
			this.llLocationGroup.TabStop = true;
			this.llLocationGroup.Text = "Edit";
			this.llLocationGroup.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llLocationGroup_LinkClicked);
			// 
			// cbLocationGroup
			// 
			this.cbLocationGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbLocationGroup.FormattingEnabled = true;
			this.cbLocationGroup.Location = new System.Drawing.Point(152, 70);
			this.cbLocationGroup.Name = "cbLocationGroup";
			this.cbLocationGroup.Size = new System.Drawing.Size(280, 20);
			this.cbLocationGroup.TabIndex = 2;
			this.cbLocationGroup.SelectedIndexChanged += new System.EventHandler(this.cbLocationGroup_SelectedIndexChanged);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(24, 73);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(91, 12);
			this.label7.TabIndex = 3;
			this.label7.Text = "Location Group";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.gbBandwidth);
			this.groupBox1.Controls.Add(this.rbTotal);
			this.groupBox1.Controls.Add(this.rbUnlimited);
			this.groupBox1.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.groupBox1.Location = new System.Drawing.Point(24, 106);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(440, 160);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Bandwidth Information";
			// 
			// gbBandwidth
			// 
			this.gbBandwidth.Controls.Add(this.label9);
			this.gbBandwidth.Controls.Add(this.label10);
			this.gbBandwidth.Controls.Add(this.tbTotal);
			this.gbBandwidth.Controls.Add(this.label6);
			this.gbBandwidth.Controls.Add(this.label3);
			this.gbBandwidth.Controls.Add(this.tbAudioBandwidth);
			this.gbBandwidth.Controls.Add(this.label5);
			this.gbBandwidth.Controls.Add(this.label4);
			this.gbBandwidth.Controls.Add(this.tbVideoBandwidth);
			this.gbBandwidth.Location = new System.Drawing.Point(24, 48);
			this.gbBandwidth.Name = "gbBandwidth";
			this.gbBandwidth.Size = new System.Drawing.Size(288, 96);
			this.gbBandwidth.TabIndex = 9;
			this.gbBandwidth.TabStop = false;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label9.Location = new System.Drawing.Point(24, 21);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(84, 13);
			this.label9.TabIndex = 8;
			this.label9.Text = "Total Bandwidth";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label10.Location = new System.Drawing.Point(232, 22);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(30, 13);
			this.label10.TabIndex = 5;
			this.label10.Text = "kbps";
			// 
			// tbTotal
			// 
			this.tbTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbTotal.Location = new System.Drawing.Point(128, 17);
			this.tbTotal.Name = "tbTotal";
			this.tbTotal.Size = new System.Drawing.Size(104, 20);
			this.tbTotal.TabIndex = 4;
			// 
			// rbTotal
			// 
			this.rbTotal.Location = new System.Drawing.Point(128, 24);
			this.rbTotal.Name = "rbTotal";
			this.rbTotal.Size = new System.Drawing.Size(80, 24);
			this.rbTotal.TabIndex = 1;
			this.rbTotal.Text = "Limited";
			this.rbTotal.CheckedChanged += new System.EventHandler(this.rbUnlimited_CheckedChanged);
			// 
			// rbUnlimited
			// 
			this.rbUnlimited.Checked = true;
			this.rbUnlimited.Location = new System.Drawing.Point(24, 24);
			this.rbUnlimited.Name = "rbUnlimited";
			this.rbUnlimited.Size = new System.Drawing.Size(96, 24);
			this.rbUnlimited.TabIndex = 0;
			this.rbUnlimited.TabStop = true;
			this.rbUnlimited.Text = "Unlimited";
			this.rbUnlimited.CheckedChanged += new System.EventHandler(this.rbUnlimited_CheckedChanged);
			// 
			// tpDevices
			// 
			this.tpDevices.Controls.Add(this.m_oRegTerminals);
			this.tpDevices.Location = new System.Drawing.Point(4, 22);
			this.tpDevices.Name = "tpDevices";
			this.tpDevices.Size = new System.Drawing.Size(488, 300);
			this.tpDevices.TabIndex = 1;
			this.tpDevices.Text = "Terminal";
			// 
			// m_oRegTerminals
			// 
			this.m_oRegTerminals.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_oRegTerminals.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_oRegTerminals.Location = new System.Drawing.Point(16, 0);
			this.m_oRegTerminals.Name = "m_oRegTerminals";
			this.m_oRegTerminals.Size = new System.Drawing.Size(456, 285);
			this.m_oRegTerminals.TabIndex = 22;
			// 
			// tpTrunk
			// 
			this.tpTrunk.Controls.Add(this.btnAddTrunk);
			this.tpTrunk.Controls.Add(this.btnDeleteTrunk);
			this.tpTrunk.Controls.Add(this.label11);
			this.tpTrunk.Controls.Add(this.label12);
			this.tpTrunk.Controls.Add(this.lstSelectedTrunk);
			this.tpTrunk.Controls.Add(this.lstTrunk);
			this.tpTrunk.Location = new System.Drawing.Point(4, 22);
			this.tpTrunk.Name = "tpTrunk";
			this.tpTrunk.Size = new System.Drawing.Size(488, 300);
			this.tpTrunk.TabIndex = 2;
			this.tpTrunk.Text = "Trunk";
			// 
			// btnAddTrunk
			// 
			this.btnAddTrunk.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.IsNone;
			this.btnAddTrunk.BackColor = System.Drawing.Color.Transparent;
			this.btnAddTrunk.ColorBase = System.Drawing.Color.FromArgb(((System.Byte)(186)), ((System.Byte)(209)), ((System.Byte)(240)));
			this.btnAddTrunk.ColorBaseStroke = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(187)), ((System.Byte)(213)));
			this.btnAddTrunk.ColorOn = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(214)), ((System.Byte)(78)));
			this.btnAddTrunk.ColorOnStroke = System.Drawing.Color.FromArgb(((System.Byte)(196)), ((System.Byte)(177)), ((System.Byte)(118)));
			this.btnAddTrunk.ColorPress = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			this.btnAddTrunk.ColorPressStroke = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(64)), ((System.Byte)(0)));
			this.btnAddTrunk.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnAddTrunk.FadingSpeed = 20;
			this.btnAddTrunk.FlatAppearance.BorderSize = 0;
			this.btnAddTrunk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAddTrunk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnAddTrunk.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnAddTrunk.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.Left;
			this.btnAddTrunk.Image = global::Properties.Resources.forward;
			this.btnAddTrunk.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
			this.btnAddTrunk.ImageOffset = 2;
			this.btnAddTrunk.IsPressed = false;
			this.btnAddTrunk.KeepPress = false;
			this.btnAddTrunk.Location = new System.Drawing.Point(230, 123);
			this.btnAddTrunk.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnAddTrunk.MenuPos = new System.Drawing.Point(0, 0);
			this.btnAddTrunk.Name = "btnAddTrunk";
			this.btnAddTrunk.Radius = 8;
			this.btnAddTrunk.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.OnCheck;
			this.btnAddTrunk.Size = new System.Drawing.Size(22, 22);
			this.btnAddTrunk.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
			this.btnAddTrunk.SplitDistance = 0;
			this.btnAddTrunk.TabIndex = 47;
			this.btnAddTrunk.Title = "";
			this.btnAddTrunk.UseVisualStyleBackColor = true;
			this.btnAddTrunk.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDeleteTrunk
			// 
			this.btnDeleteTrunk.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.IsNone;
			this.btnDeleteTrunk.BackColor = System.Drawing.Color.Transparent;
			this.btnDeleteTrunk.ColorBase = System.Drawing.Color.FromArgb(((System.Byte)(186)), ((System.Byte)(209)), ((System.Byte)(240)));
			this.btnDeleteTrunk.ColorBaseStroke = System.Drawing.Color.FromArgb(((System.Byte)(152)), ((System.Byte)(187)), ((System.Byte)(213)));
			this.btnDeleteTrunk.ColorOn = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(214)), ((System.Byte)(78)));
			this.btnDeleteTrunk.ColorOnStroke = System.Drawing.Color.FromArgb(((System.Byte)(196)), ((System.Byte)(177)), ((System.Byte)(118)));
			this.btnDeleteTrunk.ColorPress = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			this.btnDeleteTrunk.ColorPressStroke = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(64)), ((System.Byte)(0)));
			this.btnDeleteTrunk.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDeleteTrunk.FadingSpeed = 20;
			this.btnDeleteTrunk.FlatAppearance.BorderSize = 0;
			this.btnDeleteTrunk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDeleteTrunk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDeleteTrunk.ForeColor = System.Drawing.Color.DarkBlue;
			this.btnDeleteTrunk.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.Left;
			this.btnDeleteTrunk.Image = global::Properties.Resources.back;
			this.btnDeleteTrunk.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Top;
			this.btnDeleteTrunk.ImageOffset = 2;
			this.btnDeleteTrunk.IsPressed = false;
			this.btnDeleteTrunk.KeepPress = false;
			this.btnDeleteTrunk.Location = new System.Drawing.Point(230, 146);
			this.btnDeleteTrunk.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnDeleteTrunk.MenuPos = new System.Drawing.Point(0, 0);
			this.btnDeleteTrunk.Name = "btnDeleteTrunk";
			this.btnDeleteTrunk.Radius = 8;
			this.btnDeleteTrunk.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.OnCheck;
			this.btnDeleteTrunk.Size = new System.Drawing.Size(22, 22);
			this.btnDeleteTrunk.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
			this.btnDeleteTrunk.SplitDistance = 0;
			this.btnDeleteTrunk.TabIndex = 46;
			this.btnDeleteTrunk.Title = "";
			this.btnDeleteTrunk.UseVisualStyleBackColor = true;
			this.btnDeleteTrunk.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// label11
			// 
			this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label11.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.label11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label11.ForeColor = System.Drawing.Color.White;
			this.label11.Location = new System.Drawing.Point(256, 15);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(216, 16);
			this.label11.TabIndex = 27;
			this.label11.Text = "Selected Trunks";
			// 
			// label12
			// 
			this.label12.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.label12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label12.ForeColor = System.Drawing.Color.White;
			this.label12.Location = new System.Drawing.Point(16, 15);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(208, 16);
			this.label12.TabIndex = 26;
			this.label12.Text = "Trunk List";
			// 
			// lstSelectedTrunk
			// 
			this.lstSelectedTrunk.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lstSelectedTrunk.ContextMenu = this.cmLocation;
			this.lstSelectedTrunk.ItemHeight = 12;
			this.lstSelectedTrunk.Location = new System.Drawing.Point(256, 31);
			this.lstSelectedTrunk.Name = "lstSelectedTrunk";
			this.lstSelectedTrunk.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstSelectedTrunk.Size = new System.Drawing.Size(216, 232);
			this.lstSelectedTrunk.TabIndex = 23;
			this.lstSelectedTrunk.DoubleClick += new System.EventHandler(this.btnDelete_Click);
			this.lstSelectedTrunk.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstDeviceList_MouseDown);
			// 
			// cmLocation
			// 
			this.cmLocation.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.miProperties});
			// 
			// miProperties
			// 
			this.miProperties.Index = 0;
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
			// 
			// lstTrunk
			// 
			this.lstTrunk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.lstTrunk.ContextMenu = this.cmLocation;
			this.lstTrunk.ItemHeight = 12;
			this.lstTrunk.Location = new System.Drawing.Point(16, 31);
			this.lstTrunk.Name = "lstTrunk";
			this.lstTrunk.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstTrunk.Size = new System.Drawing.Size(208, 232);
			this.lstTrunk.Sorted = true;
			this.lstTrunk.TabIndex = 22;
			this.lstTrunk.DoubleClick += new System.EventHandler(this.btnAdd_Click);
			this.lstTrunk.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstDeviceList_MouseDown);
			// 
			// LocationPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(512, 375);
			this.Controls.Add(this.tcLocation);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Name = "LocationPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Location Properties";
			this.tcLocation.ResumeLayout(false);
			this.tpLocation.ResumeLayout(false);
			this.tpLocation.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.gbBandwidth.ResumeLayout(false);
			this.gbBandwidth.PerformLayout();
			this.tpDevices.ResumeLayout(false);
			this.tpTrunk.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 등록된 단말리스트에 Device를 읽는다.
		/// </summary>
		private void LoadDeviceList()
		{
			// Any failure is logged, and lstTrunk keeps the items added before it.
			try
			{
				int nTag = 0;
				int nModelT = 0;
				string nCN = "";

				// Shows only devices that have no location yet and are not terminal model types
				// (3, 4, 7, 8). The terminal control's own list handles terminals.
				string sFilter = "(&(!(apatLocationId=*))"
					+ "(&(!(apatModelT=4))"
					+ "(!(apatModelT=8))"
					+ "(!(apatModelT=7))"
					+ "(!(apatModelT=3)))"
					+ "(|(objectClass=cmocDevice)"
					+ "(objectClass=apocDevice)))";

				// Writes the filter to the debug view before the search.
				weltedex.debug.DebugView.Debug.println("filter: " + sFilter);
				ArrayList oArrayList = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sFilter, weltedex.comm.Common.PATH_DEVICES);
				for(int iteration = 0; iteration < oArrayList.Count; iteration++)
				{
					nTag = nModelT = 0;
					nCN = "";

					weltedex.ldap.CLdapEntry entry = (weltedex.ldap.CLdapEntry)oArrayList[iteration];

					// apatTag and apatModelT are required here. A device missing either one throws
					// and ends the loop.
					nTag = int.Parse(((weltedex.ldap.CAttribute)entry.Attributes["apatTag"]).Value);
					if(entry.Attributes.ContainsKey("cn"))
						nCN = ((weltedex.ldap.CAttribute)entry.Attributes["cn"]).Value;

					nModelT = int.Parse(((weltedex.ldap.CAttribute)entry.Attributes["apatModelT"]).Value);
					weltedex.share.ListObject listobject = new weltedex.share.ListObject(nTag, nCN, entry);

					// The model type is later read by miProperties_Click to pick the property
					// dialog.
					listobject.SetListType(nModelT);

					// Only trunk-like types (5, 6, 99) are offered in the trunk source list.
					switch(nModelT)
					{
						case 5:
						case 6:
						case 99:
						{
							// lstTrunk is sorted, so items appear by display text rather than
							// search order.
							this.lstTrunk.Items.Add(listobject);
							break;
						}
					}
				}
			}
			catch(Exception exp)
			{
				weltedex.debug.DebugView.Debug.println(exp.ToString());
			}
		}

		/// <summary>
		/// Called with true when Limited is chosen. The total, audio and video fields are editable
		/// only in that mode.
		/// </summary>
		private void SetEnableField(bool IsTotal)
		{
			// Disabling the group box greys out all of its children. The three text boxes are also
			// set directly so their own Enabled state matches.
			this.gbBandwidth.Enabled = IsTotal;
			this.tbTotal.Enabled = IsTotal;
			this.tbAudioBandwidth.Enabled = IsTotal;
			this.tbVideoBandwidth.Enabled = IsTotal;
		}

		/// <summary>
		/// Checks run in order and stop at the first failure, which also focuses the offending
		/// field. Bandwidth checks apply only when Limited is checked.
		/// </summary>
		private bool IsValidateInputField()
		{
			// Only an empty name is caught here. A name of spaces passes this check.
			if(this.tbLocationName.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to location name.", "Warning"
					, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbLocationName.Focus();
				return false;
			}
			
			// The total is checked only for being non-empty here. It is first parsed as an integer
			// in isOverBandwidth.
			if(this.rbTotal.Checked && this.tbTotal.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to total bandwidth.", "Warning"
					, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbTotal.Focus();
				return false;
			}
			else if(this.rbTotal.Checked && this.tbAudioBandwidth.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to audio bandwidth.", "Warning"
					, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbAudioBandwidth.Focus();
				return false;
			}
			else if(this.rbTotal.Checked && this.tbVideoBandwidth.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to video bandwidth.", "Warning"
					, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbVideoBandwidth.Focus();
				return false;
			}
			else if(this.rbTotal.Checked && !weltedex.comm.Common.IsNumeric(tbAudioBandwidth.Text))
			{
				MessageBox.Show(this, "Only a numeric value permitted in a audio bandwidth!", "Warning"
					, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbAudioBandwidth.Focus();
				return false;
			}
			else if(this.rbTotal.Checked && !weltedex.comm.Common.IsNumeric(tbVideoBandwidth.Text))
			{
				MessageBox.Show(this, "Only a numeric value permitted in a video bandwidth!", "Warning"
					, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbVideoBandwidth.Focus();
				return false;
			}
			
			// The duplicate check is skipped when the name is unchanged, so editing a location
			// never reports a clash with itself.
			if(this.m_sOldName.CompareTo(this.tbLocationName.Text) != 0
				&& weltedex.comm.Common.IsDuplicateName(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, weltedex.comm.Common.PATH_LOCATIONS, "cn",
				this.tbLocationName.Text))
			{
				MessageBox.Show(this, "Already exist same name '" + this.tbLocationName.Text + "'.", "Warning"
					, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbLocationName.Focus();
				return false;
			}
			
			// Runs after the duplicate check, so a name that both clashes and has special
			// characters reports the clash.
			if(weltedex.comm.Common.IsSpecificChar(this.tbLocationName.Text))
			{
				MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a location name!", "Warning"
					, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbLocationName.Focus();
				return false;
			}

			// Rejects the input when audio plus video is greater than the total. For example,
			// total 1000 with audio 400 and video 700 gives 1100, which is rejected; 400 and 600
			// are accepted.
			if(this.rbTotal.Checked && this.isOverBandwidth())
			{
				MessageBox.Show(this, "Invalid audio or video bandwidth size!\r\n" 
					+ "Total bandwidth must be smaller than audio+vidio bandwidth.", "Warning"
					, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbTotal.Focus();
				return false;
			}

			return true;
		}

		/// <summary>
		/// Called only when Limited is checked and all three fields are filled, with audio and
		/// video already passing IsNumeric.
		/// </summary>
		private bool isOverBandwidth()
		{
			// A total that is not an integer, or a number too large for int, throws here. That
			// exception reaches the catch in btnOk_Click.
			int audio = int.Parse(tbAudioBandwidth.Text);
			int video = int.Parse(tbVideoBandwidth.Text);
			int total = int.Parse(tbTotal.Text);
			int temp = audio + video;

			if(temp > total)
				return true;

			return false;
		}

		/// <summary>
		/// Runs the validation, collects changed attributes, writes the location, then writes
		/// device assignment changes. It closes on success. Any exception in these steps is
		/// reported in a message box, and the dialog stays open.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{	
				if(this.IsValidateInputField())
				{
					// 창에 변경 사항이 발생했는지 여부
					if(weltedex.comm.Common.isChangedControl(this) == false)
					{
						this.Close();
						return;
					}

					// Holds only attributes to write or delete. isUpdateAttribute decides per
					// control using the content type.
					Hashtable oHashAttrs = new Hashtable();

					if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, this.tbLocationName))
					{
						// cn is written only when isUpdateAttribute reports the name control for
						// this content type.
						oHashAttrs.Add("cn", new weltedex.ldap.CAttribute("cn", this.tbLocationName.Text, false));
					}
					
					if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, this.tbDescription))
					{
						// Clearing the description on an existing location removes the attribute.
						// A new location simply omits it.
						if(this.tbDescription.Text.Length > 0)
						{
							oHashAttrs.Add("description", new weltedex.ldap.CAttribute("description", this.tbDescription.Text, false));
						}
						else if(this.m_oContentType == weltedex.comm.ContentType.ctModify)
						{
							oHashAttrs.Add("description", new weltedex.ldap.CAttribute("description", weltedex.ldap.LdapModificationType.amtDelete));
						}
					}

					// Builds the stored props string. For example, Unlimited with empty fields
					// gives "total.band=-1&audio.band=&video.band=". This is the same format the
					// edit constructor parses.
					StringBuilder _props = new StringBuilder();
					_props.Append("total.band=");
					// Unlimited always writes the marker, even if tbTotal still holds text. Audio
					// and video are written as typed in either mode.
					if(this.rbUnlimited.Checked)
						_props.Append(BANDWITH_UNLIMITED);
					else
						_props.Append(this.tbTotal.Text);

					_props.Append("&audio.band=").Append(this.tbAudioBandwidth.Text);
					_props.Append("&video.band=").Append(this.tbVideoBandwidth.Text);

					
					// apatProps is rewritten as a whole if any one of the four bandwidth controls
					// changed.
					weltedex.share.control.IDataModel[] dataModel = {this.rbUnlimited, this.tbTotal, this.tbAudioBandwidth, this.tbVideoBandwidth};
					if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, dataModel))
					{
						// The four controls are checked as one group because they share this
						// single attribute.
						oHashAttrs.Add("apatProps", new weltedex.ldap.CAttribute("apatProps", _props.ToString(), false));
					}


					// 국가 설정
					weltedex.share.ListObject listObj = (weltedex.share.ListObject)this.cbLocationGroup.SelectedItem;
					if(weltedex.comm.Common.isUpdateAttribute(m_oContentType, this.cbLocationGroup))
					{
						// A group id of 0 or less means no group. On modify this removes the
						// attribute.
						if(listObj != null && listObj.GetId() > 0)
						{
							oHashAttrs.Add("apatLocationGroupId", new weltedex.ldap.CAttribute("apatLocationGroupId", listObj.GetId().ToString(), false));
						}
						else if(this.m_oContentType == weltedex.comm.ContentType.ctModify)
						{
							oHashAttrs.Add("apatLocationGroupId", new weltedex.ldap.CAttribute("apatLocationGroupId", weltedex.ldap.LdapModificationType.amtDelete));
						}
					}


					if( m_oContentType == weltedex.comm.ContentType.ctAdd)
					{
						// Counts existing location entries to find the largest tag in use.
						weltedex.ui.search.OrganizationEntryCounter entryCounter = new weltedex.ui.search.OrganizationEntryCounter(m_oServerNode, weltedex.ui.search.Function.fLocation
							, weltedex.ui.search.OperationMode.omAdd, weltedex.comm.Common.PATH_LOCATIONS);
						// The new tag is one more than the current maximum counted among
						// locations. Device assignments refer to this tag.
						string strTag = (entryCounter.MaxId + 1).ToString();
						// This is the only attribute created with true as its third argument.
						oHashAttrs.Add("apatTag", new weltedex.ldap.CAttribute("apatTag", strTag, true));

						
						// Creates the entry under the locations path with object class
						// apocLocation, keyed by apatTag and the new tag. The collected attributes
						// go with it.
						weltedex.ldap.CLdapEntry loEntry = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.createCommonEntry(weltedex.comm.Common.PATH_LOCATIONS, "apatTag"
							, strTag, "apocLocation", oHashAttrs);
					
						// Called after the entry exists, so the counter reflects the new location.
						entryCounter.UpdateCountInfo();
						// Records the new DN so the dialog now points at the created entry.
						this.m_sCurrentPath = loEntry.getDn();

						// m_sTag must be set before the device loops below, because they write it
						// into apatLocationId.
						this.m_sTag = strTag;

						if(this.m_oFrame != null)
						{
							string[] szItem = new string[3];
							// The first column is a running number, one more than the current row
							// count.
							szItem[0] = (this.m_oFrame.GetLvControl().Items.Count + 1).ToString();
							szItem[1] = this.tbLocationName.Text;
							szItem[2] = this.tbDescription.Text;

							m_oFrame.GetLvControl().Items.Add(new weltedex.share.MnmItem(szItem, loEntry));
						}
					}
					else
					{
						((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(this.m_sCurrentPath, oHashAttrs);
						if(this.m_oFrame != null)
						{
							// Assumes the list row being edited is still selected in the parent
							// frame.
							weltedex.share.MnmItem oItem = (weltedex.share.MnmItem)m_oFrame.GetLvControl().SelectedItems[0];
							oItem.SubItems[1].Text = this.tbLocationName.Text;
							oItem.SubItems[2].Text = this.tbDescription.Text;
						}
					}

					// Runs after the location write and before any device write.
					weltedex.comm.Common.UpdateLastModAttr(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, weltedex.comm.Common.PATH_LOCATIONS);


					// The same single-attribute table is reused for every device write below.
					Hashtable oTable = new Hashtable();
					// On add, m_sTag now holds the new tag. On modify, it holds the tag read by
					// the edit constructor.
					oTable.Add("apatLocationId", new weltedex.ldap.CAttribute("apatLocationId", m_sTag, false));

					// 신규 등록 리스트
					for(int i=0; i < m_oRegTerminals.SelectedList.NewItems.Count; i++)
					{
						// NewItems holds the terminals added to the list since the last baseline.
						weltedex.share.MnmItem oItem = (weltedex.share.MnmItem)this.m_oRegTerminals.SelectedList.NewItems[i];

						((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(oItem.Entry.getDn(), oTable);

						// Each referenced terminal entry gets the location too. A failure on one
						// reference is logged and the rest continue.
						if(oItem.Entry.Attributes.ContainsKey("cmatTerminalRef"))
						{
							ArrayList oArray = ((weltedex.ldap.CAttribute)oItem.Entry.Attributes["cmatTerminalRef"]).getValues();
							for(int j=0; j<oArray.Count; j++)
							{
								try
								{
									((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(oArray[j].ToString(), oTable);
								}
								catch(Exception e3) { weltedex.debug.DebugView.Debug.println(e3.ToString()); }
							}
						}
					}

					for(int i=0; i < lstSelectedTrunk.NewItems.Count; i++)
					{
						// The same steps as for terminals, applied to trunks moved into the
						// selected list.
						weltedex.share.ListObject oItem = (weltedex.share.ListObject)this.lstSelectedTrunk.NewItems[i];

						((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(oItem.Entry.getDn(), oTable);

						if(oItem.Entry.Attributes.ContainsKey("cmatTerminalRef"))
						{
							ArrayList oArray = ((weltedex.ldap.CAttribute)oItem.Entry.Attributes["cmatTerminalRef"]).getValues();
							for(int j=0; j<oArray.Count; j++)
							{
								try
								{
									((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(oArray[j].ToString(), oTable);
								}
								catch(Exception e2) { weltedex.debug.DebugView.Debug.println(e2.ToString()); }
							}
						}
					}


					// 등록 해지 리스트
					for(int i=0; i < m_oRegTerminals.SelectedList.RemoveItems.Count; i++)
					{
						// removeOneProperty takes away only this location's tag value from
						// apatLocationId.
						weltedex.share.MnmItem oItem = (weltedex.share.MnmItem)this.m_oRegTerminals.SelectedList.RemoveItems[i];

						((weltedex.comm.DServer)m_oServerNode.DS).Ldap.removeOneProperty(oItem.Entry.getDn(), "apatLocationId", m_sTag);

						if(oItem.Entry.Attributes.ContainsKey("cmatTerminalRef"))
						{
							ArrayList oArray = ((weltedex.ldap.CAttribute)oItem.Entry.Attributes["cmatTerminalRef"]).getValues();
							for(int j=0; j<oArray.Count; j++)
							{
								try
								{
									((weltedex.comm.DServer)m_oServerNode.DS).Ldap.removeOneProperty(oArray[j].ToString(), "apatLocationId", m_sTag);
								}
								catch(Exception e1) { weltedex.debug.DebugView.Debug.println(e1.ToString()); }
							}
						}
						
					}

					for(int i=0; i < lstSelectedTrunk.RemoveItems.Count; i++)
					{
						// The same removal steps, applied to trunks moved back to lstTrunk.
						weltedex.share.ListObject oItem = (weltedex.share.ListObject)this.lstSelectedTrunk.RemoveItems[i];

						((weltedex.comm.DServer)m_oServerNode.DS).Ldap.removeOneProperty(oItem.Entry.getDn(), "apatLocationId", m_sTag);

						if(oItem.Entry.Attributes.ContainsKey("cmatTerminalRef"))
						{
							ArrayList oArray = ((weltedex.ldap.CAttribute)oItem.Entry.Attributes["cmatTerminalRef"]).getValues();
							for(int j=0; j<oArray.Count; j++)
							{
								try
								{
									((weltedex.comm.DServer)m_oServerNode.DS).Ldap.removeOneProperty(oArray[j].ToString(), "apatLocationId", m_sTag);
								}
								catch(Exception e0) { weltedex.debug.DebugView.Debug.println(e0.ToString()); }
							}
						}
					}

					// After a successful add, switching to modify keeps any later save from
					// creating a second entry.
					if(this.m_oContentType == weltedex.comm.ContentType.ctAdd)
					{
						this.m_oContentType = weltedex.comm.ContentType.ctModify;
					}

					// Reached only when every write above succeeded.
					this.Close();
				}
			}
			catch(Exception ex)
			{
				// Any failure from validation parsing, the location write or a device write lands
				// here. The dialog stays open.
				weltedex.debug.DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// 통신 에러 체크후 재접속 태스크 재구동
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// btnCancel also carries DialogResult.Cancel and is the form's CancelButton, so Escape
			// closes the dialog too.
			this.Close();
		}

		/// <summary>
		/// Moves the selected candidate trunks into the selected list. Nothing reaches the
		/// directory until Ok.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			ListBox lstBoxS = null;
			ListBox lstBoxD = null;
			string sTabName = "";

			try
			{
				// The sender is either the button or a list (on double-click). Both are inside the
				// trunk tab, so the parent's name selects the list pair.
				sTabName = ((Button)sender).Parent.Name;
			}
			catch(System.InvalidCastException)
			{
				// Reached on a double-click in lstTrunk, whose parent is the trunk tab.
				sTabName = ((ListBox)sender).Parent.Name;
			}

			if(sTabName.CompareTo(tpTrunk.Name) == 0)
			{
				lstBoxS = lstTrunk;
				lstBoxD = lstSelectedTrunk;
			}
			
			// lstBoxS stays null if the sender is not inside the trunk tab.
			if(lstBoxS.SelectedIndex >= 0)
			{
				// Always takes item 0, because removing an item shifts the remaining selected
				// items down.
				while(lstBoxS.SelectedItems.Count > 0)
				{
					weltedex.share.ListObject lstObject = (weltedex.share.ListObject)lstBoxS.SelectedItems[0];

					// The object is added to the target before it is removed from the source.
					// Removing it also deselects it, which lets the loop end.
					lstBoxD.Items.Add(lstObject);
					lstBoxS.Items.Remove(lstObject);
				}
			}
			else
			{
				// Shown when no candidate trunk is selected.
				MessageBox.Show(this, "Select Device name.", "Warning"
					, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Moves the selected assigned trunks back to lstTrunk. The sender is resolved the same way
		/// as in btnAdd_Click.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			ListBox lstBoxS = null;
			ListBox lstBoxD = null;
			string sTabName = "";

			try
			{
				sTabName = ((Button)sender).Parent.Name;
			}
			catch(System.InvalidCastException)
			{
				sTabName = ((ListBox)sender).Parent.Name;
			}

			if(sTabName.CompareTo(tpTrunk.Name) == 0)
			{
				lstBoxS = lstTrunk;
				lstBoxD = lstSelectedTrunk;
			}

			// Checks the selected list, the source of this move.
			if(lstBoxD.SelectedIndex >= 0)
			{
				while(lstBoxD.SelectedItems.Count != 0)
				{
					weltedex.share.ListObject lstObject = (weltedex.share.ListObject)lstBoxD.SelectedItems[0];

					// lstTrunk is sorted, so a returned trunk takes its sorted place, not its old
					// position.
					lstBoxS.Items.Add(lstObject);
					lstBoxD.Items.Remove(lstObject);
				}
			}
			else
			{
				MessageBox.Show(this, "Select device list.", "Warning"
					, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Both radio buttons use this handler. It reads only rbTotal, so both raise the same
		/// result.
		/// </summary>
		private void rbUnlimited_CheckedChanged(object sender, System.EventArgs e)
		{
			this.SetEnableField(rbTotal.Checked);
		}

		/// <summary>
		/// 단말 리스트에서. 메뉴 - 속성보기 실행
		/// </summary>
		private void miProperties_Click(object sender, System.EventArgs e)
		{
			weltedex.share.ListObject lstObject = null;
			// SourceControl is whichever list opened the shared context menu.
			lstObject = (weltedex.share.ListObject)((ListBox)cmLocation.SourceControl).SelectedItem;

			if(lstObject != null)
			{
				switch(lstObject.GetListType())
				{
					case 5:
					{
						// A null frame is passed, so the child dialog does not update any parent
						// list.
						weltedex.ui.device.prop.GatekeeperPropertiesFrm form = new weltedex.ui.device.prop.GatekeeperPropertiesFrm(null, m_oServerNode, lstObject.Entry.getDn());
						form.ShowDialog(this);
						break;
					}

					case 4:
					case 3:
					case 7:
					{
						weltedex.ui.device.prop.DevicePropertiesFrm form = new weltedex.ui.device.prop.DevicePropertiesFrm(null, m_oServerNode, lstObject.Entry.getDn(), "");
						form.ShowDialog(this);					
						break;
					}

					case 6:
					{
						weltedex.ui.device.prop.ProxyServerPropertiesFrm form = new weltedex.ui.device.prop.ProxyServerPropertiesFrm(null, m_oServerNode, lstObject.Entry.getDn());
						form.ShowDialog(this);						
						break;
					}

					case 99:
					{
						weltedex.ui.device.prop.TrunkGatewayPropertiesFrm form = new weltedex.ui.device.prop.TrunkGatewayPropertiesFrm(null, m_oServerNode, lstObject.Entry.getDn());
						form.ShowDialog(this);						
						break;
					}
				}
			}
		}

		/// <summary>
		/// Any exception here is ignored, so a failed cast leaves the menu item as it was.
		/// </summary>
		private void lstDeviceList_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				// Enables Properties only when the clicked list has a selected item, since this
				// menu is shared by both trunk lists.
				weltedex.share.ListObject lstObject = (weltedex.share.ListObject)((ListBox)sender).SelectedItem;
				if(lstObject != null)
				{
					this.miProperties.Enabled = true;
				}
				else
				{
					this.miProperties.Enabled = false;
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// LocationGroup Property
		/// </summary>
		private void llLocationGroup_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The selected combo item's entry DN is what the group dialog opens.
			weltedex.share.ListObject oEntry = (weltedex.share.ListObject)this.cbLocationGroup.SelectedItem;
			// Ids -1 and 0 are treated as no group, so there is nothing to open.
			if(oEntry != null && oEntry.GetId() != -1 && oEntry.GetId() != 0)
			{
				LocationGroupPropertiesFrm frmPopup = new LocationGroupPropertiesFrm(null, this.m_oServerNode, oEntry.Entry.getDn());
				frmPopup.ShowDialog(this);
			}
		}

		/// <summary>
		/// Enables the Edit link only for a real group. This also runs when the edit constructor
		/// sets the stored group's index.
		/// </summary>
		private void cbLocationGroup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			weltedex.share.ListObject oEntry = (weltedex.share.ListObject)this.cbLocationGroup.SelectedItem;
			if(oEntry != null && oEntry.GetId() != -1 && oEntry.GetId() != 0)
			{
				this.llLocationGroup.Enabled = true;
			}
			else
			{
				this.llLocationGroup.Enabled = false;
			}
		}

	}
}
