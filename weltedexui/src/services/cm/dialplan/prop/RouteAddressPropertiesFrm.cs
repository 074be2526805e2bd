/*
 * Shows and edits one route pattern entry in the server's LDAP directory, either as a new entry or
 * as an existing one at a given path. The constructors fill the partition, trunk and routing list,
 * and AAR group combos from the directory. In modify mode the entry's attributes are then matched
 * against those items. On Ok the input is validated and an attribute table is built from the
 * controls, including the composed cmatProps and cmatRouteTrunks strings. The entry is then
 * created or updated, and the parent frame's list row is refreshed to match. The combos must be
 * filled before any stored value can be selected in them, which is why the path constructor chains
 * to the basic one first.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using weltedex.ldap;
using weltedex.comm;
using weltedex.share;
using weltedex.share.control;
using weltedex.ui.search;
using weltedex.ui.component;
using weltedex.ui.services.cm;
using weltedex.ui.services.cm.dialplan;
using weltedex.ui.device;
using weltedex.ui.device.prop;

namespace weltedex.ui.services.cm.dialplan.prop
{
	/// <summary>
	/// RouteAddressPropertiesFrm에 대한 요약 설명입니다.
	/// </summary>
	public class RouteAddressPropertiesFrm : System.Windows.Forms.Form
	{
		#region Property
		/// <summary>
		/// Parent list dialog; its list control gets a new row on add, or its selected row is
		/// rewritten on modify. When null, the list update is skipped.
		/// </summary>
		RouteAddressFrm								m_frame 					= null;									// 설정 라우팅 패턴 관리 Dialog
		/// <summary>
		/// Server node whose DS, cast to DServer, supplies the Ldap connection used for every
		/// lookup and write in this form.
		/// </summary>
		MenuNode									m_oServerNode;												// 서버
		
		/// <summary>
		/// Starts as add; the path constructor switches it to modify, which turns cleared fields
		/// into attribute deletes and enables removeProperties on save.
		/// </summary>
		ContentType									m_oContentType				= ContentType.ctAdd;					// 내용합의 상태
		/// <summary>
		/// Directory path of the entry being edited; stays empty in add mode, and is the target of
		/// removeProperties and setPropertyMultiValue on save.
		/// </summary>
		string										m_sCurrentPath				= "";									// 현재 객체에 대한 Path
		/// <summary>
		/// cmatTag of the entry: read from the directory in modify mode, or set to the newly
		/// assigned tag after a create.
		/// </summary>
		string										m_sTag						= "";									// 객체를 위한 신규 ID
		/// <summary>
		/// Route pattern text as read from the directory in modify mode.
		/// </summary>
		string										m_sOldRoutePattern			= "";									// Routing Pattern
		#endregion

		#region 컴포넌트 디자이너 소스
		private System.Windows.Forms.Label label1;
		private weltedex.share.control.CTextBox tbRoutePattern;
		private weltedex.share.control.CComboBox cbPartition;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.GroupBox gbRouteMode;
		private weltedex.share.control.CRadioButton rbPreference;
		private weltedex.share.control.CRadioButton rbSequencial;
		private weltedex.share.control.CTextBox tbDescription;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ImageList imgList;
		private System.Windows.Forms.Label lbPartition;
		private weltedex.share.control.CCheckBox ckEmergency;
		private weltedex.share.control.CCheckBox ckBlockThisPattern;
		private weltedex.share.control.CCheckBox ckOutsideDialTone;
		private System.Windows.Forms.Label label4;
		private weltedex.share.control.CComboBox cbRoutingList;
		private weltedex.ui.component.SetTranslation m_oSetTranslation;
		private System.Windows.Forms.LinkLabel llPartition;
		private System.Windows.Forms.LinkLabel llRoutingList;
		private weltedex.share.control.CComboBox cbDisplayNameType;
		private System.Windows.Forms.GroupBox groupBox1;
		private weltedex.share.control.CComboBox cbDisplayNameValue;
		private System.Windows.Forms.LinkLabel llAARGroup;
		private System.Windows.Forms.Label label2;
		private weltedex.share.control.CComboBox cbAARGroup;
		private System.Windows.Forms.Label label3;
		private System.ComponentModel.IContainer components;
		#endregion

		#region Initialize & Dispose
		/// <summary>
		/// Add-mode constructor: fills the partition, trunk/routing list and AAR group combos from
		/// the server's directory, fills the display name types and initializes the translation
		/// control. Any exception is rethrown to the caller, so the form is not shown half-built.
		/// </summary>
		public RouteAddressPropertiesFrm(RouteAddressFrm frame, MenuNode oServerNode)
		{
			try
			{
				m_frame			= frame;
				m_oServerNode	= oServerNode;

				InitializeComponent();

				// Later code treats partition index 0 as "no partition" (checks use SelectedIndex
				// > 0), so the loader's first item acts as the empty choice.
				CmDataFactory.loadPartitionCombo(((DServer)m_oServerNode.DS).Ldap, ref cbPartition);
				
				LoadTrunkAndRoutingList();
				CmDataFactory.loadAARGroupCombo(((DServer)m_oServerNode.DS).Ldap, ref cbAARGroup);

				// Fills the display name type list and selects its first item, "none".
				InitCombo();
				// Init is given the server node before any translation ids are assigned; the
				// modify constructor sets CalledId and CallingId only after this.
				m_oSetTranslation.Init(m_oServerNode);
				m_oSetTranslation.Text = "Number Translation on Outgoing Call";
			}
			catch(Exception e)
			{
				throw e;
			}

			// Runs after the try block so the Edit links' enabled state matches whatever items the
			// loaders left selected.
			changedAllCombo();	// 이벤트 발생하여 초기화
		}

		/// <summary>
		/// Modify-mode constructor: chaining to the basic constructor guarantees all combos are
		/// populated before stored ids are matched against their items. Each optional attribute of
		/// the entry at sPath is mapped onto its control; an absent attribute leaves the control at
		/// its default.
		/// </summary>
		public RouteAddressPropertiesFrm(RouteAddressFrm frame, MenuNode oServerNode, string sPath) : this(frame, oServerNode)
		{
			m_sCurrentPath	= sPath;
			m_oContentType	= ContentType.ctModify;

			Hashtable			oCurrentNode;
			string				sTemp;
			CAttributeTokenizer	oTemp2;
			int					nIndex, nValue;
			ListObject			oTemp3;

			try
			{
				// getProperty returns a Hashtable from attribute name to CAttribute; a missing key
				// yields null from the indexer.
				oCurrentNode	= ((DServer)m_oServerNode.DS).Ldap.getProperty(sPath);

				// cmatTag is read without a ContainsKey check, so an entry without it throws
				// NullReferenceException, which is rethrown to the caller.
				m_sTag			= ((CAttribute)oCurrentNode["cmatTag"]).Value;
				if (oCurrentNode.ContainsKey("description"))		tbDescription.Text				= ((CAttribute)oCurrentNode["description"]).Value;

				// Translation
				if (oCurrentNode.ContainsKey("cmatPartitionId"))		// Partition
				{
					// Stored partition id is matched against ListObject.GetId; if no item has that
					// id, the combo keeps the loader's selection.
					nValue		= int.Parse(((CAttribute)oCurrentNode["cmatPartitionId"]).Value);
					for (nIndex = 0 ; nIndex < cbPartition.Items.Count ; nIndex++)
					{
						oTemp3	= (ListObject)cbPartition.Items[nIndex];
						if (oTemp3.GetId() == nValue)
						{
							cbPartition.SelectedIndex = nIndex;
							break;
						}
					}
				}
				if (oCurrentNode.ContainsKey("cmatTranslation"))	// Number Translation
				{
					sTemp	= ((CAttribute)oCurrentNode["cmatTranslation"]).Value;
					// cmatTranslation holds '&'-separated key=value pairs; for example
					// "called=3&calling=5" sets CalledId to 3 and CallingId to 5. An empty lookup
					// result is treated as absent and leaves that id unchanged.
					oTemp2	= new CAttributeTokenizer(sTemp, "&");
					sTemp	= oTemp2.GetKeyByValue("called", "=");
					if(sTemp.CompareTo("") != 0)	m_oSetTranslation.CalledId		= int.Parse(sTemp);
					sTemp	= oTemp2.GetKeyByValue("calling", "=");
					if(sTemp.CompareTo("") != 0)	m_oSetTranslation.CallingId	= int.Parse(sTemp);
				}
				
				if (oCurrentNode.ContainsKey("cmatRouteModeT"))		// Routing Mode
				{
					// Uses the first value of the attribute: 1 checks Preference, 2 checks
					// Sequential, and any other value leaves the designer default (Preference).
					nValue	= int.Parse((string)((CAttribute)oCurrentNode["cmatRouteModeT"]).getValues()[0]);
					if (nValue == 1)		rbPreference.Checked	= true;
					else if (nValue == 2)	rbSequencial.Checked	= true;
				}
				
				if (oCurrentNode.ContainsKey("cmatAddressString"))	// Route Pattern
				{
					tbRoutePattern.Text				= ((CAttribute)oCurrentNode["cmatAddressString"]).Value;
					m_sOldRoutePattern							= tbRoutePattern.Text;
				}
				
				if (oCurrentNode.ContainsKey("cmatIsEmergency"))	// Emergency
				{
					sTemp	= ((CAttribute)oCurrentNode["cmatIsEmergency"]).Value;
					// This comparison ignores case, while the block and outside.tone checks below
					// compare case-sensitively, so only an exact "TRUE" checks those boxes.
					if (sTemp.ToUpper().CompareTo("TRUE") == 0)		ckEmergency.Checked		= true;
					else											ckEmergency.Checked		= false;
				}
				
				if (oCurrentNode.ContainsKey("cmatProps"))			// Block Pattern(False), Provide Outside DialTone(False)
				{
					// cmatProps is the '&'-joined string btnOk_Click writes, e.g.
					// "block=FALSE&outside.tone=TRUE&dis.type=rule&rule.value=4"; each flag not
					// equal to "TRUE" unchecks its box.
					sTemp	= ((CAttribute)oCurrentNode["cmatProps"]).Value;
					oTemp2	= new CAttributeTokenizer(sTemp, "&");

					sTemp	= oTemp2.GetKeyByValue("outside.tone", "=");
					if (sTemp.CompareTo("TRUE") == 0)		ckOutsideDialTone.Checked	= true;
					else									ckOutsideDialTone.Checked	= false;
					
					sTemp	= oTemp2.GetKeyByValue("block", "=");
					if (sTemp.CompareTo("TRUE") == 0)		ckBlockThisPattern.Checked	= true;
					else									ckBlockThisPattern.Checked	= false;

					// dis.type holds one of the keys added by InitCombo; an empty result leaves
					// the type at "none".
					sTemp	= oTemp2.GetKeyByValue("dis.type", "=");
					if(sTemp.CompareTo("") != 0)
					{
						for (nIndex = 0 ; nIndex < cbDisplayNameType.Items.Count ; nIndex++)
						{
							oTemp3	= (ListObject)cbDisplayNameType.Items[nIndex];
							if (oTemp3.GetKey().CompareTo(sTemp) == 0)
							{
								cbDisplayNameType.SelectedIndex	= nIndex;
								break;
							}
						}
						

						// Called directly so the value combo is shown, and for "rule" the
						// translation rule list is loaded, before the stored value is matched
						// below.
						cbDisplayNameType_SelectedIndexChanged(cbDisplayNameType, null);				// Load activation
							
						// A caller ID value is kept in its own attribute, cmatMyCID, not inside
						// cmatProps.
						if (sTemp.CompareTo("cid") == 0)
						{
							if (oCurrentNode.ContainsKey("cmatMyCID"))
								cbDisplayNameValue.Text	= ((CAttribute)oCurrentNode["cmatMyCID"]).Value;
						}	
						else if (sTemp.CompareTo("rule") == 0)
						{
							sTemp	= oTemp2.GetKeyByValue("rule.value", "=");
							if(sTemp.CompareTo("") != 0)
							{
								for (nIndex = 0 ; nIndex < cbDisplayNameValue.Items.Count ; nIndex++)
								{
									// Parsing is inside the per-item try, so a non-numeric
									// rule.value throws on each item, is ignored, and no rule gets
									// selected.
									try
									{
										oTemp3	= (ListObject)cbDisplayNameValue.Items[nIndex];
										if (oTemp3.GetId() == int.Parse(sTemp))
										{
											cbDisplayNameValue.SelectedIndex	= nIndex;
											break;
										}
									}
									catch (Exception) {}
								}
							}
						}
					}
				}
				
				// A trunk id wins over a routing list id when both are present. Matching also
				// checks the list type (100 for routing lists), so a trunk and a routing list that
				// share an id are not confused.
				if (oCurrentNode.ContainsKey("cmatTrunkId"))	// Trunk
				{
					nValue	= int.Parse(((CAttribute)oCurrentNode["cmatTrunkId"]).Value);
					for (nIndex = 0 ; nIndex < cbRoutingList.Items.Count ; nIndex++)
					{
						oTemp3	= (ListObject)cbRoutingList.Items[nIndex];
						if (oTemp3.GetListType() != 100 && oTemp3.GetId() == nValue)
						{
							cbRoutingList.SelectedIndex = nIndex;
							break;
						}
					}
				}
				else if (oCurrentNode.ContainsKey("cmatRoutingListId"))			// Routing List
				{
					nValue	= int.Parse(((CAttribute)oCurrentNode["cmatRoutingListId"]).Value);
					for (nIndex = 0 ; nIndex < cbRoutingList.Items.Count ; nIndex++)
					{
						oTemp3	= (ListObject)cbRoutingList.Items[nIndex];
						if (oTemp3.GetListType() == 100 && oTemp3.GetId() == nValue)
						{
							cbRoutingList.SelectedIndex = nIndex;
							break;
						}
					}
				}
				// AAR group id is matched by GetId the same way; unmatched ids leave the loader's
				// selection.
				if (oCurrentNode.ContainsKey("cmatAARId"))			// AAR Group
				{
					nValue	= int.Parse(((CAttribute)oCurrentNode["cmatAARId"]).Value);
					for (nIndex = 0 ; nIndex < cbAARGroup.Items.Count ; nIndex++)
					{
						oTemp3	= (ListObject)cbAARGroup.Items[nIndex];
						if (oTemp3.GetId() == nValue)
						{
							cbAARGroup.SelectedIndex = nIndex;
							break;
						}
					}
				}
			}
			catch(Exception e)
			{
				throw e;
			}
			
			// Refreshes the Edit links again, because the selections above changed after the basic
			// constructor's own refresh.
			changedAllCombo();	// 이벤트 발생하여 초기화
		}

		/// <summary>
		/// 사용하고 있는 모든 리소스를 정리합니다.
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
		#endregion

		#region Windows 폼 디자이너 생성 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RouteAddressPropertiesFrm));
			this.label1 = new System.Windows.Forms.Label();
			this.tbRoutePattern = new weltedex.share.control.CTextBox();
			this.cbPartition = new weltedex.share.control.CComboBox();
			this.lbPartition = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.gbRouteMode = new System.Windows.Forms.GroupBox();
			this.rbPreference = new weltedex.share.control.CRadioButton();
			this.rbSequencial = new weltedex.share.control.CRadioButton();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.imgList = new System.Windows.Forms.ImageList(this.components);
			this.ckEmergency = new weltedex.share.control.CCheckBox();
			this.ckBlockThisPattern = new weltedex.share.control.CCheckBox();
			this.ckOutsideDialTone = new weltedex.share.control.CCheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.cbRoutingList = new weltedex.share.control.CComboBox();
			this.m_oSetTranslation = new weltedex.ui.component.SetTranslation();
			this.llPartition = new System.Windows.Forms.LinkLabel();
			this.llRoutingList = new System.Windows.Forms.LinkLabel();
			this.cbDisplayNameType = new weltedex.share.control.CComboBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbDisplayNameValue = new weltedex.share.control.CComboBox();
			this.llAARGroup = new System.Windows.Forms.LinkLabel();
			this.label2 = new System.Windows.Forms.Label();
			this.cbAARGroup = new weltedex.share.control.CComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.gbRouteMode.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(90, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "Routing Pattern";
			// 
			// tbRoutePattern
			// 
			this.tbRoutePattern.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbRoutePattern.Location = new System.Drawing.Point(152, 16);
			this.tbRoutePattern.Name = "tbRoutePattern";
			this.tbRoutePattern.Size = new System.Drawing.Size(160, 21);
			this.tbRoutePattern.TabIndex = 0;
			// 
			// cbPartition
			// 
			this.cbPartition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPartition.Location = new System.Drawing.Point(152, 72);
			this.cbPartition.Name = "cbPartition";
			this.cbPartition.Size = new System.Drawing.Size(160, 20);
			this.cbPartition.TabIndex = 2;
			this.cbPartition.SelectedIndexChanged += new System.EventHandler(this.cbPartition_SelectedIndexChanged);
			// 
			// lbPartition
			// 
			this.lbPartition.AutoSize = true;
			this.lbPartition.Location = new System.Drawing.Point(24, 77);
			this.lbPartition.Name = "lbPartition";
			this.lbPartition.Size = new System.Drawing.Size(50, 12);
			this.lbPartition.TabIndex = 7;
			this.lbPartition.Text = "Partition";
			// 
			// btnOk
			// 
			this.btnOk.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btnOk.Location = new System.Drawing.Point(152, 424);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 30;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(232, 424);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 31;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// gbRouteMode
			// 
			this.gbRouteMode.Controls.Add(this.rbPreference);
			this.gbRouteMode.Controls.Add(this.rbSequencial);
			this.gbRouteMode.Location = new System.Drawing.Point(312, 168);
			this.gbRouteMode.Name = "gbRouteMode";
			this.gbRouteMode.Size = new System.Drawing.Size(120, 88);
			this.gbRouteMode.TabIndex = 11;
			this.gbRouteMode.TabStop = false;
			this.gbRouteMode.Text = "Routing Mode";
			// 
			// rbPreference
			// 
			this.rbPreference.Checked = true;
			this.rbPreference.Location = new System.Drawing.Point(16, 24);
			this.rbPreference.Name = "rbPreference";
			this.rbPreference.Size = new System.Drawing.Size(96, 24);
			this.rbPreference.TabIndex = 1;
			this.rbPreference.TabStop = true;
			this.rbPreference.Text = "Preference";
			// 
			// rbSequencial
			// 
			this.rbSequencial.Location = new System.Drawing.Point(16, 48);
			this.rbSequencial.Name = "rbSequencial";
			this.rbSequencial.Size = new System.Drawing.Size(96, 24);
			this.rbSequencial.TabIndex = 2;
			this.rbSequencial.Text = "Sequential";
			// 
			// tbDescription
			// 
			this.tbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbDescription.Location = new System.Drawing.Point(152, 40);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(280, 21);
			this.tbDescription.TabIndex = 1;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(24, 46);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(68, 12);
			this.label5.TabIndex = 15;
			this.label5.Text = "Description";
			// 
			// imgList
			// 
			this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
			this.imgList.TransparentColor = System.Drawing.Color.Transparent;
			this.imgList.Images.SetKeyName(0, "");
			// 
			// ckEmergency
			// 
			this.ckEmergency.Location = new System.Drawing.Point(24, 368);
			this.ckEmergency.Name = "ckEmergency";
			this.ckEmergency.Size = new System.Drawing.Size(104, 24);
			this.ckEmergency.TabIndex = 21;
			this.ckEmergency.Text = "Emergency";
			// 
			// ckBlockThisPattern
			// 
			this.ckBlockThisPattern.Location = new System.Drawing.Point(24, 392);
			this.ckBlockThisPattern.Name = "ckBlockThisPattern";
			this.ckBlockThisPattern.Size = new System.Drawing.Size(136, 24);
			this.ckBlockThisPattern.TabIndex = 22;
			this.ckBlockThisPattern.Text = "Block this Pattern";
			// 
			// ckOutsideDialTone
			// 
			this.ckOutsideDialTone.Location = new System.Drawing.Point(24, 344);
			this.ckOutsideDialTone.Name = "ckOutsideDialTone";
			this.ckOutsideDialTone.Size = new System.Drawing.Size(184, 24);
			this.ckOutsideDialTone.TabIndex = 20;
			this.ckOutsideDialTone.Text = "Provide Outside Dial Tone";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(24, 101);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(109, 12);
			this.label4.TabIndex = 25;
			this.label4.Text = "Trunk/Routing List";
			// 
			// cbRoutingList
			// 
			this.cbRoutingList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbRoutingList.Location = new System.Drawing.Point(152, 96);
			this.cbRoutingList.Name = "cbRoutingList";
			this.cbRoutingList.Size = new System.Drawing.Size(160, 20);
			this.cbRoutingList.TabIndex = 3;
			this.cbRoutingList.SelectedIndexChanged += new System.EventHandler(this.cbRoutingList_SelectedIndexChanged);
			// 
			// m_oSetTranslation
			// 
			this.m_oSetTranslation.Location = new System.Drawing.Point(24, 168);
			this.m_oSetTranslation.Name = "m_oSetTranslation";
			this.m_oSetTranslation.Size = new System.Drawing.Size(272, 88);
			this.m_oSetTranslation.TabIndex = 10;
			// 
			// llPartition
			// 
			this.llPartition.AutoSize = true;
			this.llPartition.Location = new System.Drawing.Point(320, 77);
			this.llPartition.Name = "llPartition";
			this.llPartition.Size = new System.Drawing.Size(26, 12);
			this.llPartition.TabIndex = 52;
			this.llPartition.TabStop = true;
			this.llPartition.Text = "Edit";
			this.llPartition.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llPartition_LinkClicked);
			// 
			// llRoutingList
			// 
			this.llRoutingList.AutoSize = true;
			this.llRoutingList.Location = new System.Drawing.Point(320, 101);
			this.llRoutingList.Name = "llRoutingList";
			this.llRoutingList.Size = new System.Drawing.Size(26, 12);
			this.llRoutingList.TabIndex = 53;
			this.llRoutingList.TabStop = true;
			this.llRoutingList.Text = "Edit";
			this.llRoutingList.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llRoutingList_LinkClicked);
			// 
			// cbDisplayNameType
			// 
			this.cbDisplayNameType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDisplayNameType.Location = new System.Drawing.Point(24, 24);
			this.cbDisplayNameType.Name = "cbDisplayNameType";
			this.cbDisplayNameType.Size = new System.Drawing.Size(152, 20);
			this.cbDisplayNameType.TabIndex = 54;
			this.cbDisplayNameType.SelectedIndexChanged += new System.EventHandler(this.cbDisplayNameType_SelectedIndexChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cbDisplayNameType);
			this.groupBox1.Controls.Add(this.cbDisplayNameValue);
			this.groupBox1.Location = new System.Drawing.Point(24, 264);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(408, 64);
			this.groupBox1.TabIndex = 12;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Display Name Presentation";
			// 
			// cbDisplayNameValue
			// 
			this.cbDisplayNameValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDisplayNameValue.Location = new System.Drawing.Point(176, 24);
			this.cbDisplayNameValue.Name = "cbDisplayNameValue";
			this.cbDisplayNameValue.Size = new System.Drawing.Size(208, 20);
			this.cbDisplayNameValue.TabIndex = 56;
			// 
			// llAARGroup
			// 
			this.llAARGroup.AutoSize = true;
			this.llAARGroup.Location = new System.Drawing.Point(320, 125);
			this.llAARGroup.Name = "llAARGroup";
			this.llAARGroup.Size = new System.Drawing.Size(26, 12);
			this.llAARGroup.TabIndex = 56;
			this.llAARGroup.TabStop = true;
			this.llAARGroup.Text = "Edit";
			this.llAARGroup.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llAARGroup_LinkClicked);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(24, 125);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(67, 12);
			this.label2.TabIndex = 55;
			this.label2.Text = "AAR Group";
			// 
			// cbAARGroup
			// 
			this.cbAARGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbAARGroup.Location = new System.Drawing.Point(152, 120);
			this.cbAARGroup.Name = "cbAARGroup";
			this.cbAARGroup.Size = new System.Drawing.Size(160, 20);
			this.cbAARGroup.TabIndex = 4;
			this.cbAARGroup.SelectedIndexChanged += new System.EventHandler(this.cbAARGroup_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(318, 21);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 12);
			this.label3.TabIndex = 57;
			this.label3.Text = "<[0-9#*]|[].TF>";
			// 
			// RouteAddressPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(458, 463);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.llAARGroup);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cbAARGroup);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.llRoutingList);
			this.Controls.Add(this.llPartition);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.tbRoutePattern);
			this.Controls.Add(this.lbPartition);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.m_oSetTranslation);
			this.Controls.Add(this.cbRoutingList);
			this.Controls.Add(this.ckOutsideDialTone);
			this.Controls.Add(this.ckBlockThisPattern);
			this.Controls.Add(this.ckEmergency);
			this.Controls.Add(this.gbRouteMode);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.cbPartition);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RouteAddressPropertiesFrm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Routing Pattern Properties";
			this.gbRouteMode.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region 메서드
		/// <summary>
		/// The keys here are what cmatProps stores as dis.type; "cid" and "rule" are the two types
		/// that show the value combo.
		/// </summary>
		private void InitCombo()
		{
			cbDisplayNameType.Items.Clear();
			cbDisplayNameType.Items.Add(new ListObject("none", "None"));
			cbDisplayNameType.Items.Add(new ListObject("username", "User Name"));
			cbDisplayNameType.Items.Add(new ListObject("sipuri", "SIP-URI"));
			cbDisplayNameType.Items.Add(new ListObject("cid", "Caller ID DN"));
			cbDisplayNameType.Items.Add(new ListObject("rule", "Translation Rule"));
			cbDisplayNameType.SelectedIndex	= 0;
		}

		/// <summary>
		/// Rebuilds the value combo with "&lt;N/A&gt;" (id -1) first, then one item per translation
		/// rule set under PATH_TRANSLATION_RULES, with cmatTag as id and cn as text. An entry
		/// lacking either attribute makes this throw. The -1 item is what btnOk_Click skips when
		/// writing rule.value.
		/// </summary>
		private void LoadTranslationRuleList()
		{
			try
			{
				string			sName	= "";
				int				nId		= 0;
				CLdapEntry		oLdapEntry;
				ArrayList		arrNodeList;
				
				cbDisplayNameValue.Items.Clear();
				// Restores the drop-down list style, since the "cid" type switches this combo to
				// Simple.
				cbDisplayNameValue.DropDownStyle	= ComboBoxStyle.DropDownList;
				cbDisplayNameValue.Items.Add(new ListObject(-1, "<N/A>"));

				arrNodeList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocTranslationRuleSet)", Common.PATH_TRANSLATION_RULES);
				for (int i = 0 ; i < arrNodeList.Count ; i++)
				{
					oLdapEntry = ((CLdapEntry)arrNodeList[i]);
					nId = int.Parse(((CAttribute)oLdapEntry.Attributes["cmatTag"]).Value);
					sName = ((CAttribute)oLdapEntry.Attributes["cn"]).Value;

					cbDisplayNameValue.Items.Add(new ListObject(nId, sName));
				}

				cbDisplayNameValue.SelectedIndex = 0;
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Fills cbRoutingList in a fixed layout: index 0 "N/A" (id -1), then trunk terminals
		/// tagged with their cmatTerminalT as list type, then a separator with id 0, then routing
		/// lists tagged with list type 100. Each routing list also carries its cmatRoutingGroupList
		/// string as data. The modify constructor, btnOk_Click and the Edit link all tell trunks
		/// from routing lists by that list type.
		/// </summary>
		private void LoadTrunkAndRoutingList()
		{
			try
			{
				string				sLdapFilter;						// LDAP Filter
				string				sDisplayName;						// DN
				int					nTag;								// Tag
				string				sCategory;							// Category
				int					nTerminalT;
				ArrayList			oReturnArray;						// Return List Array		
				CLdapEntry			oLdapEntry;

				ListObject			oListObject;

				cbRoutingList.Items.Clear();
				cbRoutingList.Items.Add(new ListObject(-1, "N/A"));

				#region Load Trunk
				// Matches only terminals whose cmatTerminalT is 1, 10 or 9, the three types
				// llRoutingList_LinkClicked can open a device dialog for.
				sLdapFilter		= "(&(|(cmatTerminalT=" + 1 + ")(cmatTerminalT=" + 10 + ")(cmatTerminalT=" + 9 + "))(objectClass=cmocTerminal))";
				oReturnArray	= ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sLdapFilter, Common.PATH_TRUNK_TERMINAL); 
				for(int i = 0 ; i < oReturnArray.Count ; i++) 
				{
					oLdapEntry		= (CLdapEntry)oReturnArray[i];
					nTag			= int.Parse(((CAttribute)oLdapEntry.Attributes["cmatTag"]).Value);
					sDisplayName	= ((CAttribute)oLdapEntry.Attributes["cmatOwnerName"]).Value;
					nTerminalT		= int.Parse(((CAttribute)oLdapEntry.Attributes["cmatTerminalT"]).Value);

					oListObject		= new ListObject(nTag, sDisplayName, oLdapEntry);
					oListObject.SetListType(nTerminalT);
					cbRoutingList.Items.Add(oListObject);
				}
				#endregion

				#region Load Routing List
				// The separator's id 0 keeps the Edit link disabled and stops a trunk id from
				// being saved for it.
				cbRoutingList.Items.Add(new ListObject(0, "----------------------------------------------"));

				sLdapFilter		= "(objectClass=cmocRoutingList)";
				oReturnArray	= ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sLdapFilter, Common.PATH_ROUTING_LIST); 
				for(int i = 0 ; i < oReturnArray.Count ; i++) 
				{
					oLdapEntry		= (CLdapEntry)oReturnArray[i];
					nTag			= int.Parse(((CAttribute)oLdapEntry.Attributes["cmatTag"]).Value);
					sDisplayName	= ((CAttribute)oLdapEntry.Attributes["cn"]).Value;

					sCategory		= "";
					// cmatRoutingGroupList is optional; when it is missing, the data stays empty
					// and saving this list writes an empty cmatRouteTrunks.
					if (oLdapEntry.Attributes.ContainsKey("cmatRoutingGroupList"))	sCategory	= ((CAttribute)oLdapEntry.Attributes["cmatRoutingGroupList"]).Value;

					oListObject		= new ListObject(nTag, sDisplayName, oLdapEntry);
					oListObject.SetListType(100);
					oListObject.SetData(sCategory);
					cbRoutingList.Items.Add(oListObject);
				}	
				#endregion

				// Defaults to "N/A", so a new pattern starts with no trunk or routing list.
				cbRoutingList.SelectedIndex = 0;
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// RouteAddressPropertiesFrm에 필요한 입력 값에 대한 유요성을 검사합니다.
		/// </summary>
		/// <returns>유효성에 대한 결과</returns>
		private bool IsValidateInputField()
		{
			ListObject		oListObject;
			oListObject						= (ListObject)cbDisplayNameType.SelectedItem;
			
			// Empty when index 0 (no partition) is selected; otherwise the partition's id as text,
			// used for the duplicate lookup.
			string			sPartition	= "";
			if (cbPartition.SelectedIndex > 0)
				sPartition							= ((ListObject)cbPartition.SelectedItem).GetId().ToString();

			// Stays arNotDuplicate when neither field changed, so both duplicate checks below
			// pass.
			AddressResult	oResult		= AddressResult.arNotDuplicate;
			// The duplicate lookup only runs when the pattern text or the partition changed, so
			// saving an unchanged pattern in its partition never reports a clash with itself.
			if (tbRoutePattern.isChanged() || cbPartition.isChanged())		// 변경되었다면,
				oResult						= Common.IsInUseAddress(((DServer)m_oServerNode.DS).Ldap, tbRoutePattern.Text, sPartition);

			// Checks run in order: empty pattern, pattern format, empty caller ID, duplicate in
			// the same partition (hard stop), duplicate in another partition (confirmation). The
			// first failure focuses its control and returns false.
			if (tbRoutePattern.Text.Length == 0)
			{
				tbRoutePattern.Focus();
				MessageBox.Show(this, "Please enter to route pattern.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if (!(Common.IsPatternChar(2, tbRoutePattern.Text) && Common.IsDestinValidString(tbRoutePattern.Text)))
			{
				tbRoutePattern.Focus();
				MessageBox.Show(this, "Pattern Format Error! ("+ tbRoutePattern.Text + ")", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			// With the "cid" type the value combo is a free-text box, so its Text must be
			// non-empty.
			if (oListObject != null && oListObject.GetKey().CompareTo("cid") == 0 && cbDisplayNameValue.Text.CompareTo("") == 0)
			{
				cbDisplayNameValue.Focus();
				MessageBox.Show(this, "Please enter to Caller ID DN.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if (oResult == AddressResult.arDuplicateInPartition)
			{
				tbRoutePattern.Focus();
				MessageBox.Show(this, "Already registered routing pattern (" + tbRoutePattern.Text + ").", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			// The other-partition duplicate only prompts when the pattern text itself changed and
			// Common.DISPLAY_WARNING_ADDRESS_DUPLICATE is set; answering Yes lets the save go
			// ahead.
			if (tbRoutePattern.isChanged() && oResult == AddressResult.arDuplicate && Common.DISPLAY_WARNING_ADDRESS_DUPLICATE)
			{
				tbRoutePattern.Focus();
				if (MessageBox.Show(this, "Already registered routing pattern (" + tbRoutePattern.Text + ") in other partition.\r\nDo you want to update routing pattern?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return false;
			}

			return true;
		}
		#endregion

		#region 이벤트 핸들러
		/// <summary>
		/// Validates, then closes without writing if Common.isChangedControl reports no edits.
		/// Otherwise it builds a table of attributes, each added only when Common.isUpdateAttribute
		/// allows it for the mode and control. The entry is then created or updated, the parent
		/// list row refreshed, and the last-modified marker on PATH_ADDRESSES updated. Any
		/// exception is shown in a message box and passed to Common.Main.TimeoutRestart; the form
		/// stays open.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			Hashtable				oHashtable;

			try
			{
				if (IsValidateInputField())
				{
					// 수정된 값이 없으면 종료
					if(!Common.isChangedControl(this))
					{
						this.Close();
						return;
					}

					oHashtable					= new Hashtable();

					ArrayList		arrNumText	= new ArrayList();
					string			sCalled		= "";
					string			sCalling	= "";

					// Writes the same format the modify constructor parses, e.g. CalledId 3 and
					// CallingId 5 give "called=3&calling=5".
					sCalled						= ("called=" + m_oSetTranslation.CalledId);
					sCalling					= ("calling=" + m_oSetTranslation.CallingId);
					if (sCalled.CompareTo("") != 0)
					{
						if(sCalling.CompareTo("") != 0)							arrNumText.Add(sCalled + "&" + sCalling);
						else													arrNumText.Add(sCalled);
					}
					else
					{
						if(sCalling.CompareTo("") != 0)							arrNumText.Add(sCalling);
					}
					if (Common.isUpdateAttribute(m_oContentType, m_oSetTranslation))
					{
						// In modify mode an empty translation becomes a delete of the attribute;
						// in add mode nothing is written.
						if (arrNumText.Count > 0)																oHashtable.Add("cmatTranslation", new CAttribute("cmatTranslation", arrNumText, false));
						else if (m_oContentType == ContentType.ctModify)										oHashtable.Add("cmatTranslation", new CAttribute("cmatTranslation", LdapModificationType.amtDelete));
					}
					
					// The address type is set only on creation, marking the entry as a route
					// pattern.
					if(m_oContentType == ContentType.ctAdd)														oHashtable.Add("cmatAddressT", new CAttribute("cmatAddressT", ((int)AddressType.atRoutePattern).ToString(), true));
					// The route pattern text is written as typed, with no trimming.
					if (Common.isUpdateAttribute(m_oContentType, tbRoutePattern))								oHashtable.Add("cmatAddressString", new CAttribute("cmatAddressString", tbRoutePattern.Text, false));
					if (Common.isUpdateAttribute(m_oContentType, tbDescription))
					{
						if (tbDescription.Text.Length > 0)														oHashtable.Add("description", new CAttribute("description", tbDescription.Text, false));
						else if (m_oContentType == ContentType.ctModify)										oHashtable.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
					}

					if (Common.isUpdateAttribute(m_oContentType, cbPartition))
					{
						// Index 0 means no partition: in modify mode this deletes cmatPartitionId,
						// and in add mode nothing is written.
						if (cbPartition.SelectedIndex > 0)														oHashtable.Add("cmatPartitionId", new CAttribute("cmatPartitionId", ((ListObject)cbPartition.SelectedItem).GetId().ToString(), false));
						else if (m_oContentType == ContentType.ctModify)										oHashtable.Add("cmatPartitionId", new CAttribute("cmatPartitionId", LdapModificationType.amtDelete));
					}

					// nRouteMode only chooses the route mode text shown in the parent list row.
					int				nRouteMode	= 1; // Preference
					if(Common.isUpdateAttribute(m_oContentType, new IDataModel[] {rbPreference, rbSequencial}))
					{
						if (rbPreference.Checked)																oHashtable.Add("cmatRouteModeT", new CAttribute("cmatRouteModeT", Common.CMAT_RM_PREFERENCE.ToString(), false));
						else
						{
							oHashtable.Add("cmatRouteModeT", new CAttribute("cmatRouteModeT", Common.CMAT_RM_SEQUENCIAL.ToString(), false));
							nRouteMode = 2;	// Sequential
						}
					}		
					if (Common.isUpdateAttribute(m_oContentType, ckEmergency))
					{
						if (ckEmergency.Checked)																oHashtable.Add("cmatIsEmergency", new CAttribute("cmatIsEmergency", "TRUE", false));
						else																					oHashtable.Add("cmatIsEmergency", new CAttribute("cmatIsEmergency", "FALSE", false));
					}
					// cmatProps is rebuilt as a whole on every save: block first, then
					// outside.tone, then dis.type and an optional rule.value, then any routing
					// list apatProps. For example, Block unchecked, tone checked, type "rule" and
					// rule id 4 give "block=FALSE&outside.tone=TRUE&dis.type=rule&rule.value=4".
					StringBuilder	oSB			= new StringBuilder();
					if (ckBlockThisPattern.Checked)																oSB.Append("block=").Append("TRUE");
					else																						oSB.Append("block=").Append("FALSE");
					if (ckOutsideDialTone.Checked)																oSB.Append("&outside.tone=").Append("TRUE");
					else																						oSB.Append("&outside.tone=").Append("FALSE");
					ListObject		oListObject	= (ListObject)cbDisplayNameType.SelectedItem;
					if (oListObject != null)
					{
						oSB.Append("&dis.type=").Append(oListObject.GetKey());
						if (oListObject.GetKey().CompareTo("cid") == 0)
						{
							// A caller ID goes into its own attribute, matching where the modify
							// constructor reads it.
							oHashtable.Add("cmatMyCID", new CAttribute("cmatMyCID", cbDisplayNameValue.Text, false));
						}	
						else if (oListObject.GetKey().CompareTo("rule") == 0)
						{
							ListObject	oListObject2;
							oListObject2	= (ListObject)cbDisplayNameValue.SelectedItem;
							// The "<N/A>" item (id -1) leaves rule.value out, so no rule is
							// stored.
							if (oListObject2 != null && oListObject2.GetId() != -1)
								oSB.Append("&rule.value=").Append(oListObject2.GetId());
						}
					}
					ListObject		oListObject3	= (ListObject)cbRoutingList.SelectedItem;
					#region 분기(Trunk, Routing List)
					// Index 0 ("N/A") writes neither id. The separator is not list type 100, and
					// its id 0 makes the trunk branch skip it.
					if (oListObject3 != null && cbRoutingList.SelectedIndex > 0)
					{
						if(oListObject3.GetListType() != 100)
						{
							// Trunk
							if (oListObject3.GetId() != 0)																		oHashtable.Add("cmatTrunkId", new CAttribute("cmatTrunkId", oListObject3.GetId().ToString(), false));
						}
						else
						{
							// Routing List
							oHashtable.Add("cmatRoutingListId", new CAttribute("cmatRoutingListId", oListObject3.GetId().ToString(), false)); 

							#region Route Trunks
							// 트렁크 리스트를 초기화 한다.
							string			sTrunkList			= "";	
							// The data holds '/'-separated groups of '&'-joined key=value pairs. A
							// group "gid=2&calling=1&called=3" whose routing group has
							// cmatTrunkList "7/8" yields
							// "id=7&calling=1&called=3/id=8&calling=1&called=3".
							string			sCategory			= oListObject3.GetData();

							// 트렁크 검색을 위해 "/"을 구분자로 하여 문자열을 나눈다.
							string[]		arrGroups			= sCategory.Split(new char[] {'/'});
							for (int i = 0 ; i < arrGroups.Length ; i++)
							{
								if (arrGroups[i].CompareTo("") != 0)
								{
									CAttributeTokenizer	oAttributeTokenizer	= new CAttributeTokenizer(arrGroups[i], "&");
									string				sGroupTag			= oAttributeTokenizer.GetKeyByValue("gid", "=");
									string				sGroupCalling		= oAttributeTokenizer.GetKeyByValue("calling", "=");
									string				sGroupCalled		= oAttributeTokenizer.GetKeyByValue("called", "=");

									if (sGroupTag.CompareTo("") != 0)
									{
										// 라우팅 그룹 검색(패턴)
										string				sLdapFilter			= "(&(cmatTag=" + sGroupTag + ")(objectClass=cmocRoutingGroup))";
										// Looks up the routing group by its tag; only the first
										// match is used, and a group with no match adds nothing.
										ArrayList			alReturnArray		= ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sLdapFilter, Common.PATH_ROUTING_GROUP);
				
										if (alReturnArray.Count > 0)
										{
											CLdapEntry			Row					= (CLdapEntry)alReturnArray[0];
											if (Row.Attributes.ContainsKey("cmatTrunkList"))
											{
												string			sTemp				= ((CAttribute)Row.Attributes["cmatTrunkList"]).Value;
									
												if (sTemp.CompareTo("") != 0) 
												{
													// Adds the '/' that separates this group's trunks
													// from those of earlier groups.
													if (i > 0)								sTrunkList	+= "/";
													foreach(string j in sTemp.Split(new char[] {'/'}))
													{
														sTrunkList	+= ("id=" + j + "&calling=" + sGroupCalling + "&called=" + sGroupCalled + "/");
													}

													// Drops the trailing '/' left by the loop above.
													if (sTrunkList.Length > 1)				sTrunkList = sTrunkList.Substring(0, sTrunkList.Length - 1);
												}
											}
										}
									}
								}
							}

							// Written whenever a routing list is chosen, even when the trunk
							// string is empty.
							oHashtable.Add("cmatRouteTrunks", new CAttribute("cmatRouteTrunks", sTrunkList, false));
							#endregion
						
							#region appendRouteTrunk Attribute
							// The routing list's own apatProps are appended to cmatProps. Any
							// failure reading them is ignored, so the save goes on without them.
							try
							{
								Hashtable oTemp = ((DServer)m_oServerNode.DS).Ldap.getProperty(oListObject3.Entry.getDn());
								if(oTemp.ContainsKey("apatProps"))
								{
									string sTemp = ((CAttribute)oTemp["apatProps"]).Value;
									oSB.Append("&").Append(sTemp);
								}
							}
							catch(Exception)
							{
							}
							#endregion
						}
					}
					#endregion

					// cmatProps is written when isUpdateAttribute allows any of the controls whose
					// values feed it.
					if(Common.isUpdateAttribute(m_oContentType, new IDataModel[] {ckBlockThisPattern, ckOutsideDialTone, cbDisplayNameType, cbDisplayNameValue, cbRoutingList}))
					{
						oHashtable.Add("cmatProps", new CAttribute("cmatProps", oSB.ToString(), false));
					}
					if (Common.isUpdateAttribute(m_oContentType, cbAARGroup))
					{
						if (cbAARGroup.SelectedIndex > 0)														oHashtable.Add("cmatAARId", new CAttribute("cmatAARId", ((ListObject)cbAARGroup.SelectedItem).GetId().ToString(), false));
						else if (m_oContentType == ContentType.ctModify)										oHashtable.Add("cmatAARId", new CAttribute("cmatAARId", LdapModificationType.amtDelete));
					}

					#region DB반영
					// Add mode: the new tag is the counter's MaxId plus one (MaxId 41 gives "42").
					// The entry is created under PATH_ROUTE_PATTERN keyed by cmatTag, and the
					// counter is updated only after the create succeeds.
					if (m_oContentType == ContentType.ctAdd)
					{
						OrganizationEntryCounter	oOEC	= new OrganizationEntryCounter(m_oServerNode, Function.fAddress, OperationMode.omAdd, Common.PATH_ADDRESSES, true);
						string						sTag	= (oOEC.MaxId + 1).ToString();
						
						oHashtable.Add("cmatTag", new CAttribute("cmatTag", sTag, true));
						CLdapEntry					Temp	= ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_ROUTE_PATTERN, "cmatTag", sTag, "cmocAddress", oHashtable);
						m_sTag								= sTag;

						oOEC.UpdateCountInfo();

						if (m_frame != null)	// 리스트 업데이트
						{
							// Six columns: row number (current count plus one), pattern,
							// partition, trunk or routing list name, route mode text and
							// description. The separator and "N/A" show as blank.
							string[] arrColumn = new string[6];
							arrColumn[0]	= (m_frame.GetListControl().Items.Count + 1).ToString();
							arrColumn[1]	= tbRoutePattern.Text;
							if (cbPartition.SelectedIndex > 0)	
								arrColumn[2]	= cbPartition.Text;
							else
								arrColumn[2]	= "";
							if (cbRoutingList.SelectedIndex > 0 && oListObject3.GetId() != 0)	
								arrColumn[3]	= cbRoutingList.Text;
							else
								arrColumn[3]	= "";
							arrColumn[4]	= m_frame.GetRouteModeTypeString(nRouteMode);
							arrColumn[5]	= tbDescription.Text;
							m_frame.GetListControl().Items.Add(new MnmItem(arrColumn, Temp));
						}
					}
					else if (m_oContentType == ContentType.ctModify)
					{
						// Removes the attributes of the destination kind not chosen before writing
						// the new values, so a trunk and a routing list are not both left on the
						// entry. "N/A" removes all three.
						ArrayList	arrAttribute	= new ArrayList();
						if(cbRoutingList.SelectedIndex == 0)
						{
							arrAttribute.Add("cmatRoutingListId");
							arrAttribute.Add("cmatTrunkId");
							arrAttribute.Add("cmatRouteTrunks");
						}
						else if(oListObject3.GetListType() != 100)
						{
							arrAttribute.Add("cmatRoutingListId");
							arrAttribute.Add("cmatRouteTrunks");
						}
						else
						{
							arrAttribute.Add("cmatTrunkId");
						}
						if(arrAttribute.Count > 0)	((DServer)m_oServerNode.DS).Ldap.removeProperties(m_sCurrentPath, arrAttribute);
						((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, oHashtable);

						if (m_frame != null)	// 리스트 업데이트
						{
							// The row being edited is taken to be the first selected item of the
							// parent list.
							MnmItem		oItem	= (MnmItem)m_frame.GetListControl().SelectedItems[0];
							oItem.SubItems[1].Text								= tbRoutePattern.Text;
							if (cbPartition.SelectedIndex > 0)	
								oItem.SubItems[2].Text	= cbPartition.Text;
							else
								oItem.SubItems[2].Text	= "";
							if (cbRoutingList.SelectedIndex > 0 && oListObject3.GetId() != 0)	
								oItem.SubItems[3].Text	= cbRoutingList.Text;
							else
								oItem.SubItems[3].Text	= "";
							oItem.SubItems[4].Text								= m_frame.GetRouteModeTypeString(nRouteMode);
							oItem.SubItems[5].Text								= tbDescription.Text;
						}
					}

					// Runs after both add and modify, and before the form closes.
					Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);
					#endregion
					this.Close();
				}
			}
			catch(Exception oException)
			{
				// The message box is shown before the timeout restart is given the same message.
				MessageBox.Show(oException.Message);
				Common.Main.TimeoutRestart(m_oServerNode, oException.Message);
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void llPartition_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Ids -1 and 0 belong to placeholder items, so the partition dialog opens only for a
			// real partition.
			ListObject		oItem			= (ListObject)cbPartition.SelectedItem;
			if (oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0)
			{
				PartitionPropertiesFrm	oTemp	= new PartitionPropertiesFrm(null, m_oServerNode, oItem.Entry.getDn());
				oTemp.ShowDialog(this);
			}
		}

		private void llRoutingList_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ListObject		oItem			= (ListObject)cbRoutingList.SelectedItem;
			if (oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0)
			{
				// List type 100 opens the routing list dialog. Any other type is a trunk terminal:
				// the first device whose cmatTerminalRef is the terminal's DN is found, and a
				// dialog for that terminal type is opened. When no device is found, nothing opens.
				if(oItem.GetListType() == 100)
				{
					RoutingListPropertiesFrm	oTemp	= new RoutingListPropertiesFrm(null, m_oServerNode, oItem.Entry.getDn());
					oTemp.ShowDialog(this);
				}
				else
				{
					string				sDeviceDn = "";
					string				sLdapFilter2;
					sLdapFilter2		= "(&(cmatTerminalRef=" + oItem.Entry.getDn() + ")(objectClass=cmocDevice))";
					ArrayList			alReturnArray2	= ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(sLdapFilter2, Common.PATH_DEVICES); 
					if (alReturnArray2.Count > 0)
					{
						CLdapEntry Temp2 = (CLdapEntry)alReturnArray2[0];
						sDeviceDn = Temp2.getDn();
					}
	
					if (sDeviceDn.Length > 0)
					{
						switch(oItem.GetListType())
						{
							case 9 :	// Gatekeeper
								GatekeeperPropertiesFrm	oTemp2	= new GatekeeperPropertiesFrm(null, m_oServerNode, sDeviceDn);
								oTemp2.ShowDialog(this);
								break;
							case 10 :	// Proxy Server
								ProxyServerPropertiesFrm oTemp3	= new ProxyServerPropertiesFrm(null, m_oServerNode, sDeviceDn);
								oTemp3.ShowDialog(this);
								break;
							case 1 :	// Trunk Gateway
								TrunkGatewayPropertiesFrm oTemp4	= new TrunkGatewayPropertiesFrm(null, m_oServerNode, sDeviceDn);
								oTemp4.ShowDialog(this);
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// The Edit link is enabled only for a real partition; placeholder ids -1 and 0 disable it.
		/// </summary>
		private void cbPartition_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListObject		oItem			= (ListObject)cbPartition.SelectedItem;
			if (oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0)	llPartition.Enabled	= true;
			else															llPartition.Enabled	= false;
		}

		/// <summary>
		/// Same rule as the partition link; this also disables Edit for the "N/A" item and the
		/// separator.
		/// </summary>
		private void cbRoutingList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListObject		oItem			= (ListObject)cbRoutingList.SelectedItem;
			if (oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0)	llRoutingList.Enabled	= true;
			else															llRoutingList.Enabled	= false;
		}

		/// <summary>
		/// Calls the handlers directly so the three Edit links match selections that were set in
		/// code.
		/// </summary>
		private void changedAllCombo()
		{
			cbPartition_SelectedIndexChanged(null, null);
			cbRoutingList_SelectedIndexChanged(null, null);
			cbAARGroup_SelectedIndexChanged(null, null);
		}

		/// <summary>
		/// The value combo is hidden for every type except two: "cid" turns it into an empty
		/// free-text box, and "rule" turns it into a drop-down refilled with translation rules.
		/// </summary>
		private void cbDisplayNameType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListObject		oTemp			= (ListObject)cbDisplayNameType.SelectedItem;
			if (oTemp != null)
			{
				cbDisplayNameValue.Visible							= false;
				if (oTemp.GetKey().CompareTo("cid") == 0)
				{
					cbDisplayNameValue.Items.Clear();
					cbDisplayNameValue.Visible						= true;
					cbDisplayNameValue.DropDownStyle				= ComboBoxStyle.Simple;
				}
				else if (oTemp.GetKey().CompareTo("rule") == 0)
				{
					// Clears any caller ID text left from the "cid" mode before switching to the
					// rule list.
					cbDisplayNameValue.Text							= "";
					cbDisplayNameValue.Visible						= true;
					cbDisplayNameValue.DropDownStyle				= ComboBoxStyle.DropDownList;
					LoadTranslationRuleList();
				}
			}
		}

		/// <summary>
		/// Same enable rule as the other Edit links, applied to the AAR group link.
		/// </summary>
		private void cbAARGroup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListObject		oItem			= (ListObject)cbAARGroup.SelectedItem;
			if (oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0)	llAARGroup.Enabled		= true;
			else															llAARGroup.Enabled		= false;
		}

		private void llAARGroup_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ListObject		oItem			= (ListObject)cbAARGroup.SelectedItem;
			// Ids -1 and 0 belong to placeholder items, so the AAR group dialog opens only for a
			// real group.
			if (oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0)
			{
				AARGroupPropertiesFrm	oTemp	= new AARGroupPropertiesFrm(null, m_oServerNode, oItem.Entry.getDn());
				oTemp.ShowDialog(this);
			}
		}
		#endregion
	}
}
