using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A component with a cost tree.
	/// </summary>
	public interface IQCostEngine
	{
		QCostValue RootCostValue { get; }

		/// <summary>
		/// The cost tree that the component's capital cost summary is made from.
		/// </summary>
		QCostValue CapexCostSummary { get; }
	}
}
