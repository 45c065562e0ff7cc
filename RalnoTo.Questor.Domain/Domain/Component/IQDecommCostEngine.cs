using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A component with a decommissioning cost tree of its own.
	/// </summary>
	public interface IQDecommCostEngine
	{
		QCostValue RootCostValue { get; }

		void Calculate();
	}
}
