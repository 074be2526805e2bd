using System.Windows.Forms;

namespace weltedex.share.control
{
	/// <summary>
	/// RadioButton that remembers a baseline like CCheckBox. Assignments through this class's
	/// Checked update it, and those of the buttons the group unchecks with it; user clicks change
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
				if (value && AutoCheck && Parent != null)
				{
					foreach (Control oSibling in Parent.Controls)
					{
						CRadioButton oRadio = oSibling as CRadioButton;
						if (oRadio != null && oRadio.AutoCheck)
							oRadio.bBeforeCheck = oRadio.Checked;
					}
				}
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
