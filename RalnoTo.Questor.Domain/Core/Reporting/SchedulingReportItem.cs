namespace RalnoTo.Questor.Core.Reporting
{
	/// <summary>
	/// A report entry for a section of the project's schedule, built ready to print.
	/// </summary>
	public class SchedulingReportItem : ReportItem
	{
		public SchedulingReportItem(string name, ReportDocumentSection section)
			: base(name)
		{
			Section = section;
		}

		public ReportDocumentSection Section { get; }
	}
}
