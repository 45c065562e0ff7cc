namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// The arrowhead drawn where a <see cref="LinkConnection"/> meets its end node.
	/// </summary>
	public enum Arrowhead
	{
		/// <summary>No arrowhead.</summary>
		NoArrowhead,
		/// <summary>A large filled arrowhead pointing at the end node.</summary>
		Large
	}
}
