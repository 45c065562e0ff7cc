using System.Drawing;
using System.Windows.Forms;

namespace RalnoTo.Questor.CoreUI.UserNotes
{
	/// <summary>
	/// Edits the notes on a project. The notes take the text only on OK.
	/// </summary>
	public class frmProjectNotes : frmQuestorDialog
	{
		private TextBox txtNotes;

		private frmProjectNotes(string projectName, ProjectNotes notes)
		{
			InitializeComponent();
			Text = "Project notes - " + projectName;
			txtNotes.Text = notes.Text;
		}

		/// <summary>
		/// Shows the notes of the named project; on OK they hold the text the user wrote.
		/// </summary>
		public static DialogResult Display(IWin32Window owner, string projectName, ProjectNotes notes)
		{
			using (frmProjectNotes form = new frmProjectNotes(projectName, notes))
			{
				DialogResult result = form.ShowDialog(owner);
				if (result == DialogResult.OK)
				{
					notes.Text = form.txtNotes.Text;
				}
				return result;
			}
		}

		private void InitializeComponent()
		{
			txtNotes = new TextBox();
			SuspendLayout();
			txtNotes.Name = "txtNotes";
			txtNotes.Multiline = true;
			txtNotes.AcceptsReturn = true;
			txtNotes.ScrollBars = ScrollBars.Vertical;
			txtNotes.Dock = DockStyle.Fill;
			FormBorderStyle = FormBorderStyle.Sizable;
			ClientSize = new Size(480, 320);
			Controls.Add(txtNotes);
			txtNotes.BringToFront();
			Name = "frmProjectNotes";
			ResumeLayout(false);
		}
	}
}
