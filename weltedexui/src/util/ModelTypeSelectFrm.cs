/*
 * Lets the user pick a model type from a fixed drop-down list and stores the choice in
 * Common.SYSTEM_MODEL. The constructor builds the controls and then fills the list with the first
 * entry preselected. OK writes the selected text and closes; Cancel, Esc or the close box leave
 * SYSTEM_MODEL untouched. The buttons' DialogResult values tell a ShowDialog caller which way the
 * form closed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.share.control;

namespace weltedex.ui.util
{
	/// <summary>
	/// ﾓﾃﾞﾙ種別指定画面
	/// </summary>
    public class ModelTypeSelectFrm : System.Windows.Forms.Form
    {
        private CComboBox cbModelType;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label1;
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ModelTypeSelectFrm()		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must run after InitializeComponent, because cbModelType is only created there and
			// adding items earlier would hit a null field.
			prvLoadInitData();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )	{
			if( disposing )		{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// 画面初期化用データロード
		/// </summary>
		private void prvLoadInitData()	{
            // モデル種別をセットする
            cbModelType.Items.Add("IPNEXT5000");
            cbModelType.Items.Add("IPNEXT3000");
            cbModelType.Items.Add("IPNEXT1000");
            cbModelType.Items.Add("IPNEXT2640W");
            cbModelType.Items.Add("IPNEXT700");
            cbModelType.Items.Add("IPNEXT500");
            cbModelType.Items.Add("IPNEXT200");
            cbModelType.Items.Add("IPNEXT190");
            cbModelType.Items.Add("IPNEXT180");
            cbModelType.Items.Add("IPNEXT150");
            cbModelType.Items.Add("IPNEXT100");
            cbModelType.Items.Add("IPNEXT50");
            cbModelType.Items.Add("AP-MC1000");
            cbModelType.Items.Add("AP-MC1500");
            cbModelType.Items.Add("AP-MC3000");
            cbModelType.Items.Add("AP-MC5000");
            cbModelType.Items.Add("AP-VP350");
            cbModelType.Items.Add("AP-VP500");
            cbModelType.Items.Add("AP-VC2000");
            cbModelType.Items.Add("AP-VC5000");
            cbModelType.Items.Add("AP2650CM");
            cbModelType.Items.Add("AP2120CM");
            // Preselecting index 0 lets OK succeed without the user touching the list, and the
            // DropDownList style stops typed values outside these entries.
            cbModelType.SelectedIndex = 0;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModelTypeSelectFrm));
            this.cbModelType = new weltedex.share.control.CComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cbModelType
            // 
            this.cbModelType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbModelType, "cbModelType");
            this.cbModelType.Name = "cbModelType";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // ModelTypeSelectFrm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cbModelType);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ModelTypeSelectFrm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The selected entry's text is written exactly as it appears in the list.
            if (this.cbModelType.SelectedItem != null)
            {
               weltedex.comm.Common.SYSTEM_MODEL = this.cbModelType.SelectedItem.ToString();
               this.Close();
            }
            else
            {
               MessageBox.Show(
                  "Please select model type",
                  "Warning",
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Warning);
               // The button's DialogResult is OK, so resetting it to None keeps a modal form open
               // and lets the user choose again after the warning.
               this.DialogResult = DialogResult.None;
            }

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }	
    }
}
