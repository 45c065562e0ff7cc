namespace RalnoTo.Questor.Domain.Persistence
{
	/// <summary>
	/// One value as a project file keeps it: its number in the default unit of its category, its
	/// text, its yearly numbers, and whether it is null or locked.
	/// </summary>
	public class PropertyRecord
	{
		public string Name;
		public bool IsNull;
		public bool IsLocked;
		public double Number;
		public string Text;
		public double[] Yearly;
	}
}
