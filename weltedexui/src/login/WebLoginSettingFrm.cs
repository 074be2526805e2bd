/*
 * Edits the LDAP server port kept by a WebLoginFrm. The constructor copies the parent's LdapPort
 * into the text box. OK writes the text back and closes only if the box is not empty. Cancel, or
 * Escape through CancelButton, closes without writing anything.
 */
#region

using System;
using System.Windows.Forms;

#endregion

namespace weltedex.ui.login {
#region

public class WebLoginSettingFrm : Form {
    #region Designer generated code

    private Button btnOk;
    private Label label1;
    private TextBox tbLdapPort;
    private Label label2;
    private Button btnCancel;

    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
        if (disposing && components != null)
            components.Dispose();

        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        btnOk = new Button();
        label1 = new Label();
        tbLdapPort = new TextBox();
        label2 = new Label();
        btnCancel = new Button();
        SuspendLayout();

        // btnOk
        btnOk.Location = new System.Drawing.Point(89, 72);
        btnOk.Name = "btnOk";
        btnOk.Size = new System.Drawing.Size(74, 25);
        btnOk.TabIndex = 0;
        btnOk.Text = "Ok";
        btnOk.UseVisualStyleBackColor = true;
        btnOk.Click += new EventHandler(btnOk_Click);

        // label1
        label1.AutoSize = true;
        label1.Location = new System.Drawing.Point(28, 25);
        label1.Name = "label1";
        label1.Size = new System.Drawing.Size(60, 13);
        label1.TabIndex = 1;
        label1.Text = "Server Port";

        // tbLdapPort
        tbLdapPort.Location = new System.Drawing.Point(109, 22);
        tbLdapPort.Name = "tbLdapPort";
        tbLdapPort.Size = new System.Drawing.Size(60, 20);
        tbLdapPort.TabIndex = 2;
        tbLdapPort.Text = "389";

        // label2
        label2.AutoSize = true;
        label2.Location = new System.Drawing.Point(183, 25);
        label2.Name = "label2";
        label2.Size = new System.Drawing.Size(119, 13);
        label2.TabIndex = 1;
        label2.Text = "<ldap default port: 389>";

        // btnCancel
        btnCancel.DialogResult = DialogResult.Cancel;
        btnCancel.Location = new System.Drawing.Point(169, 72);
        btnCancel.Name = "btnCancel";
        btnCancel.Size = new System.Drawing.Size(74, 25);
        btnCancel.TabIndex = 0;
        btnCancel.Text = "Cancel";
        btnCancel.UseVisualStyleBackColor = true;

        // WebLoginSettingFrm
        AcceptButton = btnOk;
        AutoScaleMode = AutoScaleMode.None;
        CancelButton = btnCancel;
        ClientSize = new System.Drawing.Size(332, 118);
        Controls.Add(tbLdapPort);
        Controls.Add(label2);
        Controls.Add(label1);
        Controls.Add(btnCancel);
        Controls.Add(btnOk);
        Font = new System.Drawing.Font(
            "Microsoft Sans Serif",
            8.25F,
            System.Drawing.FontStyle.Regular,
            System.Drawing.GraphicsUnit.Point,
            ((byte) (0)));
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "WebLoginSettingFrm";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Login Setting";
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion

    private WebLoginFrm m_oParent = null;

    public WebLoginSettingFrm(WebLoginFrm oParent) {
        InitializeComponent();

        m_oParent = oParent;

        // Replaces the designer's default of 389 with the port the parent currently holds.
        tbLdapPort.Text = m_oParent.LdapPort;
    }

    private void btnOk_Click(object sender, EventArgs e) {
        // Only emptiness is checked, so any non-empty text is copied to the parent as typed. An
        // empty box keeps the dialog open and puts focus back in it.
        if (tbLdapPort.Text.Length == 0) {
            MessageBox.Show(
                this,
                "Please enter to server port.",
                "Warning",
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
            tbLdapPort.Focus();
        } else {
            m_oParent.LdapPort = tbLdapPort.Text;
            Close();
        }
    }
}

#endregion
}
