/*
 * Shows a dialog that creates or edits an AAR group entry in the directory, and links phone-number
 * and routing-pattern address entries to it. The add constructor builds the controls and prepares
 * the two list controls. The edit constructor chains to it, then loads the group's attributes and
 * every address whose cmatAARId equals the group's cmatTag, and marks those rows as the baseline.
 * On Ok, btnOk_Click validates the fields, creates or modifies the group entry and updates the
 * parent list. It then writes or removes cmatAARId on the address rows added or removed since the
 * baseline. The mode, path and tag fields carry state from loading to saving.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using weltedex.comm;
using weltedex.ui.component;
using weltedex.share;
using weltedex.share.control;
using weltedex.ldap;
using static weltedex.debug.DebugView;
using weltedex.debug;

namespace weltedex.ui.services.cm.dialplan.prop
{
	public class AARGroupPropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Parent frame whose list control gets a new row after an add or an updated row after a
		/// modify; when null, no list is touched.
		/// </summary>
		private AARGroupFrm m_oFrame;
		private MenuNode m_oServerNode;
		/// <summary>
		/// Starts as add; the edit constructor and a successful create both switch it to modify,
		/// which changes how empty description and key-number fields are saved.
		/// </summary>
		private ContentType m_oContentType = ContentType.ctAdd;
		/// <summary>
		/// Directory path of the group entry; empty in add mode until createCommonEntry returns the
		/// new entry's DN.
		/// </summary>
		private string m_sCurrentPath = "";
		/// <summary>
		/// The group's cmatTag; empty until loaded or freshly assigned, and written as cmatAARId
		/// onto linked addresses.
		/// </summary>
		private string m_sTag = "";
		private ListViewItemComparer m_oComparer = new ListViewItemComparer();
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.GroupBox groupBox2;
		private CCheckBox ckTwoStageDialingMode;
		private CTextBox tbKeyNumber;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private CTextBox tbConnectTime;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label4;
		private CTextBox tbPrefix;
		private System.Windows.Forms.Label label3;
		private CTextBox tbDescription;
		private System.Windows.Forms.Label label2;
		private CTextBox tbGroupName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ContextMenu cmAddress;
		private System.Windows.Forms.MenuItem miProperties;
		private System.Windows.Forms.TabPage tpGeneral;
		private System.Windows.Forms.TabPage tpPhoneNumber;
		private System.Windows.Forms.TabPage tpRoutingPattern;
		private weltedex.ui.component.RegPhoneNumbers m_oRegPhoneNumbers;
		private System.Windows.Forms.TabControl tabControl;
		private RegRoutingPatterns m_oRegRoutingPatterns;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AARGroupPropertiesFrm(AARGroupFrm oFrame, MenuNode oServerNode)
		{
			try 
			{
				m_oFrame = oFrame;
				m_oServerNode = oServerNode;

				this.Text = "Add a New AAR Group";

				// Must run before the two calls below, because it creates the list controls they
				// use.
				InitializeComponent();

				// The edit constructor reads PartitionHash and UserHash from this control after
				// this call to turn IDs into display names.
				m_oRegPhoneNumbers.InitPhoneNumberList(m_oServerNode);
				m_oRegRoutingPatterns.SetServerNode(m_oServerNode, true);
			}
			catch(Exception e)
			{
				throw e;
			}

			// Same baseline step for a new group: both lists start empty, so every row added later
			// counts as new.
			m_oRegPhoneNumbers.SelectedList.addedItems();
			m_oRegRoutingPatterns.SelectedList.addedItems();
		}

		/// <summary>
		/// Edit mode runs the add constructor first, so the lists are initialized before the stored
		/// values and linked addresses are loaded.
		/// </summary>
		public AARGroupPropertiesFrm(AARGroupFrm oFrame, MenuNode oServerNode, string sPath) : this(oFrame, oServerNode)
		{
			// Path and mode are set before the directory read, so they are in place even if the
			// read fails and the exception is rethrown.
			m_sCurrentPath = sPath;
			m_oContentType = ContentType.ctModify;

			this.Text = "AAR Group Properties";

			try
			{				
				// The result maps attribute names to CAttribute objects; only attributes present
				// on the entry appear as keys.
				System.Collections.Hashtable hashtable = ((DServer)m_oServerNode.DS).Ldap.getProperty(sPath);
				// cmatTag and cn are read without a presence check, so an entry lacking either
				// fails here and the exception goes to the caller.
				m_sTag = ((CAttribute)hashtable["cmatTag"]).Value;
				this.tbGroupName.Text = ((CAttribute)hashtable["cn"]).Value;

				if (hashtable.ContainsKey("description")) this.tbDescription.Text = ((CAttribute)hashtable["description"]).Value;
				if (hashtable.ContainsKey("cmatPrefix")) this.tbPrefix.Text = ((CAttribute)hashtable["cmatPrefix"]).Value;
				if (hashtable.ContainsKey("cmatAddressString")) this.tbKeyNumber.Text = ((CAttribute)hashtable["cmatAddressString"]).Value;
				if (hashtable.ContainsKey("cmatProps"))
				{
					string props = ((CAttribute)hashtable["cmatProps"]).Value;	
					// The props string is parsed into key/value pairs held in the token's Name
					// table.
					CAttributeToken CATProps = new CAttributeToken(props);
					// When con.timer is absent, the designer default of 3000 stays in the box.
					if (CATProps.Name.ContainsKey("con.timer")) this.tbConnectTime.Text = CATProps.Name["con.timer"].ToString(); 
					if (CATProps.Name.ContainsKey("is.2stage"))
					{
						string is2stage = CATProps.Name["is.2stage"].ToString();
						// Only the exact text TRUE checks the box; any other value, including
						// lowercase, leaves it unchecked.
						if (is2stage.CompareTo("TRUE") == 0) this.ckTwoStageDialingMode.Checked = true;
					}
				}

				// Errors in this inner block are only logged, so the dialog still opens with
				// whatever rows were loaded before the failure.
				try
				{
					// The group's cmatTag is the link key: address entries belong to this group
					// when their cmatAARId equals it, and save writes and removes exactly this
					// value.
					string strFilter = "(&(objectClass=cmocAddress)(cmatAARId="+m_sTag+"))";

					ArrayList searchedList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(strFilter, Common.PATH_ADDRESSES);
					for(int i = 0; i < searchedList.Count; i++)
					{
						CLdapEntry entry = (CLdapEntry) searchedList[i];
						 
						// Each entry needs cmatTag, cmatAddressString and a numeric cmatAddressT;
						// a missing attribute or a non-numeric type throws and ends the loop
						// early.
						string tag = ((CAttribute)entry.Attributes["cmatTag"]).Value;
						string name = ((CAttribute)entry.Attributes["cmatAddressString"]).Value;
						int type = int.Parse(((CAttribute)entry.Attributes["cmatAddressT"]).Value);

						// Address type 5 goes to the phone-number list with three columns (number,
						// partition, user); type 6 goes to the routing-pattern list with two
						// (pattern, partition). Other types are not listed.
						if (type == 5)
						{
							string[] subItems = new string[3];
							subItems[0] = name;

							// A missing partition attribute, or an ID not found in PartitionHash,
							// leaves this column empty.
							subItems[1] = "";
							if (entry.Attributes.ContainsKey("cmatPartitionId")) 
							{
								string partitionID = ((CAttribute)entry.Attributes["cmatPartitionId"]).Value;
								if (m_oRegPhoneNumbers.PartitionHash.ContainsKey(partitionID)) subItems[1] = m_oRegPhoneNumbers.PartitionHash[partitionID].ToString();
							}

							subItems[2] = "";
							if (entry.Attributes.ContainsKey("cmatuid"))
							{
								string uid = ((CAttribute)entry.Attributes["cmatuid"]).Value;
								if (m_oRegPhoneNumbers.UserHash.ContainsKey(uid)) subItems[2] = m_oRegPhoneNumbers.UserHash[uid].ToString();
							}

							// The row keeps the full directory entry, whose DN is used at save
							// time to link or unlink the address; Id holds the address's own tag.
							MnmItem item = new MnmItem(subItems, entry);
							item.Id = tag;
						
							m_oRegPhoneNumbers.SelectedList.Items.Add(item);
						}
						else if (type == 6)
						{
							string[] subItems = new string[2];
							subItems[0] = name;

							subItems[1] = "";
							if (entry.Attributes.ContainsKey("cmatPartitionId")) 
							{
								string partitionID = ((CAttribute)entry.Attributes["cmatPartitionId"]).Value;								
								// Routing-pattern partitions are also resolved through the
								// phone-number control's PartitionHash.
								if (m_oRegPhoneNumbers.PartitionHash.ContainsKey(partitionID)) subItems[1] = m_oRegPhoneNumbers.PartitionHash[partitionID].ToString();								
							}
						
							MnmItem item = new MnmItem(subItems, entry);
							item.Id = tag;
						
							m_oRegRoutingPatterns.SelectedList.Items.Add(item);
						}
					}
				}
				catch (Exception e)
				{
					DebugView.Debug.println(e.ToString());
				}
				
				// Marking the loaded rows as the baseline means NewItems and RemoveItems later
				// hold only what the user changed, so save touches only those address entries.
				m_oRegPhoneNumbers.SelectedList.addedItems();
				m_oRegRoutingPatterns.SelectedList.addedItems();
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the designer container is disposed here; base.Dispose releases the form and its
			// child controls.
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tpGeneral = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.ckTwoStageDialingMode = new weltedex.share.control.CCheckBox();
			this.tbKeyNumber = new weltedex.share.control.CTextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.tbConnectTime = new weltedex.share.control.CTextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.tbPrefix = new weltedex.share.control.CTextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tbGroupName = new weltedex.share.control.CTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tpPhoneNumber = new System.Windows.Forms.TabPage();
			this.m_oRegPhoneNumbers = new weltedex.ui.component.RegPhoneNumbers();
			this.tpRoutingPattern = new System.Windows.Forms.TabPage();
			this.cmAddress = new System.Windows.Forms.ContextMenu();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.m_oRegRoutingPatterns = new weltedex.ui.component.RegRoutingPatterns();
			this.panel1.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tpGeneral.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tpPhoneNumber.SuspendLayout();
			this.tpRoutingPattern.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnOk.Location = new System.Drawing.Point(327, 13);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 6;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(407, 13);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "Cancel";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Controls.Add(this.btnOk);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 343);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(512, 48);
			this.panel1.TabIndex = 9;
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tpGeneral);
			this.tabControl.Controls.Add(this.tpPhoneNumber);
			this.tabControl.Controls.Add(this.tpRoutingPattern);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(512, 343);
			this.tabControl.TabIndex = 10;
			// 
			// tpGeneral
			// 
			this.tpGeneral.Controls.Add(this.groupBox2);
			this.tpGeneral.Controls.Add(this.groupBox1);
			this.tpGeneral.Controls.Add(this.tbDescription);
			this.tpGeneral.Controls.Add(this.label2);
			this.tpGeneral.Controls.Add(this.tbGroupName);
			this.tpGeneral.Controls.Add(this.label1);
			this.tpGeneral.Location = new System.Drawing.Point(4, 22);
			this.tpGeneral.Name = "tpGeneral";
			this.tpGeneral.Size = new System.Drawing.Size(504, 317);
			this.tpGeneral.TabIndex = 0;
			this.tpGeneral.Text = "General";
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.groupBox2.Controls.Add(this.ckTwoStageDialingMode);
			this.groupBox2.Controls.Add(this.tbKeyNumber);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.tbConnectTime);
			this.groupBox2.Location = new System.Drawing.Point(24, 184);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(454, 120);
			this.groupBox2.TabIndex = 11;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "To this Group Configuration";
			// 
			// ckTwoStageDialingMode
			// 
			this.ckTwoStageDialingMode.Location = new System.Drawing.Point(24, 88);
			this.ckTwoStageDialingMode.Name = "ckTwoStageDialingMode";
			this.ckTwoStageDialingMode.Size = new System.Drawing.Size(192, 24);
			this.ckTwoStageDialingMode.TabIndex = 10;
			this.ckTwoStageDialingMode.Text = "Two Stage Dialing Mode";
			// 
			// tbKeyNumber
			// 
			this.tbKeyNumber.Location = new System.Drawing.Point(128, 27);
			this.tbKeyNumber.Name = "tbKeyNumber";
			this.tbKeyNumber.Size = new System.Drawing.Size(104, 21);
			this.tbKeyNumber.TabIndex = 8;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(24, 32);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(76, 12);
			this.label6.TabIndex = 7;
			this.label6.Text = "Key Number";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(24, 56);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(89, 12);
			this.label8.TabIndex = 7;
			this.label8.Text = "Connect Timer";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(240, 56);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(78, 12);
			this.label7.TabIndex = 9;
			this.label7.Text = "(0~10000ms)";
			// 
			// tbConnectTime
			// 
			this.tbConnectTime.Location = new System.Drawing.Point(128, 51);
			this.tbConnectTime.Name = "tbConnectTime";
			this.tbConnectTime.Size = new System.Drawing.Size(104, 21);
			this.tbConnectTime.TabIndex = 8;
			this.tbConnectTime.Text = "3000";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.tbPrefix);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Location = new System.Drawing.Point(24, 96);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(454, 72);
			this.groupBox1.TabIndex = 10;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "From this Group Configuration";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(240, 40);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(73, 12);
			this.label4.TabIndex = 6;
			this.label4.Text = "(digits, *, #)";
			// 
			// tbPrefix
			// 
			this.tbPrefix.Location = new System.Drawing.Point(128, 32);
			this.tbPrefix.Name = "tbPrefix";
			this.tbPrefix.Size = new System.Drawing.Size(104, 21);
			this.tbPrefix.TabIndex = 5;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(24, 36);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(37, 12);
			this.label3.TabIndex = 4;
			this.label3.Text = "Prefix";
			// 
			// tbDescription
			// 
			this.tbDescription.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.tbDescription.Location = new System.Drawing.Point(152, 48);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(326, 21);
			this.tbDescription.TabIndex = 9;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(24, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(68, 12);
			this.label2.TabIndex = 8;
			this.label2.Text = "Description";
			// 
			// tbGroupName
			// 
			this.tbGroupName.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.tbGroupName.Location = new System.Drawing.Point(152, 24);
			this.tbGroupName.Name = "tbGroupName";
			this.tbGroupName.Size = new System.Drawing.Size(326, 21);
			this.tbGroupName.TabIndex = 7;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(105, 12);
			this.label1.TabIndex = 6;
			this.label1.Text = "AAR Group Name";
			// 
			// tpPhoneNumber
			// 
			this.tpPhoneNumber.Controls.Add(this.m_oRegPhoneNumbers);
			this.tpPhoneNumber.Location = new System.Drawing.Point(4, 22);
			this.tpPhoneNumber.Name = "tpPhoneNumber";
			this.tpPhoneNumber.Size = new System.Drawing.Size(504, 317);
			this.tpPhoneNumber.TabIndex = 1;
			this.tpPhoneNumber.Text = "Phone Number";
			this.tpPhoneNumber.Visible = false;
			// 
			// m_oRegPhoneNumbers
			// 
			this.m_oRegPhoneNumbers.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.m_oRegPhoneNumbers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_oRegPhoneNumbers.Location = new System.Drawing.Point(16, 15);
			this.m_oRegPhoneNumbers.Name = "m_oRegPhoneNumbers";
			this.m_oRegPhoneNumbers.Size = new System.Drawing.Size(473, 287);
			this.m_oRegPhoneNumbers.TabIndex = 1;
			// 
			// tpRoutingPattern
			// 
			this.tpRoutingPattern.Controls.Add(this.m_oRegRoutingPatterns);
			this.tpRoutingPattern.Location = new System.Drawing.Point(4, 22);
			this.tpRoutingPattern.Name = "tpRoutingPattern";
			this.tpRoutingPattern.Size = new System.Drawing.Size(504, 317);
			this.tpRoutingPattern.TabIndex = 2;
			this.tpRoutingPattern.Text = "Routing Pattern";
			// 
			// cmAddress
			// 
			this.cmAddress.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.miProperties});
			// 
			// miProperties
			// 
			this.miProperties.Index = 0;
			this.miProperties.Text = "Properties";
			// 
			// m_oRegRoutingPatterns
			// 
			this.m_oRegRoutingPatterns.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.m_oRegRoutingPatterns.Location = new System.Drawing.Point(15, 1);
			this.m_oRegRoutingPatterns.Name = "m_oRegRoutingPatterns";
			this.m_oRegRoutingPatterns.Size = new System.Drawing.Size(474, 303);
			this.m_oRegRoutingPatterns.TabIndex = 0;
			// 
			// AARGroupPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(512, 391);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "AARGroupPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "AAR Group Properties";
			this.panel1.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.tpGeneral.ResumeLayout(false);
			this.tpGeneral.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tpPhoneNumber.ResumeLayout(false);
			this.tpRoutingPattern.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Allows only digits, '*' and '#'. An empty string passes; the caller checks emptiness
		/// before this.
		/// </summary>
		private bool IsValidatePrefix(string sPrefix)
		{
			// Each character must be a digit, '*' or '#'. For example, "9*#" passes, while "9a"
			// returns false on reaching 'a'.
			for (int i = 0; i < sPrefix.Length; i++)
			{
				if (!((sPrefix[i] >= '0' && sPrefix[i] <= '9') || (sPrefix[i] == '#' || sPrefix[i] == '*'))) return false;	
			}

			return true;
		}

		/// <summary>
		/// Checks run in a fixed order and stop at the first failure, which warns the user and
		/// returns false. For example, an empty timer is reported before a badly formed prefix.
		/// </summary>
		private bool IsValidateInputField()
		{			
			try
			{
				if (this.tbGroupName.Text.Length==0) 
				{
					this.tabControl.SelectedTab = this.tpGeneral;
					this.tbGroupName.Focus();
					MessageBox.Show(this, "Please enter to AAR group name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				// The group name is checked for the listed special characters because it is
				// written as the cn attribute.
				if (Common.IsSpecificChar(this.tbGroupName.Text))
				{
					// Unlike the other failures, this one focuses the name box without first
					// selecting the General tab.
					MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a AAR group name!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.tbGroupName.Focus();
					return false;
				}

				if (this.tbPrefix.Text.Length==0) 
				{
					this.tabControl.SelectedTab = this.tpGeneral;
					this.tbPrefix.Focus();
					MessageBox.Show(this, "Please enter to prefix.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				if (this.tbConnectTime.Text.Length==0) 
				{
					this.tabControl.SelectedTab = this.tpGeneral;
					this.tbConnectTime.Focus();
					MessageBox.Show(this, "Please enter to connect timer.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}								
				// The format check runs only after both emptiness checks have passed, so the
				// prefix reaching here is never empty.
				if (IsValidatePrefix(this.tbPrefix.Text) == false)
				{
					this.tabControl.SelectedTab = this.tpGeneral;
					this.tbPrefix.Focus();
					MessageBox.Show(this, "Pattern Format Error! ("+this.tbPrefix.Text+")", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				// The timer is checked only as numeric; the 0~10000ms range on the label is not
				// checked here.
				if (Common.IsNumeric(this.tbConnectTime.Text) == false) 
				{
					this.tabControl.SelectedTab = this.tpGeneral;
					this.tbConnectTime.Focus();
					MessageBox.Show(this, "Only a numeric value permitted in a connect timer!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
		/// Does nothing when validation fails, leaving the dialog open for correction. Otherwise it
		/// saves the group, links or unlinks addresses, and closes.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{	
			try
			{
				if (IsValidateInputField() == true)
				{
					// With nothing changed the dialog just closes, without writing to the
					// directory.
					if (Common.isChangedControl(this) == false)
					{
						this.Close();
						return;
					}

					// Collects the attribute changes for the group entry, keyed by attribute name;
					// on add it becomes the new entry's attribute set.
					Hashtable hashtable = new Hashtable();

					// Each field is included only when Common.isUpdateAttribute accepts that
					// control for the current mode.
					if (Common.isUpdateAttribute(m_oContentType, this.tbGroupName)) hashtable.Add("cn", new CAttribute("cn", this.tbGroupName.Text, true));
					if (Common.isUpdateAttribute(m_oContentType, this.tbDescription)) 
					{
						// On modify, an emptied description is sent as a removal of the attribute;
						// on add it is left out.
						if (this.tbDescription.Text.CompareTo("") != 0) hashtable.Add("description", new CAttribute("description", this.tbDescription.Text, false));
						else if (m_oContentType == ContentType.ctModify) hashtable.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
					}
					// The prefix has no removal branch; validation already rejects an empty
					// prefix, so this only skips writing.
					if (Common.isUpdateAttribute(m_oContentType, this.tbPrefix)) if (this.tbPrefix.Text.CompareTo("") != 0) hashtable.Add("cmatPrefix", new CAttribute("cmatPrefix", this.tbPrefix.Text, false));
					if (Common.isUpdateAttribute(m_oContentType, this.tbKeyNumber)) 
					{
						// Handled like the description: an empty key number is left out on add and
						// removed on modify.
						if (this.tbKeyNumber.Text.CompareTo("") != 0) hashtable.Add("cmatAddressString", new CAttribute("cmatAddressString", this.tbKeyNumber.Text, false));
						else if (m_oContentType == ContentType.ctModify) hashtable.Add("cmatAddressString", new CAttribute("cmatAddressString", LdapModificationType.amtDelete));
					}

					StringBuilder sb = new StringBuilder();
					// For example, an unchecked box with a timer of 500 yields
					// is.2stage=FALSE&con.timer=500.
					if (ckTwoStageDialingMode.Checked) sb.Append("is.2stage=TRUE");
					else sb.Append("is.2stage=FALSE");

					// cmatProps holds both settings in one string, for example
					// is.2stage=TRUE&con.timer=3000, the same keys the edit constructor reads
					// back.
					sb.Append("&con.timer=").Append(this.tbConnectTime.Text);

					// The combined value is written when either the timer box or the check box
					// counts as changed, since they share one attribute.
					if (Common.isUpdateAttribute(m_oContentType, this.tbConnectTime, this.ckTwoStageDialingMode)) hashtable.Add("cmatProps", new CAttribute("cmatProps", sb.ToString(), false));

					// Creat New Ext, Only for Joinder
					if (m_oContentType == ContentType.ctAdd)
					{
						// A new group gets a fresh cmatTag from the AAR subtree before the entry
						// exists, because phone numbers and routing patterns added below are
						// linked by that tag.
						string uid = ((DServer)m_oServerNode.DS).Ldap.getUid(Common.PATH_AAR, "(cmatTag=*)", "cmatTag");
						// The fresh tag is stored both as an attribute and in m_sTag below, so the
						// address loops link to the new group.
						hashtable.Add("cmatTag", new CAttribute("cmatTag", uid, true));

						// Creates the group under the AAR path with object class cmocAAR; the
						// returned entry supplies the new DN.
						CLdapEntry newEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_AAR, "cmatTag", uid, "cmocAAR", hashtable);
						
						// 새로운 extension에 대한 변화 처리
						m_oContentType = ContentType.ctModify;
						// After the create, path and tag point at the new entry, and the address
						// steps below use them exactly as in modify mode.
						m_sCurrentPath = newEntry.getDn();
						m_sTag = uid;					

						if (m_oFrame != null)
						{
							string[] subItems = new string[4];
							// The first column of a new row is a running number one past the
							// current row count.
							subItems[0] = (m_oFrame.GetListControl().Items.Count+1).ToString();
							subItems[1] = this.tbGroupName.Text;
							subItems[2] = this.tbPrefix.Text;
							subItems[3] = this.tbDescription.Text;
									
							// The new row keeps the created entry, as rows loaded elsewhere keep
							// theirs.
							m_oFrame.GetListControl().Items.Add(new MnmItem(subItems, newEntry));
						}
					}
					else if (m_oContentType == ContentType.ctModify)
					{
						((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, hashtable);

						if (m_oFrame != null)
						{														
							// Modify mode updates the row selected in the parent list, so this
							// dialog expects that row to still be selected.
							MnmItem item = (MnmItem)m_oFrame.GetListControl().SelectedItems[0];
							// Only the name, prefix and description columns are refreshed; the
							// running number in column 0 is left as it was.
							item.SubItems[1].Text = this.tbGroupName.Text;
							item.SubItems[2].Text = this.tbPrefix.Text;
							item.SubItems[3].Text = this.tbDescription.Text;
						}
					}

					// The AAR subtree's last-modified marker is updated after every save that
					// reaches this point, add or modify.
					Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_AAR);

					// The hashtable is reused here for the single cmatAARId value written to each
					// newly linked address.
					bool IsChangedAddr = false;
					// Clearing removes the group attributes so that only cmatAARId is sent to each
					// address.
					hashtable.Clear();
					hashtable.Add("cmatAARId", new CAttribute("cmatAARId", m_sTag, false));
					// Each address update runs on its own, so one failure does not stop the rest
					// and does not undo the group entry already saved.
					for (int i = 0; i < m_oRegPhoneNumbers.SelectedList.NewItems.Count; i++)
					{
						// NewItems holds rows added after the baseline set by addedItems in the
						// constructor; rows loaded from the directory are not in it.
						MnmItem item = (MnmItem)m_oRegPhoneNumbers.SelectedList.NewItems[i];
						try
						{
							((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(item.Entry.getDn(), hashtable);                        
							IsChangedAddr = true;
						}
						catch(Exception ex){ MessageBox.Show(this, "Phone number (" + item.Text + ") was not linked: " + ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning); }
					}

					for (int i = 0; i < m_oRegRoutingPatterns.SelectedList.NewItems.Count; i++)
					{
						MnmItem item = (MnmItem)m_oRegRoutingPatterns.SelectedList.NewItems[i];
						try
						{
							((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(item.Entry.getDn(), hashtable);                        
							IsChangedAddr = true;
						}
						catch(Exception ex){ MessageBox.Show(this, "Routing pattern (" + item.Text + ") was not linked: " + ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning); }
					}		
					
					// Unlinking removes only the cmatAARId value equal to this group's tag;
					// failures here are only logged, unlike the linking loops, which warn the
					// user.
					for (int i = 0; i < m_oRegPhoneNumbers.SelectedList.RemoveItems.Count; i++)
					{
						MnmItem item = (MnmItem)m_oRegPhoneNumbers.SelectedList.RemoveItems[i];
						try
						{
							((DServer)m_oServerNode.DS).Ldap.removeOneProperty(item.Entry.getDn(), "cmatAARId", m_sTag);						
							IsChangedAddr = true;
						}
						catch(Exception ex)
						{
							DebugView.Debug.println(ex.ToString());
						}
					}

					for (int i = 0; i < m_oRegRoutingPatterns.SelectedList.RemoveItems.Count; i++)
					{
						MnmItem item = (MnmItem)m_oRegRoutingPatterns.SelectedList.RemoveItems[i];
						try
						{
							((DServer)m_oServerNode.DS).Ldap.removeOneProperty(item.Entry.getDn(), "cmatAARId", m_sTag);						
							IsChangedAddr = true;
						}
						catch(Exception ex)
						{
							DebugView.Debug.println(ex.ToString());
						}
					}

					// The addresses subtree's last-modified marker is updated only when at least
					// one link or unlink succeeded.
					if (IsChangedAddr)
					{
						Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);
					}

					// The dialog closes only after every step above has run; an exception thrown
					// outside the per-address catches skips this close and lands in the outer
					// handler.
					this.Close();
				}
			}
			catch(Exception lde)
			{
				MessageBox.Show(lde.Message);
                // Any failure in the save path is shown to the user and reported for the server
                // node's timeout handling, and the dialog stays open.
                Common.Main.TimeoutRestart(m_oServerNode, lde.Message);
			}		
		}
	}
}
