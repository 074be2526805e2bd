/*
 * Edits a call-manager server's unified messaging service, which is stored as up to three
 * voice-message address entries in LDAP: leaving, retrieving, and retrieving without
 * authentication. The constructor fills the partition and codec lists first. It then loads the
 * stored entries into the controls and syncs the enabled state and the Edit links to what was
 * loaded. Ok validates the numbers and checks for duplicates, then builds one attribute table per
 * entry. Each entry is created if no DN was found at load, or modified otherwise. The user may
 * then have all phones reset over HTTP, and the old values are refreshed for the next save.
 */
using System;
using System.Collections;
using System.Text;

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.ui.search;

using http;
using static weltedex.debug.DebugView;
using weltedex.ui.services.cm.dialplan.prop;

namespace weltedex.ui.services.cm.service
{
	/// <summary>
	/// Modeless dialog tied to one server node; the three DN fields decide create versus modify on
	/// save, and the old-value fields decide when IsValidate looks up duplicates.
	/// </summary>
	public class VoiceMailServiceFrm : System.Windows.Forms.Form
	{
		#region SET_MEMBER
		/// <summary>
		/// Source of the LDAP connection (DS cast to DServer), the owning form notified on close
		/// (Forms cast to DsForm), and the call-manager host and HTTP settings used for the phone
		/// reset.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode = null;
		/// <summary>
		/// DN of the "vmail_rec" leaving entry; it stays empty until the load finds one or a save
		/// creates one, and btnOk_Click creates the entry while it is empty.
		/// </summary>
		private string m_sEntryPathVmail = "";
		/// <summary>
		/// DN of the "vmail" retrieving entry, following the same empty-means-create rule as the
		/// leaving entry.
		/// </summary>
		private string m_sEntryPathVmailRet = "";
		/// <summary>
		/// DN of the "vmail_noauth" entry, following the same empty-means-create rule as the
		/// leaving entry.
		/// </summary>
		private string m_sVmailRetNoAuthDn = "";
		#endregion

		#region GUI
		#region Optional Field
		/*****************************************************
		 * OLD VALUE
		 */
		private bool m_bOldEnable = false;
		/// <summary>
		/// Leaving number as loaded or last saved; IsValidate compares it with the text box, so an
		/// unchanged number skips the duplicate lookup.
		/// </summary>
		private string m_sOldVmailNumber = "";
		/// <summary>
		/// Stays "pcm" when the leaving entry has no props attribute; otherwise it takes the stored
		/// codec key, and after each save it takes the saved key.
		/// </summary>
		private string m_sOldCodec = "pcm";
		/// <summary>
		/// Retrieving number as loaded or last saved, compared by IsValidate like the leaving
		/// number.
		/// </summary>
		private string m_sOldRetVmailNumber = "";
		/// <summary>
		/// Stays "h263" unless props are loaded or a save replaces it.
		/// </summary>
		private string m_sOldVideoCodec = "h263";
		/*
		 *
		 *****************************************************/

		#endregion

		private System.Windows.Forms.Label lbCodec;
		/// <summary>
		/// Audio codec list; item keys are what the props string stores, and a selection change
		/// rebuilds cbFramePacket.
		/// </summary>
		private weltedex.share.control.CComboBox cbCodec;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		/// <summary>
		/// Leaving number; required when the service is enabled.
		/// </summary>
		private weltedex.share.control.CTextBox tbAddressNumber;
		private System.Windows.Forms.Label lbAddressNumber;
		/// <summary>
		/// Holds every setting except the enable check box, so disabling it locks all of them at
		/// once.
		/// </summary>
		private System.Windows.Forms.GroupBox gbBox;

		/// <summary>
		/// Starts as add and is switched to modify only by a loaded leaving entry;
		/// Common.isUpdateAttribute receives it for every control on save, and it decides whether
		/// clearing a partition writes a delete.
		/// </summary>
		private ContentType m_oContentType = ContentType.ctAdd;
		
		/// <summary>
		/// Sits outside gbBox so it stays usable while the group box is disabled.
		/// </summary>
		private weltedex.share.control.CCheckBox ckVoiceMail;
		private System.Windows.Forms.Label lbFramePacket;
		private weltedex.share.control.CComboBox cbFramePacket;
        /// <summary>
        /// Leaving partition; its items carry ids that are matched against the stored partition id
        /// on load and written on save.
        /// </summary>
        private weltedex.share.control.CComboBox cbPartition;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.LinkLabel llPartition;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label3;
        private weltedex.share.control.CComboBox cbVideoCodec;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.LinkLabel llRetrievingPartition;
        private System.Windows.Forms.Label label1;
        private weltedex.share.control.CComboBox cbRetrievingPartition;
        /// <summary>
        /// Retrieving number; required when the service is enabled.
        /// </summary>
        private weltedex.share.control.CTextBox tbRetrievingAddress;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.LinkLabel llRetrieNoAuthPartition;
        private System.Windows.Forms.Label label4;
        private weltedex.share.control.CComboBox cbRetrieNoAuthPartition;
        /// <summary>
        /// No-auth number; unlike the other two it may stay empty.
        /// </summary>
        private weltedex.share.control.CTextBox tbUmsNumberNoAuth;
        private System.Windows.Forms.Label label5;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region INITIALIZE
		/***************************************
		 * INITIALIZE
		 *
		 */
		public VoiceMailServiceFrm(weltedex.share.MenuNode oServerNode)
		{
			//
			// Required for Windows Form Designer support
			//
			m_oServerNode = oServerNode;

			// Must run before any list is filled, because it wires the SelectedIndexChanged
			// handlers that the later loading steps fire.
			InitializeComponent();

            // Partition lists must be filled before LoadVoiceMailData, which selects stored
            // partitions by id among these items.
            CmDataFactory.loadPartitionCombo(((DServer)m_oServerNode.DS).Ldap, ref cbPartition, ref cbRetrievingPartition);
            // The no-auth partition combo is filled by a separate call.
            CmDataFactory.loadPartitionCombo(((DServer)m_oServerNode.DS).Ldap, ref cbRetrieNoAuthPartition);

            // Codec, video codec and frame lists must hold their items before LoadVoiceMailData
            // tries to select stored keys in them.
            LoadCodecList();

			// Exceptions from the load are rethrown, so they leave the constructor and the form is
			// not built.
			LoadVoiceMailData();
			
			// Sets the group box from the check state that the load just restored.
			SetServiceEnableField(ckVoiceMail);
            
            // Runs the partition handlers once so the Edit links match the partitions the load
            // selected.
            changedAllCombo();
		}

