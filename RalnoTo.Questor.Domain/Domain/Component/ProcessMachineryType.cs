namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The kind of process machinery a facility has.
	/// </summary>
	public enum ProcessMachineryType
	{
		ProcessMachineryType_ProductionFacility
	}
}
