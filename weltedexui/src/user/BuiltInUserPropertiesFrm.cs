/*
 * Shows a dialog for adding or editing a built-in administrator account stored in LDAP. The
 * two-argument constructor builds an add form, and the path constructor chains to it, switches to
 * modify mode and fills the fields from the entry at that path. On Ok, IsValidate checks the input
 * and btnOk_Click builds a table of attributes to write. In add mode it creates a new entry and
 * appends a row to the owner's list; in modify mode it writes the entry and refreshes the selected
 * row. After either write it sends CLI commands through updateCm to every CM connection of the
 * server node.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using weltedex.comm;
using weltedex.debug;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.sscp;
using weltedex.sscp.provider;

namespace weltedex.ui.user 
{
	/// <summary>
	/// Summary description for BuiltInUserPropertiesFrm.
	/// </summary>
	public class BuiltInUserPropertiesFrm : System.Windows.Forms.Form
	{
		#region instance variables

		/// <summary>
		/// Owning frame, used for its list control and to turn a level id into display text.
		/// </summary>
		private AdministratorFrm m_frame;

		private MenuNode m_oServerNode;

		/// <summary>
		/// Starts as ctAdd; only the path constructor sets ctModify, which skips the duplicate-id
		/// check, enables the root CLI push and makes Ok update the entry instead of creating one.
		/// </summary>
		private ContentType m_oContentType = ContentType.ctAdd;

		/// <summary>
		/// LDAP path of the edited entry; stays empty in add mode and is used for both reading and
		/// writing in modify mode.
		/// </summary>
		private string m_sUserPath = "";
		#endregion
		
		#region controls
		private CTextBox tbUserPassword;
		private CTextBox tbDescription;
		private System.Windows.Forms.Label lbUserPassword;
		private System.Windows.Forms.Label lbDescription;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private CTextBox tbUserId;
		private System.Windows.Forms.Label lbUserId;
		private System.Windows.Forms.Label label1;
		private CComboBox cbLevel;
		private System.Windows.Forms.Label label2;
		private CTextBox tbUserName;
		#endregion

		private System.ComponentModel.Container components = null;

		#region constructor

		public BuiltInUserPropertiesFrm(AdministratorFrm frame, MenuNode oServerNode)
		{
			try
			{
				m_frame = frame;
				m_oServerNode = oServerNode;

				InitializeComponent();
				
				// Must run after InitializeComponent creates cbLevel; leaves Administrator
				// selected as the default level.
				initCombo();
				
				this.Text = "Add Administrator";
			}
			catch(System.Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Chains to the add constructor first, so the combo is already filled when the stored
		/// level is matched below.
		/// </summary>
		public BuiltInUserPropertiesFrm(AdministratorFrm frame, MenuNode oServerNode, string sPath) : this(frame, oServerNode)
		{
			try
			{
				m_sUserPath = sPath;
				m_oContentType = ContentType.ctModify;
				
				this.Text = "Administrator Properties";
	
				// The id can't be edited in modify mode; in add mode it supplies the cn naming
				// value of the new entry.
				tbUserId.ReadOnly = true;
				// Each attribute is copied only if present, so a missing one leaves its field
				// empty.
				Hashtable oTable = ((DServer)m_oServerNode.DS).Ldap.getProperty(m_sUserPath);
				if(oTable.ContainsKey("cn"))
				{
					tbUserId.Text = ((CAttribute)oTable["cn"]).Value;
				}
				if(oTable.ContainsKey("sn"))
				{
					tbUserName.Text = ((CAttribute)oTable["sn"]).Value;
				}
				if(oTable.ContainsKey("userPassword"))
				{
					tbUserPassword.Text = ((CAttribute)oTable["userPassword"]).Value;
				}
				if(oTable.ContainsKey("description"))
				{
					tbDescription.Text = ((CAttribute)oTable["description"]).Value;
				}
				if(oTable.ContainsKey("apatUserLevel"))
				{
					// Int32.Parse throws on a non-numeric value, which propagates out of the
					// constructor; if the id matches no item, e.g. 5, the loop finds nothing and
					// Administrator stays selected.
					int nLevelID = Int32.Parse(((CAttribute)oTable["apatUserLevel"]).Value);
					for(int i=0; i<cbLevel.Items.Count; i++)
					{
						ListObject oItem = (ListObject)cbLevel.Items[i];
						if(oItem.GetId() == nLevelID)
						{
							cbLevel.SelectedIndex = i;
							break;
						}
					}
				}

				tbUserPassword.Focus();
			}
			catch(System.Exception ex)
			{
				throw ex;
			}
		}

		#endregion

		#region Dispose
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tbUserPassword = new weltedex.share.control.CTextBox();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.lbUserPassword = new System.Windows.Forms.Label();
			this.lbDescription = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.tbUserId = new weltedex.share.control.CTextBox();
			this.lbUserId = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.cbLevel = new weltedex.share.control.CComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tbUserName = new weltedex.share.control.CTextBox();
			this.SuspendLayout();
			// 
			// tbUserPassword
			// 
			this.tbUserPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbUserPassword.Location = new System.Drawing.Point(120, 88);
			this.tbUserPassword.Name = "tbUserPassword";
			this.tbUserPassword.PasswordChar = '*';
			this.tbUserPassword.Size = new System.Drawing.Size(208, 21);
			this.tbUserPassword.TabIndex = 3;
			// 
			// tbDescription
			// 
			this.tbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbDescription.Location = new System.Drawing.Point(120, 40);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(208, 21);
			this.tbDescription.TabIndex = 1;
			// 
			// lbUserPassword
			// 
			this.lbUserPassword.AutoSize = true;
			this.lbUserPassword.Location = new System.Drawing.Point(24, 92);
			this.lbUserPassword.Name = "lbUserPassword";
			this.lbUserPassword.Size = new System.Drawing.Size(62, 12);
			this.lbUserPassword.TabIndex = 16;
			this.lbUserPassword.Text = "Password";
			// 
			// lbDescription
			// 
			this.lbDescription.AutoSize = true;
			this.lbDescription.Location = new System.Drawing.Point(24, 44);
			this.lbDescription.Name = "lbDescription";
			this.lbDescription.Size = new System.Drawing.Size(68, 12);
			this.lbDescription.TabIndex = 14;
			this.lbDescription.Text = "Description";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(181, 160);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 18;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(101, 160);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 17;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// tbUserId
			// 
			this.tbUserId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbUserId.Location = new System.Drawing.Point(120, 64);
			this.tbUserId.Name = "tbUserId";
			this.tbUserId.Size = new System.Drawing.Size(208, 21);
			this.tbUserId.TabIndex = 2;
			// 
			// lbUserId
			// 
			this.lbUserId.AutoSize = true;
			this.lbUserId.Location = new System.Drawing.Point(24, 68);
			this.lbUserId.Name = "lbUserId";
			this.lbUserId.Size = new System.Drawing.Size(16, 12);
			this.lbUserId.TabIndex = 15;
			this.lbUserId.Text = "ID";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 116);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 12);
			this.label1.TabIndex = 14;
			this.label1.Text = "Level";
			// 
			// cbLevel
			// 
			this.cbLevel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbLevel.FormattingEnabled = true;
			this.cbLevel.Location = new System.Drawing.Point(120, 112);
			this.cbLevel.Name = "cbLevel";
			this.cbLevel.Size = new System.Drawing.Size(208, 20);
			this.cbLevel.TabIndex = 10;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(24, 21);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(69, 12);
			this.label2.TabIndex = 15;
			this.label2.Text = "User Name";
			// 
			// tbUserName
			// 
			this.tbUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbUserName.Location = new System.Drawing.Point(120, 17);
			this.tbUserName.Name = "tbUserName";
			this.tbUserName.Size = new System.Drawing.Size(208, 21);
			this.tbUserName.TabIndex = 0;
			// 
			// BuiltInUserPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(362, 200);
			this.Controls.Add(this.cbLevel);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tbUserPassword);
			this.Controls.Add(this.tbUserName);
			this.Controls.Add(this.tbUserId);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lbUserPassword);
			this.Controls.Add(this.lbUserId);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lbDescription);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BuiltInUserPropertiesFrm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Administrator Properties";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region initiate/activate
		/*
		*	Level ComboBox에 Add
		*/
		private void initCombo()
		{			
			cbLevel.Items.Clear();
			cbLevel.Items.Add(new ListObject(1, "Administrator"));
			cbLevel.Items.Add(new ListObject(2, "Operator"));
			cbLevel.Items.Add(new ListObject(3, "Monitor"));

			cbLevel.SelectedIndex = 0;
		}
		#endregion

		#region Action event 
		/// <summary>
		/// Checks fields in order and stops at the first failure with a warning; only the user name
		/// field receives focus.
		/// </summary>
		private bool IsValidate()
		{
			try
			{
				if(tbUserName.Text.Length == 0)
				{
					tbUserName.Focus();
					System.Windows.Forms.MessageBox.Show(this, "Please enter user name", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					return false;
				}
				if(tbUserId.Text.Length == 0)
				{
					System.Windows.Forms.MessageBox.Show(this, "Please enter user id", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					return false;
				}
				if(m_oContentType == ContentType.ctAdd)
				{
					if(Common.IsInUseBuiltInUserId(((DServer)m_oServerNode.DS).Ldap, tbUserId.Text))
					{
						System.Windows.Forms.MessageBox.Show(this, "Already registered user Id.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						return false;
					}
				}

				if(Common.IsSpecificChar(tbUserId.Text))
				{
					System.Windows.Forms.MessageBox.Show(this, "User Id can't contain specific character.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					return false;
				}

				if(tbUserPassword.Text.Length == 0)
				{
					System.Windows.Forms.MessageBox.Show(this, "Please enter user password", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					return false;
				}

				// In modify mode the root password is spliced into a space-separated CLI command
				// in btnOk_Click, so e.g. "ab c" is rejected because the space would split the
				// argument.
				if(m_oContentType == ContentType.ctModify && tbUserId.Text.CompareTo("root") == 0 && hasCliSeparator(tbUserPassword.Text))
				{
					System.Windows.Forms.MessageBox.Show(this, "Password can't contain spaces or control characters.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					return false;
				}

				return true;
			}
			catch(System.Exception ex)
			{
				throw ex;
			}
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(IsValidate())
				{
					// If Common.isChangedControl reports no change, the form closes without
					// writing and without setting DialogResult.OK.
					if(!Common.isChangedControl(this)) 
					{
						this.Close(); 
						return;
					}
					Hashtable table = new Hashtable();
					// Each attribute goes into the table only when Common.isUpdateAttribute
					// approves it for the current mode and control.
					if(Common.isUpdateAttribute(m_oContentType, tbUserId)) table.Add("cn", new CAttribute("cn", tbUserId.Text, true));
					if(Common.isUpdateAttribute(m_oContentType, tbUserName)) table.Add("sn", new CAttribute("sn", tbUserName.Text, true));
					if(Common.isUpdateAttribute(m_oContentType, tbUserPassword)) table.Add("userPassword", new CAttribute("userPassword", tbUserPassword.Text, true));
					if(Common.isUpdateAttribute(m_oContentType, tbDescription))
					{
						// A non-empty description is written; an empty one becomes a delete when
						// modifying and is left out entirely when adding.
						if(tbDescription.Text.Length > 0)
						{
							table.Add("description", new CAttribute("description", tbDescription.Text, false));
						}
						else if(m_oContentType == ContentType.ctModify)
						{
							table.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
						}
					}

					ListObject oItem = (ListObject)cbLevel.SelectedItem;
					if(Common.isUpdateAttribute(m_oContentType, cbLevel)) table.Add("apatUserLevel", new CAttribute("apatUserLevel", oItem.GetId().ToString(), false));

					if(m_oContentType == ContentType.ctAdd)
					{
						// Creates the entry under DN_BUILT_IN_USER with cn set to the id, then
						// appends a list row whose four columns follow the same order the modify
						// branch updates.
						CLdapEntry oEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.DN_BUILT_IN_USER, "cn", tbUserId.Text, "apocUser", table);
						oEntry.m_nEntryType = 0;

						string[] cols = new string[4];
						cols[0] = tbUserName.Text;
						cols[1] = tbUserId.Text;
						cols[2] = m_frame.getUserLevel(oItem.GetId());
						cols[3] = tbDescription.Text;

						MnmItem item = new MnmItem(cols, 0, oEntry);
						m_frame.getListControl().Items.Add(item);
					}
					else
					{
						// Root is pushed to the CM connections before the LDAP write. Level id 2
						// maps to operator, 3 to user and anything else to administrator; e.g.
						// Monitor with password pw sends "user root password pw user".
						if(tbUserId.Text.CompareTo("root") == 0)	// CMS강제적용
						{
							string sLevel = "administrator";
							switch(oItem.GetId())
							{
								case 2:
									sLevel = "operator";
									break;
								case 3:
									sLevel = "user";
									break;
							}

							string[] msg = {	"con t",
												"user root password " + tbUserPassword.Text + " " + sLevel,
												"write"};		// scripting command

							updateCm(msg);
						}
						
						((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sUserPath , table);

						// Updates the first selected row of the owner's list as the edited row;
						// with no selection only LDAP changes.
						if(m_frame.getListControl().SelectedItems.Count > 0)
						{
							MnmItem selectedItem = (MnmItem)m_frame.getListControl().SelectedItems[0];
							selectedItem.SubItems[0].Text = tbUserName.Text;
							selectedItem.SubItems[1].Text = tbUserId.Text;
							selectedItem.SubItems[2].Text = m_frame.getUserLevel(oItem.GetId());
							selectedItem.SubItems[3].Text = tbDescription.Text;
						}
					}
			
					// Sent after both add and modify, so every CM connection gets the admin reload
					// command.
					string[] sCli = {		"con t",
											"ldapclient", 
											"admin reload"};		// scripting command

					updateCm(sCli);

					DialogResult = DialogResult.OK;
					this.Close();
				}
			}
			catch(System.Exception ex)
			{
				// Any failure is logged and shown and the form stays open; steps already done,
				// such as a CLI push or an LDAP write, are not undone.
				DebugView.Debug.println(ex.ToString());
				System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Returns true at the first whitespace or control character and false for an empty string;
		/// e.g. "pass\tword" is true because of the tab.
		/// </summary>
		private static bool hasCliSeparator(string sValue)
		{
			foreach(char c in sValue)
			{
				if(char.IsWhiteSpace(c) || char.IsControl(c)) return true;
			}
			return false;
		}

		/// <summary>
		/// Sends the command lines to each CM connection; an error on one is logged and the loop
		/// goes on, while an error fetching the connection list is rethrown to btnOk_Click.
		/// </summary>
		private void updateCm(string[] sCli)
		{
			try
			{
				SscpCmProvider[] oCmProviders = ((DServer)m_oServerNode.DS).SscpConnector.getCmSscpConnections();
				for (int i = 0; i < oCmProviders.Length; i++)
				{
					try
					{
						oCmProviders[i].beginSendCli(sCli);
					}
					catch(System.Exception ex)
					{
						DebugView.Debug.println(ex.ToString());
					}
				}
			}
			catch(System.Exception ex)
			{
				throw ex;
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion
	}
}
