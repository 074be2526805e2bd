/*
 * Lets a user create or edit one region entry in an LDAP directory, together with that region's
 * codec policies and the device pools assigned to it. The add-mode constructor builds the form,
 * loads every device pool and the tag-to-name map of regions, and then builds one list-view row of
 * embedded combo boxes for each within-region policy. The edit constructor chains to it and then
 * fills those rows and the selected pool list from the stored entries. All reads and writes go
 * through the Ldap object of the server node's DServer, and the region tag m_sTag is the value
 * that ties region, policy and pool entries together. On Ok the dialog validates the name, writes
 * the region, creates or updates one policy per row, reassigns moved pools and updates the parent
 * frame's list.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

namespace weltedex.ui.system.prop
{
	/// <summary>
	/// Dialog for adding or editing one region. Each list view row is a destination region holding
	/// that region's codec policy combos. Column 0 is hidden, 1 is the name, 2 audio, 3 video, 4
	/// picture size, 5 frame rate and 6 target rate.
	/// </summary>
	public class RegionPropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Frame whose list view gets a new row in add mode, or has its selected row relabelled in
		/// edit mode, after a save. When it is null, the save still writes to the directory but no
		/// list is touched.
		/// </summary>
		private RegionFrm m_oFrame = null;
		/// <summary>
		/// Its DS member, cast to DServer, supplies the Ldap object used for every search, read and
		/// write in this dialog.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode = null;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TabPage tpRegion;
		private System.Windows.Forms.TabPage tpDevicePool;
		private System.Windows.Forms.Label label3;
		private weltedex.share.control.CTextBox tbDescription;
		private weltedex.share.control.CTextBox tbRegionName;
		private weltedex.share.control.CListBox lstSelectedList;
		private weltedex.share.control.CListBox lstDeviceList;
		private weltedex.share.control.CListView lvRegions;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		/// <summary>
		/// Add mode unless a caller passes another type.
		/// </summary>
		private weltedex.comm.ContentType m_oContentType = weltedex.comm.ContentType.ctAdd;
		/// <summary>
		/// Directory path of the edited region. It stays empty in add mode and is used only by the
		/// edit branch of btnOk_Click.
		/// </summary>
		private string m_sCurrentPath = "";
		/// <summary>
		/// The region's apatTag. The edit constructor reads it from the stored entry, and
		/// btnOk_Click assigns a new one in add mode. The policy and device pool search filters
		/// embed it, and it is written as apatRegionId on policies and pools.
		/// </summary>
		private string m_sTag = "";
		/// <summary>
		/// Name loaded in edit mode. IsValidateInputField skips the duplicate-name search while the
		/// name still equals it. In add mode it stays empty, and because an empty name is rejected
		/// first, every new name is searched for duplicates.
		/// </summary>
		private string m_sOldName = "";
		/// <summary>
		/// Maps region tag to region name, and is used to label rows.
		/// </summary>
		private System.Collections.Hashtable m_oRegionNameList = new Hashtable();
		private System.Windows.Forms.ContextMenu cmDevicePool;
		private System.Windows.Forms.MenuItem miProperties;
		private RibbonStyle.RibbonMenuButton btnAdd;
		private RibbonStyle.RibbonMenuButton btnDelete;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Add-mode constructor. Device pools and region names must be loaded before
		/// CreateRegionRows, which looks names up in m_oRegionNameList.
		/// </summary>
		public RegionPropertiesFrm(RegionFrm oFrame, weltedex.share.MenuNode oServerNode, weltedex.comm.ContentType oContentType)
		{
			try
			{
				m_oFrame = oFrame;
				m_oServerNode = oServerNode;
				m_oContentType = oContentType;
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
				// The order matters. The available pool list must be full before the edit
				// constructor moves a region's pools out of it, and the tag-to-name map must be
				// loaded before CreateRegionRows labels its rows.
				LoadDevicePoolList();
				LoadRegionNameList();
				CreateRegionRows();
			}
			catch(System.Exception e)
			{
				throw e;
			}

			// This is called after all rows and items exist. The edit constructor calls it again
			// once the stored values are loaded.
			this.lvRegions.addedItems();
			this.lstSelectedList.addedItems();
		}

		/// <summary>
		/// Edit constructor. The chained constructor has already built the rows, and this one fills
		/// them from the stored entries.
		/// </summary>
		public RegionPropertiesFrm(RegionFrm oFrame, weltedex.share.MenuNode oServerNode, string sPath, weltedex.comm.ContentType oContentType) : this(oFrame, oServerNode, oContentType)
		{
			m_sCurrentPath = sPath;
			
			try
			{
				// The returned table maps attribute names to CAttribute objects, so each optional
				// attribute below is checked with ContainsKey before it is read.
				Hashtable oHashList = ((weltedex.comm.DServer) m_oServerNode.DS).Ldap.getProperty(sPath);
				
				if (oHashList.ContainsKey("apatTag"))
				{
					m_sTag = ((weltedex.ldap.CAttribute)oHashList["apatTag"]).Value;
				}

				// The region tagged "1" cannot be renamed. It is also the region id given to
				// device pools removed from any region on save.
				if (m_sTag.CompareTo("1") == 0)
				{
					tbRegionName.Enabled = false;
				}

				if (oHashList.ContainsKey("cn"))
				{
					tbRegionName.Text = ((weltedex.ldap.CAttribute)oHashList["cn"]).Value;
					m_sOldName = tbRegionName.Text;
				}
				
				if (oHashList.ContainsKey("description"))
				{
					tbDescription.Text = ((weltedex.ldap.CAttribute)oHashList["description"]).Value;
				}

				string strCodecPolicy = "";
				string nAudioCodec = "";
				string nVideoCodec = "";
				string nPictureSize = "";
				string nFrameRate = "";
				string nTargetRate = "";
				string strFilter = "";
				string sDestRegion = "";
				string sDestRegionId = "";
				string sProps = "";
				string sAudioCodecClass = "";
				string sVideoCodecClass = "";

				// Matches every policy whose apatRegionId values include this region's tag. This
				// covers both the single-valued within-region policy and the two-valued policies
				// shared with another region.
				strFilter = "(&(apatRegionId="+m_sTag+")(objectClass=cmocRCodecPolicy))";
				ArrayList oList = ((weltedex.comm.DServer) m_oServerNode.DS).Ldap.searchDirectory(strFilter, weltedex.comm.Common.PATH_RCODEC_POLICY);
				
				for (int i = 0; i < oList.Count; i++)
				{
					weltedex.ldap.CLdapEntry oLdapEntry = (weltedex.ldap.CLdapEntry)oList[i];
					// Every parsed value is reset for each entry, so a policy that lacks apatProps
					// or confatPartyInfo does not inherit the previous entry's values.
					sAudioCodecClass = "";
					sVideoCodecClass = "";
					strCodecPolicy = "";
					nAudioCodec = "";
					nVideoCodec = "";
					nPictureSize = "";
					nFrameRate = "";
					nTargetRate = "";
					sDestRegion = "";
					sDestRegionId = "";
					
					if (oLdapEntry.Attributes.ContainsKey("apatProps"))
					{
						sProps = ((weltedex.ldap.CAttribute)oLdapEntry.Attributes["apatProps"]).Value;
						// apatProps holds "&"-separated key=value pairs in the form btnOk_Click
						// writes, such as "aud.cclass=3&vdo.cclass=". An empty class value means
						// the row uses a fixed codec instead.
						weltedex.comm.CAttributeTokenizer oToken = new weltedex.comm.CAttributeTokenizer(sProps, "&");
						
						sAudioCodecClass = oToken.GetKeyByValue("aud.cclass", "=");
						sVideoCodecClass = oToken.GetKeyByValue("vdo.cclass", "=");
					}

					if (oLdapEntry.Attributes.ContainsKey("confatPartyInfo"))
					{
						strCodecPolicy = ((weltedex.ldap.CAttribute)oLdapEntry.Attributes["confatPartyInfo"]).Value;
				
						// confatPartyInfo uses the same "&" and "=" layout and carries the fixed
						// codec ids and the picture size, frame rate and target rate ids.
						weltedex.comm.CAttributeTokenizer oToken = new weltedex.comm.CAttributeTokenizer(strCodecPolicy, "&");
						nAudioCodec = oToken.GetKeyByValue("audio.codec", "=");
				
						nVideoCodec = oToken.GetKeyByValue("video.codec", "=");
						nPictureSize = oToken.GetKeyByValue("video.picture.size", "=");
						nTargetRate = oToken.GetKeyByValue("video.target.rate", "=");
						nFrameRate = oToken.GetKeyByValue("video.frame.rate", "=");
					}
					// A single value means the policy applies within this region. Two values mean
					// a policy between this region and another one, and the row is keyed by the id
					// that is not this region's tag.
					ArrayList arrRegionId = ((weltedex.ldap.CAttribute)oLdapEntry.Attributes["apatRegionId"]).getValues();
					if (arrRegionId.Count == 1)
					{
						sDestRegion = tbRegionName.Text+" (Within this region)";
						// In edit mode this id is this region's own tag. CreateRegionRows gave the
						// row for that id the same value as its Id, so the within-region policy
						// lands on the region's own row.
						sDestRegionId = arrRegionId[0].ToString();
					}
					else
					{
						// 두 영역에 대한 코덱정책일 경우 master region이 아닐때
						for (int j = 0; j < arrRegionId.Count; j++)
						{
							if (arrRegionId[j].ToString().CompareTo(m_sTag) != 0)
							{
								if (m_oRegionNameList.ContainsKey(arrRegionId[j]))
								{
									sDestRegion = (string) m_oRegionNameList[arrRegionId[j]];
								}
								else
								{
									sDestRegion = "Unknown region";
								}
								sDestRegionId = arrRegionId[j].ToString();
								break;
							}
						}
					}					
					
					// Policies whose destination region has no row of its own are skipped.
					weltedex.share.MnmItem oItem = GetRegionListViewItem(sDestRegionId);
					if (oItem != null)
					{
						oItem.SubItems[1].Text = sDestRegion;
						// Setting Entry marks the row as loaded from the directory, and
						// btnOk_Click then updates this entry instead of creating a new policy.
						oItem.Entry = oLdapEntry;
						
						// A non-empty class id takes precedence over the explicit codec value.
						if (sAudioCodecClass.CompareTo("") != 0 && sAudioCodecClass != null)
						{
							SelectCodecClassCombo(sAudioCodecClass, 2, oItem.Index);
						}
						else
						{
							SelectCodecPolicyCombo(nAudioCodec, 2, oItem.Index);
						}
						
						if (sVideoCodecClass.CompareTo("") != 0 && sVideoCodecClass != null)
						{
							SelectCodecClassCombo(sVideoCodecClass, 3, oItem.Index);
						}
						else
						{
							// Video picture size 초기화
							if (nVideoCodec.CompareTo("") == 0)
							{
								// The picture size list depends on the video codec, so it must be
								// rebuilt before the saved size is selected at the end of this
								// block. An empty codec builds the MPEG4 list (id 1).
								InitVideoPictureSize(1, 4, oItem.Index);
							}
							else
							{
								// A stored video codec that is not numeric throws here, and the
								// exception escapes the constructor.
								InitVideoPictureSize(int.Parse(nVideoCodec), 4, oItem.Index);
							}
							// Changing the video selection fires cbCodec_SelectedIndexChanged,
							// which rebuilds column 4 when it finds the row. That is why the
							// picture size is selected only after this call.
							SelectCodecPolicyCombo(nVideoCodec, 3, oItem.Index);
						}

						// These three run in both branches. After a video class was selected, they
						// still set the values of the disabled combos.
						SelectCodecPolicyCombo(nPictureSize, 4, oItem.Index);
						SelectCodecPolicyCombo(nFrameRate, 5, oItem.Index);
						SelectCodecPolicyCombo(nTargetRate, 6, oItem.Index);
					}
				}

				// 지역에 포함되어 있는 디바이스 풀 정보
				int nTag = 0;
				string sDeviceName = "";
				// Pools already in this region go to the selected list and are taken out of the
				// available list, so no pool is shown in both.
				strFilter = "(&(|(objectClass=cmocDevicePool)(objectClass=apocDevicePool))(apatRegionId="+m_sTag+"))";
				
				ArrayList oDeviceList = ((weltedex.comm.DServer) m_oServerNode.DS).Ldap.searchAllDirectory(strFilter, weltedex.comm.Common.PATH_DEVICE_POOL);

				// Each pool already tagged with this region is added to the selected list, keeping
				// its entry for the later properties dialog and save.
				for (int i = 0; i < oDeviceList.Count; i++)
				{
					nTag = 0;
					sDeviceName = "";
					weltedex.ldap.CLdapEntry oLdapEntry = (weltedex.ldap.CLdapEntry)oDeviceList[i];
					// A pool without apatTag or with a non-numeric tag throws here, and the
					// exception escapes the constructor.
					nTag = int.Parse(((weltedex.ldap.CAttribute)oLdapEntry.Attributes["apatTag"]).Value);

					if (oLdapEntry.Attributes.ContainsKey("cn"))
					{
						sDeviceName = ((weltedex.ldap.CAttribute)oLdapEntry.Attributes["cn"]).Value;
					}
					weltedex.share.ListObject oData = new weltedex.share.ListObject(nTag, sDeviceName, oLdapEntry);
					lstSelectedList.Items.Add(oData);
					
					// Matching is by numeric tag, not by object. The two lists hold separate
					// ListObject instances built from separate searches.
					for (int j = 0; j < lstDeviceList.Items.Count; j++)
					{
						weltedex.share.ListObject oCurItem = (weltedex.share.ListObject)lstDeviceList.Items[j];
						if (oCurItem.GetId() == nTag)
						{
							lstDeviceList.Items.Remove(oCurItem);
							break;
						}
					}
				}
				this.lvRegions.addedItems();
				this.lstSelectedList.addedItems();
			}
			catch(System.Exception ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here. The form's controls are released by
			// the base Form dispose.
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
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tpRegion = new System.Windows.Forms.TabPage();
			this.lvRegions = new weltedex.share.control.CListView();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.label3 = new System.Windows.Forms.Label();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tbRegionName = new weltedex.share.control.CTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tpDevicePool = new System.Windows.Forms.TabPage();
			this.label4 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.lstSelectedList = new weltedex.share.control.CListBox();
			this.cmDevicePool = new System.Windows.Forms.ContextMenu();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.lstDeviceList = new weltedex.share.control.CListBox();
			this.btnAdd = new RibbonStyle.RibbonMenuButton();
			this.btnDelete = new RibbonStyle.RibbonMenuButton();
			this.tabControl1.SuspendLayout();
			this.tpRegion.SuspendLayout();
			this.tpDevicePool.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(272, 296);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOk.Location = new System.Drawing.Point(192, 296);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tpRegion);
			this.tabControl1.Controls.Add(this.tpDevicePool);
			this.tabControl1.Location = new System.Drawing.Point(8, 8);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(528, 280);
			this.tabControl1.TabIndex = 3;
			// 
			// tpRegion
			// 
			this.tpRegion.Controls.Add(this.lvRegions);
			this.tpRegion.Controls.Add(this.label3);
			this.tpRegion.Controls.Add(this.tbDescription);
			this.tpRegion.Controls.Add(this.label2);
			this.tpRegion.Controls.Add(this.tbRegionName);
			this.tpRegion.Controls.Add(this.label1);
			this.tpRegion.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tpRegion.Location = new System.Drawing.Point(4, 21);
			this.tpRegion.Name = "tpRegion";
			this.tpRegion.Size = new System.Drawing.Size(520, 255);
			this.tpRegion.TabIndex = 0;
			this.tpRegion.Text = "General";
			// 
			// lvRegions
			// 
			this.lvRegions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvRegions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lvRegions.CheckBoxes = true;
			this.lvRegions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.columnHeader7,
																						this.columnHeader1,
																						this.columnHeader2,
																						this.columnHeader3,
																						this.columnHeader4,
																						this.columnHeader5,
																						this.columnHeader6});
			this.lvRegions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lvRegions.FullRowSelect = true;
			this.lvRegions.GridLines = true;
			this.lvRegions.Location = new System.Drawing.Point(16, 104);
			this.lvRegions.MultiSelect = false;
			this.lvRegions.Name = "lvRegions";
			this.lvRegions.Size = new System.Drawing.Size(488, 136);
			this.lvRegions.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvRegions.TabIndex = 16;
			this.lvRegions.UseCompatibleStateImageBehavior = false;
			this.lvRegions.View = System.Windows.Forms.View.Details;
			this.lvRegions.SelectedIndexChanged += new System.EventHandler(this.lvRegions_SelectedIndexChanged);
			this.lvRegions.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvRegions_MouseDown);
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "";
			this.columnHeader7.Width = 0;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Region";
			this.columnHeader1.Width = 98;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Audio Codec";
			this.columnHeader2.Width = 80;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Video Codec";
			this.columnHeader3.Width = 80;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Picture Size";
			this.columnHeader4.Width = 70;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Frame Rate";
			this.columnHeader5.Width = 70;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Target Rate";
			this.columnHeader6.Width = 70;
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.ForeColor = System.Drawing.Color.White;
			this.label3.Location = new System.Drawing.Point(16, 88);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(120, 16);
			this.label3.TabIndex = 15;
			this.label3.Text = "Regions Information";
			// 
			// tbDescription
			// 
			this.tbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbDescription.Location = new System.Drawing.Point(136, 45);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(368, 21);
			this.tbDescription.TabIndex = 4;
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
			// tbRegionName
			// 
			this.tbRegionName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbRegionName.Location = new System.Drawing.Point(136, 21);
			this.tbRegionName.Name = "tbRegionName";
			this.tbRegionName.Size = new System.Drawing.Size(368, 21);
			this.tbRegionName.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(82, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "Region Name";
			// 
			// tpDevicePool
			// 
			this.tpDevicePool.Controls.Add(this.btnAdd);
			this.tpDevicePool.Controls.Add(this.btnDelete);
			this.tpDevicePool.Controls.Add(this.label4);
			this.tpDevicePool.Controls.Add(this.label8);
			this.tpDevicePool.Controls.Add(this.lstSelectedList);
			this.tpDevicePool.Controls.Add(this.lstDeviceList);
			this.tpDevicePool.Location = new System.Drawing.Point(4, 21);
			this.tpDevicePool.Name = "tpDevicePool";
			this.tpDevicePool.Size = new System.Drawing.Size(520, 255);
			this.tpDevicePool.TabIndex = 1;
			this.tpDevicePool.Text = "Device Pool";
			this.tpDevicePool.Visible = false;
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.ForeColor = System.Drawing.Color.White;
			this.label4.Location = new System.Drawing.Point(264, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(240, 16);
			this.label4.TabIndex = 15;
			this.label4.Text = "Selected Device Pool List";
			// 
			// label8
			// 
			this.label8.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.label8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label8.ForeColor = System.Drawing.Color.White;
			this.label8.Location = new System.Drawing.Point(16, 16);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(216, 16);
			this.label8.TabIndex = 14;
			this.label8.Text = "Device Pool List";
			// 
			// lstSelectedList
			// 
			this.lstSelectedList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lstSelectedList.ContextMenu = this.cmDevicePool;
			this.lstSelectedList.ItemHeight = 12;
			this.lstSelectedList.Location = new System.Drawing.Point(264, 32);
			this.lstSelectedList.Name = "lstSelectedList";
			this.lstSelectedList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstSelectedList.Size = new System.Drawing.Size(240, 196);
			this.lstSelectedList.TabIndex = 11;
			this.lstSelectedList.DoubleClick += new System.EventHandler(this.btnDelete_Click);
			this.lstSelectedList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstDeviceList_MouseDown);
			// 
			// cmDevicePool
			// 
			this.cmDevicePool.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.miProperties});
			// 
			// miProperties
			// 
			this.miProperties.Index = 0;
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
			// 
			// lstDeviceList
			// 
			this.lstDeviceList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)));
			this.lstDeviceList.ContextMenu = this.cmDevicePool;
			this.lstDeviceList.ItemHeight = 12;
			this.lstDeviceList.Location = new System.Drawing.Point(16, 32);
			this.lstDeviceList.Name = "lstDeviceList";
			this.lstDeviceList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstDeviceList.Size = new System.Drawing.Size(216, 196);
			this.lstDeviceList.Sorted = true;
			this.lstDeviceList.TabIndex = 10;
			this.lstDeviceList.DoubleClick += new System.EventHandler(this.btnAdd_Click);
			this.lstDeviceList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstDeviceList_MouseDown);
			// 
			// btnAdd
			// 
			this.btnAdd.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.left;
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
			this.btnAdd.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.none;
			this.btnAdd.Image = ((System.Drawing.Image)(Properties.Resources.forward));
			this.btnAdd.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Middle;
			this.btnAdd.ImageOffset = 2;
			this.btnAdd.IsPressed = false;
			this.btnAdd.KeepPress = false;
			this.btnAdd.Location = new System.Drawing.Point(238, 102);
			this.btnAdd.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnAdd.MenuPos = new System.Drawing.Point(0, 0);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Radius = 8;
			this.btnAdd.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Always;
			this.btnAdd.Size = new System.Drawing.Size(22, 22);
			this.btnAdd.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.button;
			this.btnAdd.SplitDistance = 0;
			this.btnAdd.TabIndex = 47;
			this.btnAdd.Title = "";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.left;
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
			this.btnDelete.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.none;
			this.btnDelete.Image = ((System.Drawing.Image)(Properties.Resources.back));
			this.btnDelete.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Middle;
			this.btnDelete.ImageOffset = 2;
			this.btnDelete.IsPressed = false;
			this.btnDelete.KeepPress = false;
			this.btnDelete.Location = new System.Drawing.Point(238, 125);
			this.btnDelete.MaxImageSize = new System.Drawing.Point(0, 0);
			this.btnDelete.MenuPos = new System.Drawing.Point(0, 0);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Radius = 8;
			this.btnDelete.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Always;
			this.btnDelete.Size = new System.Drawing.Size(22, 22);
			this.btnDelete.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.button;
			this.btnDelete.SplitDistance = 0;
			this.btnDelete.TabIndex = 46;
			this.btnDelete.Title = "";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);

			// 
			// RegionPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(544, 333);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tabControl1);
			this.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "RegionPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Region Properties";
			this.tabControl1.ResumeLayout(false);
			this.tpRegion.ResumeLayout(false);
			this.tpRegion.PerformLayout();
			this.tpDevicePool.ResumeLayout(false);
			this.ResumeLayout(false);
			

		}
		#endregion

		/// <summary>
		/// In add mode a master row without an Id is added first. Then one row is created for each
		/// region that owns a within-region policy, which in edit mode includes the edited region
		/// itself.
		/// </summary>
		private void CreateRegionRows()
		{
			// The try/catch passes any directory or parsing failure to the constructor, which
			// passes it on to the caller.
			try
			{
				// Master Region
				if (m_oContentType == weltedex.comm.ContentType.ctAdd)
				{
					// One slot for each list-view column. Slot 0 belongs to the hidden zero-width
					// column and stays empty.
					string [] sItemList = new string[7];
					sItemList[1] = "Within this region";
					weltedex.share.MnmItem newRegion = new weltedex.share.MnmItem(sItemList, 0, null);
					lvRegions.Items.Add(newRegion);
					// Each row gets its combos in the order audio, picture size, frame rate,
					// target rate, video. The video combo is added last, after the three combos
					// its handler enables, disables or rebuilds.
					this.lvRegions.AddEmbeddedControl(this.CreateAudioCodecCombo(), 2, newRegion.Index);
					this.lvRegions.AddEmbeddedControl(this.CreatePictureSizeCombo(1), 4, newRegion.Index, DockStyle.Fill);
					this.lvRegions.AddEmbeddedControl(this.CreateFrameRateCombo(), 5, newRegion.Index, DockStyle.Fill);
					this.lvRegions.AddEmbeddedControl(this.CreateTargetRateCombo(), 6, newRegion.Index, DockStyle.Fill);
					this.lvRegions.AddEmbeddedControl(this.CreateVideoCodecCombo(), 3, newRegion.Index, DockStyle.Fill);
				}

				// Matches every policy that has any apatRegionId value. Rows are made only from
				// single-valued ones.
				string strFilter = "(&(apatRegionId=*)(objectClass=cmocRCodecPolicy))";
				ArrayList oList = ((weltedex.comm.DServer) m_oServerNode.DS).Ldap.searchDirectory(strFilter, weltedex.comm.Common.PATH_RCODEC_POLICY);
				
				for (int i = 0; i < oList.Count; i++)
				{
					weltedex.ldap.CLdapEntry oLdapEntry = (weltedex.ldap.CLdapEntry)oList[i];
					// A policy without apatRegionId throws here, and the exception escapes the
					// constructor.
					ArrayList arrRegionId = ((weltedex.ldap.CAttribute)oLdapEntry.Attributes["apatRegionId"]).getValues();
					// Two-valued policies create no row. A region that has no within-region policy
					// of its own therefore gets no row, and its shared policies are skipped by the
					// edit constructor.
					if (arrRegionId.Count == 1)
					{
						string [] sItemList = new string[7];
						if (m_oRegionNameList.ContainsKey(arrRegionId[0]))
						{
							sItemList[1] = (string) m_oRegionNameList[arrRegionId[0]];
						}
						else
						{
							sItemList[1] = "Unknown region";
						}
						weltedex.share.MnmItem oItem = new weltedex.share.MnmItem(sItemList, 0, null);
						// The row key is the region tag string. GetRegionListViewItem matches on
						// it, and btnOk_Click writes it as the destination region of a new shared
						// policy.
						oItem.Id = arrRegionId[0].ToString();
						lvRegions.Items.Add(oItem);
						this.lvRegions.AddEmbeddedControl(this.CreateAudioCodecCombo(), 2, oItem.Index, DockStyle.Fill);
						this.lvRegions.AddEmbeddedControl(this.CreatePictureSizeCombo(1), 4, oItem.Index, DockStyle.Fill);
						this.lvRegions.AddEmbeddedControl(this.CreateFrameRateCombo(), 5, oItem.Index, DockStyle.Fill);
						this.lvRegions.AddEmbeddedControl(this.CreateTargetRateCombo(), 6, oItem.Index, DockStyle.Fill);
						this.lvRegions.AddEmbeddedControl(this.CreateVideoCodecCombo(), 3, oItem.Index, DockStyle.Fill);
					}
				}
			}
			catch(System.Exception e)
			{
				throw e;
			}
		}


		/// <summary>
		/// codec class를 화면에 보여준다. 
		/// </summary>
		/// <param name="oCombo"></param>
		private void SetAudioCodecClass(ComboBox oCombo)
		{
			try
			{
				// Each class entry supplies its cmatTag as the item id and its cn as the text. A
				// missing or non-numeric cmatTag throws out of combo creation and out of the
				// constructor.
				ArrayList arrayList = ((weltedex.comm.DServer) m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocCClass)", weltedex.comm.Common.PATH_AUDIO_CCLASS);
				string strDescription = "";
				string strTag = "";
				for (int i = 0 ; i < arrayList.Count ; i++)
				{
					weltedex.ldap.CLdapEntry entry = ((weltedex.ldap.CLdapEntry) arrayList[i]);
					
					strTag = ((weltedex.ldap.CAttribute) entry.Attributes["cmatTag"]).Value;
					strDescription = ((weltedex.ldap.CAttribute) entry.Attributes["cn"]).Value;
					
					weltedex.share.ListObject oListData = new weltedex.share.ListObject(int.Parse(strTag), strDescription);
					// List type 1 marks a codec class item. The selection, enable logic and save
					// code test for it to tell classes from fixed codecs.
					oListData.SetListType(1);

					oCombo.Items.Add(oListData);
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Video codec class를 화면에 보여준다.
		/// </summary>
		/// <param name="oCombo"></param>
		private void SetVideoCodecClass(ComboBox oCombo)
		{
			try
			{
				// The same procedure as for audio classes, read from the video codec class path.
				// These items are also marked with list type 1.
				ArrayList arrayList = ((weltedex.comm.DServer) m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocCClass)", weltedex.comm.Common.PATH_VIDEO_CCLASS);
				string strDescription = "";
				string strTag = "";
				for (int i = 0 ; i < arrayList.Count ; i++)
				{
					weltedex.ldap.CLdapEntry entry = ((weltedex.ldap.CLdapEntry) arrayList[i]);
					
					strTag = ((weltedex.ldap.CAttribute) entry.Attributes["cmatTag"]).Value;
					strDescription = ((weltedex.ldap.CAttribute) entry.Attributes["cn"]).Value;
					
					weltedex.share.ListObject oListData = new weltedex.share.ListObject(int.Parse(strTag), strDescription);
					oListData.SetListType(1);

					oCombo.Items.Add(oListData);
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Linear search by row Id that returns the first match, or null when no row has that id.
		/// </summary>
		private weltedex.share.MnmItem GetRegionListViewItem(string sRegionId)
		{
			for (int i = 0; i < lvRegions.Items.Count; i++)
			{
				weltedex.share.MnmItem oCurItem = (weltedex.share.MnmItem) lvRegions.Items[i];
				if (oCurItem.Id.CompareTo(sRegionId) == 0)
				{
					return oCurItem;
				}
			}

			return null;
		}
		private ComboBox CreateAudioCodecCombo()
		{
			ComboBox oCombo = new ComboBox();
			
			// Items are listed by name, not by id. The separator with id -1 divides the fixed
			// codecs from the classes that SetAudioCodecClass appends, and both the default index
			// and the separator handler depend on this layout.
			oCombo.Items.Add(new weltedex.share.ListObject(5, "G.711U"));
			oCombo.Items.Add(new weltedex.share.ListObject(1, "G.711A"));
			oCombo.Items.Add(new weltedex.share.ListObject(6, "G.722"));
			oCombo.Items.Add(new weltedex.share.ListObject(7, "G.722.1"));
			oCombo.Items.Add(new weltedex.share.ListObject(2, "G.723"));
			oCombo.Items.Add(new weltedex.share.ListObject(3, "G.726"));
			oCombo.Items.Add(new weltedex.share.ListObject(8, "G.728"));
			oCombo.Items.Add(new weltedex.share.ListObject(4, "G.729"));
			oCombo.Items.Add(new weltedex.share.ListObject(-1, "---------------------"));
			SetAudioCodecClass(oCombo);
			
			oCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			oCombo.SelectedIndexChanged += new System.EventHandler(this.cbAudioCodec_SelectedIndexChanged);
			// Eight codecs plus the separator fill indices 0 to 8, so index 9 is the first codec
			// class when any exist; otherwise G.711U is selected.
			if (oCombo.Items.Count > 9)
			{
				oCombo.SelectedIndex = 9;
			}
			else
			{
				oCombo.SelectedIndex = 0;
			}
			return oCombo;
		}
		private ComboBox CreateVideoCodecCombo()
		{
			ComboBox oCombo = new ComboBox();
			// H.264 has id 3 and MPEG4 id 1, which are the two ids that InitVideoPictureSize and
			// CreatePictureSizeCombo give their own picture size lists.
			oCombo.Items.Add(new weltedex.share.ListObject(2, "H.263"));
			oCombo.Items.Add(new weltedex.share.ListObject(4, "H.263+"));
			oCombo.Items.Add(new weltedex.share.ListObject(3, "H.264"));
			oCombo.Items.Add(new weltedex.share.ListObject(1, "MPEG4"));
			oCombo.Items.Add(new weltedex.share.ListObject(-1, "---------------------"));
			SetVideoCodecClass(oCombo);
			
			oCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			oCombo.SelectedIndexChanged += new System.EventHandler(this.cbCodec_SelectedIndexChanged);
			// Four codecs plus the separator fill indices 0 to 4, so index 5 is the first video
			// class; otherwise H.264 (index 2) is selected.
			if (oCombo.Items.Count > 5)
			{
				oCombo.SelectedIndex = 5;
			}
			else
			{
				oCombo.SelectedIndex = 2;
			}
			return oCombo;
		}
		private ComboBox CreateTargetRateCombo()
		{
			ComboBox oCombo = new ComboBox();
			// Ids are multiples of 64K, and the id is what gets stored. For example id 6 is 384K,
			// and the default index 4 is 512K (id 8).
			oCombo.Items.Add(new weltedex.share.ListObject(1, "64K"));
			oCombo.Items.Add(new weltedex.share.ListObject(2, "128K"));
			oCombo.Items.Add(new weltedex.share.ListObject(4, "256K"));
			oCombo.Items.Add(new weltedex.share.ListObject(6, "384K"));
			oCombo.Items.Add(new weltedex.share.ListObject(8, "512K"));
			oCombo.Items.Add(new weltedex.share.ListObject(12, "768K"));
			oCombo.Items.Add(new weltedex.share.ListObject(16, "1024K"));
			oCombo.Items.Add(new weltedex.share.ListObject(24, "1536K"));
			oCombo.Items.Add(new weltedex.share.ListObject(32, "2048K"));
			oCombo.Items.Add(new weltedex.share.ListObject(48, "3072K"));
			oCombo.Items.Add(new weltedex.share.ListObject(64, "4096K"));

			oCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			// No change handler is attached, so the stored value is simply the id of whatever item
			// is selected when saving.
			oCombo.SelectedIndex = 4;

			return oCombo;
		}
		private ComboBox CreateFrameRateCombo()
		{
			ComboBox oCombo = new ComboBox();
			string sTagName = "";
			// The loop yields 9, 12, 15, 18, 21, 24, 27 and 30 fps (eight items), with the last
			// (30 fps) as default.
			for (int i = 9; i <= 30; i=i+3)
			{
				sTagName = (i).ToString() + " fps";
				oCombo.Items.Add(new weltedex.share.ListObject(i, sTagName));
			}

			oCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			oCombo.SelectedIndex = oCombo.Items.Count-1;

			return oCombo;
		}
		/// <summary>
		/// Every row is created with this list for id 1 (MPEG4), even though the default video
		/// selection is H.264 or the first class. For ids other than 1 and 3 the CIF item (index 1)
		/// is selected here, while InitVideoPictureSize selects QCIF (index 0).
		/// </summary>
		private ComboBox CreatePictureSizeCombo(int nVideoCodec)	// H.263 video codec 이면 2
		{
			ComboBox oCombo = new ComboBox();

			if (nVideoCodec == 1)		// MPEG4
			{
				oCombo.Items.Add(new weltedex.share.ListObject(0, "QVGA (320*240)"));
				oCombo.Items.Add(new weltedex.share.ListObject(2, "VGA (640*480)"));
				oCombo.Items.Add(new weltedex.share.ListObject(4, "VGA (720*480)"));
				oCombo.Items.Add(new weltedex.share.ListObject(8, "720p (1280*720)"));
				
				oCombo.DropDownStyle = ComboBoxStyle.DropDownList;
				oCombo.SelectedIndex = 1;
			}
			else if (nVideoCodec == 3)	// H.264
			{
				oCombo.Items.Add(new weltedex.share.ListObject(0, "QVGA (320*240)"));
				oCombo.Items.Add(new weltedex.share.ListObject(2, "VGA (640*480)"));
				oCombo.Items.Add(new weltedex.share.ListObject(3, "QSIF (160*128)"));
				oCombo.Items.Add(new weltedex.share.ListObject(6, "SIF (352*240)"));
				oCombo.Items.Add(new weltedex.share.ListObject(4, "VGA (720*480)"));
				oCombo.Items.Add(new weltedex.share.ListObject(8, "720p (1280*720)"));
				
				oCombo.DropDownStyle = ComboBoxStyle.DropDownList;
				oCombo.SelectedIndex = 0;
			}
			else
			{
				oCombo.Items.Add(new weltedex.share.ListObject(0, "QCIF"));
				oCombo.Items.Add(new weltedex.share.ListObject(1, "CIF"));
				oCombo.Items.Add(new weltedex.share.ListObject(2, "4CIF"));
				
				oCombo.DropDownStyle = ComboBoxStyle.DropDownList;
				oCombo.SelectedIndex = 1;
			}

			return oCombo;
		}
		/// <summary>
		/// Codec id 1 gets the MPEG4 list and 3 the H.264 list. Every other id, including codec
		/// class ids, gets the CIF family list.
		/// </summary>
		private void InitVideoPictureSize(int nVideoCodec, int nCol, int nRow)
		{
			// When no combo is embedded at that cell, the as-cast yields null and nothing changes.
			// Otherwise the items are cleared and refilled. For example, id 2 (H.263) or 4
			// (H.263+) gets QCIF, CIF and 4CIF with QCIF selected.
			ComboBox oCombo = this.lvRegions.GetEmbeddedControl(nCol, nRow) as ComboBox;
			if (oCombo != null)
			{
				oCombo.Items.Clear();

				if (nVideoCodec == 1)		// MPEG4
				{
					oCombo.Items.Add(new weltedex.share.ListObject(0, "QVGA (320*240)"));
					oCombo.Items.Add(new weltedex.share.ListObject(2, "VGA (640*480)"));
					oCombo.Items.Add(new weltedex.share.ListObject(4, "VGA (720*480)"));
					oCombo.Items.Add(new weltedex.share.ListObject(8, "720p (1280*720)"));

					oCombo.SelectedIndex = 1;
				}
				else if (nVideoCodec == 3)	// H.264
				{
					oCombo.Items.Add(new weltedex.share.ListObject(0, "QVGA (320*240)"));
					oCombo.Items.Add(new weltedex.share.ListObject(2, "VGA (640*480)"));
					oCombo.Items.Add(new weltedex.share.ListObject(3, "QSIF (160*128)"));
					oCombo.Items.Add(new weltedex.share.ListObject(6, "SIF (352*240)"));
					oCombo.Items.Add(new weltedex.share.ListObject(4, "VGA (720*480)"));
					oCombo.Items.Add(new weltedex.share.ListObject(8, "720p (1280*720)"));

					oCombo.SelectedIndex = 0;
				}
				else
				{
					oCombo.Items.Add(new weltedex.share.ListObject(0, "QCIF"));
					oCombo.Items.Add(new weltedex.share.ListObject(1, "CIF"));
					oCombo.Items.Add(new weltedex.share.ListObject(2, "4CIF"));

					oCombo.SelectedIndex = 0;
				}
			}
		}
		/// <summary>
		/// sValue = Class의 ID값
		/// </summary>
		/// <param name="sValue"></param>
		/// <param name="nCol"></param>
		/// <param name="nRow"></param>
		private void SelectCodecClassCombo(string sValue, int nCol, int nRow)
		{			
			try
			{
				// Only items of list type 1 can match, so a fixed codec with the same numeric id
				// as the stored class id is passed over.
				ComboBox oCombo = this.lvRegions.GetEmbeddedControl(nCol, nRow) as ComboBox;
				if (oCombo != null)
				{
					for (int i = 0; i < oCombo.Items.Count; i++)
					{
						weltedex.share.ListObject oItem = (weltedex.share.ListObject)oCombo.Items[i];						
						// A non-numeric sValue makes int.Parse throw for each item. That is
						// swallowed here, and the combo keeps its current selection.
						try
						{
							// Only codec class items (list type 1) match here. Selecting a video
							// class disables the picture size, frame rate and target rate combos
							// of the row, though their values are still written on save.
							if (oItem.GetListType() == 1 && oItem.GetId() == int.Parse(sValue))
							{
								oCombo.SelectedIndex = i;
								// Column 3 is the video combo. Disabling the other three matches
								// what cbCodec_SelectedIndexChanged does when a class is picked by
								// hand.
								if (nCol == 3)	// video codec
								{
									((ComboBox)this.lvRegions.GetEmbeddedControl(4, nRow)).Enabled = false;
									((ComboBox)this.lvRegions.GetEmbeddedControl(5, nRow)).Enabled = false;
									((ComboBox)this.lvRegions.GetEmbeddedControl(6, nRow)).Enabled = false;
								}
								break;
							}
						}
						catch (Exception e)
						{
							Exception ex = e;
						}
					}
				}
			}
			catch (Exception e)
			{
				Exception ex = e;
				throw ex;
			}
		}
		/// <summary>
		/// sValue = 코덱정책 Tag값
		/// </summary>
		/// <param name="sValue"></param>
		/// <param name="nCol"></param>
		/// <param name="nRow"></param>
		private void SelectCodecPolicyCombo(string sValue, int nCol, int nRow)
		{
			try
			{
				// Example: a stored video codec "3" stops at H.264 (index 2) before reaching any
				// video class that also has id 3.
				ComboBox oCombo = this.lvRegions.GetEmbeddedControl(nCol, nRow) as ComboBox;
				if (oCombo != null)
				{
					for (int i = 0; i < oCombo.Items.Count; i++)
					{
						weltedex.share.ListObject oItem = (weltedex.share.ListObject)oCombo.Items[i];
						try
						{
							// Ids are compared across fixed codecs and codec classes alike, so the
							// first match wins and fixed codecs come before classes. An empty or
							// non-numeric value fails int.Parse on every item, which is swallowed,
							// so the combo keeps its default.
							if (oItem.GetId() == int.Parse(sValue))
							{
								oCombo.SelectedIndex = i;
								break;
							}
						}
						catch (Exception e)
						{
							Exception ex = e;
						}
					}
				}
			}
			catch (Exception e)
			{
				Exception ex = e;
				throw ex;
			}
		}

		private void cbAudioCodec_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Attached to every audio combo. For example, picking the separator at index 8 moves
			// the selection to index 7, G.729.
			ComboBox oCombo = (ComboBox)sender;
			if (oCombo != null)
			{
				weltedex.share.ListObject oItem = (weltedex.share.ListObject)oCombo.SelectedItem;
				// Picking the separator moves the selection to the item just above it, which is
				// the last fixed codec. Setting SelectedIndex re-enters this handler, and that
				// call stops because the new item is not -1.
				if (oItem.GetId() == -1)	// "----------------"
				{
					oCombo.SelectedIndex = oCombo.SelectedIndex - 1;	// 선택되어있던 인덱스로 만든다.
				}
			}
		}
		private void cbCodec_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Attached to every video combo. Picking the separator at index 4 moves the selection
			// to index 3 (MPEG4). The re-entrant call handles that item fully, and this outer call
			// then continues and applies the same result again.
			ComboBox oCombo = (ComboBox)sender;
			if (oCombo != null)
			{
				weltedex.share.ListObject oItem = (weltedex.share.ListObject)oCombo.SelectedItem;
				if (oItem.GetId() == -1)	// "----------------"
				{
					oCombo.SelectedIndex = oCombo.SelectedIndex - 1;	// 선택되어있던 인덱스로 만든다.
				}
				// The row is found from the combo's position, so this relies on the embedded combo
				// lying over its own row.
				weltedex.share.MnmItem oContentRow = (weltedex.share.MnmItem)this.lvRegions.GetItemAt(oCombo.Location.X, oCombo.Location.Y);
				// When no row lies at the combo's position, only the separator correction above
				// takes effect.
				if (oContentRow != null)
				{
					// A class leaves picture size, frame rate and target rate to the class, so the
					// three combos are disabled. Any fixed codec turns them back on.
					if (oItem.GetListType() == 1)
					{
						((ComboBox)this.lvRegions.GetEmbeddedControl(4, oContentRow.Index)).Enabled = false;
						((ComboBox)this.lvRegions.GetEmbeddedControl(5, oContentRow.Index)).Enabled = false;
						((ComboBox)this.lvRegions.GetEmbeddedControl(6, oContentRow.Index)).Enabled = false;
					}
					else
					{
						((ComboBox)this.lvRegions.GetEmbeddedControl(4, oContentRow.Index)).Enabled = true;
						((ComboBox)this.lvRegions.GetEmbeddedControl(5, oContentRow.Index)).Enabled = true;
						((ComboBox)this.lvRegions.GetEmbeddedControl(6, oContentRow.Index)).Enabled = true;
					}
					
					// The selection is read again because it may have been moved off the separator
					// above. The picture size list is rebuilt on every change, so any earlier
					// picture size choice is lost.
					weltedex.share.ListObject oGetItem = (weltedex.share.ListObject) oCombo.SelectedItem;
					// The id picks the list, so choosing H.264 (id 3) yields the six-item list
					// with QVGA selected, and a class id usually yields the CIF list.
					InitVideoPictureSize(oGetItem.GetId(), 4, oContentRow.Index);
				}
			}
		}

		/// <summary>
		/// 전체 device pool list get
		/// </summary>
		private void LoadDevicePoolList()
		{
			try
			{
				int nTag = 0;
				string sDeviceName = "";
				// Both pool object classes are accepted, and the search covers the whole subtree
				// under the device pool path.
				string strFilter = "(|(objectClass=cmocDevicePool)(objectClass=apocDevicePool))";
				ArrayList oList = ((weltedex.comm.DServer) m_oServerNode.DS).Ldap.searchAllDirectory(strFilter, weltedex.comm.Common.PATH_DEVICE_POOL);
				
				for (int i = 0; i < oList.Count; i++)
				{
					nTag = 0;
					sDeviceName = "";
					weltedex.ldap.CLdapEntry oLdapEntry = (weltedex.ldap.CLdapEntry)oList[i];
					
					// Here a bad pool entry is only logged, and the pools after it are not loaded.
					nTag = int.Parse(((weltedex.ldap.CAttribute)oLdapEntry.Attributes["apatTag"]).Value);

					if (oLdapEntry.Attributes.ContainsKey("cn"))
					{
						sDeviceName = ((weltedex.ldap.CAttribute)oLdapEntry.Attributes["cn"]).Value;
					}
					// The entry is kept on the item so that btnOk_Click can write to its DN and
					// the Properties menu can open it.
					weltedex.share.ListObject oData = new weltedex.share.ListObject(nTag, sDeviceName, oLdapEntry);
					lstDeviceList.Items.Add(oData);
				}
			}
			catch (System.Exception e)
			{
				// A failure is only logged, so the dialog opens with however many pools were
				// loaded before it.
				weltedex.debug.DebugView.Debug.println(e.ToString());
			}
		}

		private void LoadRegionNameList()
		{
			try
			{
				// Cleared so that only the regions from this search are used as labels.
				this.m_oRegionNameList.Clear();

				string name = "";
				string sTag = "";
				ArrayList oList = ((weltedex.comm.DServer) m_oServerNode.DS).Ldap.searchDirectory("(objectClass=apocRegion)", weltedex.comm.Common.PATH_REGIONS);
				
				for (int i = 0; i < oList.Count; i++)
				{
					weltedex.ldap.CLdapEntry oLdapEntry = (weltedex.ldap.CLdapEntry)oList[i];
					
					// A region without apatTag or cn throws here, and the catch below stops the
					// load at that entry.
					sTag = ((weltedex.ldap.CAttribute)oLdapEntry.Attributes["apatTag"]).Value;
					name = ((weltedex.ldap.CAttribute)oLdapEntry.Attributes["cn"]).Value;
					
					// Keys are tag strings. A duplicate tag makes Add throw, and the regions after
					// it are left out of the map and shown as "Unknown region".
					m_oRegionNameList.Add(sTag, name);
				}
			}
			catch (System.Exception e)
			{
				weltedex.debug.DebugView.Debug.println(e.ToString());
			}
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// SelectedIndex is negative only when nothing is selected, which also covers a
			// double-click on empty space.
			if (lstDeviceList.SelectedIndex < 0)
			{
				MessageBox.Show(this, "Select device pool name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Each moved item leaves lstDeviceList and so drops out of SelectedItems, which is
			// what ends the loop. On a duplicate it returns with the remaining items still
			// selected.
			while (lstDeviceList.SelectedItems.Count > 0) 
			{
				weltedex.share.ListObject oItem = (weltedex.share.ListObject)lstDeviceList.SelectedItems[0];
				int nId = oItem.GetId();
				bool isChecked = false;

				// Duplicates are detected by pool tag, so a different ListObject with the same id
				// counts as already added.
				for (int i = 0; i < this.lstSelectedList.Items.Count; i++)
				{
					if (nId == ((weltedex.share.ListObject) lstSelectedList.Items[i]).GetId())
					{
						isChecked = true;
					}
				}
				if (!isChecked)
				{
					lstSelectedList.Items.Add(oItem);
					lstDeviceList.Items.Remove(oItem);
				}
				else 
				{
					MessageBox.Show(this, "Already added device pool", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// The same guard as in btnAdd_Click, applied to the selected list.
			if (lstSelectedList.SelectedIndex < 0)
			{
				MessageBox.Show(this, "Select device pool list.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// The loop ends because each removal shrinks SelectedItems. Since lstDeviceList is
			// sorted, returned pools fall back into order.
			while (lstSelectedList.SelectedItems.Count != 0) 
			{
				weltedex.share.ListObject oItem = (weltedex.share.ListObject)lstSelectedList.SelectedItems[0];
				lstDeviceList.Items.Add(oItem);
				lstSelectedList.Items.Remove(oItem);
			}
		}
		/// <summary>
		/// The checks run in order: empty, duplicate, special characters. The first failure shows a
		/// warning, focuses the name box and returns false, so the save does not start.
		/// </summary>
		private bool IsValidateInputField()
		{
			if (this.tbRegionName.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to region name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbRegionName.Focus();
				return false;
			}
			else if (m_sOldName.CompareTo(this.tbRegionName.Text) != 0 && weltedex.comm.Common.IsDuplicateName(((weltedex.comm.DServer) m_oServerNode.DS).Ldap, weltedex.comm.Common.PATH_REGIONS, "cn", this.tbRegionName.Text))
			{
				MessageBox.Show(this, "Already exist same name '" + this.tbRegionName.Text + "'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbRegionName.Focus();
				return false;
			}
			else if (weltedex.comm.Common.IsSpecificChar(tbRegionName.Text)) 
			{
				MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a region name!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbRegionName.Focus();
				return false;
			}
			else
				return true;
		}
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (IsValidateInputField()) 
				{
					//속성 변경여부 확인
					if (!weltedex.comm.Common.isChangedControl(this)) 
					{
						Close();
						return;
					}
					Hashtable oHashList = new Hashtable();
					// Only attributes that isUpdateAttribute reports for the given mode and
					// control go into the region write. In edit mode the table may therefore hold
					// just the changed attributes.
					if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, (weltedex.share.control.IDataModel)tbRegionName))
					{
						oHashList.Add("cn", new weltedex.ldap.CAttribute("cn", tbRegionName.Text, true));
					}
					if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, (weltedex.share.control.IDataModel)tbDescription)) 
					{
						// A non-empty description is written. An empty one is deleted in edit mode
						// and simply omitted in add mode.
						if (this.tbDescription.Text.Length > 0)
						{
							oHashList.Add("description", new weltedex.ldap.CAttribute("description", tbDescription.Text, false));
						}
						else if (m_oContentType == weltedex.comm.ContentType.ctModify)
						{
							oHashList.Add("description", new weltedex.ldap.CAttribute("description", weltedex.ldap.LdapModificationType.amtDelete));
						}
					}
					// m_sTag must be assigned here before the policy and device pool writes below,
					// because all of them store it as apatRegionId.
					if (m_oContentType == weltedex.comm.ContentType.ctAdd) 
					{
						// tag 생성
						m_sTag = ((weltedex.comm.DServer) this.m_oServerNode.DS).Ldap.getUid(weltedex.comm.Common.PATH_REGIONS, "(objectClass=apocRegion)", "apatTag");
						
						oHashList.Add("apatTag", new weltedex.ldap.CAttribute("apatTag", m_sTag, true));
						// The new region is named by its apatTag under the regions path. The
						// returned entry becomes the parent row's Entry.
						weltedex.ldap.CLdapEntry newNode = ((weltedex.comm.DServer) m_oServerNode.DS).Ldap.createCommonEntry(weltedex.comm.Common.PATH_REGIONS, "apatTag", m_sTag, "apocRegion", oHashList);
						
						if (m_oFrame != null) 
						{
							string[] sItemList = new string[3];
							// The new row is numbered one past the frame's current item count.
							sItemList[0] = (m_oFrame.GetLvControl().Items.Count + 1).ToString();
							sItemList[1] = tbRegionName.Text;
							sItemList[2] = tbDescription.Text;
							m_oFrame.GetLvControl().Items.Add(new weltedex.share.MnmItem(sItemList,newNode));
						}
					}
					else 
					{
						((weltedex.comm.DServer) m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, oHashList);
						
						if (m_oFrame != null) 
						{
							// This assumes the frame's selected item is the region being edited.
							weltedex.share.MnmItem oItem = (weltedex.share.MnmItem) m_oFrame.GetLvControl().SelectedItems[0];
							oItem.SubItems[1].Text = this.tbRegionName.Text;
							oItem.SubItems[2].Text = this.tbDescription.Text;
						}
					}
					
					// The next free policy tag is read once and then incremented for each created
					// entry, so new policies within one save get consecutive tags.
					int nRCodecTag = int.Parse(((weltedex.comm.DServer) m_oServerNode.DS).Ldap.getUid(weltedex.comm.Common.PATH_RCODEC_POLICY, "(objectClass=cmocRCodecPolicy)", "cmatTag"));
					Hashtable oHashResult = new Hashtable();
					// Every row is written on each save, whether or not its combos changed.
					for (int i = 0; i < this.lvRegions.Items.Count; i++)
					{
						weltedex.share.MnmItem oItem = (weltedex.share.MnmItem) this.lvRegions.Items[i];

						oHashResult.Clear();
						// Built again for each row. The video picture size, frame rate and target
						// rate are always written, even when a video class disabled their combos.
						StringBuilder oSBProps = new StringBuilder();
						weltedex.share.ListObject oAudioItem = (weltedex.share.ListObject)((ComboBox)this.lvRegions.GetEmbeddedControl(2, i)).SelectedItem;
						oSBProps.Append("aud.cclass=");
						// Exactly one side is filled per medium: a class id goes into apatProps
						// and leaves audio.codec empty, and a fixed codec does the reverse.
						// Example with audio class 3 and H.264: "aud.cclass=3&vdo.cclass=" and
						// "audio.codec=&video.codec=3&video.picture.size=0&video.frame.rate=30&video.target.rate=8".
						if (oAudioItem.GetListType() == 1)
						{
							oSBProps.Append(oAudioItem.GetId());
						}
						oSBProps.Append("&");
						weltedex.share.ListObject oVideoItem = (weltedex.share.ListObject)((ComboBox)this.lvRegions.GetEmbeddedControl(3, i)).SelectedItem;
						oSBProps.Append("vdo.cclass=");
						if (oVideoItem.GetListType() == 1)
						{
							oSBProps.Append(oVideoItem.GetId());
						}
						
						// A row whose audio and video are both fixed codecs still stores
						// "aud.cclass=&vdo.cclass=", and the edit constructor reads that as no
						// class.
						oHashResult.Add("apatProps", new weltedex.ldap.CAttribute("apatProps", oSBProps.ToString(), false));
						
						
						StringBuilder oBuilder = new StringBuilder(); 
						oBuilder.Append("audio.codec="); 
						if (oAudioItem.GetListType() != 1)
						{
							oBuilder.Append(((weltedex.share.ListObject)((ComboBox)this.lvRegions.GetEmbeddedControl(2, i)).SelectedItem).GetId());
						}
						oBuilder.Append("&");
						oBuilder.Append("video.codec="); 
						if (oVideoItem.GetListType() != 1)
						{
							oBuilder.Append(((weltedex.share.ListObject)((ComboBox)this.lvRegions.GetEmbeddedControl(3, i)).SelectedItem).GetId());
						}
						oBuilder.Append("&");
						oBuilder.Append("video.picture.size=");
						oBuilder.Append(((weltedex.share.ListObject)((ComboBox)this.lvRegions.GetEmbeddedControl(4, i)).SelectedItem).GetId()).Append("&"); 
						oBuilder.Append("video.frame.rate="); 
						oBuilder.Append(((weltedex.share.ListObject)((ComboBox)this.lvRegions.GetEmbeddedControl(5, i)).SelectedItem).GetId()).Append("&"); 
						oBuilder.Append("video.target.rate="); 
						oBuilder.Append(((weltedex.share.ListObject)((ComboBox)this.lvRegions.GetEmbeddedControl(6, i)).SelectedItem).GetId());

						oHashResult.Add("confatPartyInfo", new weltedex.ldap.CAttribute("confatPartyInfo", oBuilder.ToString(), false));
						
						// Rows loaded from an existing policy are updated in place, and every
						// other row creates a new policy entry.
						if (oItem.Entry != null)	// 수정함
						{
							((weltedex.comm.DServer) m_oServerNode.DS).Ldap.setPropertyMultiValue(oItem.Entry.getDn(), oHashResult);
						}
						else	// 추가함
						{
							// Only new policies get a cmatTag. Updated ones keep theirs, so
							// nRCodecTag advances only in this branch.
							oHashResult.Add("cmatTag", new weltedex.ldap.CAttribute("cmatTag", nRCodecTag.ToString(), true));
							
							ArrayList arrRegionId = new ArrayList();

							// The master row has an empty Id and gets a single-valued
							// apatRegionId, meaning within this region. Any other row gets the
							// pair [this region, destination], which is the shape the edit
							// constructor splits apart when loading.
							if (oItem.Id.CompareTo("") == 0)	// master region
							{
								arrRegionId.Add(m_sTag);
							}
							else
							{
								arrRegionId.Add(m_sTag);
								arrRegionId.Add(oItem.Id);
							}
							// The ArrayList makes apatRegionId multi-valued. This is the attribute
							// the policy filters in the edit constructor and CreateRegionRows
							// search on.
							oHashResult.Add("apatRegionId", new weltedex.ldap.CAttribute("apatRegionId", arrRegionId, false));
							
							((weltedex.comm.DServer) m_oServerNode.DS).Ldap.createCommonEntry(weltedex.comm.Common.PATH_RCODEC_POLICY, "cmatTag", nRCodecTag.ToString(), "cmocRCodecPolicy", oHashResult);
							nRCodecTag++;
						}
					}
					
					// Last-modified marks are updated only after all region and policy writes
					// succeed.
					weltedex.comm.Common.UpdateLastModAttr(((weltedex.comm.DServer) this.m_oServerNode.DS).Ldap, weltedex.comm.Common.PATH_REGIONS);
					weltedex.comm.Common.UpdateLastModAttr(((weltedex.comm.DServer) this.m_oServerNode.DS).Ldap, weltedex.comm.Common.PATH_RCODEC_POLICY);
					
					///////////////// add device pool information /////////////////
					Hashtable oHashDPtalble = new Hashtable();
					// Each pool the selected list reports as newly added is moved to this region
					// by overwriting its apatRegionId with m_sTag.
					for (int i=0; i < this.lstSelectedList.NewItems.Count; i++)
					{
						oHashDPtalble.Clear();
						
						weltedex.share.ListObject oItem = (weltedex.share.ListObject)lstSelectedList.NewItems[i];
						
						// Newly selected pools are moved into this region by their apatRegionId.
						oHashDPtalble.Add("apatRegionId", new weltedex.ldap.CAttribute("apatRegionId", m_sTag, false));
						((weltedex.comm.DServer) m_oServerNode.DS).Ldap.setPropertyMultiValue(oItem.Entry.getDn(), oHashDPtalble);
					}

					///////////////// delete device pool information /////////////////
					for (int i=0; i < this.lstSelectedList.RemoveItems.Count; i++)
					{
						// Each pool the selected list reports as removed is reassigned to region
						// "1", the region that the edit constructor keeps from being renamed.
						weltedex.share.ListObject oItem = (weltedex.share.ListObject)lstSelectedList.RemoveItems[i];

						oHashDPtalble.Clear();
						// Removed pools are given region id "1".
						oHashDPtalble.Add("apatRegionId", "1");
						((weltedex.comm.DServer) m_oServerNode.DS).Ldap.setProperty(oItem.Entry.getDn(), oHashDPtalble);
					}
					// The dialog closes only after every write has returned without throwing.
					Close();				
				}
			}
			catch (System.Exception ex) 
			{
				// A failure anywhere leaves the writes made before it in the directory. The dialog
				// stays open, and the server node and message are passed to TimeoutRestart.
				weltedex.debug.DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// The Cancel button also carries DialogResult.Cancel, and this closes the dialog
			// without writing anything.
			Close();
		}

		private void lvRegions_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}

		private void lvRegions_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			
		}

		/// <summary>
		/// Shared by both lists. The Properties item is enabled only when the clicked list has a
		/// selected item.
		/// </summary>
		private void lstDeviceList_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				// Exceptions here, such as a sender that is not a CListBox, are swallowed, and the
				// menu item keeps its previous state.
				weltedex.share.ListObject oItem = (weltedex.share.ListObject)((weltedex.share.control.CListBox)sender).SelectedItem;
				if (oItem != null)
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
				Exception ex1 = ex;
			}
		}

		private void miProperties_Click(object sender, System.EventArgs e)
		{
			// Only one pool is opened, the list's SelectedItem, even when several are selected.
			weltedex.share.ListObject oItem = null;
			// The available list is used when it has focus; otherwise the selected list is used.
			if (this.lstDeviceList.Focused)
			{
				oItem = (weltedex.share.ListObject)lstDeviceList.SelectedItem;
			}
			else
			{
				oItem = (weltedex.share.ListObject)lstSelectedList.SelectedItem;
			}
			if (oItem != null)
			{
				// The pool's dialog is opened modally with no list frame, so closing it does not
				// refresh either list here.
				DevicePoolPropertiesFrm oFrm = new DevicePoolPropertiesFrm((DevicePoolFrm)null, m_oServerNode, oItem.Entry.getDn());
				oFrm.ShowDialog(this);
			}
		}
	}
}
