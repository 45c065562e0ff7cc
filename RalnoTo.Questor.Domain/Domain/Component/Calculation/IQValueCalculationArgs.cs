using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component.Calculation
{
	/// <summary>
	/// What a calculation method gets: the component's adapter and the value it calculates.
	/// </summary>
	public interface IQValueCalculationArgs<TAdapter>
	{
		TAdapter Adapter { get; }

		QValue Result { get; }
	}
}
