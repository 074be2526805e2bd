/*
 * Dialogs for editing number translation settings held in a directory server.
 * TranslationPropertiesFrm loads or creates a rule set entry and shows each rule as a row with an
 * inbound and an outbound pattern. On Ok it writes the name, description and full rule list back
 * through the server node's Ldap object, then reports the row to the owning TranslationFrm.
 * SubTranslationPropertiesFrm dialogs opened from it get this form, and its public add, modify and
 * existence methods keep three string lists of original, added and deleted rules in step with the
 * rows. RoutingGroupTranslationRuleFrm edits a single "calling/called" key on a list object
 * through a SetTranslation control.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.ui.component;

namespace weltedex.ui.services.cm.dialplan.prop
{
	public class TranslationPropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Starts as add; the path constructor switches it to modify. btnOk_Click uses it to choose
		/// between creating a new entry and updating the one at m_sCurrentPath, and to decide
		/// whether emptied attributes are sent as deletes.
		/// </summary>
		private ContentType m_oContentType = ContentType.ctAdd;
		private TranslationFrm m_frame = null;
		private MenuNode m_oServerNode = null;
		
		private string m_sCurrentPath = "";
		/// <summary>
		/// Name as loaded in modify mode; the duplicate-name check is skipped while the name still
		/// equals it. It is empty in add mode, so every non-empty new name is checked.
		/// </summary>
		private string m_sOldName = "";		
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Rule strings as read from the entry; used to tell whether a removed or changed row
		/// existed on the server.
		/// </summary>
		private ArrayList m_oOriginalTransRule = null;
		/// <summary>
		/// Keys of rows added or changed to during this session that do not match an original rule.
		/// </summary>
		private ArrayList m_oAddedTransRule = null;
		/// <summary>
		/// Keys of original rules removed or changed away from; re-adding the same key takes it
		/// back out of this list instead of putting it in m_oAddedTransRule.
		/// </summary>
		private ArrayList m_oDeleteTransRule = null;

		private weltedex.share.control.CTextBox tbDescription;
		private weltedex.share.control.CTextBox tbTranslationName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.GroupBox groupBox1;
		private weltedex.share.control.CListView m_lvAddedTransRule;
		private System.Windows.Forms.ColumnHeader m_ColIn;
		private System.Windows.Forms.ColumnHeader m_ColOut;
		private System.Windows.Forms.ContextMenu m_cmTranslationProp;
		private System.Windows.Forms.MenuItem m_cmiAddRule;
		private System.Windows.Forms.MenuItem m_cmiDelete;
		private System.Windows.Forms.MenuItem m_cmiModify;
		private System.Windows.Forms.ColumnHeader m_ColNum;
		private System.Windows.Forms.Button btnPsDelete;
		private System.Windows.Forms.Button btnPsAdd;

		public TranslationPropertiesFrm( TranslationFrm frame, MenuNode oServerNode)
		{
			try
			{
				m_oServerNode = oServerNode;
				m_frame = frame;

				InitializeComponent();

				m_oOriginalTransRule = new ArrayList();
				m_oAddedTransRule = new ArrayList();
				m_oDeleteTransRule = new ArrayList();

				m_lvAddedTransRule.addedItems();
			}
			catch( Exception ex ) { throw ex; }
		}

		/// <summary>
		/// Runs the two-argument constructor first, so the three lists exist before rows are loaded
		/// from the entry at sPath.
		/// </summary>
		public TranslationPropertiesFrm( TranslationFrm frame, MenuNode oServerNode, string sPath ) : this(frame, oServerNode)
		{
			m_sCurrentPath = sPath;
			m_oContentType = ContentType.ctModify;

			try
			{
				Hashtable attrs = ((DServer)m_oServerNode.DS).Ldap.getProperty( sPath );
				if(attrs.ContainsKey("cn"))
				{
					// Only the first value of cn or description is shown.
					this.tbTranslationName.Text = (string)((CAttribute)attrs["cn"]).getValues()[0];
					m_sOldName = this.tbTranslationName.Text;
				}

				if(attrs.ContainsKey("description"))
				{
					this.tbDescription.Text = (string)((CAttribute)attrs["description"]).getValues()[0];
				}

				if(attrs.ContainsKey("cmatTranslationRule"))
				{
					ArrayList o_list = ((CAttribute)attrs["cmatTranslationRule"]).getValues();

					for(int i=0;i<o_list.Count;i++)
					{
						string sTransRule = (string)o_list[i];

						// Each stored rule is split on "&", and the values of its in and out keys
						// fill columns 1 and 2; "in=010&out=82" gives row i+1 with 010 and 82. The
						// raw string, not a rebuilt one, is kept in m_oOriginalTransRule.
						weltedex.comm.CAttributeTokenizer tokenizer = new CAttributeTokenizer(sTransRule, "&");
						string[] items = { (i+1).ToString(), tokenizer.GetKeyByValue("in", "="), tokenizer.GetKeyByValue("out", "=") };
						ListViewItem i_item = new ListViewItem( items );
						this.m_lvAddedTransRule.Items.Add( i_item );

						m_oOriginalTransRule.Add(sTransRule);
					}
				}

				// Called again once the rows are in place; the base constructor already called it
				// on the empty list.
				m_lvAddedTransRule.addedItems();
			}
			catch( Exception ex ) { throw ex; }
		}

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

		#region Windows Form 디자이너에서 생성한 코드

		/// <summary>
		/// btnPsAdd and btnPsDelete reuse the context menu's New and Delete handlers; Ok is the
		/// accept button and Cancel carries DialogResult.Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.tbTranslationName = new weltedex.share.control.CTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_lvAddedTransRule = new weltedex.share.control.CListView();
			this.m_ColNum = new System.Windows.Forms.ColumnHeader();
			this.m_ColIn = new System.Windows.Forms.ColumnHeader();
			this.m_ColOut = new System.Windows.Forms.ColumnHeader();
			this.m_cmTranslationProp = new System.Windows.Forms.ContextMenu();
			this.m_cmiAddRule = new System.Windows.Forms.MenuItem();
			this.m_cmiDelete = new System.Windows.Forms.MenuItem();
			this.m_cmiModify = new System.Windows.Forms.MenuItem();
			this.btnPsDelete = new System.Windows.Forms.Button();
			this.btnPsAdd = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(120, 40);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(296, 21);
			this.tbDescription.TabIndex = 1;
			this.tbDescription.Text = "";
			// 
			// tbTranslationName
			// 
			this.tbTranslationName.Location = new System.Drawing.Point(120, 16);
			this.tbTranslationName.Name = "tbTranslationName";
			this.tbTranslationName.Size = new System.Drawing.Size(296, 21);
			this.tbTranslationName.TabIndex = 0;
			this.tbTranslationName.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 44);
			this.label2.Name = "label2";
			this.label2.TabIndex = 23;
			this.label2.Text = "Description";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(128, 23);
			this.label1.TabIndex = 22;
			this.label1.Text = "Name";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(224, 344);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(136, 344);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnPsDelete);
			this.groupBox1.Controls.Add(this.btnPsAdd);
			this.groupBox1.Controls.Add(this.m_lvAddedTransRule);
			this.groupBox1.Location = new System.Drawing.Point(24, 80);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(392, 248);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Number Translation Rules ";
			// 
			// m_lvAddedTransRule
			// 
            this.m_lvAddedTransRule.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                                  this.m_ColNum,
                                                                                                  this.m_ColIn,
                                                                                                  this.m_ColOut});
			this.m_lvAddedTransRule.ContextMenu = this.m_cmTranslationProp;
			this.m_lvAddedTransRule.FullRowSelect = true;
			this.m_lvAddedTransRule.GridLines = true;
			this.m_lvAddedTransRule.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.m_lvAddedTransRule.HideSelection = false;
			this.m_lvAddedTransRule.Location = new System.Drawing.Point(16, 28);
			this.m_lvAddedTransRule.Name = "m_lvAddedTransRule";
			this.m_lvAddedTransRule.Size = new System.Drawing.Size(360, 180);
            this.m_lvAddedTransRule.TabIndex = 28;
			this.m_lvAddedTransRule.View = System.Windows.Forms.View.Details;
			this.m_lvAddedTransRule.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_lvAddedTransRule_MouseDown);
			this.m_lvAddedTransRule.DoubleClick += new System.EventHandler(this.m_lvAddedTransRule_DoubleClick);
			// 
			// m_ColNum
			// 
			this.m_ColNum.Text = "No";
			this.m_ColNum.Width = 33;
			// 
			// m_ColIn
			// 
			this.m_ColIn.Text = "Input Matched Pattern";
			this.m_ColIn.Width = 150;
			// 
			// m_ColOut
			// 
			this.m_ColOut.Text = "Substituted Pattern";
			this.m_ColOut.Width = 170;
			// 
			// m_cmTranslationProp
			// 
			this.m_cmTranslationProp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								 this.m_cmiAddRule,
																								 this.m_cmiDelete,
																								 this.m_cmiModify});
			// 
			// m_cmiAddRule
			// 
			this.m_cmiAddRule.Index = 0;
			this.m_cmiAddRule.Text = "New";
			this.m_cmiAddRule.Click += new System.EventHandler(this.m_cmiAddRule_Click);
			// 
			// m_cmiDelete
			// 
			this.m_cmiDelete.Index = 1;
			this.m_cmiDelete.Text = "Delete";
			this.m_cmiDelete.Click += new System.EventHandler(this.m_cmiDelete_Click);
			// 
			// m_cmiModify
			// 
			this.m_cmiModify.Index = 2;
			this.m_cmiModify.Text = "Modify";
			this.m_cmiModify.Click += new System.EventHandler(this.m_cmiModify_Click);
			// 
			// btnPsDelete
			// 
			this.btnPsDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnPsDelete.Location = new System.Drawing.Point(319, 216);
			this.btnPsDelete.Name = "btnPsDelete";
			this.btnPsDelete.Size = new System.Drawing.Size(58, 23);
			this.btnPsDelete.TabIndex = 30;
			this.btnPsDelete.Text = "Delete";
			this.btnPsDelete.Click += new System.EventHandler(this.m_cmiDelete_Click);
			// 
			// btnPsAdd
			// 
			this.btnPsAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnPsAdd.Location = new System.Drawing.Point(261, 216);
			this.btnPsAdd.Name = "btnPsAdd";
			this.btnPsAdd.Size = new System.Drawing.Size(56, 23);
			this.btnPsAdd.TabIndex = 29;
			this.btnPsAdd.Text = "Add";
			this.btnPsAdd.Click += new System.EventHandler(this.m_cmiAddRule_Click);
			// 
			// TranslationPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(442, 383);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.tbTranslationName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TranslationPropertiesFrm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Number Translation Properties";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Checks in order: name present, at least one rule row, no special characters, then
		/// uniqueness of cn under the translation rules path. Each failure shows a warning and
		/// returns false; only the duplicate case moves focus to the name box.
		/// </summary>
		private bool IsValidateInputField()
		{			
			if( this.tbTranslationName.Text.Length == 0 )
			{
				MessageBox.Show(this, "Please enter to translation name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			if( this.m_lvAddedTransRule.Items.Count == 0 )
			{
				MessageBox.Show(this, "Please enter to translation rule", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			if( Common.IsSpecificChar(this.tbTranslationName.Text) )
			{
				MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a translation name!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			if( this.m_sOldName.CompareTo(this.tbTranslationName.Text) != 0 && Common.IsDuplicateName( ((DServer)m_oServerNode.DS).Ldap, 
																										Common.PATH_TRANSLATION_RULES, 
																										"cn", 
																										this.tbTranslationName.Text) )
			{
				MessageBox.Show(this, "Already exist same name '" + this.tbTranslationName.Text + "'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.tbTranslationName.Focus();
				return false;
			}
		
			return true;
		}
		/// <summary>
		/// Exact, case-sensitive comparison of both pattern columns against every row; returns true
		/// at the first row whose in and out both match.
		/// </summary>
		public bool IsExistSubTranslationRule(string sInbound, string sOutbound)
		{
			for(int i=0;i<this.m_lvAddedTransRule.Items.Count;i++)
			{
				if( this.m_lvAddedTransRule.Items[i].SubItems[1].Text == sInbound &&
					this.m_lvAddedTransRule.Items[i].SubItems[2].Text == sOutbound )
				{
					return true;
				}
			}

			return false;
		}
		/// <summary>
		/// Needs a selected row and replaces its patterns. The old key is retracted first: marked
		/// for deletion if it came from the server, or dropped from the added list otherwise. The
		/// new key is then registered: taken out of the delete list if there, else appended to the
		/// added list. Example: original "in=1&amp;out=2" edited to 1 and 3 leaves "in=1&amp;out=2"
		/// in delete and "in=1&amp;out=3" in added.
		/// </summary>
		public void modifySubTranslationRule(string sInbound, string sOutbound)
		{
			string sDeleteItem = "";
			ListViewItem i_item = this.m_lvAddedTransRule.SelectedItems[0];

			// Key format: both parts joined by "&", or a single part when the other column is
			// empty; both empty gives "".
			if( i_item.SubItems[1].Text.Length > 0 )
			{
				sDeleteItem = "in=" + i_item.SubItems[1].Text;
			}

			if( sDeleteItem.Length > 0 && i_item.SubItems[2].Text.Length > 0 )
			{
				sDeleteItem += "&out=" + i_item.SubItems[2].Text;
			}
			else if( i_item.SubItems[2].Text.Length > 0 )
			{
				sDeleteItem = "out=" + i_item.SubItems[2].Text;
			}


			// The rebuilt key is looked up, so it matches an original rule only when the stored
			// string has the same form.
			int nIndex = m_oOriginalTransRule.IndexOf(sDeleteItem);
			if( nIndex != -1 )
			{
				if( !this.m_oDeleteTransRule.Contains(sDeleteItem))
				{
					this.m_oDeleteTransRule.Add(sDeleteItem);
				}
			}
			else
			{
				int addedIndex = this.m_oAddedTransRule.IndexOf(sDeleteItem);
				if( addedIndex != -1 )
				{
					this.m_oAddedTransRule.RemoveAt(addedIndex);
				}
			}
				
			i_item.SubItems[1].Text = sInbound;
			i_item.SubItems[2].Text = sOutbound;


			sDeleteItem = "";
			nIndex = 0;
			if( i_item.SubItems[1].Text.Length > 0 )
			{
				sDeleteItem = "in=" + i_item.SubItems[1].Text;
			}

			if( sDeleteItem.Length > 0 && i_item.SubItems[2].Text.Length > 0 )
			{
				sDeleteItem += "&out=" + i_item.SubItems[2].Text;
			}
			else if( i_item.SubItems[2].Text.Length > 0 )
			{
				sDeleteItem = "out=" + i_item.SubItems[2].Text;
			}

			nIndex = this.m_oDeleteTransRule.IndexOf(sDeleteItem);
			if( nIndex != -1 )
			{
				this.m_oDeleteTransRule.RemoveAt(nIndex);
			}
			else
			{
				this.m_oAddedTransRule.Add(sDeleteItem);
			}
		}
		/// <summary>
		/// Appends a row numbered Count+1, the fourth row when three exist, then registers its key
		/// the same way modifySubTranslationRule registers a new value.
		/// </summary>
		public void addSubTranslationRule(string sInbound, string sOutbound)
		{
			string[] items = { (this.m_lvAddedTransRule.Items.Count+1).ToString(), sInbound, sOutbound };
			
			ListViewItem i_item = new ListViewItem( items );
			this.m_lvAddedTransRule.Items.Add(i_item);

			string sDeleteItem = "";
			if( i_item.SubItems[1].Text.Length > 0 )
			{
				sDeleteItem = "in=" + i_item.SubItems[1].Text;
			}

			if( sDeleteItem.Length > 0 && i_item.SubItems[2].Text.Length > 0 )
			{
				sDeleteItem += "&out=" + i_item.SubItems[2].Text;
			}
			else if( i_item.SubItems[2].Text.Length > 0 )
			{
				sDeleteItem = "out=" + i_item.SubItems[2].Text;
			}

			int nIndex = this.m_oDeleteTransRule.IndexOf(sDeleteItem);
			if( nIndex != -1 )
			{
				this.m_oDeleteTransRule.RemoveAt(nIndex);
			}
			else
			{
				this.m_oAddedTransRule.Add(sDeleteItem);
			}
		}

		/// <summary>
		/// Rewrites the number column as 1-based positions from nIndex to the end, so after
		/// deleting row 2 of 4 the remaining rows read 1, 2, 3.
		/// </summary>
		private void UpdateOrderNumber(int nIndex)
		{
			for( int i=nIndex; i<this.m_lvAddedTransRule.Items.Count; i++ )
			{
				this.m_lvAddedTransRule.Items[i].Text = (i+1).ToString();
			}
		}

		/// <summary>
		/// Writes nothing and just closes when no control reports a change. Otherwise builds the
		/// row cells for the owning frame and the attribute table for the server. Any exception is
		/// shown and passed to TimeoutRestart, and the dialog stays open.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{		
			try
			{
				if( IsValidateInputField() )
				{
					if( !Common.isChangedControl(this) ) // no changed.
					{
						Close();
						return;
					}

					Hashtable attrs = new Hashtable();
					// Cells for the frame: name, all inbound and all outbound patterns joined by
					// newlines in row order, then description; rules 010/82 and 011/83 give
					// "010\n011" and "82\n83".
					string[] items = { this.tbTranslationName.Text, "", "", "" };
									
					System.Text.StringBuilder sbIn = new System.Text.StringBuilder();
					System.Text.StringBuilder sbOut = new System.Text.StringBuilder();
					for( int i=0; i<this.m_lvAddedTransRule.Items.Count; i++ )
					{
						if( i != 0 )
						{				
							sbIn.Append("\n");
							sbOut.Append("\n");
						}

						sbIn.Append(this.m_lvAddedTransRule.Items[i].SubItems[1].Text);
						sbOut.Append(this.m_lvAddedTransRule.Items[i].SubItems[2].Text);
					}
					items[1] = sbIn.ToString();
					items[2] = sbOut.ToString();
					items[3] = this.tbDescription.Text;					

					if(Common.isUpdateAttribute(this.m_oContentType, this.tbTranslationName))
					{
						attrs.Add( "cn", new CAttribute("cn", this.tbTranslationName.Text, true ));
					}

					if(Common.isUpdateAttribute(this.m_oContentType, this.tbDescription))
					{
						// An emptied description is sent as an attribute delete in modify mode; in
						// add mode it is left out.
						if( this.tbDescription.Text.Length > 0 )
						{
							attrs.Add( "description", new CAttribute("description", this.tbDescription.Text, false ));
						}
						else
						{
							if( this.m_oContentType == ContentType.ctModify )
							{
								attrs.Add( "description", new CAttribute("description", LdapModificationType.amtDelete ));
							}
						}						
					}

					// The rule attribute is rebuilt from every row in its current order with the
					// same key format as the add and modify methods, and is sent as the whole
					// value list.
					ArrayList o_translationRules = new ArrayList();
					for( int i=0; i<this.m_lvAddedTransRule.Items.Count; i++ )
					{
						string sDeleteTrans = "";

						if( this.m_lvAddedTransRule.Items[i].SubItems[1].Text.Length > 0 )
						{
							sDeleteTrans = "in=" + this.m_lvAddedTransRule.Items[i].SubItems[1].Text;
						}

						if( sDeleteTrans.Length > 0 && this.m_lvAddedTransRule.Items[i].SubItems[2].Text.Length > 0 )
						{
							sDeleteTrans += "&out=" + this.m_lvAddedTransRule.Items[i].SubItems[2].Text;
						}
						else if( this.m_lvAddedTransRule.Items[i].SubItems[2].Text.Length > 0 )
						{
							sDeleteTrans = "out=" + this.m_lvAddedTransRule.Items[i].SubItems[2].Text;
						}

						o_translationRules.Add(sDeleteTrans);
					}
					if(Common.isUpdateAttribute(this.m_oContentType, this.m_lvAddedTransRule))
					{
						if( o_translationRules.Count > 0 )
						{
							attrs.Add("cmatTranslationRule", new CAttribute("cmatTranslationRule", o_translationRules, false));
						}
						else
						{
							if( this.m_oContentType == ContentType.ctModify )
							{
								attrs.Add("cmatTranslationRule", new CAttribute("cmatTranslationRule", LdapModificationType.amtDelete));
							}
						}
					}

					// A new entry gets a cmatTag value fetched from the server under the rules
					// path and is created with cmatTag as naming attribute and object class
					// cmocTranslationRuleSet; the frame receives the cells and the new entry.
					if( this.m_oContentType == ContentType.ctAdd )
					{
						string sTag = ((DServer)m_oServerNode.DS).Ldap.getUid( Common.PATH_TRANSLATION_RULES, "(cmatTag=*)", "cmatTag" );
						attrs.Add("cmatTag", new CAttribute("cmatTag", sTag, true));
						CLdapEntry new_entry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry( Common.PATH_TRANSLATION_RULES, 
																									"cmatTag", 
																									sTag,
																									"cmocTranslationRuleSet", 
																									attrs );
						if( this.m_frame != null )
						{
							this.m_frame.AddRow(items, new_entry);
						}
					}
					else if( this.m_oContentType == ContentType.ctModify )
					{
						((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(this.m_sCurrentPath, attrs);
						if( this.m_frame != null )
						{
							this.m_frame.UpdateRow(items);
						}
					}			

					// Runs after either create or update, before the dialog closes.
					Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_TRANSLATION_RULES);
	
					Close();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}
		
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// A right click on a row enables every context menu item; on empty space only Delete and
		/// Modify are disabled, and New is left as it is.
		/// </summary>
		private void m_lvAddedTransRule_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{ 			
				ListViewItem i_item = this.m_lvAddedTransRule.GetItemAt(e.X, e.Y);
				if( i_item != null )
				{
					for( int i=0; i<this.m_cmTranslationProp.MenuItems.Count; i++ )
					{
						this.m_cmTranslationProp.MenuItems[i].Enabled = true;
					}
				}
				else
				{
						this.m_cmiDelete.Enabled = false;
						this.m_cmiModify.Enabled = false;
				}				
			}					
		}

		/// <summary>
		/// Shared by the context menu Delete and the Delete button. After confirmation the selected
		/// row's key is retracted the same way as in modifySubTranslationRule, the row is removed
		/// and all rows are renumbered.
		/// </summary>
		private void m_cmiDelete_Click(object sender, System.EventArgs e)
		{
			if( this.m_lvAddedTransRule.SelectedItems.Count > 0 )
			{
				if( MessageBox.Show(this, "Do you want to remove translation rule?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes )
				{
					string sDeleteItem = "";
					ListViewItem i_item = this.m_lvAddedTransRule.SelectedItems[0];

					if( i_item.SubItems[1].Text.Length > 0 )
					{
						sDeleteItem = "in=" + i_item.SubItems[1].Text;
					}

					if( sDeleteItem.Length > 0 && i_item.SubItems[2].Text.Length > 0 )
					{
						sDeleteItem += "&out=" + i_item.SubItems[2].Text;
					}
					else if( i_item.SubItems[2].Text.Length > 0 )
					{
						sDeleteItem = "out=" + i_item.SubItems[2].Text;
					}


					int nIndex = m_oOriginalTransRule.IndexOf(sDeleteItem);
					if( nIndex != -1 )
					{
						if( !this.m_oDeleteTransRule.Contains(sDeleteItem))
						{
							this.m_oDeleteTransRule.Add(sDeleteItem);
						}
					}
					else
					{
						int addedIndex = this.m_oAddedTransRule.IndexOf(sDeleteItem);
						if( addedIndex != -1 )
						{
							this.m_oAddedTransRule.RemoveAt(addedIndex);
						}
					}

					i_item.Remove();
					UpdateOrderNumber(0);
				}
			}
			else
			{
				MessageBox.Show(this, "Select rule that you want to delete ", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}			
		}

		/// <summary>
		/// Shared by the context menu New and the Add button; the child dialog gets this form and
		/// 0, and the call blocks until it closes.
		/// </summary>
		private void m_cmiAddRule_Click(object sender, System.EventArgs e)
		{
			SubTranslationPropertiesFrm subTransProp = new SubTranslationPropertiesFrm( this, 0);
			
			subTransProp.ShowDialog(this);
		}

		/// <summary>
		/// Opens the child dialog with 1 and the selected row's patterns; without a selection
		/// nothing happens and no warning is shown. Double-click does the same.
		/// </summary>
		private void m_cmiModify_Click(object sender, System.EventArgs e)
		{
			if( this.m_lvAddedTransRule.SelectedItems.Count > 0 )
			{
				SubTranslationPropertiesFrm subTransProp = new SubTranslationPropertiesFrm( this, 
																							1, 
																							this.m_lvAddedTransRule.SelectedItems[0].SubItems[1].Text,
																							this.m_lvAddedTransRule.SelectedItems[0].SubItems[2].Text);
				subTransProp.Text = "Modify Translation Rule";			
				subTransProp.ShowDialog(this);
			}
		}

		private void m_lvAddedTransRule_DoubleClick(object sender, System.EventArgs e)
		{
			if( this.m_lvAddedTransRule.SelectedItems.Count > 0 )
			{
				SubTranslationPropertiesFrm subTransProp = new SubTranslationPropertiesFrm( this, 
					1, 
					this.m_lvAddedTransRule.SelectedItems[0].SubItems[1].Text,
					this.m_lvAddedTransRule.SelectedItems[0].SubItems[2].Text);
				subTransProp.Text = "Modify Translation Rule";			
				subTransProp.ShowDialog(this);
			}
		}
	}


	/// <summary>
	/// Edits the key of one list item, stored as "calling/called" numbers, through a SetTranslation
	/// control.
	/// </summary>
	public class RoutingGroupTranslationRuleFrm : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		private weltedex.ui.component.SetTranslation m_oTranslation;
		private Button btnOk;
		private Button btnCancel;

		private MenuNode m_oServerNode = null;
		
		private ListObject m_oSelectedItem = null;

		public RoutingGroupTranslationRuleFrm(ListObject oSelectedItem, MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
			m_oSelectedItem = oSelectedItem;
			InitializeComponent();
			
			m_oTranslation.Init(m_oServerNode);
			m_oTranslation.Text = "Number Translation on Outgoing Call";

			// Splits the key on "/" and sets an id only for a non-empty part: "3/7" sets calling 3
			// and called 7, "/7" sets only called. A non-numeric part makes int.Parse throw out of
			// the constructor.
			string sText = m_oSelectedItem.GetKey();
			string[] args = sText.Split('/');

			if(args.Length > 0 && args[0].CompareTo("") != 0 )
			{
				m_oTranslation.CallingId = int.Parse(args[0].ToString());
			}

			if(args.Length > 1 && args[1].CompareTo("") != 0 )
			{
				m_oTranslation.CalledId = int.Parse(args[1].ToString());
			}
		}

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
		private void InitializeComponent()
		{
			this.m_oTranslation = new weltedex.ui.component.SetTranslation();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_oTranslation
			// 
			this.m_oTranslation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.m_oTranslation.Location = new System.Drawing.Point(24, 16);
			this.m_oTranslation.Name = "m_oTranslation";
			this.m_oTranslation.Size = new System.Drawing.Size(328, 88);
			this.m_oTranslation.TabIndex = 0;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOk.Location = new System.Drawing.Point(104, 128);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(184, 128);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// RoutingGroupTranslationRuleFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(368, 165);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.m_oTranslation);
			this.Name = "RoutingGroupTranslationRuleFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Routing Group - Translation Rule";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Maps an id of -1 to an empty part and writes the key back, so calling -1 with called 5
		/// becomes "/5". DialogResult OK lets the caller see the key was updated; Cancel leaves it
		/// untouched.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			string sCalled = "";
			string sCalling = "";

			if( m_oTranslation.CalledId != -1)
			{
				sCalled = m_oTranslation.CalledId.ToString();
			}
			if( m_oTranslation.CallingId != -1 )
			{
				sCalling = m_oTranslation.CallingId.ToString();
			}
			debug.DebugView.Debug.println("calling=" + sCalling + ", called=" + sCalled );

			m_oSelectedItem.SetKey(sCalling+"/"+sCalled);
			
			this.DialogResult = DialogResult.OK;
			this.Close();		
		}
	}
}
