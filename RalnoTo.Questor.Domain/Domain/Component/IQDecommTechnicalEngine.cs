using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A component with technical properties of its decommissioning that it calculates.
	/// </summary>
	public interface IQDecommTechnicalEngine
	{
		QProperties Properties { get; }

		void Calculate();
	}
}
