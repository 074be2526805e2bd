/*
 * Edits an auto-upgrade server stored as a directory entry through the server node's Ldap helper,
 * together with the list of device models whose images it serves. The loading constructor reads
 * the entry's attributes into the controls and switches to modify mode. It splits the apatProps
 * string into key=value settings and turns each apatImageInfo value into one table row. Ok
 * validates the fields and gathers the changed attributes into a hashtable. It then creates or
 * updates the device entry and writes the reference entry that points back to it. Deleting a model
 * row sends a remove command to an IP-PBX server over the HTTP client, and an Upload cell opens
 * the file upload dialog with the form's FTP settings.
 */
using System;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using XPTable.Models;
using XPTable.Editors;
using XPTable.Renderers;

using weltedex.share.control;

namespace weltedex.ui.device.prop
{
    /// <summary>
    /// Dialog form whose m_oContentType and m_sCurrentDnPath decide whether Ok creates a new entry
    /// or rewrites the loaded one.
    /// </summary>
    public class AutoUpgradeServerPropertiesFrm : System.Windows.Forms.Form
    {
        /// <summary>
        /// These two values are written as the server.type property by btnOk_Click and matched by
        /// the loading constructor, which reads ST_GENERAL for the general web server and anything
        /// else for the IP-PBX server.
        /// </summary>
        public const int ST_MINETOR = 0;
        public const int ST_GENERAL = 1;

        /// <summary>
        /// List form that receives the new or updated row after a save. It may be null, and
        /// btnOk_Click then skips the list update and uses PATH_DEVICES as the base of a new entry.
        /// </summary>
        private DeviceIntegratedListFrm m_oFrame = null;

        /// <summary>
        /// Its DS member, cast to DServer, supplies the Ldap helper used for every read and write
        /// in this form.
        /// </summary>
        private weltedex.share.MenuNode m_oServerNode = null;

        /// <summary>
        /// Starts as ctAdd and becomes ctModify only at the end of the loading constructor.
        /// btnOk_Click branches on it and passes it to each isUpdateAttribute check.
        /// </summary>
        private weltedex.comm.ContentType m_oContentType = weltedex.comm.ContentType.ctAdd;
        /// <summary>
        /// DN of the device entry: set by the loading constructor, or by btnOk_Click right after a
        /// new entry is created, so the reference entry can name its owner.
        /// </summary>
        private string m_sCurrentDnPath = "";
        /// <summary>
        /// DN of the linked reference entry, read from cmatTerminalRef. When it is empty, a modify
        /// does not rewrite any reference.
        /// </summary>
        private string m_sTerminalRef = "";

        /// <summary>
        /// Name as loaded. IsValidField runs the duplicate-name lookup only when the name differs
        /// from it, so an unchanged name is not reported as its own duplicate.
        /// </summary>
        private string m_sOldName = "";
        private string m_sOldUrl = "";
        private string m_sOldUrl6 = "";

        private System.Windows.Forms.Label label2;
        private share.control.CTextBox tbServerName;
        private share.control.CTextBox tbDescription;
        private System.Windows.Forms.Label label1;
        private share.control.CTextBox tbServerURL;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private weltedex.share.control.CTable tModel;
        private XPTable.Models.ColumnModel m_oColumnModel;
        private XPTable.Models.TableModel m_oTableModel;
        private XPTable.Models.TextColumn colModel;
        private XPTable.Models.TextColumn colVersion;
        private XPTable.Models.TextColumn colDateTime;
        private XPTable.Models.ButtonColumn colUpload;
        private share.control.CTextBox tbUserPassword;
        private share.control.CTextBox tbUserId;
        private share.control.CTextBox tbPort;
        private share.control.CCheckBox ckServerEnable;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.GroupBox gbServerT;
        private weltedex.share.control.CRadioButton rbMineTor;
        private weltedex.share.control.CRadioButton rbGeneral;
        private weltedex.share.control.CComboBox cbDevicePool;
        private System.Windows.Forms.Label lbDevicePool;
        private System.Windows.Forms.Label label9;
        private weltedex.share.control.CCheckBox ckHttpAuthentication;
        private System.Windows.Forms.LinkLabel llDevicePool;
        private weltedex.share.control.CCheckBox ckPassiveMode;
        private RibbonStyle.RibbonMenuButton btnDelete;
        private RibbonStyle.RibbonMenuButton btnAdd;
        private weltedex.share.control.CTextBox tbUrl6;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Add-mode constructor. The loading constructor chains to it, so the combo, the header
        /// renderer and the table setup are always in place before any attribute is loaded.
        /// </summary>
        public AutoUpgradeServerPropertiesFrm(DeviceIntegratedListFrm oFrame, weltedex.share.MenuNode oServerNode)
        {
            m_oFrame = oFrame;
            m_oServerNode = oServerNode;

            InitializeComponent();

            // The pool combo is filled before anything else, because the loading constructor looks
            // up the saved pool id among these items.
            weltedex.comm.DeviceFactory.loadDevicePoolCombo(((weltedex.comm.DServer) m_oServerNode.DS).Ldap, ref cbDevicePool);

            // The renderer is created before the font, and the same font object is then given to
            // both the header and the table so they match.
            GradientHeaderRenderer header = new GradientHeaderRenderer();
            tModel.HeaderRenderer = header;

            System.Drawing.Font local_font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            header.Font = local_font;
            tModel.Font = local_font;

            // The loading constructor calls addedItems again after it has filled the fields and
            // the table.
            tModel.addedItems();
        }

