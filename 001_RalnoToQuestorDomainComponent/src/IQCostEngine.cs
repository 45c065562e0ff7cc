using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A component with a cost tree.
	/// </summary>
	public interface IQCostEngine
	{
		QCostValue RootCostValue { get; }
	}
}
