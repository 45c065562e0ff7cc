using System.Drawing;
using System.Windows.Forms;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Economics;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The investment and production profile, a tab for each section. Values the user types are
    /// locked; GetEdits hands them back for the project to keep on OK.
    /// </summary>
    public class frmInvestmentProfile : frmQuestorDialog
    {
        private readonly InvestmentProfile _profile;
        private TabControl tabSections;

        /// <param name="profile">A profile already created.</param>
        public frmInvestmentProfile(InvestmentProfile profile)
        {
            _profile = profile;
            InitializeComponent();
        }

        /// <summary>
        /// The profile with the values the user locked.
        /// </summary>
        public InvestmentProfile GetEdits()
        {
            return _profile;
        }

        private void InitializeComponent()
        {
            tabSections = new TabControl();
            SuspendLayout();
            tabSections.Name = "tabSections";
            tabSections.Dock = DockStyle.Fill;
            foreach (YearlyValueTable section in _profile.Sections)
            {
                TabPage page = new TabPage(section.Name);
                page.Controls.Add(new YearlyValueGrid(section));
                tabSections.TabPages.Add(page);
            }
            Text = "Investment and production profiles (first oil after year " + _profile.PreProductionYears + ")";
            FormBorderStyle = FormBorderStyle.Sizable;
            ClientSize = new Size(860, 260);
            Controls.Add(tabSections);
            tabSections.BringToFront();
            Name = "frmInvestmentProfile";
            ResumeLayout(false);
        }
    }
}
