/*
 * Contract for controls that compare their current value against a stored baseline. resetChanged
 * makes the current value the new baseline.
 */
namespace weltedex.share.control
{
	public interface IDataModel
	{
		bool isChanged();
		void resetChanged();
	}
}
