using System.Drawing;
using System.Windows.Forms;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Persistence;

namespace RalnoTo.Questor.Presentation.CustomControl
{
    /// <summary>
    /// The input sheet of a component: its technical values, then those of each of its
    /// sub-components under the sub-component's name, one row a value. A value typed is taken
    /// into the component as on any input sheet.
    /// </summary>
    internal class QInputSheetProperties : QValueInputSheetBase
    {
        private int _top = 4;

        public QInputSheetProperties(QFieldDevComponent component)
            : base(component)
        {
            Name = "QInputSheetProperties";
            qvalcntMain.AutoScroll = true;
            AddRows(component);
            Height = _top;
        }

        /// <summary>
        /// The rows of the component, then those of its sub-components, each under its name.
        /// </summary>
        private void AddRows(QFieldDevComponent component)
        {
            _top = qvalcntMain.AddRows(component.TechnicalProperties, _top);
            foreach (QFieldDevComponent part in QProjectWriter.Parts(component))
            {
                Label heading = new Label { Text = part.Alias, Location = new Point(4, _top), Size = new Size(340, 20) };
                heading.Font = new Font(Font, FontStyle.Bold);
                qvalcntMain.Controls.Add(heading);
                _top += 22;
                AddRows(part);
            }
        }
    }
}
