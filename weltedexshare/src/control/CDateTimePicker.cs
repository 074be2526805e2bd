using System;
using System.Windows.Forms;

namespace weltedex.share.control
{
	/// <summary>
	/// DateTimePicker that remembers a baseline value like CTextBox: Value assignments move the
	/// baseline while the flag is enabled; user edits change base.Value alone.
	/// </summary>
	public class CDateTimePicker : System.Windows.Forms.DateTimePicker, IDataModel
	{
		private DateTime dtBeforeValue;
		/// <summary>
		/// While false, Value assignments leave the baseline untouched, so a programmatic value
		/// reads as a change.
		/// </summary>
		private bool bAllowedValue = true;

		public CDateTimePicker()
		{
			dtBeforeValue = base.Value;
		}

		/// <summary>
		/// Hides base Value. Writes through a DateTimePicker reference skip the baseline.
		/// </summary>
		public new DateTime Value
		{
			get
			{
				return base.Value;
			}
			set
			{
				base.Value = value;
				if(bAllowedValue == true)
					dtBeforeValue = value;
			}
		}

		public void disableFlag()
		{
			this.bAllowedValue = false;
		}

		public bool isChanged()
		{
			if(dtBeforeValue != base.Value)
				return true;
			else
				return false;
		}

		public void resetChanged()
		{
			// Like CTextBox, this moves the baseline only while the flag is enabled.
			this.Value = this.Value;
		}
	}
}
