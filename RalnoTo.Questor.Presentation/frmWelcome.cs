using System.Drawing;
using System.Windows.Forms;
using RalnoTo.Questor.CoreUI;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// Asks the user how to begin: a new offshore or onshore project or, unless the dialog is for
    /// a new project, opening a project. OK gives the choice in Choice.
    /// </summary>
    internal class frmWelcome : frmQuestorDialog
    {
        private RadioButton optNewOffshore;
        private RadioButton optNewOnshore;
        private RadioButton optOpenProject;

        /// <param name="newProjectOnly">True when the user asked for a new project, so that
        /// opening one is not offered.</param>
        public frmWelcome(bool newProjectOnly)
        {
            InitializeComponent();
            optOpenProject.Visible = !newProjectOnly;
            Text = newProjectOnly ? "New project" : "Welcome";
        }

        /// <summary>
        /// The choice the user made.
        /// </summary>
        public WelcomeChoices Choice
        {
            get
            {
                if (optNewOnshore.Checked)
                {
                    return WelcomeChoices.NewOnshore;
                }
                return optOpenProject.Checked ? WelcomeChoices.OpenProject : WelcomeChoices.NewOffshore;
            }
        }

        private void InitializeComponent()
        {
            optNewOffshore = new RadioButton();
            optNewOnshore = new RadioButton();
            optOpenProject = new RadioButton();
            SuspendLayout();

            optNewOffshore.Name = "optNewOffshore";
            optNewOffshore.Text = "Create a new offshore project";
            optNewOffshore.Location = new Point(20, 16);
            optNewOffshore.Size = new Size(260, 24);
            optNewOffshore.Checked = true;
            optNewOffshore.TabIndex = 0;

            optNewOnshore.Name = "optNewOnshore";
            optNewOnshore.Text = "Create a new onshore project";
            optNewOnshore.Location = new Point(20, 44);
            optNewOnshore.Size = new Size(260, 24);
            optNewOnshore.TabIndex = 1;

            optOpenProject.Name = "optOpenProject";
            optOpenProject.Text = "Open a project";
            optOpenProject.Location = new Point(20, 72);
            optOpenProject.Size = new Size(260, 24);
            optOpenProject.TabIndex = 2;

            ClientSize = new Size(300, 146);
            Controls.Add(optNewOffshore);
            Controls.Add(optNewOnshore);
            Controls.Add(optOpenProject);
            Name = "frmWelcome";
            ResumeLayout(false);
        }
    }
}
