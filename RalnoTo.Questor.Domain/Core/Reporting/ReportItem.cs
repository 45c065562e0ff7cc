namespace RalnoTo.Questor.Core.Reporting
{
	/// <summary>
	/// One entry that can be chosen for a report, under the name shown to the user. Subclasses
	/// carry the section or component that the entry prints.
	/// </summary>
	public class ReportItem
	{
		public ReportItem(string name)
		{
			Name = name;
		}

		public string Name { get; }

		public override string ToString()
		{
			return Name;
		}
	}
}