        protected override void Dispose(bool disposing)
		{
			// Only a managed dispose releases the designer container; the base class handles the
			// rest.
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
            this.gbBox = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.llRetrieNoAuthPartition = new System.Windows.Forms.LinkLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.cbRetrieNoAuthPartition = new weltedex.share.control.CComboBox();
            this.tbUmsNumberNoAuth = new weltedex.share.control.CTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cbVideoCodec = new weltedex.share.control.CComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.llRetrievingPartition = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.cbRetrievingPartition = new weltedex.share.control.CComboBox();
            this.tbRetrievingAddress = new weltedex.share.control.CTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.llPartition = new System.Windows.Forms.LinkLabel();
            this.lbAddressNumber = new System.Windows.Forms.Label();
            this.cbPartition = new weltedex.share.control.CComboBox();
            this.tbAddressNumber = new weltedex.share.control.CTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.lbFramePacket = new System.Windows.Forms.Label();
            this.cbFramePacket = new weltedex.share.control.CComboBox();
            this.lbCodec = new System.Windows.Forms.Label();
            this.cbCodec = new weltedex.share.control.CComboBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.ckVoiceMail = new weltedex.share.control.CCheckBox();
            this.gbBox.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbBox
            // 
            this.gbBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.gbBox.Controls.Add(this.groupBox3);
            this.gbBox.Controls.Add(this.label3);
            this.gbBox.Controls.Add(this.cbVideoCodec);
            this.gbBox.Controls.Add(this.groupBox2);
            this.gbBox.Controls.Add(this.groupBox1);
            this.gbBox.Controls.Add(this.lbFramePacket);
            this.gbBox.Controls.Add(this.cbFramePacket);
            this.gbBox.Controls.Add(this.lbCodec);
            this.gbBox.Controls.Add(this.cbCodec);
            this.gbBox.Location = new System.Drawing.Point(17, 39);
            this.gbBox.Name = "gbBox";
            this.gbBox.Size = new System.Drawing.Size(441, 350);
            this.gbBox.TabIndex = 13;
            this.gbBox.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.llRetrieNoAuthPartition);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.cbRetrieNoAuthPartition);
            this.groupBox3.Controls.Add(this.tbUmsNumberNoAuth);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Location = new System.Drawing.Point(15, 97);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(413, 66);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Retrieving (No Authentication)";
            // 
            // llRetrieNoAuthPartition
            // 
            this.llRetrieNoAuthPartition.AutoSize = true;
            this.llRetrieNoAuthPartition.Location = new System.Drawing.Point(373, 39);
            this.llRetrieNoAuthPartition.Name = "llRetrieNoAuthPartition";
            this.llRetrieNoAuthPartition.Size = new System.Drawing.Size(26, 12);
            this.llRetrieNoAuthPartition.TabIndex = 28;
            this.llRetrieNoAuthPartition.TabStop = true;
            this.llRetrieNoAuthPartition.Text = "Edit";
            this.llRetrieNoAuthPartition.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llPartition_LinkClicked);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(205, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "Unified Messaging Service Number";
            // 
            // cbRetrieNoAuthPartition
            // 
            this.cbRetrieNoAuthPartition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRetrieNoAuthPartition.Location = new System.Drawing.Point(228, 39);
            this.cbRetrieNoAuthPartition.Name = "cbRetrieNoAuthPartition";
            this.cbRetrieNoAuthPartition.Size = new System.Drawing.Size(132, 20);
            this.cbRetrieNoAuthPartition.TabIndex = 1;
            this.cbRetrieNoAuthPartition.SelectedIndexChanged += new System.EventHandler(this.cbRetrieNoAuthPartition_SelectedIndexChanged);
            // 
            // tbUmsNumberNoAuth
            // 
            this.tbUmsNumberNoAuth.Location = new System.Drawing.Point(228, 14);
            this.tbUmsNumberNoAuth.Name = "tbUmsNumberNoAuth";
            this.tbUmsNumberNoAuth.Size = new System.Drawing.Size(171, 21);
            this.tbUmsNumberNoAuth.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(15, 42);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 12);
            this.label5.TabIndex = 27;
            this.label5.Text = "Partition";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(21, 283);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(105, 23);
            this.label3.TabIndex = 31;
            this.label3.Text = "Video Codec";
            // 
            // cbVideoCodec
            // 
            this.cbVideoCodec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVideoCodec.Location = new System.Drawing.Point(149, 279);
            this.cbVideoCodec.Name = "cbVideoCodec";
            this.cbVideoCodec.Size = new System.Drawing.Size(226, 20);
            this.cbVideoCodec.TabIndex = 11;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.llRetrievingPartition);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.cbRetrievingPartition);
            this.groupBox2.Controls.Add(this.tbRetrievingAddress);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(15, 20);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(413, 66);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Retrieving";
            // 
            // llRetrievingPartition
            // 
            this.llRetrievingPartition.AutoSize = true;
            this.llRetrievingPartition.Location = new System.Drawing.Point(373, 39);
            this.llRetrievingPartition.Name = "llRetrievingPartition";
            this.llRetrievingPartition.Size = new System.Drawing.Size(26, 12);
            this.llRetrievingPartition.TabIndex = 28;
            this.llRetrievingPartition.TabStop = true;
            this.llRetrievingPartition.Text = "Edit";
            this.llRetrievingPartition.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llPartition_LinkClicked);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(205, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "Unified Messaging Service Number";
            // 
            // cbRetrievingPartition
            // 
            this.cbRetrievingPartition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRetrievingPartition.Location = new System.Drawing.Point(228, 39);
            this.cbRetrievingPartition.Name = "cbRetrievingPartition";
            this.cbRetrievingPartition.Size = new System.Drawing.Size(132, 20);
            this.cbRetrievingPartition.TabIndex = 1;
            this.cbRetrievingPartition.SelectedIndexChanged += new System.EventHandler(this.cbRetrievingPartition_SelectedIndexChanged);
            // 
            // tbRetrievingAddress
            // 
            this.tbRetrievingAddress.Location = new System.Drawing.Point(228, 14);
            this.tbRetrievingAddress.Name = "tbRetrievingAddress";
            this.tbRetrievingAddress.Size = new System.Drawing.Size(171, 21);
            this.tbRetrievingAddress.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 12);
            this.label2.TabIndex = 27;
            this.label2.Text = "Partition";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.llPartition);
            this.groupBox1.Controls.Add(this.lbAddressNumber);
            this.groupBox1.Controls.Add(this.cbPartition);
            this.groupBox1.Controls.Add(this.tbAddressNumber);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Location = new System.Drawing.Point(15, 174);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(413, 66);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Leaving";
            // 
            // llPartition
            // 
            this.llPartition.AutoSize = true;
            this.llPartition.Location = new System.Drawing.Point(373, 42);
            this.llPartition.Name = "llPartition";
            this.llPartition.Size = new System.Drawing.Size(26, 12);
            this.llPartition.TabIndex = 28;
            this.llPartition.TabStop = true;
            this.llPartition.Text = "Edit";
            this.llPartition.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llPartition_LinkClicked);
            // 
            // lbAddressNumber
            // 
            this.lbAddressNumber.AutoSize = true;
            this.lbAddressNumber.Location = new System.Drawing.Point(15, 21);
            this.lbAddressNumber.Name = "lbAddressNumber";
            this.lbAddressNumber.Size = new System.Drawing.Size(205, 12);
            this.lbAddressNumber.TabIndex = 3;
            this.lbAddressNumber.Text = "Unified Messaging Service Number";
            // 
            // cbPartition
            // 
            this.cbPartition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPartition.Location = new System.Drawing.Point(228, 39);
            this.cbPartition.Name = "cbPartition";
            this.cbPartition.Size = new System.Drawing.Size(132, 20);
            this.cbPartition.TabIndex = 1;
            this.cbPartition.SelectedIndexChanged += new System.EventHandler(this.cbPartition_SelectedIndexChanged);
            // 
            // tbAddressNumber
            // 
            this.tbAddressNumber.Location = new System.Drawing.Point(228, 14);
            this.tbAddressNumber.Name = "tbAddressNumber";
            this.tbAddressNumber.Size = new System.Drawing.Size(171, 21);
            this.tbAddressNumber.TabIndex = 0;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(15, 43);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(50, 12);
            this.label9.TabIndex = 27;
            this.label9.Text = "Partition";
            // 
            // lbFramePacket
            // 
            this.lbFramePacket.AutoSize = true;
            this.lbFramePacket.Location = new System.Drawing.Point(21, 308);
            this.lbFramePacket.Name = "lbFramePacket";
            this.lbFramePacket.Size = new System.Drawing.Size(105, 12);
            this.lbFramePacket.TabIndex = 11;
            this.lbFramePacket.Text = "Frame per Packet";
            // 
            // cbFramePacket
            // 
            this.cbFramePacket.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFramePacket.Location = new System.Drawing.Point(149, 303);
            this.cbFramePacket.Name = "cbFramePacket";
            this.cbFramePacket.Size = new System.Drawing.Size(94, 20);
            this.cbFramePacket.TabIndex = 12;
            // 
            // lbCodec
            // 
            this.lbCodec.Location = new System.Drawing.Point(21, 258);
            this.lbCodec.Name = "lbCodec";
            this.lbCodec.Size = new System.Drawing.Size(105, 23);
            this.lbCodec.TabIndex = 1;
            this.lbCodec.Text = "Audio Codec";
            // 
            // cbCodec
            // 
            this.cbCodec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCodec.Location = new System.Drawing.Point(149, 255);
            this.cbCodec.Name = "cbCodec";
            this.cbCodec.Size = new System.Drawing.Size(226, 20);
            this.cbCodec.TabIndex = 10;
            this.cbCodec.SelectedIndexChanged += new System.EventHandler(this.cbCodec_SelectedIndexChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(238, 402);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.Location = new System.Drawing.Point(158, 402);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 11;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ckVoiceMail
            // 
            this.ckVoiceMail.Location = new System.Drawing.Point(21, 15);
            this.ckVoiceMail.Name = "ckVoiceMail";
            this.ckVoiceMail.Size = new System.Drawing.Size(216, 24);
            this.ckVoiceMail.TabIndex = 14;
            this.ckVoiceMail.Text = "Enable Unified Messaing Service";
            this.ckVoiceMail.CheckedChanged += new System.EventHandler(this.ckVoiceMail_CheckedChanged);
            // 
            // VoiceMailServiceFrm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(477, 438);
            this.Controls.Add(this.gbBox);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.ckVoiceMail);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VoiceMailServiceFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Unified Messaging Service";
            this.Closed += new System.EventHandler(this.VoiceMailServiceFrm_Closed);
            this.gbBox.ResumeLayout(false);
            this.gbBox.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
		#endregion

        #region LOAD_DEFAULT_DATA
        /***************************************
		 * LOAD_DEFAULT_DATA
		 *
		 */

        private void LoadCodecList()
        {
            // Clearing first keeps a repeated call from doubling the list.
            cbCodec.Items.Clear();


            // The first argument is the key stored in the props string; the second is the text
            // shown in the list.
            ListObject obj1 = new ListObject("pcm", "G.711 ulaw");
            ListObject obj2 = new ListObject("alaw", "G.711 alaw");
            ListObject obj3 = new ListObject("g723", "G.723");
            ListObject obj4 = new ListObject("g729", "G.729");

            // The order of Add calls fixes the indexes, so the first item added becomes the
            // default.
            cbCodec.Items.Add(obj1);
            cbCodec.Items.Add(obj2);
            // G.723 is built but not listed, so a stored "g723" codec falls back to the first item
            // on load.
            cbCodec.Items.Add(obj4);

            // Moving from no selection to index 0 fires cbCodec_SelectedIndexChanged, which
            // already builds the frame list for "pcm"; the explicit call below builds it again.
            cbCodec.SelectedIndex = 0;

            // Fills the frame list for G.711 ulaw, the first codec; choosing G.729 later adds
            // counts 6 to 8.
            LoadFramePacketCombo(obj1.GetKey());

            /***************************************
			 * Video Codec List
			 */
            cbVideoCodec.Items.Clear();

            // These keys are matched exactly against the stored video codec key when the form
            // loads.
            ListObject video_obj1 = new ListObject("h263", "H.263");
            ListObject video_obj2 = new ListObject("h263+", "H.263+");
            ListObject video_obj3 = new ListObject("h264", "H.264");
            ListObject video_obj4 = new ListObject("mpeg4", "MPEG4");

            // MPEG4 is listed first and so is the default video codec, not H.263.
            cbVideoCodec.Items.Add(video_obj4);
            cbVideoCodec.Items.Add(video_obj1);
            cbVideoCodec.Items.Add(video_obj2);
            cbVideoCodec.Items.Add(video_obj3);

            // The video combo has no change handler, so this selection affects nothing else.
            cbVideoCodec.SelectedIndex = 0;

            // Builds the frame list again for the ulaw key, which leaves two frames selected no
            // matter which video codec is chosen.
            LoadFramePacketCombo(obj1.GetKey());
        }

        /// <summary>
        /// Counts 1 to 5 serve every codec; only "g729" gets 6 to 8. The key is compared exactly
        /// and by case.
        /// </summary>
        private void LoadFramePacketCombo(String sCodec)
        {
            // Clearing drops 6 to 8 when the codec moves away from G.729; for example, G.729 with
            // 8 frames switched to G.711 falls back to 2.
            cbFramePacket.Items.Clear();
            cbFramePacket.Items.Add(new weltedex.share.ListObject("1", "1"));
            cbFramePacket.Items.Add(new weltedex.share.ListObject("2", "2"));
            cbFramePacket.Items.Add(new weltedex.share.ListObject("3", "3"));
            cbFramePacket.Items.Add(new weltedex.share.ListObject("4", "4"));
            cbFramePacket.Items.Add(new weltedex.share.ListObject("5", "5"));
            // CompareTo returns 0 only when the strings are equal, so a key such as "G729" gets
            // only counts 1 to 5.
            if (sCodec.CompareTo("g729") == 0)
            {
                cbFramePacket.Items.Add(new weltedex.share.ListObject("6", "6"));
                cbFramePacket.Items.Add(new weltedex.share.ListObject("7", "7"));
                cbFramePacket.Items.Add(new weltedex.share.ListObject("8", "8"));
            }

            // Index 1 selects two frames as the default; every rebuild, including each codec
            // change, resets it to 2.
            cbFramePacket.SelectedIndex = 1;
        }
        /// <summary>
        /// Enabling or disabling gbBox enables or disables every control inside it, including the
        /// three Edit links.
        /// </summary>
        private void SetServiceEnableField(System.Windows.Forms.CheckBox ckBox)
		{
			gbBox.Enabled = ckBox.Checked;
		}

		/// <summary>
		/// Fills the controls from the stored entries. If several entries share one service name,
		/// the last one returned overwrites the DN and fields of the earlier ones.
		/// </summary>
		private void LoadVoiceMailData()
		{
			
			try
			{
				// Every voice-message address entry is fetched, and the IVR service name decides
				// which of the three sections it fills: "vmail_rec" is leaving, "vmail" is
				// retrieving, "vmail_noauth" is retrieving without authentication.
				String sFilterAddest = "(&(" + "cmatAddressT" + "=" + (int)AddressType.atVoiceMessageR + ")(objectClass=" + "cmocAddress" + "))";
				// The search is made under PATH_SERVICE, the same parent under which btnOk_Click
				// creates missing entries, so an entry created on save is found here next time.
				ArrayList ialAddressAddrests = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sFilterAddest, Common.PATH_SERVICE);

				// An empty result leaves all DNs empty and the content type at add, so the first
				// save creates all three entries.
				for (int i=0; i<ialAddressAddrests.Count; i++)
				{
					CLdapEntry entry = (CLdapEntry)ialAddressAddrests[i];

					// Entries without an IVR service name are skipped, as are names other than the
					// three handled below.
					if (entry.Attributes.ContainsKey(Common.ATTR_KEY_IVRSERVICENAME))
					{
						String sIVRServiceName = ((CAttribute)entry.Attributes[Common.ATTR_KEY_IVRSERVICENAME]).Value;

						if (sIVRServiceName.CompareTo("vmail_rec") == 0)
						{
							// Keeping the DN makes the save modify this entry instead of creating
							// a new one.
							m_sEntryPathVmail = entry.getDn();
							// Only a leaving entry switches the dialog to modify mode, so the
							// update checks on save follow that entry alone.
							m_oContentType = ContentType.ctModify;

							// A missing enable attribute leaves the box unchecked and m_bOldEnable
							// false.
							if (entry.Attributes.ContainsKey(Common.ATTR_KEY_ENABLE))
							{
								// The stored flag is compared with the upper-cased ENABLE
								// constant; any other value leaves the box unchecked.
								if (((CAttribute)entry.Attributes[Common.ATTR_KEY_ENABLE]).Value.CompareTo(Common.ENABLE.ToUpper()) == 0)
								{
									// Setting Checked fires ckVoiceMail_CheckedChanged and enables
									// gbBox; the constructor calls SetServiceEnableField
									// afterwards to cover the unchecked case as well.
									ckVoiceMail.Checked = true;
									m_bOldEnable = true;
								}
							}
							/*****************************
							 * Address String
							 */
							if (entry.Attributes.ContainsKey(Common.ATTR_KEY_ADDRESSSTRING))
							{
								// The text is loaded before the old value is copied from it, so
								// both start equal and IsValidate sees no change.
								tbAddressNumber.Text = ((CAttribute)entry.Attributes[Common.ATTR_KEY_ADDRESSSTRING]).Value;
								m_sOldVmailNumber = tbAddressNumber.Text;
							}


							if (entry.Attributes.ContainsKey(Common.ATTR_KEY_PROPS))
							{ 
								// The props string holds "&"-separated name=value pairs, in the
								// same format that btnOk_Click writes.
								String sProperty = ((CAttribute)entry.Attributes[Common.ATTR_KEY_PROPS]).Value;
								CAttributeTokenizer propTok = new CAttributeTokenizer(sProperty, "&");
								String sCodec = propTok.GetKeyByValue("default.codec", "=");
								String sVideoCodec = propTok.GetKeyByValue(Common.PROPS_KEY_VIDEO_CODEC, "=");

								// The raw stored keys are kept even when they match no list item.
								m_sOldCodec = sCodec;
                                m_sOldVideoCodec = sVideoCodec;

								// An empty or unknown codec leaves the first item selected.
								// Selecting a codec fires the change handler, which rebuilds the
								// frame list, so frames are looked up only after the codec is set.
								if (sCodec.CompareTo("")!= 0 )
								{
									// Stored keys are compared exactly against item keys, so a
									// "g723" key finds no item.
									for (int l = 0; l < cbCodec.Items.Count; l++)
									{
										weltedex.share.ListObject oItem = (weltedex.share.ListObject)cbCodec.Items[l];

										if (oItem.GetKey().CompareTo(sCodec) == 0)
										{
											// Selecting the codec fires the change handler, which
											// rebuilds the frame list for that codec.
											cbCodec.SelectedIndex = l;
											break;
										}
									}
								}
                                /***************************************
								 * Video Codec
								 */
                                if (sVideoCodec.CompareTo("") != 0)
                                {
                                    // An unknown video key leaves MPEG4 selected.
                                    for (int l = 0; l < cbVideoCodec.Items.Count; l++)
                                    {
                                        weltedex.share.ListObject oItem = (weltedex.share.ListObject)cbVideoCodec.Items[l];

                                        if (oItem.GetKey().CompareTo(sVideoCodec) == 0)
                                        {
                                            cbVideoCodec.SelectedIndex = l;
                                            break;
                                        }
                                    }
                                }
								/***************************************
								 * Frame Packet
								 */

								String sFramePet = propTok.GetKeyByValue(Common.PROPS_KEY_FRAMEPACKET, "=");

								// A stored frame count the current codec does not offer, such as 7
								// with G.711, leaves the default of 2 selected.
								if (sFramePet.CompareTo("") != 0)
								{
									// Runs against the list that the selected codec built, so
									// counts 6 to 8 can match only when G.729 was found above.
									for (int l = 0; l < cbFramePacket.Items.Count; l++)
									{
										weltedex.share.ListObject oItem = (weltedex.share.ListObject)cbFramePacket.Items[l];

										if (oItem.GetKey().CompareTo(sFramePet) == 0)
										{
											// Matching the frame count does not fire any handler.
											cbFramePacket.SelectedIndex = l;
											break;
										}
									}
								}
							}
							/***************************************
							 * Partition
							 */
							if (entry.Attributes.ContainsKey(Common.ATTR_KEY_PARTITIONID))
							{
								// Int32.Parse throws on a non-numeric id, and the catch below
								// rethrows it, so one bad entry aborts the whole constructor.
								int id = Int32.Parse(((CAttribute)entry.Attributes[Common.ATTR_KEY_PARTITIONID]).Value);

								// Partitions are matched by numeric id, not by key; an id that is
								// not in the list leaves the combo's existing selection.
								for (int l = 0; l < cbPartition.Items.Count; l++)
								{
									weltedex.share.ListObject oItem = (weltedex.share.ListObject)cbPartition.Items[l];

									if (oItem.GetId() == id)
									{
										cbPartition.SelectedIndex = l;
										break;
									}
								}
							}
						}
                        else if (sIVRServiceName.CompareTo("vmail") == 0)
                        {
                            // The retrieving entry does not change the content type, so when only
                            // retrieving entries exist the dialog stays in add mode.
                            m_sEntryPathVmailRet = entry.getDn();
                            /***************************************
							 * Address String
							 */
                            if (entry.Attributes.ContainsKey(Common.ATTR_KEY_ADDRESSSTRING))
                            {
                                // As with the leaving number, the old value is copied right after
                                // the text is set.
                                tbRetrievingAddress.Text = ((CAttribute)entry.Attributes[Common.ATTR_KEY_ADDRESSSTRING]).Value;
                                m_sOldRetVmailNumber = tbRetrievingAddress.Text;
                            }

                            /***************************************
							 * Partition
							 */
                            if (entry.Attributes.ContainsKey(Common.ATTR_KEY_PARTITIONID))
                            {
                                // A non-numeric id throws here too and aborts the load.
                                int id = Int32.Parse(((CAttribute)entry.Attributes[Common.ATTR_KEY_PARTITIONID]).Value);

                                for (int l = 0; l < cbRetrievingPartition.Items.Count; l++)
                                {
                                    weltedex.share.ListObject oItem = (weltedex.share.ListObject)cbRetrievingPartition.Items[l];

                                    if (oItem.GetId() == id)
                                    {
                                        cbRetrievingPartition.SelectedIndex = l;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (sIVRServiceName.CompareTo("vmail_noauth") == 0)
                        {
                            // No old number is recorded for this entry; IsValidate relies on the
                            // text box's own change state instead.
                            m_sVmailRetNoAuthDn = entry.getDn();
                            /***************************************
							 * Address String
							 */
                            if (entry.Attributes.ContainsKey(Common.ATTR_KEY_ADDRESSSTRING))
                            {
                                // An empty value is allowed here, because the save skips empty
                                // numbers.
                                tbUmsNumberNoAuth.Text = ((CAttribute)entry.Attributes[Common.ATTR_KEY_ADDRESSSTRING]).Value;
                            }

                            /***************************************
							 * Partition
							 */
                            if (entry.Attributes.ContainsKey(Common.ATTR_KEY_PARTITIONID))
                            {
                                // A non-numeric id throws here as well.
                                int id = Int32.Parse(((CAttribute)entry.Attributes[Common.ATTR_KEY_PARTITIONID]).Value);

                                for (int l = 0; l < cbRetrieNoAuthPartition.Items.Count; l++)
                                {
                                    weltedex.share.ListObject oItem = (weltedex.share.ListObject)cbRetrieNoAuthPartition.Items[l];

                                    if (oItem.GetId() == id)
                                    {
                                        cbRetrieNoAuthPartition.SelectedIndex = l;
                                        break;
                                    }
                                }
                            }
                        }

					}
				}
			}
			catch(Exception e)
			{
				// The stack trace goes to the debug view before the exception leaves the method.
				weltedex.debug.DebugView.Debug.println(e.StackTrace.ToString());
				// Rethrowing with "throw e" resets the stack trace, so the trace printed above is
				// the only record of where it failed.
				throw e;
			}
		}
        #endregion

        #region IS_VALIDATE
        /***************************************
		 * IS_VALIDATE
		 *
		 */
        private bool IsValidate()
        {
            // Partition ids are kept as text for the duplicate lookup; an empty string stands for
            // no partition.
            String sPartition = "";
            String sRetPartition = "";
            String sRetNotAuthPartition = "";

            // Index 0 is the no-partition item; its id is not used, and the duplicate check runs
            // with an empty partition.
            if (cbPartition.SelectedIndex > 0)
            {
                sPartition = ((weltedex.share.ListObject)cbPartition.SelectedItem).GetId().ToString();
            }

            if (cbRetrievingPartition.SelectedIndex > 0)
            {
                sRetPartition = ((weltedex.share.ListObject)cbRetrievingPartition.SelectedItem).GetId().ToString();
            }
            if (cbRetrieNoAuthPartition.SelectedIndex > 0)
            {
                sRetNotAuthPartition = ((weltedex.share.ListObject)cbRetrieNoAuthPartition.SelectedItem).GetId().ToString();
            }

            // Each result starts as not-duplicate, so a lookup that is skipped lets validation
            // pass.
            AddressResult arResult = AddressResult.arNotDuplicate;
            AddressResult arRetResult = AddressResult.arNotDuplicate;
            AddressResult arRetNoAuthResult = AddressResult.arNotDuplicate;
            /***************************************
			 * ADDRESS
			 */
            if (ckVoiceMail.Checked && tbAddressNumber.Text.Length == 0)
            {
                // Focus moves to the failing box before the message is shown, so the user lands on
                // the box to correct.
                tbAddressNumber.Focus();
                MessageBox.Show(this, "Please enter to unified message leaving address number!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            else if (ckVoiceMail.Checked && tbRetrievingAddress.Text.Length == 0)
            {
                tbRetrievingAddress.Focus();
                MessageBox.Show(this, "Please enter to unified message retrieving address number!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            else if (!Common.IsPatternChar(1, tbAddressNumber.Text))
            {
                // The rejected text is quoted in the message.
                tbAddressNumber.Focus();
                MessageBox.Show(this, "Pattern Format Error! (" + tbAddressNumber.Text + ")", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            else if (!Common.IsPatternChar(1, tbRetrievingAddress.Text))
            {
                tbRetrievingAddress.Focus();
                MessageBox.Show(this, "Pattern Format Error! (" + tbRetrievingAddress.Text + ")", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            /***************************************
			 * ADDRESS
			 */
            if (m_sOldVmailNumber.CompareTo(tbAddressNumber.Text) != 0 || cbPartition.isChanged())
            {
                // The lookup runs only when the number or the partition changed; for example, an
                // unchanged 8000 in an unchanged partition is never reported as a duplicate of its
                // own entry.
                arResult = Common.IsInUseAddress(((DServer)m_oServerNode.DS).Ldap, tbAddressNumber.Text, sPartition);
            }

            // A duplicate in the same partition blocks saving even if the number was not edited,
            // when only the partition changed.
            if (arResult == AddressResult.arDuplicateInPartition)
            {
                tbAddressNumber.Focus();
                MessageBox.Show(this, "Already registered leaving address number (" + tbAddressNumber.Text + ").", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // A number used in another partition only asks for confirmation, and only when
            // DISPLAY_WARNING_ADDRESS_DUPLICATE is set; a duplicate in the same partition always
            // blocks.
            if (m_sOldVmailNumber.CompareTo(tbAddressNumber.Text) != 0 && arResult == AddressResult.arDuplicate && Common.DISPLAY_WARNING_ADDRESS_DUPLICATE)
            {
                if (MessageBox.Show(this, "Already registered leaving address number (" + tbAddressNumber.Text + ") in other partition.\r\nDo you want to add address number?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
            }

            if (m_sOldRetVmailNumber.CompareTo(tbRetrievingAddress.Text) != 0 || cbRetrievingPartition.isChanged())
            {
                // Same rule as for the leaving number, applied to the retrieving number and its
                // partition.
                arRetResult = Common.IsInUseAddress(((DServer)m_oServerNode.DS).Ldap, tbRetrievingAddress.Text, sRetPartition);
            }

            if (arRetResult == AddressResult.arDuplicateInPartition)
            {
                tbRetrievingAddress.Focus();
                MessageBox.Show(this, "Already registered retrieving address number (" + tbRetrievingAddress.Text + ").", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // The confirmation is asked only when the number text changed; a partition change
            // alone never triggers it.
            if (m_sOldRetVmailNumber.CompareTo(tbRetrievingAddress.Text) != 0 && arRetResult == AddressResult.arDuplicate && Common.DISPLAY_WARNING_ADDRESS_DUPLICATE)
            {
                if (MessageBox.Show(this, "Already registered retrieving address number (" + tbRetrievingAddress.Text + ") in other partition.\r\nDo you want to add address number?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
            }
            // The no-auth number uses the control's own change state instead of an old value, and
            // it is neither required nor checked for pattern.
            if (tbUmsNumberNoAuth.isChanged() || (cbRetrieNoAuthPartition.isChanged() && cbRetrieNoAuthPartition.SelectedIndex > 0))
            {
                // Moving the no-auth partition back to index 0 does not start a lookup by itself.
                arRetNoAuthResult = Common.IsInUseAddress(((DServer)m_oServerNode.DS).Ldap, tbUmsNumberNoAuth.Text, sRetNotAuthPartition);
            }

            if (arRetNoAuthResult == AddressResult.arDuplicateInPartition)
            {
                tbUmsNumberNoAuth.Focus();
                MessageBox.Show(this, "Already registered retrieving(no auth) address number (" + tbUmsNumberNoAuth.Text + ").", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Answering Yes continues to the end of validation.
            if (tbUmsNumberNoAuth.isChanged() && arRetNoAuthResult == AddressResult.arDuplicate && Common.DISPLAY_WARNING_ADDRESS_DUPLICATE)
            {
                if (MessageBox.Show(this, "Already registered retrieving address number (" + tbUmsNumberNoAuth.Text + ") in other partition.\r\nDo you want to add address number?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
            }

            // Reached only when no check blocked and no confirmation was declined.
            return true;
        }
        #endregion

        #region CONTROL_EVENT
        /***************************************
		 * CONTROL_EVENT
		 *
		 */
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // Validation and all three writes share this try block, so a failure after the first
            // write leaves the earlier entries saved.
            try
            {
                // IsValidate shows its own messages, so a false result here just returns with the
                // dialog open.
                if (IsValidate())
                {
                    // When no control changed, the dialog closes without writing, without the
                    // reset prompt and without touching the last-modified attribute.
                    if (!Common.isChangedControl(this))
                    {
                        Close();
                        return;
                    }
                    // One table per entry; each holds only the attributes that
                    // Common.isUpdateAttribute reports for the current content type.
                    Hashtable attrs = new Hashtable();
                    Hashtable retAttrs = new Hashtable();
                    Hashtable retNoAuthAttrs = new Hashtable();

                    // Read once and used both for the props string and for refreshing the old
                    // values after the save.
                    ListObject oCodecValue = (ListObject)cbCodec.SelectedItem;
                    ListObject oVideoCodecValue = (ListObject)cbVideoCodec.SelectedItem;

                    // The numbers, partitions and props are collected only while the service is
                    // enabled.
                    if (ckVoiceMail.Checked)
                    {
                        // The enable flag goes to all three entries in the same upper-cased form
                        // that LoadVoiceMailData checks for.
                        if (Common.isUpdateAttribute(m_oContentType, ckVoiceMail))
                        {
                            attrs.Add(Common.ATTR_KEY_ENABLE, new CAttribute(Common.ATTR_KEY_ENABLE, Common.ENABLE.ToUpper()));
                            retAttrs.Add(Common.ATTR_KEY_ENABLE, new CAttribute(Common.ATTR_KEY_ENABLE, Common.ENABLE.ToUpper()));
                            retNoAuthAttrs.Add(Common.ATTR_KEY_ENABLE, new CAttribute(Common.ATTR_KEY_ENABLE, Common.ENABLE.ToUpper()));
                        }
                        // Empty numbers are never written, so clearing a number on an existing
                        // entry keeps the stored value.
                        if (Common.isUpdateAttribute(m_oContentType, tbAddressNumber) && tbAddressNumber.Text.Length > 0)
                        {
                            attrs.Add(Common.ATTR_KEY_ADDRESSSTRING, new CAttribute(Common.ATTR_KEY_ADDRESSSTRING, tbAddressNumber.Text));
                        }
                        if (Common.isUpdateAttribute(m_oContentType, tbRetrievingAddress) && tbRetrievingAddress.Text.Length > 0)
                        {
                            retAttrs.Add(Common.ATTR_KEY_ADDRESSSTRING, new CAttribute(Common.ATTR_KEY_ADDRESSSTRING, tbRetrievingAddress.Text));
                        }
                        if (Common.isUpdateAttribute(m_oContentType, tbUmsNumberNoAuth) && tbUmsNumberNoAuth.Text.Length > 0)
                        {
                            retNoAuthAttrs.Add(Common.ATTR_KEY_ADDRESSSTRING, new CAttribute(Common.ATTR_KEY_ADDRESSSTRING, tbUmsNumberNoAuth.Text));
                        }
                        // For the leaving and retrieving partitions, index 0 on an existing entry
                        // turns into a delete of the attribute.
                        if (Common.isUpdateAttribute(m_oContentType, cbPartition))
                        {
                            if (cbPartition.SelectedIndex > 0)
                            {
                                attrs.Add(Common.ATTR_KEY_PARTITIONID, new CAttribute(Common.ATTR_KEY_PARTITIONID, ((weltedex.share.ListObject)cbPartition.SelectedItem).GetId().ToString()));
                            }
                            else if (m_oContentType == ContentType.ctModify)
                            {
                                // Index 0 means no partition; on an existing entry the attribute
                                // is removed rather than left holding the old id. On a new entry
                                // nothing is written.
                                attrs.Add(Common.ATTR_KEY_PARTITIONID, new CAttribute(Common.ATTR_KEY_PARTITIONID, LdapModificationType.amtDelete));
                            }
                        }
                        if (Common.isUpdateAttribute(m_oContentType, cbRetrievingPartition))
                        {
                            if (cbRetrievingPartition.SelectedIndex > 0)
                            {
                                retAttrs.Add(Common.ATTR_KEY_PARTITIONID, new CAttribute(Common.ATTR_KEY_PARTITIONID, ((weltedex.share.ListObject)cbRetrievingPartition.SelectedItem).GetId().ToString()));
                            }
                            else if (m_oContentType == ContentType.ctModify)
                            {
                                retAttrs.Add(Common.ATTR_KEY_PARTITIONID, new CAttribute(Common.ATTR_KEY_PARTITIONID, LdapModificationType.amtDelete));
                            }
                        }
                        // Unlike the other two partitions, this one is never cleared on modify:
                        // picking the first item leaves the stored partition in place.
                        if (Common.isUpdateAttribute(m_oContentType, cbRetrieNoAuthPartition) && cbRetrieNoAuthPartition.SelectedIndex > 0)
                        {
                            retNoAuthAttrs.Add(Common.ATTR_KEY_PARTITIONID, new CAttribute(Common.ATTR_KEY_PARTITIONID, ((weltedex.share.ListObject)cbRetrieNoAuthPartition.SelectedItem).GetId().ToString()));
                        }

                        // Built as one string and then copied into all three tables below.
                        StringBuilder sBuf = new StringBuilder();

                        string sCodec = "";
                        // If no codec is selected, an empty key is written after "default.codec=".
                        if (oCodecValue != null)
                        {
                            sCodec = oCodecValue.GetKey();
                        }
                        // Example: G.729, H.264 and 4 frames give "default.codec=g729&" +
                        // PROPS_KEY_VIDEO_CODEC + "=h264&" + PROPS_KEY_FRAMEPACKET + "=4". The
                        // loader reads this back by splitting on "&" and "=", so neither separator
                        // may appear in a key.
                        sBuf.Append("default.codec").Append("=").Append(sCodec);
                        sBuf.Append("&" + Common.PROPS_KEY_VIDEO_CODEC + "=").Append(oVideoCodecValue.GetKey());

                        // The frame count is read from the current list, which the last codec
                        // change rebuilt.
                        ListObject oFramePacket = (ListObject)cbFramePacket.SelectedItem;

                        string sFramePacket = "";
                        if (oFramePacket != null)
                        {
                            sFramePacket = oFramePacket.GetKey();
                        }
                        sBuf.Append("&" + Common.PROPS_KEY_FRAMEPACKET + "=").Append(sFramePacket);

                        // The props string is built even when the service is enabled but nothing
                        // changed; it is added only when one of the three combos needs updating,
                        // and then the same string goes to all three entries, so they always share
                        // codec, video codec and frame count.
                        if (Common.isUpdateAttribute(m_oContentType, cbCodec, cbVideoCodec, cbFramePacket))
                        {
                            // The same props text goes to each entry.
                            attrs.Add(Common.ATTR_KEY_PROPS, new CAttribute(Common.ATTR_KEY_PROPS, sBuf.ToString()));
                            retAttrs.Add(Common.ATTR_KEY_PROPS, new CAttribute(Common.ATTR_KEY_PROPS, sBuf.ToString()));
                            retNoAuthAttrs.Add(Common.ATTR_KEY_PROPS, new CAttribute(Common.ATTR_KEY_PROPS, sBuf.ToString()));
                        }
                    }
                    else
                    {
                        // When the service is disabled, only the enable flag is considered.
                        if (Common.isUpdateAttribute(m_oContentType, ckVoiceMail))
                        {
                            // Disabling writes only the "FALSE" flag to all three entries;
                            // numbers, partitions and props keep their stored values.
                            attrs.Add(Common.ATTR_KEY_ENABLE, new CAttribute(Common.ATTR_KEY_ENABLE, "FALSE"));
                            retAttrs.Add(Common.ATTR_KEY_ENABLE, new CAttribute(Common.ATTR_KEY_ENABLE, "FALSE"));
                            retNoAuthAttrs.Add(Common.ATTR_KEY_ENABLE, new CAttribute(Common.ATTR_KEY_ENABLE, "FALSE"));
                        }
                    }

                    // An empty DN means no "vmail_rec" entry was found at load, so one is created
                    // under PATH_SERVICE; otherwise only the collected attributes are written. The
                    // same rule holds for the other two entries below.
                    if (m_sEntryPathVmail.CompareTo("") == 0)
                    {
                        // Counter over PATH_ADDRESSES in add mode; its MaxId gives the next free
                        // tag.
                        OrganizationEntryCounter counter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress, OperationMode.omAdd, Common.PATH_ADDRESSES, true);

                        // Each new entry takes a fresh counter and uses its highest id plus one as
                        // tag; UpdateCountInfo after creation keeps the next entry from reusing
                        // the same tag.
                        String sTag = (counter.MaxId + 1).ToString();
                        // The tag is also passed as the naming attribute and value to
                        // createCommonEntry.
                        attrs.Add(Common.ATTR_KEY_TAG, new CAttribute(Common.ATTR_KEY_TAG, sTag, true));
                        // The type and service name match the filter and names that
                        // LoadVoiceMailData uses, so the new entry is picked up on the next load.
                        attrs.Add(Common.ATTR_KEY_ADDRESST, new CAttribute(Common.ATTR_KEY_ADDRESST, ((int)AddressType.atVoiceMessageR).ToString()));
                        attrs.Add(Common.ATTR_KEY_IVRSERVICENAME, new CAttribute(Common.ATTR_KEY_IVRSERVICENAME, "vmail_rec"));

                        String sParentDn = Common.PATH_SERVICE;
                        /***************************************
                         * Create entry
                         */
                        CLdapEntry added = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(sParentDn, Common.ATTR_KEY_TAG, sTag, Common.CMOC_ADDRESS, attrs);

                        // Storing the new DN makes a second Ok on the same dialog modify this
                        // entry instead of creating another one.
                        m_sEntryPathVmail = added.getDn();
                        counter.UpdateCountInfo();
                    }
                    else
                    {      				
                        ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sEntryPathVmail, attrs);
                    }

                    if (m_sEntryPathVmailRet.CompareTo("") == 0)
                    {
                        // Each new entry gets a separate counter; it reads MaxId after the
                        // previous entry's UpdateCountInfo, so the tags differ.
                        OrganizationEntryCounter counter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress, OperationMode.omAdd, Common.PATH_ADDRESSES, true);

                        String sTag = (counter.MaxId + 1).ToString();
                        retAttrs.Add(Common.ATTR_KEY_TAG, new CAttribute(Common.ATTR_KEY_TAG, sTag, true));
                        retAttrs.Add(Common.ATTR_KEY_ADDRESST, new CAttribute(Common.ATTR_KEY_ADDRESST, ((int)AddressType.atVoiceMessageR).ToString()));
                        // Service name "vmail" marks this entry as the retrieving entry when it is
                        // loaded.
                        retAttrs.Add(Common.ATTR_KEY_IVRSERVICENAME, new CAttribute(Common.ATTR_KEY_IVRSERVICENAME, "vmail"));

                        String sParentDn = Common.PATH_SERVICE;
                        /***************************************
                         * Create entry
                         */
                        CLdapEntry added = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(sParentDn, Common.ATTR_KEY_TAG, sTag, Common.CMOC_ADDRESS, retAttrs);

                        // Stored for the same reason as the leaving DN.
                        m_sEntryPathVmailRet = added.getDn();
                        counter.UpdateCountInfo();
                    }
                    else
                    {
                        ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sEntryPathVmailRet, retAttrs);
                    }

                    // Created with whatever retNoAuthAttrs holds, which may be no number at all.
                    if (m_sVmailRetNoAuthDn.CompareTo("") == 0)
                    {
                        OrganizationEntryCounter counter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress, OperationMode.omAdd, Common.PATH_ADDRESSES, true);

                        String sTag = (counter.MaxId + 1).ToString();
                        retNoAuthAttrs.Add(Common.ATTR_KEY_TAG, new CAttribute(Common.ATTR_KEY_TAG, sTag, true));
                        retNoAuthAttrs.Add(Common.ATTR_KEY_ADDRESST, new CAttribute(Common.ATTR_KEY_ADDRESST, ((int)AddressType.atVoiceMessageR).ToString()));
                        // Service name "vmail_noauth" marks this entry as the no-auth entry when
                        // it is loaded.
                        retNoAuthAttrs.Add(Common.ATTR_KEY_IVRSERVICENAME, new CAttribute(Common.ATTR_KEY_IVRSERVICENAME, "vmail_noauth"));

                        String sParentDn = Common.PATH_SERVICE;
                        /***************************************
                         * Create entry
                         */
                        CLdapEntry added = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(sParentDn, Common.ATTR_KEY_TAG, sTag, Common.CMOC_ADDRESS, retNoAuthAttrs);

                        // Stored so a second save modifies this entry.
                        m_sVmailRetNoAuthDn = added.getDn();
                        counter.UpdateCountInfo();
                    }
                    else
                    {
                        ((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sVmailRetNoAuthDn, retNoAuthAttrs);
                    }

                    // Cancel skips the reset but the save still completes.
                    if (MessageBox.Show(this, "Unified message information was changed. Do you want to reset all IP-Phone?", "Confirm",
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        try
                        {
                            // Host, port, auth flag, id and password all come from the server's
                            // call-manager settings.
                            DServer oDs = (DServer)m_oServerNode.DS;
                            CSocketMgr csmSockMgr = new CSocketMgr(oDs.CM.Host, 
                                oDs.CM.HttpPort, oDs.CM.HttpAuth, oDs.CM.HttpId, oDs.CM.HttpPassword);

                            // Sent only after all three entries are written and only when the user
                            // confirms; a failure here is shown with the host and does not undo
                            // the saved entries or stop the dialog from finishing.
                            csmSockMgr.SendHttpCli("/configure/call-manager/sscp/notify/reset/0");
                        }
                        catch (Exception ex)
                        {
                            System.Windows.Forms.MessageBox.Show(this, "[" + ((DServer)m_oServerNode.DS).CM.Host + "]" + ex.Message, "Error",
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        }
                    }

                    /*****************************
					 * Clone
					 */
                    m_sOldVmailNumber = tbAddressNumber.Text;
                    // The old values are refreshed so a second Ok on the same dialog compares
                    // against what was just saved; the no-auth number has no old value and relies
                    // on the control's own change state.
                    m_sOldCodec = oCodecValue.GetKey();
                    // The enable state is copied from the check box as it is now.
                    m_bOldEnable = ckVoiceMail.Checked;
                    m_sOldRetVmailNumber = tbRetrievingAddress.Text;
                    m_sOldVideoCodec = oVideoCodecValue.GetKey();

                    // Marks the addresses branch as modified after every successful save, even
                    // though the entries live under PATH_SERVICE.
                    Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);
                    // Shown after the last-modified update, then the dialog closes.
                    MessageBox.Show(this, "Service successfully changed!", "Service address", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Close();
                }
            }
            catch (Exception ex)
            {
                // The dialog stays open so the user can correct the input and retry.
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Any failure while validating or saving reaches here; the dialog stays open and
                // the message is passed on for the timeout handling.
                weltedex.comm.Common.Main.TimeoutRestart(this.m_oServerNode, ex.Message);
				
            }
        }

        /// <summary>
        /// Keeps gbBox in step with the check box on every toggle, including the one made during
        /// loading.
        /// </summary>
        private void ckVoiceMail_CheckedChanged(object sender, System.EventArgs e)
        {
            SetServiceEnableField(ckVoiceMail);
        }

        /// <summary>
        /// btnCancel is also the form's CancelButton, so Escape closes the dialog through the same
        /// path.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs however the dialog closes: Ok, Cancel, Escape or the close box.
        /// </summary>
        private void VoiceMailServiceFrm_Closed(object sender, System.EventArgs e)
        {
            // Tells the owner this dialog closed so it can release its reference; skipped when no
            // server node was given.
            if (m_oServerNode != null)
                ((DsForm)m_oServerNode.Forms).RemoveVoiceMailServiceFrm();
        }
        #endregion
        #region OTHER_EVENT
        /// <summary>
        /// Every codec change resets the frame count to 2, even if the user had picked another
        /// count.
        /// </summary>
        private void cbCodec_SelectedIndexChanged(object sender, EventArgs e)
        {
            weltedex.share.ListObject oItem = (weltedex.share.ListObject)cbCodec.SelectedItem;

            if (oItem != null)
            {
                LoadFramePacketCombo(oItem.GetKey());
            }
        }

        /// <summary>
        /// A link is enabled only when its combo holds a real partition, but the id is checked here
        /// as well.
        /// </summary>
        private void llPartition_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            weltedex.share.ListObject oItem = null;
            // One handler serves all three Edit links; the sender picks which combo's partition is
            // opened.
            if (sender.Equals(llPartition))
            {
                oItem = (weltedex.share.ListObject)cbPartition.SelectedItem;
            }
            else if (sender.Equals(llRetrievingPartition))
            {
                oItem = (weltedex.share.ListObject)cbRetrievingPartition.SelectedItem;
            }
            else if (sender.Equals(llRetrieNoAuthPartition))
            {
                oItem = (weltedex.share.ListObject)cbRetrieNoAuthPartition.SelectedItem;
            }

            // Ids -1 and 0 mark items with no partition entry, so Edit opens only for a real
            // partition.
            if (oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0)
            {
                // Opened modally with this form as owner, using the DN of the partition entry that
                // the selected item carries.
                PartitionPropertiesFrm frm = new PartitionPropertiesFrm((weltedex.ui.services.cm.dialplan.PartitionFrm)null, m_oServerNode, oItem.Entry.getDn());
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Handlers are called directly with null arguments; they read only their own combo, so the
        /// nulls are never used.
        /// </summary>
        private void changedAllCombo()
        {
            // Called once at startup, after the load, because the load's selections may not match
            // the links' initial state.
            cbPartition_SelectedIndexChanged(null,null);
            cbRetrievingPartition_SelectedIndexChanged(null,null);
            cbRetrieNoAuthPartition_SelectedIndexChanged(null,null);
        }

        /// <summary>
        /// Enables the leaving Edit link only for an item whose id is neither -1 nor 0.
        /// </summary>
        private void cbPartition_SelectedIndexChanged(object sender, EventArgs e)
        {
            weltedex.share.ListObject oItem = (weltedex.share.ListObject)cbPartition.SelectedItem;
            
            if (oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0)
            {
                llPartition.Enabled = true;
            }
            else
            {
                llPartition.Enabled = false;
            }
        }

        /// <summary>
        /// Same rule for the retrieving Edit link.
        /// </summary>
        private void cbRetrievingPartition_SelectedIndexChanged(object sender, EventArgs e)
        {
            weltedex.share.ListObject oItem = (weltedex.share.ListObject)cbRetrievingPartition.SelectedItem;

            if (oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0)
            {
                llRetrievingPartition.Enabled = true;
            }
            else
            {
                llRetrievingPartition.Enabled = false;
            }
        }

        /// <summary>
        /// Same rule for the no-auth Edit link.
        /// </summary>
        private void cbRetrieNoAuthPartition_SelectedIndexChanged(object sender, EventArgs e)
        {
            weltedex.share.ListObject oItem = (weltedex.share.ListObject)cbRetrieNoAuthPartition.SelectedItem;

            if (oItem != null && oItem.GetId() != -1 && oItem.GetId() != 0)
            {
                llRetrieNoAuthPartition.Enabled = true;
            }
            else
            {
                llRetrieNoAuthPartition.Enabled = false;
            }
        }
		#endregion
	}
}
