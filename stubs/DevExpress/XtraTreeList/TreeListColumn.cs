// Replacement for DevExpress's TreeListColumn, written from its callers in the program's windows (not from the vendor's code or documentation).
namespace DevExpress.XtraTreeList
{
	/// <summary>
	/// A column of a tree list; column n shows value n of each node.
	/// </summary>
	public class TreeListColumn
	{
		internal TreeListColumn(int absoluteIndex)
		{
			AbsoluteIndex = absoluteIndex;
		}

		public int AbsoluteIndex { get; }
	}
}
