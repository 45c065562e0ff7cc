/*
 * Builds a one-section report whose section comes from the static factory on frmProfile, with the
 * domain manager, project and graphToShow value passed through unchanged.
 */
using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// Report for the production profile.
    /// </summary>
    public class ProductionProfileReport : ReportDocument
    {
        public ProductionProfileReport(DomainManager domainManager, QFieldDevProject Project, int graphToShow)
        {
            _SectionList = new ReportDocumentSection[] { 
                frmProfile.CreateProfileReportSection(domainManager, Project, graphToShow) };
        }
    }
}
