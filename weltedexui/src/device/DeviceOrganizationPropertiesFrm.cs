/*
 * Runs a dialog that adds or edits an organization entry in the server's LDAP directory and then
 * refreshes the device list window that opened it. The constructors chain, so the shortest one
 * always sets up the controls first. The modify constructor then reads the entry at the given path
 * into the text boxes. On Ok, the input is validated and skipped if nothing changed. The form then
 * either creates a new entry under the list's current DN or rewrites the name and description of
 * the existing one. Last, it brings the list row or the menu tree up to date.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using weltedex.ldap;

using weltedex.share;
using weltedex.comm;

namespace weltedex.ui.device
{
	public class DeviceOrganizationPropertiesFrm : System.Windows.Forms.Form
	{
		public const int IT_ADD = 1;
		public const int IT_MODIFY = 2;

		public const int SRC_MENU = 1;
		public const int SRC_LIST = 2;

		private DeviceListFrm			m_frame;
		private MenuNode	m_oServerNode;

		private int					m_iInputType;
		/// <summary>
		/// Defaults to list mode, so a form built without a source type updates the selected list
		/// row rather than the menu tree.
		/// </summary>
		private int					m_nSrcType = SRC_LIST;

		private string				m_sOuPath;
		/// <summary>
		/// Stays empty in add mode, so every name typed there goes through the duplicate check in
		/// IsValidateInputField.
		/// </summary>
		private string				m_sOldName = "";

		private int					m_nPrevPreferenceId;

		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private weltedex.share.control.CTextBox tbDescription;
		private weltedex.share.control.CTextBox tbOrganizationName;
		private System.Windows.Forms.Label lbDescription;
		private System.Windows.Forms.Label lbOrganizationName;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DeviceOrganizationPropertiesFrm(DeviceListFrm frame, MenuNode oServerNode)
		{
			try
			{
				m_frame				= frame;

				m_oServerNode		= oServerNode;

				InitializeComponent();
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Chains to the base constructor before setting the type, because the title set here would
		/// otherwise be replaced by the one InitializeComponent assigns.
		/// </summary>
		public DeviceOrganizationPropertiesFrm(DeviceListFrm frame, MenuNode oServerNode, int iInputType):this(frame, oServerNode)
		{
			m_iInputType = iInputType;

			if(m_iInputType == IT_ADD)
			{
				this.Text = "Add a New Organization";
			}
		}

		/// <summary>
		/// In modify mode, this fills the boxes from the entry at sPropertyPath and remembers both
		/// that path and the loaded name for the later write and the duplicate check.
		/// </summary>
		public DeviceOrganizationPropertiesFrm(DeviceListFrm frame, MenuNode oServerNode, int iInputType, int nSrcType, string sPropertyPath):this(frame, oServerNode, iInputType)
		{
			try
			{
				m_nSrcType = nSrcType;

				if(m_iInputType == IT_MODIFY)
				{
					m_sOuPath = sPropertyPath;

					Hashtable oHashtable = ((DServer)(m_oServerNode.DS)).Ldap.getProperty(sPropertyPath);

					// The display name comes from st when the entry has it and falls back to ou
					// otherwise; the form writes the name back to st.
					if(oHashtable.ContainsKey("st") == true)
					{
						tbOrganizationName.Text = ((CAttribute)oHashtable["st"]).Value;
					}
					else
					{
						tbOrganizationName.Text = ((CAttribute)oHashtable["ou"]).Value;
					}
					
					m_sOldName = tbOrganizationName.Text;

					if(oHashtable.ContainsKey("description") == true)
					{
						tbDescription.Text = ((CAttribute)oHashtable["description"]).Value;
					}

				}
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// 사용중인 모든 자원을 정리합니다.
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
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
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

		/// <summary>
		/// The wait cursor set here is restored in the outer finally, whether the work ends by
		/// return, by closing or by an exception.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				try
				{
					Cursor = Cursors.WaitCursor;

					if(IsValidateInputField() == false)
					{
						return;
					}

					if(Common.isChangedControl(this) == false)
					{
						this.Close();
						return;
					}

					string sPassword;
					
					if(m_iInputType == IT_ADD)
					{
						sPassword = "";
						Hashtable oHashtable = new Hashtable();

						if(tbDescription.Text.Length > 0)
						{
							oHashtable.Add("description",	tbDescription.Text);
						}

						oHashtable.Add("st",	tbOrganizationName.Text);
						
						// Spaces in the name are replaced with Common.SPACE only for the entry's
						// naming value; the st attribute and the list row keep the text as typed.
						CLdapEntry oLdapEntry = ((DServer)(m_oServerNode.DS)).Ldap.createOUEntry(Common.GetSearchBaseDnText(m_frame.CurrentDn), 
							tbOrganizationName.Text.Replace(" ", Common.SPACE), oHashtable);

						m_frame.AddDevice(tbOrganizationName.Text, tbDescription.Text, sPassword, oLdapEntry);

						ArrayList childList = m_frame.getMainFrm().updateMenuNode(m_oServerNode, m_frame.CurrentDn);
						this.Close();
					}
					else if(m_iInputType == IT_MODIFY)
					{
						sPassword = "";
						bool bDnCheck = false;

						Hashtable oHashtable = new Hashtable();

						oHashtable.Add("st", new CAttribute("st", tbOrganizationName.Text, true));

						if(tbDescription.Text.Length > 0)
						{
							oHashtable.Add("description",	new CAttribute("description",  tbDescription.Text, false));
						}

						((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(m_sOuPath, oHashtable);

						// A cleared description is not sent in the write above, so it is removed
						// from the entry separately here.
						if(tbDescription.Text.Length == 0)
						{
							ArrayList oArrayList_Remove = new ArrayList();
							oArrayList_Remove.Add("description");

							((DServer)(m_oServerNode.DS)).Ldap.removeProperties(m_sOuPath, oArrayList_Remove);
						}

						if(m_frame != null)
						{
							string sNewDn = Common.GetDnFromPath(m_sOuPath);

							// When the form was opened from the list, only the selected row is
							// updated; otherwise the menu tree and list are reloaded.
							if(m_nSrcType == SRC_LIST)
							{
								m_frame.UpdateDevice(tbOrganizationName.Text, tbDescription.Text, sPassword);
							}
							else
							{
                                // If the edited entry is not the list's current DN, its parent DN
                                // is refreshed so the renamed child shows under it.
                                if (m_frame.CurrentDn != sNewDn)
								{
									string sChangeParentsDn = Common.GetParentsDnText(sNewDn);
									ArrayList oArrayList	= m_frame.getMainFrm().updateMenuNode(m_oServerNode, sChangeParentsDn);
									m_frame.updateDeviceList(sChangeParentsDn);
								}
								else if(bDnCheck == true)
								{
									ArrayList oArrayList	= m_frame.getMainFrm().updateMenuNode(m_oServerNode, sNewDn);
									m_frame.updateDeviceList(sNewDn);
								}
							}							
						}

						this.Close();
					}
					
					// This sorts the list after either branch has already closed the form.
					m_frame.SortListByName();
				}
				catch(Exception exc)
				{
					MessageBox.Show(this, exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					// Each failure is reported to the user first and then passed with its message
					// to TimeoutRestart for this server node.
					Common.Main.TimeoutRestart(m_oServerNode, exc.Message);
				}
				
			}
			finally
			{
				//****************************************************************
				// 원래 참조 커서 형태
				//****************************************************************
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// The duplicate lookup runs only when the name differs from the loaded one. It searches
		/// the ou attribute under the device path.
		/// </summary>
		private bool IsValidateInputField()
		{
			if(tbOrganizationName.Text.CompareTo("") == 0)
			{
				MessageBox.Show(this, "Please enter to organization name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			else if(m_sOldName.CompareTo(tbOrganizationName.Text) != 0
				&& Common.IsDuplicateName(((DServer)(m_oServerNode.DS)).Ldap, Common.PATH_DEVICES, "ou", tbOrganizationName.Text) == true)
			{
				MessageBox.Show(this, "Already exist same name '" + tbOrganizationName.Text + "'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				tbOrganizationName.Focus();
				return false;
			}

			return true;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
