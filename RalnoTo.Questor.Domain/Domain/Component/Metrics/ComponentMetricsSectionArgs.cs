namespace RalnoTo.Questor.Domain.Component.Metrics
{
	/// <summary>
	/// What a component needs from the project to work out its metrics: the currency and the
	/// factors that turn production into barrels of oil equivalent (BOE).
	/// </summary>
	public class ComponentMetricsSectionArgs
	{
		public string CurrencySymbol { get; set; }

		/// <summary>
		/// True for an oil field, false for a gas field.
		/// </summary>
		public bool OilField { get; set; }

		/// <summary>
		/// BOE per barrel of oil.
		/// </summary>
		public double BoeOil { get; set; }

		/// <summary>
		/// BOE per barrel of condensate.
		/// </summary>
		public double BoeCondensate { get; set; }

		/// <summary>
		/// BOE per thousand standard cubic feet of gas.
		/// </summary>
		public double BoeGas { get; set; }
	}
}
