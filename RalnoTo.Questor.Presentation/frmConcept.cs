using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RalnoTo.Questor.CoreUI;
using RalnoTo.Questor.Domain.Concept;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// The concept selector: the user picks the development concept a project is built from.
    /// The concept the project was built from, or else the default one, is picked to begin with.
    /// </summary>
    internal class frmConcept : frmQuestorDialog
    {
        private ListBox lstConcepts;

        protected frmConcept(QFieldDevProject project, bool offshore)
        {
            InitializeComponent();
            var profile = project.FieldDevProfile.Properties;
            lstConcepts.Items.AddRange(ConceptDetails.GetConcepts(offshore));
            var current = lstConcepts.Items.Cast<ConceptDetails>().FirstOrDefault(c => !profile["ConceptID"].IsNull && c.ConceptID == profile["ConceptID"].ToInt());
            lstConcepts.SelectedItem = current ?? ConceptDetails.GetDefaultConcept(project.FieldDevProfile, profile["MainProduct"].ToBoolean());
            Text = offshore ? "Offshore concept" : "Onshore concept";
        }

        /// <summary>
        /// The concept picked.
        /// </summary>
        public ConceptDetails Concept
        {
            get { return (ConceptDetails)lstConcepts.SelectedItem; }
        }

        private void InitializeComponent()
        {
            lstConcepts = new ListBox();
            SuspendLayout();
            lstConcepts.Name = "lstConcepts";
            lstConcepts.Location = new Point(12, 12);
            lstConcepts.Size = new Size(376, 96);
            lstConcepts.TabIndex = 0;
            ClientSize = new Size(400, 120 + pnlButtons.Height);
            Controls.Add(lstConcepts);
            Name = "frmConcept";
            ResumeLayout(false);
        }
    }
}
