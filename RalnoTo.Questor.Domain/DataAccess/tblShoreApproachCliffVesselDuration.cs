namespace RalnoTo.Questor.DataAccess
{
	/// <summary>
	/// The columns of the cliff shore-approach table: the days each vessel spends on a cliff
	/// landfall, by the pipe's nominal diameter.
	/// </summary>
	public enum tblShoreApproachCliffVesselDuration
	{
		Diameter = 27104001,
		Barge = 27104002,
		Dredge = 27104003
	}
}
