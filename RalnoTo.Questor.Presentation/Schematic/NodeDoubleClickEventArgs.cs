using System;

namespace RalnoTo.Questor.Presentation
{
	public delegate void NodeDoubleClickEventHandler(object sender, NodeDoubleClickEventArgs e);

	/// <summary>
	/// Raised when the user double-clicks a node.
	/// </summary>
	public class NodeDoubleClickEventArgs : EventArgs
	{
		internal NodeDoubleClickEventArgs(Node nodeSelected)
		{
			NodeSelected = nodeSelected;
		}

		public Node NodeSelected { get; }
	}
}
