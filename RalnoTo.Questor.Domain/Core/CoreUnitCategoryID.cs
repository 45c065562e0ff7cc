namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// The unit categories of the core units, by the numbers of QUnitCategoryID.
	/// </summary>
	public enum CoreUnitCategoryID
	{
		Time = QUnitCategoryID.Time,
		LENGTH = QUnitCategoryID.Length,
		USD_DAY = QUnitCategoryID.USD_DAY
	}
}
