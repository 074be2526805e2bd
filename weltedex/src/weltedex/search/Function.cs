/*
 * Two enums: Function names four object kinds; OperationMode is add or delete.
 */
namespace weltedex.search
{
	public enum Function 
	{
		fUser,
		fTerminal,
		fAddress,
		fLocation
	}

	public enum OperationMode 
	{
		omAdd,
		omDelete
	}
}
