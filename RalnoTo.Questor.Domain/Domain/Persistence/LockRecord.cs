namespace RalnoTo.Questor.Domain.Persistence
{
	/// <summary>
	/// A yearly value the user locked, as a project file keeps it: the table it stands in (the GHG
	/// emissions, or a section of the investment profile), its row, its year and its value.
	/// </summary>
	public class LockRecord
	{
		public string Table;
		public string Row;
		public int Year;
		public double Value;
	}
}
