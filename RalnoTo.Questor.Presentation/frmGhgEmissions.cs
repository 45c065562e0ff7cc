using System.Drawing;
using System.Windows.Forms;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Domain.Emissions;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The project's yearly GHG emissions by source, calculated when the dialog opens. Values the
    /// user types are locked; GetEdits hands them back for the project to keep on OK.
    /// </summary>
    public class frmGhgEmissions : frmQuestorDialog
    {
        private readonly GhgEmissions _emissions;
        private YearlyValueGrid grdEmissions;

        public frmGhgEmissions(QFieldDevProject project)
        {
            _emissions = new GhgEmissions(project);
            InitializeComponent();
        }

        /// <summary>
        /// The emissions with the values the user locked.
        /// </summary>
        public GhgEmissions GetEdits()
        {
            return _emissions;
        }

        private void InitializeComponent()
        {
            grdEmissions = new YearlyValueGrid(_emissions.Table);
            SuspendLayout();
            grdEmissions.Name = "grdEmissions";
            Text = "GHG emissions (tonnes CO2 equivalent a year)";
            FormBorderStyle = FormBorderStyle.Sizable;
            ClientSize = new Size(760, 240);
            Controls.Add(grdEmissions);
            grdEmissions.BringToFront();
            Name = "frmGhgEmissions";
            ResumeLayout(false);
        }
    }
}
