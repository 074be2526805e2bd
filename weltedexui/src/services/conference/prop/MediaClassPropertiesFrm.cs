/*
 * Shows a dialog that adds or edits one media-class entry on a directory server, reached through
 * the server node's Ldap object. The first constructor builds the controls and fills every combo
 * box with fixed id/label lists in add mode. The second constructor chains to it, switches to
 * modify mode, reads the entry at a path and selects the combo items whose ids match the values
 * parsed from its confatPartyInfo attribute. Picking a video codec rebuilds the picture-size list,
 * because the sizes offered depend on the codec. On OK the form validates the name and gathers the
 * changed attributes, writing the five combo ids as "key=value" pairs joined by "&". It then
 * creates or updates the entry, mirrors the values into the parent's list view and refreshes the
 * last-modified attribute.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace weltedex.ui.services.conference.prop
{
    public class MediaClassPropertiesFrm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label1;
        private weltedex.share.control.CTextBox tbClassName;
        private weltedex.share.control.CTextBox tbDescription;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox gbAudio;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox gbVideo;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private weltedex.share.control.CComboBox cbAudioCodec;
        private weltedex.share.control.CComboBox cbVideoCodec;
        private weltedex.share.control.CComboBox cbPictureSize;
        private weltedex.share.control.CComboBox cbTargetRate;
        private weltedex.share.control.CComboBox cbFrameRate;

        /// <summary>
        /// Owner form whose list view gets the new or edited row after a save; when null, only the
        /// directory is written.
        /// </summary>
        private MediaClassFrm m_oParent = null;
        /// <summary>
        /// Its DS is cast to DServer to reach the Ldap object for every read and write in this
        /// form.
        /// </summary>
        private weltedex.share.MenuNode m_oServerNode = null;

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
            this.label1 = new System.Windows.Forms.Label();
            this.tbClassName = new weltedex.share.control.CTextBox();
            this.tbDescription = new weltedex.share.control.CTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.gbAudio = new System.Windows.Forms.GroupBox();
            this.cbAudioCodec = new weltedex.share.control.CComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.gbVideo = new System.Windows.Forms.GroupBox();
            this.cbFrameRate = new weltedex.share.control.CComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cbTargetRate = new weltedex.share.control.CComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbPictureSize = new weltedex.share.control.CComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbVideoCodec = new weltedex.share.control.CComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbAudio.SuspendLayout();
            this.gbVideo.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "Class Name";
            // 
            // tbClassName
            // 
            this.tbClassName.Location = new System.Drawing.Point(125, 19);
            this.tbClassName.Name = "tbClassName";
            this.tbClassName.Size = new System.Drawing.Size(200, 21);
            this.tbClassName.TabIndex = 1;
            // 
            // tbDescription
            // 
            this.tbDescription.Location = new System.Drawing.Point(125, 46);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(200, 21);
            this.tbDescription.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(28, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "Description";
            // 
            // gbAudio
            // 
            this.gbAudio.Controls.Add(this.cbAudioCodec);
            this.gbAudio.Controls.Add(this.label3);
            this.gbAudio.Location = new System.Drawing.Point(30, 89);
            this.gbAudio.Name = "gbAudio";
            this.gbAudio.Size = new System.Drawing.Size(295, 65);
            this.gbAudio.TabIndex = 4;
            this.gbAudio.TabStop = false;
            this.gbAudio.Text = "Audio";
            // 
            // cbAudioCodec
            // 
            this.cbAudioCodec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAudioCodec.FormattingEnabled = true;
            this.cbAudioCodec.Location = new System.Drawing.Point(131, 25);
            this.cbAudioCodec.Name = "cbAudioCodec";
            this.cbAudioCodec.Size = new System.Drawing.Size(135, 20);
            this.cbAudioCodec.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(23, 30);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(78, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "Audio Codec";
            // 
            // gbVideo
            // 
            this.gbVideo.Controls.Add(this.cbFrameRate);
            this.gbVideo.Controls.Add(this.label7);
            this.gbVideo.Controls.Add(this.cbTargetRate);
            this.gbVideo.Controls.Add(this.label6);
            this.gbVideo.Controls.Add(this.cbPictureSize);
            this.gbVideo.Controls.Add(this.label5);
            this.gbVideo.Controls.Add(this.cbVideoCodec);
            this.gbVideo.Controls.Add(this.label4);
            this.gbVideo.Location = new System.Drawing.Point(30, 169);
            this.gbVideo.Name = "gbVideo";
            this.gbVideo.Size = new System.Drawing.Size(295, 143);
            this.gbVideo.TabIndex = 4;
            this.gbVideo.TabStop = false;
            this.gbVideo.Text = "Video";
            // 
            // cbFrameRate
            // 
            this.cbFrameRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFrameRate.FormattingEnabled = true;
            this.cbFrameRate.Location = new System.Drawing.Point(131, 104);
            this.cbFrameRate.Name = "cbFrameRate";
            this.cbFrameRate.Size = new System.Drawing.Size(135, 20);
            this.cbFrameRate.TabIndex = 9;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(23, 109);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(70, 12);
            this.label7.TabIndex = 8;
            this.label7.Text = "Frame Rate";
            // 
            // cbTargetRate
            // 
            this.cbTargetRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTargetRate.FormattingEnabled = true;
            this.cbTargetRate.Location = new System.Drawing.Point(131, 78);
            this.cbTargetRate.Name = "cbTargetRate";
            this.cbTargetRate.Size = new System.Drawing.Size(135, 20);
            this.cbTargetRate.TabIndex = 7;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(23, 83);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(70, 12);
            this.label6.TabIndex = 6;
            this.label6.Text = "Target Rate";
            // 
            // cbPictureSize
            // 
            this.cbPictureSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPictureSize.FormattingEnabled = true;
            this.cbPictureSize.Location = new System.Drawing.Point(131, 52);
            this.cbPictureSize.Name = "cbPictureSize";
            this.cbPictureSize.Size = new System.Drawing.Size(135, 20);
            this.cbPictureSize.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(23, 57);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(73, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "Picture Size";
            // 
            // cbVideoCodec
            // 
            this.cbVideoCodec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVideoCodec.FormattingEnabled = true;
            this.cbVideoCodec.Location = new System.Drawing.Point(131, 26);
            this.cbVideoCodec.Name = "cbVideoCodec";
            this.cbVideoCodec.Size = new System.Drawing.Size(135, 20);
            this.cbVideoCodec.TabIndex = 3;
            this.cbVideoCodec.SelectedIndexChanged += new System.EventHandler(this.cbVideoCodec_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(23, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(78, 12);
            this.label4.TabIndex = 2;
            this.label4.Text = "Video Codec";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(169, 324);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(250, 324);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // MediaClassPropertiesFrm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(353, 364);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.gbVideo);
            this.Controls.Add(this.gbAudio);
            this.Controls.Add(this.tbDescription);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbClassName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "MediaClassPropertiesFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Media Class Properties";
            this.gbAudio.ResumeLayout(false);
            this.gbAudio.PerformLayout();
            this.gbVideo.ResumeLayout(false);
            this.gbVideo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Starts as ctAdd; the path constructor switches it to ctModify. That choice decides in
        /// btnOk_Click whether the entry is created or updated, and whether an empty description is
        /// deleted.
        /// </summary>
        private weltedex.comm.ContentType m_oContentType = weltedex.comm.ContentType.ctAdd;
        /// <summary>
        /// Directory path of the entry being edited; stays empty in add mode.
        /// </summary>
        private string m_sCurrentPath = "";

        public MediaClassPropertiesFrm(MediaClassFrm oParent, weltedex.share.MenuNode oServerNode)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_oParent = oParent;
            m_oServerNode = oServerNode;

            // Must run after InitializeComponent so the combo boxes exist, and before the modify
            // constructor's body, which searches these lists for stored ids.
            initCombo();

            this.Text = "Add a New Media Class";
        }

        public MediaClassPropertiesFrm(MediaClassFrm oParent, weltedex.share.MenuNode oServerNode, string sPath)
            :this(oParent, oServerNode)
        {
            m_oContentType = weltedex.comm.ContentType.ctModify;
            m_sCurrentPath = sPath;
            this.Text = "Media Class Properties";

            try
            {
                // getProperty returns a Hashtable mapping attribute names to CAttribute objects.
                Hashtable ht = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.getProperty(sPath);
                
                // cn, cmatTag and confatPartyInfo are read without a ContainsKey check, so a
                // missing one fails on .Value and is caught and rethrown below, and the form is
                // not built.
                tbClassName.Text = ((weltedex.ldap.CAttribute)ht["cn"]).Value;
                
                string tag = ((weltedex.ldap.CAttribute)ht["cmatTag"]).Value;
                // The name is locked when cmatTag is "1" or when the name is "default"; the other
                // fields stay editable.
                if (tag.CompareTo("1") == 0 || tbClassName.Text.CompareTo("default") == 0)
                {
                    tbClassName.ReadOnly = true;
                }

                if (ht.ContainsKey("description"))
                {
                    tbDescription.Text = ((weltedex.ldap.CAttribute)ht["description"]).Value;
                }

                string sConfatPartyInfo = ((weltedex.ldap.CAttribute)ht["confatPartyInfo"]).Value;
                // The parsed token's Name table is looked up with the same keys that btnOk_Click
                // writes, such as "audio.codec".
                weltedex.comm.CAttributeToken oToken = new weltedex.comm.CAttributeToken(sConfatPartyInfo);
                
                int nLen = 0; weltedex.share.ListObject oObj = null;
                // Each block below scans the items for a ListObject whose id equals the stored
                // number. If nothing matches, the default chosen in initCombo stays selected, and
                // int.Parse throws on a non-numeric value.
                if (oToken.Name.ContainsKey("audio.codec"))
                {
                    nLen = cbAudioCodec.Items.Count;
                    for (int i = 0; i < nLen; i++)
                    {
                        oObj = (weltedex.share.ListObject)cbAudioCodec.Items[i];
                        if (oObj.GetId() == int.Parse(oToken.Name["audio.codec"].ToString()))
                        {
                            cbAudioCodec.SelectedIndex = i;
                            break;
                        }
                    }
                }

                if (oToken.Name.ContainsKey("video.codec"))
                {
                    nLen = cbVideoCodec.Items.Count;
                    for (int i = 0; i < nLen; i++)
                    {
                        oObj = (weltedex.share.ListObject)cbVideoCodec.Items[i];
                        if (oObj.GetId() == int.Parse(oToken.Name["video.codec"].ToString()))
                        {
                            cbVideoCodec.SelectedIndex = i;
                            break;
                        }
                    }
                    // Called directly because setting SelectedIndex to the index already selected
                    // raises no change event. It must come before the picture-size block, since it
                    // replaces that list.
                    initVideoPictureSize(int.Parse(oToken.Name["video.codec"].ToString()));
                }

                if (oToken.Name.ContainsKey("video.target.rate"))
                {
                    nLen = cbTargetRate.Items.Count;
                    for (int i = 0; i < nLen; i++)
                    {
                        oObj = (weltedex.share.ListObject)cbTargetRate.Items[i];
                        if (oObj.GetId() == int.Parse(oToken.Name["video.target.rate"].ToString()))
                        {
                            cbTargetRate.SelectedIndex = i;
                            break;
                        }
                    }
                }

                if (oToken.Name.ContainsKey("video.frame.rate"))
                {
                    nLen = cbFrameRate.Items.Count;
                    for (int i = 0; i < nLen; i++)
                    {
                        oObj = (weltedex.share.ListObject)cbFrameRate.Items[i];
                        if (oObj.GetId() == int.Parse(oToken.Name["video.frame.rate"].ToString()))
                        {
                            cbFrameRate.SelectedIndex = i;
                            break;
                        }
                    }
                }

                // Matched last, against the list rebuilt for the stored codec: for video.codec=3
                // and video.picture.size=6, the list holds six entries and index 3, "SIF
                // (352*240)", is selected.
                if (oToken.Name.ContainsKey("video.picture.size"))
                {
                    nLen = cbPictureSize.Items.Count;
                    for (int i = 0; i < nLen; i++)
                    {
                        oObj = (weltedex.share.ListObject)cbPictureSize.Items[i];
                        if (oObj.GetId() == int.Parse(oToken.Name["video.picture.size"].ToString()))
                        {
                            cbPictureSize.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Each item is a ListObject(id, label): the id is what gets stored and the label is what
        /// is shown. Items are not in id order, so an item's index and its id differ.
        /// </summary>
        private void initCombo()
        {
            cbAudioCodec.Items.Clear();
            cbAudioCodec.Items.Add(new weltedex.share.ListObject(5, "G.711U"));
            cbAudioCodec.Items.Add(new weltedex.share.ListObject(1, "G.711A"));
            cbAudioCodec.Items.Add(new weltedex.share.ListObject(6, "G.722"));
            cbAudioCodec.Items.Add(new weltedex.share.ListObject(7, "G.722.1"));
            cbAudioCodec.Items.Add(new weltedex.share.ListObject(2, "G.723"));
            cbAudioCodec.Items.Add(new weltedex.share.ListObject(3, "G.726"));
            cbAudioCodec.Items.Add(new weltedex.share.ListObject(8, "G.728"));
            cbAudioCodec.Items.Add(new weltedex.share.ListObject(4, "G.729"));
            // Index 0 selects G.711U, id 5.
            cbAudioCodec.SelectedIndex = 0;

            cbVideoCodec.Items.Clear();
            cbVideoCodec.Items.Add(new weltedex.share.ListObject(2, "H.263"));
            cbVideoCodec.Items.Add(new weltedex.share.ListObject(4, "H.263+"));
            cbVideoCodec.Items.Add(new weltedex.share.ListObject(3, "H.264"));
            cbVideoCodec.Items.Add(new weltedex.share.ListObject(1, "MPEG4"));
            cbVideoCodec.SelectedIndex = 0;

            cbTargetRate.Items.Clear();
            cbTargetRate.Items.Add(new weltedex.share.ListObject(1, "64K"));
            cbTargetRate.Items.Add(new weltedex.share.ListObject(2, "128K"));
            cbTargetRate.Items.Add(new weltedex.share.ListObject(4, "256K"));
            cbTargetRate.Items.Add(new weltedex.share.ListObject(6, "384K"));
            cbTargetRate.Items.Add(new weltedex.share.ListObject(8, "512K"));
            cbTargetRate.Items.Add(new weltedex.share.ListObject(12, "768K"));
            cbTargetRate.Items.Add(new weltedex.share.ListObject(16, "1024K"));
            cbTargetRate.Items.Add(new weltedex.share.ListObject(24, "1536K"));
            cbTargetRate.Items.Add(new weltedex.share.ListObject(32, "2048K"));
            cbTargetRate.Items.Add(new weltedex.share.ListObject(48, "3072K"));
            cbTargetRate.Items.Add(new weltedex.share.ListObject(64, "4096K"));
            // Index 6 selects 1024K, id 16.
            cbTargetRate.SelectedIndex = 6;

            cbFrameRate.Items.Clear();
            string sValue = "";
            // i takes 9, 12, 15, 18, 21, 24, 27, 30, giving eight entries whose id equals the fps
            // number; the last index, 7, selects 30 fps.
            for (int i = 9; i <= 30; i = i + 3)
            {
                sValue = i.ToString() + " " + "fps";
                cbFrameRate.Items.Add(new weltedex.share.ListObject(i, sValue));
            }
            cbFrameRate.SelectedIndex = cbFrameRate.Items.Count - 1;

            // Id 2 is H.263, the entry selected at index 0 above, so the size list agrees with the
            // codec even if the change event did not already build it.
            initVideoPictureSize(2);
        }

        /// <summary>
        /// Ids 1 and 3 (MPEG4 and H.264 in initCombo) get QVGA and VGA plus codec-specific extras.
        /// Any other id, including 2 and 4, gets QCIF/CIF/4CIF with CIF selected. Every call clears
        /// the list, so the previous selection is lost. Ids overlap across codecs, for example 2 is
        /// VGA (640*480) for MPEG4 but 4CIF for H.263, so a stored size id only makes sense with
        /// its codec.
        /// </summary>
        private void initVideoPictureSize(int nVideoCodec)
        {
            if (nVideoCodec == 1 || nVideoCodec == 3)
            {
                cbPictureSize.Items.Clear();
                cbPictureSize.Items.Add(new weltedex.share.ListObject(0, "QVGA (320*240)"));
                cbPictureSize.Items.Add(new weltedex.share.ListObject(2, "VGA (640*480)"));
                if (nVideoCodec == 1)
                {
                    cbPictureSize.Items.Add(new weltedex.share.ListObject(4, "VGA (720*480)"));
                    cbPictureSize.Items.Add(new weltedex.share.ListObject(8, "720p (1280*720)"));
                    // MPEG4 defaults to VGA (640*480); H.264 below defaults to QVGA at index 0.
                    cbPictureSize.SelectedIndex = 1;
                }
                else if (nVideoCodec == 3)
                {
                    cbPictureSize.Items.Add(new weltedex.share.ListObject(3, "QSIF (160*128)"));
                    cbPictureSize.Items.Add(new weltedex.share.ListObject(6, "SIF (352*240)"));
                    cbPictureSize.Items.Add(new weltedex.share.ListObject(4, "VGA (720*480)"));
                    cbPictureSize.Items.Add(new weltedex.share.ListObject(8, "720p (1280*720)"));
                    cbPictureSize.SelectedIndex = 0;
                }
            }
            else
            {
                cbPictureSize.Items.Clear();
                cbPictureSize.Items.Add(new weltedex.share.ListObject(0, "QCIF"));
                cbPictureSize.Items.Add(new weltedex.share.ListObject(1, "CIF"));
                cbPictureSize.Items.Add(new weltedex.share.ListObject(2, "4CIF"));
                cbPictureSize.SelectedIndex = 1;
            }
        }

        private void cbVideoCodec_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // SelectedItem is null when there is no selection, and then the size list is left as
            // it is.
            weltedex.share.ListObject oObj = (weltedex.share.ListObject)cbVideoCodec.SelectedItem;
            if (oObj != null)
            {
                initVideoPictureSize(oObj.GetId());
            }
        }
        
        /// <summary>
        /// Returns false after focusing the name box and showing a warning when the name is empty
        /// or Common.IsSpecificChar flags it.
        /// </summary>
        private bool isValidate()
        {
            if (tbClassName.Text.Length == 0)
            {
                tbClassName.Focus();
                MessageBox.Show(this, "Please enter to class name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (weltedex.comm.Common.IsSpecificChar(tbClassName.Text))
            {
                tbClassName.Focus();
                MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a class name!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if (!isValidate())
            {
                return;
            }

            // When Common.isChangedControl reports no change, the dialog closes without writing
            // anything.
            if (!weltedex.comm.Common.isChangedControl(this))
            {
                this.Close();
                return;
            }

            try
            {
                Hashtable ht = new Hashtable();
                // Only attributes for which Common.isUpdateAttribute returns true in the current
                // mode go into ht, so an update sends just those attributes.
                if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbClassName))
                {
                    ht.Add("cn", new weltedex.ldap.CAttribute("cn", tbClassName.Text, true));
                }
                
                if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, tbDescription))
                {
                    // An empty description is left out when adding; when modifying it is sent as a
                    // delete modification, so the stored value is removed.
                    if (tbDescription.Text.Length > 0)
                    {
                        ht.Add("description", new weltedex.ldap.CAttribute("description", tbDescription.Text, false));
                    }
                    else if (m_oContentType == weltedex.comm.ContentType.ctModify)
                    {
                        ht.Add("description", new weltedex.ldap.CAttribute("description", weltedex.ldap.LdapModificationType.amtDelete));
                    }
                }

                // Always built, but stored only when the check below passes. With the defaults the
                // string is
                // "audio.codec=5&video.codec=2&video.target.rate=16&video.frame.rate=30&video.picture.size=1".
                StringBuilder oBuilder = new StringBuilder();
                oBuilder.Append("audio.codec=" + ((weltedex.share.ListObject)cbAudioCodec.SelectedItem).GetId());
                oBuilder.Append("&video.codec=" + ((weltedex.share.ListObject)cbVideoCodec.SelectedItem).GetId());
                oBuilder.Append("&video.target.rate=" + ((weltedex.share.ListObject)cbTargetRate.SelectedItem).GetId());
                oBuilder.Append("&video.frame.rate=" + ((weltedex.share.ListObject)cbFrameRate.SelectedItem).GetId());
                oBuilder.Append("&video.picture.size=" + ((weltedex.share.ListObject)cbPictureSize.SelectedItem).GetId());

                weltedex.share.control.IDataModel[] objs = new weltedex.share.control.IDataModel[] { cbAudioCodec, cbVideoCodec, cbTargetRate, cbFrameRate, cbPictureSize };
                // The five combos are checked together, so a change in any of them rewrites the
                // whole confatPartyInfo string.
                if (weltedex.comm.Common.isUpdateAttribute(m_oContentType, objs))
                {
                    ht.Add("confatPartyInfo", new weltedex.ldap.CAttribute("confatPartyInfo", oBuilder.ToString(), false));
                }

                if (m_oContentType == weltedex.comm.ContentType.ctAdd)
                {
                    // getUid supplies the new cmatTag value from the entries under
                    // PATH_MEDIA_CLASS matching "(cmatTag=*)". The same value is stored as the
                    // attribute and passed to createCommonEntry with the "confocMediaClass" object
                    // class.
                    string sUid = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.getUid(weltedex.comm.Common.PATH_MEDIA_CLASS, "(cmatTag=*)", "cmatTag");
                    ht.Add("cmatTag", new weltedex.ldap.CAttribute("cmatTag", sUid, true));

                    weltedex.ldap.CLdapEntry ldapEntry = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.createCommonEntry(weltedex.comm.Common.PATH_MEDIA_CLASS, "cmatTag", sUid, "confocMediaClass", ht);

                    if (m_oParent != null)
                    {
                        // The first column is a row number one past the current count. The column
                        // order here must match the SubItems indices written in the modify branch.
                        string[] columns = new string[] { (m_oParent.GetLvControl().Items.Count + 1).ToString(), tbClassName.Text, cbAudioCodec.Text, cbVideoCodec.Text, cbPictureSize.Text,
                        cbTargetRate.Text, cbFrameRate.Text, tbDescription.Text };

                        weltedex.share.MnmItem oItem = new weltedex.share.MnmItem(columns, ldapEntry);
                        m_oParent.GetLvControl().Items.Add(oItem);
                    }
                }
                else
                {
                    ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, ht);

                    if (m_oParent != null)
                    {
                        // The first selected row of the parent's list is taken as the row being
                        // edited.
                        weltedex.share.MnmItem oItem = (weltedex.share.MnmItem)m_oParent.GetLvControl().SelectedItems[0];
                        if (oItem != null)
                        {
                            oItem.SubItems[1].Text = tbClassName.Text;
                            oItem.SubItems[2].Text = cbAudioCodec.Text;
                            oItem.SubItems[3].Text = cbVideoCodec.Text;
                            oItem.SubItems[4].Text = cbPictureSize.Text;
                            oItem.SubItems[5].Text = cbTargetRate.Text;
                            oItem.SubItems[6].Text = cbFrameRate.Text;
                            oItem.SubItems[7].Text = tbDescription.Text;
                        }
                    }
                }

                // Runs after both the add and the modify branch, so any save refreshes the
                // last-modified attribute of the media-class path.
                weltedex.comm.Common.UpdateLastModAttr(((weltedex.comm.DServer)m_oServerNode.DS).Ldap, weltedex.comm.Common.PATH_MEDIA_CLASS);

                // The dialog closes only on success; on an exception the message is shown and the
                // dialog stays open so the user can retry.
                this.Close();
            }
            catch (Exception ex)
            {
                weltedex.debug.DebugView.Debug.println(ex.ToString());
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
