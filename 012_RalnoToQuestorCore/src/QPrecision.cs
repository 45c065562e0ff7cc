namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// The precision a value is read with.
	/// </summary>
	public class QPrecision
	{
		public QPrecision(QPrecisionType type, int places)
		{
			Type = type;
			Places = places;
		}

		public QPrecisionType Type { get; }

		public int Places { get; }
	}
}
