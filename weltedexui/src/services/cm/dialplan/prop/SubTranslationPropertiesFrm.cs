/*
 * A modal dialog that collects an input matched pattern and a substituted pattern for one sub
 * translation rule and passes them to the owning TranslationPropertiesFrm. The constructors set
 * the mode (add or modify) and prefill the two text boxes; in modify mode the prefilled values are
 * also kept as the rule's previous values. On Ok, both fields go through Common format checks. The
 * owner is then asked whether the rule already exists before it is added or modified. The dialog
 * closes only after a successful change or when nothing was edited.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.comm;

namespace weltedex.ui.services.cm.dialplan.prop 
{
	/// <summary>
	/// Dialog for adding or modifying a sub translation rule.
	/// </summary>
	public class SubTranslationPropertiesFrm : System.Windows.Forms.Form
	{
        /// <summary>
        /// These values select the mode stored in m_iContentType; any value other than CT_MODIFY
        /// takes the add path in m_btnOk_Click.
        /// </summary>
        public const int CT_ADD = 0;
        public const int CT_MODIFY = 1;

		private weltedex.share.control.CTextBox tbOutbound;
		private System.Windows.Forms.Label label4;
		private weltedex.share.control.CTextBox tbInbound;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// The owner is queried for duplicates and receives the new or changed rule, so it must be
		/// non-null whenever Ok leads to an add or modify.
		/// </summary>
		private TranslationPropertiesFrm m_frame = null;
        private System.Windows.Forms.Button m_btnOk;
        private System.Windows.Forms.Button m_btnCancel;
        private int m_iContentType = CT_ADD;
        /// <summary>
        /// These stay empty in add mode; in modify mode they hold the opening values, which are
        /// compared on Ok to tell whether the rule was edited.
        /// </summary>
        private string m_sPrevInbound = "";
        private string m_sPrevOutbound = "";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SubTranslationPropertiesFrm(TranslationPropertiesFrm frame)
		{
			//
			// Required for Windows Form Designer support
			//
            m_frame = frame;
			InitializeComponent();
		}

        public SubTranslationPropertiesFrm(TranslationPropertiesFrm frame, int iContentType) : this(frame)
        {
            m_iContentType = iContentType;
        }
		
        /// <summary>
        /// Both modes prefill the text boxes, but only CT_MODIFY records the values as previous
        /// ones.
        /// </summary>
        public SubTranslationPropertiesFrm(TranslationPropertiesFrm frame, int iContentType, string sInbound, string sOutbound) : this(frame, iContentType)
        {
            if(iContentType == CT_MODIFY)
            {
                m_sPrevInbound = sInbound;
                m_sPrevOutbound = sOutbound;
            }
            tbInbound.Text = sInbound;
            tbOutbound.Text = sOutbound;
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_btnOk = new System.Windows.Forms.Button();
            this.tbOutbound = new weltedex.share.control.CTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbInbound = new weltedex.share.control.CTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_btnOk
            // 
            this.m_btnOk.Location = new System.Drawing.Point(128, 80);
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.Size = new System.Drawing.Size(72, 24);
            this.m_btnOk.TabIndex = 30;
            this.m_btnOk.Text = "Ok";
            this.m_btnOk.Click += new System.EventHandler(this.m_btnOk_Click);
            // 
            // tbOutbound
            // 
            this.tbOutbound.Location = new System.Drawing.Point(168, 40);
            this.tbOutbound.Name = "tbOutbound";
            this.tbOutbound.Size = new System.Drawing.Size(208, 21);
            this.tbOutbound.TabIndex = 29;
            this.tbOutbound.Text = "";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(24, 44);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(128, 23);
            this.label4.TabIndex = 33;
            this.label4.Text = "Substituted Pattern";
            // 
            // tbInbound
            // 
            this.tbInbound.Location = new System.Drawing.Point(168, 16);
            this.tbInbound.Name = "tbInbound";
            this.tbInbound.Size = new System.Drawing.Size(208, 21);
            this.tbInbound.TabIndex = 28;
            this.tbInbound.Text = "";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(24, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(151, 23);
            this.label3.TabIndex = 32;
            this.label3.Text = "Input Matched Pattern";
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(208, 80);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(74, 24);
            this.m_btnCancel.TabIndex = 31;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // SubTranslationPropertiesFrm
            // 
            this.AcceptButton = this.m_btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(394, 118);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.tbOutbound);
            this.Controls.Add(this.tbInbound);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.m_btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubTranslationPropertiesFrm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Translation Rule";
            this.ResumeLayout(false);

        }
		#endregion

        private bool IsValidate()
        {
            // The dialog rejects the input only when both fields are empty; if just one is empty,
            // the format checks below decide.
            if(tbInbound.Text.Length == 0 && tbOutbound.Text.Length == 0)
            {
                MessageBox.Show(this, "Please enter input matched pattern and substituted pattern", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbInbound.Focus();
				return false;
            }
            else if(!weltedex.comm.Common.IsPatternChar(4, tbInbound.Text) ||  !weltedex.comm.Common.IsDestinValidString(tbInbound.Text))
			{
				// The inbound text failed IsPatternChar with 4 or IsDestinValidString; the
				// outbound text is checked only after the inbound text passes, using 5 and
				// IsExpandedValidString.
				tbInbound.Focus();
				MessageBox.Show(this, "Pattern Format Error! (" + tbInbound.Text + ")", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			else if(!weltedex.comm.Common.IsPatternChar(5, tbOutbound.Text)|| !weltedex.comm.Common.IsExpandedValidString(tbOutbound.Text))
			{	
				tbOutbound.Focus();
				MessageBox.Show(this, "Pattern Format Error! (" + tbOutbound.Text + ")", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
        }

        private void m_btnOk_Click(object sender, System.EventArgs e)
        {
            if(IsValidate())
            {
                // If Common.isChangedControl reports no edit, the dialog closes without calling
                // the owner.
                if (!weltedex.comm.Common.isChangedControl(this))
                {
                    Close();
                }
                else if (m_iContentType == CT_MODIFY)
                {
                    // If both texts equal their opening values, the dialog closes with no owner
                    // call; if either differs, the owner must report no identical rule before
                    // modifySubTranslationRule runs.
                    if (!((m_sPrevInbound == tbInbound.Text) && (m_sPrevOutbound == tbOutbound.Text)))
                    {
                        if (!m_frame.IsExistSubTranslationRule(tbInbound.Text, tbOutbound.Text))
                        {
                            m_frame.modifySubTranslationRule(tbInbound.Text, tbOutbound.Text);
                            Close();
                        }
                        else
                        {
                            // On a duplicate the dialog stays open so the user can edit the
                            // patterns.
                            MessageBox.Show(this, "Already exist same translation rule", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else Close();
                }
                else
                {
                    if (!m_frame.IsExistSubTranslationRule(tbInbound.Text, tbOutbound.Text))
                    {
                        m_frame.addSubTranslationRule(tbInbound.Text, tbOutbound.Text);
                        Close();
                    }
                    else
                    {
                        MessageBox.Show(this, "Already exist same translation rule", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
				}
			}
		}

        private void m_btnCancel_Click(object sender, System.EventArgs e)
        {
            // Only this path sets DialogResult explicitly; nothing is passed to the owner form.
            DialogResult = DialogResult.Cancel;
            Close();
        }
	}
}
