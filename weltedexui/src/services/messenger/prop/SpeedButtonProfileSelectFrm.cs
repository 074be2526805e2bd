/*
 * Fills a checked list with every profile found by one LDAP search, skipping entries lacking
 * msatTag or cn and any whose tag is already in the caller's list. On Ok, the checked profiles are
 * appended straight to that caller-owned list, so the caller sees them without reading anything
 * back.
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

namespace weltedex.ui.services.messenger.prop
{
	/// <summary>
	/// Picks speed-button profiles (msocSpeedButtonProfile under Common.PATH_BUTTON_PROFILE) for a
	/// presence group: on Ok the checked profiles not yet in the caller's list are added to it as
	/// ListObject(msatTag, cn, entry).
	/// </summary>
	public class SpeedButtonProfileSelectFrm : System.Windows.Forms.Form
	{
		private CListBox m_oTargetList;
		private System.Windows.Forms.CheckedListBox clbProfile;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Search failures propagate to the caller. A non-numeric msatTag makes int.Parse throw.
		/// </summary>
		public SpeedButtonProfileSelectFrm(MenuNode oServerNode, ref CListBox oTargetList)
		{
			m_oTargetList = oTargetList;
			InitializeComponent();
			ArrayList oEntries = ((DServer)oServerNode.DS).Ldap.searchDirectory("(objectClass=msocSpeedButtonProfile)", Common.PATH_BUTTON_PROFILE);
			for (int i = 0; i < oEntries.Count; i++)
			{
				CLdapEntry oEntry = (CLdapEntry)oEntries[i];
				if (!oEntry.Attributes.ContainsKey("msatTag") || !oEntry.Attributes.ContainsKey("cn"))
					continue;
				ListObject oProfile = new ListObject(int.Parse(((CAttribute)oEntry.Attributes["msatTag"]).Value), ((CAttribute)oEntry.Attributes["cn"]).Value, oEntry);
				if (FindInTarget(oProfile.GetId()) < 0)
					clbProfile.Items.Add(oProfile);
			}
		}

		/// <summary>
		/// Linear search by id that returns the index, or -1 if the id is absent. Every item in the
		/// target list must be a ListObject, or the cast throws.
		/// </summary>
		private int FindInTarget(int nId)
		{
			for (int i = 0; i < m_oTargetList.Items.Count; i++)
			{
				if (((ListObject)m_oTargetList.Items[i]).GetId() == nId)
					return i;
			}
			return -1;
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
			this.clbProfile = new System.Windows.Forms.CheckedListBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// clbProfile
			// 
			this.clbProfile.CheckOnClick = true;
			this.clbProfile.Location = new System.Drawing.Point(12, 12);
			this.clbProfile.Name = "clbProfile";
			this.clbProfile.Size = new System.Drawing.Size(280, 212);
			this.clbProfile.Sorted = true;
			this.clbProfile.TabIndex = 0;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(68, 236);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(156, 236);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// SpeedButtonProfileSelectFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(304, 271);
			this.Controls.Add(this.clbProfile);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SpeedButtonProfileSelectFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Speed Button Profile";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			for (int i = 0; i < clbProfile.CheckedItems.Count; i++)
			{
				ListObject oProfile = (ListObject)clbProfile.CheckedItems[i];
				// Re-checked against the target list so a tag is never added twice.
				if (FindInTarget(oProfile.GetId()) < 0)
					m_oTargetList.Items.Add(oProfile);
			}
			// Setting DialogResult closes the modal dialog with OK. Cancel closes it without
			// touching the target list.
			this.DialogResult = DialogResult.OK;
		}
	}
}
