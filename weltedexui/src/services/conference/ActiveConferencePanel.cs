#pragma warning disable
namespace weltedex.ui.services.conference
{
	/// <summary>
	/// Summary description for ActiveConferencePanel.
	/// </summary>
	public partial class ActiveConferencePanel : System.Windows.Forms.UserControl, weltedex.comm.IUserLevel
    {
	}
}
#pragma warning restore
