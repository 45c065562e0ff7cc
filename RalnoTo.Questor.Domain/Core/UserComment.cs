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

		/// <summary>
		/// A copy that can be given to another value.
		/// </summary>
		public object Clone()
		{
			return new UserComment(Text);
		}

		public override string ToString()
		{
			return Text;
		}
	}
}
