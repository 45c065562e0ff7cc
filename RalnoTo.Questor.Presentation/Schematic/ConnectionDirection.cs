namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// Link directions for <see cref="Node.GetConnections(ConnectionType)"/>. They are constants of
	/// <see cref="ConnectionType"/>, so that GetConnections has one overload and a call with a
	/// literal 0 stays unambiguous.
	/// </summary>
	public static class ConnectionDirection
	{
		/// <summary>The links that start or end at the node.</summary>
		public const ConnectionType Both = ConnectionType.Link;
	}
}
