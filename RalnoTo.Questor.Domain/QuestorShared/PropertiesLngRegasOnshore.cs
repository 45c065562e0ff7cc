namespace RalnoTo.Questor.QuestorShared
{
	/// <summary>
	/// The properties of an onshore LNG regasification facility, by their names.
	/// </summary>
	public enum PropertiesLngRegasOnshore
	{
		SendOutRate,
		InletCapacityLng
	}
}
