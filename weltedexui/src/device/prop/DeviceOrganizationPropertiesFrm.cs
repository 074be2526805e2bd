/*
 * A dialog that adds or edits one organizational unit in the directory of the server behind a menu
 * node. The three-argument constructor sets up an add. The four-argument constructor chains to it,
 * switches to modify mode and fills the text boxes from the existing entry. On Ok the input is
 * validated and, unless nothing changed, the entry is created or its changed attributes are
 * written. The parent list view and the menu tree are then refreshed. Any exception raised while
 * handling Ok is shown to the user and passed to the main window's timeout restart routine.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.share;
using weltedex.ldap;
using weltedex.comm;

namespace weltedex.ui.device.prop
{
	/// <summary>
	/// Summary description for DeviceOrganizationPropertiesFrm.
	/// </summary>
	public class DeviceOrganizationPropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Selects the branch taken in btnOk_Click. It stays ctAdd unless the modify constructor
		/// runs.
		/// </summary>
		private weltedex.comm.ContentType m_oContentType = weltedex.comm.ContentType.ctAdd;
		public const int SRC_MENU = 1;
		public const int SRC_LIST = 2;
		private int m_nSrcType = SRC_LIST;
		private DeviceIntegratedListFrm m_oParent = null;
		private MenuNode m_oServerNode = null;//account server node object
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private weltedex.share.control.CTextBox tbDescription;
		private weltedex.share.control.CTextBox tbOrganizationName;
		private System.Windows.Forms.Label lbDescription;
		private System.Windows.Forms.Label lbOrganizationName;
		// property
		private string m_sParentDn = "";
		/// <summary>
		/// The name loaded in modify mode. Validation skips the duplicate check while the typed
		/// name still equals it. In add mode it stays "", and an empty name is rejected first, so
		/// the duplicate check always runs.
		/// </summary>
		private string m_sOldName = "";
		/// <summary>
		/// Directory path of the entry being edited; null in add mode.
		/// </summary>
		private string m_sOuPath = null;
		private int m_nPrevPreferenceId = 0;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// create organization
		/// </summary>
		/// <param name="oParent"></param>
		/// <param name="oServerNode"></param>
		/// <param name="sParentDn"></param>
		public DeviceOrganizationPropertiesFrm(DeviceIntegratedListFrm oParent, MenuNode oServerNode, string sParentDn)
		{
			m_oParent = oParent;
			m_oServerNode = oServerNode;
			m_sParentDn = sParentDn;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Set after InitializeComponent because the designer code sets the title to
			// "Organization Properties".
			this.Text = "Add a New Organization";
		}
		/// <summary>
		/// modify organization
		/// </summary>
		/// <param name="oServerNode"></param>
		/// <param name="sPropertyPath"></param>
		public DeviceOrganizationPropertiesFrm(DeviceIntegratedListFrm oParent, MenuNode oServerNode, int nSrcType,
			string sPropertyPath) : this(oParent, oServerNode, "")
			
		{
			// The chained constructor has already built the controls, so they can be filled here.
			// m_sParentDn is "" in this mode.
			try
			{
				m_nSrcType = nSrcType;
				m_oContentType = weltedex.comm.ContentType.ctModify;
				this.Text = "Organization Properties";
				m_sOuPath = sPropertyPath;
				
				Hashtable htbOuPropertie = ((DServer)m_oServerNode.DS).Ldap.getProperty(sPropertyPath);
				
				// The display name is read from "st" when present, because add mode stores the
				// typed text there. It falls back to the "ou" value otherwise.
				if(htbOuPropertie.ContainsKey("st"))
				{
					tbOrganizationName.Text = ((CAttribute)htbOuPropertie["st"]).Value;
				}
				else
				{
					tbOrganizationName.Text = ((CAttribute)htbOuPropertie["ou"]).Value;
				}
				m_sOldName = tbOrganizationName.Text;
				if(htbOuPropertie.ContainsKey("description"))
				{
					tbDescription.Text = ((CAttribute)htbOuPropertie["description"]).Value;
				}
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.tbOrganizationName = new weltedex.share.control.CTextBox();
			this.lbDescription = new System.Windows.Forms.Label();
			this.lbOrganizationName = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(191, 112);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOk.Location = new System.Drawing.Point(111, 112);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 10;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(152, 48);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(208, 21);
			this.tbDescription.TabIndex = 9;
			this.tbDescription.Text = "";
			// 
			// tbOrganizationName
			// 
			this.tbOrganizationName.Location = new System.Drawing.Point(152, 24);
			this.tbOrganizationName.Name = "tbOrganizationName";
			this.tbOrganizationName.Size = new System.Drawing.Size(208, 21);
			this.tbOrganizationName.TabIndex = 8;
			this.tbOrganizationName.Text = "";
			// 
			// lbDescription
			// 
			this.lbDescription.AutoSize = true;
			this.lbDescription.Location = new System.Drawing.Point(24, 56);
			this.lbDescription.Name = "lbDescription";
			this.lbDescription.Size = new System.Drawing.Size(70, 17);
			this.lbDescription.TabIndex = 7;
			this.lbDescription.Text = "Description";
			// 
			// lbOrganizationName
			// 
			this.lbOrganizationName.AutoSize = true;
			this.lbOrganizationName.Location = new System.Drawing.Point(24, 32);
			this.lbOrganizationName.Name = "lbOrganizationName";
			this.lbOrganizationName.Size = new System.Drawing.Size(115, 17);
			this.lbOrganizationName.TabIndex = 6;
			this.lbOrganizationName.Text = "Organization Name";
			// 
			// DeviceOrganizationPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(382, 151);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.tbOrganizationName);
			this.Controls.Add(this.lbDescription);
			this.Controls.Add(this.lbOrganizationName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DeviceOrganizationPropertiesFrm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Organization Properties";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Restored in the finally block on every exit path, including the early returns.
				this.Cursor = Cursors.WaitCursor;
				// validate
				if(IsValidateInputField() == false)
				{
					return;
				}
				// ui is unchanged
				if(Common.isChangedControl(this) == false)
				{
					// Nothing was edited, so the dialog closes without touching the directory.
					Close();
					return;
				}
				
				if(m_oContentType == weltedex.comm.ContentType.ctAdd)
				{
					Hashtable htbAttributes = new Hashtable();
					// An empty description is left out of the new entry entirely.
					if(tbDescription.Text.Length > 0)
					{
						htbAttributes.Add("description", tbDescription.Text);
					}
					// The entry's name passed to createOUEntry has spaces replaced with
					// Common.SPACE, while "st" keeps the text exactly as typed.
					htbAttributes.Add("st", tbOrganizationName.Text);

					// create OU on ldap server
					CLdapEntry oEntry = ((DServer)m_oServerNode.DS).Ldap.createOUEntry(m_sParentDn, tbOrganizationName.Text.Replace(" ", weltedex.comm.Common.SPACE), htbAttributes);
					// add to list view
					string[] sItem = new string[]
					{
						tbOrganizationName.Text,
						tbDescription.Text
					};
					// The list row's columns are name and description, and it carries the new
					// entry.
					MnmItem oListViewItem = new MnmItem(sItem, oEntry);
					oListViewItem.ImageIndex = 0;
					if(m_oParent != null)
					{
						m_oParent.getListView(0).Items.Add(oListViewItem);
					}
					// add to treeview
					ArrayList oExpandedPathList = weltedex.comm.Common.Main.updateMenuNode(m_oServerNode, m_sParentDn);

					Close();
				}
				else if(m_oContentType == weltedex.comm.ContentType.ctModify)
				{
					
					Hashtable htbModifyAttributes = new Hashtable();
					// isUpdateAttribute decides per control whether its value goes into the
					// modification set, so unchanged fields are not written.
					if(Common.isUpdateAttribute(m_oContentType, tbOrganizationName))
					{
						htbModifyAttributes.Add("st", new CAttribute("st", tbOrganizationName.Text, true));
					}
					if(Common.isUpdateAttribute(m_oContentType, tbDescription))
					{
						if(tbDescription.Text.Length > 0)
						{
							htbModifyAttributes.Add("description", new CAttribute("description", tbDescription.Text, false));
						}
						else if(m_oContentType == weltedex.comm.ContentType.ctModify)
						{
							// A description cleared to empty is sent as a delete of the attribute
							// rather than an empty value.
							htbModifyAttributes.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
						}
					}
					((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sOuPath, htbModifyAttributes);

					string sOuDn = weltedex.comm.Common.GetDnFromPath(m_sOuPath);
					
					if(m_oParent != null
						&& m_oParent.getListView(0).SelectedItems.Count > 0)
					{
						// The first selected row of list view 0 is taken to be the entry being
						// edited, and its name and description columns are overwritten.
						MnmItem oListItem = m_oParent.getListView(0).SelectedItems[0] as MnmItem;
						if(oListItem != null)
						{
							oListItem.SubItems[0].Text = tbOrganizationName.Text;
							oListItem.SubItems[1].Text = tbDescription.Text;
						}
					}

					// Because m_sParentDn is "" in modify mode, this is true for any non-empty DN.
					// For example, an OU DN "ou=A,ou=B" refreshes the tree from the parent text
					// that GetParentsDnText yields for it.
					if(m_sParentDn.CompareTo(sOuDn) != 0)//check whether organization move to another organization.
					{
						string sParentDn = Common.GetParentsDnText(sOuDn);
						ArrayList oExpandedPathList = weltedex.comm.Common.Main.updateMenuNode(m_oServerNode, sParentDn);
					}

					Close();
				}
			}
			catch (Exception exception)
			{
				MessageBox.Show(this, exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				// Receives the same message as the one shown to the user.
				Common.Main.TimeoutRestart(m_oServerNode, exception.Message);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		private bool IsValidateInputField()
		{
			// An empty name is rejected before any directory lookup.
			if(tbOrganizationName.Text.CompareTo("") == 0)
			{
				MessageBox.Show(this, "Please enter to organization name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if(m_sOldName.CompareTo(tbOrganizationName.Text) != 0
				&& weltedex.comm.Common.IsDuplicateName(((DServer)m_oServerNode.DS).Ldap, weltedex.comm.Common.PATH_DEVICES, "ou", tbOrganizationName.Text) == true)
			{
				// Reached when the name differs from m_sOldName and IsDuplicateName finds it by
				// "ou" under Common.PATH_DEVICES. Focus is moved back to the name box.
				MessageBox.Show(this, "Already exist same name '" + tbOrganizationName.Text + "'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbOrganizationName.Focus();
				return false;
			}
			return true;
		}
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// The button's DialogResult is also Cancel, and the Escape key triggers it through
			// CancelButton.
			Close();
		}
	}
}
