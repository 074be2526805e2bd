using System;
using System.Windows.Forms;

namespace weltedex.share.control
{
	/// <summary>
	/// CTextBox에 대한 요약 설명입니다.
	/// </summary>
	public class CTextBox : System.Windows.Forms.TextBox, IDataModel
	{
		private string sBeforeText = "";
		/// <summary>
		/// While false, Text assignments leave the baseline untouched, so programmatic text reads
		/// as a change.
		/// </summary>
		private bool bAllowedText = true;

		public CTextBox()
		{
		}

		public override string Text
		{
			get
			{
				return base.Text;
			}

			set
			{
				base.Text = value;
				if(bAllowedText == true)
					sBeforeText = value;
			}
		}

		/// <summary>
		/// The baseline text: the last text recorded through Text while the flag was enabled.
		/// </summary>
		public string BeforeText
		{
			get
			{
				return sBeforeText;
			}
		}

		public void disableFlag()
		{
			this.bAllowedText = false;
		}

		public void enableFlag()
		{
			this.bAllowedText = true;
		}

		public bool isChanged()
		{
			// The baseline starts empty, so text never recorded through Text reports a change.
			if(this.sBeforeText.CompareTo(this.Text) == 0)
				return false;
			else
				return true;
		}

		public void resetChanged()
		{
			// This only moves the baseline while the flag is enabled. After disableFlag it does
			// nothing.
			this.Text = this.Text; // 임시
		}
	}
}
