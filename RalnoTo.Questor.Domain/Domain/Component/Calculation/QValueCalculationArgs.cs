using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component.Calculation
{
	/// <summary>
	/// The arguments of one run of a calculation method.
	/// </summary>
	internal class QValueCalculationArgs<TAdapter> : IQValueCalculationArgs<TAdapter>
	{
		public QValueCalculationArgs(TAdapter adapter, QValue result)
		{
			Adapter = adapter;
			Result = result;
		}

		public TAdapter Adapter { get; }

		public QValue Result { get; }
	}
}
