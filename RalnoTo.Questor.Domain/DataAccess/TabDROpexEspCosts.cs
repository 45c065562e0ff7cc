namespace RalnoTo.Questor.DataAccess
{
	/// <summary>
	/// The columns of the table of electric submersible pump costs by motor power.
	/// </summary>
	public enum TabDROpexEspCosts
	{
		ESPPower = 1207201,
		ESPCost = 1207202
	}
}
