using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A component whose decommissioning is costed from the default shares of its capex.
	/// </summary>
	public interface IQDecommDefaultCostEngine
	{
		/// <summary>
		/// The capex whose default shares are spent on decommissioning.
		/// </summary>
		QCostValue RootCostValue { get; }
	}
}
