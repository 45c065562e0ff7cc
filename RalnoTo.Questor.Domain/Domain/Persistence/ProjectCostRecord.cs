namespace RalnoTo.Questor.Domain.Persistence
{
	/// <summary>
	/// The project costs before or after sanction ("Pre", "Post"), or one of their items by its
	/// path ("Pre/Studies"), as a project file keeps them: whether counted, and an item's share in %.
	/// </summary>
	public class ProjectCostRecord
	{
		public string Name;
		public bool Enabled;
		public double Percentage;
	}
}
