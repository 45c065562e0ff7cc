namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// Identifies a unit. The number is the unit's id in the unit database; other spellings of
	/// the same unit are aliases of one value.
	/// </summary>
	public enum QUnitID : ulong
	{
		/// <summary>
		/// The value's own unit: nothing is converted.
		/// </summary>
		eDisplay = 0,

		m = 1000,
		Metres = m,
		km = 1010,
		Kilometres = km,

		m2 = 2000,
		eArea = m2,

		tonne = 3000,

		Mbbl_per_day = 4010,

		man_hours = 5000,

		USDpT = 6000,
		CostPerTonne = USDpT
	}
}
