// Replacement for DevExpress's GetSelectImageEventArgs and GetSelectImageEventHandler, written from its callers in the program's windows (not from the vendor's code or documentation).
using System;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
	public delegate void GetSelectImageEventHandler(object sender, GetSelectImageEventArgs e);

	/// <summary>
	/// Asks which image of the tree list's <see cref="TreeList.SelectImageList"/> a node shows.
	/// </summary>
	public class GetSelectImageEventArgs : EventArgs
	{
		internal GetSelectImageEventArgs(TreeListNode node)
		{
			Node = node;
		}

		public TreeListNode Node { get; }

		/// <summary>
		/// Gets or sets the image index; -1 (the default) for none.
		/// </summary>
		public int NodeImageIndex { get; set; } = -1;
	}
}
