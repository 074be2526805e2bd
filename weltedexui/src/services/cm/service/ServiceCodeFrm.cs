/*
 * Loads the feature dial codes from one directory entry into rows of sign combos and digit
 * spinners, lets the user edit them, and writes the whole set back as one attribute value. The
 * constructor builds the controls, fills the combos, and then parses the stored value into them.
 * btnOk_Click rebuilds the full string from the controls. It modifies the loaded entry when
 * LoadServiceCode recorded a DN and creates a new entry when it did not. The server node and
 * m_sCurrentPath are the only state the load and the save share. Closing the dialog by any route
 * unregisters it from the node's form registry.
 */
using System;
using System.Collections;  
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

using static weltedex.debug.DebugView;
using weltedex.share;
using weltedex.ldap;
using weltedex.comm;

namespace weltedex.ui.services.cm.service
{
	/// <summary>
	/// Dialog that edits the feature dial codes stored in the cmatCmdConf attribute of the
	/// cmocFeatureCodes entry under Common.PATH_FEATURE_CODES. Each code is a prefix sign chosen
	/// from a combo plus one or two digits from spinners, and the whole set is saved back as one
	/// "key=value&amp;key=value" string.
	/// </summary>
	public class ServiceCodeFrm : Form
	{
		private System.Windows.Forms.Label label44;
		private System.Windows.Forms.Label label47;
		private System.Windows.Forms.Label label55;
		private System.Windows.Forms.Label label56;
		private System.Windows.Forms.Label label57;
		/// <summary>
		/// Each code row has a sign combo plus a First and a Second spinner, named after the row.
		/// Park and direct pickup use a single wide spinner instead. Pickup uses two combos, so its
		/// second character can also be a sign.
		/// </summary>
		private weltedex.share.control.CComboBox cbCFwdNoDeact;
		private weltedex.share.control.CNumericUpDown udCFwdNoDeactSecond;
		private weltedex.share.control.CNumericUpDown udCFwdNoDeactFirst;
		private weltedex.share.control.CComboBox cbCFwdNoAct;
		private weltedex.share.control.CNumericUpDown udCFwdNoActSecond;
		private weltedex.share.control.CNumericUpDown udCFwdNoActFirst;
		private weltedex.share.control.CComboBox cbCFwdBusyDeact;
		private weltedex.share.control.CNumericUpDown udCFwdBusyDeactSecond;
		private weltedex.share.control.CNumericUpDown udCFwdBusyDeactFirst;
		private weltedex.share.control.CComboBox cbCFwdBusyAct;
		private weltedex.share.control.CNumericUpDown udCFwdBusyActSecond;
		private weltedex.share.control.CNumericUpDown udCFwdBusyActFirst;
		private weltedex.share.control.CComboBox cbCFwdAllDeact;
		private weltedex.share.control.CNumericUpDown udCFwdAllDeactSecond;
		private weltedex.share.control.CNumericUpDown udCFwdAllDeactFirst;
		private weltedex.share.control.CComboBox cbCFwdAllAct;
		private weltedex.share.control.CNumericUpDown udCFwdAllActSecond;
		private weltedex.share.control.CNumericUpDown udCFwdAllActFirst;
		/// <summary>
		/// These two spinners are 96 pixels wide and span both digit columns, because park and
		/// direct pickup carry only one digit after the sign.
		/// </summary>
		private weltedex.share.control.CNumericUpDown udDirectPickup;
		private weltedex.share.control.CNumericUpDown udPark;
		private System.Windows.Forms.Label label54;
		private System.Windows.Forms.Label label53;
		private System.Windows.Forms.Label label52;
		private System.Windows.Forms.Label label51;
		private System.Windows.Forms.Label label50;
		private System.Windows.Forms.Label label49;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label12;
		private weltedex.share.control.CComboBox cbCFwdCancel;
		private weltedex.share.control.CNumericUpDown udCFwdCancelSecond;
		private weltedex.share.control.CNumericUpDown udCFwdCancelFirst;
		private weltedex.share.control.CComboBox cbCFwdNoAnswerRegister;
		private weltedex.share.control.CNumericUpDown udCFwdNoAnswerSecond;
		private weltedex.share.control.CNumericUpDown udCFwdNoAnswerFirst;
		private weltedex.share.control.CComboBox cbCFwdBusyRegister;
		private weltedex.share.control.CNumericUpDown udCFwdBusyRegisterSecond;
		private weltedex.share.control.CNumericUpDown udCFwdBusyRegisterFirst;
		private weltedex.share.control.CComboBox cbCFwdAllRegister;
		private weltedex.share.control.CNumericUpDown udCFwdAllRegisterSecond;
		private weltedex.share.control.CNumericUpDown udCFwdAllRegisterFirst;
		private weltedex.share.control.CComboBox cbCallWaitingCancel;
		private weltedex.share.control.CNumericUpDown udCallWaitingCancelSecond;
		private weltedex.share.control.CNumericUpDown udCallWaitingCancelFirst;
		private weltedex.share.control.CComboBox cbCallWaitingRegister;
		private weltedex.share.control.CNumericUpDown udCallWaitingRegisterSecond;
		private weltedex.share.control.CNumericUpDown udCallWaitingRegisterFirst;
		private weltedex.share.control.CComboBox cbDirectPickupFirst;
		private System.Windows.Forms.Label label48;
		private weltedex.share.control.CComboBox cbParkFirst;
		private weltedex.share.control.CComboBox cbPickup;
		private System.Windows.Forms.Label label45;
		private System.Windows.Forms.Label label43;
		private System.Windows.Forms.Label label42;
		/// <summary>
		/// btnOk is the form's AcceptButton, so pressing Enter in any control runs btnOk_Click as
		/// if OK were clicked.
		/// </summary>
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label1;
		private weltedex.share.control.CComboBox cbCcbsReg;
		private weltedex.share.control.CNumericUpDown udCcbsRegSecond;
		private weltedex.share.control.CNumericUpDown udCcbsRegFirst;
		private System.Windows.Forms.Label label2;
		private weltedex.share.control.CComboBox cbCcbsCancel;
		private weltedex.share.control.CNumericUpDown udCcbsCancelSecond;
		private weltedex.share.control.CNumericUpDown udCcbsCancelFirst;
		private weltedex.share.control.CComboBox cbRejAct;
		private weltedex.share.control.CNumericUpDown udRejActSecond;
		private weltedex.share.control.CNumericUpDown udRejActFirst;
		private weltedex.share.control.CComboBox cbRejAbsAct;
		private weltedex.share.control.CNumericUpDown udRejAbsActSecond;
		private weltedex.share.control.CNumericUpDown udRejAbsActFirst;
		private System.Windows.Forms.Label label3;
		private weltedex.share.control.CComboBox cbRejDeact;
		private weltedex.share.control.CNumericUpDown udRejDeactSecond;
		private weltedex.share.control.CNumericUpDown udRejDeactFirst;
		/// <summary>
		/// Takes the place of a digit spinner in the pickup row. InitCommandCombo fills it with
		/// signs as well as digits.
		/// </summary>
		private weltedex.share.control.CComboBox cbPickupSecond;
		/// <summary>
		/// The forward-all-to-voicemail row is read and written under the key fwd.vmail.reg. On
		/// screen it sits between the CFwd All Register and CFwd Busy Register rows.
		/// </summary>
		private weltedex.share.control.CNumericUpDown udCFwdAllVmailRegisterFirst;
		private weltedex.share.control.CNumericUpDown udCFwdAllVmailRegisterSecond;
		private weltedex.share.control.CComboBox cbCFwdAllVmailRegister;
		private System.Windows.Forms.Label label4;

		/// <summary>
		/// Source of the directory connection (through its DS) and of the form registry that is
		/// told when this dialog closes.
		/// </summary>
		private MenuNode m_oServerNode = null;
		/// <summary>
		/// DN of the loaded feature-code entry. It stays empty when the search finds nothing, and
		/// OK then creates a new entry instead of modifying one.
		/// </summary>
		private string m_sCurrentPath = "";

