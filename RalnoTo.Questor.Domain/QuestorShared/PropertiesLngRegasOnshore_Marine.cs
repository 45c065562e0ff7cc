namespace RalnoTo.Questor.QuestorShared
{
	/// <summary>
	/// The properties of the marine facilities of an onshore LNG facility, by their names.
	/// </summary>
	public enum PropertiesLngRegasOnshore_Marine
	{
		LngTankerSize
	}
}
