using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The share of the produced gas that is sold.
	/// </summary>
	public static class SalesGasFactor
	{
		/// <summary>
		/// One less the share lost to shrinkage, fuel and flare, which the global technical
		/// database gives for the gas of an oil field (MainProduct true) and of a gas field.
		/// </summary>
		public static double Calculate(ProductionProfile profile)
		{
			DataItem loss = profile.Properties["MainProduct"].ToBoolean() ? DataItem.SalesGasLossAssociatedGas : DataItem.SalesGasLossNonAssociatedGas;
			return 1.0 - JetDBReader.TechnicalGlobal.GetItem(loss, QUnitID.percent) / 100.0;
		}
	}
}
