namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// A comment the user wrote on a value.
	/// </summary>
	public class UserComment
	{
		public UserComment(string text)
		{
			Text = text;
		}

		public string Text { get; }

		public override string ToString()
		{
			return Text;
		}
	}
}
