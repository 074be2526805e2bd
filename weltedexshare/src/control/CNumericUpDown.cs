using System.Windows.Forms;

namespace weltedex.share.control
{
	/// <summary>
	/// CNumericUpDown에 대한 요약 설명입니다.
	/// </summary>
	public class CNumericUpDown : System.Windows.Forms.NumericUpDown, IDataModel
	{
		/// <summary>
		/// The baseline starts at 0, so a value never set through Value reports a change unless it
		/// is 0.
		/// </summary>
		private decimal nBeforeValue = 0;

		public CNumericUpDown()
		{
		}

		/// <summary>
		/// Hides base Value. Writes through a NumericUpDown reference skip the baseline.
		/// </summary>
		public new decimal Value
		{
			get
			{
				// typed text first: Mono may not count typing as a user edit, and base.Value keeps the old value
				ValidateEditText();
				return base.Value;
			}
			set
			{
				base.Value = value;
				this.nBeforeValue = value;
			}
		}

		public bool isChanged()
		{
			if(nBeforeValue != this.Value)
				return true;
			else
				return false;
		}

		public void resetChanged()
		{
			// Reassigning makes the current value the baseline.
			this.Value = this.Value; // 임시
		}
	}
}
