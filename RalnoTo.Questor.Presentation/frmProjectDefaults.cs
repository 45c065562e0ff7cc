using System.Drawing;
using System.Windows.Forms;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Presentation.QValueControls;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The field-level data of an offshore project: water depth, the reservoir's size and the
    /// distances to the delivery points. A value the user enters is locked in the project's field
    /// profile; the caller keeps a clone of the profile to undo them on Cancel.
    /// </summary>
    internal class frmProjectDefaults : frmQuestorDialog
    {
        public frmProjectDefaults(QFieldDevProject project)
            : this(project, "Field level data",
                   "WaterDepth", "Water depth",
                   "ResLength", "Reservoir length",
                   "ResWidth", "Reservoir width",
                   "PrimaryDistanceToDP", "Distance to primary delivery point",
                   "SecondaryDistanceToDP", "Distance to secondary delivery point")
        {
        }

        /// <summary>
        /// A dialog of the named profile values, each name followed by its caption.
        /// </summary>
        protected frmProjectDefaults(QFieldDevProject project, string caption, params string[] namesAndCaptions)
        {
            QValueContainer values = CreateValueBoxes(project.FieldDevProfile.Properties, namesAndCaptions);
            Text = caption;
            ClientSize = new Size(values.Width, values.Height + pnlButtons.Height);
            Controls.Add(values);
            Name = GetType().Name;
        }

        /// <summary>
        /// A container with one value box a line for each named value, captioned.
        /// </summary>
        internal static QValueContainer CreateValueBoxes(QProperties properties, params string[] namesAndCaptions)
        {
            QValueContainer values = new QValueContainer();
            values.Name = "qvalcntMain";
            for (int i = 0; i < namesAndCaptions.Length; i += 2)
            {
                QValueTextBox box = new QValueTextBox();
                box.Name = "qval" + namesAndCaptions[i];
                box.Caption = namesAndCaptions[i + 1];
                box.Margin1 = 210;
                box.Margin2 = 300;
                box.SetBounds(12, 12 + 28 * (i / 2), 380, 24);
                box.TabIndex = i / 2;
                box.QValue = properties[namesAndCaptions[i]];
                values.Controls.Add(box);
            }
            values.Size = new Size(400, 20 + 14 * namesAndCaptions.Length);
            values.Dock = DockStyle.Top;
            return values;
        }
    }
}
