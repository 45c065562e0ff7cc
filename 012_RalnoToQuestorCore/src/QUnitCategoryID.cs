namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// Identifies a unit category; a value converts only between units of its own category.
	/// </summary>
	public enum QUnitCategoryID
	{
		/// <summary>
		/// No unit: the value is a plain number.
		/// </summary>
		eNone = 0,
		Length = 1,
		Area = 2,
		eArea = Area,
		Mass = 3,
		OilFlowRate = 4,
		Manhours = 5,
		CostPerMass = 6
	}
}
