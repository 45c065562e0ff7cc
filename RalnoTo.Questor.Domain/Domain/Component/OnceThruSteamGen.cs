namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The once-through steam generation of a facility; the electric power it can recover is held
	/// as data.
	/// </summary>
	public class OnceThruSteamGen
	{
		public double TotalRecoverableElectricalPower_MW { get; set; }
	}
}
