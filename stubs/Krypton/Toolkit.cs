// Stand-in for the Krypton toolkit's form, button, panel and header (ComponentFactory.Krypton.Toolkit), written from its callers in this repo on plain WinForms controls.
using System.ComponentModel;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
	public enum HeaderStyle { Secondary }

	public class KryptonForm : Form
	{
	}

	public class KryptonPanel : Panel, ISupportInitialize
	{
		public void BeginInit() { SuspendLayout(); }
		public void EndInit() { ResumeLayout(); }
	}

	/// <summary>The button's caption: Values.Text is the button's Text.</summary>
	public class ButtonValues
	{
		private Control m_oOwner;

		public ButtonValues(Control oOwner) { m_oOwner = oOwner; }

		public string Text { set { m_oOwner.Text = value; } }
	}

	public class KryptonButton : Button, ISupportInitialize
	{
		private ButtonValues m_oValues;

		public KryptonButton() { m_oValues = new ButtonValues(this); }

		public ButtonValues Values { get { return m_oValues; } }

		public void BeginInit() { SuspendLayout(); }
		public void EndInit() { ResumeLayout(); }
	}

	/// <summary>The header's captions: the heading, followed by the description where there is one.</summary>
	public class HeaderValues
	{
		private Control m_oOwner;
		private string m_sHeading = "", m_sDescription = "";

		public HeaderValues(Control oOwner) { m_oOwner = oOwner; }

		public string Heading { set { m_sHeading = value; Show(); } }
		public string Description { set { m_sDescription = value; Show(); } }

		private void Show() { m_oOwner.Text = m_sDescription.Length > 0 ? m_sHeading + "  " + m_sDescription : m_sHeading; }
	}

	/// <summary>A caption bar: bold text on the light band of the Secondary style.</summary>
	public class KryptonHeader : Label, ISupportInitialize
	{
		private HeaderValues m_oValues;

		public KryptonHeader()
		{
			m_oValues = new HeaderValues(this);
			TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold);
		}

		public HeaderValues Values { get { return m_oValues; } }

		public HeaderStyle HeaderStyle { set { BackColor = System.Drawing.SystemColors.GradientInactiveCaption; } }

		public void BeginInit() { SuspendLayout(); }
		public void EndInit() { ResumeLayout(); }
	}
}
