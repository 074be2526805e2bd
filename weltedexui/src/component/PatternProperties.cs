/*
 * Dialog that adds a routing pattern row to a list view owned by the caller, or edits the selected
 * row. The short constructor opens in add mode; the long one switches to modify mode and prefills
 * the pattern, both translation ids and the emergency flag. On Ok the pattern text is validated.
 * In add mode a new MnmItem is appended, numbered one past the current row count. In modify mode
 * the selected item is updated in place. Either way the called translation id goes into Id, the
 * calling id into Type and the emergency flag into Param_1 as "TRUE" or "FALSE".
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex;
using weltedex.comm;
using weltedex.ldap;
using static weltedex.debug.DebugView;
using weltedex.share;
using weltedex.share.control;

using XPTable.Models;

namespace weltedex.ui.component
{
	public class PatternProperties : System.Windows.Forms.Form
	{
		/// <summary>
		/// These two constants choose which branch btnOk_Click takes.
		/// </summary>
		public const int IT_ADD = 1;
		public const int IT_MODIFY = 2;


		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.ComponentModel.Container components = null;
		private weltedex.share.control.CTextBox tbRoutePattern;
		private weltedex.share.control.CListView m_lvRoutingPattern = null;
		/// <summary>
		/// Starts as add mode; only the prefilling constructor switches it to modify.
		/// </summary>
		private int m_nInputType = IT_ADD; 
		private System.Windows.Forms.Label lbRoutingPattern;
		private weltedex.share.MenuNode m_oServerNode;
		private SetTranslation m_oTranslateOutGoing;
        private weltedex.share.control.CCheckBox ckEmergency;

        public PatternProperties(ref weltedex.share.control.CListView lvRoutingPattern, weltedex.share.MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
			InitializeComponent();

			m_lvRoutingPattern = lvRoutingPattern;

			// Replaces the incoming-call caption that SetTranslation gives its group box, using
			// that control's Text property.
			m_oTranslateOutGoing.Text = "Number Translation on Outgoing Call";

			// Init fills the translation combos. It must run before CallingId or CalledId are set,
			// because those setters search the combo items.
			m_oTranslateOutGoing.Init(m_oServerNode);
		}

		/// <summary>
		/// Chains to the short constructor first, so the combos are already loaded when the ids are
		/// applied below.
		/// </summary>
		public PatternProperties(ref weltedex.share.control.CListView lvRoutingPattern, weltedex.share.MenuNode oServerNode, string sPattern, int nCallingId, int nCalledId, string sEmergency)
			:this(ref lvRoutingPattern, oServerNode)
		{
			m_nInputType = IT_MODIFY;

			tbRoutePattern.Text = sPattern;
			
			// An id missing from the list leaves the combo on whatever Init selected, normally the
			// N/A entry.
			m_oTranslateOutGoing.CallingId = nCallingId;
			m_oTranslateOutGoing.CalledId = nCalledId;

            // The comparison ignores case, so "true" or "True" ticks the box; any other string
            // leaves it unchecked.
            if (sEmergency.ToUpper().CompareTo("TRUE") == 0)
            {
                ckEmergency.Checked = true;
            }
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
            this.tbRoutePattern = new weltedex.share.control.CTextBox();
            this.m_oTranslateOutGoing = new weltedex.ui.component.SetTranslation();
            this.lbRoutingPattern = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.ckEmergency = new weltedex.share.control.CCheckBox();
            this.SuspendLayout();
            // 
            // tbRoutePattern
            // 
            this.tbRoutePattern.Location = new System.Drawing.Point(136, 24);
            this.tbRoutePattern.Name = "tbRoutePattern";
            this.tbRoutePattern.Size = new System.Drawing.Size(160, 21);
            this.tbRoutePattern.TabIndex = 0;
            this.tbRoutePattern.Text = "";
            // 
            // m_oTranslateOutGoing
            // 
            this.m_oTranslateOutGoing.Location = new System.Drawing.Point(24, 72);
            this.m_oTranslateOutGoing.Name = "m_oTranslateOutGoing";
            this.m_oTranslateOutGoing.Size = new System.Drawing.Size(280, 88);
            this.m_oTranslateOutGoing.TabIndex = 7;
            this.m_oTranslateOutGoing.TabStop = false;
            // 
            // lbRoutingPattern
            // 
            this.lbRoutingPattern.Location = new System.Drawing.Point(25, 29);
            this.lbRoutingPattern.Name = "lbRoutingPattern";
            this.lbRoutingPattern.Size = new System.Drawing.Size(144, 23);
            this.lbRoutingPattern.TabIndex = 5;
            this.lbRoutingPattern.Text = "Routing Pattern";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(160, 208);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 21;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.Location = new System.Drawing.Point(80, 208);
            this.btnOk.Name = "btnOk";
            this.btnOk.TabIndex = 20;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ckEmergency
            // 
            this.ckEmergency.Location = new System.Drawing.Point(24, 168);
            this.ckEmergency.Name = "ckEmergency";
            this.ckEmergency.TabIndex = 14;
            this.ckEmergency.Text = "Emergency";
            // 
            // PatternProperties
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(320, 247);
            this.Controls.Add(this.ckEmergency);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tbRoutePattern);
            this.Controls.Add(this.m_oTranslateOutGoing);
            this.Controls.Add(this.lbRoutingPattern);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "PatternProperties";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Routing Pattern Properties";
            this.ResumeLayout(false);

		}
		#endregion

		#region Event/Delegator

		/// <summary>
		/// Returns false after warning the user and focusing the pattern box. An empty pattern is
		/// rejected first, then any pattern that fails either of the two Common checks.
		/// </summary>
		private bool IsValidate()
		{
			if(tbRoutePattern.Text.Length == 0)
			{
				MessageBox.Show(this,"Please enter to routing pattern value!","Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				tbRoutePattern.Focus();
				return false;
			}

			if(!Common.IsPatternChar(2, tbRoutePattern.Text) || !Common.IsDestinValidString(tbRoutePattern.Text))
			{
				tbRoutePattern.Focus();
				MessageBox.Show(this,"Pattern Format Error! (" + tbRoutePattern.Text + ")", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Route Pattern 을 추가
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(IsValidate())
				{
		    		// Holds the two visible columns: sequence number and pattern.
		    		string[] arr = new String[2];
					MnmItem oItem;

					if(m_nInputType == IT_ADD)
					{
						// Numbering is count + 1: with 3 rows already in the list, the new row
						// shows "4".
						arr[0] = m_lvRoutingPattern.Items.Count + 1 + "";
						arr[1] = tbRoutePattern.Text;
	
						oItem = new MnmItem(arr, 0, null);
						// CalledId and CallingId are -1 when N/A is chosen, so -1 is stored as-is.
						oItem.Id = m_oTranslateOutGoing.CalledId.ToString();
						oItem.Type = m_oTranslateOutGoing.CallingId;

                        if (ckEmergency.Checked)
                        {
                            // Writes the same strings that the modify constructor parses back into
                            // the checkbox.
                            oItem.Param_1 = "TRUE";
                        }
                        else
                        {
                            oItem.Param_1 = "FALSE";
                        }

                        m_lvRoutingPattern.Items.Add(oItem);
					}
					else if(m_nInputType == IT_MODIFY)
					{
						// BeginUpdate and EndUpdate wrap the in-place edits so the list repaints
						// once.
						m_lvRoutingPattern.BeginUpdate();

						// Takes the first selected row. If nothing is selected the indexer throws
						// and the catch below reports it, leaving the dialog open.
						oItem = (MnmItem)m_lvRoutingPattern.SelectedItems[0];
						oItem.SubItems[1].Text = tbRoutePattern.Text;
						oItem.Id = m_oTranslateOutGoing.CalledId.ToString();
						oItem.Type = m_oTranslateOutGoing.CallingId;

                        if (ckEmergency.Checked)
                        {
                            oItem.Param_1 = "TRUE";
                        }
                        else
                        {
                            oItem.Param_1 = "FALSE";
                        }

						m_lvRoutingPattern.EndUpdate();
					}

					this.Close();
				}
			}
			catch(Exception exp)
			{
				// Any failure is shown to the user and the dialog stays open.
				MessageBox.Show(this,exp.Message,"Error",MessageBoxButtons.OK, MessageBoxIcon.Error);	
			}
		}
		#endregion
	}
}
