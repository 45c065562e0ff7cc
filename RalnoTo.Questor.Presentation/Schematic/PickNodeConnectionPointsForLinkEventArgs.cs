using System;

namespace RalnoTo.Questor.Presentation
{
	public delegate void PickNodeConnectionPointsForLinkEventHandler(object sender, PickNodeConnectionPointsForLinkEventArgs e);

	/// <summary>
	/// Asks which connection points a new link between two nodes uses. A point left null falls back to the node's first link point.
	/// </summary>
	public class PickNodeConnectionPointsForLinkEventArgs : EventArgs
	{
		internal PickNodeConnectionPointsForLinkEventArgs(Node startNode, Node endNode)
		{
			StartNode = startNode;
			EndNode = endNode;
		}

		public Node StartNode { get; }

		public Node EndNode { get; }

		public ConnectionPoint ConnectionPointOnStartNode { get; set; }

		public ConnectionPoint ConnectionPointOnEndNode { get; set; }
	}
}
