namespace RalnoTo.Questor.QuestorShared
{
	/// <summary>
	/// The properties of the civils of an onshore LNG facility, by their names.
	/// </summary>
	public enum PropertiesLngRegasOnshore_Civils
	{
		TotalPlotArea
	}
}
