namespace RalnoTo.Questor.DataAccess
{
	/// <summary>
	/// The columns of the offshore wind farm turbine cost table of that name: the turbine size
	/// band and the costs per turbine of its nacelle, rotor and tower.
	/// </summary>
	public enum tabOXWFCorrective
	{
		TurbineSizeMW = 1209301,
		NacelleCostPerUnit = 1209302,
		RotorCostPerUnit = 1209303,
		TowerCostPerUnit = 1209304
	}
}
