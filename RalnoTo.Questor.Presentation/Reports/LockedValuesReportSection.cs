using RalnoTo.Questor.Core.Reporting;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The values the user locked in the project: where each is, its name and its value.
    /// </summary>
    public class LockedValuesReportSection : TableReportSection
    {
        public LockedValuesReportSection(LockedValues lockedValues)
            : base("Locked values")
        {
            Monochrome = lockedValues.BlackAndWhite;
            AddColumnHeadings("Where", "Name", "Value");
            foreach (string[] row in lockedValues.Rows)
            {
                AddRow(row);
            }
        }
    }
}
