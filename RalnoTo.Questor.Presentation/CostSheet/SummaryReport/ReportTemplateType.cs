namespace RalnoTo.Questor.Presentation.CostSheet.SummaryReport
{
    /// <summary>
    /// The cost summaries of a project: the capital or the decommissioning costs of the
    /// components of one section, or of all of them. Each decommissioning summary stands five on
    /// from the capital summary of its section, and the sections are in the order of
    /// CostSummaryReportType.
    /// </summary>
    public enum ReportTemplateType
    {
        OffshoreSummary,
        OnshoreSummary,
        LngRegasOnshoreSummary,
        LngLiquefactionOnshoreSummary,
        OverallSummary,
        OffshoreDecommissioningSummary,
        OnshoreDecommissioningSummary,
        LngRegasDecommissioningSummary,
        LngLiquefactionDecommissioningSummary,
        OverallDecommissioningSummary
    }
}
