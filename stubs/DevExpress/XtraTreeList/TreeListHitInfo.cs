// Replacement for DevExpress's TreeListHitInfo, written from its callers in the program's windows (not from the vendor's code or documentation).
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
	/// <summary>
	/// What lies under a point of a tree list.
	/// </summary>
	public class TreeListHitInfo
	{
		internal TreeListHitInfo(TreeListNode node)
		{
			Node = node;
		}

		/// <summary>
		/// Gets the node under the point, or null.
		/// </summary>
		public TreeListNode Node { get; }
	}
}
