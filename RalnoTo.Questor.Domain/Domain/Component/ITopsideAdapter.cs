namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// Joins a topside to its project: the power brought to it by cable.
	/// </summary>
	public interface ITopsideAdapter
	{
		/// <summary>
		/// Power sent to the topside by other facilities of the project.
		/// </summary>
		double PowerToTopsideFromWithinProject_MW { get; }

		/// <summary>
		/// Power brought to the topside from outside the project, such as from shore.
		/// </summary>
		double PowerToTopsideFromOutsideProject_MW { get; }
	}
}
