/*
 * Builds a report for one component with up to three sections, added in a fixed order: input
 * sheet, cost sheet, then equipment list.
 */
using RalnoTo.Questor.Core.Reporting;
using System.Collections.Generic;
namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// Report for a single field development component.
    /// </summary>
    public class ComponentReport : ReportDocument
    {
        #region constructors

        /// <summary>
        /// Instantiates a component input/cost sheet report.
        /// </summary>
        /// <param name="qfdc"></param>
        public ComponentReport(Domain.Component.QFieldDevComponent qfdc, bool InputReport, bool CostSheet, bool Decommissioning,
            bool equipmentList)
        {
            List<ReportDocumentSection> Sections = new List<ReportDocumentSection>();

            if (InputReport)
                Sections.Add(InputReportSectionFactory.CreateSection(qfdc, Decommissioning));

            // The cost sheet is always created with the monochrome argument true, and the
            // Decommissioning flag goes to both the input and cost sheet factories.
            if (CostSheet)
                Sections.Add(CostSheetReportSectionFactory.CreateSection(qfdc, true, Decommissioning));

            // When the component does not implement IEquipmentList, this section is left out even
            // if equipmentList is true.
            if (equipmentList && qfdc is Domain.Component.EquipmentList.IEquipmentList)
                Sections.Add(new EquipmentListReportSection((Domain.Component.EquipmentList.IEquipmentList)qfdc));

            // With all flags false the report has an empty section array.
            _SectionList = Sections.ToArray();
        }

        #endregion
    }
}
