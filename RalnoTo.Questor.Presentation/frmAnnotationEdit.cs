using System.Drawing;
using System.Windows.Forms;
using RalnoTo.Questor.CoreUI;

namespace RalnoTo.Questor.Presentation
{
    /// <summary>
    /// Edits the text of an annotation; the caller reads AnnotationText after OK.
    /// </summary>
    internal class frmAnnotationEdit : frmQuestorDialog
    {
        private TextBox txtAnnotation;

        public frmAnnotationEdit(string annotationText)
        {
            InitializeComponent();
            txtAnnotation.Text = annotationText;
        }

        private void InitializeComponent()
        {
            txtAnnotation = new TextBox();
            SuspendLayout();

            txtAnnotation.AcceptsReturn = true;
            txtAnnotation.Dock = DockStyle.Fill;
            txtAnnotation.Multiline = true;
            txtAnnotation.Name = "txtAnnotation";
            txtAnnotation.ScrollBars = ScrollBars.Vertical;
            txtAnnotation.TabIndex = 0;

            // Enter starts a new line in the text; OK is clicked.
            AcceptButton = null;
            ClientSize = new Size(320, 200);
            Controls.Add(txtAnnotation);
            txtAnnotation.BringToFront();
            ResumeLayout(false);
        }

        /// <summary>
        /// The window's caption.
        /// </summary>
        public string Caption
        {
            get { return Text; }
            set { Text = value; }
        }

        public string AnnotationText
        {
            get { return txtAnnotation.Text; }
        }
    }
}
