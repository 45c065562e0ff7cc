namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// The kinds of <see cref="Connection"/> between two nodes.
	/// </summary>
	public enum ConnectionType
	{
		/// <summary>A drawn link (<see cref="LinkConnection"/>).</summary>
		Link,
		/// <summary>Two nodes docked together at their dock points (<see cref="DockConnection"/>).</summary>
		DockLink,
		/// <summary>The same as <see cref="DockLink"/>.</summary>
		DockedConnection = DockLink
	}
}
