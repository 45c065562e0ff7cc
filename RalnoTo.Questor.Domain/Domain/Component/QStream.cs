namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A process stream as it enters a unit: its flow, conditions and composition.
	/// </summary>
	public class QStream
	{
		/// <summary>
		/// Gas and gas-equivalent flow, MMscf/d.
		/// </summary>
		public double GasEquivalentFlowMMScfperDay { get; set; }

		/// <summary>
		/// bara
		/// </summary>
		public double Pressure { get; set; }

		/// <summary>
		/// degC
		/// </summary>
		public double Temperature { get; set; }

		/// <summary>
		/// Molecular weight of the whole stream, kg/kmol.
		/// </summary>
		public double TotalMW { get; set; }

		public double H2Sppm { get; set; }

		public double CO2Percentage { get; set; }

		/// <summary>
		/// Specific gravity of the liquid.
		/// </summary>
		public double LiquidDensity { get; set; }
	}
}
