namespace RalnoTo.Questor.Core.Technical
{
	/// <summary>
	/// The density of a natural gas.
	/// </summary>
	public static class GasHCDensity
	{
		private const double GasConstant = 8314.46; // J/(kmol.K)

		/// <summary>
		/// The real-gas density in kg/m3, P.MW / (Z.R.T), with Z from GasHCCompressibility; the
		/// arguments are those of GasHCCompressibility.Calculate.
		/// </summary>
		public static double Calculate(double molWeight, double temperatureDegC, double pressureBara,
			double co2Fraction, double n2Fraction, double h2sFraction)
		{
			double z = GasHCCompressibility.Calculate(molWeight, temperatureDegC, pressureBara, co2Fraction, n2Fraction, h2sFraction);
			return pressureBara * 1e5 * molWeight / (z * GasConstant * (temperatureDegC + 273.15));
		}
	}
}
