/*
 * Immutable holder of a search filter string and an extended-search flag, both fixed when
 * constructed.
 */
namespace weltedex.ui.search
{
	public class FilterEvent
	{
		private string m_sFilter = "";
		private bool m_bExtendedSearch = false;

		public FilterEvent(string sFilterString, bool isExtendedSearch)
		{
			m_sFilter = sFilterString;
			m_bExtendedSearch=isExtendedSearch;
		}

		public string Filter
		{
			get
			{
				return m_sFilter;
			}
		}

		public bool IsExtendedSearch()
		{
			return m_bExtendedSearch;
		}
	}
}
