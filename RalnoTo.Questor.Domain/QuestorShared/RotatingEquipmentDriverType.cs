namespace RalnoTo.Questor.QuestorShared
{
	/// <summary>
	/// What drives a generator or other rotating machine.
	/// </summary>
	public enum RotatingEquipmentDriverType
	{
		GAS_TURBINE,
		GAS_ENGINE,
		MICRO_TURB,
		ELECTRIC_MOTOR
	}
}
