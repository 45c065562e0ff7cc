/*
 * Builds one value box per contingency property and edits the live values directly. When the
 * dialog closes with anything but OK, it restores every value and its lock from snapshots taken
 * when the dialog was created.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Domain.Component.ProjectCosts;
using RalnoTo.Questor.Presentation.QValueControls;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The project's contingency on its components' capex, offshore and onshore, in %. Cancel puts
    /// back the values the dialog opened with; on OK the caller calculates the project again.
    /// </summary>
    public class frmContingency : frmQuestorDialog
    {
        private readonly Contingency _contingency;
        private readonly double[] _values;
        private readonly bool[] _locked;
        private QValueContainer qvalcntMain;

        public frmContingency(Contingency contingency)
        {
            _contingency = contingency;
            // Both snapshots follow the order of Properties, and OnFormClosed walks Properties in
            // that same order by index.
            _values = contingency.Properties.Select(value => value.ToDouble()).ToArray();
            _locked = contingency.Properties.Select(value => value.IsLocked).ToArray();
            InitializeComponent();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // Any close other than OK, such as Cancel or the window's close box, restores the
            // values.
            if (DialogResult != DialogResult.OK)
            {
                int i = 0;
                foreach (QValue value in _contingency.Properties)
                {
                    // Each value is unlocked, parsed back to its saved number, and then given its
                    // saved lock again, so both the number and the lock return to how they were.
                    value.IsLocked = false;
                    value.Parse(_values[i]);
                    value.IsLocked = _locked[i++];
                }
            }
        }

        private void InitializeComponent()
        {
            qvalcntMain = new QValueContainer();
            SuspendLayout();
            qvalcntMain.Name = "qvalcntMain";
            qvalcntMain.Dock = DockStyle.Top;
            int row = 0;
            foreach (QValue value in _contingency.Properties)
            {
                QValueTextBox box = new QValueTextBox();
                box.Name = "qval" + value.Name;
                box.Caption = value.DisplayName;
                box.Margin1 = 190;
                box.Margin2 = 270;
                box.SetBounds(12, 12 + 28 * row, 330, 24);
                box.TabIndex = row++;
                box.QValue = value;
                qvalcntMain.Controls.Add(box);
            }
            qvalcntMain.Height = 20 + 28 * row;

            Text = "Contingency options";
            ClientSize = new Size(360, qvalcntMain.Height + pnlButtons.Height);
            Controls.Add(qvalcntMain);
            Name = "frmContingency";
            ResumeLayout(false);
        }
    }
}
