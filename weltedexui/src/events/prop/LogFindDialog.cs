/*
 * A fixed-size, always-on-top find dialog that raises OnFindClick with the combo box text each
 * time Find is pressed. It keeps every distinct search string entered during its lifetime. The
 * history is reloaded into the combo box each time the dialog is activated, and a close by the
 * user only hides it, so the history is kept for the next showing.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace weltedex.ui.events.prop
{
	public class LogFindDialog : Form
	{
		private System.ComponentModel.IContainer components = null;

		private Label label1;
		private ComboBox cbFind;
		private Button btnFind;
		private Button btnCancel;

		private FindHander oFindHandler;

		ArrayList oFindList = new ArrayList();
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.cbFind = new System.Windows.Forms.ComboBox();
            this.btnFind = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(31, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Find : ";
            // 
            // cbFind
            // 
            this.cbFind.FormattingEnabled = true;
            this.cbFind.Location = new System.Drawing.Point(95, 21);
            this.cbFind.Name = "cbFind";
            this.cbFind.Size = new System.Drawing.Size(241, 21);
            this.cbFind.TabIndex = 1;
            // 
            // btnFind
            // 
            this.btnFind.Location = new System.Drawing.Point(95, 59);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(88, 25);
            this.btnFind.TabIndex = 2;
            this.btnFind.Text = "Fi&nd";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(190, 59);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(88, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // LogFindDialog
            // 
            this.AcceptButton = this.btnFind;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(367, 101);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnFind);
            this.Controls.Add(this.cbFind);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogFindDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Find";
            this.TopMost = true;
            this.Activated += new System.EventHandler(this.LogFindDialog_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LogFindDialog_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		public event FindHander OnFindClick
		{
			add
			{
				lock (this)
				{
					oFindHandler += value;
				}
			}
			remove
			{
				lock (this)
				{
					oFindHandler -= value;
				}
			}
		}

		public LogFindDialog()
		{
            InitializeComponent();
		}

		private void btnFind_Click(object sender, EventArgs e)
		{
			// Each text is stored once, however often it is searched, and the order of first use
			// is kept.
			if (!oFindList.Contains(cbFind.Text))
			{
				oFindList.Add(cbFind.Text);
			}

			oFindHandler(cbFind.Text);
		}

		private void LogFindDialog_Activated(object sender, EventArgs e)
		{
			cbFind.Items.Clear();
			for (int nCnt = 0; nCnt < oFindList.Count; nCnt++)
			{
				cbFind.Items.Add(oFindList[nCnt].ToString());
				// Selecting each index in turn leaves the most recently added search selected and
				// shown.
				cbFind.SelectedIndex = nCnt;
			}
		}

		/// <summary>
		/// Closing by the user only hides the form. The instance and its search history survive, so the owner
		/// can show the same dialog again.
		/// </summary>
		private void LogFindDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason != CloseReason.UserClosing)
			{
				return;
			}
			this.Visible = false;
			e.Cancel = true;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
