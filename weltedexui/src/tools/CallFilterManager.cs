/*
 * Holds call filter data: CFilterInfo for each filter, and CallFilter's static calling and called
 * values shared process-wide.
 */
namespace weltedex.ui.tools
{
	public class CFilterInfo
	{
		public int 		nKind;
		public string	sCalling = "";
		public string	sCalled = "";
		public string	sValue = "";
		public string	sPatternName = "";
		public string	sDesc = "";
	}

	public class CallFilter
	{
		public CallFilter()
		{
			
		}

		public static string sCalling = "";
		public static string sCalled = "";
	}
}
