namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// How a QPrecision's number of places is applied.
	/// </summary>
	public enum QPrecisionType
	{
		MinimumDecimalPlaces,
		Decimals = MinimumDecimalPlaces,
		SignificantFigures
	}
}
