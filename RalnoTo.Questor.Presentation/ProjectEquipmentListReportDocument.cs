using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.Domain.Component.EquipmentList;
using RalnoTo.Questor.Core.Application;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Component;
using System.Drawing.Printing;
namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// Used to explicitly create a project equipment list report doc
    /// </summary>
    public class ProjectEquipmentListReportDocument : ReportDocument
    {
        public ProjectEquipmentListReportDocument(EquipmentListReportSection[] ComponentReports)
        {
            // Sections are used in the order given; the array is stored as passed, not copied.
            _SectionList = ComponentReports;
        }
    }
}
