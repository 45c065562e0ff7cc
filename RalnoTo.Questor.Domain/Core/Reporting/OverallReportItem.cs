namespace RalnoTo.Questor.Core.Reporting
{
	/// <summary>
	/// A report entry for a section of the whole project, built ready to print.
	/// </summary>
	public class OverallReportItem : ReportItem
	{
		public OverallReportItem(string name, ReportDocumentSection section)
			: base(name)
		{
			Section = section;
		}

		public ReportDocumentSection Section { get; }
	}
}
