namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// Connection contexts for <see cref="Node.GetConnections(ConnectionType)"/>; constants of
	/// <see cref="ConnectionType"/>, as <see cref="ConnectionDirection"/>.
	/// </summary>
	public static class ConnectionContext
	{
		/// <summary>The connections the node itself is part of: the docks that hold it to other nodes.</summary>
		public const ConnectionType Node = ConnectionType.DockLink;
	}
}
