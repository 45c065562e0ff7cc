namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// The line a <see cref="LinkConnection"/> is drawn with.
	/// </summary>
	public enum LinkType
	{
		/// <summary>A solid line between the two connection points.</summary>
		Regular,
		/// <summary>The link a user draws from node to node; drawn as <see cref="Regular"/>.</summary>
		LinkConnection = Regular,
		/// <summary>A solid straight stub, such as the one below a topsides node.</summary>
		Straight,
		/// <summary>A dash-dot line.</summary>
		DashDotLine
	}
}
