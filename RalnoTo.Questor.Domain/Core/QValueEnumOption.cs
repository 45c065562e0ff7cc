namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// One value an enumerated QValue may hold, with the text shown for it.
	/// </summary>
	public class QValueEnumOption
	{
		public QValueEnumOption(int value, string text)
		{
			Value = value;
			Text = text;
		}

		public int Value { get; }

		public string Text { get; }
	}
}
