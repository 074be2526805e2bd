/*
 * Shows a dialog for choosing a device model, an upgrade mode and a background-upgrade flag for
 * the auto-upgrade server form, either to add a new entry or to edit an existing row. The base
 * constructor fills the model list from the directory of the server node, then fills the two fixed
 * upgrade modes. The row constructor calls the base constructor first and then selects the row's
 * values. On OK, the chosen model name is checked against the names already registered in the
 * owning form. It is then passed to that form's AddUploadModel or written back into the row.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using weltedex.ldap;
using weltedex.comm;
using weltedex.share;
using static weltedex.debug.DebugView;

namespace weltedex.ui.device.prop
{
	/// <summary>
	/// Summary description for UploadModelPropertiesFrm.
	/// </summary>
	public class UploadModelPropertiesFrm : System.Windows.Forms.Form
	{
		#region Construct & Destruct
		private MenuNode m_oServerNode;
		private System.Windows.Forms.Label lbModel;
		private weltedex.share.control.CComboBox cbUploadModel;
		private System.Windows.Forms.Label lbCurrentVersion;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private weltedex.share.control.CComboBox cbUpgradeMode;
		private AutoUpgradeServerPropertiesFrm m_oFrame = null;
		private weltedex.share.control.CCheckBox ckAfterLogin;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Stays null in add mode; only the row constructor sets it, and OK reads it only in modify
		/// mode.
		/// </summary>
		private CModelRow m_oRow = null;

		public const int CT_ADD = 0;
		public const int CT_MODIFY = 1;
		
		private int m_nContentType = CT_ADD;

		public UploadModelPropertiesFrm(AutoUpgradeServerPropertiesFrm oFrame, MenuNode oServerNode)
		{
			m_oFrame = oFrame;
			m_oServerNode = oServerNode;

			InitializeComponent();

			try
			{
				// A failure while loading the model list leaves the constructor, so the upgrade
				// modes are never loaded and the dialog is not created.
				LoadModelInfoList();
			}
			catch (System.Exception de)
			{
				throw de;
			}
			// This runs after the model list, so both combo boxes already have their first item
			// selected before the row constructor changes them.
			LoadUpgradeMode();
		}
		/// <summary>
		/// Model and mode are matched against the row; if a value is no longer offered, the
		/// defaults set by the base constructor stay selected.
		/// </summary>
		public UploadModelPropertiesFrm(AutoUpgradeServerPropertiesFrm oFrame, MenuNode oServerNode, CModelRow oRow) : this(oFrame, oServerNode)
		{
			m_oRow = oRow;
			for (int i=0; i < this.cbUploadModel.Items.Count; i++)
			{
				// The first list entry whose text compares equal to the row's first cell is
				// selected; the search stops there.
				if (((string)(this.cbUploadModel.Items[i])).CompareTo((String)(oRow.Cells[0].Text)) == 0)
				{
					this.cbUploadModel.SelectedIndex = i;
					break;
				}
			}
			
			for (int i=0; i < this.cbUpgradeMode.Items.Count; i++)
			{
				ListObject oItem = (ListObject)(this.cbUpgradeMode.Items[i]);
				if (oItem.GetId() == oRow.Mode)
				{
					this.cbUpgradeMode.SelectedIndex = i;
					break;
				}
			}
			this.ckAfterLogin.Checked = oRow.IsAfterLoginUpdate;
			// The content type changes to modify only after the row is loaded; when editing,
			// the duplicate-name check in OK applies only if the model name is changed.
			m_nContentType = CT_MODIFY;
		}
		/// <summary> 
		/// Clean up any resources being used.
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
		#endregion

		#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbModel = new System.Windows.Forms.Label();
			this.cbUploadModel = new weltedex.share.control.CComboBox();
			this.lbCurrentVersion = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.cbUpgradeMode = new weltedex.share.control.CComboBox();
			this.ckAfterLogin = new weltedex.share.control.CCheckBox();
			this.SuspendLayout();
			// 
			// lbModel
			// 
			this.lbModel.Location = new System.Drawing.Point(24, 29);
			this.lbModel.Name = "lbModel";
			this.lbModel.TabIndex = 0;
			this.lbModel.Text = "Upgrade Model";
			// 
			// cbUploadModel
			// 
			this.cbUploadModel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbUploadModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbUploadModel.Location = new System.Drawing.Point(136, 24);
			this.cbUploadModel.Name = "cbUploadModel";
			this.cbUploadModel.Size = new System.Drawing.Size(200, 20);
			this.cbUploadModel.TabIndex = 1;
			// 
			// lbCurrentVersion
			// 
			this.lbCurrentVersion.Location = new System.Drawing.Point(24, 53);
			this.lbCurrentVersion.Name = "lbCurrentVersion";
			this.lbCurrentVersion.TabIndex = 2;
			this.lbCurrentVersion.Text = "Upgrade Mode";
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOk.Location = new System.Drawing.Point(104, 128);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 5;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(184, 128);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "Cancel";
			// 
			// cbUpgradeMode
			// 
			this.cbUpgradeMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbUpgradeMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbUpgradeMode.Location = new System.Drawing.Point(136, 48);
			this.cbUpgradeMode.Name = "cbUpgradeMode";
			this.cbUpgradeMode.Size = new System.Drawing.Size(200, 20);
			this.cbUpgradeMode.TabIndex = 8;
			// 
			// ckAfterLogin
			// 
			this.ckAfterLogin.Checked = true;
			this.ckAfterLogin.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckAfterLogin.Location = new System.Drawing.Point(24, 80);
			this.ckAfterLogin.Name = "ckAfterLogin";
			this.ckAfterLogin.Size = new System.Drawing.Size(152, 24);
			this.ckAfterLogin.TabIndex = 9;
			this.ckAfterLogin.Text = "Background Upgrade";
			// 
			// UploadModelPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(368, 165);
			this.Controls.Add(this.ckAfterLogin);
			this.Controls.Add(this.cbUpgradeMode);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.lbCurrentVersion);
			this.Controls.Add(this.cbUploadModel);
			this.Controls.Add(this.lbModel);
			this.Name = "UploadModelPropertiesFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Upgrade Model Properties";
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties and Methods
		private void LoadModelInfoList()
		{
			try
			{
				this.cbUploadModel.Items.Clear();
				// Only model entries with apatModelT=3 are listed, sorted by name.
				string sFilter = "(&(apatModelT=3)(objectClass=apocModel))";
				// Each directory entry found contributes its cn attribute value as the displayed
				// model name.
				System.Collections.ArrayList arrlist = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilter, Common.PATH_DEVICE_MODEL);
				System.Collections.ArrayList arrTemp = new System.Collections.ArrayList();
				for (int i=0; i < arrlist.Count; i++)
				{
					weltedex.ldap.CLdapEntry le = (weltedex.ldap.CLdapEntry)arrlist[i];
					string sValue = ((weltedex.ldap.CAttribute)le.Attributes["cn"]).Value;
					arrTemp.Add(sValue);
				}
				// ArrayList.Sort uses the default string comparer, so the names are ordered by the
				// current culture's rules.
				arrTemp.Sort();
				for (int i=0; i < arrTemp.Count; i++)
				{
					this.cbUploadModel.Items.Add(arrTemp[i]);
				}
				// SmartMessenger is added after sorting, so it always stays last in the list.
				this.cbUploadModel.Items.Add("SmartMessenger");
				// SmartMessenger is always appended, so index 0 is valid even when the directory
				// search returns no entries.
				this.cbUploadModel.SelectedIndex = 0;
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		private void LoadUpgradeMode()
		{
			this.cbUpgradeMode.Items.Clear();
			// The list object ids are the mode values stored in the row and passed to
			// AddUploadModel.
			this.cbUpgradeMode.Items.Add(new ListObject(0, "Exact match upgrade"));
			this.cbUpgradeMode.Items.Add(new ListObject(1, "High version do not upgrade"));
			this.cbUpgradeMode.SelectedIndex = 0;
		}
		#endregion

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// For example, adding "A" while "A" is registered shows the warning. Editing row "A"
			// and keeping "A" skips the check, which would otherwise find the row itself. Editing
			// "A" to a registered "B" shows the warning.
			try
			{
				//중복체크
				if ((m_nContentType == CT_ADD || ((string)this.cbUploadModel.SelectedItem).CompareTo((String)(m_oRow.Cells[0].Text)) != 0) && m_oFrame.IsRegModelName((string)this.cbUploadModel.SelectedItem) )
				{
					System.Windows.Forms.MessageBox.Show(this, "Already registered model name!", "Warning", 
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				ListObject oItem = (ListObject)(this.cbUpgradeMode.SelectedItem);
				// Add mode leaves row creation to the owning form; modify mode edits the existing
				// row object in place.
				if (m_nContentType == CT_ADD)
					m_oFrame.AddUploadModel((string)this.cbUploadModel.SelectedItem, oItem.GetId(), this.ckAfterLogin.Checked);
				else if (m_nContentType == CT_MODIFY)
				{
					m_oRow.Cells[0].Text = (string)this.cbUploadModel.SelectedItem;
					m_oRow.Mode = oItem.GetId();
					m_oRow.IsAfterLoginUpdate = ckAfterLogin.Checked;
					// Tag "1" marks the edited row so the owning form can tell it changed.
					m_oRow.Tag = "1";
				}
				// The dialog closes only after the values are saved; the duplicate warning returns
				// before this line and keeps it open.
				this.Close();
			}
			catch (Exception de)
			{
				// Any error is logged and shown, and the dialog stays open with its current
				// selections.
				weltedex.debug.DebugView.Debug.println(de.ToString());
				System.Windows.Forms.MessageBox.Show(this, de.Message, "Error", 
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

	}
}
