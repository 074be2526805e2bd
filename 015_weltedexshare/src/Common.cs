namespace weltedex.share
{
	/// <summary>
	/// Keys of a device entry's apatProps ("http.port=80&ftp.passive=FALSE&..."), as the other
	/// readers of the same string spell them (011 comm/CmDataFactory.cs).
	/// </summary>
	public class Common
	{
		public const string HTTP_ID = "http.id";
		public const string HTTP_PWD = "http.pwd";
		public const string HTTP_PORT = "http.port";
		public const string HTTP_AUTH = "http.auth";
		public const string FTP_CTRL_PORT = "ftp.ctrl.port";
		public const string FTP_PASSIVE = "ftp.passive";
		// Values are compared after ToUpper.
		public const string STR_FALSE = "FALSE";
	}

	/// <summary>
	/// Source stamped on dragged rows (DragDropData.SrcType). It differs from the 2 that the user
	/// list stamps (011 user/UserListFrm.cs), so neither list accepts the other's rows.
	/// </summary>
	public enum TREE_ITEMS
	{
		TREE_ITEM_DEVICE_LIST = 3
	}
}
