using System;

namespace RalnoTo.Questor.Core.Technical
{
	/// <summary>
	/// The compressibility factor (Z) of a natural gas.
	/// </summary>
	public static class GasHCCompressibility
	{
		/// <summary>
		/// Z from the gas's pseudo-critical point: Sutton's relation in the gas gravity, corrected
		/// for CO2, H2S and N2 (Carr, Kobayashi and Burrows), then Papay's explicit relation in the
		/// reduced temperature and pressure.
		/// </summary>
		/// <param name="molWeight">molecular weight of the gas, kg/kmol</param>
		/// <param name="temperatureDegC">temperature, degC</param>
		/// <param name="pressureBara">pressure, bara</param>
		/// <param name="co2Fraction">CO2 mole fraction (0 to 1)</param>
		/// <param name="n2Fraction">N2 mole fraction (0 to 1)</param>
		/// <param name="h2sFraction">H2S mole fraction (0 to 1)</param>
		public static double Calculate(double molWeight, double temperatureDegC, double pressureBara,
			double co2Fraction, double n2Fraction, double h2sFraction)
		{
			double gravity = molWeight / 28.97;
			// pseudo-critical pressure in psia and temperature in degR
			double pressureCritical = 756.8 - 131.07 * gravity - 3.6 * gravity * gravity
				+ 440d * co2Fraction + 600d * h2sFraction - 170d * n2Fraction;
			double temperatureCritical = 169.2 + 349.5 * gravity - 74.0 * gravity * gravity
				- 80d * co2Fraction + 130d * h2sFraction - 250d * n2Fraction;

			double temperatureReduced = (temperatureDegC + 273.15) * 1.8 / temperatureCritical;
			double pressureReduced = pressureBara * 14.5038 / pressureCritical;

			return 1d - 3.52 * pressureReduced / Math.Pow(10d, 0.9813 * temperatureReduced)
				+ 0.274 * pressureReduced * pressureReduced / Math.Pow(10d, 0.8157 * temperatureReduced);
		}
	}
}
