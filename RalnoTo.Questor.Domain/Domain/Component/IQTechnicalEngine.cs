using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A component with technical properties that it calculates.
	/// </summary>
	public interface IQTechnicalEngine
	{
		QProperties Properties { get; set; }

		void Calculate();
	}
}
