namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// What drives the generators of an LNG facility.
	/// </summary>
	public enum PowerDriverType
	{
		GasTurbine,
		ElectricMotor
	}
}
