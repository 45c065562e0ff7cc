namespace RalnoTo.Questor.Domain.Persistence
{
	/// <summary>
	/// One cost of a component's cost tree as a project file keeps it: its path of names from the
	/// root down ("Total/Equipment"), its value, whether the user locked it, and the user's
	/// comment on it, null when there is none.
	/// </summary>
	public class CostRecord
	{
		public string Name;
		public decimal Cost;
		public bool IsLocked;
		public string Comment;
	}
}
