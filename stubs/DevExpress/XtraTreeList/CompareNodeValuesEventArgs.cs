// Replacement for DevExpress's CompareNodeValuesEventArgs and CompareNodeValuesEventHandler, written from its callers in the program's windows (not from the vendor's code or documentation).
using System;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
	public delegate void CompareNodeValuesEventHandler(object sender, CompareNodeValuesEventArgs e);

	/// <summary>
	/// Asks how two sibling nodes order when the tree list sorts. <see cref="Result"/> comes in as
	/// the comparison of the nodes' texts in <see cref="Column"/> (negative: Node1 first).
	/// </summary>
	public class CompareNodeValuesEventArgs : EventArgs
	{
		internal CompareNodeValuesEventArgs(TreeListNode node1, TreeListNode node2, TreeListColumn column, SortOrder sortOrder, int result)
		{
			Node1 = node1;
			Node2 = node2;
			Column = column;
			NodeValue1 = node1.GetValue(column.AbsoluteIndex);
			NodeValue2 = node2.GetValue(column.AbsoluteIndex);
			SortOrder = sortOrder;
			Result = result;
		}

		public TreeListNode Node1 { get; }
		public TreeListNode Node2 { get; }
		public object NodeValue1 { get; }
		public object NodeValue2 { get; }
		public TreeListColumn Column { get; }
		public SortOrder SortOrder { get; }
		public int Result { get; set; }
	}
}
