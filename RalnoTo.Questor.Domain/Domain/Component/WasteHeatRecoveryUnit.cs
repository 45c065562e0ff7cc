namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The waste heat recovery of a facility's generators; the heat it recovers in operation is
	/// held as data.
	/// </summary>
	public class WasteHeatRecoveryUnit
	{
		public double OpexHeatRecovery_MW { get; set; }
	}
}
