using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.CoreUI.UserNotes
{
	/// <summary>
	/// The user's notes on a project, taken from it to be edited and saved back to it.
	/// </summary>
	public class ProjectNotes
	{
		public ProjectNotes(QFieldDevProject project)
		{
			Text = project.Notes ?? string.Empty;
		}

		public string Text { get; set; }

		/// <summary>
		/// True when the notes hold nothing but white space.
		/// </summary>
		public bool IsEmpty
		{
			get { return string.IsNullOrWhiteSpace(Text); }
		}

		public void SaveToProject(QFieldDevProject project)
		{
			project.Notes = Text;
		}
	}
}
