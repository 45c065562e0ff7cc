using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The concept selector of an offshore project.
    /// </summary>
    internal class frmConceptOffshore : frmConcept
    {
        public frmConceptOffshore(QFieldDevProject project) : base(project, true)
        {
        }
    }
}
