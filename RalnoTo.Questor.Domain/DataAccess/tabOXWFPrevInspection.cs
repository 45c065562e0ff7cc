namespace RalnoTo.Questor.DataAccess
{
	/// <summary>
	/// The columns of the offshore wind farm turbine cost table of that name: the turbine size
	/// band and the costs per turbine of its nacelle, rotor and tower.
	/// </summary>
	public enum tabOXWFPrevInspection
	{
		TurbineSizeMW = 1209101,
		NacelleCostPerUnit = 1209102,
		RotorCostPerUnit = 1209103,
		TowerCostPerUnit = 1209104
	}
}
