using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.CoreUI.UserNotes;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The user's notes on the project, a paragraph a line.
    /// </summary>
    public class ProjectNotesReportSection : TableReportSection
    {
        public ProjectNotesReportSection(ProjectNotes projectNotes)
            : base("Project notes")
        {
            foreach (string line in projectNotes.Text.Replace("\r\n", "\n").Split('\n'))
            {
                AddRow(line);
            }
        }
    }
}