		/// <summary>
		/// Each of these holds the raw value read for one key in LoadServiceCode. It is assigned
		/// before the length check, so it can differ from what the controls show when the stored
		/// value had the wrong length.
		/// </summary>
		private string m_sOldCmdPark = "";
		private string m_sOldCmdPickup = "";
		private string m_sOldCmdDirectPickup = "";
		private string m_sOldCmdAbsReg = "";
		private string m_sOldCmdAbsCancel = "";
		private string m_sOldCmdWaitReg = "";
		private string m_sOldCmdWaitCancel = "";
		private string m_sOldCmdFwdAllReg = "";
		private string m_sOldCmdFwdBusyReg = "";
		private string m_sOldCmdFwdNoAnswerReg = "";
		private string m_sOldCmdFwdCancel = "";
		private string m_sOldCmdFwdAllEnable = "";
		private string m_sOldCmdFwdAllDisable = "";
		private string m_sOldCmdFwdBusyEnable = "";
		private string m_sOldCmdFwdBusyDisable = "";
		private string m_sOldCmdFwdNoAnswerEnable = "";
		private string m_sOldCmdFwdNoAnswerDisable = "";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// The order matters. Controls must exist before the combos are filled, and the combos must
		/// hold their items before LoadServiceCode can select the stored prefix in them.
		/// </summary>
		public ServiceCodeFrm(MenuNode oServerNode)
		{
			// Must be set before LoadServiceCode runs, because the load reaches the directory
			// through this node. ServiceCodeFrm_Closed also uses it later.
			m_oServerNode = oServerNode;

			InitializeComponent();
			InitCommandCombo();
			// The directory search runs synchronously inside the constructor. A failed load
			// therefore calls TimeoutRestart before the caller has shown the dialog.
			LoadServiceCode();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null){
					components.Dispose();
				}
			}
			// The base call disposes the child controls that InitializeComponent added to
			// Controls.
			base.Dispose( disposing );
		}


		/// <summary>
		/// Designer layout. Rows are 24 pixels apart, with the caption at x 24, the sign combo at x
		/// 248 and the digits at x 312 and x 360. Every spinner gets Maximum 9 and ReadOnly. The
		/// Decimal(int[]{n,0,0,0}) form is the designer's encoding of the whole number n. Each
		/// Value set here is the default a row keeps when its stored code is missing or has the
		/// wrong length. BeginInit and EndInit wrap the spinner setup so the properties are applied
		/// together. The Closed event is wired to ServiceCodeFrm_Closed.
		/// </summary>
		private void InitializeComponent()
		{
			this.label44 = new System.Windows.Forms.Label();
			this.label47 = new System.Windows.Forms.Label();
			this.label55 = new System.Windows.Forms.Label();
			this.label56 = new System.Windows.Forms.Label();
			this.label57 = new System.Windows.Forms.Label();
			this.cbCFwdNoDeact = new weltedex.share.control.CComboBox();
			this.udCFwdNoDeactSecond = new weltedex.share.control.CNumericUpDown();
			this.udCFwdNoDeactFirst = new weltedex.share.control.CNumericUpDown();
			this.cbCFwdNoAct = new weltedex.share.control.CComboBox();
			this.udCFwdNoActSecond = new weltedex.share.control.CNumericUpDown();
			this.udCFwdNoActFirst = new weltedex.share.control.CNumericUpDown();
			this.cbCFwdBusyDeact = new weltedex.share.control.CComboBox();
			this.udCFwdBusyDeactSecond = new weltedex.share.control.CNumericUpDown();
			this.udCFwdBusyDeactFirst = new weltedex.share.control.CNumericUpDown();
			this.cbCFwdBusyAct = new weltedex.share.control.CComboBox();
			this.udCFwdBusyActSecond = new weltedex.share.control.CNumericUpDown();
			this.udCFwdBusyActFirst = new weltedex.share.control.CNumericUpDown();
			this.cbCFwdAllDeact = new weltedex.share.control.CComboBox();
			this.udCFwdAllDeactSecond = new weltedex.share.control.CNumericUpDown();
			this.udCFwdAllDeactFirst = new weltedex.share.control.CNumericUpDown();
			this.cbCFwdAllAct = new weltedex.share.control.CComboBox();
			this.udCFwdAllActSecond = new weltedex.share.control.CNumericUpDown();
			this.udCFwdAllActFirst = new weltedex.share.control.CNumericUpDown();
			this.udDirectPickup = new weltedex.share.control.CNumericUpDown();
			this.udPark = new weltedex.share.control.CNumericUpDown();
			this.label54 = new System.Windows.Forms.Label();
			this.label53 = new System.Windows.Forms.Label();
			this.label52 = new System.Windows.Forms.Label();
			this.label51 = new System.Windows.Forms.Label();
			this.label50 = new System.Windows.Forms.Label();
			this.label49 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.cbCFwdCancel = new weltedex.share.control.CComboBox();
			this.udCFwdCancelSecond = new weltedex.share.control.CNumericUpDown();
			this.udCFwdCancelFirst = new weltedex.share.control.CNumericUpDown();
			this.cbCFwdNoAnswerRegister = new weltedex.share.control.CComboBox();
			this.udCFwdNoAnswerSecond = new weltedex.share.control.CNumericUpDown();
			this.udCFwdNoAnswerFirst = new weltedex.share.control.CNumericUpDown();
			this.cbCFwdBusyRegister = new weltedex.share.control.CComboBox();
			this.udCFwdBusyRegisterSecond = new weltedex.share.control.CNumericUpDown();
			this.udCFwdBusyRegisterFirst = new weltedex.share.control.CNumericUpDown();
			this.cbCFwdAllRegister = new weltedex.share.control.CComboBox();
			this.udCFwdAllRegisterSecond = new weltedex.share.control.CNumericUpDown();
			this.udCFwdAllRegisterFirst = new weltedex.share.control.CNumericUpDown();
			this.cbCallWaitingCancel = new weltedex.share.control.CComboBox();
			this.udCallWaitingCancelSecond = new weltedex.share.control.CNumericUpDown();
			this.udCallWaitingCancelFirst = new weltedex.share.control.CNumericUpDown();
			this.cbCallWaitingRegister = new weltedex.share.control.CComboBox();
			this.udCallWaitingRegisterSecond = new weltedex.share.control.CNumericUpDown();
			this.udCallWaitingRegisterFirst = new weltedex.share.control.CNumericUpDown();
			this.cbRejAct = new weltedex.share.control.CComboBox();
			this.udRejActSecond = new weltedex.share.control.CNumericUpDown();
			this.udRejActFirst = new weltedex.share.control.CNumericUpDown();
			this.cbRejAbsAct = new weltedex.share.control.CComboBox();
			this.udRejAbsActSecond = new weltedex.share.control.CNumericUpDown();
			this.udRejAbsActFirst = new weltedex.share.control.CNumericUpDown();
			this.cbDirectPickupFirst = new weltedex.share.control.CComboBox();
			this.label48 = new System.Windows.Forms.Label();
			this.cbParkFirst = new weltedex.share.control.CComboBox();
			this.cbPickup = new weltedex.share.control.CComboBox();
			this.label45 = new System.Windows.Forms.Label();
			this.label43 = new System.Windows.Forms.Label();
			this.label42 = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.cbCcbsReg = new weltedex.share.control.CComboBox();
			this.udCcbsRegSecond = new weltedex.share.control.CNumericUpDown();
			this.udCcbsRegFirst = new weltedex.share.control.CNumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.cbCcbsCancel = new weltedex.share.control.CComboBox();
			this.udCcbsCancelSecond = new weltedex.share.control.CNumericUpDown();
			this.udCcbsCancelFirst = new weltedex.share.control.CNumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.cbRejDeact = new weltedex.share.control.CComboBox();
			this.udRejDeactSecond = new weltedex.share.control.CNumericUpDown();
			this.udRejDeactFirst = new weltedex.share.control.CNumericUpDown();
			this.cbPickupSecond = new weltedex.share.control.CComboBox();
			this.udCFwdAllVmailRegisterFirst = new weltedex.share.control.CNumericUpDown();
			this.udCFwdAllVmailRegisterSecond = new weltedex.share.control.CNumericUpDown();
			this.cbCFwdAllVmailRegister = new weltedex.share.control.CComboBox();
			this.label4 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdNoDeactSecond)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdNoDeactFirst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdNoActSecond)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdNoActFirst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdBusyDeactSecond)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdBusyDeactFirst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdBusyActSecond)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdBusyActFirst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdAllDeactSecond)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdAllDeactFirst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdAllActSecond)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdAllActFirst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udDirectPickup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udPark)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdCancelSecond)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdCancelFirst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdNoAnswerSecond)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdNoAnswerFirst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdBusyRegisterSecond)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdBusyRegisterFirst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdAllRegisterSecond)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdAllRegisterFirst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCallWaitingCancelSecond)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCallWaitingCancelFirst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCallWaitingRegisterSecond)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCallWaitingRegisterFirst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udRejActSecond)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udRejActFirst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udRejAbsActSecond)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udRejAbsActFirst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCcbsRegSecond)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCcbsRegFirst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCcbsCancelSecond)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCcbsCancelFirst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udRejDeactSecond)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udRejDeactFirst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdAllVmailRegisterFirst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdAllVmailRegisterSecond)).BeginInit();
			this.SuspendLayout();
			// 
			// label44
			// 
			this.label44.AutoSize = true;
			this.label44.Location = new System.Drawing.Point(24, 432);
			this.label44.Name = "label44";
			this.label44.Size = new System.Drawing.Size(159, 12);
			this.label44.TabIndex = 151;
			this.label44.Text = "CFwd NoAnswer Activation";
			// 
			// label47
			// 
			this.label47.AutoSize = true;
			this.label47.Location = new System.Drawing.Point(24, 408);
			this.label47.Name = "label47";
			this.label47.Size = new System.Drawing.Size(143, 12);
			this.label47.TabIndex = 150;
			this.label47.Text = "CFwd Busy Deactivation";
			// 
			// label55
			// 
			this.label55.AutoSize = true;
			this.label55.Location = new System.Drawing.Point(24, 384);
			this.label55.Name = "label55";
			this.label55.Size = new System.Drawing.Size(129, 12);
			this.label55.TabIndex = 149;
			this.label55.Text = "CFwd Busy Activation";
			// 
			// label56
			// 
			this.label56.AutoSize = true;
			this.label56.Location = new System.Drawing.Point(24, 360);
			this.label56.Name = "label56";
			this.label56.Size = new System.Drawing.Size(128, 12);
			this.label56.TabIndex = 148;
			this.label56.Text = "CFwd All Deactivation";
			// 
			// label57
			// 
			this.label57.AutoSize = true;
			this.label57.Location = new System.Drawing.Point(24, 336);
			this.label57.Name = "label57";
			this.label57.Size = new System.Drawing.Size(114, 12);
			this.label57.TabIndex = 147;
			this.label57.Text = "CFwd All Activation";
			// 
			// cbCFwdNoDeact
			// 
			this.cbCFwdNoDeact.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCFwdNoDeact.Location = new System.Drawing.Point(248, 448);
			this.cbCFwdNoDeact.Name = "cbCFwdNoDeact";
			this.cbCFwdNoDeact.Size = new System.Drawing.Size(64, 20);
			this.cbCFwdNoDeact.TabIndex = 146;
			// 
			// udCFwdNoDeactSecond
			// 
			this.udCFwdNoDeactSecond.Location = new System.Drawing.Point(360, 448);
			this.udCFwdNoDeactSecond.Maximum = new System.Decimal(new int[] {
																				9,
																				0,
																				0,
																				0});
			this.udCFwdNoDeactSecond.Name = "udCFwdNoDeactSecond";
			this.udCFwdNoDeactSecond.ReadOnly = true;
			this.udCFwdNoDeactSecond.Size = new System.Drawing.Size(48, 21);
			this.udCFwdNoDeactSecond.TabIndex = 145;
			this.udCFwdNoDeactSecond.Value = new System.Decimal(new int[] {
																			  9,
																			  0,
																			  0,
																			  0});
			// 
			// udCFwdNoDeactFirst
			// 
			this.udCFwdNoDeactFirst.Location = new System.Drawing.Point(312, 448);
			this.udCFwdNoDeactFirst.Maximum = new System.Decimal(new int[] {
																			   9,
																			   0,
																			   0,
																			   0});
			this.udCFwdNoDeactFirst.Name = "udCFwdNoDeactFirst";
			this.udCFwdNoDeactFirst.ReadOnly = true;
			this.udCFwdNoDeactFirst.Size = new System.Drawing.Size(48, 21);
			this.udCFwdNoDeactFirst.TabIndex = 144;
			this.udCFwdNoDeactFirst.Value = new System.Decimal(new int[] {
																			 3,
																			 0,
																			 0,
																			 0});
			// 
			// cbCFwdNoAct
			// 
			this.cbCFwdNoAct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCFwdNoAct.Location = new System.Drawing.Point(248, 424);
			this.cbCFwdNoAct.Name = "cbCFwdNoAct";
			this.cbCFwdNoAct.Size = new System.Drawing.Size(64, 20);
			this.cbCFwdNoAct.TabIndex = 143;
			// 
			// udCFwdNoActSecond
			// 
			this.udCFwdNoActSecond.Location = new System.Drawing.Point(360, 424);
			this.udCFwdNoActSecond.Maximum = new System.Decimal(new int[] {
																			  9,
																			  0,
																			  0,
																			  0});
			this.udCFwdNoActSecond.Name = "udCFwdNoActSecond";
			this.udCFwdNoActSecond.ReadOnly = true;
			this.udCFwdNoActSecond.Size = new System.Drawing.Size(48, 21);
			this.udCFwdNoActSecond.TabIndex = 142;
			this.udCFwdNoActSecond.Value = new System.Decimal(new int[] {
																			8,
																			0,
																			0,
																			0});
			// 
			// udCFwdNoActFirst
			// 
			this.udCFwdNoActFirst.Location = new System.Drawing.Point(312, 424);
			this.udCFwdNoActFirst.Maximum = new System.Decimal(new int[] {
																			 9,
																			 0,
																			 0,
																			 0});
			this.udCFwdNoActFirst.Name = "udCFwdNoActFirst";
			this.udCFwdNoActFirst.ReadOnly = true;
			this.udCFwdNoActFirst.Size = new System.Drawing.Size(48, 21);
			this.udCFwdNoActFirst.TabIndex = 141;
			this.udCFwdNoActFirst.Value = new System.Decimal(new int[] {
																		   3,
																		   0,
																		   0,
																		   0});
			// 
			// cbCFwdBusyDeact
			// 
			this.cbCFwdBusyDeact.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCFwdBusyDeact.Location = new System.Drawing.Point(248, 400);
			this.cbCFwdBusyDeact.Name = "cbCFwdBusyDeact";
			this.cbCFwdBusyDeact.Size = new System.Drawing.Size(64, 20);
			this.cbCFwdBusyDeact.TabIndex = 140;
			// 
			// udCFwdBusyDeactSecond
			// 
			this.udCFwdBusyDeactSecond.Location = new System.Drawing.Point(360, 400);
			this.udCFwdBusyDeactSecond.Maximum = new System.Decimal(new int[] {
																				   9,
																				   0,
																				   0,
																				   0});
			this.udCFwdBusyDeactSecond.Name = "udCFwdBusyDeactSecond";
			this.udCFwdBusyDeactSecond.ReadOnly = true;
			this.udCFwdBusyDeactSecond.Size = new System.Drawing.Size(48, 21);
			this.udCFwdBusyDeactSecond.TabIndex = 139;
			this.udCFwdBusyDeactSecond.Value = new System.Decimal(new int[] {
																				6,
																				0,
																				0,
																				0});
			// 
			// udCFwdBusyDeactFirst
			// 
			this.udCFwdBusyDeactFirst.Location = new System.Drawing.Point(312, 400);
			this.udCFwdBusyDeactFirst.Maximum = new System.Decimal(new int[] {
																				 9,
																				 0,
																				 0,
																				 0});
			this.udCFwdBusyDeactFirst.Name = "udCFwdBusyDeactFirst";
			this.udCFwdBusyDeactFirst.ReadOnly = true;
			this.udCFwdBusyDeactFirst.Size = new System.Drawing.Size(48, 21);
			this.udCFwdBusyDeactFirst.TabIndex = 138;
			this.udCFwdBusyDeactFirst.Value = new System.Decimal(new int[] {
																			   3,
																			   0,
																			   0,
																			   0});
			// 
			// cbCFwdBusyAct
			// 
			this.cbCFwdBusyAct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCFwdBusyAct.Location = new System.Drawing.Point(248, 376);
			this.cbCFwdBusyAct.Name = "cbCFwdBusyAct";
			this.cbCFwdBusyAct.Size = new System.Drawing.Size(64, 20);
			this.cbCFwdBusyAct.TabIndex = 137;
			// 
			// udCFwdBusyActSecond
			// 
			this.udCFwdBusyActSecond.Location = new System.Drawing.Point(360, 376);
			this.udCFwdBusyActSecond.Maximum = new System.Decimal(new int[] {
																				9,
																				0,
																				0,
																				0});
			this.udCFwdBusyActSecond.Name = "udCFwdBusyActSecond";
			this.udCFwdBusyActSecond.ReadOnly = true;
			this.udCFwdBusyActSecond.Size = new System.Drawing.Size(48, 21);
			this.udCFwdBusyActSecond.TabIndex = 136;
			this.udCFwdBusyActSecond.Value = new System.Decimal(new int[] {
																			  5,
																			  0,
																			  0,
																			  0});
			// 
			// udCFwdBusyActFirst
			// 
			this.udCFwdBusyActFirst.Location = new System.Drawing.Point(312, 376);
			this.udCFwdBusyActFirst.Maximum = new System.Decimal(new int[] {
																			   9,
																			   0,
																			   0,
																			   0});
			this.udCFwdBusyActFirst.Name = "udCFwdBusyActFirst";
			this.udCFwdBusyActFirst.ReadOnly = true;
			this.udCFwdBusyActFirst.Size = new System.Drawing.Size(48, 21);
			this.udCFwdBusyActFirst.TabIndex = 135;
			this.udCFwdBusyActFirst.Value = new System.Decimal(new int[] {
																			 3,
																			 0,
																			 0,
																			 0});
			// 
			// cbCFwdAllDeact
			// 
			this.cbCFwdAllDeact.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCFwdAllDeact.Location = new System.Drawing.Point(248, 352);
			this.cbCFwdAllDeact.Name = "cbCFwdAllDeact";
			this.cbCFwdAllDeact.Size = new System.Drawing.Size(64, 20);
			this.cbCFwdAllDeact.TabIndex = 134;
			// 
			// udCFwdAllDeactSecond
			// 
			this.udCFwdAllDeactSecond.Location = new System.Drawing.Point(360, 352);
			this.udCFwdAllDeactSecond.Maximum = new System.Decimal(new int[] {
																				 9,
																				 0,
																				 0,
																				 0});
			this.udCFwdAllDeactSecond.Name = "udCFwdAllDeactSecond";
			this.udCFwdAllDeactSecond.ReadOnly = true;
			this.udCFwdAllDeactSecond.Size = new System.Drawing.Size(48, 21);
			this.udCFwdAllDeactSecond.TabIndex = 133;
			this.udCFwdAllDeactSecond.Value = new System.Decimal(new int[] {
																			   3,
																			   0,
																			   0,
																			   0});
			// 
			// udCFwdAllDeactFirst
			// 
			this.udCFwdAllDeactFirst.Location = new System.Drawing.Point(312, 352);
			this.udCFwdAllDeactFirst.Maximum = new System.Decimal(new int[] {
																				9,
																				0,
																				0,
																				0});
			this.udCFwdAllDeactFirst.Name = "udCFwdAllDeactFirst";
			this.udCFwdAllDeactFirst.ReadOnly = true;
			this.udCFwdAllDeactFirst.Size = new System.Drawing.Size(48, 21);
			this.udCFwdAllDeactFirst.TabIndex = 132;
			this.udCFwdAllDeactFirst.Value = new System.Decimal(new int[] {
																			  3,
																			  0,
																			  0,
																			  0});
			// 
			// cbCFwdAllAct
			// 
			this.cbCFwdAllAct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCFwdAllAct.Location = new System.Drawing.Point(248, 328);
			this.cbCFwdAllAct.Name = "cbCFwdAllAct";
			this.cbCFwdAllAct.Size = new System.Drawing.Size(64, 20);
			this.cbCFwdAllAct.TabIndex = 131;
			// 
			// udCFwdAllActSecond
			// 
			this.udCFwdAllActSecond.Location = new System.Drawing.Point(360, 328);
			this.udCFwdAllActSecond.Maximum = new System.Decimal(new int[] {
																			   9,
																			   0,
																			   0,
																			   0});
			this.udCFwdAllActSecond.Name = "udCFwdAllActSecond";
			this.udCFwdAllActSecond.ReadOnly = true;
			this.udCFwdAllActSecond.Size = new System.Drawing.Size(48, 21);
			this.udCFwdAllActSecond.TabIndex = 130;
			this.udCFwdAllActSecond.Value = new System.Decimal(new int[] {
																			 2,
																			 0,
																			 0,
																			 0});
			// 
			// udCFwdAllActFirst
			// 
			this.udCFwdAllActFirst.Location = new System.Drawing.Point(312, 328);
			this.udCFwdAllActFirst.Maximum = new System.Decimal(new int[] {
																			  9,
																			  0,
																			  0,
																			  0});
			this.udCFwdAllActFirst.Name = "udCFwdAllActFirst";
			this.udCFwdAllActFirst.ReadOnly = true;
			this.udCFwdAllActFirst.Size = new System.Drawing.Size(48, 21);
			this.udCFwdAllActFirst.TabIndex = 129;
			this.udCFwdAllActFirst.Value = new System.Decimal(new int[] {
																			3,
																			0,
																			0,
																			0});
			// 
			// udDirectPickup
			// 
			this.udDirectPickup.Location = new System.Drawing.Point(312, 64);
			this.udDirectPickup.Maximum = new System.Decimal(new int[] {
																		   9,
																		   0,
																		   0,
																		   0});
			this.udDirectPickup.Name = "udDirectPickup";
			this.udDirectPickup.ReadOnly = true;
			this.udDirectPickup.Size = new System.Drawing.Size(96, 21);
			this.udDirectPickup.TabIndex = 128;
			this.udDirectPickup.Value = new System.Decimal(new int[] {
																		 0,
																		 0,
																		 0,
																		 0});
			// 
			// udPark
			// 
			this.udPark.Location = new System.Drawing.Point(312, 16);
			this.udPark.Maximum = new System.Decimal(new int[] {
																   9,
																   0,
																   0,
																   0});
			this.udPark.Name = "udPark";
			this.udPark.ReadOnly = true;
			this.udPark.Size = new System.Drawing.Size(96, 21);
			this.udPark.TabIndex = 127;
			this.udPark.Value = new System.Decimal(new int[] {
																 9,
																 0,
																 0,
																 0});
			// 
			// label54
			// 
			this.label54.AutoSize = true;
			this.label54.Location = new System.Drawing.Point(24, 312);
			this.label54.Name = "label54";
			this.label54.Size = new System.Drawing.Size(82, 12);
			this.label54.TabIndex = 126;
			this.label54.Text = "CFwd Cancel";
			// 
			// label53
			// 
			this.label53.AutoSize = true;
			this.label53.Location = new System.Drawing.Point(24, 288);
			this.label53.Name = "label53";
			this.label53.Size = new System.Drawing.Size(151, 12);
			this.label53.TabIndex = 125;
			this.label53.Text = "CFwd NoAnswer Register";
			// 
			// label52
			// 
			this.label52.AutoSize = true;
			this.label52.Location = new System.Drawing.Point(24, 264);
			this.label52.Name = "label52";
			this.label52.Size = new System.Drawing.Size(121, 12);
			this.label52.TabIndex = 124;
			this.label52.Text = "CFwd Busy Register";
			// 
			// label51
			// 
			this.label51.AutoSize = true;
			this.label51.Location = new System.Drawing.Point(24, 216);
			this.label51.Name = "label51";
			this.label51.Size = new System.Drawing.Size(106, 12);
			this.label51.TabIndex = 123;
			this.label51.Text = "CFwd All Register";
			// 
			// label50
			// 
			this.label50.AutoSize = true;
			this.label50.Location = new System.Drawing.Point(24, 192);
			this.label50.Name = "label50";
			this.label50.Size = new System.Drawing.Size(145, 12);
			this.label50.TabIndex = 122;
			this.label50.Text = "Call-Waiting Deactivation";
			// 
			// label49
			// 
			this.label49.AutoSize = true;
			this.label49.Location = new System.Drawing.Point(24, 168);
			this.label49.Name = "label49";
			this.label49.Size = new System.Drawing.Size(131, 12);
			this.label49.TabIndex = 121;
			this.label49.Text = "Call-Waiting Activation";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(24, 120);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(219, 12);
			this.label13.TabIndex = 120;
			this.label13.Text = "Call Reject (Do Not Disturb) Activation";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(24, 96);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(184, 12);
			this.label12.TabIndex = 119;
			this.label12.Text = "Call Reject(Absence) Activation";
			// 
			// cbCFwdCancel
			// 
			this.cbCFwdCancel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCFwdCancel.Location = new System.Drawing.Point(248, 304);
			this.cbCFwdCancel.Name = "cbCFwdCancel";
			this.cbCFwdCancel.Size = new System.Drawing.Size(64, 20);
			this.cbCFwdCancel.TabIndex = 118;
			// 
			// udCFwdCancelSecond
			// 
			this.udCFwdCancelSecond.Location = new System.Drawing.Point(360, 304);
			this.udCFwdCancelSecond.Maximum = new System.Decimal(new int[] {
																			   9,
																			   0,
																			   0,
																			   0});
			this.udCFwdCancelSecond.Name = "udCFwdCancelSecond";
			this.udCFwdCancelSecond.ReadOnly = true;
			this.udCFwdCancelSecond.Size = new System.Drawing.Size(48, 21);
			this.udCFwdCancelSecond.TabIndex = 117;
			this.udCFwdCancelSecond.Value = new System.Decimal(new int[] {
																			 0,
																			 0,
																			 0,
																			 0});
			// 
			// udCFwdCancelFirst
			// 
			this.udCFwdCancelFirst.Location = new System.Drawing.Point(312, 304);
			this.udCFwdCancelFirst.Maximum = new System.Decimal(new int[] {
																			  9,
																			  0,
																			  0,
																			  0});
			this.udCFwdCancelFirst.Name = "udCFwdCancelFirst";
			this.udCFwdCancelFirst.ReadOnly = true;
			this.udCFwdCancelFirst.Size = new System.Drawing.Size(48, 21);
			this.udCFwdCancelFirst.TabIndex = 116;
			this.udCFwdCancelFirst.Value = new System.Decimal(new int[] {
																			3,
																			0,
																			0,
																			0});
			// 
			// cbCFwdNoAnswerRegister
			// 
			this.cbCFwdNoAnswerRegister.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCFwdNoAnswerRegister.Location = new System.Drawing.Point(248, 280);
			this.cbCFwdNoAnswerRegister.Name = "cbCFwdNoAnswerRegister";
			this.cbCFwdNoAnswerRegister.Size = new System.Drawing.Size(64, 20);
			this.cbCFwdNoAnswerRegister.TabIndex = 115;
			// 
			// udCFwdNoAnswerSecond
			// 
			this.udCFwdNoAnswerSecond.Location = new System.Drawing.Point(360, 280);
			this.udCFwdNoAnswerSecond.Maximum = new System.Decimal(new int[] {
																				 9,
																				 0,
																				 0,
																				 0});
			this.udCFwdNoAnswerSecond.Name = "udCFwdNoAnswerSecond";
			this.udCFwdNoAnswerSecond.ReadOnly = true;
			this.udCFwdNoAnswerSecond.Size = new System.Drawing.Size(48, 21);
			this.udCFwdNoAnswerSecond.TabIndex = 114;
			this.udCFwdNoAnswerSecond.Value = new System.Decimal(new int[] {
																			   3,
																			   0,
																			   0,
																			   0});
			// 
			// udCFwdNoAnswerFirst
			// 
			this.udCFwdNoAnswerFirst.Location = new System.Drawing.Point(312, 280);
			this.udCFwdNoAnswerFirst.Maximum = new System.Decimal(new int[] {
																				9,
																				0,
																				0,
																				0});
			this.udCFwdNoAnswerFirst.Name = "udCFwdNoAnswerFirst";
			this.udCFwdNoAnswerFirst.ReadOnly = true;
			this.udCFwdNoAnswerFirst.Size = new System.Drawing.Size(48, 21);
			this.udCFwdNoAnswerFirst.TabIndex = 113;
			this.udCFwdNoAnswerFirst.Value = new System.Decimal(new int[] {
																			  3,
																			  0,
																			  0,
																			  0});
			// 
			// cbCFwdBusyRegister
			// 
			this.cbCFwdBusyRegister.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCFwdBusyRegister.Location = new System.Drawing.Point(248, 256);
			this.cbCFwdBusyRegister.Name = "cbCFwdBusyRegister";
			this.cbCFwdBusyRegister.Size = new System.Drawing.Size(64, 20);
			this.cbCFwdBusyRegister.TabIndex = 112;
			// 
			// udCFwdBusyRegisterSecond
			// 
			this.udCFwdBusyRegisterSecond.Location = new System.Drawing.Point(360, 256);
			this.udCFwdBusyRegisterSecond.Maximum = new System.Decimal(new int[] {
																					 9,
																					 0,
																					 0,
																					 0});
			this.udCFwdBusyRegisterSecond.Name = "udCFwdBusyRegisterSecond";
			this.udCFwdBusyRegisterSecond.ReadOnly = true;
			this.udCFwdBusyRegisterSecond.Size = new System.Drawing.Size(48, 21);
			this.udCFwdBusyRegisterSecond.TabIndex = 111;
			this.udCFwdBusyRegisterSecond.Value = new System.Decimal(new int[] {
																				   2,
																				   0,
																				   0,
																				   0});
			// 
			// udCFwdBusyRegisterFirst
			// 
			this.udCFwdBusyRegisterFirst.Location = new System.Drawing.Point(312, 256);
			this.udCFwdBusyRegisterFirst.Maximum = new System.Decimal(new int[] {
																					9,
																					0,
																					0,
																					0});
			this.udCFwdBusyRegisterFirst.Name = "udCFwdBusyRegisterFirst";
			this.udCFwdBusyRegisterFirst.ReadOnly = true;
			this.udCFwdBusyRegisterFirst.Size = new System.Drawing.Size(48, 21);
			this.udCFwdBusyRegisterFirst.TabIndex = 110;
			this.udCFwdBusyRegisterFirst.Value = new System.Decimal(new int[] {
																				  3,
																				  0,
																				  0,
																				  0});
			// 
			// cbCFwdAllRegister
			// 
			this.cbCFwdAllRegister.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCFwdAllRegister.Location = new System.Drawing.Point(248, 208);
			this.cbCFwdAllRegister.Name = "cbCFwdAllRegister";
			this.cbCFwdAllRegister.Size = new System.Drawing.Size(64, 20);
			this.cbCFwdAllRegister.TabIndex = 109;
			// 
			// udCFwdAllRegisterSecond
			// 
			this.udCFwdAllRegisterSecond.Location = new System.Drawing.Point(360, 208);
			this.udCFwdAllRegisterSecond.Maximum = new System.Decimal(new int[] {
																					9,
																					0,
																					0,
																					0});
			this.udCFwdAllRegisterSecond.Name = "udCFwdAllRegisterSecond";
			this.udCFwdAllRegisterSecond.ReadOnly = true;
			this.udCFwdAllRegisterSecond.Size = new System.Drawing.Size(48, 21);
			this.udCFwdAllRegisterSecond.TabIndex = 108;
			this.udCFwdAllRegisterSecond.Value = new System.Decimal(new int[] {
																				  1,
																				  0,
																				  0,
																				  0});
			// 
			// udCFwdAllRegisterFirst
			// 
			this.udCFwdAllRegisterFirst.Location = new System.Drawing.Point(312, 208);
			this.udCFwdAllRegisterFirst.Maximum = new System.Decimal(new int[] {
																				   9,
																				   0,
																				   0,
																				   0});
			this.udCFwdAllRegisterFirst.Name = "udCFwdAllRegisterFirst";
			this.udCFwdAllRegisterFirst.ReadOnly = true;
			this.udCFwdAllRegisterFirst.Size = new System.Drawing.Size(48, 21);
			this.udCFwdAllRegisterFirst.TabIndex = 107;
			this.udCFwdAllRegisterFirst.Value = new System.Decimal(new int[] {
																				 3,
																				 0,
																				 0,
																				 0});
			// 
			// cbCallWaitingCancel
			// 
			this.cbCallWaitingCancel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCallWaitingCancel.Location = new System.Drawing.Point(248, 184);
			this.cbCallWaitingCancel.Name = "cbCallWaitingCancel";
			this.cbCallWaitingCancel.Size = new System.Drawing.Size(64, 20);
			this.cbCallWaitingCancel.TabIndex = 106;
			// 
			// udCallWaitingCancelSecond
			// 
			this.udCallWaitingCancelSecond.Location = new System.Drawing.Point(360, 184);
			this.udCallWaitingCancelSecond.Maximum = new System.Decimal(new int[] {
																					  9,
																					  0,
																					  0,
																					  0});
			this.udCallWaitingCancelSecond.Name = "udCallWaitingCancelSecond";
			this.udCallWaitingCancelSecond.ReadOnly = true;
			this.udCallWaitingCancelSecond.Size = new System.Drawing.Size(48, 21);
			this.udCallWaitingCancelSecond.TabIndex = 105;
			this.udCallWaitingCancelSecond.Value = new System.Decimal(new int[] {
																					1,
																					0,
																					0,
																					0});
			// 
			// udCallWaitingCancelFirst
			// 
			this.udCallWaitingCancelFirst.Location = new System.Drawing.Point(312, 184);
			this.udCallWaitingCancelFirst.Maximum = new System.Decimal(new int[] {
																					 9,
																					 0,
																					 0,
																					 0});
			this.udCallWaitingCancelFirst.Name = "udCallWaitingCancelFirst";
			this.udCallWaitingCancelFirst.ReadOnly = true;
			this.udCallWaitingCancelFirst.Size = new System.Drawing.Size(48, 21);
			this.udCallWaitingCancelFirst.TabIndex = 104;
			this.udCallWaitingCancelFirst.Value = new System.Decimal(new int[] {
																				   2,
																				   0,
																				   0,
																				   0});
			// 
			// cbCallWaitingRegister
			// 
			this.cbCallWaitingRegister.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCallWaitingRegister.Location = new System.Drawing.Point(248, 160);
			this.cbCallWaitingRegister.Name = "cbCallWaitingRegister";
			this.cbCallWaitingRegister.Size = new System.Drawing.Size(64, 20);
			this.cbCallWaitingRegister.TabIndex = 103;
			// 
			// udCallWaitingRegisterSecond
			// 
			this.udCallWaitingRegisterSecond.Location = new System.Drawing.Point(360, 160);
			this.udCallWaitingRegisterSecond.Maximum = new System.Decimal(new int[] {
																						9,
																						0,
																						0,
																						0});
			this.udCallWaitingRegisterSecond.Name = "udCallWaitingRegisterSecond";
			this.udCallWaitingRegisterSecond.ReadOnly = true;
			this.udCallWaitingRegisterSecond.Size = new System.Drawing.Size(48, 21);
			this.udCallWaitingRegisterSecond.TabIndex = 102;
			this.udCallWaitingRegisterSecond.Value = new System.Decimal(new int[] {
																					  0,
																					  0,
																					  0,
																					  0});
			// 
			// udCallWaitingRegisterFirst
			// 
			this.udCallWaitingRegisterFirst.Location = new System.Drawing.Point(312, 160);
			this.udCallWaitingRegisterFirst.Maximum = new System.Decimal(new int[] {
																					   9,
																					   0,
																					   0,
																					   0});
			this.udCallWaitingRegisterFirst.Name = "udCallWaitingRegisterFirst";
			this.udCallWaitingRegisterFirst.ReadOnly = true;
			this.udCallWaitingRegisterFirst.Size = new System.Drawing.Size(48, 21);
			this.udCallWaitingRegisterFirst.TabIndex = 101;
			this.udCallWaitingRegisterFirst.Value = new System.Decimal(new int[] {
																					 2,
																					 0,
																					 0,
																					 0});
			// 
			// cbRejAct
			// 
			this.cbRejAct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbRejAct.Location = new System.Drawing.Point(248, 112);
			this.cbRejAct.Name = "cbRejAct";
			this.cbRejAct.Size = new System.Drawing.Size(64, 20);
			this.cbRejAct.TabIndex = 100;
			// 
			// udRejActSecond
			// 
			this.udRejActSecond.Location = new System.Drawing.Point(360, 112);
			this.udRejActSecond.Maximum = new System.Decimal(new int[] {
																		   9,
																		   0,
																		   0,
																		   0});
			this.udRejActSecond.Name = "udRejActSecond";
			this.udRejActSecond.ReadOnly = true;
			this.udRejActSecond.Size = new System.Drawing.Size(48, 21);
			this.udRejActSecond.TabIndex = 99;
			this.udRejActSecond.Value = new System.Decimal(new int[] {
																		 2,
																		 0,
																		 0,
																		 0});
			// 
			// udRejActFirst
			// 
			this.udRejActFirst.Location = new System.Drawing.Point(312, 112);
			this.udRejActFirst.Maximum = new System.Decimal(new int[] {
																		  9,
																		  0,
																		  0,
																		  0});
			this.udRejActFirst.Name = "udRejActFirst";
			this.udRejActFirst.ReadOnly = true;
			this.udRejActFirst.Size = new System.Drawing.Size(48, 21);
			this.udRejActFirst.TabIndex = 98;
			this.udRejActFirst.Value = new System.Decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			// 
			// cbRejAbsAct
			// 
			this.cbRejAbsAct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbRejAbsAct.Location = new System.Drawing.Point(248, 88);
			this.cbRejAbsAct.Name = "cbRejAbsAct";
			this.cbRejAbsAct.Size = new System.Drawing.Size(64, 20);
			this.cbRejAbsAct.TabIndex = 97;
			// 
			// udRejAbsActSecond
			// 
			this.udRejAbsActSecond.Location = new System.Drawing.Point(360, 88);
			this.udRejAbsActSecond.Maximum = new System.Decimal(new int[] {
																			  9,
																			  0,
																			  0,
																			  0});
			this.udRejAbsActSecond.Name = "udRejAbsActSecond";
			this.udRejAbsActSecond.ReadOnly = true;
			this.udRejAbsActSecond.Size = new System.Drawing.Size(48, 21);
			this.udRejAbsActSecond.TabIndex = 96;
			this.udRejAbsActSecond.Value = new System.Decimal(new int[] {
																			1,
																			0,
																			0,
																			0});
			// 
			// udRejAbsActFirst
			// 
			this.udRejAbsActFirst.Location = new System.Drawing.Point(312, 88);
			this.udRejAbsActFirst.Maximum = new System.Decimal(new int[] {
																			 9,
																			 0,
																			 0,
																			 0});
			this.udRejAbsActFirst.Name = "udRejAbsActFirst";
			this.udRejAbsActFirst.ReadOnly = true;
			this.udRejAbsActFirst.Size = new System.Drawing.Size(48, 21);
			this.udRejAbsActFirst.TabIndex = 95;
			this.udRejAbsActFirst.Value = new System.Decimal(new int[] {
																		   1,
																		   0,
																		   0,
																		   0});
			// 
			// cbDirectPickupFirst
			// 
			this.cbDirectPickupFirst.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDirectPickupFirst.Location = new System.Drawing.Point(248, 64);
			this.cbDirectPickupFirst.Name = "cbDirectPickupFirst";
			this.cbDirectPickupFirst.Size = new System.Drawing.Size(64, 20);
			this.cbDirectPickupFirst.TabIndex = 94;
			// 
			// label48
			// 
			this.label48.AutoSize = true;
			this.label48.Location = new System.Drawing.Point(24, 72);
			this.label48.Name = "label48";
			this.label48.Size = new System.Drawing.Size(105, 12);
			this.label48.TabIndex = 93;
			this.label48.Text = "Direct Call Pickup";
			// 
			// cbParkFirst
			// 
			this.cbParkFirst.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbParkFirst.Location = new System.Drawing.Point(248, 16);
			this.cbParkFirst.Name = "cbParkFirst";
			this.cbParkFirst.Size = new System.Drawing.Size(64, 20);
			this.cbParkFirst.TabIndex = 92;
			// 
			// cbPickup
			// 
			this.cbPickup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPickup.Location = new System.Drawing.Point(248, 40);
			this.cbPickup.Name = "cbPickup";
			this.cbPickup.Size = new System.Drawing.Size(64, 20);
			this.cbPickup.TabIndex = 91;
			// 
			// label45
			// 
			this.label45.AutoSize = true;
			this.label45.Location = new System.Drawing.Point(24, 48);
			this.label45.Name = "label45";
			this.label45.Size = new System.Drawing.Size(69, 12);
			this.label45.TabIndex = 90;
			this.label45.Text = "Call Pickup";
			// 
			// label43
			// 
			this.label43.AutoSize = true;
			this.label43.Location = new System.Drawing.Point(24, 24);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(56, 12);
			this.label43.TabIndex = 89;
			this.label43.Text = "Call Park";
			// 
			// label42
			// 
			this.label42.AutoSize = true;
			this.label42.Location = new System.Drawing.Point(24, 456);
			this.label42.Name = "label42";
			this.label42.Size = new System.Drawing.Size(173, 12);
			this.label42.TabIndex = 152;
			this.label42.Text = "CFwd NoAnswer Deactivation";
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.btnOk.Location = new System.Drawing.Point(136, 534);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 153;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(216, 534);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 154;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 480);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(89, 12);
			this.label1.TabIndex = 158;
			this.label1.Text = "CCBS Register";
			// 
			// cbCcbsReg
			// 
			this.cbCcbsReg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCcbsReg.Location = new System.Drawing.Point(248, 472);
			this.cbCcbsReg.Name = "cbCcbsReg";
			this.cbCcbsReg.Size = new System.Drawing.Size(64, 20);
			this.cbCcbsReg.TabIndex = 157;
			// 
			// udCcbsRegSecond
			// 
			this.udCcbsRegSecond.Location = new System.Drawing.Point(360, 472);
			this.udCcbsRegSecond.Maximum = new System.Decimal(new int[] {
																			9,
																			0,
																			0,
																			0});
			this.udCcbsRegSecond.Name = "udCcbsRegSecond";
			this.udCcbsRegSecond.ReadOnly = true;
			this.udCcbsRegSecond.Size = new System.Drawing.Size(48, 21);
			this.udCcbsRegSecond.TabIndex = 156;
			this.udCcbsRegSecond.Value = new System.Decimal(new int[] {
																		  0,
																		  0,
																		  0,
																		  0});
			// 
			// udCcbsRegFirst
			// 
			this.udCcbsRegFirst.Location = new System.Drawing.Point(312, 472);
			this.udCcbsRegFirst.Maximum = new System.Decimal(new int[] {
																		   9,
																		   0,
																		   0,
																		   0});
			this.udCcbsRegFirst.Name = "udCcbsRegFirst";
			this.udCcbsRegFirst.ReadOnly = true;
			this.udCcbsRegFirst.Size = new System.Drawing.Size(48, 21);
			this.udCcbsRegFirst.TabIndex = 155;
			this.udCcbsRegFirst.Value = new System.Decimal(new int[] {
																		 4,
																		 0,
																		 0,
																		 0});
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(24, 504);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(83, 12);
			this.label2.TabIndex = 162;
			this.label2.Text = "CCBS Cancel";
			// 
			// cbCcbsCancel
			// 
			this.cbCcbsCancel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCcbsCancel.Location = new System.Drawing.Point(248, 496);
			this.cbCcbsCancel.Name = "cbCcbsCancel";
			this.cbCcbsCancel.Size = new System.Drawing.Size(64, 20);
			this.cbCcbsCancel.TabIndex = 161;
			// 
			// udCcbsCancelSecond
			// 
			this.udCcbsCancelSecond.Location = new System.Drawing.Point(360, 496);
			this.udCcbsCancelSecond.Maximum = new System.Decimal(new int[] {
																			   9,
																			   0,
																			   0,
																			   0});
			this.udCcbsCancelSecond.Name = "udCcbsCancelSecond";
			this.udCcbsCancelSecond.ReadOnly = true;
			this.udCcbsCancelSecond.Size = new System.Drawing.Size(48, 21);
			this.udCcbsCancelSecond.TabIndex = 160;
			this.udCcbsCancelSecond.Value = new System.Decimal(new int[] {
																			 1,
																			 0,
																			 0,
																			 0});
			// 
			// udCcbsCancelFirst
			// 
			this.udCcbsCancelFirst.Location = new System.Drawing.Point(312, 496);
			this.udCcbsCancelFirst.Maximum = new System.Decimal(new int[] {
																			  9,
																			  0,
																			  0,
																			  0});
			this.udCcbsCancelFirst.Name = "udCcbsCancelFirst";
			this.udCcbsCancelFirst.ReadOnly = true;
			this.udCcbsCancelFirst.Size = new System.Drawing.Size(48, 21);
			this.udCcbsCancelFirst.TabIndex = 159;
			this.udCcbsCancelFirst.Value = new System.Decimal(new int[] {
																			4,
																			0,
																			0,
																			0});
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(24, 144);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(138, 12);
			this.label3.TabIndex = 166;
			this.label3.Text = "Call Reject Deactivation";
			// 
			// cbRejDeact
			// 
			this.cbRejDeact.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbRejDeact.Location = new System.Drawing.Point(248, 136);
			this.cbRejDeact.Name = "cbRejDeact";
			this.cbRejDeact.Size = new System.Drawing.Size(64, 20);
			this.cbRejDeact.TabIndex = 165;
			// 
			// udRejDeactSecond
			// 
			this.udRejDeactSecond.Location = new System.Drawing.Point(360, 136);
			this.udRejDeactSecond.Maximum = new System.Decimal(new int[] {
																			 9,
																			 0,
																			 0,
																			 0});
			this.udRejDeactSecond.Name = "udRejDeactSecond";
			this.udRejDeactSecond.ReadOnly = true;
			this.udRejDeactSecond.Size = new System.Drawing.Size(48, 21);
			this.udRejDeactSecond.TabIndex = 164;
			this.udRejDeactSecond.Value = new System.Decimal(new int[] {
																		   0,
																		   0,
																		   0,
																		   0});
			// 
			// udRejDeactFirst
			// 
			this.udRejDeactFirst.Location = new System.Drawing.Point(312, 136);
			this.udRejDeactFirst.Maximum = new System.Decimal(new int[] {
																			9,
																			0,
																			0,
																			0});
			this.udRejDeactFirst.Name = "udRejDeactFirst";
			this.udRejDeactFirst.ReadOnly = true;
			this.udRejDeactFirst.Size = new System.Drawing.Size(48, 21);
			this.udRejDeactFirst.TabIndex = 163;
			this.udRejDeactFirst.Value = new System.Decimal(new int[] {
																		  1,
																		  0,
																		  0,
																		  0});
			// 
			// cbPickupSecond
			// 
			this.cbPickupSecond.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPickupSecond.Location = new System.Drawing.Point(312, 40);
			this.cbPickupSecond.Name = "cbPickupSecond";
			this.cbPickupSecond.Size = new System.Drawing.Size(96, 20);
			this.cbPickupSecond.TabIndex = 91;
			// 
			// udCFwdAllVmailRegisterFirst
			// 
			this.udCFwdAllVmailRegisterFirst.Location = new System.Drawing.Point(312, 232);
			this.udCFwdAllVmailRegisterFirst.Maximum = new System.Decimal(new int[] {
																						9,
																						0,
																						0,
																						0});
			this.udCFwdAllVmailRegisterFirst.Name = "udCFwdAllVmailRegisterFirst";
			this.udCFwdAllVmailRegisterFirst.ReadOnly = true;
			this.udCFwdAllVmailRegisterFirst.Size = new System.Drawing.Size(48, 21);
			this.udCFwdAllVmailRegisterFirst.TabIndex = 107;
			this.udCFwdAllVmailRegisterFirst.Value = new System.Decimal(new int[] {
																					  5,
																					  0,
																					  0,
																					  0});
			// 
			// udCFwdAllVmailRegisterSecond
			// 
			this.udCFwdAllVmailRegisterSecond.Location = new System.Drawing.Point(360, 232);
			this.udCFwdAllVmailRegisterSecond.Maximum = new System.Decimal(new int[] {
																						 9,
																						 0,
																						 0,
																						 0});
			this.udCFwdAllVmailRegisterSecond.Name = "udCFwdAllVmailRegisterSecond";
			this.udCFwdAllVmailRegisterSecond.ReadOnly = true;
			this.udCFwdAllVmailRegisterSecond.Size = new System.Drawing.Size(48, 21);
			this.udCFwdAllVmailRegisterSecond.TabIndex = 108;
			this.udCFwdAllVmailRegisterSecond.Value = new System.Decimal(new int[] {
																					   1,
																					   0,
																					   0,
																					   0});
			// 
			// cbCFwdAllVmailRegister
			// 
			this.cbCFwdAllVmailRegister.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCFwdAllVmailRegister.Location = new System.Drawing.Point(248, 232);
			this.cbCFwdAllVmailRegister.Name = "cbCFwdAllVmailRegister";
			this.cbCFwdAllVmailRegister.Size = new System.Drawing.Size(64, 20);
			this.cbCFwdAllVmailRegister.TabIndex = 109;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(24, 240);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(156, 12);
			this.label4.TabIndex = 123;
			this.label4.Text = "CFwd All to VMail Register";
			// 
			// ServiceCodeFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(434, 573);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.cbRejDeact);
			this.Controls.Add(this.udRejDeactSecond);
			this.Controls.Add(this.udRejDeactFirst);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label44);
			this.Controls.Add(this.label47);
			this.Controls.Add(this.label55);
			this.Controls.Add(this.label56);
			this.Controls.Add(this.label57);
			this.Controls.Add(this.label54);
			this.Controls.Add(this.label53);
			this.Controls.Add(this.label52);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label51);
			this.Controls.Add(this.label50);
			this.Controls.Add(this.label49);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label48);
			this.Controls.Add(this.label45);
			this.Controls.Add(this.label43);
			this.Controls.Add(this.label42);
			this.Controls.Add(this.cbCcbsCancel);
			this.Controls.Add(this.udCcbsCancelSecond);
			this.Controls.Add(this.udCcbsCancelFirst);
			this.Controls.Add(this.cbCcbsReg);
			this.Controls.Add(this.udCcbsRegSecond);
			this.Controls.Add(this.udCcbsRegFirst);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.cbCFwdNoDeact);
			this.Controls.Add(this.udCFwdNoDeactSecond);
			this.Controls.Add(this.udCFwdNoDeactFirst);
			this.Controls.Add(this.cbCFwdNoAct);
			this.Controls.Add(this.udCFwdNoActSecond);
			this.Controls.Add(this.udCFwdNoActFirst);
			this.Controls.Add(this.cbCFwdBusyDeact);
			this.Controls.Add(this.udCFwdBusyDeactSecond);
			this.Controls.Add(this.udCFwdBusyDeactFirst);
			this.Controls.Add(this.cbCFwdBusyAct);
			this.Controls.Add(this.udCFwdBusyActSecond);
			this.Controls.Add(this.udCFwdBusyActFirst);
			this.Controls.Add(this.cbCFwdAllDeact);
			this.Controls.Add(this.udCFwdAllDeactSecond);
			this.Controls.Add(this.udCFwdAllDeactFirst);
			this.Controls.Add(this.cbCFwdAllAct);
			this.Controls.Add(this.udCFwdAllActSecond);
			this.Controls.Add(this.udCFwdAllActFirst);
			this.Controls.Add(this.udDirectPickup);
			this.Controls.Add(this.udPark);
			this.Controls.Add(this.cbCFwdCancel);
			this.Controls.Add(this.udCFwdCancelSecond);
			this.Controls.Add(this.udCFwdCancelFirst);
			this.Controls.Add(this.cbCFwdNoAnswerRegister);
			this.Controls.Add(this.udCFwdNoAnswerSecond);
			this.Controls.Add(this.udCFwdNoAnswerFirst);
			this.Controls.Add(this.cbCFwdBusyRegister);
			this.Controls.Add(this.udCFwdBusyRegisterSecond);
			this.Controls.Add(this.udCFwdBusyRegisterFirst);
			this.Controls.Add(this.cbCFwdAllVmailRegister);
			this.Controls.Add(this.udCFwdAllVmailRegisterSecond);
			this.Controls.Add(this.cbCFwdAllRegister);
			this.Controls.Add(this.udCFwdAllVmailRegisterFirst);
			this.Controls.Add(this.udCFwdAllRegisterSecond);
			this.Controls.Add(this.udCFwdAllRegisterFirst);
			this.Controls.Add(this.cbCallWaitingCancel);
			this.Controls.Add(this.udCallWaitingCancelSecond);
			this.Controls.Add(this.udCallWaitingCancelFirst);
			this.Controls.Add(this.cbCallWaitingRegister);
			this.Controls.Add(this.udCallWaitingRegisterSecond);
			this.Controls.Add(this.udCallWaitingRegisterFirst);
			this.Controls.Add(this.cbRejAct);
			this.Controls.Add(this.udRejActSecond);
			this.Controls.Add(this.udRejActFirst);
			this.Controls.Add(this.cbRejAbsAct);
			this.Controls.Add(this.udRejAbsActSecond);
			this.Controls.Add(this.udRejAbsActFirst);
			this.Controls.Add(this.cbDirectPickupFirst);
			this.Controls.Add(this.cbParkFirst);
			this.Controls.Add(this.cbPickupSecond);
			this.Controls.Add(this.cbPickup);
			this.Controls.Add(this.label13);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "ServiceCodeFrm";
			this.ShowInTaskbar = false;
			this.Text = "Service Code";
			this.Closed += new System.EventHandler(this.ServiceCodeFrm_Closed);
			((System.ComponentModel.ISupportInitialize)(this.udCFwdNoDeactSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdNoDeactFirst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdNoActSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdNoActFirst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdBusyDeactSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdBusyDeactFirst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdBusyActSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdBusyActFirst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdAllDeactSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdAllDeactFirst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdAllActSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdAllActFirst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udDirectPickup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udPark)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdCancelSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdCancelFirst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdNoAnswerSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdNoAnswerFirst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdBusyRegisterSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdBusyRegisterFirst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdAllRegisterSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdAllRegisterFirst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCallWaitingCancelSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCallWaitingCancelFirst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCallWaitingRegisterSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCallWaitingRegisterFirst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udRejActSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udRejActFirst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udRejAbsActSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udRejAbsActFirst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCcbsRegSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCcbsRegFirst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCcbsCancelSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCcbsCancelFirst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udRejDeactSecond)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udRejDeactFirst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdAllVmailRegisterFirst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udCFwdAllVmailRegisterSecond)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		
		/// <summary>
		/// Fills every prefix combo with "*" and "#" and selects the default sign. Only three
		/// combos are cleared first, so this runs once, from the constructor. A second call would
		/// duplicate the items of the others.
		/// </summary>
		private void InitCommandCombo()
		{
			cbParkFirst.Items.Clear();
			cbPickup.Items.Clear();
			cbDirectPickupFirst.Items.Clear();
			// Both constructor arguments are the same sign. LoadServiceCode matches stored
			// characters against GetKey, while btnOk_Click saves the combo's Text, so the two must
			// yield the same string for a saved code to load back into its row.
			cbParkFirst.Items.Add(new ListObject("*", "*"));
			cbParkFirst.Items.Add(new ListObject("#", "#"));
			// SelectedIndex can only be set once the items exist. With DropDownList style there is
			// no free text, so Text is always one of these items.
			cbParkFirst.SelectedIndex = 0;
			// Here "#" comes before "*", so SelectedIndex 1 below selects "*". For the other
			// combos the default is index 0, which is also "*".
			cbPickup.Items.Add(new ListObject("#", "#"));
			cbPickup.Items.Add(new ListObject("*", "*"));
			cbPickup.SelectedIndex = 1;
			// The second pickup character is a combo rather than a spinner because it may be "#",
			// "*" or a digit 0 to 9. That gives 12 items, and index 1 again selects "*".
			cbPickupSecond.Items.Add(new ListObject("#", "#"));
			cbPickupSecond.Items.Add(new ListObject("*", "*"));
			// The loop adds "0" through "9" at indexes 2 to 11, after the two signs. For example,
			// the digit 5 lands at index 7.
			for (int i =0;i<10;i++)
			{
				cbPickupSecond.Items.Add(new ListObject(i.ToString(), i.ToString()));
			}
			cbPickupSecond.SelectedIndex = 1;
			cbDirectPickupFirst.Items.Add(new ListObject("*", "*"));
			cbDirectPickupFirst.Items.Add(new ListObject("#", "#"));
			cbDirectPickupFirst.SelectedIndex = 0;
			// The remaining combos list "*" at index 0 and "#" at index 1. A loaded "#" therefore
			// moves them to index 1, and anything else leaves them at "*".
			cbRejAbsAct.Items.Add(new ListObject("*", "*"));
			cbRejAbsAct.Items.Add(new ListObject("#", "#"));
			cbRejAbsAct.SelectedIndex = 0;
			cbRejAct.Items.Add(new ListObject("*", "*"));
			cbRejAct.Items.Add(new ListObject("#", "#"));
			cbRejAct.SelectedIndex = 0;
			cbRejDeact.Items.Add(new ListObject("*", "*"));
			cbRejDeact.Items.Add(new ListObject("#", "#"));
			cbRejDeact.SelectedIndex = 0;
			cbCallWaitingRegister.Items.Add(new ListObject("*", "*"));
			cbCallWaitingRegister.Items.Add(new ListObject("#", "#"));
			cbCallWaitingRegister.SelectedIndex = 0;
			cbCallWaitingCancel.Items.Add(new ListObject("*", "*"));
			cbCallWaitingCancel.Items.Add(new ListObject("#", "#"));
			cbCallWaitingCancel.SelectedIndex = 0;
			cbCFwdAllRegister.Items.Add(new ListObject("*", "*"));
			cbCFwdAllRegister.Items.Add(new ListObject("#", "#"));
			cbCFwdAllRegister.SelectedIndex = 0;
			cbCFwdAllVmailRegister.Items.Add(new ListObject("*", "*"));
			cbCFwdAllVmailRegister.Items.Add(new ListObject("#", "#"));
			cbCFwdAllVmailRegister.SelectedIndex = 0;
			cbCFwdBusyRegister.Items.Add(new ListObject("*", "*"));
			cbCFwdBusyRegister.Items.Add(new ListObject("#", "#"));
			cbCFwdBusyRegister.SelectedIndex = 0;
			cbCFwdNoAnswerRegister.Items.Add(new ListObject("*", "*"));
			cbCFwdNoAnswerRegister.Items.Add(new ListObject("#", "#"));
			cbCFwdNoAnswerRegister.SelectedIndex = 0;
			cbCFwdCancel.Items.Add(new ListObject("*", "*"));
			cbCFwdCancel.Items.Add(new ListObject("#", "#"));
			cbCFwdCancel.SelectedIndex = 0;
			cbCFwdAllAct.Items.Add(new ListObject("*", "*"));
			cbCFwdAllAct.Items.Add(new ListObject("#", "#"));
			cbCFwdAllAct.SelectedIndex = 0;
			cbCFwdAllDeact.Items.Add(new ListObject("*", "*"));
			cbCFwdAllDeact.Items.Add(new ListObject("#", "#"));
			cbCFwdAllDeact.SelectedIndex = 0;
			cbCFwdBusyAct.Items.Add(new ListObject("*", "*"));
			cbCFwdBusyAct.Items.Add(new ListObject("#", "#"));
			cbCFwdBusyAct.SelectedIndex = 0;
			cbCFwdBusyDeact.Items.Add(new ListObject("*", "*"));
			cbCFwdBusyDeact.Items.Add(new ListObject("#", "#"));
			cbCFwdBusyDeact.SelectedIndex = 0;
			cbCFwdNoAct.Items.Add(new ListObject("*", "*"));
			cbCFwdNoAct.Items.Add(new ListObject("#", "#"));
			cbCFwdNoAct.SelectedIndex = 0;
			cbCFwdNoDeact.Items.Add(new ListObject("*", "*"));
			cbCFwdNoDeact.Items.Add(new ListObject("#", "#"));
			cbCFwdNoDeact.SelectedIndex = 0;
			// The CCBS combos are filled last, but like every other row they must hold their items
			// before LoadServiceCode runs.
			cbCcbsReg.Items.Add(new ListObject("*", "*"));
			cbCcbsReg.Items.Add(new ListObject("#", "#"));
			cbCcbsReg.SelectedIndex = 0;
			cbCcbsCancel.Items.Add(new ListObject("*", "*"));
			cbCcbsCancel.Items.Add(new ListObject("#", "#"));
			cbCcbsCancel.SelectedIndex = 0;
		}
		
		/// <summary>
		/// Reads cmatCmdConf and pushes each code into its controls. Only the first search result
		/// is used. A missing entry or attribute leaves the designer and combo defaults in place.
		/// </summary>
		private void LoadServiceCode()
		{
			try
			{	
				// Any failure here or in parsing lands in the catch below. Codes after the failing
				// one are then left at their defaults.
				ArrayList EntryArray =  ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocFeatureCodes)", Common.PATH_FEATURE_CODES); 

				if(EntryArray.Count > 0){
					CLdapEntry featureItem = (CLdapEntry)EntryArray[0];	

					// The DN is recorded before the attribute check. An entry that exists but
					// lacks cmatCmdConf is therefore modified on OK rather than created a second
					// time.
					m_sCurrentPath = featureItem.getDn();

					// Without this attribute, every m_sOldCmd field keeps its initial empty string
					// and every control keeps its designer or combo default.
					if(featureItem.Attributes.ContainsKey("cmatCmdConf")){
						string sCmd = ((CAttribute)featureItem.Attributes["cmatCmdConf"]).Value;
						// The attribute is split on "&" into pairs, and each GetKeyByValue below
						// reads the part after "=" for one key.
						CAttributeTokenizer cmdToken = new CAttributeTokenizer(sCmd, "&");

						string sPark = cmdToken.GetKeyByValue("park", "=");
						m_sOldCmdPark = sPark;
						// Park and direct pickup are two characters long: a prefix sign and one
						// digit, such as "*9". A value of any other length is ignored and the
						// controls keep their defaults.
						if (sPark.CompareTo("")!=0 && sPark.Length==2)
						{
							for (int i=0;i<cbParkFirst.Items.Count;i++)
							{
								ListObject oItem = (ListObject)cbParkFirst.Items[i];
								// If the stored sign matches no combo item, the combo keeps its
								// default "*" while the digits are still applied.
								if (oItem.GetKey().CompareTo(sPark[0].ToString())==0)
								{
									// Each combo holds each sign once, so break stops at the only
									// possible match.
									cbParkFirst.SelectedIndex = i;
									break;
								}
							}
							// decimal.Parse throws on a non-digit character, which aborts the rest
							// of the load. Spinner values are limited to 0 to 9, so one character
							// always fits.
							udPark.Value=decimal.Parse(sPark[1].ToString());
						}
						string sPickup = cmdToken.GetKeyByValue("pickup", "=");
						m_sOldCmdPickup = sPickup;
						// Pickup is also two characters long, but both are looked up in combos.
						// For example, "**" selects "*" and "*", and "*5" selects "*" and "5".
						if (sPickup.CompareTo("")!=0 && sPickup.Length==2)
						{
							// cbPickup lists "#" first. A stored "#" selects index 0 and a stored
							// "*" selects index 1, the reverse of the other sign combos.
							for (int i=0;i<cbPickup.Items.Count;i++)
							{
								ListObject oItem = (ListObject)cbPickup.Items[i];
								if (oItem.GetKey().CompareTo(sPickup[0].ToString())==0)
								{
									cbPickup.SelectedIndex = i;
									break;
								}
							}
							// All 12 items of cbPickupSecond are searched. A stored "*7" selects
							// "7" at index 9, after the two signs and "0" to "6". A second
							// character that matches nothing leaves this combo at "*".
							for (int i=0;i<cbPickupSecond.Items.Count;i++)
							{
								ListObject oItem = (ListObject)cbPickupSecond.Items[i];
								if (oItem.GetKey().CompareTo(sPickup[1].ToString())==0)
								{
									
									cbPickupSecond.SelectedIndex = i;
									break;
								}
							}
						}
						// Direct pickup follows the same two-character rule as park. For example,
						// "#5" selects "#" at index 1 and sets udDirectPickup to 5.
						string sDirectPickup = cmdToken.GetKeyByValue("dpickup", "=");
						m_sOldCmdDirectPickup = sDirectPickup;
						if (sDirectPickup.CompareTo("")!=0 && sDirectPickup.Length==2)
						{
							for (int i=0;i<cbDirectPickupFirst.Items.Count;i++)
							{
								ListObject oItem = (ListObject)cbDirectPickupFirst.Items[i];
								if (oItem.GetKey().CompareTo(sDirectPickup[0].ToString())==0)
								{
									cbDirectPickupFirst.SelectedIndex = i;
									break;
								}
							}
							udDirectPickup.Value=decimal.Parse(sDirectPickup[1].ToString());
						}
						string sAbsReg = cmdToken.GetKeyByValue("crej.abs.enable", "=");
						m_sOldCmdAbsReg = sAbsReg;
						// Three-character codes are a sign followed by two digits. For example,
						// "*11" sets the combo to "*", First to 1 and Second to 1.
						if (sAbsReg.CompareTo("")!=0 && sAbsReg.Length==3)
						{
							for (int i=0;i<cbRejAbsAct.Items.Count;i++)
							{
								ListObject oItem = (ListObject)cbRejAbsAct.Items[i];
								if (oItem.GetKey().CompareTo(sAbsReg[0].ToString())==0)
								{
									cbRejAbsAct.SelectedIndex = i;
									break;
								}
							}
							// First is set before Second is parsed. If only the second character
							// is not a digit, First has already changed when the catch runs, and
							// the rows after this one keep their defaults.
							udRejAbsActFirst.Value=decimal.Parse(sAbsReg[1].ToString());
							udRejAbsActSecond.Value=decimal.Parse(sAbsReg[2].ToString());
						}
						// This key feeds cbRejAct and the udRejAct spinners. btnOk_Click writes
						// that row back under the same key, crej.dnd.enable.
						string sAbsCancel = cmdToken.GetKeyByValue("crej.dnd.enable", "=");
						m_sOldCmdAbsCancel = sAbsCancel;
						if (sAbsCancel.CompareTo("")!=0 && sAbsCancel.Length==3)
						{
							for (int i=0;i<cbRejAct.Items.Count;i++)
							{
								ListObject oItem = (ListObject)cbRejAct.Items[i];
								if (oItem.GetKey().CompareTo(sAbsCancel[0].ToString())==0)
								{
									cbRejAct.SelectedIndex = i;
									break;
								}
							}
							udRejActFirst.Value=decimal.Parse(sAbsCancel[1].ToString());
							udRejActSecond.Value=decimal.Parse(sAbsCancel[2].ToString());
						}
						// Call reject deactivation, CCBS and forward-to-voicemail are loaded like
						// the others but are not kept in an m_sOldCmd field.
						string sAbsDis = cmdToken.GetKeyByValue("crej.disable", "=");
						if (sAbsDis.CompareTo("")!=0 && sAbsDis.Length==3)
						{
							for (int i=0;i<cbRejDeact.Items.Count;i++)
							{
								ListObject oItem = (ListObject)cbRejDeact.Items[i];
								if (oItem.GetKey().CompareTo(sAbsDis[0].ToString())==0)
								{
									cbRejDeact.SelectedIndex = i;
									break;
								}
							}
							udRejDeactFirst.Value=decimal.Parse(sAbsDis[1].ToString());
							udRejDeactSecond.Value=decimal.Parse(sAbsDis[2].ToString());
						}
						// wait.reg and wait.cancel feed the two Call-Waiting rows through the same
						// sign-plus-two-digit parse.
						string sCallWaitingReg = cmdToken.GetKeyByValue("wait.reg", "=");
						m_sOldCmdWaitReg = sCallWaitingReg;
						if (sCallWaitingReg.CompareTo("")!=0 && sCallWaitingReg.Length==3)
						{
							for (int i=0;i<cbCallWaitingRegister.Items.Count;i++)
							{
								ListObject oItem = (ListObject)cbCallWaitingRegister.Items[i];
								if (oItem.GetKey().CompareTo(sCallWaitingReg[0].ToString())==0)
								{
									cbCallWaitingRegister.SelectedIndex = i;
									break;
								}
							}
							
							udCallWaitingRegisterFirst.Value=decimal.Parse(sCallWaitingReg[1].ToString());
							udCallWaitingRegisterSecond.Value=decimal.Parse(sCallWaitingReg[2].ToString());
						}
						string sCallWaitingCancel = cmdToken.GetKeyByValue("wait.cancel", "=");
						m_sOldCmdWaitCancel = sCallWaitingCancel;
						if (sCallWaitingCancel.CompareTo("")!=0 && sCallWaitingCancel.Length==3)
						{
							for (int i=0;i<cbCallWaitingCancel.Items.Count;i++)
							{
								ListObject oItem = (ListObject)cbCallWaitingCancel.Items[i];
								if (oItem.GetKey().CompareTo(sCallWaitingCancel[0].ToString())==0)
								{
									cbCallWaitingCancel.SelectedIndex = i;
									break;
								}
							}
							udCallWaitingCancelFirst.Value=decimal.Parse(sCallWaitingCancel[1].ToString());
							udCallWaitingCancelSecond.Value=decimal.Parse(sCallWaitingCancel[2].ToString());
						}
						// The four fwd.*.reg and fwd.cancel keys feed the register rows and the
						// cancel row in the same way. For example, fwd.busy.reg=#32 selects "#"
						// and sets the spinners to 3 and 2.
						string sCFwdAllReg = cmdToken.GetKeyByValue("fwd.all.reg", "=");
						m_sOldCmdFwdAllReg = sCFwdAllReg;
						if (sCFwdAllReg.CompareTo("")!=0 && sCFwdAllReg.Length==3)
						{
							for (int i=0;i<cbCFwdAllRegister.Items.Count;i++)
							{
								ListObject oItem = (ListObject)cbCFwdAllRegister.Items[i];
								if (oItem.GetKey().CompareTo(sCFwdAllReg[0].ToString())==0)
								{
									cbCFwdAllRegister.SelectedIndex = i;
									break;
								}
							}
							udCFwdAllRegisterFirst.Value=decimal.Parse(sCFwdAllReg[1].ToString());
							udCFwdAllRegisterSecond.Value=decimal.Parse(sCFwdAllReg[2].ToString());
						}
						string sCFwdBusyReg = cmdToken.GetKeyByValue("fwd.busy.reg", "=");
						m_sOldCmdFwdBusyReg = sCFwdBusyReg;
						if (sCFwdBusyReg.CompareTo("")!=0 && sCFwdBusyReg.Length==3)
						{
							for (int i=0;i<cbCFwdBusyRegister.Items.Count;i++)
							{
								ListObject oItem = (ListObject)cbCFwdBusyRegister.Items[i];
								if (oItem.GetKey().CompareTo(sCFwdBusyReg[0].ToString())==0)
								{
									cbCFwdBusyRegister.SelectedIndex = i;
									break;
								}
							}
							udCFwdBusyRegisterFirst.Value=decimal.Parse(sCFwdBusyReg[1].ToString());
							udCFwdBusyRegisterSecond.Value=decimal.Parse(sCFwdBusyReg[2].ToString());
						}
						string sCFwdNoAnswerReg = cmdToken.GetKeyByValue("fwd.noanswer.reg", "=");
						m_sOldCmdFwdNoAnswerReg = sCFwdNoAnswerReg;
						if (sCFwdNoAnswerReg.CompareTo("")!=0 && sCFwdNoAnswerReg.Length==3)
						{
							for (int i=0;i<cbCFwdNoAnswerRegister.Items.Count;i++)
							{
								ListObject oItem = (ListObject)cbCFwdNoAnswerRegister.Items[i];
								if (oItem.GetKey().CompareTo(sCFwdNoAnswerReg[0].ToString())==0)
								{
									cbCFwdNoAnswerRegister.SelectedIndex = i;
									break;
								}
							}
							udCFwdNoAnswerFirst.Value=decimal.Parse(sCFwdNoAnswerReg[1].ToString());
							udCFwdNoAnswerSecond.Value=decimal.Parse(sCFwdNoAnswerReg[2].ToString());
						}
						string sCFwdCancel = cmdToken.GetKeyByValue("fwd.cancel", "=");
						m_sOldCmdFwdCancel = sCFwdCancel;
						if (sCFwdCancel.CompareTo("")!=0 && sCFwdCancel.Length==3)
						{
							for (int i=0;i<cbCFwdCancel.Items.Count;i++)
							{
								ListObject oItem = (ListObject)cbCFwdCancel.Items[i];
								if (oItem.GetKey().CompareTo(sCFwdCancel[0].ToString())==0)
								{
									cbCFwdCancel.SelectedIndex = i;
									break;
								}
							}
							udCFwdCancelFirst.Value=decimal.Parse(sCFwdCancel[1].ToString());
							udCFwdCancelSecond.Value=decimal.Parse(sCFwdCancel[2].ToString());
						}
						// The enable and disable keys map to the Act and Deact rows. For example,
						// fwd.all.disable=#33 selects "#" in cbCFwdAllDeact and sets both of its
						// spinners to 3.
						string sCFwdAllEnable = cmdToken.GetKeyByValue("fwd.all.enable", "=");
						m_sOldCmdFwdAllEnable = sCFwdAllEnable;
						if (sCFwdAllEnable.CompareTo("")!=0 && sCFwdAllEnable.Length==3)
						{
							for (int i=0;i<cbCFwdAllAct.Items.Count;i++)
							{
								ListObject oItem = (ListObject)cbCFwdAllAct.Items[i];
								if (oItem.GetKey().CompareTo(sCFwdAllEnable[0].ToString())==0)
								{
									cbCFwdAllAct.SelectedIndex = i;
									break;
								}
							}
							udCFwdAllActFirst.Value=decimal.Parse(sCFwdAllEnable[1].ToString());
							udCFwdAllActSecond.Value=decimal.Parse(sCFwdAllEnable[2].ToString());
						}
						string sCFwdAllDis = cmdToken.GetKeyByValue("fwd.all.disable", "=");
						m_sOldCmdFwdAllDisable = sCFwdAllDis;
						if (sCFwdAllDis.CompareTo("")!=0 && sCFwdAllDis.Length==3)
						{
							for (int i=0;i<cbCFwdAllDeact.Items.Count;i++)
							{
								ListObject oItem = (ListObject)cbCFwdAllDeact.Items[i];
								if (oItem.GetKey().CompareTo(sCFwdAllDis[0].ToString())==0)
								{
									cbCFwdAllDeact.SelectedIndex = i;
									break;
								}
							}
							udCFwdAllDeactFirst.Value=decimal.Parse(sCFwdAllDis[1].ToString());
							udCFwdAllDeactSecond.Value=decimal.Parse(sCFwdAllDis[2].ToString());
						}

						string sCFwdBusyEnable = cmdToken.GetKeyByValue("fwd.busy.enable", "=");
						m_sOldCmdFwdBusyEnable = sCFwdBusyEnable;
						if (sCFwdBusyEnable.CompareTo("")!=0 && sCFwdBusyEnable.Length==3)
						{
							for (int i=0;i<cbCFwdBusyAct.Items.Count;i++)
							{
								ListObject oItem = (ListObject)cbCFwdBusyAct.Items[i];
								if (oItem.GetKey().CompareTo(sCFwdBusyEnable[0].ToString())==0)
								{
									cbCFwdBusyAct.SelectedIndex = i;
									break;
								}
							}
							udCFwdBusyActFirst.Value=decimal.Parse(sCFwdBusyEnable[1].ToString());
							udCFwdBusyActSecond.Value=decimal.Parse(sCFwdBusyEnable[2].ToString());
						}
						string sCFwdBusyDis = cmdToken.GetKeyByValue("fwd.busy.disable", "=");
						m_sOldCmdFwdBusyDisable = sCFwdBusyDis;
						if (sCFwdBusyDis.CompareTo("")!=0 && sCFwdBusyDis.Length==3)
						{
							for (int i=0;i<cbCFwdBusyDeact.Items.Count;i++)
							{
								ListObject oItem = (ListObject)cbCFwdBusyDeact.Items[i];
								if (oItem.GetKey().CompareTo(sCFwdBusyDis[0].ToString())==0)
								{
									cbCFwdBusyDeact.SelectedIndex = i;
									break;
								}
							}
							udCFwdBusyDeactFirst.Value=decimal.Parse(sCFwdBusyDis[1].ToString());
							udCFwdBusyDeactSecond.Value=decimal.Parse(sCFwdBusyDis[2].ToString());
						}

						// The noanswer enable and disable keys feed cbCFwdNoAct and cbCFwdNoDeact,
						// the last two forwarding rows on screen.
						string sCFwdNoAnswerEn = cmdToken.GetKeyByValue("fwd.noanswer.enable", "=");
						m_sOldCmdFwdNoAnswerEnable = sCFwdNoAnswerEn;
						if (sCFwdNoAnswerEn.CompareTo("")!=0 && sCFwdNoAnswerEn.Length==3)
						{
							for (int i=0;i<cbCFwdNoAct.Items.Count;i++)
							{
								ListObject oItem = (ListObject)cbCFwdNoAct.Items[i];
								if (oItem.GetKey().CompareTo(sCFwdNoAnswerEn[0].ToString())==0)
								{
									cbCFwdNoAct.SelectedIndex = i;
									break;
								}
							}
							udCFwdNoActFirst.Value=decimal.Parse(sCFwdNoAnswerEn[1].ToString());
							udCFwdNoActSecond.Value=decimal.Parse(sCFwdNoAnswerEn[2].ToString());
						}

						string sCFwdNoAnswerDis = cmdToken.GetKeyByValue("fwd.noanswer.disable", "=");
						m_sOldCmdFwdNoAnswerDisable = sCFwdNoAnswerDis;
						if (sCFwdNoAnswerDis.CompareTo("")!=0 && sCFwdNoAnswerDis.Length==3)
						{
							for (int i=0;i<cbCFwdNoDeact.Items.Count;i++)
							{
								ListObject oItem = (ListObject)cbCFwdNoDeact.Items[i];
								if (oItem.GetKey().CompareTo(sCFwdNoAnswerDis[0].ToString())==0)
								{
									cbCFwdNoDeact.SelectedIndex = i;
									break;
								}
							}
							udCFwdNoDeactFirst.Value=decimal.Parse(sCFwdNoAnswerDis[1].ToString());
							udCFwdNoDeactSecond.Value=decimal.Parse(sCFwdNoAnswerDis[2].ToString());
						}
						// The two CCBS keys fill the rows below the forwarding rows, with the same
						// length-3 rule.
						string sCcbsReg = cmdToken.GetKeyByValue("ccbs.reg", "=");
						if (sCcbsReg.CompareTo("")!=0 && sCcbsReg.Length==3)
						{
							for (int i=0;i<cbCcbsReg.Items.Count;i++)
							{
								ListObject oItem = (ListObject)cbCcbsReg.Items[i];
								if (oItem.GetKey().CompareTo(sCcbsReg[0].ToString())==0)
								{
									cbCcbsReg.SelectedIndex = i;
									break;
								}
							}
							
							udCcbsRegFirst.Value=decimal.Parse(sCcbsReg[1].ToString());
							udCcbsRegSecond.Value=decimal.Parse(sCcbsReg[2].ToString());
						}
						string sCcbsCancel = cmdToken.GetKeyByValue("ccbs.cancel", "=");
						if (sCcbsCancel.CompareTo("")!=0 && sCcbsCancel.Length==3)
						{
							for (int i=0;i<cbCcbsCancel.Items.Count;i++)
							{
								ListObject oItem = (ListObject)cbCcbsCancel.Items[i];
								if (oItem.GetKey().CompareTo(sCcbsCancel[0].ToString())==0)
								{
									cbCcbsCancel.SelectedIndex = i;
									break;
								}
							}
							udCcbsCancelFirst.Value=decimal.Parse(sCcbsCancel[1].ToString());
							udCcbsCancelSecond.Value=decimal.Parse(sCcbsCancel[2].ToString());
						}
						// This key is read last. An error in any earlier row leaves this row at
						// its designer default of "*51".
						string sCFwdAllVmailReg = cmdToken.GetKeyByValue("fwd.vmail.reg", "=");
						if (sCFwdAllVmailReg.CompareTo("")!=0 && sCFwdAllVmailReg.Length==3)
						{
							for (int i=0;i<cbCFwdAllVmailRegister.Items.Count;i++)
							{
								ListObject oItem = (ListObject)cbCFwdAllVmailRegister.Items[i];
								if (oItem.GetKey().CompareTo(sCFwdAllVmailReg[0].ToString())==0)
								{
									cbCFwdAllVmailRegister.SelectedIndex = i;
									break;
								}
							}
							udCFwdAllVmailRegisterFirst.Value=decimal.Parse(sCFwdAllVmailReg[1].ToString());
							udCFwdAllVmailRegisterSecond.Value=decimal.Parse(sCFwdAllVmailReg[2].ToString());
						}
					}
				}
			}
			catch(Exception exp){
				// The load error is only logged, and the session restart is left to
				// TimeoutRestart. The dialog keeps whatever values were loaded before the failure.
				Debug.println(exp.ToString());
				// The exception message is passed on as the reason for the restart. Nothing is
				// shown to the user here, unlike the save path.
				Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
			}
		}
		
		/// <summary>
		/// Writes all codes back as one attribute value, then closes the dialog. If no control
		/// changed, it closes without touching the directory.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The whole form is passed, so the check covers all rows at once. When anything
				// has changed, every key is rewritten, not only the edited one.
				if (!Common.isChangedControl(this))
				{
					// Closing here skips the write, the last-modified update and the success
					// message.
					this.Close();
					return;
				}

				// These attributes are handed to either the modify call or the create call below.
				Hashtable addAttrs = new Hashtable();

				// The string is rebuilt in full from the controls, in a fixed key order, so the
				// stored attribute is replaced as a whole. Keys are written even if they were
				// absent when loading. Spinner values are whole numbers 0 to 9 and append as
				// single digits. Example: "park=*9&pickup=**&dpickup=*0&crej.abs.enable=*11&...".
				StringBuilder sCmd = new StringBuilder();
				// Each Value is a decimal with no fractional part, so it appends as a single
				// digit. For example, "*" with udPark at 9 gives "park=*9".
				sCmd.Append("park=").Append(cbParkFirst.Text).Append(udPark.Value);
				// Both pickup characters come from combo Text, so the pickup value may also end in
				// "#" or "*", not only a digit.
				sCmd.Append("&pickup=").Append(cbPickup.Text).Append(cbPickupSecond.Text);
				// Direct pickup carries one digit like park, while every row after it appends two
				// spinner digits after its sign.
				sCmd.Append("&dpickup=").Append(cbDirectPickupFirst.Text).Append(udDirectPickup.Value);
				sCmd.Append("&crej.abs.enable=").Append(cbRejAbsAct.Text).Append(udRejAbsActFirst.Value).Append(udRejAbsActSecond.Value);
				sCmd.Append("&crej.dnd.enable=").Append(cbRejAct.Text).Append(udRejActFirst.Value).Append(udRejActSecond.Value);
				sCmd.Append("&crej.disable=").Append(cbRejDeact.Text).Append(udRejDeactFirst.Value).Append(udRejDeactSecond.Value);
				sCmd.Append("&wait.reg=").Append(cbCallWaitingRegister.Text).Append(udCallWaitingRegisterFirst.Value).Append(udCallWaitingRegisterSecond.Value);
				sCmd.Append("&wait.cancel=").Append(cbCallWaitingCancel.Text).Append(udCallWaitingCancelFirst.Value).Append(udCallWaitingCancelSecond.Value);
				sCmd.Append("&fwd.all.reg=").Append(cbCFwdAllRegister.Text).Append(udCFwdAllRegisterFirst.Value).Append(udCFwdAllRegisterSecond.Value);
				sCmd.Append("&fwd.busy.reg=").Append(cbCFwdBusyRegister.Text).Append(udCFwdBusyRegisterFirst.Value ).Append(udCFwdBusyRegisterSecond.Value);
				sCmd.Append("&fwd.noanswer.reg=").Append(cbCFwdNoAnswerRegister.Text).Append(udCFwdNoAnswerFirst.Value ).Append(udCFwdNoAnswerSecond.Value);
				sCmd.Append("&fwd.cancel=").Append(cbCFwdCancel.Text).Append(udCFwdCancelFirst.Value ).Append(udCFwdCancelSecond.Value);
				// With this row left at its designer defaults, it writes "&fwd.all.enable=*32":
				// sign "*" at index 0, First 3 and Second 2.
				sCmd.Append("&fwd.all.enable=").Append(cbCFwdAllAct.Text).Append(udCFwdAllActFirst.Value ).Append(udCFwdAllActSecond.Value);
				sCmd.Append("&fwd.all.disable=").Append(cbCFwdAllDeact.Text).Append(udCFwdAllDeactFirst.Value ).Append(udCFwdAllDeactSecond.Value);
				sCmd.Append("&fwd.busy.enable=").Append(cbCFwdBusyAct.Text).Append(udCFwdBusyActFirst.Value ).Append(udCFwdBusyActSecond.Value);
				sCmd.Append("&fwd.busy.disable=").Append(cbCFwdBusyDeact.Text).Append(udCFwdBusyDeactFirst.Value ).Append(udCFwdBusyDeactSecond.Value);
				sCmd.Append("&fwd.noanswer.enable=").Append(cbCFwdNoAct.Text).Append(udCFwdNoActFirst.Value ).Append(udCFwdNoActSecond.Value);
				sCmd.Append("&fwd.noanswer.disable=").Append(cbCFwdNoDeact.Text).Append(udCFwdNoDeactFirst.Value ).Append(udCFwdNoDeactSecond.Value);
				sCmd.Append("&ccbs.reg=").Append(cbCcbsReg.Text).Append(udCcbsRegFirst.Value ).Append(udCcbsRegSecond.Value);
				sCmd.Append("&ccbs.cancel=").Append(cbCcbsCancel.Text).Append(udCcbsCancelFirst.Value ).Append(udCcbsCancelSecond.Value);
				// fwd.vmail.reg is appended last, so it ends the string with no trailing "&".
				sCmd.Append("&fwd.vmail.reg=").Append(cbCFwdAllVmailRegister.Text).Append(udCFwdAllVmailRegisterFirst.Value ).Append(udCFwdAllVmailRegisterSecond.Value);
				// The keys and format here must match the names parsed in LoadServiceCode, or a
				// saved value will not load back into its controls.
				addAttrs.Add("cmatCmdConf", new CAttribute("cmatCmdConf", sCmd.ToString(), false));

				// An empty path means no entry was found at load time, so a new one is created
				// instead.
				if(m_sCurrentPath.CompareTo("") != 0)
				{
					((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, addAttrs);
				}
				else
				{
					// A newly created entry gets cmatTag "1" and cn "default", and it is created
					// under PATH_FEATURE_CODES with cmatTag=1 as its naming attribute.
					addAttrs.Add("cmatTag", new CAttribute("cmatTag", "1", true));
					// The cn and cmatTag values are added only on the create path. The modify path
					// sends cmatCmdConf alone.
					addAttrs.Add("cn", new CAttribute("cn", "default", true));	 
					((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_FEATURE_CODES
						,"cmatTag", "1"
						,"cmocFeatureCodes", addAttrs);
				}

				// Runs after either write, so the last-modified mark on the feature-code container
				// is updated only when the write did not throw.
				Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_FEATURE_CODES);

				// Shown only after a write. The unchanged case has already returned above.
				MessageBox.Show(this, "Service successfully changed!", "Service code"
					, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

				// Close raises Closed, so ServiceCodeFrm_Closed unregisters the dialog after a
				// successful save.
				this.Close();	
			}
			catch(Exception exp){
				// On failure the dialog is not closed. The message is shown before the restart is
				// requested.
				Debug.println(exp.ToString());
				// An exception from UpdateLastModAttr or the success message box also lands here,
				// after cmatCmdConf has already been written. An error shown here therefore does
				// not always mean that nothing was saved.
				MessageBox.Show(exp.Message);
				// Called on every save failure, with the same message the user has just seen.
				Common.Main.TimeoutRestart(m_oServerNode, exp.Message);
			}
		}

		/// <summary>
		/// The button also has DialogResult.Cancel and is the form's CancelButton, so Esc closes
		/// the dialog the same way without saving.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Nothing is written. Close raises Closed, which runs the same unregister step as a
			// successful OK.
			this.Close();
		}

		/// <summary>
		/// Unregisters this dialog from the node's form registry whenever it closes, whether
		/// through OK, Cancel or the window frame. The null check covers a dialog built without a
		/// node.
		/// </summary>
		private void ServiceCodeFrm_Closed(object sender, System.EventArgs e)
		{
			// The registry entry is dropped on every close, including after a failed load or a
			// failed save.
			if(m_oServerNode != null){
				((DsForm)m_oServerNode.Forms).RemoveServiceCodeFrm();
			}
		}
	}
}
