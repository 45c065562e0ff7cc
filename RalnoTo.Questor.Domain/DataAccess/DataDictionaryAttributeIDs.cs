namespace RalnoTo.Questor.DataAccess
{
	/// <summary>
	/// Items of the data dictionary by attribute name; the number is the item's id.
	/// </summary>
	public enum DataDictionaryAttributeIDs
	{
		/// <summary>
		/// The factor on a rig day rate for a high-pressure, high-temperature well (onshore cost
		/// database).
		/// </summary>
		RigRateHpHtFactor = 8009201
	}
}
