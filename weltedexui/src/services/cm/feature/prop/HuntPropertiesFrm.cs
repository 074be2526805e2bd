/*
 * Edits one hunt group address entry in the LDAP directory through a two-tab dialog, one tab for
 * general settings and one for the member phone number list. The add constructor fills the mode,
 * follow-on group, partition and address pool combos and the member list from the server node's
 * directory. The edit constructor runs that first, then reads the stored entry at a path and
 * selects the matching values. btnOk_Click validates through IsValidateInputField and builds an
 * attribute table from the values Common.isUpdateAttribute accepts. It then creates a new entry or
 * updates the existing one, and mirrors the result into the parent HuntFrm list when there is one.
 * The Edit links open the selected partition or follow-on group in their own property dialogs, and
 * the combo handlers enable those links and the follow-on combo only when they apply.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;

using weltedex.comm;
using weltedex.debug;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.ui.search;
using weltedex.ui.component;

namespace weltedex.ui.services.cm.feature.prop
{
	/// <summary>
	/// Summary description for HuntPropertiesFrm.
	/// </summary>
	public class HuntPropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Parent list window whose rows are added or updated after a save; it may be null, as in
		/// the nested dialog opened by llHuntGroup_LinkClicked, and then no row is touched.
		/// </summary>
		private HuntFrm m_frame;
		private MenuNode m_oServerNode;

		private System.Windows.Forms.Label label1;
		private weltedex.share.control.CTextBox tbHuntName;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private weltedex.share.control.CTextBox tbDescription;
		private weltedex.share.control.CComboBox cbHuntGroups;
		private weltedex.share.control.CComboBox cbHuntMode;
		private System.Windows.Forms.Label label2;
		private weltedex.share.control.CComboBox cbPartition;
		private System.Windows.Forms.Label label9;

		/// <summary>
		/// Starts as ctAdd and is switched to ctModify only by the edit constructor; it decides
		/// which duplicate checks run, which attributes are written and whether the entry is
		/// created or updated.
		/// </summary>
		private ContentType m_oContentType = ContentType.ctAdd;
		
		/// <summary>
		/// DN of the entry being edited; it stays empty in add mode and is used only by the modify
		/// branch of btnOk_Click.
		/// </summary>
		private string m_sCurrentPath = "";
		/// <summary>
		/// Number as loaded from the directory; comparing it with the current text tells
		/// IsValidateInputField whether the number was changed. It is empty in add mode.
		/// </summary>
		private string m_sOldHuntNumber = "";
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tpGeneral;
		private System.Windows.Forms.TabPage tpPhoneNumber;
		private System.Windows.Forms.LinkLabel llPartition;
		private System.Windows.Forms.LinkLabel llHuntGroup;
		private weltedex.ui.component.RegPhoneNumbers m_oRegPhoneNumbers;
		private weltedex.share.control.CCheckBox ckApplyCallDiv;
        private System.Windows.Forms.Label label16;
        private weltedex.share.control.CComboBox cbAddressPool;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region [ 생성자 ]

		/// <summary>
		/// Add mode. InitializeComponent must run first because every later call fills one of its
		/// controls.
		/// </summary>
		public HuntPropertiesFrm(HuntFrm frame, MenuNode oServerNode)
		{
			try
			{
				m_frame = frame;
				m_oServerNode = oServerNode;

				InitializeComponent();
                
				// Runs before the edit constructor reads PartitionHash and UserHash to label
				// loaded members.
				m_oRegPhoneNumbers.InitPhoneNumberList(m_oServerNode, true);

				InitHuntModeList();
				LoadHuntGroupList();

				CmDataFactory.loadPartitionCombo(((DServer)m_oServerNode.DS).Ldap, ref cbPartition);
                CmDataFactory.loadAddressPoolCombo(((DServer)m_oServerNode.DS).Ldap, ref cbAddressPool);

				// In add mode the baseline is the empty member list; the edit constructor sets it
				// again after loading members.
				m_oRegPhoneNumbers.SelectedList.addedItems();
			}
			catch(Exception e)
			{
				throw e;
			}
            // Sets both Edit links to match the selections left by the combo loaders.
            changedAllCombo();
		}
		
		/// <summary>
		/// Edit mode: runs the add constructor first so every combo is filled, then selects the
		/// stored values in it. A stored id with no matching item leaves the default selection.
		/// </summary>
		public HuntPropertiesFrm(HuntFrm frame, MenuNode oServerNode, string sPath) : this(frame, oServerNode)
		{
			m_sCurrentPath = sPath;
			m_oContentType = ContentType.ctModify;
			
			try
			{
				// Each block below is skipped when its attribute is missing, so that field keeps
				// its add-mode default.
				Hashtable table = ((DServer)m_oServerNode.DS).Ldap.getProperty(sPath);
				
				if(table.ContainsKey("cmatAddressString"))
				{
					tbHuntName.Text = ((CAttribute)table["cmatAddressString"]).Value;

					m_sOldHuntNumber = tbHuntName.Text;
				}

				if(table.ContainsKey("description"))
				{
					tbDescription.Text = ((CAttribute)table["description"]).Value;
				}

				if(table.ContainsKey("cmatProps"))
				{
					string sValue = ((CAttribute)table["cmatProps"]).Value;
					// cmatProps holds "&"-joined key=value settings; btnOk_Click writes it as
					// is.div.enable=TRUE or is.div.enable=FALSE.
					CAttributeTokenizer parser = new CAttributeTokenizer(sValue, "&");
					string sIsDivEnable = parser.GetKeyByValue("is.div.enable", "=");
					// Only the exact text "TRUE" checks the box; any other value, including a
					// lowercase one, leaves it cleared.
					if(sIsDivEnable.CompareTo("TRUE") == 0)
					{
						ckApplyCallDiv.Checked = true;
					}
				}

				if(table.ContainsKey("cmatHuntGroups"))
				{
					string sGroup = ((CAttribute)table["cmatHuntGroups"]).Value;
					CAttributeTokenizer parser = new CAttributeTokenizer(sGroup, "&");
					// Read against what btnOk_Click writes: GetKey() gives the right side of a
					// pair and ToString() the left. A stored "7=0&9=1&4=100" therefore gives
					// member tags 7 and 9 and follow-on tag 4. The position numbers are not read,
					// so members appear in the order the tokenizer returns them.
					ArrayList array = parser.GetReverseArrayTokens("=");

					// Declared once for the whole loop; btnOk_Click writes at most one follow-on
					// token.
					bool bFound = false;

					for(int i = 0;i < array.Count;i++)
					{
						ListObject o = (ListObject)array[i];
						
						// A member token whose value is "100" names the follow-on hunt group
						// rather than a member; its key is matched first against combo ids, then
						// against the displayed number. btnOk_Click writes the follow-on group the
						// same way, as "id=100".
						if(o.GetKey().CompareTo("100") == 0)
						{
							for(int j = 0;j < cbHuntGroups.Items.Count;j++)
							{
								ListObject listItem = (ListObject)cbHuntGroups.Items[j];
								// int.Parse throws on non-numeric text, which reaches the outer
								// catch and ends the constructor.
								if(listItem.GetId() == int.Parse(o.ToString()))
								{
									cbHuntGroups.SelectedIndex = j;
									bFound = true;
									break;
								}
							}

							// Fallback when no combo id matches: the stored key is compared with
							// each item's displayed text instead.
							if(!bFound)
							{
								for(int j = 0;j < cbHuntGroups.Items.Count;j++)
								{
									ListObject listItem = (ListObject)cbHuntGroups.Items[j];
									if(listItem.ToString().CompareTo(o.ToString()) == 0)
									{
										cbHuntGroups.SelectedIndex = j;

										break;
									}
								}
							}
						}
						else
						{
							// Every other token is a member phone number whose key is its cmatTag.
							// A lookup failure is only logged, so one unreadable member does not
							// stop the rest of the group from loading.
							try
							{
								// Tag 7, for example, gives "cmatTag=7," followed by
								// Common.PATH_PHONE_NUM.
								string strDN = "cmatTag="+o.ToString()+","+Common.PATH_PHONE_NUM;
								Hashtable entries = ((DServer)m_oServerNode.DS).Ldap.getProperty(strDN);
								// Three list columns: number, partition name and user name. The
								// last two stay empty when the id is missing or not found in its
								// hash.
								string[] arrPhoneNumber = new string[3];

								string sPhoneNum = "";

								if(entries.ContainsKey("cmatAddressString"))
								{
									sPhoneNum = ((CAttribute)entries["cmatAddressString"]).Value;
								}
								else
								{
									// A number entry without an address string is skipped and
									// never shown in the member list.
									continue;
								}

								arrPhoneNumber[0] = sPhoneNum;
								arrPhoneNumber[1] = "";

								if(entries.ContainsKey("cmatPartitionId"))
								{
									string sPartitionId = ((CAttribute)entries["cmatPartitionId"]).Value;
									if(m_oRegPhoneNumbers.PartitionHash.ContainsKey(sPartitionId))
									{
										arrPhoneNumber[1] = m_oRegPhoneNumbers.PartitionHash[sPartitionId].ToString();
									}
								}

								arrPhoneNumber[2] = "";
								if(entries.ContainsKey("cmatuid"))
								{
									string sUserId = ((CAttribute)entries["cmatuid"]).Value;
									if(m_oRegPhoneNumbers.UserHash.ContainsKey(sUserId))
									{
										arrPhoneNumber[2] = m_oRegPhoneNumbers.UserHash[sUserId].ToString();
									}
								}

								// The base and level passed here only build a list entry for
								// display; the stored DN is strDN.
								CLdapEntry entry = new CLdapEntry("dc=minetor,dc=com", "cmatTag="+o.ToString(), strDN, 3);

								MnmItem item = new MnmItem(arrPhoneNumber, entry);
								// The tag kept here is what btnOk_Click writes back as the left
								// side of each pair.
								item.Id = o.ToString();
								m_oRegPhoneNumbers.SelectedList.Items.Add(item);
							}
							catch(Exception e)
							{
								DebugView.Debug.println(e.ToString());
							}
						}
					}
				}

				if(table.ContainsKey("cmatHuntModeT"))
				{
					// A stored mode id outside 1 to 3 matches nothing and leaves Preference, which
					// InitHuntModeList selected.
					int iModeType = int.Parse(((CAttribute)table["cmatHuntModeT"]).Value);

					for(int i = 0;i < cbHuntMode.Items.Count;i++)
					{
						ListObject o = (ListObject)cbHuntMode.Items[i];
						if(o.GetId() == iModeType)
						{
							cbHuntMode.SelectedIndex = i;

							break;
						}
					}

					// Called explicitly because setting SelectedIndex here may not raise the event
					// the same way, and the follow-on combo must be disabled for simultaneous
					// mode.
					changedHuntMode();
				}

				if(table.ContainsKey("cmatPartitionId"))
				{
					// An id with no matching item leaves whatever selection loadPartitionCombo
					// made.
					int id = int.Parse(((CAttribute)table["cmatPartitionId"]).Value);

					for(int i = 0;i < cbPartition.Items.Count;i++)
					{
						ListObject o = (ListObject)cbPartition.Items[i];
						if(o.GetId() == id)
						{
							cbPartition.SelectedIndex = i;

							break;
						}
					}
				}

                if (table.ContainsKey("cmatAddrPoolId"))
                {
                    int id = int.Parse(((CAttribute)table["cmatAddrPoolId"]).Value);

                    for (int i = 0; i < cbAddressPool.Items.Count; i++)
                    {
                        ListObject o = (ListObject)cbAddressPool.Items[i];
                        if (o.GetId() == id)
                        {
                            cbAddressPool.SelectedIndex = i;

                            break;
                        }
                    }
                }
			}
			catch(Exception e)
			{
				throw e;
			}
            // Selections changed during loading, so both Edit links are refreshed.
            changedAllCombo();
			// Marks the loaded members as the baseline, so only later edits count as changes when
			// saving.
			m_oRegPhoneNumbers.SelectedList.addedItems();
		}

		#endregion
		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.tbHuntName = new weltedex.share.control.CTextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.cbHuntGroups = new weltedex.share.control.CComboBox();
			this.cbHuntMode = new weltedex.share.control.CComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cbPartition = new weltedex.share.control.CComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tpGeneral = new System.Windows.Forms.TabPage();
			this.ckApplyCallDiv = new weltedex.share.control.CCheckBox();
			this.llHuntGroup = new System.Windows.Forms.LinkLabel();
			this.llPartition = new System.Windows.Forms.LinkLabel();
			this.tpPhoneNumber = new System.Windows.Forms.TabPage();
            this.label16 = new System.Windows.Forms.Label();
            this.cbAddressPool = new weltedex.share.control.CComboBox();
			this.m_oRegPhoneNumbers = new weltedex.ui.component.RegPhoneNumbers();
			this.tabControl1.SuspendLayout();
			this.tpGeneral.SuspendLayout();
			this.tpPhoneNumber.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(128, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Hunt Group Number";
			// 
			// tbHuntName
			// 
			this.tbHuntName.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.tbHuntName.Location = new System.Drawing.Point(144, 24);
			this.tbHuntName.Name = "tbHuntName";
			this.tbHuntName.Size = new System.Drawing.Size(336, 21);
			this.tbHuntName.TabIndex = 1;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btnOk.Location = new System.Drawing.Point(184, 363);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 10;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(264, 363);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// tbDescription
			// 
			this.tbDescription.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.tbDescription.Location = new System.Drawing.Point(144, 48);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(336, 21);
			this.tbDescription.TabIndex = 2;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 56);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 23);
			this.label4.TabIndex = 11;
			this.label4.Text = "Description";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 153);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(128, 23);
			this.label5.TabIndex = 13;
			this.label5.Text = "Hunt Group Chain";
			// 
			// cbHuntGroups
			// 
			this.cbHuntGroups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbHuntGroups.Location = new System.Drawing.Point(144, 153);
			this.cbHuntGroups.Name = "cbHuntGroups";
			this.cbHuntGroups.Size = new System.Drawing.Size(168, 20);
			this.cbHuntGroups.TabIndex = 5;
			this.cbHuntGroups.SelectedIndexChanged += new System.EventHandler(this.cbHuntGroups_SelectedIndexChanged);
			// 
			// cbHuntMode
			// 
			this.cbHuntMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbHuntMode.Location = new System.Drawing.Point(144, 129);
			this.cbHuntMode.Name = "cbHuntMode";
			this.cbHuntMode.Size = new System.Drawing.Size(168, 20);
			this.cbHuntMode.TabIndex = 4;
			this.cbHuntMode.SelectedIndexChanged += new System.EventHandler(this.cbHuntMode_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 129);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 23);
			this.label2.TabIndex = 17;
			this.label2.Text = "Hunt Mode";
			// 
			// cbPartition
			// 
			this.cbPartition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPartition.Location = new System.Drawing.Point(144, 105);
			this.cbPartition.Name = "cbPartition";
			this.cbPartition.Size = new System.Drawing.Size(168, 20);
			this.cbPartition.TabIndex = 3;
			this.cbPartition.SelectedIndexChanged += new System.EventHandler(this.cbPartition_SelectedIndexChanged);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(16, 105);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(50, 12);
			this.label9.TabIndex = 25;
			this.label9.Text = "Partition";
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.tabControl1.Controls.Add(this.tpGeneral);
			this.tabControl1.Controls.Add(this.tpPhoneNumber);
			this.tabControl1.Location = new System.Drawing.Point(8, 8);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(512, 344);
			this.tabControl1.TabIndex = 26;
			// 
			// tpGeneral
			// 
            this.tpGeneral.Controls.Add(this.label16);
            this.tpGeneral.Controls.Add(this.cbAddressPool);
			this.tpGeneral.Controls.Add(this.ckApplyCallDiv);
			this.tpGeneral.Controls.Add(this.llHuntGroup);
			this.tpGeneral.Controls.Add(this.llPartition);
			this.tpGeneral.Controls.Add(this.label4);
			this.tpGeneral.Controls.Add(this.label5);
			this.tpGeneral.Controls.Add(this.tbHuntName);
			this.tpGeneral.Controls.Add(this.cbHuntGroups);
			this.tpGeneral.Controls.Add(this.cbHuntMode);
			this.tpGeneral.Controls.Add(this.label2);
			this.tpGeneral.Controls.Add(this.cbPartition);
			this.tpGeneral.Controls.Add(this.label9);
			this.tpGeneral.Controls.Add(this.tbDescription);
			this.tpGeneral.Controls.Add(this.label1);
			this.tpGeneral.Location = new System.Drawing.Point(4, 21);
			this.tpGeneral.Name = "tpGeneral";
			this.tpGeneral.Size = new System.Drawing.Size(504, 319);
			this.tpGeneral.TabIndex = 0;
			this.tpGeneral.Text = "General";
			// 
			// ckApplyCallDiv
			// 
			this.ckApplyCallDiv.Location = new System.Drawing.Point(16, 196);
			this.ckApplyCallDiv.Name = "ckApplyCallDiv";
			this.ckApplyCallDiv.Size = new System.Drawing.Size(264, 24);
			this.ckApplyCallDiv.TabIndex = 28;
			this.ckApplyCallDiv.Text = "Apply Call Diversion Setting of Member";
			// 
			// llHuntGroup
			// 
			this.llHuntGroup.AutoSize = true;
			this.llHuntGroup.Location = new System.Drawing.Point(320, 158);
			this.llHuntGroup.Name = "llHuntGroup";
			this.llHuntGroup.Size = new System.Drawing.Size(26, 12);
			this.llHuntGroup.TabIndex = 27;
			this.llHuntGroup.TabStop = true;
			this.llHuntGroup.Text = "Edit";
			this.llHuntGroup.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llHuntGroup_LinkClicked);
			// 
			// llPartition
			// 
			this.llPartition.AutoSize = true;
			this.llPartition.Location = new System.Drawing.Point(320, 110);
			this.llPartition.Name = "llPartition";
			this.llPartition.Size = new System.Drawing.Size(26, 12);
			this.llPartition.TabIndex = 26;
			this.llPartition.TabStop = true;
			this.llPartition.Text = "Edit";
			this.llPartition.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llPartition_LinkClicked);
			// 
			// tpPhoneNumber
			// 
			this.tpPhoneNumber.Controls.Add(this.m_oRegPhoneNumbers);
			this.tpPhoneNumber.Location = new System.Drawing.Point(4, 21);
			this.tpPhoneNumber.Name = "tpPhoneNumber";
			this.tpPhoneNumber.Size = new System.Drawing.Size(504, 319);
			this.tpPhoneNumber.TabIndex = 1;
			this.tpPhoneNumber.Text = "Phone Number";
            
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(16, 84);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(81, 12);
            this.label16.TabIndex = 65;
            this.label16.Text = "Address Pool";
            // 
            // cbAddressPool
            // 
            this.cbAddressPool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAddressPool.Location = new System.Drawing.Point(144, 82);
            this.cbAddressPool.Name = "cbAddressPool";
            this.cbAddressPool.Size = new System.Drawing.Size(168, 20);
            this.cbAddressPool.TabIndex = 64;
			// 
			// m_oRegPhoneNumbers
			// 
			this.m_oRegPhoneNumbers.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.m_oRegPhoneNumbers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_oRegPhoneNumbers.Location = new System.Drawing.Point(16, 16);
			this.m_oRegPhoneNumbers.Name = "m_oRegPhoneNumbers";
			this.m_oRegPhoneNumbers.Size = new System.Drawing.Size(472, 288);
			this.m_oRegPhoneNumbers.TabIndex = 0;
			// 
			// HuntPropertiesFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(528, 397);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HuntPropertiesFrm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Hunt Properties";
			this.tabControl1.ResumeLayout(false);
			this.tpGeneral.ResumeLayout(false);
			this.tpGeneral.PerformLayout();
			this.tpPhoneNumber.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// These ids are what cmatHuntModeT stores and what the edit constructor matches, and
		/// changedHuntMode tests id 2, so changing an id breaks entries already saved. The
		/// SelectedIndexChanged handler is already attached, so selecting index 0 also runs
		/// changedHuntMode.
		/// </summary>
		private void InitHuntModeList()
		{
			cbHuntMode.Items.Clear();
			cbHuntMode.Items.Add(new ListObject(1, "Preference"));
			cbHuntMode.Items.Add(new ListObject(2, "Simultaneous"));
			cbHuntMode.Items.Add(new ListObject(3, "Random"));

			cbHuntMode.SelectedIndex = 0;
		}

        /// <summary>
        /// Checks the number, the members and duplicates. Returns false after telling the user, and
        /// true when the group may be saved.
        /// </summary>
        private bool IsValidateInputField()
		{
			try
			{
				// This default makes the duplicate checks below pass whenever the lookup is
				// skipped.
				weltedex.comm.AddressResult rt = AddressResult.arNotDuplicate;
				string sPartitionId = "";
				// Index 0 is treated as no partition, so an empty id is passed to the duplicate
				// check.
				if(cbPartition.SelectedIndex > 0)
				{
					sPartitionId = ((ListObject)cbPartition.SelectedItem).GetId().ToString();
				}

				// The duplicate lookup runs only for a new group or a changed number or partition,
				// so keeping the old number in its partition never reports the group as a
				// duplicate of itself.
				if(m_oContentType == ContentType.ctAdd || 
					(m_oContentType == ContentType.ctModify && (m_sOldHuntNumber.CompareTo(tbHuntName.Text) != 0 || cbPartition.isChanged())))
				{
					rt = Common.IsInUseAddress(((DServer)m_oServerNode.DS).Ldap, tbHuntName.Text, sPartitionId);
				}

				if(tbHuntName.Text.Length == 0)
				{
					MessageBox.Show(this, "Please enter to hunt number.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}

				if(m_oRegPhoneNumbers.SelectedList.Items.Count == 0)
				{
                    MessageBox.Show(this, "Please enter to address numbers.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				
				// Format check on the number; on failure focus returns to the number box before
				// the warning.
				if(!Common.IsPatternChar(1, tbHuntName.Text))
				{
					tbHuntName.Focus();
					MessageBox.Show(this, "Pattern Format Error! (" + tbHuntName.Text + ")", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				
				// A duplicate in the same partition blocks a new group outright, with no
				// confirmation.
				if(m_oContentType == ContentType.ctAdd &&
					rt == AddressResult.arDuplicateInPartition)
				{
                    MessageBox.Show(this, "Already registered hunt number (" + tbHuntName.Text + ").", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				
				// A number used only in another partition is allowed; the user is asked to confirm
				// only when DISPLAY_WARNING_ADDRESS_DUPLICATE is set.
				if(m_oContentType == ContentType.ctAdd &&
					rt == AddressResult.arDuplicate &&
					Common.DISPLAY_WARNING_ADDRESS_DUPLICATE)
				{
					DialogResult dr = MessageBox.Show(this, "Already registered hunt number (" + tbHuntName.Text + ") in other partition.\r\nDo you want to add hunt number?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if(dr == DialogResult.No)
					{
						return false;
					}
				}
				
				if(m_oContentType == ContentType.ctModify && 
					(m_sOldHuntNumber.CompareTo(tbHuntName.Text) != 0 || cbPartition.isChanged()) &&
					rt == AddressResult.arDuplicateInPartition)
				{
                    MessageBox.Show(this, "Already registered hunt number (" + tbHuntName.Text + ").", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
				}

				// Unlike the check above, this confirmation needs a changed number, so a change of
				// partition alone that meets arDuplicate passes without asking.
				if(m_oContentType == ContentType.ctModify && 
					m_sOldHuntNumber.CompareTo(tbHuntName.Text) != 0 &&
					rt == AddressResult.arDuplicate &&
					Common.DISPLAY_WARNING_ADDRESS_DUPLICATE
					)
				{
                    DialogResult dr = MessageBox.Show(this, "Already registered hunt number (" + tbHuntName.Text + ") in other partition.\r\nDo you want to add hunt number?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if(dr == DialogResult.No)
					{
						return false;
					}
				}

				return true;
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Fills the follow-on combo with "N/A" (id 0) followed by every address of type 3 under
		/// the hunt group path. Ids 0 and -1 are treated elsewhere as no selection.
		/// </summary>
		private void LoadHuntGroupList()
		{
			try
			{
				// cmatAddressT=3 is the type btnOk_Click writes for new hunt groups, so when
				// editing, the list also contains the group being edited.
				string strFilter = "(&(cmatAddressT=3)(objectClass=cmocAddress))";
				ArrayList list = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(strFilter, Common.PATH_HUNT_GROUP);
                cbHuntGroups.Items.Add(new ListObject(0, "N/A"));
				for(int i = 0;i < list.Count;i++)
				{
					CLdapEntry entry = (CLdapEntry)list[i];
					
					// Entries missing cmatTag, cmatAddressString or cmatAddressT throw here, and
					// the exception passes on to the constructor.
					int iId = int.Parse(((CAttribute)entry.Attributes["cmatTag"]).Value);
					string sName = ((CAttribute)entry.Attributes["cmatAddressString"]).Value;

					int iType = int.Parse(((CAttribute)entry.Attributes["cmatAddressT"]).Value);
					ListObject o = new ListObject(iId, sName, entry);
					o.SetListType(iType);
					cbHuntGroups.Items.Add(o);
				}

				// Starts on N/A; the edit constructor may change the selection afterwards.
				cbHuntGroups.SelectedIndex = 0;
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Validates first, then builds one attribute table and either creates the entry or writes
		/// the table onto m_sCurrentPath. On success it updates the parent list and the
		/// last-modified marker, then closes.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(IsValidateInputField())
				{
					// If no control changed, the dialog closes without writing anything.
					if(!Common.isChangedControl(this))
					{
						this.Close();
						return;
					}

					// Maps attribute names to CAttribute values; list carries the single
					// cmatHuntGroups string.
					Hashtable table = new Hashtable();
					ArrayList list = new ArrayList();

					int i = 0;
					string sValue = "";

					for(i = 0;i < m_oRegPhoneNumbers.SelectedList.Items.Count;i++)
					{
						MnmItem item = (MnmItem)m_oRegPhoneNumbers.SelectedList.Items[i];
						
						// Members are saved as "tag=position" pairs joined by "&", in list order.
						// For tags 7 and 9 with follow-on group 4 the value becomes
						// "7=0&9=1&4=100".
						sValue = sValue + item.Id+"="+i.ToString()+"&";
					}

					// Index 0 is N/A, so no follow-on token is added.
					if(cbHuntGroups.SelectedIndex > 0)
					{
						ListObject o = (ListObject)cbHuntGroups.SelectedItem;
						sValue = sValue + o.GetId()+"=100&";
					}

					// Drops the trailing "&". Validation guarantees at least one member, so sValue
					// is never empty at this point.
					list.Add(sValue.Substring(0, sValue.Length-1));
					
					// Members and follow-on group share one attribute, so a change to either
					// rewrites the whole string.
					IDataModel[] huntModels = {m_oRegPhoneNumbers.SelectedList, cbHuntGroups};
					if(Common.isUpdateAttribute(m_oContentType, huntModels))
					{
						table.Add("cmatHuntGroups", new CAttribute("cmatHuntGroups", list, false));
					}
					
					if(Common.isUpdateAttribute(m_oContentType, tbHuntName))
					{
						table.Add("cmatAddressString", new CAttribute("cmatAddressString", tbHuntName.Text, true));
					}

					// Written only on creation; it is the type that LoadHuntGroupList filters on.
					if(m_oContentType == ContentType.ctAdd)
					{
						table.Add("cmatAddressT", new CAttribute("cmatAddressT", "3", true));
					}

					if(Common.isUpdateAttribute(m_oContentType, tbDescription))
					{
						if(tbDescription.Text.Length > 0)
						{
							table.Add("description", new CAttribute("description", tbDescription.Text, false));
						}
						else if(m_oContentType == ContentType.ctModify)
						{
							// For an existing group, an emptied description or a partition set
							// back to N/A removes the attribute instead of writing an empty value.
							table.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
						}
					}

					// Read here, outside the update check, because the list rows use the mode text
					// even when the mode is not written.
					ListObject modeObject = (ListObject)cbHuntMode.SelectedItem;
					if(Common.isUpdateAttribute(m_oContentType, cbHuntMode))
					{
						table.Add("cmatHuntModeT", new CAttribute("cmatHuntModeT", modeObject.GetId().ToString(), false));
					}

					if(Common.isUpdateAttribute(m_oContentType, cbPartition))
					{
						if(cbPartition.SelectedIndex > 0)
						{
							table.Add("cmatPartitionId", new CAttribute("cmatPartitionId", ((ListObject)cbPartition.SelectedItem).GetId().ToString(), false));
						}
						else if(m_oContentType == ContentType.ctModify)
						{
							table.Add("cmatPartitionId", new CAttribute("cmatPartitionId", LdapModificationType.amtDelete));
						}
					}

					// Built as the same key=value text the edit constructor parses, with TRUE or
					// FALSE in upper case as its check expects.
					StringBuilder sbProp = new StringBuilder();
					if(this.ckApplyCallDiv.Checked)
					{
						sbProp.Append("is.div.enable=TRUE");
					}
					else
					{
						sbProp.Append("is.div.enable=FALSE");
					}
					IDataModel[] dataModel = {ckApplyCallDiv};
					if(Common.isUpdateAttribute(m_oContentType, dataModel))
					{
						table.Add("cmatProps", new CAttribute("cmatProps", sbProp.ToString(), false));
					}
                    // The address pool is only ever written, never removed, and only when
                    // something is selected.
                    if (Common.isUpdateAttribute(m_oContentType, cbAddressPool) &&
                        cbAddressPool.SelectedIndex >= 0)
                    {
                        table.Add("cmatAddrPoolId", new CAttribute("cmatAddrPoolId", ((ListObject)cbAddressPool.SelectedItem).GetId().ToString(), false));
                    }

					if(m_oContentType == ContentType.ctAdd)
					{
						// The new tag is the highest existing id plus one. The counter is updated
						// only after the entry has been created.
						OrganizationEntryCounter oCounter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress, OperationMode.omAdd, Common.PATH_ADDRESSES, true);
						// With MaxId 41, for example, the new tag is "42". The counter covers
						// Common.PATH_ADDRESSES, while the entry is created under
						// Common.PATH_HUNT_GROUP.
						string strIndex = (oCounter.MaxId + 1).ToString();

						table.Add("cmatTag", new CAttribute("cmatTag", strIndex, true));

						string[] objectClazz = {"cmocAddress", "mdocMediaAddr"};
						CLdapEntry entry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_HUNT_GROUP, "cmatTag", strIndex, objectClazz, table);

						oCounter.UpdateCountInfo();

						if(m_frame != null)
						{
							string[] item = new string[5];
							// The row number is the current row count plus one, so with 5 rows it
							// is "6".
							item[0] = (m_frame.GetListControl().Items.Count + 1).ToString();
							item[1] = tbHuntName.Text;
							// The "N/A" partition text is not copied to the list row; on modify
							// the row keeps its old partition text.
							if(cbPartition.Text.CompareTo("N/A") != 0)
							{
								item[2] = cbPartition.Text;
							}
							item[3] = Common.GetHuntModeType(modeObject.GetId());
							item[4] = tbDescription.Text;

							m_frame.GetListControl().Items.Add(new MnmItem(item, entry));
						}
					}
					else if(m_oContentType == ContentType.ctModify)
					{
						((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, table);

						if(m_frame != null)
						{
							// Assumes the parent list still has the edited row selected.
							MnmItem item = (MnmItem)m_frame.GetListControl().SelectedItems[0];
							item.SubItems[1].Text = tbHuntName.Text;
							if(cbPartition.Text.CompareTo("N/A") != 0)
							{
								item.SubItems[2].Text = cbPartition.Text;
							}
							item.SubItems[3].Text = Common.GetHuntModeType(modeObject.GetId());
							item.SubItems[4].Text = tbDescription.Text;
						}
					}

					// Runs after both a create and an update, before the dialog closes.
					Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);

					Close();
				}
			}
			catch(Exception exception)
			{
				// Any error during save is shown and handed to TimeoutRestart, and the dialog
				// stays open.
				MessageBox.Show(exception.Message);
				Common.Main.TimeoutRestart(m_oServerNode, exception.Message);
			}
		}

		/// <summary>
		/// btnCancel also has DialogResult.Cancel, so the dialog closes either way without saving
		/// anything.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Ids 0 and -1 mean no real partition, so nothing opens. The partition dialog gets a null
		/// parent frame, and this combo is not reloaded afterwards.
		/// </summary>
		private void llPartition_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ListObject o = (ListObject)cbPartition.SelectedItem;
			if(o != null && o.GetId() != -1 && o.GetId() != 0)
			{
				weltedex.ui.services.cm.dialplan.prop.PartitionPropertiesFrm frm = 
					new weltedex.ui.services.cm.dialplan.prop.PartitionPropertiesFrm((weltedex.ui.services.cm.dialplan.PartitionFrm)null, m_oServerNode, o.Entry.getDn());
				frm.ShowDialog(this);
			}
		}

		private void llHuntGroup_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ListObject o = (ListObject)cbHuntGroups.SelectedItem;
			if(o != null && o.GetId() != -1 && o.GetId() != 0)
			{
				// Opens the follow-on group in a nested edit dialog with no parent list; this
				// combo's text is not reloaded after it closes.
				HuntPropertiesFrm frm = new HuntPropertiesFrm(null, m_oServerNode, o.Entry.getDn());
				frm.ShowDialog(this);
			}
		}

		/// <summary>
		/// Also called with null arguments by changedAllCombo, so it reads only the combo and
		/// ignores sender and e.
		/// </summary>
		private void cbPartition_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListObject o = (ListObject)cbPartition.SelectedItem;
			if(o != null && o.GetId() != -1 && o.GetId() != 0)
			{
				llPartition.Enabled = true;
			}
			else
			{
				llPartition.Enabled = false;
			}
		}

		private void cbHuntGroups_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListObject o = (ListObject)cbHuntGroups.SelectedItem;
			if(o != null && o.GetId() != -1 && o.GetId() != 0)
			{
				llHuntGroup.Enabled = true;
			}
			else
			{
				llHuntGroup.Enabled = false;
			}
		}
        /// <summary>
        /// Runs both Edit-link handlers directly, so the link states follow selections made in code
        /// without waiting for an event.
        /// </summary>
        private void changedAllCombo()
        {
            cbPartition_SelectedIndexChanged(null, null);
            cbHuntGroups_SelectedIndexChanged(null, null);
        }
		private void cbHuntMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			changedHuntMode();
		}

		/// <summary>
		/// Enables the combo first so that switching away from Simultaneous turns it back on.
		/// SelectedItem is never null here, because InitHuntModeList selects index 0.
		/// </summary>
		private void changedHuntMode()
		{
			cbHuntGroups.Enabled = true;
			ListObject o = (ListObject)cbHuntMode.SelectedItem;
			// Mode id 2 (Simultaneous) turns off the follow-on group combo; its current selection
			// is still saved.
			if(o.GetId() == 2)
			{
				cbHuntGroups.Enabled = false;
			}
		}
	}
}
