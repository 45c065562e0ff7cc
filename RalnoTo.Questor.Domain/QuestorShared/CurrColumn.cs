namespace RalnoTo.Questor.QuestorShared
{
	/// <summary>
	/// The columns of a cost sheet: headings and descriptions at the left, then the unit, the
	/// total or input, and the first year.
	/// </summary>
	public enum CurrColumn
	{
		scHeading = 0,
		scDescription = 1,
		scDescrip1 = 2,
		scUnits = 4,
		scTotal = 5,
		scData = 6
	}
}
