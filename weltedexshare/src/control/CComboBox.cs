/*
 * Combo box that records the index last assigned through SelectedIndex as its baseline for
 * isChanged.
 */
using System.Windows.Forms;

namespace weltedex.share.control
{
	/// <summary>
	/// CComboBox에 대한 요약 설명입니다.
	/// </summary>
	public class CComboBox : System.Windows.Forms.ComboBox, IDataModel
	{
		private int nBeforeIndex = -1;

		public CComboBox()
		{
		}

		public override int SelectedIndex
		{
			get
			{
				return base.SelectedIndex;
			}
			set
			{
				base.SelectedIndex = value;
				nBeforeIndex = value;
			}
		}

		public bool isChanged()
		{
			if(nBeforeIndex != SelectedIndex)
				return true;
			else
				return false;
		}

		public void resetChanged()
		{
			// Reassigning the current index makes it the baseline, so isChanged returns false
			// afterwards.
			this.SelectedIndex = this.SelectedIndex; // 임시
		}
	}
}
