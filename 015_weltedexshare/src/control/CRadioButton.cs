using System.Windows.Forms;

namespace weltedex.share.control
{
	/// <summary>
	/// RadioButton that remembers a baseline like CCheckBox. Only assignments through this
	/// class's Checked update it; user clicks and the group's automatic unchecking change
	/// base.Checked alone.
	/// </summary>
	public class CRadioButton : System.Windows.Forms.RadioButton, IDataModel
	{
		private bool bBeforeCheck = false;

		public CRadioButton()
		{
		}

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
			// Reassigning the current state makes it the new baseline.
			this.Checked = this.Checked;
		}
	}
}
