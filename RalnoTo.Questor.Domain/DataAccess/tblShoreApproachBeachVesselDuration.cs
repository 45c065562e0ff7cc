namespace RalnoTo.Questor.DataAccess
{
	/// <summary>
	/// The columns of the beach shore-approach table: the days each vessel spends on a beach
	/// landfall, by the pipe's nominal diameter.
	/// </summary>
	public enum tblShoreApproachBeachVesselDuration
	{
		Diameter = 27103001,
		Barge = 27103002,
		Dredge = 27103003
	}
}
