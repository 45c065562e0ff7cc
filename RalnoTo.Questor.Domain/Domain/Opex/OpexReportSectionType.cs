namespace RalnoTo.Questor.Domain.Opex
{
    /// <summary>
    /// Sections of an OPEX report
    /// </summary>
    public enum OpexReportSectionType
    {
        /// <summary>
        /// The member order sets the underlying values, starting at zero, so inserting or
        /// reordering members changes any stored or compared numbers.
        /// </summary>
        OverallSummary,
        OperatingPersonnel,
        InspectionAndMaintenance,
        LogisticsAndConsumables,
        WellCosts,
        Insurance,
        FieldProject,
        Tariffs,
        CO2Emissions,
        Leases,
        // The whole OPEX, as the menu and the ribbon name it.
        Opex = OverallSummary,
        Overview = OverallSummary
    }
}
