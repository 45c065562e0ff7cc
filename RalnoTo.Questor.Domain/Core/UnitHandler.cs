namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// The units values are shown in.
	/// </summary>
	public static class UnitHandler
	{
		/// <summary>
		/// The abbreviation of the unit the values of the category are shown in.
		/// </summary>
		public static string DefaultUnitAbbreviation(QUnitCategoryID category)
		{
			return CoreUnitDatabase.GetQUnitCategory(category).DefaultQUnit.Abbr;
		}
	}
}
