namespace RalnoTo.Questor.Core.Reporting
{
	/// <summary>
	/// A report entry for a decommissioning scenario of the project, built ready to print.
	/// </summary>
	public class DecommissioningReportItem : ReportItem
	{
		public DecommissioningReportItem(string name, ReportDocumentSection section)
			: base(name)
		{
			Section = section;
		}

		public ReportDocumentSection Section { get; }
	}
}