        /// <summary>
        /// This loads an existing entry into the form and switches the dialog to modify mode.
        /// Attributes that are missing keep the designer defaults.
        /// </summary>
        public AutoUpgradeServerPropertiesFrm(DeviceIntegratedListFrm oFrame, weltedex.share.MenuNode oServerNode, string sCurrentDnPath)
            : this(oFrame, oServerNode)
        {
            // Any failure while reading is rethrown to the caller, so the form is never left
            // half-loaded in modify mode.
            try
            {
                m_sCurrentDnPath = sCurrentDnPath;
                // The result maps attribute names to CAttribute values. Each block below runs only
                // if its key is present.
                Hashtable ht_attr = ((weltedex.comm.DServer) m_oServerNode.DS).Ldap.getProperty(sCurrentDnPath);

                if (ht_attr.ContainsKey("cn"))
                {
                    tbServerName.Text = ((weltedex.ldap.CAttribute) ht_attr["cn"]).Value;
                    m_sOldName = tbServerName.Text;
                }

                if (ht_attr.ContainsKey("description"))
                {
                    tbDescription.Text = ((weltedex.ldap.CAttribute) ht_attr["description"]).Value;
                }

                if (ht_attr.ContainsKey("apatProps"))
                {
                    string s_attr = ((weltedex.ldap.CAttribute) ht_attr["apatProps"]).Value;
                    // The property string is split at "&" into key=value pairs, and each value is
                    // fetched by key with "=" as the separator.
                    weltedex.comm.CAttributeTokenizer token = new weltedex.comm.CAttributeTokenizer(s_attr, "&");

                    string s_value = "";
                    s_value = token.GetKeyByValue("server.url", "=");
                    if (s_value.CompareTo("") != 0)
                    {
                        tbServerURL.Text = s_value;
                    }
					
					s_value = "";
					s_value = token.GetKeyByValue("server.url6", "=");
					if (s_value.CompareTo("") != 0)
                    {
						tbUrl6.Text = s_value;
                    }

                    m_sOldUrl = tbServerURL.Text;
					m_sOldUrl6 = tbUrl6.Text;

                    // Port, user id and password are assigned whatever the tokenizer returns,
                    // unlike the URLs, so a missing key replaces the designer default, including
                    // the port's 21.
                    tbPort.Text = token.GetKeyByValue("ftp.port", "=");
                    tbUserId.Text = token.GetKeyByValue("ftp.id", "=");
                    tbUserPassword.Text = token.GetKeyByValue("ftp.pw", "=");

                    string s_passive = token.GetKeyByValue("ftp.passive", "=");
                    if (s_passive.CompareTo("") != 0)
                    {
                        // Passive mode turns off only for the exact text "FALSE". Any other
                        // non-empty value turns it on, and an empty value keeps the default.
                        if (s_passive.CompareTo("FALSE") == 0)
                            ckPassiveMode.Checked = false;
                        else
                            ckPassiveMode.Checked = true;
                    }

                    string s_enable = token.GetKeyByValue("enable", "=");
                    // The enable flag is matched in upper case, so "true" and "TRUE" both enable
                    // it. Otherwise the box stays unchecked.
                    if (s_enable.ToUpper().CompareTo("TRUE") == 0)
                        ckServerEnable.Checked = true;

                    string s_server_type = token.GetKeyByValue("server.type", "=");
                    // Only the value ST_GENERAL selects the general server. A missing or unknown
                    // type falls back to the IP-PBX type.
                    if (s_server_type.CompareTo(ST_GENERAL.ToString()) == 0)
                        rbGeneral.Checked = true;
                    else
                        rbMineTor.Checked = true;

                    // Both branches set the box, so a missing http.auth key unchecks it even
                    // though the designer starts it checked. The enable flag above only ever sets
                    // its box to true.
                    string s_http_auth = token.GetKeyByValue("http.auth", "=");
                    if (s_http_auth.ToUpper().CompareTo("TRUE") == 0)
                        ckHttpAuthentication.Checked = true;
                    else
                        ckHttpAuthentication.Checked = false;
                }

                if (ht_attr.ContainsKey("apatImageInfo"))
                {
                    // Each value of this multi-valued attribute is one model row. The table is
                    // cleared first so the loaded rows replace any existing ones.
                    ArrayList v_value = ((weltedex.ldap.CAttribute) ht_attr["apatImageInfo"]).getValues();
                    tModel.TableModel.Rows.Clear();

                    string s_attr = "";
                    string s_mode = "";
                    string s_login = "";
                    for (int i = 0; i < v_value.Count; i++)
                    {
                        s_attr = v_value[i].ToString();
                        weltedex.comm.CAttributeTokenizer token = new weltedex.comm.CAttributeTokenizer(s_attr, "&");

                        // The fourth cell is the caption of the Upload button column. Model,
                        // version and datetime come straight from the keys.
                        string[] s_cols = new string[] { token.GetKeyByValue("model", "="), token.GetKeyByValue("version", "="), token.GetKeyByValue("datetime", "="), "Upload" };

                        s_mode = token.GetKeyByValue("upgrade_mode", "=");
						s_login = token.GetKeyByValue("allow_login", "=");
                        CModelRow oRow = new CModelRow(s_cols);
                        try
                        {
                            // An upgrade mode that is missing or not numeric loads as 0.
                            oRow.Mode = int.Parse(s_mode);
                        }
                        catch (Exception)
                        {
                            oRow.Mode = 0;
                        }

                        // The file name is set only when non-empty, so a row without an fn key
                        // keeps the CModelRow default.
                        string s_filename = token.GetKeyByValue("fn", "=");
                        if (s_filename.CompareTo("") != 0)
                        {
                            oRow.Filename = s_filename;
                        }

                        // Unlike the other flags, allow_login is compared case-sensitively against
                        // "TRUE".
                        if (s_login.CompareTo("TRUE")==0)
                            oRow.IsAfterLoginUpdate = true;
                        else
                            oRow.IsAfterLoginUpdate = false;

                        tModel.TableModel.Rows.Add(oRow);
                    }
                }

                if (ht_attr.ContainsKey("apatDevicePoolId"))
                {
                    // A pool id missing from the combo leaves the selection unchanged. A
                    // non-numeric id throws out of the constructor.
                    int n_id = int.Parse(((weltedex.ldap.CAttribute) ht_attr["apatDevicePoolId"]).Value);
                    // The saved pool id is matched against each combo item's GetId. Setting
                    // SelectedIndex also fires the combo's change handler.
                    for (int i = 0; i < cbDevicePool.Items.Count; i++)
                    {
                        weltedex.share.ListObject lt_obj = (weltedex.share.ListObject) cbDevicePool.Items[i];
                        if (lt_obj.GetId() == n_id)
                        {
                            cbDevicePool.SelectedIndex = i;
                            break;
                        }
                    }
                }

                // The reference DN is kept so that btnOk_Click can rewrite the reference's
                // cmatOwner on a modify.
                if (ht_attr.ContainsKey("cmatTerminalRef"))
                {
                    m_sTerminalRef = ((weltedex.ldap.CAttribute) ht_attr["cmatTerminalRef"]).Value;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Modify mode is set only after every attribute has loaded without an exception.
            m_oContentType = weltedex.comm.ContentType.ctModify;

            // Enables or disables the pool Edit link for the loaded selection, including when the
            // saved id matched no item and the selection stayed unchanged.
            changeDevicePoolItem();
            tModel.addedItems();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. Base.Dispose then releases the form
            // and its controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder1 = new XPTable.Models.DataSourceColumnBinder();
            label2 = new System.Windows.Forms.Label();
            tbServerName = new CTextBox();
            tbDescription = new CTextBox();
            label1 = new System.Windows.Forms.Label();
            tbServerURL = new CTextBox();
            label3 = new System.Windows.Forms.Label();
            groupBox1 = new System.Windows.Forms.GroupBox();
            ckPassiveMode = new CCheckBox();
            tbUserPassword = new CTextBox();
            tbUserId = new CTextBox();
            tbPort = new CTextBox();
            label7 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            m_oColumnModel = new XPTable.Models.ColumnModel();
            colModel = new XPTable.Models.TextColumn();
            colVersion = new XPTable.Models.TextColumn();
            colDateTime = new XPTable.Models.TextColumn();
            colUpload = new XPTable.Models.ButtonColumn();
            btnOk = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            groupBox2 = new System.Windows.Forms.GroupBox();
            btnDelete = new RibbonStyle.RibbonMenuButton();
            btnAdd = new RibbonStyle.RibbonMenuButton();
            tModel = new CTable();
            m_oTableModel = new XPTable.Models.TableModel();
            label8 = new System.Windows.Forms.Label();
            ckServerEnable = new CCheckBox();
            gbServerT = new System.Windows.Forms.GroupBox();
            rbGeneral = new weltedex.share.control.CRadioButton();
            rbMineTor = new weltedex.share.control.CRadioButton();
            cbDevicePool = new CComboBox();
            lbDevicePool = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            ckHttpAuthentication = new CCheckBox();
            llDevicePool = new System.Windows.Forms.LinkLabel();
            tbUrl6 = new CTextBox();
            label10 = new System.Windows.Forms.Label();
            label11 = new System.Windows.Forms.Label();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tModel)).BeginInit();
            gbServerT.SuspendLayout();
            SuspendLayout();
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(24, 30);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(39, 12);
            label2.TabIndex = 1;
            label2.Text = "Name";
            // 
            // tbServerName
            // 
            tbServerName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            tbServerName.Location = new System.Drawing.Point(112, 24);
            tbServerName.Name = "tbServerName";
            tbServerName.Size = new System.Drawing.Size(336, 21);
            tbServerName.TabIndex = 2;
            // 
            // tbDescription
            // 
            tbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            tbDescription.Location = new System.Drawing.Point(112, 48);
            tbDescription.Name = "tbDescription";
            tbDescription.Size = new System.Drawing.Size(336, 21);
            tbDescription.TabIndex = 4;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(24, 54);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(68, 12);
            label1.TabIndex = 3;
            label1.Text = "Description";
            // 
            // tbServerURL
            // 
            tbServerURL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            tbServerURL.Location = new System.Drawing.Point(112, 98);
            tbServerURL.Name = "tbServerURL";
            tbServerURL.Size = new System.Drawing.Size(284, 21);
            tbServerURL.TabIndex = 7;
            tbServerURL.Text = "http://";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(24, 103);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(72, 12);
            label3.TabIndex = 5;
            label3.Text = "Server URL ";
            // 
            // groupBox1
            // 
            groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            groupBox1.Controls.Add(ckPassiveMode);
            groupBox1.Controls.Add(tbUserPassword);
            groupBox1.Controls.Add(tbUserId);
            groupBox1.Controls.Add(tbPort);
            groupBox1.Controls.Add(label7);
            groupBox1.Controls.Add(label6);
            groupBox1.Controls.Add(label5);
            groupBox1.Controls.Add(label4);
            groupBox1.Location = new System.Drawing.Point(210, 197);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(240, 136);
            groupBox1.TabIndex = 11;
            groupBox1.TabStop = false;
            groupBox1.Text = "FTP Information";
            // 
            // ckPassiveMode
            // 
            ckPassiveMode.Checked = true;
            ckPassiveMode.CheckState = System.Windows.Forms.CheckState.Checked;
            ckPassiveMode.Location = new System.Drawing.Point(16, 104);
            ckPassiveMode.Name = "ckPassiveMode";
            ckPassiveMode.Size = new System.Drawing.Size(129, 24);
            ckPassiveMode.TabIndex = 10;
            ckPassiveMode.Text = "Passive Mode";
            // 
            // tbUserPassword
            // 
            tbUserPassword.Location = new System.Drawing.Point(120, 72);
            tbUserPassword.Name = "tbUserPassword";
            tbUserPassword.PasswordChar = '*';
            tbUserPassword.Size = new System.Drawing.Size(104, 21);
            tbUserPassword.TabIndex = 8;
            // 
            // tbUserId
            // 
            tbUserId.Location = new System.Drawing.Point(120, 48);
            tbUserId.Name = "tbUserId";
            tbUserId.Size = new System.Drawing.Size(104, 21);
            tbUserId.TabIndex = 6;
            // 
            // tbPort
            // 
            tbPort.Location = new System.Drawing.Point(120, 24);
            tbPort.Name = "tbPort";
            tbPort.Size = new System.Drawing.Size(40, 21);
            tbPort.TabIndex = 4;
            tbPort.Text = "21";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(160, 30);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(73, 12);
            label7.TabIndex = 9;
            label7.Text = "(Default: 21)";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(16, 80);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(92, 12);
            label6.TabIndex = 7;
            label6.Text = "User Password";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(16, 56);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(46, 12);
            label5.TabIndex = 5;
            label5.Text = "User ID";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(16, 32);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(27, 12);
            label4.TabIndex = 3;
            label4.Text = "Port";
            // 
            // m_oColumnModel
            // 
            m_oColumnModel.Columns.AddRange(new XPTable.Models.Column[] { colModel, colVersion, colDateTime, colUpload });
            // 
            // colModel
            // 
            colModel.ContentWidth = 39;
            colModel.Editable = false;
            colModel.Text = "Model";
            // 
            // colVersion
            // 
            colVersion.Alignment = ColumnAlignment.Center;
            colVersion.ContentWidth = 93;
            colVersion.Text = "Current Version";
            colVersion.Width = 100;
            // 
            // colDateTime
            // 
            colDateTime.ContentWidth = 59;
            colDateTime.Editable = false;
            colDateTime.Text = "DateTime";
            colDateTime.Width = 100;
            // 
            // colUpload
            // 
            colUpload.ContentWidth = 46;
            colUpload.Text = "Upload";
            colUpload.Width = 60;
            // 
            // btnOk
            // 
            btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            btnOk.Location = new System.Drawing.Point(293, 556);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(75, 23);
            btnOk.TabIndex = 30;
            btnOk.Text = "Ok";
            btnOk.Click += new System.EventHandler(btnOk_Click);
            // 
            // btnCancel
            // 
            btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(373, 556);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 31;
            btnCancel.Text = "Cancel";
            btnCancel.Click += new System.EventHandler(btnCancel_Click);
            // 
            // groupBox2
            // 
            groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            groupBox2.Controls.Add(btnDelete);
            groupBox2.Controls.Add(btnAdd);
            groupBox2.Controls.Add(tModel);
            groupBox2.Location = new System.Drawing.Point(26, 350);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(424, 155);
            groupBox2.TabIndex = 12;
            groupBox2.TabStop = false;
            groupBox2.Text = "APOS Image or Program Upload";
            // 
            // btnDelete
            // 
            btnDelete.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.Null;
            btnDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            btnDelete.ColorBase = System.Drawing.Color.FromArgb(186, 209, 240);
            btnDelete.ColorBaseStroke = System.Drawing.Color.FromArgb(152, 187, 213);
            btnDelete.ColorOn = System.Drawing.Color.FromArgb(255, 214, 78);
            btnDelete.ColorOnStroke = System.Drawing.Color.FromArgb(196, 177, 118);
            btnDelete.ColorPress = System.Drawing.Color.FromArgb(255, 128, 0);
            btnDelete.ColorPressStroke = System.Drawing.Color.FromArgb(128, 64, 0);
            btnDelete.FadingSpeed = 20;
            btnDelete.FlatAppearance.BorderSize = 0;
            btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnDelete.ForeColor = System.Drawing.Color.DarkBlue;
            btnDelete.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.NonGrouping;
            btnDelete.Image = global::Properties.Resources.gtk_remove;
            btnDelete.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Left;
            btnDelete.ImageOffset = 2;
            btnDelete.IsPressed = false;
            btnDelete.KeepPress = false;
            btnDelete.Location = new System.Drawing.Point(384, 124);
            btnDelete.MaxImageSize = new System.Drawing.Point(0, 0);
            btnDelete.MenuPos = new System.Drawing.Point(0, 0);
            btnDelete.Name = "btnDelete";
            btnDelete.Radius = 8;
            btnDelete.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Move;
            btnDelete.Size = new System.Drawing.Size(25, 25);
            btnDelete.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
            btnDelete.SplitDistance = 0;
            btnDelete.TabIndex = 22;
            btnDelete.Title = "";
            btnDelete.UseVisualStyleBackColor = true;
            btnDelete.BackColor = System.Drawing.Color.Transparent;
            btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            btnDelete.Click += new System.EventHandler(btnDelete_Click);
            // 
            // btnAdd
            // 
            btnAdd.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.Null;
            btnAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            btnAdd.ColorBase = System.Drawing.Color.FromArgb(186, 209, 240);
            btnAdd.ColorBaseStroke = System.Drawing.Color.FromArgb(152, 187, 213);
            btnAdd.ColorOn = System.Drawing.Color.FromArgb(255, 214, 78);
            btnAdd.ColorOnStroke = System.Drawing.Color.FromArgb(196, 177, 118);
            btnAdd.ColorPress = System.Drawing.Color.FromArgb(255, 128, 0);
            btnAdd.ColorPressStroke = System.Drawing.Color.FromArgb(128, 64, 0);
            btnAdd.FadingSpeed = 20;
            btnAdd.FlatAppearance.BorderSize = 0;
            btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnAdd.ForeColor = System.Drawing.Color.DarkBlue;
            btnAdd.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.NonGrouping;
            btnAdd.Image = global::Properties.Resources.add;
            btnAdd.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Left;
            btnAdd.ImageOffset = 2;
            btnAdd.IsPressed = false;
            btnAdd.KeepPress = false;
            btnAdd.Location = new System.Drawing.Point(356, 124);
            btnAdd.MaxImageSize = new System.Drawing.Point(0, 0);
            btnAdd.MenuPos = new System.Drawing.Point(0, 0);
            btnAdd.Name = "btnAdd";
            btnAdd.Radius = 8;
            btnAdd.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Move;
            btnAdd.Size = new System.Drawing.Size(25, 25);
            btnAdd.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
            btnAdd.SplitDistance = 0;
            btnAdd.TabIndex = 23;
            btnAdd.Title = "";
            btnAdd.UseVisualStyleBackColor = true;
            btnAdd.BackColor = System.Drawing.Color.Transparent;
            btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            btnAdd.Click += new System.EventHandler(btnAdd_Click);
            // 
            // tModel
            // 
            tModel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            tModel.BorderColor = System.Drawing.Color.Black;
            tModel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            tModel.ColumnModel = m_oColumnModel;
            tModel.DataMember = null;
            tModel.DataSourceColumnBinder = dataSourceColumnBinder1;
            tModel.FullRowSelect = true;
            tModel.GridLines = XPTable.Models.GridLines.Rows;
            tModel.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
            tModel.Location = new System.Drawing.Point(16, 24);
            tModel.Name = "tModel";
            tModel.NoItemsText = "";
            tModel.Size = new System.Drawing.Size(393, 99);
            tModel.TabIndex = 9;
            tModel.TableModel = m_oTableModel;
            tModel.UnfocusedBorderColor = System.Drawing.Color.Black;
            tModel.CellDoubleClick += new XPTable.Events.CellMouseEventHandler(tModel_CellDoubleClick);
            tModel.CellButtonClicked += new XPTable.Events.CellButtonEventHandler(tModel_CellButtonClicked);
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(110, 146);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(182, 12);
            label8.TabIndex = 12;
            label8.Text = "ex) http://172.16.1.10/upgrade/";
            // 
            // ckServerEnable
            // 
            ckServerEnable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            ckServerEnable.Location = new System.Drawing.Point(26, 535);
            ckServerEnable.Name = "ckServerEnable";
            ckServerEnable.Size = new System.Drawing.Size(152, 24);
            ckServerEnable.TabIndex = 21;
            ckServerEnable.Text = "Server Enable";
            // 
            // gbServerT
            // 
            gbServerT.Controls.Add(rbGeneral);
            gbServerT.Controls.Add(rbMineTor);
            gbServerT.Location = new System.Drawing.Point(26, 197);
            gbServerT.Name = "gbServerT";
            gbServerT.Size = new System.Drawing.Size(168, 136);
            gbServerT.TabIndex = 10;
            gbServerT.TabStop = false;
            gbServerT.Text = "Upgrade Server Type";
            // 
            // rbGeneral
            // 
            rbGeneral.Location = new System.Drawing.Point(16, 80);
            rbGeneral.Name = "rbGeneral";
            rbGeneral.Size = new System.Drawing.Size(144, 24);
            rbGeneral.TabIndex = 1;
            rbGeneral.Text = "General Web Server";
            rbGeneral.MouseDown += new System.Windows.Forms.MouseEventHandler(rbMineTor_MouseDown);
            // 
            // rbMineTor
            // 
            rbMineTor.Checked = true;
            rbMineTor.Location = new System.Drawing.Point(16, 48);
            rbMineTor.Name = "rbMineTor";
            rbMineTor.Size = new System.Drawing.Size(144, 24);
            rbMineTor.TabIndex = 0;
            rbMineTor.TabStop = true;
            rbMineTor.Text = "IP-PBX Web Server";
            rbMineTor.MouseDown += new System.Windows.Forms.MouseEventHandler(rbMineTor_MouseDown);
            // 
            // cbDevicePool
            // 
            cbDevicePool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbDevicePool.Location = new System.Drawing.Point(112, 72);
            cbDevicePool.Name = "cbDevicePool";
            cbDevicePool.RightToLeft = System.Windows.Forms.RightToLeft.No;
            cbDevicePool.Size = new System.Drawing.Size(144, 20);
            cbDevicePool.TabIndex = 5;
            cbDevicePool.SelectedIndexChanged += new System.EventHandler(cbDevicePool_SelectedIndexChanged);
            // 
            // lbDevicePool
            // 
            lbDevicePool.AutoSize = true;
            lbDevicePool.Location = new System.Drawing.Point(24, 78);
            lbDevicePool.Name = "lbDevicePool";
            lbDevicePool.Size = new System.Drawing.Size(72, 12);
            lbDevicePool.TabIndex = 69;
            lbDevicePool.Text = "Device Pool";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(110, 162);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(245, 12);
            label9.TabIndex = 70;
            label9.Text = "ex) http://[2001:db8::2]/upgrade/";
            // 
            // ckHttpAuthentication
            // 
            ckHttpAuthentication.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            ckHttpAuthentication.Checked = true;
            ckHttpAuthentication.CheckState = System.Windows.Forms.CheckState.Checked;
            ckHttpAuthentication.Location = new System.Drawing.Point(26, 511);
            ckHttpAuthentication.Name = "ckHttpAuthentication";
            ckHttpAuthentication.Size = new System.Drawing.Size(144, 24);
            ckHttpAuthentication.TabIndex = 20;
            ckHttpAuthentication.Text = "HTTP Authentication";
            // 
            // llDevicePool
            // 
            llDevicePool.AutoSize = true;
            llDevicePool.Location = new System.Drawing.Point(264, 77);
            llDevicePool.Name = "llDevicePool";
            llDevicePool.Size = new System.Drawing.Size(26, 12);
            llDevicePool.TabIndex = 74;
            llDevicePool.TabStop = true;
            llDevicePool.Text = "Edit";
            llDevicePool.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(llDevicePool_LinkClicked);
            // 
            // tbUrl6
            // 
            tbUrl6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            tbUrl6.Location = new System.Drawing.Point(112, 121);
            tbUrl6.Name = "tbUrl6";
            tbUrl6.Size = new System.Drawing.Size(284, 21);
            tbUrl6.TabIndex = 8;
            tbUrl6.Text = "http://";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(402, 103);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(46, 12);
            label10.TabIndex = 5;
            label10.Text = "IPv4 url";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(402, 125);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(46, 12);
            label11.TabIndex = 5;
            label11.Text = "IPv6 url";
            // 
            // AutoUpgradeServerPropertiesFrm
            // 
            AcceptButton = btnOk;
            AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(472, 591);
            Controls.Add(label9);
            Controls.Add(lbDevicePool);
            Controls.Add(label8);
            Controls.Add(tbUrl6);
            Controls.Add(tbServerURL);
            Controls.Add(label11);
            Controls.Add(label10);
            Controls.Add(label3);
            Controls.Add(tbDescription);
            Controls.Add(label1);
            Controls.Add(tbServerName);
            Controls.Add(label2);
            Controls.Add(llDevicePool);
            Controls.Add(ckHttpAuthentication);
            Controls.Add(cbDevicePool);
            Controls.Add(gbServerT);
            Controls.Add(ckServerEnable);
            Controls.Add(groupBox2);
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(groupBox1);
            Name = "AutoUpgradeServerPropertiesFrm";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Auto-Upgrade Server Properties";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tModel)).EndInit();
            gbServerT.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion

        /// <summary>
        /// This adds a model row with empty version and date cells. It is called from the model add
        /// dialog.
        /// </summary>
        public void AddUploadModel(string sModelName, int nUpgradeMode, bool bAfterLoginUpdate)
        {
            // Version and datetime start empty. They are read back as cell text when btnOk_Click
            // serializes the row.
            string[] s_cols = new string[4] { sModelName, null, null, null };
            CModelRow oRow = new CModelRow(s_cols);
            oRow.Mode = nUpgradeMode;
            // Cell 3 carries the button caption, the same "Upload" text the loading constructor
            // puts into each row.
            oRow.Cells[3].Text = "Upload";
            oRow.IsAfterLoginUpdate = bAfterLoginUpdate;

            m_oTableModel.Rows.Add(oRow);
        }

        /// <summary>
        /// Compares the model cell of each row case-sensitively and exactly, returning true at the
        /// first match and false for an empty table.
        /// </summary>
        public bool IsRegModelName(string sName)
        {
            for (int i = 0; i < tModel.RowCount; i++)
            {
                CModelRow oRow = (CModelRow) tModel.TableModel.Rows[i];
                if (oRow.Cells[0].Text.CompareTo(sName) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        public string[] GetUrlToken()
        {
            try
            {
                string s_url;
                char[] c_split = new char[1];
                c_split[0] = '/';

                if ((tbServerURL.Text.CompareTo("") != 0) && (tbServerURL.Text.CompareTo("http://") != 0))
                {
                    s_url = tbServerURL.Text.Replace("http://", "");
                    return s_url.Split(c_split);
                }
                else
                {
                    s_url = tbUrl6.Text.Replace("http://", "");
                    return s_url.Split(c_split);
                }
            }
            catch (Exception)
            {
                // A null result is possible here. GetHost catches the error that index access on
                // it raises, and btnDelete_Click reports it through its outer handler.
                return null;
            }
        }

        /// <summary>
        /// Takes the first URL token, strips any port and brackets, and then replaces the host with
        /// the first address a DNS lookup returns. btnDelete_Click and btnOk_Click both use it, and
        /// every call does a fresh lookup.
        /// </summary>
        public string GetHost()
        {
            string s_host = "";
            try
            {
                string[] s_url = GetUrlToken();
                // Split always returns at least one element, so index 0 is safe whenever the token
                // array exists.
                if (s_url.Length > 0)
                {
                    int n_col_idx = 0;
                    if (s_url[0].IndexOf("]") == -1)
                    {
                        // Without brackets, the text before the last colon is the host. Example:
                        // "srv:8080" gives "srv", and "srv" stays as it is.
                        if (s_url[0].IndexOf(':') != -1)
                        {
                            n_col_idx = s_url[0].LastIndexOf(':');
                            s_host = s_url[0].Substring(0, n_col_idx);
                        }
                        else
                        {
                            s_host = s_url[0];
                        }
                    }
                    else
                    {
                        // A bracket marks an IPv6 literal. A port is present only when characters
                        // follow the closing bracket. Example: "[2001:db8::2]:8080" gives
                        // "2001:db8::2", while "[2001:db8::2]" is only unbracketed.
                        int n_sq_idx = s_url[0].LastIndexOf(']');

                        if (s_url[0].Length > n_sq_idx+1)
                        {
                            n_col_idx = s_url[0].LastIndexOf(':');
                            s_host = s_url[0].Substring(0, n_col_idx).Replace("[", "").Replace("]", "");
                        }
                        else
                        {
                            s_host = s_url[0].Replace("[", "").Replace("]", "");
                        }
                    }
                    // The resolved address replaces the parsed host when the lookup returns one.
                    // On any failure the exception is logged and whatever host was parsed so far
                    // is returned, possibly empty.
                    System.Net.IPHostEntry ipHostEntry = System.Net.Dns.GetHostByName(s_host);
                    if (ipHostEntry.AddressList.Length > 0)
                    {
                        s_host = ipHostEntry.AddressList[0].ToString();
                    } 
                }
            }
            catch (Exception e)
            {
                weltedex.debug.DebugView.Debug.println(e.ToString());
            }
            // The chosen host is always logged at debug level, including an empty result after a
            // failure.
            weltedex.debug.DebugView.Debug.println(weltedex.debug.DebugView.DEBUG, "[debug] auto-upgrade url host -> " + s_host);
            return s_host;
        }
		
		/// <summary>
		/// This resolves the host of the IPv6 URL only, using the same bracket and port rules that
		/// GetHost applies to bracketed hosts.
		/// </summary>
		public string GetHost6()
        {
            // Unlike GetHost, it always reads the IPv6 field and assumes the bracket form. Errors
            // are logged and leave whatever host was parsed, possibly empty.
            string s_host = "";
            try
            {
				string s_url6 = tbUrl6.Text.Replace("http://", "");
			
				// Only the first segment is used. It holds the bracketed address and an optional
				// port, for example "[2001:db8::2]:8080".
				string[] s_url = s_url6.Split(new char[] { '/' });
				
                int n_col_idx = 0;
				// When there is no bracket, the index is -1, so any non-empty segment is taken as
				// having a port.
				int n_sq_idx = s_url[0].LastIndexOf(']');

				if (s_url[0].Length > n_sq_idx+1){
					n_col_idx = s_url[0].LastIndexOf(':');
					s_host = s_url[0].Substring(0, n_col_idx).Replace("[", "").Replace("]", "");
				}
				else
				{
					s_host = s_url[0].Replace("[", "").Replace("]", "");
				}

				// As in GetHost, the first resolved address replaces the parsed text.
				System.Net.IPHostEntry ipHostEntry = System.Net.Dns.GetHostByName(s_host);
				if (ipHostEntry.AddressList.Length > 0)
				{
					s_host = ipHostEntry.AddressList[0].ToString();
				} 
            }
            catch (Exception e)
            {
                weltedex.debug.DebugView.Debug.println(e.ToString());
            }
            return s_host;
        }

        public string GetUrl()
        {
            return tbServerURL.Text;
        }

        public string GetUrl6()
        {
            return tbUrl6.Text;
        }

        public string getHttpPort()
        {
            string s_port = "80";
            try
            {
                string s_url = this.tbServerURL.Text;
                string[] s_part_url = s_url.Split(new char[] { '/' });

                if ((s_part_url.Length > 2) && (s_part_url[2].Split(new char[] { ':' }).Length == 2))
                {
                    s_port = s_part_url[2].Split(new char[] { ':' })[1];
                }
            }
            catch (Exception e)
            {
                weltedex.debug.DebugView.Debug.println(e.ToString());
            }

            return s_port;
        }

        public string getHttpPort6()
        {
            string s_port = "80";
            try
            {
                string s_url6 = this.tbUrl6.Text;
                string[] s_part_url6 = s_url6.Split(new char[] { '/' });

                if ((s_part_url6.Length > 2) && (s_part_url6[2].IndexOf(']') < s_part_url6[2].Length))
                {
                    int i_idx = s_part_url6[2].IndexOf(']');
                    // The port starts two characters after the bracket, skipping "]" and ":". When
                    // no port follows, the Substring call throws, and the caught exception leaves
                    // the default "80".
                    s_port = s_part_url6[2].Substring(i_idx + 2, s_part_url6[2].Length - i_idx - 2);
                }
            }
            catch (Exception e)
            {
                weltedex.debug.DebugView.Debug.println(e.ToString());
            }

            return s_port;
        }

        /// <summary>
        /// Opens the model dialog with this form and the server node. Any failure is logged and
        /// shown in an error box.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                UploadModelPropertiesFrm frm = new UploadModelPropertiesFrm(this, m_oServerNode);
                frm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
                System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Removes the first selected model from an IP-PBX server and then from the table. The wait
        /// cursor is restored in the finally block on every path.
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                // Only the first selected row is handled. With no selection nothing happens.
                if (tModel.SelectedItems.Length > 0)
                {
                    CModelRow oRow = (CModelRow) tModel.SelectedItems[0];
                    if (oRow != null)
                    {
                        string s_host = "";
                        string s_port = "80";
                        System.Text.StringBuilder v_url = new System.Text.StringBuilder();
                        // The host and port come from the IPv4 URL when it holds more than the
                        // bare prefix, otherwise from the IPv6 URL. If neither qualifies, the host
                        // stays empty and nothing is sent below.
                        if ((tbServerURL.Text.Length > 0) && (tbServerURL.Text.CompareTo("http://") != 0))
                        {
                            s_host = GetHost();
                            s_port = getHttpPort();
                        }
                        else if ((tbUrl6.Text.Length > 0) && (tbUrl6.Text.CompareTo("http://") != 0))
                        {
                            s_host = GetHost6();
                            s_port = getHttpPort6();
                        }
                        // GetUrlToken uses the same field preference, so the path segments belong
                        // to the URL the host came from.
                        string[] s_url = GetUrlToken();
                        // Index 0 holds the host and port, so only the later non-empty segments
                        // form the path. The empty segments from repeated or trailing slashes are
                        // dropped.
                        for (int i = 0; i < s_url.Length; i++)
                        {
                            if ((i > 0) && (s_url[i].Trim().CompareTo("") != 0))
                            {
                                v_url.Append(s_url[i]).Append("%5c").Append("/");
                            }
                        }
                        v_url.Append(oRow.Cells[0].Text).Append("%5c").Append("/");
                        // The remove command goes to the server only for the IP-PBX server type
                        // and a resolved host. For a general web server, or when no host is found,
                        // the row stays and nothing is sent.
                        if (s_host.Length > 0 && rbMineTor.Checked &&
                            System.Windows.Forms.MessageBox.Show(this, "Do you want to remove device model and device APOS image?", "Remove", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.OK
                            )
                        {
                            try
                            {
                                // The HTTP client is built from the resolved host, the parsed port
                                // and the form's user id and password. int.Parse throws on a
                                // non-numeric port, which the enclosing catch reports.
                                global::http.CSocketMgr oMgr = new http.CSocketMgr(s_host, int.Parse(s_port), 2048, 3000, true, tbUserId.Text, tbUserPassword.Text);
                                // This is the default location, used when the service query below
                                // fails or returns too few values.
                                string s_apos_location = "%5c/hd";
                                try
                                {
                                    global::http.CliResult oRes = oMgr.SendCli("/exec/show/application/service/http", false);
                                    if ((oRes != null) && (oRes.BodyValues.Length > 3) && (oRes.BodyValues[3].Length > 0))
                                    {
                                        // The share location comes from the fourth body value of
                                        // the service query. Each "/" becomes "%5c/" so the path
                                        // matches the escaped form used in the remove command.
                                        s_apos_location = oRes.BodyValues[3].Replace("/", "%5c/");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    weltedex.debug.DebugView.Debug.println(ex.ToString());
                                }
                                // The command is "/configure/rm-rf/", then the location, then
                                // "%5c/", then the path. With the default location and the example
                                // above, the path part is "%5c/hd%5c/upgrade%5c/fw%5c/M1%5c/".
                                global::http.CliResult oRes2 = oMgr.SendCli("/configure/rm-rf/" + s_apos_location + "%5c/" + v_url.ToString());
                                if (oRes2.ResultCode == 2)
                                {
                                    throw new Exception("Device model remove failed! : " + oRes2.ReasonString);
                                }
                                // The row leaves the table only after the remove command returns a
                                // code other than 2, so a refused removal keeps the model listed.
                                tModel.TableModel.Rows.Remove(oRow);
                            }
                            catch (Exception ex)
                            {
                                weltedex.debug.DebugView.Debug.println(ex.ToString());
                                System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
                System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Checks the fields in order: URL, FTP port, duplicate name, special characters. It stops
        /// at the first failure with focus and a warning.
        /// </summary>
        private bool IsValidField()
        {
            if (((tbServerURL.Text.CompareTo("http://") != 0 || tbUrl6.Text.CompareTo("http://") != 0) &&
                  (tbServerURL.Text.CompareTo("") != 0 || tbUrl6.Text.CompareTo("") != 0) &&
                  (tbServerURL.Text.CompareTo("") != 0 || tbUrl6.Text.CompareTo("http://") != 0) &&
                  (tbServerURL.Text.CompareTo("http://") != 0 || tbUrl6.Text.CompareTo("") != 0)) == false)
            {
                tbServerURL.Focus();
                System.Windows.Forms.MessageBox.Show(this, "Please enter to server URL.", "Warning", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return false;
            }
            else if (tbPort.Text.Length == 0)
            {
                // Only emptiness is checked here. The upload handler parses the port as a number
                // separately.
                tbPort.Focus();
                System.Windows.Forms.MessageBox.Show(this, "Please enter to FTP port.", "Warning", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return false;
            }
            else if ( (m_sOldName.CompareTo(tbServerName.Text) != 0) && 
                      weltedex.comm.Common.IsDuplicateName(((weltedex.comm.DServer) m_oServerNode.DS).Ldap, weltedex.comm.Common.PATH_DEVICES, "cn", tbServerName.Text) 
                    )
            {
                // The duplicate lookup searches "cn" under PATH_DEVICES. On add the old name is
                // "", so an empty name skips this check.
                System.Windows.Forms.MessageBox.Show(this, "Already exist same name '" + tbServerName.Text + "'.", "Warning", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                tbServerName.Focus();
                return false;
            }
            else if (weltedex.comm.Common.IsSpecificChar(tbServerName.Text))
            {
                System.Windows.Forms.MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a server name!", "Warning", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                tbServerName.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Looks up the row by the clicked cell's row index in the shared table model.
        /// </summary>
        private void tModel_CellButtonClicked(object sender, XPTable.Events.CellButtonEventArgs e)
        {
            // An upload requires valid fields, because the FTP port is parsed from the form. Type
            // 1 means the general server and 0 means IP-PBX, matching ST_GENERAL and ST_MINETOR.
            CModelRow oRow = (CModelRow) m_oTableModel.Rows[e.Cell.Row.Index];
            if (oRow != null)
            {
                if (IsValidField())
                {
                    int n_port;
                    // A non-numeric port stops the upload with the same warning that IsValidField
                    // gives for an empty port.
                    if (!int.TryParse(tbPort.Text, out n_port))
                    {
                        tbPort.Focus();
                        System.Windows.Forms.MessageBox.Show(this, "Please enter to FTP port.", "Warning", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        return;
                    }
                    int n_type = 0;
                    if (rbGeneral.Checked)
                        n_type = 1;
                    // The upload dialog receives the row together with the FTP credentials, the
                    // parsed port, the passive flag and the server type.
                    UpgradeFileUploadFrm frm = new UpgradeFileUploadFrm(this, oRow,
                        tbUserId.Text, tbUserPassword.Text, n_port, ckPassiveMode.Checked, n_type);
                    frm.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// A double-click on any cell opens the model properties for that row's CModelRow.
        /// </summary>
        private void tModel_CellDoubleClick(object sender, XPTable.Events.CellMouseEventArgs e)
        {
            CModelRow oRow = (CModelRow) m_oTableModel.Rows[e.Cell.Row.Index];
            if (oRow != null)
            {
                UploadModelPropertiesFrm frm = new UploadModelPropertiesFrm(this, m_oServerNode, oRow);
                frm.ShowDialog(this);
            }
        }

        private string getValidUrl(string sUrl)
        {
            return sUrl.Replace("//","/").Replace("http:/", "http://").Replace("HTTP:/", "HTTP://");
        }

        private string appendSplash(string sUrl)
        {
            string s_url = "";
            if (sUrl.Length > 0 && sUrl[sUrl.Length-1].CompareTo('/') != 0)
            {
                s_url = sUrl + "/";
            }
            else
            {
                s_url = sUrl;
            }
            return s_url;
        }

        /// <summary>
        /// Saves the form. A validation failure keeps the dialog open with no write. The dialog
        /// closes only after every write has succeeded.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (IsValidField())
                {
                    // When no control has changed, the dialog closes without writing anything.
                    if (weltedex.comm.Common.isChangedControl(this) == false)
                    {
                        Close();
                        return;
                    }

                    // Collects only the attributes to write. Each isUpdateAttribute check decides
                    // from the content type and the given controls whether an attribute is
                    // included.
                    Hashtable ht_new_attr = new Hashtable();
                    if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbServerName))
                    {
                        ht_new_attr.Add("cn", new weltedex.ldap.CAttribute("cn", tbServerName.Text, true));
                    }

                    // Only a new entry receives the model location and a model type of 9. The same
                    // type 9 is set on the list item created below.
                    if (m_oContentType == weltedex.comm.ContentType.ctAdd)
                    {
                        ht_new_attr.Add("apatModel", new weltedex.ldap.CAttribute("apatModel", weltedex.comm.Common.PATH_DEVICES, false));
                        ht_new_attr.Add("apatModelT", new weltedex.ldap.CAttribute("apatModelT", 9.ToString(), false));
                    }

                    if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbDescription))
                    {
                        // An emptied description is deleted from the existing entry. A new entry
                        // simply leaves the attribute out.
                        if (tbDescription.Text.Length > 0)
                        {
                            ht_new_attr.Add("description", new weltedex.ldap.CAttribute("description", tbDescription.Text, false));
                        }
                        else
                            if (m_oContentType == weltedex.comm.ContentType.ctModify)
                                ht_new_attr.Add("description", new weltedex.ldap.CAttribute("description", weltedex.ldap.LdapModificationType.amtDelete));
                    }

                    // The property string is "key=value" pairs joined by "&", read back by the
                    // tokenizer in the loading constructor, which splits each pair at its first "=".
                    // A value that contains "&" would therefore not read back as written.
                    System.Text.StringBuilder s_props = new System.Text.StringBuilder();
                    // The server type is written first, as the ST_MINETOR or ST_GENERAL value, so
                    // the loading constructor can pick the radio button.
                    if (rbMineTor.Checked)
                    {
                        s_props.Append("server.type=").Append(ST_MINETOR.ToString()).Append("&");
                    }
                    else
                    {
                        s_props.Append("server.type=").Append(ST_GENERAL.ToString()).Append("&");
                    }
                    // A trailing "/" is added so the saved URLs always end in a separator. An
                    // empty field stays empty.
                    s_props.Append("server.url=").Append(appendSplash(tbServerURL.Text)).Append("&");
                    s_props.Append("server.url6=").Append(appendSplash(tbUrl6.Text)).Append("&");
                    s_props.Append("ftp.port=").Append(tbPort.Text).Append("&");
                    s_props.Append("ftp.id=").Append(tbUserId.Text).Append("&");
                    s_props.Append("ftp.pw=").Append(tbUserPassword.Text).Append("&");
                    // Flags are written as the literal texts "TRUE" and "FALSE". The loading
                    // constructor reads passive mode as on unless the value is exactly "FALSE".
                    if (ckPassiveMode.Checked)
                        s_props.Append("ftp.passive=").Append("TRUE").Append("&");
                    else
                        s_props.Append("ftp.passive=").Append("FALSE").Append("&");
                    if (ckHttpAuthentication.Checked)
                        s_props.Append("http.auth=").Append("TRUE").Append("&");
                    else
                        s_props.Append("http.auth=").Append("FALSE").Append("&");

                    if (ckServerEnable.Checked)
                        s_props.Append("enable=").Append("TRUE");
                    else
                        s_props.Append("enable=").Append("FALSE");

                    // The whole property string is written whenever any control has changed.
                    // Unlike the other attributes, it is not gated by isUpdateAttribute.
                    ht_new_attr.Add("apatProps", new weltedex.ldap.CAttribute("apatProps", s_props.ToString(), false));
                    weltedex.share.control.IDataModel[] c_p_filter;


                    if (tModel.TableModel.Rows.Count > 0)
                    {
                        ArrayList v_values = new ArrayList();
                        // Each row becomes one value of the multi-valued attribute, with the same
                        // keys the loading constructor reads. A null version cell from
                        // AddUploadModel is appended as empty text.
                        for (int i = 0; i < tModel.TableModel.Rows.Count; i++)
                        {
                            System.Text.StringBuilder s_attr = new System.Text.StringBuilder();

                            CModelRow oRow = (CModelRow) tModel.TableModel.Rows[i];

                            s_attr.Append("model=").Append(oRow.Cells[0].Text).Append("&");
                            s_attr.Append("version=").Append(oRow.Cells[1].Text).Append("&");
                            s_attr.Append("datetime=").Append(oRow.Cells[2].Text).Append("&");
                            s_attr.Append("fn=").Append(oRow.Filename).Append("&");
                            s_attr.Append("upgrade_mode=").Append(oRow.Mode).Append("&");
                            if (oRow.IsAfterLoginUpdate)
                                s_attr.Append("allow_login=").Append("TRUE");
                            else
                                s_attr.Append("allow_login=").Append("FALSE");

                            v_values.Add(s_attr.ToString());
                        }

                        // The image info is written when either URL field or the table qualifies
                        // for an update.
                        c_p_filter = new share.control.IDataModel[3] { tbServerURL, tbUrl6, tModel };
                        if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, c_p_filter))
                        {
                            ht_new_attr.Add("apatImageInfo", new weltedex.ldap.CAttribute("apatImageInfo", v_values, false));
                        }
                    }
                    else
                    {
                        // When the table is empty on modify, the image info is cleared with a
                        // valueless REPLACE. A new entry simply omits the attribute.
                        if (m_oContentType == weltedex.comm.ContentType.ctModify)
                        {
                            c_p_filter = new share.control.IDataModel[3] { tbServerURL, tbUrl6, tModel };
                            if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, c_p_filter))
                            {
                                ht_new_attr.Add("apatImageInfo", new weltedex.ldap.CAttribute("apatImageInfo", weltedex.ldap.LdapModificationType.amtDelete));
                            }
                        }
                    }

                    // The stored IP address is refreshed only when a URL field qualifies, using a
                    // fresh DNS lookup through GetHost.
                    c_p_filter = new share.control.IDataModel[2] { tbServerURL, tbUrl6 };
                    if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, c_p_filter))
                    {
                        // The stored address is resolved from the URL that GetHost picks, which
                        // prefers IPv4.
                        ht_new_attr.Add("apatIpAddress", new weltedex.ldap.CAttribute("apatIpAddress", GetHost(), false));
                    }

                    // A null selection leaves the pool id out, even when the combo qualifies for
                    // an update.
                    if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, cbDevicePool))
                    {
                        weltedex.share.ListObject lt_obj = (weltedex.share.ListObject) cbDevicePool.SelectedItem;
                        if (lt_obj != null)
                        {
                            ht_new_attr.Add("apatDevicePoolId", new weltedex.ldap.CAttribute("apatDevicePoolId", lt_obj.GetId().ToString(), false));
                        }
                    }

                    // Add path: count the existing entries, create the entry with the next tag,
                    // and then add a row to the list form.
                    if (m_oContentType == weltedex.comm.ContentType.ctAdd)
                    {
                        // The list form's current DN, when present, replaces PATH_DEVICES as the
                        // parent of the new entry.
                        string s_base = weltedex.comm.Common.PATH_DEVICES;
                        if (m_oFrame != null)
                        {
                            s_base = m_oFrame.CurrentDn;
                        }
                        weltedex.ui.search.OrganizationEntryCounter oCounter = new weltedex.ui.search.OrganizationEntryCounter(m_oServerNode, weltedex.ui.search.Function.fTerminal, weltedex.ui.search.OperationMode.omAdd, s_base, false, false);
                        // The new tag is one more than the current highest id counted under the
                        // base path.
                        string s_uid = (oCounter.MaxId + 1).ToString();
                        ht_new_attr.Add("apatTag", new weltedex.ldap.CAttribute("apatTag", s_uid, true));
                        // The entry is created under the base, keyed by apatTag, with the
                        // apocDevice class and the collected attributes. Its DN is stored at once
                        // for the reference step.
                        weltedex.ldap.CLdapEntry oEntry = ((weltedex.comm.DServer) m_oServerNode.DS).Ldap.createCommonEntry(s_base, "apatTag", s_uid, "apocDevice", ht_new_attr);
                        m_sCurrentDnPath = oEntry.getDn();

                        if (m_oFrame != null)
                        {
                            // The new list row holds the name, the type-9 model text, the state
                            // text for 100, the host, the pool and the description. The last two
                            // columns are null.
                            string[] s_cols = new string[8] { tbServerName.Text, weltedex.comm.Common.GetModelTypeString(9), weltedex.comm.Common.GetTerminalStateString(100), GetHost(), cbDevicePool.Text, tbDescription.Text, null, null };
                            weltedex.share.MnmItem item = new weltedex.share.MnmItem(s_cols, 2, oEntry);
                            item.Type = 9;

                            m_oFrame.getListView(1).Items.Add(item);
                        }

                        // The counter is updated only after the entry and its list row exist.
                        oCounter.UpdateCountInfo();
                    }
                    else if (m_oContentType == weltedex.comm.ContentType.ctModify)
                    {
                        ((weltedex.comm.DServer) m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentDnPath, ht_new_attr);

                        // Modify path: the attributes are written to the loaded DN, and the list's
                        // first selected row is updated. Indexing SelectedItems[0] throws when the
                        // list has no selection, and the outer handler reports it.
                        if (m_oFrame != null)
                        {
                            weltedex.share.MnmItem item = (weltedex.share.MnmItem) m_oFrame.getListView(1).SelectedItems[0];
                            if (item != null)
                            {
                                item.SubItems[0].Text = tbServerName.Text;
                                item.SubItems[3].Text = GetHost();
                                item.SubItems[4].Text = cbDevicePool.Text;
                                item.SubItems[5].Text = tbDescription.Text;
                            }
                        }
                    }

                    // Every saved entry gets a reference entry whose owner points back to it. A
                    // new entry then links that reference through cmatTerminalRef and adds a
                    // second object class. The device entry must exist first, so these steps
                    // follow its creation.
                    Hashtable ht_ref = new Hashtable();
                    // The owner value is the device DN, which is known only after the create or
                    // load above.
                    ht_ref.Add("cmatOwner", new weltedex.ldap.CAttribute("cmatOwner", m_sCurrentDnPath, true));

                    if (m_oContentType == weltedex.comm.ContentType.ctAdd)
                    {
                        // The reference tag comes from getUid over the cmatTag values under
                        // PATH_UPGRADE_SERVER.
                        string s_uid = ((weltedex.comm.DServer) m_oServerNode.DS).Ldap.getUid(weltedex.comm.Common.PATH_UPGRADE_SERVER, "(cmatTag=*)", "cmatTag");

                        ht_ref.Add("cmatTag", new weltedex.ldap.CAttribute("cmatTag", s_uid, true));
                        weltedex.ldap.CLdapEntry reference = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.createCommonEntry(weltedex.comm.Common.PATH_UPGRADE_SERVER, "cmatTag", s_uid, "cmocReference", ht_ref);

                        // The hash is reused for the second write on the new entry, so its earlier
                        // attributes are cleared to avoid writing them again.
                        ht_new_attr.Clear();

                        // The second write lists both object classes and links the new reference,
                        // so it must follow both creations.
                        ArrayList ocClasses = new ArrayList();
                        ocClasses.Add("apocDevice");
                        ocClasses.Add("cmocDevice");

                        ht_new_attr.Add("objectClass", new weltedex.ldap.CAttribute("objectClass", ocClasses, true));
                        ht_new_attr.Add("cmatTerminalRef", new weltedex.ldap.CAttribute("cmatTerminalRef", reference.getDn(), false));
                        ((weltedex.comm.DServer) m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentDnPath, ht_new_attr);
                    }
                    else if(m_sTerminalRef.CompareTo("") != 0)
                    {
                        ((weltedex.comm.DServer) m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sTerminalRef, ht_ref);
                    }

                    // The dialog closes only when every write above has succeeded. A failure jumps
                    // to the handler and leaves it open.
                    Close();
                }
            }
            catch (Exception ex)
            {
                // The error is logged and shown before the restart call.
                weltedex.debug.DebugView.Debug.println(ex.ToString());
                System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                // Any save failure is reported, then handed to the timeout restart with the error
                // text.
                weltedex.comm.Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
            }
        }

        /// <summary>
        /// Closes without writing. btnCancel also carries DialogResult.Cancel and is the form's
        /// CancelButton.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void llDevicePool_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link opens the pool's own dialog using the DN of the selected item's entry, and
            // passes no list form.
            weltedex.share.ListObject lt_obj = (weltedex.share.ListObject) cbDevicePool.SelectedItem;
            // Ids -1 and 0 are treated as no real pool, so there is nothing to edit.
            if ((lt_obj != null) && (lt_obj.GetId() != -1) && (lt_obj.GetId() != 0))
            {
                weltedex.ui.system.prop.DevicePoolPropertiesFrm frm = new weltedex.ui.system.prop.DevicePoolPropertiesFrm(null, m_oServerNode, lt_obj.Entry.getDn());
                frm.ShowDialog(this);
            }
        }
        /// <summary>
        /// Keeps the Edit link in step with every change of selection, including the one made while
        /// loading.
        /// </summary>
        private void cbDevicePool_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            changeDevicePoolItem();
        }

        private void changeDevicePoolItem()
        {
            weltedex.share.ListObject lt_obj = (weltedex.share.ListObject) cbDevicePool.SelectedItem;
            // Uses the same rule as the link handler: ids -1 and 0 disable the link, so it is
            // enabled exactly when clicking it can open a dialog.
            if ((lt_obj != null) && (lt_obj.GetId() != -1) && (lt_obj.GetId() != 0))
            {
                llDevicePool.Enabled = true;
            }
            else
            {
                llDevicePool.Enabled = false;
            }
        }

        /// <summary>
        /// Switching the server type asks for confirmation first and resets both URLs to the bare
        /// prefix. The mouse-down handler toggles the checked state itself.
        /// </summary>
        private void rbMineTor_MouseDown(object sender, MouseEventArgs e)
        {
            // Both radio buttons share this handler. Pressing the one already checked does
            // nothing.
            if (((RadioButton)sender).Checked)
                return;

            if (System.Windows.Forms.MessageBox.Show(this, "Do you want to change upgrade server type?\r\nIf server type does not fit, problem can happen.", "Warning", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The URLs are reset before the toggle, so confirming a switch discards both
                // entered addresses.
                tbServerURL.Text = "http://";
                tbUrl6.Text = "http://";
                ((RadioButton)sender).Checked = !((RadioButton)sender).Checked;
            }
        }

        /// <summary>
        /// Gives callers of this form the server node it was built with.
        /// </summary>
        public weltedex.share.MenuNode getServerNode()
        {
            return m_oServerNode;
        }
    }
}
