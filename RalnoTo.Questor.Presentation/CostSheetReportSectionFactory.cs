using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// Creates a cost sheet report section
    /// </summary>
    public class CostSheetReportSectionFactory
    {
        #region CreateSection methods

        /// <summary>
        /// Creates a new cost sheet report section for the component.
        /// </summary>
        public static CostSheetReportSection CreateSection(QFieldDevComponent qfdc, bool Monochrome, bool Decommissioning)
        {
            // Monochrome selects the print colour mode; Decommissioning selects the
            // decommissioning cost sheet over the normal one.
            return new CostSheetReportSection(qfdc, Monochrome, Decommissioning);
        }

        /// <summary>
        /// Creates a new cost sheet report section for the component.
        /// </summary>
        public static CostSheetReportSection CreateSection(QFieldDevComponent qfdc, bool Monochrome, string subSectionTitle)
        {
            // This overload gives the section a caller-supplied subtitle instead of the
            // decommissioning flag.
            return new CostSheetReportSection(qfdc, Monochrome, subSectionTitle);
        }

        #endregion
    }
}
