using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The concept selector of an onshore project.
    /// </summary>
    internal class frmConceptOnshore : frmConcept
    {
        public frmConceptOnshore(DomainManager domainManager, QFieldDevProject project) : base(project, false)
        {
        }
    }
}
