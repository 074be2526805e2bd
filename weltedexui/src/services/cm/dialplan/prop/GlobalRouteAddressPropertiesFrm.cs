/*
 * Runs a dialog that adds or edits a global route address entry of class cmocClusterAddress under
 * the cluster addresses container. The constructor that takes a path reads the entry's name,
 * description, owner DN, route pattern and translation rule into the boxes. On Ok, the input is
 * validated and the form closes without writing if nothing changed. Otherwise one attribute table
 * is built and then either used to create a new entry with a freshly obtained cmatTag, or written
 * over the entry at the stored path. The owning frame's list is updated in the same step, and the
 * container's last-modified marker is stamped afterwards.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#region namespace alias

using weltedex.ldap;
using weltedex.share;
using weltedex.comm;

#endregion

namespace weltedex.ui.services.cm.dialplan.prop
{
	public class GlobalRouteAddressPropertiesFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// These values differ from the IT_ADD and IT_MODIFY values used by other property forms,
		/// so callers must pass these constants.
		/// </summary>
		public const int CT_ADD		= 0;		// Content Type : Add
		public const int CT_MODIFY	= 1;		// Content Type : Modify

		private GlobalRouteAddressFrm m_frame;
		private MenuNode m_oServerNode;

		private int m_iContentType;		// Content Type : Add or Modify

		private weltedex.share.control.CTextBox tbRouteAddressName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private weltedex.share.control.CTextBox tbDescription;
		private weltedex.share.control.CTextBox tbRoutePattern;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.GroupBox groupBox1;
		private weltedex.share.control.CTextBox tbOutbound;
		private System.Windows.Forms.Label label6;
		private weltedex.share.control.CTextBox tbInbound;
		private System.Windows.Forms.Label label7;
		private weltedex.share.control.CTextBox tbDirectory;

		/// <summary>
		/// Stays empty when the form is opened for adding; only the path constructor sets it, and
		/// the modify branch of btnOk_Click writes to it.
		/// </summary>
		private string m_sCurrentPath = "";

		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region constructor

		public GlobalRouteAddressPropertiesFrm(GlobalRouteAddressFrm frame, MenuNode oServerNode, int iContentType)
		{
			try
			{
				m_frame				= frame;
				m_oServerNode		= oServerNode;
				m_iContentType		= iContentType;

				InitializeComponent();
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Each attribute is optional; only the first value of each one present is shown, and boxes
		/// for missing attributes stay empty.
		/// </summary>
		public GlobalRouteAddressPropertiesFrm(GlobalRouteAddressFrm frame, MenuNode oServerNode, string sPath, int iContentType)
			: this(frame, oServerNode, iContentType)
		{
			m_sCurrentPath = sPath;
			try
			{
				Hashtable oHashTable = ((DServer)(m_oServerNode.DS)).Ldap.getProperty(sPath);

				if(oHashTable.ContainsKey("cn"))
					tbRouteAddressName.Text = (string)((CAttribute)oHashTable["cn"]).getValues()[0];
				if(oHashTable.ContainsKey("description"))
					tbDescription.Text = (string)((CAttribute)oHashTable["description"]).getValues()[0];
				if(oHashTable.ContainsKey("cmatAddressString"))
					tbRoutePattern.Text = (string)((CAttribute)oHashTable["cmatAddressString"]).getValues()[0];
				if(oHashTable.ContainsKey("cmatOwner"))
					tbDirectory.Text = (string)((CAttribute)oHashTable["cmatOwner"]).getValues()[0];
				if(oHashTable.ContainsKey("cmatTranslationRule"))
				{
					string ruleStr = (string)((CAttribute)oHashTable["cmatTranslationRule"]).getValues()[0];
					// The rule is stored as a single string joined by ampersands, such as
					// in=9&out=0. Its in and out pieces, each split on the equals sign, fill the
					// two translation boxes, mirroring how btnOk_Click builds the rule.
					CAttributeTokenizer rule = new CAttributeTokenizer(ruleStr, "&");

					// inbound mapping
					tbInbound.Text = rule.GetKeyByValue("in", "=");

					// outbound mapping
					tbOutbound.Text = rule.GetKeyByValue("out", "=");
				}
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		#endregion

		/// <summary>
		/// 사용중인 모든 자원을 정리합니다.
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
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.tbRouteAddressName = new weltedex.share.control.CTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.tbDescription = new weltedex.share.control.CTextBox();
			this.tbRoutePattern = new weltedex.share.control.CTextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.tbDirectory = new weltedex.share.control.CTextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbOutbound = new weltedex.share.control.CTextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.tbInbound = new weltedex.share.control.CTextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbRouteAddressName
			// 
			this.tbRouteAddressName.Location = new System.Drawing.Point(160, 16);
			this.tbRouteAddressName.Name = "tbRouteAddressName";
			this.tbRouteAddressName.Size = new System.Drawing.Size(264, 21);
			this.tbRouteAddressName.TabIndex = 1;
			this.tbRouteAddressName.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 108);
			this.label1.Name = "label1";
			this.label1.TabIndex = 2;
			this.label1.Text = "Route Pattern";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 20);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(134, 23);
			this.label3.TabIndex = 4;
			this.label3.Text = "Route Address Name";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(24, 44);
			this.label4.Name = "label4";
			this.label4.TabIndex = 5;
			this.label4.Text = "Description";
			// 
			// tbDescription
			// 
			this.tbDescription.Location = new System.Drawing.Point(160, 40);
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(264, 21);
			this.tbDescription.TabIndex = 2;
			this.tbDescription.Text = "";
			// 
			// tbRoutePattern
			// 
			this.tbRoutePattern.Location = new System.Drawing.Point(160, 104);
			this.tbRoutePattern.Name = "tbRoutePattern";
			this.tbRoutePattern.Size = new System.Drawing.Size(264, 21);
			this.tbRoutePattern.TabIndex = 4;
			this.tbRoutePattern.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(24, 84);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(112, 23);
			this.label5.TabIndex = 9;
			this.label5.Text = "Directory DN";
			// 
			// tbDirectory
			// 
			this.tbDirectory.Location = new System.Drawing.Point(160, 80);
			this.tbDirectory.Name = "tbDirectory";
			this.tbDirectory.Size = new System.Drawing.Size(264, 21);
			this.tbDirectory.TabIndex = 3;
			this.tbDirectory.Text = "";
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(152, 256);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 10;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(232, 256);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tbOutbound);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.tbInbound);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Location = new System.Drawing.Point(24, 144);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(400, 88);
			this.groupBox1.TabIndex = 12;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " Translation Rule ";
			// 
			// tbOutbound
			// 
			this.tbOutbound.Location = new System.Drawing.Point(112, 48);
			this.tbOutbound.Name = "tbOutbound";
			this.tbOutbound.Size = new System.Drawing.Size(264, 21);
			this.tbOutbound.TabIndex = 2;
			this.tbOutbound.Text = "";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 52);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(84, 23);
			this.label6.TabIndex = 27;
			this.label6.Text = "Outbound";
			// 
			// tbInbound
			// 
			this.tbInbound.Location = new System.Drawing.Point(112, 24);
			this.tbInbound.Name = "tbInbound";
			this.tbInbound.Size = new System.Drawing.Size(264, 21);
			this.tbInbound.TabIndex = 1;
			this.tbInbound.Text = "";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 28);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(84, 23);
			this.label7.TabIndex = 25;
			this.label7.Text = "Inbound";
			// 
			// GlobalRouteAddressPropertiesFrm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(450, 296);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.tbDirectory);
			this.Controls.Add(this.tbRoutePattern);
			this.Controls.Add(this.tbDescription);
			this.Controls.Add(this.tbRouteAddressName);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label3);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GlobalRouteAddressPropertiesFrm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Global Route Address Properties";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Checks run in a fixed order and stop at the first failure, so the user sees one warning
		/// at a time. The special-character check applies only to the route address name.
		/// </summary>
		private bool IsValidateInputField()
		{
			if(tbRouteAddressName.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to route address name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				
				return false;
			}
			

			if(tbDirectory.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to directory DN value.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				
				return false;
			}

			if(tbRoutePattern.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to route pattern.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				
				return false;
			}

			// At least one direction must be given, which guarantees that the rule built in
			// btnOk_Click is never empty.
			if(tbInbound.Text.Length == 0 && tbOutbound.Text.Length == 0)
			{
				MessageBox.Show(this, "Please enter to translation rule.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				
				return false;
			}

			if(Common.IsSpecificChar(tbRouteAddressName.Text) == true)
			{
				MessageBox.Show(this, "Special character(~, @, #, $, %, ^, &, *, (, ), \\, |, ;, :, <, >, ?, /, +, =) included in a route address name!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			return true;
		}

		#region Control Event

				
		/// <summary>
		/// Every attribute value is wrapped in a one-element ArrayList, so the same table serves
		/// both creating the entry and the multi-value write in modify mode.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(IsValidateInputField() == true)
				{
					// 수정된 사항이 없으면 관리자 테이블에 업데이트하지 않음
					if(Common.isChangedControl(this) == false)
					{
						this.Close();
						return;
					}

					Hashtable oHashtable		= new Hashtable();
					ArrayList oArrayList_cn		= new ArrayList();
					ArrayList oArrayList_description	= new ArrayList();
					ArrayList oArrayList_cmatOwner	= new ArrayList();
					ArrayList oArrayList_cmatAddressString	= new ArrayList();
					ArrayList oArrayList_cmatTranslationRule	= new ArrayList();

					oArrayList_cn.Add(tbRouteAddressName.Text);
					oArrayList_description.Add(tbDescription.Text);
					oArrayList_cmatOwner.Add(tbDirectory.Text);
					oArrayList_cmatAddressString.Add(tbRoutePattern.Text);

					string sTranslationRule = "";

					// Worked cases: inbound 9 alone gives in=9; inbound 9 with outbound 0 gives
					// in=9&out=0; outbound 0 alone gives out=0.
					if(tbInbound.Text.Length > 0)
						sTranslationRule = "in=" + tbInbound.Text;
					if(sTranslationRule.Length > 0 && tbOutbound.Text.Length > 0)
						sTranslationRule = sTranslationRule + "&out=" + tbOutbound.Text;
					else if(tbOutbound.Text.Length > 0)
						sTranslationRule = "out=" + tbOutbound.Text;

					oArrayList_cmatTranslationRule.Add(sTranslationRule);

					oHashtable.Add("cn",	new CAttribute("cn",  oArrayList_cn, true));
					
					// An empty description is left out of the table; in modify mode it is instead
					// removed from the entry below.
					if(tbDescription.Text.Length > 0)
						oHashtable.Add("description",	new CAttribute("description",  oArrayList_description, false));

					oHashtable.Add("cmatOwner",	new CAttribute("cmatOwner",  oArrayList_cmatOwner, false));
					oHashtable.Add("cmatAddressString",	new CAttribute("cmatAddressString",  oArrayList_cmatAddressString, false));
					oHashtable.Add("cmatTranslationRule",	new CAttribute("cmatTranslationRule",  oArrayList_cmatTranslationRule, false));

					if(m_iContentType == CT_ADD)
					{
						// A new cmatTag value comes from getUid over the cmatTag values in the
						// container. A non-numeric result makes Int32.Parse throw, which the catch
						// below reports.
						string sUid = ((DServer)(m_oServerNode.DS)).Ldap.getUid(Common.GetSearchBaseDnText(Common.PATH_CLUSTER_ADDRESSES), "(cmatTag=*)", "cmatTag");

						ArrayList oArrayList_cmatTag	= new ArrayList();
						oArrayList_cmatTag.Add(Int32.Parse(sUid));
						oHashtable.Add("cmatTag",	new CAttribute("cmatTag",  oArrayList_cmatTag, true));

						CLdapEntry oLdapEntry		= ((DServer)(m_oServerNode.DS)).Ldap.createCommonEntry(Common.GetSearchBaseDnText(Common.PATH_CLUSTER_ADDRESSES), "cmatTag", sUid, "cmocClusterAddress", oHashtable);
						// The first column numbers the new row as the current row count plus one;
						// for example, with 3 rows the new one is 4.
						string[] items = {
											 (m_frame.GetListControl().Items.Count + 1).ToString(), 
											 tbRouteAddressName.Text, 
											 tbDescription.Text};
						m_frame.GetListControl().Items.Add(new MnmItem(items, oLdapEntry));
					}
					else if(m_iContentType == CT_MODIFY)
					{
						// The description is removed before the full attribute table is written.
						ArrayList oArrayList_Remove	= new ArrayList();
						if(tbDescription.Text.Length == 0)
							oArrayList_Remove.Add("description");
						
						if(oArrayList_Remove.Count > 0)
						{
							((DServer)(m_oServerNode.DS)).Ldap.removeProperties(m_sCurrentPath, oArrayList_Remove);
						}

						((DServer)(m_oServerNode.DS)).Ldap.setPropertyMultiValue(m_sCurrentPath, oHashtable);

						// Expects the row being edited to still be selected in the owner's list;
						// only its name and description columns are refreshed.
						MnmItem item = (MnmItem) m_frame.GetListControl().SelectedItems[0];
						item.SubItems[1].Text = tbRouteAddressName.Text;
						item.SubItems[2].Text = tbDescription.Text;
					}

					// Marks the cluster-addresses container as modified after every successful add
					// or edit.
					Common.UpdateLastModAttr(((DServer)(m_oServerNode.DS)).Ldap, Common.GetSearchBaseDnText(Common.PATH_CLUSTER_ADDRESSES));
					this.Close();
				}
			}
			catch(Exception exc)
			{
				// Failures are shown to the user and then passed with their message to
				// TimeoutRestart for this server node; the form stays open.
				MessageBox.Show(exc.Message);
				Common.Main.TimeoutRestart(m_oServerNode, exc.Message);
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		#endregion
	}
}
