using System.Collections.Generic;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The errors and warnings of the project's components, as last gathered in its message
    /// list (gathered now where it has none).
    /// </summary>
    public class QMessageReportSection : TableReportSection
    {
        public QMessageReportSection(QFieldDevProject project)
            : base("Message list")
        {
            QMessageList messages = project.MessageList ?? new QMessageList(project);
            AddColumnHeadings("Component", "Type", "Message");
            foreach (KeyValuePair<QFieldDevComponent, QMessageEventArgs> message in messages.Messages)
            {
                AddRow(message.Key.Alias, message.Value.MessageType.ToString(), message.Value.Message);
            }
        }
    }
}
