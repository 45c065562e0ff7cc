namespace RalnoTo.Questor.Core.Reporting
{
	/// <summary>
	/// The sections of a project that a cost summary report covers.
	/// </summary>
	public enum CostSummaryReportType
	{
		Offshore,
		Onshore,
		LngRegas,
		LngLiquefaction,
		ProjectCostSummaryReportTypeOffshore = Offshore,
		ProjectCostSummaryReportTypeOnshore = Onshore,
		ProjectCostSummaryReportTypeLngRegas = LngRegas,
		ProjectCostSummaryReportTypeLngLiquefaction = LngLiquefaction
	}
}
