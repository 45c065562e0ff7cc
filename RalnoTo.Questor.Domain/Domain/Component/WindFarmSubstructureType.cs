namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// What the turbines of a wind farm stand on.
	/// </summary>
	public enum WindFarmSubstructureType
	{
		Monopile,
		Jacket
	}
}
