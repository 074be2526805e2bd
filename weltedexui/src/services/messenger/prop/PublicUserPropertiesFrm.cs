/*
 * Builds an attribute table from the dialog's text boxes and either creates a new directory entry
 * or writes the changes to an existing one, depending on which constructor ran. After a successful
 * write it refreshes the parent list row and updates the last-modified marker under
 * Common.PATH_MESSENGER_OUT_COMMON. The four-argument constructor switches to modify mode and
 * preloads the boxes from the entry at sUserDn. btnOk_Click validates the name first, then
 * delegates each optional field to PutValue before writing.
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
using static weltedex.debug.DebugView;

namespace weltedex.ui.services.messenger.prop
{
	/// <summary>
	/// Dialog for adding or editing one contact of the public common directory: an inetOrgPerson
	/// "cn=&lt;name&gt;" (spaces as Common.SPACE, as organization names are stored) under the
	/// organization being browsed, with sn (the name the list shows), description,
	/// telephoneNumber, mobile and mail.
	/// </summary>
	public class PublicUserPropertiesFrm : System.Windows.Forms.Form
	{
		private PublicCommonDirectoryFrm m_oFrame;
		private MenuNode m_oServerNode;
		/// <summary>
		/// Starts in add mode, and only the four-argument constructor switches it to ctModify.
		/// PutValue and btnOk_Click branch on this value.
		/// </summary>
		private ContentType m_oContentType = ContentType.ctAdd;
		private string m_sCurrentDnPath;
		/// <summary>
		/// DN of the entry being edited. It stays empty in add mode and is read only by the modify
		/// branch of btnOk_Click.
		/// </summary>
		private string m_sUserDn = "";
		private CTextBox tbName;
		private CTextBox tbDescription;
		private CTextBox tbTelephone;
		private CTextBox tbMobile;
		private CTextBox tbEmail;
		private System.Windows.Forms.Label lbName;
		private System.Windows.Forms.Label lbDescription;
		private System.Windows.Forms.Label lbTelephone;
		private System.Windows.Forms.Label lbMobile;
		private System.Windows.Forms.Label lbEmail;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Add-mode constructor. sCurrentDnPath is the parent DN where the new entry is created and
		/// where duplicate names are checked. If oFrame is null, saving touches no list row.
		/// </summary>
		public PublicUserPropertiesFrm(PublicCommonDirectoryFrm oFrame, MenuNode oServerNode, string sCurrentDnPath)
		{
			m_oFrame = oFrame;
			m_oServerNode = oServerNode;
			m_sCurrentDnPath = sCurrentDnPath;
			InitializeComponent();
		}

		/// <summary>
		/// Runs the add constructor first so the controls exist before they are filled. Name is
		/// read-only because the modify branch never writes sn or renames the entry.
		/// </summary>
		public PublicUserPropertiesFrm(PublicCommonDirectoryFrm oFrame, MenuNode oServerNode, string sCurrentDnPath, string sUserDn) : this(oFrame, oServerNode, sCurrentDnPath)
		{
			m_oContentType = ContentType.ctModify;
			m_sUserDn = sUserDn;
			this.Text = "Public User Properties";
			tbName.ReadOnly = true;
			try
			{
				// Attributes absent from the entry leave their boxes empty. If the read fails, the
				// dialog only warns and stays open with whatever was loaded.
				Hashtable oUser = ((DServer)m_oServerNode.DS).Ldap.getProperty(sUserDn);
				if (oUser.ContainsKey("sn")) tbName.Text = ((CAttribute)oUser["sn"]).Value;
				if (oUser.ContainsKey("description")) tbDescription.Text = ((CAttribute)oUser["description"]).Value;
				if (oUser.ContainsKey("telephoneNumber")) tbTelephone.Text = ((CAttribute)oUser["telephoneNumber"]).Value;
				if (oUser.ContainsKey("mobile")) tbMobile.Text = ((CAttribute)oUser["mobile"]).Value;
				if (oUser.ContainsKey("mail")) tbEmail.Text = ((CAttribute)oUser["mail"]).Value;
			}
			catch (Exception ex)
			{
				Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Stop);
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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.tbName = new weltedex.share.control.CTextBox();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.tbTelephone = new weltedex.share.control.CTextBox();
			this.tbMobile = new weltedex.share.control.CTextBox();
			this.tbEmail = new weltedex.share.control.CTextBox();
			this.lbName = new System.Windows.Forms.Label();
			this.lbDescription = new System.Windows.Forms.Label();
			this.lbTelephone = new System.Windows.Forms.Label();
			this.lbMobile = new System.Windows.Forms.Label();
			this.lbEmail = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbName
			// 
			this.lbName.Location = new System.Drawing.Point(16, 20);
			this.lbName.Size = new System.Drawing.Size(104, 16);
			this.lbName.Text = "Name";
			// 
			// tbName
			// 
			this.tbName.Location = new System.Drawing.Point(128, 16);
			this.tbName.Size = new System.Drawing.Size(224, 21);
			this.tbName.TabIndex = 0;
			// 
			// lbDescription
			// 
			this.lbDescription.Location = new System.Drawing.Point(16, 48);
			this.lbDescription.Size = new System.Drawing.Size(104, 16);
			this.lbDescription.Text = "Description";
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(128, 44);
			this.tbDescription.Size = new System.Drawing.Size(224, 21);
			this.tbDescription.TabIndex = 1;
			// 
			// lbTelephone
			// 
			this.lbTelephone.Location = new System.Drawing.Point(16, 76);
			this.lbTelephone.Size = new System.Drawing.Size(104, 16);
			this.lbTelephone.Text = "Telephone";
			// 
			// tbTelephone
			// 
			this.tbTelephone.Location = new System.Drawing.Point(128, 72);
			this.tbTelephone.Size = new System.Drawing.Size(224, 21);
			this.tbTelephone.TabIndex = 2;
			// 
			// lbMobile
			// 
			this.lbMobile.Location = new System.Drawing.Point(16, 104);
			this.lbMobile.Size = new System.Drawing.Size(104, 16);
			this.lbMobile.Text = "Mobile";
			// 
			// tbMobile
			// 
			this.tbMobile.Location = new System.Drawing.Point(128, 100);
			this.tbMobile.Size = new System.Drawing.Size(224, 21);
			this.tbMobile.TabIndex = 3;
			// 
			// lbEmail
			// 
			this.lbEmail.Location = new System.Drawing.Point(16, 132);
			this.lbEmail.Size = new System.Drawing.Size(104, 16);
			this.lbEmail.Text = "E-mail";
			// 
			// tbEmail
			// 
			this.tbEmail.Location = new System.Drawing.Point(128, 128);
			this.tbEmail.Size = new System.Drawing.Size(224, 21);
			this.tbEmail.TabIndex = 4;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(104, 164);
			this.btnOk.TabIndex = 5;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(192, 164);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			// 
			// PublicUserPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(368, 199);
			this.Controls.Add(this.lbName);
			this.Controls.Add(this.tbName);
			this.Controls.Add(this.lbDescription);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.lbTelephone);
			this.Controls.Add(this.tbTelephone);
			this.Controls.Add(this.lbMobile);
			this.Controls.Add(this.tbMobile);
			this.Controls.Add(this.lbEmail);
			this.Controls.Add(this.tbEmail);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PublicUserPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Public User";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Adds one optional attribute, but only when Common.isUpdateAttribute allows it for this
		/// mode and box. Non-empty text becomes a value. Empty text becomes a delete in modify mode
		/// and is left out in add mode. For example, clearing Mobile while editing yields mobile
		/// with amtDelete.
		/// </summary>
		private void PutValue(Hashtable oAttr, string sName, CTextBox tbValue)
		{
			if (!Common.isUpdateAttribute(m_oContentType, tbValue))
				return;
			if (tbValue.Text.Length > 0)
				oAttr.Add(sName, new CAttribute(sName, tbValue.Text, false));
			else if (m_oContentType == ContentType.ctModify)
				oAttr.Add(sName, new CAttribute(sName, LdapModificationType.amtDelete));
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The name is checked first, so an empty or special-character name never reaches
				// the directory.
				if (tbName.Text.Length == 0 || Common.IsSpecificChar(tbName.Text))
				{
					MessageBox.Show(this, "Please enter to user name (no special characters).", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					tbName.Focus();
					return;
				}
				// The cn is the typed name with every space replaced by Common.SPACE, while sn
				// keeps the typed text unchanged.
				string sCn = tbName.Text.Replace(" ", Common.SPACE);
				// The duplicate check runs only when adding, because in modify mode the name
				// cannot change.
				if (m_oContentType == ContentType.ctAdd && Common.IsDuplicateName(((DServer)m_oServerNode.DS).Ldap, m_sCurrentDnPath, "cn", sCn))
				{
					MessageBox.Show(this, "Already exist same name '" + tbName.Text + "'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					tbName.Focus();
					return;
				}
				// If nothing was edited, the dialog closes without any write and without updating
				// the last-mod marker.
				if (!Common.isChangedControl(this))
				{
					Close();
					return;
				}
				Hashtable oAttr = new Hashtable();
				PutValue(oAttr, "description", tbDescription);
				PutValue(oAttr, "telephoneNumber", tbTelephone);
				PutValue(oAttr, "mobile", tbMobile);
				PutValue(oAttr, "mail", tbEmail);
				if (m_oContentType == ContentType.ctAdd)
				{
					// sn is set only on creation and holds the typed name, spaces included.
					oAttr.Add("sn", new CAttribute("sn", tbName.Text, false));
					CLdapEntry oEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(m_sCurrentDnPath, "cn", sCn, "inetOrgPerson", oAttr);
					oEntry.setEntryType(CLdapEntry.TYPE_USER);	// the directory screen opens its rows by entry type
					// The new row shows the name, the user-type string for 0 and the description,
					// and carries the created entry.
					if (m_oFrame != null)
						m_oFrame.GetList().Items.Add(new MnmItem(new string[] { tbName.Text, Common.GetUserTypeString(0), tbDescription.Text }, 0, oEntry));
				}
				else
				{
					((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sUserDn, oAttr);
					// Only the description column of the first selected row is refreshed, since
					// that is the only list column an edit can change.
					if (m_oFrame != null && m_oFrame.GetList().SelectedItems.Count > 0)
						m_oFrame.GetList().SelectedItems[0].SubItems[2].Text = tbDescription.Text;
				}
				// Reached only after the add or modify call returns. If the write throws, this
				// step and Close are skipped, and the dialog stays open showing the error.
				Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_MESSENGER_OUT_COMMON);
				Close();
			}
			catch (Exception ex)
			{
				Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
