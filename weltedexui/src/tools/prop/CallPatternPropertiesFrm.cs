/*
 * Edits one call pattern entry stored under the server node's directory connection. The entry has
 * a name, an optional description and a list of numeric patterns. The first constructor opens an
 * empty form for adding, and the second loads the entry at a path for modifying. Pattern values
 * are typed into a text box and moved into the list with Add or Delete. Picking a list item copies
 * it back into the text box, so Add then replaces it. OK validates the input, builds a table of
 * attributes, and either creates the entry or writes the changes. It then updates the owning
 * CallPatternFrm's list and closes the form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.share.control;



namespace weltedex.ui.tools.prop
{
	/// <summary>
	/// Summary description for CallPatternPropertiesFrm.
	/// </summary>
	public class CallPatternPropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// These are the values for the caller-supplied mode kept in m_nContentType, and only that
		/// field picks the create or update branch in btOk_Click.
		/// </summary>
		public const int			CT_ADD			= 0;
		public const int			CT_MODIFY		= 1;

		private CallPatternFrm		m_oCallPatternFrm;
		private weltedex.share.MenuNode	m_oServerNode;
		/// <summary>
		/// This is separate from m_nContentType. Only the path constructor sets it to ctModify, and
		/// it decides whether emptied fields are sent as attribute deletions or left out.
		/// </summary>
		private weltedex.comm.ContentType m_oContentType = weltedex.comm.ContentType.ctAdd;
		private string				m_sCurrentPath = "";
		/// <summary>
		/// Holds the tag read from an existing entry, or the tag assigned when btOk_Click creates a
		/// new entry.
		/// </summary>
		private string				m_sCmatTag = "";
		private int					m_nContentType			;
		/// <summary>
		/// Holds the name loaded from the entry, and stays empty when adding. IsValidateInputField
		/// skips the duplicate-name lookup while the typed name still equals it.
		/// </summary>
		private string				m_sOldName = "";
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private weltedex.share.control.CTextBox tbCallPatternName;
		private weltedex.share.control.CTextBox tbCallPatternVal;
		private System.Windows.Forms.Button btAdd;
		private System.Windows.Forms.Button btDelete;
		private System.Windows.Forms.Label label8;
		private weltedex.share.control.CListBox lstRoutingFilterPattern;
		private weltedex.share.control.CTextBox tbCallPatternDesc;
		private System.Windows.Forms.Button btOk;
		private System.Windows.Forms.Button btCancel;
		

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CallPatternPropertiesFrm(CallPatternFrm oFrame, weltedex.share.MenuNode oServerNode, int nContentType)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
						
			m_oServerNode	= oServerNode;
			m_nContentType	= nContentType;

			m_oCallPatternFrm = oFrame;
			LoadCallPatternList();

			lstRoutingFilterPattern.addedItems();
		}

		/// <summary>
		/// Loads the entry at sPath into the controls. Any failure while reading is shown in a
		/// message box, and the form stays usable with whatever fields were filled before the
		/// error.
		/// </summary>
		public CallPatternPropertiesFrm(CallPatternFrm oFrame, weltedex.share.MenuNode oServerNode, string sPath, int nContentType)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_oServerNode	= oServerNode;
			m_nContentType	= nContentType;

			m_oCallPatternFrm = oFrame;
			m_sCurrentPath = sPath;
			try
			{
				System.Collections.Hashtable oHashTable;
				m_oContentType = weltedex.comm.ContentType.ctModify;
				oHashTable = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.getProperty(sPath);
				if(oHashTable.ContainsKey("cn"))
				{
					tbCallPatternName.Text = ((weltedex.ldap.CAttribute)oHashTable["cn"]).Value;
					m_sOldName = tbCallPatternName.Text;
				}

				if(oHashTable.ContainsKey("description"))
				{
					tbCallPatternDesc.Text = ((weltedex.ldap.CAttribute)oHashTable["description"]).Value;
				}

				// This attribute is multi-valued, and each value becomes one list row in stored
				// order.
				if(oHashTable.ContainsKey("apatCPattern"))
				{
					System.Collections.ArrayList arrCPattern;
					arrCPattern = ((weltedex.ldap.CAttribute)oHashTable["apatCPattern"]).getValues();
					for(int i = 0;i<arrCPattern.Count;i++)
					{
						lstRoutingFilterPattern.Items.Add((string)arrCPattern[i]);
					}
				}
		
				if(oHashTable.ContainsKey("apatTag"))
				{
					m_sCmatTag = ((weltedex.ldap.CAttribute)oHashTable["apatTag"]).Value;
				}
				lstRoutingFilterPattern.addedItems();
			}
			catch(System.Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
			

		}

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
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label8 = new System.Windows.Forms.Label();
			this.lstRoutingFilterPattern = new weltedex.share.control.CListBox();
			this.btDelete = new System.Windows.Forms.Button();
			this.btAdd = new System.Windows.Forms.Button();
			this.tbCallPatternVal = new weltedex.share.control.CTextBox();
			this.tbCallPatternName = new weltedex.share.control.CTextBox();
			this.tbCallPatternDesc = new weltedex.share.control.CTextBox();
			this.btOk = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(17, 52);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 23);
			this.label2.TabIndex = 28;
			this.label2.Text = "Description";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 27);
			this.label1.TabIndex = 27;
			this.label1.Text = "Call Pattern Name";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label8,
																					this.lstRoutingFilterPattern,
																					this.btDelete,
																					this.btAdd,
																					this.tbCallPatternVal});
			this.groupBox1.Location = new System.Drawing.Point(16, 88);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(248, 224);
			this.groupBox1.TabIndex = 29;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Call Patterns";
			// 
			// label8
			// 
			this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label8.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.label8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label8.ForeColor = System.Drawing.Color.White;
			this.label8.Location = new System.Drawing.Point(24, 100);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(200, 17);
			this.label8.TabIndex = 8;
			this.label8.Text = "Call Patterns";
			// 
			// lstRoutingFilterPattern
			// 
			this.lstRoutingFilterPattern.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lstRoutingFilterPattern.ItemHeight = 12;
			this.lstRoutingFilterPattern.Location = new System.Drawing.Point(24, 116);
			this.lstRoutingFilterPattern.Name = "lstRoutingFilterPattern";
			this.lstRoutingFilterPattern.Size = new System.Drawing.Size(200, 88);
			this.lstRoutingFilterPattern.TabIndex = 7;
			this.lstRoutingFilterPattern.SelectedIndexChanged += new System.EventHandler(this.lstRoutingFilterPattern_SelectedIndexChanged);
			// 
			// btDelete
			// 
			this.btDelete.Location = new System.Drawing.Point(128, 64);
			this.btDelete.Name = "btDelete";
			this.btDelete.Size = new System.Drawing.Size(64, 23);
			this.btDelete.TabIndex = 2;
			this.btDelete.Text = "Delete";
			this.btDelete.Click += new System.EventHandler(this.btDelete_Click);
			// 
			// btAdd
			// 
			this.btAdd.Location = new System.Drawing.Point(54, 64);
			this.btAdd.Name = "btAdd";
			this.btAdd.Size = new System.Drawing.Size(64, 23);
			this.btAdd.TabIndex = 1;
			this.btAdd.Text = "Add";
			this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
			// 
			// tbCallPatternVal
			// 
			this.tbCallPatternVal.Location = new System.Drawing.Point(24, 30);
			this.tbCallPatternVal.Name = "tbCallPatternVal";
			this.tbCallPatternVal.Size = new System.Drawing.Size(200, 21);
			this.tbCallPatternVal.TabIndex = 0;
			this.tbCallPatternVal.Text = "";
			// 
			// tbCallPatternName
			// 
			this.tbCallPatternName.Location = new System.Drawing.Point(137, 20);
			this.tbCallPatternName.Name = "tbCallPatternName";
			this.tbCallPatternName.Size = new System.Drawing.Size(127, 21);
			this.tbCallPatternName.TabIndex = 30;
			this.tbCallPatternName.Text = "";
			// 
			// tbCallPatternDesc
			// 
			this.tbCallPatternDesc.Location = new System.Drawing.Point(137, 51);
			this.tbCallPatternDesc.Name = "tbCallPatternDesc";
			this.tbCallPatternDesc.Size = new System.Drawing.Size(127, 21);
			this.tbCallPatternDesc.TabIndex = 31;
			this.tbCallPatternDesc.Text = "";
			// 
			// btOk
			// 
			this.btOk.Location = new System.Drawing.Point(60, 320);
			this.btOk.Name = "btOk";
			this.btOk.TabIndex = 32;
			this.btOk.Text = "OK";
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// btCancel
			// 
			this.btCancel.Location = new System.Drawing.Point(145, 320);
			this.btCancel.Name = "btCancel";
			this.btCancel.TabIndex = 33;
			this.btCancel.Text = "Cancel";
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// CallPatternPropertiesFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(280, 358);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btCancel,
																		  this.btOk,
																		  this.tbCallPatternDesc,
																		  this.tbCallPatternName,
																		  this.groupBox1,
																		  this.label2,
																		  this.label1});
			this.Name = "CallPatternPropertiesFrm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Call Pattern Properties";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		private void LoadCallPatternList()
		{

		}
		/// <summary>
		/// Accepts only a non-empty value that Common.IsNumeric accepts. If a list item is
		/// selected, the new value is appended and the selected item is removed, so an edited
		/// pattern moves to the end of the list. With no selection the value is simply appended.
		/// </summary>
		private void btAdd_Click(object sender, System.EventArgs e)
		{
			if(tbCallPatternVal.Text.Length == 0)
			{
				MessageBox.Show(this,"Please enter to call pattern!","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			if(!weltedex.comm.Common.IsNumeric(tbCallPatternVal.Text))
			{
				MessageBox.Show(this,"Please only enter the number.","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			if(lstRoutingFilterPattern.SelectedIndex >= 0)
			{
				lstRoutingFilterPattern.Items.Add(tbCallPatternVal.Text);
				lstRoutingFilterPattern.Items.Remove(lstRoutingFilterPattern.SelectedItem);
				tbCallPatternVal.Text = "";
				tbCallPatternVal.Focus();
			}
			else
			{
				lstRoutingFilterPattern.Items.Add(tbCallPatternVal.Text);
				tbCallPatternVal.Text = "";
				tbCallPatternVal.Focus();
			}
		}

		private void btDelete_Click(object sender, System.EventArgs e)
		{
			if(lstRoutingFilterPattern.SelectedIndex < 0 )
			{
				MessageBox.Show(this,"Select to call pattern!","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}	
			// Clearing the text box matters because selecting the item had copied its value there.
			lstRoutingFilterPattern.Items.Remove(lstRoutingFilterPattern.SelectedItem);
			tbCallPatternVal.Text = "";
		}

		/// <summary>
		/// Includes the name and description only where Common.isUpdateAttribute returns true. In
		/// modify mode an emptied name or description is sent as amtDelete instead of being left
		/// out, and the same applies to an empty pattern list.
		/// </summary>
		private void btOk_Click(object sender, System.EventArgs e)
		{
			System.Collections.Hashtable oAttributeAll;
			weltedex.share.MnmItem			 wListItem;
			if(IsValidateInputField())
			{
				oAttributeAll  = new System.Collections.Hashtable();
				if(weltedex.comm.Common.isUpdateAttribute(m_oContentType,tbCallPatternName))
				{
					if(tbCallPatternName.Text.Length > 0)
					{
						oAttributeAll.Add("cn",new weltedex.ldap.CAttribute("cn",tbCallPatternName.Text,false));
					}
					else if(m_oContentType == weltedex.comm.ContentType.ctModify)
					{
						oAttributeAll.Add("cn",new weltedex.ldap.CAttribute("cn",weltedex.ldap.LdapModificationType.amtDelete));
					}
				}
				if(weltedex.comm.Common.isUpdateAttribute(m_oContentType , tbCallPatternDesc))
				{
					if(tbCallPatternDesc.Text.Length > 0)
					{
						oAttributeAll.Add("description",new weltedex.ldap.CAttribute("description",tbCallPatternDesc.Text,false));
					}
					else if(m_oContentType == weltedex.comm.ContentType.ctModify)
					{
						oAttributeAll.Add("description",new weltedex.ldap.CAttribute("description",weltedex.ldap.LdapModificationType.amtDelete));
					}
				}

				// Builds both the value list stored in apatCPattern and a display string for the
				// parent list; for example, rows "100" and "200" give "100, 200".
				System.Collections.ArrayList oCPattern = new System.Collections.ArrayList();
				System.Text.StringBuilder sbCPattern = new System.Text.StringBuilder();
				for(int i = 0 ; i < lstRoutingFilterPattern.Items.Count ; i ++)
				{
					if(i != 0)
					{
						sbCPattern.Append(", ");
					}
					sbCPattern.Append(lstRoutingFilterPattern.Items[i].ToString());
					oCPattern.Add(lstRoutingFilterPattern.Items[i].ToString());
				}

				if(oCPattern.Count > 0)
				{
					oAttributeAll.Add("apatCPattern",new weltedex.ldap.CAttribute("apatCPattern",oCPattern,false));
				}
				else if(m_oContentType == weltedex.comm.ContentType.ctModify)
				{
					oAttributeAll.Add("apatCPattern",new weltedex.ldap.CAttribute("apatCPattern",weltedex.ldap.LdapModificationType.amtDelete));
				}
				
				// On the create path, a tag is obtained from getUid under the call pattern path
				// and the entry is created. The form then switches to modify mode with the new DN,
				// so a later save would update this entry instead of creating another.
				if(m_nContentType == CT_ADD)
				{
					try
					{
						String strTag	= ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.getUid(weltedex.comm.Common.PATH_CALL_PATTERN, "(apatTag=*)" , "apatTag");
						oAttributeAll.Add("apatTag", new weltedex.ldap.CAttribute("apatTag",strTag,true));
						weltedex.ldap.CLdapEntry oEntry = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.createCommonEntry(weltedex.comm.Common.PATH_CALL_PATTERN, "apatTag", strTag, "apocCPattern",oAttributeAll);
						m_nContentType		= CT_MODIFY;
						m_sCurrentPath		= oEntry.getDn();
						m_sCmatTag			= strTag;
						String [] strArray = new String [4];
						// The row number in the parent list is its current count plus one; for
						// example, three existing rows give "4".
						strArray[0] = (m_oCallPatternFrm.GetListControl().Items.Count + 1).ToString();
						strArray[1] = tbCallPatternName.Text ;
						strArray[2] = sbCPattern.ToString();
						strArray[3] = tbCallPatternDesc.Text;
						m_oCallPatternFrm.GetListControl().Items.Add(new weltedex.share.MnmItem(strArray , oEntry));
						this.Close();
					}
					catch(System.Exception ex)
					{
						MessageBox.Show(ex.ToString());
					}

					
				}
				else if(m_nContentType == CT_MODIFY)
				{
					try
					{
						((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath,oAttributeAll);
						// Updates the parent list's first selected row in place, so the parent
						// must still have the edited row selected. Sub-items 1 to 3 match the
						// columns filled on create.
						wListItem = (weltedex.share.MnmItem)m_oCallPatternFrm.GetListControl().SelectedItems[0];
						wListItem.SubItems[1].Text = tbCallPatternName.Text;
						wListItem.SubItems[2].Text = sbCPattern.ToString();
						wListItem.SubItems[3].Text = tbCallPatternDesc.Text;
						this.Close();
					}
					catch(System.Exception ex)
					{
						MessageBox.Show(ex.ToString());
					}
				}

			}

		}
		/// <summary>
		/// Requires a name and at least one pattern. The duplicate-name lookup runs only when the
		/// name differs from m_sOldName, so re-saving an entry under its own name passes.
		/// </summary>
		private bool IsValidateInputField()
		{
			if(tbCallPatternName.Text.Length == 0)
			{
				MessageBox.Show(this,"Please enter to call pattern name.","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				tbCallPatternName.Focus();
				return false;
			}
			if(lstRoutingFilterPattern.Items.Count == 0)
			{
				MessageBox.Show(this,"Please enter to call pattern.","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				tbCallPatternVal.Focus();
				return false;
			}
			if(m_sOldName.CompareTo(tbCallPatternName.Text) != 0 && weltedex.comm.Common.IsDuplicateName(((weltedex.comm.DServer)m_oServerNode.DS).Ldap,weltedex.comm.Common.PATH_CALL_PATTERN,"cn",tbCallPatternName.Text))
			{
				MessageBox.Show(this,"Already exist same name '"+tbCallPatternName.Text+"'.","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				tbCallPatternName.Focus();
				return false;
			}
			return true;
		}
		private void btCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		private void lstRoutingFilterPattern_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Copies the picked value into the text box so that btAdd_Click can replace it.
			if(lstRoutingFilterPattern.SelectedItem != null)
			{
				tbCallPatternVal.Text = lstRoutingFilterPattern.Items[lstRoutingFilterPattern.SelectedIndex].ToString();
			}
		}
	}
}
