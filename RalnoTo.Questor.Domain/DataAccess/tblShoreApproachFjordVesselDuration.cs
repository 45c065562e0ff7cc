namespace RalnoTo.Questor.DataAccess
{
	/// <summary>
	/// The columns of the fjord shore-approach table: the days each vessel spends on a fjord
	/// landfall, by the pipe's nominal diameter.
	/// </summary>
	public enum tblShoreApproachFjordVesselDuration
	{
		Diameter = 27105001,
		Barge = 27105002,
		Dredge = 27105003
	}
}
