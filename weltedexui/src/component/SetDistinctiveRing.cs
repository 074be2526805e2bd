/*
 * Lets the user pick a bell for each of four call kinds (internal, external, internal forwarded,
 * external forwarded) from one list of bells read from the directory. LoadBellList fills the four
 * drop-downs, and only then can the four RingId properties select or read entries by bell id.
 * BellString packs all four ids into one key=value string joined by ampersands, or unpacks such a
 * string into the selections. isChanged and resetChanged report and clear edits across the four
 * drop-downs.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.ldap;
using weltedex.share;
using weltedex.comm;

namespace weltedex.ui.component
{

	public class SetDistinctiveRing : System.Windows.Forms.UserControl, weltedex.share.control.IDataModel
	{
		private System.Windows.Forms.GroupBox gbRing;
		private System.Windows.Forms.Label lbInternal;
		private System.Windows.Forms.Label lbExternal;
		private weltedex.share.control.CComboBox cbInternal;
		private weltedex.share.control.CComboBox cbExternal;
		private weltedex.share.control.CComboBox cbExForward;
		private weltedex.share.control.CComboBox cbInForward;
		private System.Windows.Forms.Label lbExternalForwarded;
		private System.Windows.Forms.Label lbInternalForwarded;
		/// <summary> 
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SetDistinctiveRing()
		{
			// 이 호출은 Windows.Forms Form 디자이너에 필요합니다.
			InitializeComponent();
		}

		/// <summary> 
		/// 사용 중인 모든 리소스를 정리합니다.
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

		#region 구성 요소 디자이너에서 생성한 코드
		/// <summary> 
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbRing = new System.Windows.Forms.GroupBox();
			this.cbExternal = new weltedex.share.control.CComboBox();
			this.cbInternal = new weltedex.share.control.CComboBox();
			this.cbExForward = new weltedex.share.control.CComboBox();
			this.cbInForward = new weltedex.share.control.CComboBox();
			this.lbExternal = new System.Windows.Forms.Label();
			this.lbInternal = new System.Windows.Forms.Label();
			this.lbExternalForwarded = new System.Windows.Forms.Label();
			this.lbInternalForwarded = new System.Windows.Forms.Label();
			this.gbRing.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbRing
			// 
			this.gbRing.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.cbExternal,
																				 this.cbInternal,
																				 this.cbExForward,
																				 this.cbInForward,
																				 this.lbExternal,
																				 this.lbInternal,
																				 this.lbExternalForwarded,
																				 this.lbInternalForwarded});
			this.gbRing.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbRing.Location = new System.Drawing.Point(0, 0);
			this.gbRing.Name = "gbRing";
			this.gbRing.Size = new System.Drawing.Size(296, 136);
			this.gbRing.TabIndex = 0;
			this.gbRing.TabStop = false;
			this.gbRing.Text = "Distinctive Ring";
			// 
			// cbExternal
			// 
			this.cbExternal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbExternal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbExternal.Location = new System.Drawing.Point(168, 48);
			this.cbExternal.Name = "cbExternal";
			this.cbExternal.Size = new System.Drawing.Size(112, 20);
			this.cbExternal.TabIndex = 8;
			// 
			// cbInternal
			// 
			this.cbInternal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbInternal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbInternal.Location = new System.Drawing.Point(168, 24);
			this.cbInternal.Name = "cbInternal";
			this.cbInternal.Size = new System.Drawing.Size(112, 20);
			this.cbInternal.TabIndex = 7;
			// 
			// cbExForward
			// 
			this.cbExForward.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbExForward.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbExForward.Location = new System.Drawing.Point(168, 96);
			this.cbExForward.Name = "cbExForward";
			this.cbExForward.Size = new System.Drawing.Size(112, 20);
			this.cbExForward.TabIndex = 6;
			// 
			// cbInForward
			// 
			this.cbInForward.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbInForward.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbInForward.Location = new System.Drawing.Point(168, 72);
			this.cbInForward.Name = "cbInForward";
			this.cbInForward.Size = new System.Drawing.Size(112, 20);
			this.cbInForward.TabIndex = 5;
			// 
			// lbExternal
			// 
			this.lbExternal.AutoSize = true;
			this.lbExternal.Location = new System.Drawing.Point(16, 56);
			this.lbExternal.Name = "lbExternal";
			this.lbExternal.Size = new System.Drawing.Size(76, 17);
			this.lbExternal.TabIndex = 4;
			this.lbExternal.Text = "External Call";
			// 
			// lbInternal
			// 
			this.lbInternal.AutoSize = true;
			this.lbInternal.Location = new System.Drawing.Point(16, 32);
			this.lbInternal.Name = "lbInternal";
			this.lbInternal.Size = new System.Drawing.Size(73, 17);
			this.lbInternal.TabIndex = 3;
			this.lbInternal.Text = "Internal Call";
			// 
			// lbExternalForwarded
			// 
			this.lbExternalForwarded.AutoSize = true;
			this.lbExternalForwarded.Location = new System.Drawing.Point(16, 104);
			this.lbExternalForwarded.Name = "lbExternalForwarded";
			this.lbExternalForwarded.Size = new System.Drawing.Size(141, 17);
			this.lbExternalForwarded.TabIndex = 2;
			this.lbExternalForwarded.Text = "External Forwarded Call";
			// 
			// lbInternalForwarded
			// 
			this.lbInternalForwarded.AutoSize = true;
			this.lbInternalForwarded.Location = new System.Drawing.Point(16, 80);
			this.lbInternalForwarded.Name = "lbInternalForwarded";
			this.lbInternalForwarded.Size = new System.Drawing.Size(138, 17);
			this.lbInternalForwarded.TabIndex = 1;
			this.lbInternalForwarded.Text = "Internal Forwarded Call";
			// 
			// SetDistinctiveRing
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.gbRing});
			this.Name = "SetDistinctiveRing";
			this.Size = new System.Drawing.Size(296, 136);
			this.gbRing.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Rebuilds all four drop-downs from the directory entries of class apocBell under the bell
		/// path, adding one item per entry to every list so the four lists stay in the same order.
		/// Each item is keyed by apatBellId and shows cn.
		/// </summary>
		public void LoadBellList(CManager oLdap)
		{
			try
			{
				// Clearing first keeps repeated loads from adding the same bells twice.
				this.cbInForward.Items.Clear();
				this.cbExForward.Items.Clear();
				this.cbInternal.Items.Clear();
				this.cbExternal.Items.Clear();

				string sBellId = "";
				string sBellName = "";
				ArrayList oList = oLdap.searchDirectory("(objectClass=apocBell)", Common.PATH_BELL);
				foreach ( CLdapEntry oEntry in oList )
				{
					sBellId = ((CAttribute)oEntry.Attributes["apatBellId"]).Value;					
					sBellName = ((CAttribute)oEntry.Attributes["cn"]).Value;
					ListObject oObject = new ListObject(sBellId, sBellName);

					this.cbInForward.Items.Add(oObject);
					this.cbExForward.Items.Add(oObject);
					this.cbInternal.Items.Add(oObject);
					this.cbExternal.Items.Add(oObject);
				}

				// All four lists hold the same items, so checking one count covers all four. If no
				// bells are found, nothing is selected and the id getters return "0".
				if(this.cbInForward.Items.Count > 0)
				{
					this.cbInForward.SelectedIndex = 0;
					this.cbExForward.SelectedIndex = 0;
					this.cbInternal.SelectedIndex = 0;
					this.cbExternal.SelectedIndex = 0;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Selects the first item whose key equals sId. If no key matches, or the list is empty,
		/// the current selection is left as it is.
		/// </summary>
		private void SetRingItem(ComboBox oObject, string sId)
		{
			for(int	i = 0 ; i < oObject.Items.Count ; i++ ) 
			{
				ListObject oItem = (ListObject)oObject.Items[i];

				if(oItem.GetKey().CompareTo(sId) == 0)
				{
					oObject.SelectedIndex = i;
					return;
				}
			}
		}

		/// <summary>
		/// With internal forwarded 2, external forwarded 0, internal 1 and external 3 selected, the
		/// getter yields
		/// "internal.forwarded=2&amp;external.forwarded=0&amp;internal=1&amp;external=3".
		/// </summary>
		public string BellString
		{
			get
			{
				System.Text.StringBuilder oBuffer = new System.Text.StringBuilder();
				
				oBuffer.Append("internal.forwarded").Append("=").Append(this.InternalForwardedRingId).Append("&");
				oBuffer.Append("external.forwarded").Append("=").Append(this.ExternalForwardRingId).Append("&");
				oBuffer.Append("internal").Append("=").Append(this.InternalRingId).Append("&");
				oBuffer.Append("external").Append("=").Append(this.ExternalRingId);

				return oBuffer.ToString();
			}
			set
			{
				// The string is split on "&", and each of the four keys is looked up with "=" as
				// the separator. Each value is then applied through SetRingItem, so the bells must
				// already be loaded for a selection to take.
				CAttributeTokenizer tokens = new CAttributeTokenizer(value, "&");		
				this.InternalForwardedRingId = tokens.GetKeyByValue("internal.forwarded", "=");
				this.ExternalForwardRingId = tokens.GetKeyByValue("external.forwarded", "=");
				this.InternalRingId = tokens.GetKeyByValue("internal", "=");
				this.ExternalRingId = tokens.GetKeyByValue("external", "=");
			}
		}

		public string InternalForwardedRingId
		{
			get
			{
				ListObject oObject = (ListObject)this.cbInForward.SelectedItem;
				if(oObject != null) return oObject.GetKey();

				// "0" stands for no selection, as when the list is empty.
				return "0";
			}
			set
			{
				SetRingItem(cbInForward, value);
			}
		}

		public string ExternalForwardRingId
		{
			get
			{
				ListObject oObject = (ListObject)this.cbExForward.SelectedItem;
				if(oObject != null) return oObject.GetKey();

				return "0";
			}
			set
			{
				SetRingItem(cbExForward, value);
			}
		}

		public string InternalRingId
		{
			get
			{
				ListObject oObject = (ListObject)this.cbInternal.SelectedItem;
				if(oObject != null) return oObject.GetKey();

				return "0";
			}
			set
			{
				SetRingItem(cbInternal, value);
			}
		}

		public string ExternalRingId
		{
			get
			{
				ListObject oObject = (ListObject)this.cbExternal.SelectedItem;
				if(oObject != null) return oObject.GetKey();

				return "0";
			}
			set
			{
				SetRingItem(cbExternal, value);
			}
		}

		#region 변경여부확인및초기화
		/// <summary>
		/// Returns true if any one of the four drop-downs reports a change.
		/// </summary>
		public bool isChanged()
		{
			if (cbExForward.isChanged() ||
				cbExternal.isChanged() ||
				cbInForward.isChanged() ||
				cbInternal.isChanged() ) 
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Clears the change state on all four drop-downs, for example after the current values are
		/// saved.
		/// </summary>
		public void resetChanged()
		{
			cbInternal.resetChanged();
			cbInForward.resetChanged();
			cbExternal.resetChanged();
			cbExForward.resetChanged();
		}
		#endregion
	}
}
