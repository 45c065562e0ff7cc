namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// What drives a pump.
	/// </summary>
	public enum HydraulicDriverType
	{
		ElectricMotor,
		DerivedFromGas
	}
}
