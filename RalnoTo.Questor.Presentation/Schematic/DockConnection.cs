namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// Two nodes docked together: their dock points lie on each other and they move as one.
	/// </summary>
	public class DockConnection : Connection
	{
		internal DockConnection(int id, ConnectionPoint start, ConnectionPoint end)
			: base(id, start, end)
		{
		}

		/// <summary>
		/// The node drawn in front of the other; null draws them in the order they were added.
		/// </summary>
		public Node ForeNode { get; set; }
	}
}
