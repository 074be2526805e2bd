/*
 * A Windows Forms control for editing failed-call redirection settings: a master checkbox, a
 * target server IP and port, and a set of failure-cause checkboxes. setProperties loads a property
 * string into these controls. ToString writes the controls back as key=value pairs joined by '&',
 * with the selected causes separated by ':'. The master checkbox decides whether the group box
 * holding every other input is enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using weltedex.comm;
namespace weltedex.ui.component
{
	public class SetFailCallRedirection : UserControl
	{
		private GroupBox gbFailCallRedirection;
		public weltedex.share.control.CTextBox tbTargetServerIp;
		private Label label1;
		public weltedex.share.control.CCheckBox ckFailCallRedirection;
		public weltedex.share.control.CTextBox tbTargetServerPort;
		private Label label2;
		private GroupBox groupBox2;
		public weltedex.share.control.CCheckBox ckBusy;
		public weltedex.share.control.CCheckBox ckIncompleteAddress;
		public weltedex.share.control.CCheckBox ckTemporaryUnavailable;
		public weltedex.share.control.CCheckBox ckNotFound;
		public weltedex.share.control.CCheckBox ckForbidden;
		public weltedex.share.control.CCheckBox ckGlobalFail;
		public weltedex.share.control.CCheckBox ckServerFail;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public SetFailCallRedirection()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// CheckedChanged does not fire for the initial state, so the handler is run once here
			// to make the group's Enabled match the checkbox. The checkbox starts unchecked, so
			// the group starts disabled.
			ckFailCallRedirection_CheckedChanged(ckFailCallRedirection, null);
		}

    private void ckFailCallRedirection_CheckedChanged(object sender, System.EventArgs e)
    {
      // The master checkbox is placed outside the group box, so it stays usable. Disabling the
      // group disables every input inside it.
      gbFailCallRedirection.Enabled = ckFailCallRedirection.Checked;
    }

    public void setProperties(string sPropsText)
    {
      // Any key missing from the text leaves its control unchanged.
      CAttributeToken token = new CAttributeToken(sPropsText);
      if (token.Name.ContainsKey("fail.call.redirect"))
      {
        string sTemp = token.Name["fail.call.redirect"].ToString();
        // Only "TRUE", in any letter case, turns redirection on; any other value turns it off.
        if (sTemp.ToUpper().CompareTo("TRUE") == 0)
        {
          ckFailCallRedirection.Checked = true;
        }
        else
        {
          ckFailCallRedirection.Checked = false;
        }
      }
      if (token.Name.ContainsKey("target.ip"))
      {
        this.tbTargetServerIp.Text = token.Name["target.ip"].ToString();
      }
      if (token.Name.ContainsKey("target.port"))
      {
        this.tbTargetServerPort.Text = token.Name["target.port"].ToString();
      }
      if (token.Name.ContainsKey("fail.cause"))
      {
        string sTemp = token.Name["fail.cause"].ToString();
        // Each ':'-separated code checks its box, and unknown codes are ignored. No box is ever
        // unchecked here, so causes that were already checked stay checked.
        string[] sList = sTemp.Split(new char[] { ':' });
        for (int i = 0; i < sList.Length; i++)
        {
          switch (sList[i])
          {
            case "5XX":
              ckServerFail.Checked = true;
              break;
            case "6XX":
              ckGlobalFail.Checked = true;
              break;
            case "403":
              ckForbidden.Checked = true;
              break;
            case "404":
              ckNotFound.Checked = true;
              break;
            case "480":
              ckTemporaryUnavailable.Checked = true;
              break;
            case "484":
              ckIncompleteAddress.Checked = true;
              break;
            case "486":
              ckBusy.Checked = true;
              break;
          }
        }
      }
    }

    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      // When redirection is off, only the flag is written; the IP, port and causes are left out.
      if (ckFailCallRedirection.Checked)
      {
        sb.Append("fail.call.redirect=TRUE");
        sb.Append("&target.ip=").Append(this.tbTargetServerIp.Text);
        sb.Append("&target.port=").Append(this.tbTargetServerPort.Text);
        sb.Append("&fail.cause=");
        if (ckServerFail.Checked)
        {
          sb.Append("5XX:");
        }
        if (ckGlobalFail.Checked)
        {
          sb.Append("6XX:");
        }
        if (ckForbidden.Checked)
        {
          sb.Append("403:");
        }
        if (ckNotFound.Checked)
        {
          sb.Append("404:");
        }
        if (ckTemporaryUnavailable.Checked)
        {
          sb.Append("480:");
        }
        if (ckIncompleteAddress.Checked)
        {
          sb.Append("484:");
        }
        if (ckBusy.Checked)
        {
          sb.Append("486:");
        }
        // Every code is appended with a trailing ':', which is removed here. For example, Server
        // Failure plus Busy gives "5XX:486:", which becomes "5XX:486". With no cause checked, the
        // last character is '=', so "fail.cause=" is kept as it is.
        if (sb[sb.Length - 1].CompareTo(':') == 0)
        {
          sb.Remove(sb.Length - 1, 1);
        }
      }
      else
      {
        sb.Append("fail.call.redirect=FALSE");
      }

      return sb.ToString();
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Designer components are released only on explicit disposal, not from a finalizer.
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.gbFailCallRedirection = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ckBusy = new weltedex.share.control.CCheckBox();
            this.ckIncompleteAddress = new weltedex.share.control.CCheckBox();
            this.ckTemporaryUnavailable = new weltedex.share.control.CCheckBox();
            this.ckNotFound = new weltedex.share.control.CCheckBox();
            this.ckForbidden = new weltedex.share.control.CCheckBox();
            this.ckGlobalFail = new weltedex.share.control.CCheckBox();
            this.ckServerFail = new weltedex.share.control.CCheckBox();
            this.tbTargetServerPort = new weltedex.share.control.CTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbTargetServerIp = new weltedex.share.control.CTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ckFailCallRedirection = new weltedex.share.control.CCheckBox();
            this.gbFailCallRedirection.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbFailCallRedirection
            // 
            this.gbFailCallRedirection.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbFailCallRedirection.Controls.Add(this.groupBox2);
            this.gbFailCallRedirection.Controls.Add(this.tbTargetServerPort);
            this.gbFailCallRedirection.Controls.Add(this.label2);
            this.gbFailCallRedirection.Controls.Add(this.tbTargetServerIp);
            this.gbFailCallRedirection.Controls.Add(this.label1);
            this.gbFailCallRedirection.Location = new System.Drawing.Point(3, 3);
            this.gbFailCallRedirection.Name = "gbFailCallRedirection";
            this.gbFailCallRedirection.Size = new System.Drawing.Size(309, 271);
            this.gbFailCallRedirection.TabIndex = 0;
            this.gbFailCallRedirection.TabStop = false;
            this.gbFailCallRedirection.Text = "                                ";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.ckBusy);
            this.groupBox2.Controls.Add(this.ckIncompleteAddress);
            this.groupBox2.Controls.Add(this.ckTemporaryUnavailable);
            this.groupBox2.Controls.Add(this.ckNotFound);
            this.groupBox2.Controls.Add(this.ckForbidden);
            this.groupBox2.Controls.Add(this.ckGlobalFail);
            this.groupBox2.Controls.Add(this.ckServerFail);
            this.groupBox2.Location = new System.Drawing.Point(13, 93);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(280, 162);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Call Failure Cause";
            // 
            // ckBusy
            // 
            this.ckBusy.AutoSize = true;
            this.ckBusy.Location = new System.Drawing.Point(21, 136);
            this.ckBusy.Name = "ckBusy";
            this.ckBusy.Size = new System.Drawing.Size(76, 17);
            this.ckBusy.TabIndex = 0;
            this.ckBusy.Text = "Busy (486)";
            this.ckBusy.UseVisualStyleBackColor = true;
            // 
            // ckIncompleteAddress
            // 
            this.ckIncompleteAddress.AutoSize = true;
            this.ckIncompleteAddress.Location = new System.Drawing.Point(21, 117);
            this.ckIncompleteAddress.Name = "ckIncompleteAddress";
            this.ckIncompleteAddress.Size = new System.Drawing.Size(146, 17);
            this.ckIncompleteAddress.TabIndex = 0;
            this.ckIncompleteAddress.Text = "Incomplete Address (484)";
            this.ckIncompleteAddress.UseVisualStyleBackColor = true;
            // 
            // ckTemporaryUnavailable
            // 
            this.ckTemporaryUnavailable.AutoSize = true;
            this.ckTemporaryUnavailable.Location = new System.Drawing.Point(21, 98);
            this.ckTemporaryUnavailable.Name = "ckTemporaryUnavailable";
            this.ckTemporaryUnavailable.Size = new System.Drawing.Size(162, 17);
            this.ckTemporaryUnavailable.TabIndex = 0;
            this.ckTemporaryUnavailable.Text = "Temporary Unavailable (480)";
            this.ckTemporaryUnavailable.UseVisualStyleBackColor = true;
            // 
            // ckNotFound
            // 
            this.ckNotFound.AutoSize = true;
            this.ckNotFound.Location = new System.Drawing.Point(21, 79);
            this.ckNotFound.Name = "ckNotFound";
            this.ckNotFound.Size = new System.Drawing.Size(103, 17);
            this.ckNotFound.TabIndex = 0;
            this.ckNotFound.Text = "Not Found (404)";
            this.ckNotFound.UseVisualStyleBackColor = true;
            // 
            // ckForbidden
            // 
            this.ckForbidden.AutoSize = true;
            this.ckForbidden.Location = new System.Drawing.Point(21, 60);
            this.ckForbidden.Name = "ckForbidden";
            this.ckForbidden.Size = new System.Drawing.Size(100, 17);
            this.ckForbidden.TabIndex = 0;
            this.ckForbidden.Text = "Forbidden (403)";
            this.ckForbidden.UseVisualStyleBackColor = true;
            // 
            // ckGlobalFail
            // 
            this.ckGlobalFail.AutoSize = true;
            this.ckGlobalFail.Location = new System.Drawing.Point(21, 41);
            this.ckGlobalFail.Name = "ckGlobalFail";
            this.ckGlobalFail.Size = new System.Drawing.Size(119, 17);
            this.ckGlobalFail.TabIndex = 0;
            this.ckGlobalFail.Text = "Global Failure (6XX)";
            this.ckGlobalFail.UseVisualStyleBackColor = true;
            // 
            // ckServerFail
            // 
            this.ckServerFail.AutoSize = true;
            this.ckServerFail.Location = new System.Drawing.Point(21, 22);
            this.ckServerFail.Name = "ckServerFail";
            this.ckServerFail.Size = new System.Drawing.Size(120, 17);
            this.ckServerFail.TabIndex = 0;
            this.ckServerFail.Text = "Server Failure (5XX)";
            this.ckServerFail.UseVisualStyleBackColor = true;
            // 
            // tbTargetServerPort
            // 
            this.tbTargetServerPort.Location = new System.Drawing.Point(127, 56);
            this.tbTargetServerPort.Name = "tbTargetServerPort";
            this.tbTargetServerPort.Size = new System.Drawing.Size(72, 20);
            this.tbTargetServerPort.TabIndex = 2;
            this.tbTargetServerPort.Text = "5060";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(94, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Target Server Port";
            // 
            // tbTargetServerIp
            // 
            this.tbTargetServerIp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTargetServerIp.Location = new System.Drawing.Point(127, 29);
            this.tbTargetServerIp.Name = "tbTargetServerIp";
            this.tbTargetServerIp.Size = new System.Drawing.Size(166, 20);
            this.tbTargetServerIp.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Target Server IP";
            // 
            // ckFailCallRedirection
            // 
            this.ckFailCallRedirection.AutoSize = true;
            this.ckFailCallRedirection.Location = new System.Drawing.Point(16, 0);
            this.ckFailCallRedirection.Name = "ckFailCallRedirection";
            this.ckFailCallRedirection.Size = new System.Drawing.Size(131, 17);
            this.ckFailCallRedirection.TabIndex = 3;
            this.ckFailCallRedirection.Text = "Failed Call Redirection";
            this.ckFailCallRedirection.UseVisualStyleBackColor = true;
            this.ckFailCallRedirection.CheckedChanged += new System.EventHandler(this.ckFailCallRedirection_CheckedChanged);
            // 
            // SetFailCallRedirection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ckFailCallRedirection);
            this.Controls.Add(this.gbFailCallRedirection);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "SetFailCallRedirection";
            this.Size = new System.Drawing.Size(315, 277);
            this.gbFailCallRedirection.ResumeLayout(false);
            this.gbFailCallRedirection.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

    #endregion
	}
}
