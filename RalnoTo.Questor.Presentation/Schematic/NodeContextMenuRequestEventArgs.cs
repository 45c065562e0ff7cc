using System;
using System.Windows.Forms;

namespace RalnoTo.Questor.Presentation
{
	public delegate void NodeContextMenuRequestEventHandler(object sender, NodeContextMenuRequestEventArgs e);

	/// <summary>
	/// Asks for the context menu of the selected nodes.
	/// </summary>
	public class NodeContextMenuRequestEventArgs : EventArgs
	{
		internal NodeContextMenuRequestEventArgs(NodeList nodesSelected)
		{
			NodesSelected = nodesSelected;
		}

		public NodeList NodesSelected { get; }

		/// <summary>
		/// The menu to show; none is shown while it is null.
		/// </summary>
		public ContextMenu ContextMenu { get; set; }
	}
}
