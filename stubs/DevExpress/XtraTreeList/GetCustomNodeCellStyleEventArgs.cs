// Replacement for DevExpress's GetCustomNodeCellStyleEventArgs and GetCustomNodeCellStyleEventHandler, written from its callers in the program's windows (not from the vendor's code or documentation).
using System;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
	public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);

	/// <summary>
	/// Lets the handler change the appearance of one cell before it is drawn.
	/// </summary>
	public class GetCustomNodeCellStyleEventArgs : EventArgs
	{
		internal GetCustomNodeCellStyleEventArgs(TreeListNode node, TreeListColumn column)
		{
			Node = node;
			Column = column;
		}

		public TreeListNode Node { get; }
		public TreeListColumn Column { get; }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
	}
}
