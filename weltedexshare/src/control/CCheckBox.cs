/*
 * Checkbox that treats the value last assigned through Checked as its baseline, so isChanged
 * reports a toggle since then.
 */
using System.Windows.Forms;

namespace weltedex.share.control
{
	/// <summary>
	/// CCheckBox에 대한 요약 설명입니다.
	/// </summary>
	public class CCheckBox : System.Windows.Forms.CheckBox, IDataModel
	{
		private bool bBeforeCheck = false;

		public CCheckBox()
		{
		}

		/// <summary>
		/// This is declared new rather than override, so an assignment through a CheckBox-typed
		/// reference skips recording the baseline.
		/// </summary>
		public new bool Checked
		{
			get
			{
				return base.Checked;
			}

			set
			{
				base.Checked = value;
				bBeforeCheck = value;
			}
		}

		public bool isChanged()
		{
			if(bBeforeCheck != base.Checked)
				return true;
			else
				return false;
		}

		public void resetChanged()
		{
			this.Checked = this.Checked; // 임시
		}
	}
}
