using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Presentation.QValueControls;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The production profile of a project: the field's life and the main product's plateau,
    /// build-up and decline, with the yearly profile they make, shown again after each change.
    /// Values the user enters are locked in the field profile; the caller keeps a clone of the
    /// profile to undo them on Cancel.
    /// </summary>
    internal class frmProfile : frmQuestorDialog
    {
        private readonly ProductionProfile _profile;
        private QValueContainer qvalcntMain;
        private ListBox lstYearly;
        private Label lblError;

        /// <summary>
        /// The dialog as a step of the project creation wizard.
        /// </summary>
        public frmProfile(DomainManager domainManager, QFieldDevProject project)
            : this(domainManager, project, true)
        {
        }

        /// <param name="wizard">True when the dialog is a step of the project creation wizard: OK
        /// goes on to the next step and Cancel back to the one before.</param>
        public frmProfile(DomainManager domainManager, QFieldDevProject project, bool wizard)
        {
            _profile = project.FieldDevProfile;
            bool oil = _profile.Properties["MainProduct"].ToBoolean();
            InitializeComponent(oil);
            if (wizard)
            {
                cmdOK.Text = "Next >";
                cmdCancel.Text = "< Back";
            }
            ShowYearlyProfile();
        }

        /// <summary>
        /// The report section of the project's production profile: the profile's inputs and its
        /// yearly rates, a line a year.
        /// </summary>
        /// <param name="graphToShow">The profile graph the report is made for; the section lists
        /// every yearly profile of the field whichever it is.</param>
        public static ReportDocumentSection CreateProfileReportSection(DomainManager domainManager, QFieldDevProject project, int graphToShow = 0)
        {
            TableReportSection section = new TableReportSection("Production profile");
            Core.QProperties profile = project.FieldDevProfile.Properties;
            section.AddColumnHeadings("Input", "Value");
            foreach (string name in new[] { "FieldLife", "OilPlateauRate", "GasPlateauRate", "ActualYearsToPlateau", "PlateauYears", "DeclineRate", "FlowFactor" })
            {
                if (!profile[name].IsNull)
                {
                    section.AddRow(profile[name].DisplayName ?? name, TableReportSection.Format(profile[name]));
                }
            }
            ProjectSummaryReportSection.AddProfiles(section, project.FieldDevProfile);
            return section;
        }

        private void qvalcntMain_ValueChanged(object sender, EventArgs e)
        {
            ShowYearlyProfile();
        }

        /// <summary>
        /// Recalculates the profile and lists its yearly rates; what is wrong with the inputs is
        /// shown instead when it cannot be calculated.
        /// </summary>
        private void ShowYearlyProfile()
        {
            lstYearly.Items.Clear();
            lblError.Text = string.Empty;
            try
            {
                _profile.Recalculate();
            }
            catch (ApplicationException ex)
            {
                lblError.Text = ex.Message;
                return;
            }
            var yearly = _profile.Properties[_profile.Properties["MainProduct"].ToBoolean() ? "OilProfile" : "GasProfile"];
            var unit = Core.CoreUnitDatabase.GetQUnitCategory(yearly.Category).DefaultQUnit.Abbr;
            double[] rates = yearly.ToArray();
            for (int year = 0; year < rates.Length; year++)
            {
                lstYearly.Items.Add(string.Format(CultureInfo.CurrentCulture, "Year {0}: {1:0.###} {2}", year + 1, rates[year], unit));
            }
        }

        private void InitializeComponent(bool oil)
        {
            qvalcntMain = frmProjectDefaults.CreateValueBoxes(_profile.Properties,
                "FieldLife", "Field life (years)",
                oil ? "OilPlateauRate" : "GasPlateauRate", "Plateau rate",
                "ActualYearsToPlateau", "Years of build-up to plateau",
                "PlateauYears", "Years on plateau",
                "DeclineRate", "Decline after plateau (% a year)",
                "FlowFactor", "Design factor over peak rate");
            qvalcntMain.ValueChanged += new EventHandler(qvalcntMain_ValueChanged);
            lstYearly = new ListBox();
            lblError = new Label();
            SuspendLayout();

            lstYearly.Name = "lstYearly";
            lstYearly.Location = new Point(12, qvalcntMain.Height + 4);
            lstYearly.Size = new Size(376, 160);
            lstYearly.TabStop = false;

            lblError.Name = "lblError";
            lblError.ForeColor = Color.DarkRed;
            lblError.Location = new Point(12, lstYearly.Bottom + 4);
            lblError.Size = new Size(376, 32);

            Text = "Production profile";
            ClientSize = new Size(400, lblError.Bottom + 4 + pnlButtons.Height);
            Controls.Add(qvalcntMain);
            Controls.Add(lstYearly);
            Controls.Add(lblError);
            Name = "frmProfile";
            ResumeLayout(false);
        }
    }
}
