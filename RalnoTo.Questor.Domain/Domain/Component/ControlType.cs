namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// How the wells of a wellpad group are controlled.
	/// </summary>
	public enum ControlType
	{
		ControlMethodCentralized,
		ControlMethodSatellite
	}
}
