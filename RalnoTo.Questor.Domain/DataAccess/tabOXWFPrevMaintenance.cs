namespace RalnoTo.Questor.DataAccess
{
	/// <summary>
	/// The columns of the offshore wind farm turbine cost table of that name: the turbine size
	/// band and the costs per turbine of its nacelle, rotor and tower.
	/// </summary>
	public enum tabOXWFPrevMaintenance
	{
		TurbineSizeMW = 1209201,
		NacelleCostPerUnit = 1209202,
		RotorCostPerUnit = 1209203,
		TowerCostPerUnit = 1209204
	}
}
