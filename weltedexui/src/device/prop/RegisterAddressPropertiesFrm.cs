/*
 * A dialog for editing the user id and password stored with a registered address, where the
 * address itself is shown read-only. The constructor copies the selected address, id and password
 * into the text boxes. On Ok, only the fields the user changed become LDAP attribute modifications
 * on the selected list item's entry DN, sent through the server node's directory connection. The
 * dialog then copies the new text into that list item's second and third columns. Cancel closes
 * without writing anything.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.share;
using weltedex.share.control;

namespace weltedex.ui.device.prop
{
    //=========================================================================
	/// <summary>
	/// RegisterAddressPropertiesFrm에 대한 요약 설명입니다.
	/// </summary>
	public class RegisterAddressPropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The first selected item of this list view is the one edited on Ok. It is passed by ref,
		/// but only the reference is stored.
		/// </summary>
		private CListView m_lvRegList;
		/// <summary>
		/// Supplies the directory connection (DS) used for the write, and is handed to
		/// TimeoutRestart when the write fails.
		/// </summary>
		private MenuNode m_oServerNode;

		private string m_sOldUserId = "";
		private string m_sOldUserPass = "";

		private weltedex.share.control.CTextBox tbUserName;
		private System.Windows.Forms.Label lbUserName;
		private weltedex.share.control.CTextBox tbPassword;
		private System.Windows.Forms.Label lbPassword;
		private System.Windows.Forms.Label lbAddressNumber;
		private weltedex.share.control.CTextBox tbAddressString;
		
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

        //=====================================================================
		public RegisterAddressPropertiesFrm(ref CListView lvRegAddress, MenuNode oServerNode, string sAddressString, string sId, string sPassword)
		{
			m_oServerNode = oServerNode;
			m_lvRegList = lvRegAddress;

			InitializeComponent();

			// Text is assigned after InitializeComponent because the text boxes exist only once it
			// has run.
			tbAddressString.Text = sAddressString;
			tbUserName.Text = sId;
			tbPassword.Text = sPassword;

			m_sOldUserId= sId;
			m_sOldUserPass= sPassword;
		}

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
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
			this.tbUserName = new weltedex.share.control.CTextBox();
			this.lbUserName = new System.Windows.Forms.Label();
			this.tbPassword = new weltedex.share.control.CTextBox();
			this.lbPassword = new System.Windows.Forms.Label();
			this.lbAddressNumber = new System.Windows.Forms.Label();
			this.tbAddressString = new weltedex.share.control.CTextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tbUserName
			// 
			this.tbUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tbUserName.Location = new System.Drawing.Point(144, 42);
			this.tbUserName.Name = "tbUserName";
			this.tbUserName.Size = new System.Drawing.Size(216, 21);
			this.tbUserName.TabIndex = 1;
			this.tbUserName.Text = "";
			// 
			// lbUserName
			// 
			this.lbUserName.Location = new System.Drawing.Point(24, 48);
			this.lbUserName.Name = "lbUserName";
			this.lbUserName.TabIndex = 2;
			this.lbUserName.Text = "User Name";
			// 
			// tbPassword
			// 
			this.tbPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tbPassword.Location = new System.Drawing.Point(144, 66);
			this.tbPassword.Name = "tbPassword";
			this.tbPassword.Size = new System.Drawing.Size(216, 21);
			this.tbPassword.TabIndex = 3;
			this.tbPassword.Text = "";
			// 
			// lbPassword
			// 
			this.lbPassword.Location = new System.Drawing.Point(24, 72);
			this.lbPassword.Name = "lbPassword";
			this.lbPassword.TabIndex = 4;
			this.lbPassword.Text = "User Password";
			// 
			// lbAddressNumber
			// 
			this.lbAddressNumber.Location = new System.Drawing.Point(24, 24);
			this.lbAddressNumber.Name = "lbAddressNumber";
			this.lbAddressNumber.Size = new System.Drawing.Size(112, 23);
			this.lbAddressNumber.TabIndex = 5;
			this.lbAddressNumber.Text = "Address Number";
			// 
			// tbAddressString
			// 
			this.tbAddressString.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tbAddressString.Location = new System.Drawing.Point(144, 18);
			this.tbAddressString.Name = "tbAddressString";
			this.tbAddressString.ReadOnly = true;
			this.tbAddressString.Size = new System.Drawing.Size(216, 21);
			this.tbAddressString.TabIndex = 6;
			this.tbAddressString.Text = "";
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOk.Location = new System.Drawing.Point(120, 112);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 7;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(200, 112);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// RegisterAddressPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(392, 157);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tbAddressString);
			this.Controls.Add(this.lbAddressNumber);
			this.Controls.Add(this.tbPassword);
			this.Controls.Add(this.lbPassword);
			this.Controls.Add(this.tbUserName);
			this.Controls.Add(this.lbUserName);
			this.Name = "RegisterAddressPropertiesFrm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Register Address Properties";
			this.ResumeLayout(false);

		}
		#endregion

        //=====================================================================
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				// If no control changed, the dialog closes without touching the directory or the
				// list.
				if(!weltedex.comm.Common.isChangedControl(this))
				{
					Close();
					return;
				}

				// With no selection nothing is written, but the dialog still closes.
				if(m_lvRegList.SelectedItems.Count >0)
				{			
                    // selectedItem 을 MnmItem으로 변환
					MnmItem oItem = ((MnmItem)m_lvRegList.SelectedItems[0]);
			
                    // Id, Password 변경사항 있을 경우 Modify
                    System.Collections.Hashtable attrsMap = new System.Collections.Hashtable();
					ArrayList oArList = new ArrayList();

                    if(tbUserName.isChanged())
					{
						// A field cleared to empty becomes a delete of the attribute rather than a
						// write of an empty value. For example, clearing the user name sends
						// amtDelete for cmatRegUserId.
						if(tbUserName.Text.CompareTo("") == 0)
						{
                            attrsMap.Add("cmatRegUserId", new weltedex.ldap.CAttribute("cmatRegUserId",weltedex.ldap.LdapModificationType.amtDelete));
						}
						else
						{
                            attrsMap.Add("cmatRegUserId", new weltedex.ldap.CAttribute("cmatRegUserId",tbUserName.Text));
						}
					}

					if(tbPassword.isChanged())
					{
						if(tbPassword.Text.CompareTo("") == 0)
						{
                            attrsMap.Add("cmatRegUserPass", new weltedex.ldap.CAttribute("cmatRegUserPass",weltedex.ldap.LdapModificationType.amtDelete));
						}
						else
						{	
                            attrsMap.Add("cmatRegUserPass", new weltedex.ldap.CAttribute("cmatRegUserPass",tbPassword.Text,false));
						}
					}

					// The directory is called only when at least one field changed, and both
					// changes go out in a single call.
					if(attrsMap.Count > 0)
					{
						((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(oItem.Entry.getDn(), attrsMap);
					}
					
					// Both columns take the current text even when only one field changed, so the
					// row matches the dialog.
					oItem.SubItems[1].Text = tbUserName.Text;
					oItem.SubItems[2].Text = tbPassword.Text;
				}
				Close();
			}
			catch(Exception oException)
			{
				// On failure the dialog stays open. The error is logged and shown, and the message
				// is passed with the server node to TimeoutRestart.
				weltedex.debug.DebugView.Debug.println(oException.ToString());
				MessageBox.Show(this, oException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, oException.Message);
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
