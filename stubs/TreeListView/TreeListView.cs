// Stand-in for the TreeListView control, written from its callers in this repo: a ListView whose items hold child items, shown indented under their parent.
using System.Collections;

namespace System.Windows.Forms
{
	/// <summary>Items of a TreeListView or of a parent item.</summary>
	public class TreeListViewItemCollection : IEnumerable
	{
		public class TreeListViewItemCollectionComparer
		{
			public int Column;
			public SortOrder SortOrder;
		}

		private TreeListView m_oView;
		private TreeListViewItem m_oParent;
		private ArrayList m_oList = new ArrayList();

		internal TreeListViewItemCollection(TreeListView oView, TreeListViewItem oParent) { m_oView = oView; m_oParent = oParent; }

		public int Count { get { return m_oList.Count; } }
		public TreeListViewItem this[int nIndex] { get { return (TreeListViewItem)m_oList[nIndex]; } }
		public IEnumerator GetEnumerator() { return m_oList.GetEnumerator(); }

		public int Add(TreeListViewItem oItem)
		{
			oItem.m_oParent = m_oParent;
			TreeListView oView = m_oView != null ? m_oView : (m_oParent.ListView as TreeListView);
			if (oView != null)
			{
				oView.Show(oItem, m_oParent == null ? oView.BaseItems.Count : oView.LastShown(m_oParent).Index + 1);
			}
			return m_oList.Add(oItem);
		}

		public void Clear()
		{
			if (m_oView != null)
			{
				m_oView.BaseItems.Clear();
			}
			else
			{
				foreach (TreeListViewItem oItem in m_oList) oItem.Hide();
			}
			m_oList.Clear();
		}
	}

	public class TreeListViewItem : ListViewItem
	{
		internal TreeListViewItem m_oParent;
		private TreeListViewItemCollection m_oItems;

		public TreeListViewItem(string sText, int nImageIndex) : base(sText, nImageIndex)
		{
			m_oItems = new TreeListViewItemCollection(null, this);
		}

		public TreeListViewItemCollection Items { get { return m_oItems; } }
		public TreeListViewItem Parent { get { return m_oParent; } }
		public int ChildrenCount { get { return m_oItems.Count; } }

		internal int Level { get { return m_oParent == null ? 0 : m_oParent.Level + 1; } }

		internal void Hide()
		{
			foreach (TreeListViewItem oChild in m_oItems) oChild.Hide();
			if (ListView != null) Remove();
		}
	}

	public class SelectedTreeListViewItemCollection
	{
		private ListView.SelectedListViewItemCollection m_oItems;
		internal SelectedTreeListViewItemCollection(ListView.SelectedListViewItemCollection oItems) { m_oItems = oItems; }
		public int Count { get { return m_oItems.Count; } }
		public TreeListViewItem this[int nIndex] { get { return (TreeListViewItem)m_oItems[nIndex]; } }
	}

	/// <summary>
	/// ListView showing a tree of TreeListViewItems in details view: every item follows its
	/// parent, indented by its depth (all items are shown expanded).
	/// </summary>
	public class TreeListView : ListView
	{
		private TreeListViewItemCollection m_oItems;
		public TreeListViewItemCollection.TreeListViewItemCollectionComparer Comparer;
		public Drawing.Color PlusMinusLineColor;

		public TreeListView()
		{
			m_oItems = new TreeListViewItemCollection(this, null);
			View = View.Details;
			FullRowSelect = true;
		}

		public new TreeListViewItemCollection Items { get { return m_oItems; } }
		public new SelectedTreeListViewItemCollection SelectedItems { get { return new SelectedTreeListViewItemCollection(base.SelectedItems); } }
		internal ListViewItemCollection BaseItems { get { return base.Items; } }

		public new TreeListViewItem GetItemAt(int x, int y)
		{
			return (TreeListViewItem)base.GetItemAt(x, y);
		}

		/// <summary>Every item is always shown expanded.</summary>
		public void ExpandAll() { }

		internal TreeListViewItem LastShown(TreeListViewItem oItem)
		{
			while (oItem.Items.Count > 0) oItem = oItem.Items[oItem.Items.Count - 1];
			return oItem;
		}

		/// <summary>Shows the item and its children from row nAt on; returns the row after them.</summary>
		internal int Show(TreeListViewItem oItem, int nAt)
		{
			oItem.IndentCount = oItem.Level;
			base.Items.Insert(nAt++, oItem);
			foreach (TreeListViewItem oChild in oItem.Items)
			{
				nAt = Show(oChild, nAt);
			}
			return nAt;
		}
	}
}
