namespace RalnoTo.Questor.QuestorShared
{
	/// <summary>
	/// The properties of the power generation of an onshore LNG facility, by their names.
	/// </summary>
	public enum PropertiesLngRegasOnshore_Power_PowerGenerationAndDistribution
	{
		CapacityDesignPower,
		PowerGenerationType
	}
}
