namespace RalnoTo.Questor.QuestorShared
{
	/// <summary>
	/// The properties of the control and communications of an onshore LNG facility, by their names.
	/// </summary>
	public enum PropertiesLngRegasOnshore_ControlAndCommunications
	{
		ControlSystem
	}
}
