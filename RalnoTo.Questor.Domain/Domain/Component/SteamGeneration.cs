namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The steam generation of a facility's utilities; its design heating power is held as data.
	/// </summary>
	public class SteamGeneration
	{
		public double DesignPowerHeating_MW { get; set; }
	}
}
