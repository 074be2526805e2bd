namespace weltedex.share
{
	/// <summary>
	/// Source stamped on dragged rows (DragDropData.SrcType). It differs from the 2 that the user
	/// list stamps (weltedexui user/UserListFrm.cs), so neither list accepts the other's rows.
	/// </summary>
	public enum TREE_ITEMS
	{
		TREE_ITEM_DEVICE_LIST = 3
	}
}
