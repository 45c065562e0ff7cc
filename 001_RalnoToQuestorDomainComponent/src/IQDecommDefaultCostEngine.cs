namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A component whose decommissioning is costed from the default shares of its capex.
	/// </summary>
	public interface IQDecommDefaultCostEngine
	{
	}
}
