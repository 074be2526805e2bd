/*
 * Edits one malicious call filter entry in the directory, either creating it or changing the entry
 * at a given path, together with the malicious number entries stored beneath it. The base
 * constructor builds the form and fills the partition access list combo, and the path constructor
 * then reads the filter's attributes and lists its child numbers through LoadMaliciousNumberList,
 * which the filter box also calls to search again. Number rows are added, changed and removed only
 * in the list view, through MaliciousNumberPropsFrm and the Delete button. Ok writes the filter
 * entry and, through prvAddMaliciousNumber, the list's new and removed rows, whose new entries go
 * under m_sCurrentPath, then adds or updates the row in the parent form's list.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex;
using weltedex.share;
using weltedex.share.control;
using weltedex.comm;
using weltedex.ldap;
using weltedex.ui;
using weltedex.ui.services.cm.dialplan;
using weltedex.ui.services.cm.dialplan.prop;
using static weltedex.debug.DebugView;

namespace weltedex.ui.services.cm.feature.prop
{
	/// <summary>
	/// Opened either for adding (three-argument constructor) or for editing an existing entry
	/// (four-argument constructor with its path).
	/// </summary>
	public class MaliciousCallFilterPropertiesFrm : Form
	{
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tpGeneral;
		private System.Windows.Forms.TabPage tpMaliciousNumber;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private CComboBox cbPartitionAccessList;


		private CTextBox tbDescription;
		private Label lbPartitionAccessList;
		private Label label2;
		private LinkLabel llPartitionAccessList;
		private CTextBox tbName;
		private Label label11;
		private System.Windows.Forms.ContextMenuStrip cmsMalicious;
		private System.Windows.Forms.ToolStripMenuItem miProperties;
		private System.Windows.Forms.Panel panel1;
		private weltedex.ui.search.FilterBox m_oFilterBox;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnAdd;
		private CListView lvMaliciousNumber;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		/// <summary>
		/// List form that opened this dialog. It may be null, and btnOk_Click checks for that
		/// before touching the parent's list.
		/// </summary>
		private MaliciousCallFilterFrm m_oParent;
		/// <summary>
		/// Its DS is cast to DServer for every directory call and for the user id stamped on number
		/// rows.
		/// </summary>
		private MenuNode m_oServerNode;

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
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Chooses between the create and modify branches in btnOk_Click and is passed to
		/// Common.isUpdateAttribute to decide which fields get written.
		/// </summary>
		public ContentType m_oContentType = ContentType.ctAdd;
		/// <summary>
		/// DN of the filter entry. It stays empty until the edit constructor sets it or a new entry
		/// is created, and LoadMaliciousNumberList searches under it.
		/// </summary>
		private string m_sCurrentPath = "";
		/// <summary>
		/// The filter's cmatTag value, read when an entry is loaded and set again when a new one is
		/// created.
		/// </summary>
		private string m_sTag = "";
		/// <summary>
		/// Besides layout, this wires the handlers: double-click on the number list and the
		/// Properties menu item both go to btnModify_Click, and the filter box's event reloads the
		/// number list.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tpGeneral = new System.Windows.Forms.TabPage();
			this.tbName = new weltedex.share.control.CTextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.llPartitionAccessList = new System.Windows.Forms.LinkLabel();
			this.cbPartitionAccessList = new weltedex.share.control.CComboBox();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.lbPartitionAccessList = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.tpMaliciousNumber = new System.Windows.Forms.TabPage();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.lvMaliciousNumber = new weltedex.share.control.CListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.cmsMalicious = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_oFilterBox = new weltedex.ui.search.FilterBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tabControl.SuspendLayout();
			this.tpGeneral.SuspendLayout();
			this.tpMaliciousNumber.SuspendLayout();
			this.panel2.SuspendLayout();
			this.cmsMalicious.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.tabControl.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.tpGeneral,
																					 this.tpMaliciousNumber});
			this.tabControl.Location = new System.Drawing.Point(12, 12);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(486, 348);
			this.tabControl.TabIndex = 0;
			// 
			// tpGeneral
			// 
			this.tpGeneral.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.tbName,
																					this.label11,
																					this.llPartitionAccessList,
																					this.cbPartitionAccessList,
																					this.tbDescription,
																					this.lbPartitionAccessList,
																					this.label2});
			this.tpGeneral.Location = new System.Drawing.Point(4, 22);
			this.tpGeneral.Name = "tpGeneral";
			this.tpGeneral.Padding = new System.Windows.Forms.Padding(3);
			this.tpGeneral.Size = new System.Drawing.Size(478, 322);
			this.tpGeneral.TabIndex = 0;
			this.tpGeneral.Text = "General";
			this.tpGeneral.UseVisualStyleBackColor = true;
			// 
			// tbName
			// 
			this.tbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbName.Location = new System.Drawing.Point(134, 21);
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(251, 20);
			this.tbName.TabIndex = 13;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(23, 24);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(35, 13);
			this.label11.TabIndex = 12;
			this.label11.Text = "Name";
			// 
			// llPartitionAccessList
			// 
			this.llPartitionAccessList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.llPartitionAccessList.AutoSize = true;
			this.llPartitionAccessList.Location = new System.Drawing.Point(364, 88);
			this.llPartitionAccessList.Name = "llPartitionAccessList";
			this.llPartitionAccessList.Size = new System.Drawing.Size(25, 13);
			this.llPartitionAccessList.TabIndex = 8;
			this.llPartitionAccessList.TabStop = true;
			this.llPartitionAccessList.Text = "Edit";
			this.llPartitionAccessList.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llPartition_LinkClicked);
			// 
			// cbPartitionAccessList
			// 
			this.cbPartitionAccessList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbPartitionAccessList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPartitionAccessList.FormattingEnabled = true;
			this.cbPartitionAccessList.Location = new System.Drawing.Point(134, 85);
			this.cbPartitionAccessList.Name = "cbPartitionAccessList";
			this.cbPartitionAccessList.Size = new System.Drawing.Size(226, 21);
			this.cbPartitionAccessList.TabIndex = 2;
			this.cbPartitionAccessList.SelectedIndexChanged += new System.EventHandler(this.cbPartition_SelectedIndexChanged);
			// 
			// tbDescription
			// 
			this.tbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbDescription.Location = new System.Drawing.Point(134, 48);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(251, 20);
			this.tbDescription.TabIndex = 1;
			// 
			// lbPartitionAccessList
			// 
			this.lbPartitionAccessList.AutoSize = true;
			this.lbPartitionAccessList.Location = new System.Drawing.Point(23, 88);
			this.lbPartitionAccessList.Name = "lbPartitionAccessList";
			this.lbPartitionAccessList.Size = new System.Drawing.Size(102, 13);
			this.lbPartitionAccessList.TabIndex = 0;
			this.lbPartitionAccessList.Text = "Partition Access List";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(23, 51);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Description";
			// 
			// tpMaliciousNumber
			// 
			this.tpMaliciousNumber.Controls.AddRange(new System.Windows.Forms.Control[] {
																							this.panel2,
																							this.panel1});
			this.tpMaliciousNumber.Location = new System.Drawing.Point(4, 22);
			this.tpMaliciousNumber.Name = "tpMaliciousNumber";
			this.tpMaliciousNumber.Padding = new System.Windows.Forms.Padding(3);
			this.tpMaliciousNumber.Size = new System.Drawing.Size(478, 322);
			this.tpMaliciousNumber.TabIndex = 1;
			this.tpMaliciousNumber.Text = "Malicious Number";
			this.tpMaliciousNumber.UseVisualStyleBackColor = true;
			this.tpMaliciousNumber.Click += new System.EventHandler(this.tpMaliciousNumber_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.btnDelete,
																				 this.btnAdd,
																				 this.lvMaliciousNumber});
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(3, 103);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(472, 216);
			this.panel2.TabIndex = 52;
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(70, 181);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(54, 23);
			this.btnDelete.TabIndex = 49;
			this.btnDelete.Text = "Delete";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(12, 181);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(54, 23);
			this.btnAdd.TabIndex = 48;
			this.btnAdd.Text = "Add";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// lvMaliciousNumber
			// 
			this.lvMaliciousNumber.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								this.columnHeader1,
																								this.columnHeader2,
																								this.columnHeader3,
																								this.columnHeader4,
																								this.columnHeader5});
			this.lvMaliciousNumber.ContextMenuStrip = this.cmsMalicious;
			this.lvMaliciousNumber.FullRowSelect = true;
			this.lvMaliciousNumber.GridLines = true;
			this.lvMaliciousNumber.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvMaliciousNumber.IsSubItemNotChanged = false;
			this.lvMaliciousNumber.Location = new System.Drawing.Point(12, 10);
			this.lvMaliciousNumber.Name = "lvMaliciousNumber";
			this.lvMaliciousNumber.Size = new System.Drawing.Size(448, 165);
			this.lvMaliciousNumber.TabIndex = 47;
			this.lvMaliciousNumber.UseCompatibleStateImageBehavior = false;
			this.lvMaliciousNumber.View = System.Windows.Forms.View.Details;
			this.lvMaliciousNumber.DoubleClick += new System.EventHandler(this.btnModify_Click);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "No.";
			this.columnHeader1.Width = 35;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Malicious Number";
			this.columnHeader2.Width = 110;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Registered User";
			this.columnHeader3.Width = 100;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Registered Time";
			this.columnHeader4.Width = 110;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Description";
			this.columnHeader5.Width = 80;
			// 
			// cmsMalicious
			// 
			this.cmsMalicious.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																						  this.miProperties});
			this.cmsMalicious.Name = "cmsMalicious";
			this.cmsMalicious.Size = new System.Drawing.Size(134, 26);
			this.cmsMalicious.Opening += new System.ComponentModel.CancelEventHandler(this.cmsMalicious_Opening);
			// 
			// miProperties
			// 
			this.miProperties.Name = "miProperties";
			this.miProperties.Size = new System.Drawing.Size(133, 22);
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.btnModify_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.m_oFilterBox});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(3, 3);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(472, 100);
			this.panel1.TabIndex = 50;
			// 
			// m_oFilterBox
			// 
			this.m_oFilterBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_oFilterBox.Location = new System.Drawing.Point(10, 11);
			this.m_oFilterBox.Name = "m_oFilterBox";
			this.m_oFilterBox.Size = new System.Drawing.Size(449, 77);
			this.m_oFilterBox.TabIndex = 1;
			this.m_oFilterBox.OnFilterEvent += new weltedex.ui.search.FilterEventHandler(this.m_oFilterBox_OnFilterEvent);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.Location = new System.Drawing.Point(342, 366);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "Ok";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(423, 366);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// MaliciousCallFilterPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(510, 401);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnCancel,
																		  this.btnOk,
																		  this.tabControl});
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "MaliciousCallFilterPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Malicious Call Filter Properties";
			this.tabControl.ResumeLayout(false);
			this.tpGeneral.ResumeLayout(false);
			this.tpGeneral.PerformLayout();
			this.tpMaliciousNumber.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.cmsMalicious.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Add mode. Runs first in edit mode too, so the combo is already filled when the edit
		/// constructor looks for the stored partition access list.
		/// </summary>
		public MaliciousCallFilterPropertiesFrm(MaliciousCallFilterFrm oParent, MenuNode oServerNode, ContentType oContentType)
		{
			InitializeComponent();
			
			m_oParent = oParent;
			m_oServerNode = oServerNode;
			m_oContentType = oContentType;
			
			CmDataFactory.loadPartitionAccessListCombo(((DServer)m_oServerNode.DS).Ldap, ref cbPartitionAccessList);
			m_oFilterBox.InitFilter(m_oServerNode, 13);
			this.Text = "Add a New Malicious Call Filter";
			lvMaliciousNumber.addedItems();
		}

		/// <summary>
		/// Edit mode: the chained constructor builds the form first, then this one forces modify
		/// mode and loads the entry at sPath, whatever content type was passed in.
		/// </summary>
		public MaliciousCallFilterPropertiesFrm(MaliciousCallFilterFrm oParent, MenuNode oServerNode, ContentType oContentType, string sPath)
			: this(oParent, oServerNode, oContentType) 
		{
			m_sCurrentPath = sPath;
			m_oContentType = ContentType.ctModify;
			this.Text = "Malicious Call Filter Properties";
			try {
				Hashtable attrs = ((DServer)m_oServerNode.DS).Ldap.getProperty(sPath);
				// The entry must carry cmatTag and cn. If either is missing, the cast of a null
				// lookup throws, the catch below shows the error, and the form stays partly
				// filled.
				m_sTag = ((CAttribute)attrs["cmatTag"]).Value;
				tbName.Text = ((CAttribute)attrs["cn"]).Value;
				if(attrs.ContainsKey("description"))
					tbDescription.Text = ((CAttribute)attrs["description"]).Value;
				
				if(attrs.ContainsKey("cmatCallClassId")) {
					string sValue = ((CAttribute)attrs["cmatCallClassId"]).Value;
					// The combo is matched by numeric id. If no item matches, the selection is
					// left as loaded.
					for (int i = 0; i < cbPartitionAccessList.Items.Count; i++) {
						ListObject item = (ListObject)cbPartitionAccessList.Items[i];
						// A cmatCallClassId that is not a number makes int.Parse throw, and the
						// catch below reports it. A stored "5" selects the item whose id is 5.
						if (item.GetId() == int.Parse(sValue))
						{
							cbPartitionAccessList.SelectedIndex = i;
							break;
						}
					}
				}
				
				
				// Only entries directly searched under this filter's path are listed, so this
				// needs m_sCurrentPath to be set first.
				LoadMaliciousNumberList("(objectClass=cmocMaliciousNumber)");
				lvMaliciousNumber.addedItems();
			}
			catch (Exception e) {
				Debug.println(e.ToString());
				MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		/// <summary>
		/// Gives other forms access to the number list. The parent form offers the same method,
		/// which btnOk_Click uses to update the parent's rows.
		/// </summary>
		public ListView GetLvControl()
		{
			return lvMaliciousNumber;
		}

		private void cbPartition_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedItem is cast to ListObject, so the combo is expected to always hold a
			// selection of that type.
			ListObject item = (ListObject)cbPartitionAccessList.SelectedItem;
			// Id -1 marks the "no list" choice, and the Edit link is only usable for a real list.
			if (item.GetId() != -1) {
				llPartitionAccessList.Enabled = true;
			} else {
				llPartitionAccessList.Enabled = false;
			}
		}
		/// <summary>
		/// Opens the selected partition access list's own properties dialog, modal over this form,
		/// using that list's DN.
		/// </summary>
		private void llPartition_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ListObject item = (ListObject)cbPartitionAccessList.SelectedItem;
			if (item.GetId() != -1) {
				// The partition list dialog opens without a parent list form, so changes there do
				// not refresh any list view.
				CallClassPropertiesFrm oCallClassFrm = new CallClassPropertiesFrm((CallClassFrm)null, m_oServerNode, item.Entry.getDn());
				oCallClassFrm.ShowDialog(this);
			}
		}

		/// <summary>
		/// Only the name is checked, and only for zero length, so a name of spaces passes. On
		/// failure the General tab is brought forward and the name box focused before the warning.
		/// </summary>
		private bool IsValid()
		{
			try {
				string sCallClassId = "";
				
				// Index 0 is not treated as a chosen list here.
				if (cbPartitionAccessList.SelectedIndex > 0) {
					sCallClassId = ((ListObject)cbPartitionAccessList.SelectedItem).GetId().ToString();
				}
					
				if (tbName.Text.Length == 0 ) {
					tabControl.SelectedTab = tpGeneral;
					tbName.Focus();
					MessageBox.Show(this, "Please enter to Malicious Call Filter Name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				
				return true;
			}
			catch (Exception exception)	{
				throw exception;
			}
		}

		/// <summary>
		/// The wait cursor is restored in finally, whether the write succeeded, failed or the form
		/// closed early.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try {
				Cursor = Cursors.WaitCursor;
				if (IsValid()) {
					// If no control changed, the dialog closes without any directory write.
					if (!Common.isChangedControl(this)) {
						Close();
						return;
					}
					
					
					Hashtable attrs = new Hashtable();
					// Common
					attrs.Add("cn", new CAttribute("cn", tbName.Text));
					if (Common.isUpdateAttribute(m_oContentType, tbDescription)) {
						if (tbDescription.Text.CompareTo("") != 0) {
							attrs.Add("description", new CAttribute("description", tbDescription.Text));
						} else {
							// An empty description is sent as a delete only when modifying. A new
							// entry simply leaves the attribute out.
							if (m_oContentType == ContentType.ctModify) {
								attrs.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
							}
						}
					}

					// Read once here and reused below, both for the directory attribute and for
					// the text shown in the parent's list.
					ListObject item = (ListObject)cbPartitionAccessList.SelectedItem;
					if (Common.isUpdateAttribute(m_oContentType, cbPartitionAccessList)) {
						if (item.GetId() != -1) {
							attrs.Add("cmatCallClassId", new CAttribute("cmatCallClassId", item.GetId().ToString()));
						} else {
							// "No list" (id -1) removes cmatCallClassId from an existing entry,
							// and is omitted when adding.
							if (m_oContentType == ContentType.ctModify) {
								attrs.Add("cmatCallClassId", new CAttribute("cmatCallClassId", LdapModificationType.amtDelete));
							}
						}
					}

					string sValue;
					CLdapEntry newEntry;
					// Create or modify a MaliciousCallFilter!
					if (m_oContentType == ContentType.ctAdd) {
						// The new filter's tag is taken from the existing cmatTag values under the
						// filter path.
						sValue = ((DServer)m_oServerNode.DS).Ldap.getUidSubOne(Common.PATH_MALICIOUS_CALL_FILTER, "(cmatTag=*)", "cmatTag");
							
						attrs.Add("cmatTag", new CAttribute("cmatTag", sValue, true));

						// Creates the filter entry under the filter path, named by cmatTag with
						// the tag just taken, with object class cmocMaliciousCallFilter and the
						// collected attributes.
						newEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_MALICIOUS_CALL_FILTER, "cmatTag", sValue, "cmocMaliciousCallFilter", attrs);
						// The new DN must be stored before prvAddMaliciousNumber, because new
						// numbers are created under m_sCurrentPath.
						m_sCurrentPath = newEntry.getDn(); 
						m_sTag = sValue;
						
						// MaliciousNumber is ADD
						prvAddMaliciousNumber();						
															
						if (m_oParent != null) {
							string[] m_saItem = new string[4];
							// The new row's number is one past the parent's current row count.
							// With three rows in the parent list the new one shows "4".
							m_saItem[0] = (m_oParent.GetLvControl().Items.Count + 1).ToString();
							m_saItem[1] = tbName.Text;
							// Without a partition list, column 2 stays null and shows blank in the
							// parent list.
							if (item.GetId() != -1) {
								m_saItem[2] = cbPartitionAccessList.Text;
							}
							
							m_saItem[3] = tbDescription.Text;
							
							// The new directory entry is kept on the row, so later edits from the
							// parent list can reach its DN.
							m_oParent.GetLvControl().Items.Add(new MnmItem(m_saItem, newEntry));
						}
					// Modify...
					} else if (m_oContentType == ContentType.ctModify) {
						// In modify mode the number entries are written before the filter's own
						// attributes. A failure in either step skips Close, so the dialog stays
						// open.
						prvAddMaliciousNumber();						
						((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, attrs);
						
						if (m_oParent != null) {
							// This assumes the parent list still has the edited row selected. An
							// empty selection throws, and the catch below reports it.
							MnmItem oCurItem = (MnmItem)m_oParent.GetLvControl().SelectedItems[0];
							oCurItem.SubItems[1].Text = tbName.Text;
							if(item.GetId() == -1) {
								oCurItem.SubItems[2].Text = "";
							}
							else {
								oCurItem.SubItems[2].Text = cbPartitionAccessList.Text;
							}
							oCurItem.SubItems[3].Text = tbDescription.Text;
						}		
					}						
					// Reached only when every write above succeeded; any exception goes to the
					// catch and leaves the dialog open.
					Close();
				}
			}
			catch (Exception exception) {
				Debug.println(exception.ToString());
				MessageBox.Show(this, exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);			
				
			}
			finally{
				Cursor = Cursors.Default;
			}
		}
				
		#region DataGridView Control
		/// <summary>
		/// Writes the number rows recorded by the list view. Any exception is passed on to
		/// btnOk_Click, which shows it.
		/// </summary>
		private void prvAddMaliciousNumber()
		{
			try{
				// When Common.isUpdateAttribute reports no change for the list, no number entry
				// and no counter is touched.
				if (Common.isUpdateAttribute(m_oContentType, lvMaliciousNumber)) {
										
					weltedex.ui.search.OrganizationEntryCounter uCounter = new weltedex.ui.search.OrganizationEntryCounter(m_oServerNode, weltedex.ui.search.Function.fMalicious, weltedex.ui.search.OperationMode.omAdd, Common.PATH_MALICIOUS_CALL_FILTER, false, false);
					// The first tag for a created row is one past the counter's MaxId. With MaxId
					// 7, the first new row gets tag "8" and the next one "9".
					int nMaxId = (uCounter.MaxId + 1);
					string sTag = nMaxId.ToString();
					int nTotalCount = uCounter.TotalCount;
					// Rows from NewItems that already have a directory entry are updated in place.
					// Rows without one get the next tag, so consecutive new rows are created with
					// tags n, n+1, n+2 and so on.
					for (int i = 0; i < lvMaliciousNumber.NewItems.Count; i++) {
						MnmItem item = (MnmItem)lvMaliciousNumber.NewItems[i];
					
						// attribute List
						Hashtable attrs = new Hashtable();
						// The address comes from column 1. Column 4 adds a description only when
						// it is not empty.
						attrs.Add("cmatAddressString", new CAttribute("cmatAddressString", item.SubItems[1].Text));
					
						if (item.SubItems[4].Text.CompareTo("") != 0) {
							attrs.Add("description", new CAttribute("description", item.SubItems[4].Text));
						}
						string sUserId = ((DServer)m_oServerNode.DS).UserId;
						// Registered user and time are restamped with the current user and now,
						// both on the row and in the directory, for every row written here.
						string sDate = Common.ConvertInteger(DateTime.Now).ToString();
						item.SubItems[2].Text = sUserId;
						item.SubItems[3].Text = sDate;
						attrs.Add("cmatRegisteredUser", new CAttribute("cmatRegisteredUser", item.SubItems[2].Text));
						attrs.Add("cmatRegisteredDateTime", new CAttribute("cmatRegisteredDateTime", item.SubItems[3].Text));
						// Rows loaded from the directory carry their entry and are updated by DN.
						// Rows added in this session have none and are created under this filter.
						if (item.Entry != null) {
							((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(item.Entry.getDn(), attrs);
						} else {
							attrs.Add("cmatTag", new CAttribute("cmatTag", sTag, true));
							CLdapEntry newEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(m_sCurrentPath, "cmatTag", sTag, "cmocMaliciousNumber", attrs);
							nMaxId = int.Parse(sTag) + 1;
							sTag = nMaxId.ToString();
							nTotalCount++;
						}
					}		
					
					// Removed rows are deleted by their own DN, so each one must have come from
					// the directory with Entry set.
					for (int i = 0; i < lvMaliciousNumber.RemoveItems.Count; i++) {
						MnmItem item = (MnmItem)lvMaliciousNumber.RemoveItems[i];	
						((DServer)m_oServerNode.DS).Ldap.deleteEntry(item.Entry.getDn());
						nTotalCount--;
					}
					
					// The counter is written back only when something was added or removed.
					if (lvMaliciousNumber.NewItems.Count > 0 || lvMaliciousNumber.RemoveItems.Count > 0) {
						uCounter.MaxId = nMaxId - 2;
						uCounter.TotalCount = nTotalCount - 1;
						uCounter.UpdateCountInfo();
					}
				}		
			}
			catch (Exception e) {
				throw e;
			}
		}
		#endregion

		#region "search control"
		/// <summary>
		/// Closes without writing anything; the button also carries DialogResult.Cancel and is the
		/// form's CancelButton.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Re-runs the number search with the filter string built by the filter box. Errors are
		/// only logged.
		/// </summary>
		private void m_oFilterBox_OnFilterEvent(weltedex.ui.search.FilterEvent e)
		{
			try {
				LoadMaliciousNumberList(e.Filter);
			}
			catch(Exception exception) {
				Debug.println(exception.ToString());
			}
		}
		private void LoadMaliciousNumberList(string sFilter)
		{
			try {
				String sTag = "";
				// The list is rebuilt from the search result. Search errors are only logged, which
				// leaves the list empty or partly filled.
				lvMaliciousNumber.Items.Clear();
				ArrayList organizations = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, m_sCurrentPath);
				for (int i = 0; i < organizations.Count; i++) {
					CLdapEntry dlItem = (CLdapEntry)organizations[i];
					// Columns hold number, address, registered user, registered time and
					// description, matching the five list headers.
					string[] m_saItem = new string[5];
					sTag = "";
					// cmatTag, cmatAddressString and cmatRegisteredDateTime are read without
					// checks. An entry lacking any of them stops loading at that row.
					sTag = ((CAttribute)dlItem.Attributes["cmatTag"]).Value;
					//Add No.
					m_saItem[0] = (i + 1).ToString();
					m_saItem[1] = ((CAttribute)dlItem.Attributes["cmatAddressString"]).Value;
					if (dlItem.Attributes.ContainsKey("cmatRegisteredUser")) {
						m_saItem[2] = ((CAttribute)dlItem.Attributes["cmatRegisteredUser"]).Value;
					} else {
						m_saItem[2] = "";
					}
					// The stored time is passed through Common.ConvertTime for display.
					// prvAddMaliciousNumber writes the value from Common.ConvertInteger.
					m_saItem[3] = Common.ConvertTime(((CAttribute)dlItem.Attributes["cmatRegisteredDateTime"]).Value);
					if (dlItem.Attributes.ContainsKey("description")) {
						m_saItem[4] = ((CAttribute)dlItem.Attributes["description"]).Value;
					} else {
						m_saItem[4] = "";
					}
					
					// The row keeps its directory entry, so prvAddMaliciousNumber can update it by
					// DN and a removed row can be deleted by DN. Id holds the row's cmatTag.
					MnmItem li = new MnmItem(m_saItem, dlItem);
					li.Id = sTag;
					lvMaliciousNumber.Items.Add(li);
				}
			} catch (Exception exception) {
				Debug.println(exception.ToString());
			}			
		}
		/// <summary>
		/// The dialog is shown modally with no owner argument, and this form is handed to its
		/// constructor instead.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// The number dialog gets this form as its owner. Rows it adds are written to the
			// directory only when Ok is pressed here.
			MaliciousNumberPropsFrm oMaliciousNumber = new MaliciousNumberPropsFrm(this, m_oServerNode);
			oMaliciousNumber.ShowDialog();
		}

		/// <summary>
		/// Rows are removed from the list view only; this handler makes no directory call.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if (lvMaliciousNumber.SelectedItems.Count > 0) {
				ArrayList oRemoveItemList = new ArrayList();
				// The selection is copied first, because removing items changes SelectedItems
				// while it is being walked.
				for (int i = 0; i < lvMaliciousNumber.SelectedItems.Count; i++) {
					MnmItem item = (MnmItem)lvMaliciousNumber.SelectedItems[i];
					oRemoveItemList.Add(item); 
				}
				for (int i = 0; i < oRemoveItemList.Count; i++) {
					MnmItem item = (MnmItem)oRemoveItemList[i];
					lvMaliciousNumber.Items.Remove(item);
				}
			} else {
				MessageBox.Show("Select more than one item.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
		private void btnModify_Click(object sender, System.EventArgs e)
		{
			// Properties needs exactly one selected row. The double-click and the context menu
			// both route here.
			if (lvMaliciousNumber.SelectedItems.Count > 0 &&  lvMaliciousNumber.SelectedItems.Count == 1) {
				// The selected row itself is handed to the dialog, so edits made there apply to
				// this row.
				MnmItem selItem = (MnmItem)lvMaliciousNumber.SelectedItems[0];
				MaliciousNumberPropsFrm oMaliciousNumber = new MaliciousNumberPropsFrm(this, m_oServerNode, selItem);
				oMaliciousNumber.ShowDialog();

			} else {
				MessageBox.Show("Select one item.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}	
		}
		#endregion
		private void cmsMalicious_Opening(object sender, CancelEventArgs e)
		{
			// With nothing selected the menu is shown disabled, so Properties cannot be chosen.
			if (lvMaliciousNumber.SelectedItems.Count == 0) {
				cmsMalicious.Enabled = false;
			} else {
				cmsMalicious.Enabled = true;
			}
		}
		private void tpMaliciousNumber_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}
