/*
 * Shows a borderless, semi-transparent black popup that stays on top and out of the taskbar, with
 * a white label for short text. setToolTip puts text in the label and sizes the label and form
 * together from the character count.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Player
{
	/// <summary>
	/// Summary description for HideForm.
	/// </summary>
	public class HideForm : System.Windows.Forms.Form
	{
    private System.Windows.Forms.Label label;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    public HideForm()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // A 60% opacity black background lets the white label text stand out while the content
      // behind it still shows through.
      Opacity = 0.6;
      this.BackColor = Color.Black;
      TopMost = true;
    }

    /// <summary>
    /// Clean up any resources being used.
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
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.label = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // label
      // 
      this.label.BackColor = System.Drawing.Color.Transparent;
      this.label.Font = new System.Drawing.Font("돋움", 9F);
      this.label.ForeColor = System.Drawing.Color.White;
      this.label.Location = new System.Drawing.Point(0, 0);
      this.label.Name = "label";
      this.label.TabIndex = 0;
      this.label.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      // 
      // HideForm
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.ClientSize = new System.Drawing.Size(119, 0);
      this.Controls.Add(this.label);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Name = "HideForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "HideForm";
      this.ResumeLayout(false);

    }
    #endregion

    public void setToolTip(string tip)
    {
      // Width is estimated at 8 pixels per character, so "Play" gives 32.
      int tipLength = tip.Length * 8;
      
      label.Text = tip;
      // Text with a newline gets two 16-pixel rows and width scaled by 5/9: 18 characters give
      // 144, then 80.
      if(tip.IndexOf("\n") < 0)
      {
        label.Size = new Size(tipLength, 16);
        this.Size = new Size(tipLength, 16);
      }
      else
      {
        label.Size = new Size(tipLength *  5 / 9, 32);
        this.Size = new Size(tipLength *  5 / 9, 32);
      }        
    }
	}
}
