namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// Which neighbours <see cref="Node.GetConnectedNodes(NodeConnectionType)"/> returns.
	/// </summary>
	public enum NodeConnectionType
	{
		/// <summary>The end nodes of the links that start at the node.</summary>
		Output
	}
}
