using System;

namespace RalnoTo.Questor.Core.Technical
{
	/// <summary>
	/// Design rules for the vessels of a gas processing train.
	/// </summary>
	public static class GasProcessingDesign
	{
		private const double SoudersBrownFactor = 0.107; // m/s, vertical vessel with mesh pad
		private const double LengthToDiameter = 3d;
		private const double AllowableStressMPa = 138d; // carbon steel
		private const double CorrosionAllowanceM = 0.003;
		private const double SteelDensity = 7850d; // kg/m3
		private const double AccessWidthM = 1.5;

		/// <summary>
		/// The design pressure of a vessel: 10 % above the operating pressure, and at least 1.7 bar
		/// above it.
		/// </summary>
		public static double DesignPressure(double operatingPressureBar)
		{
			return Math.Max(operatingPressureBar * 1.1, operatingPressureBar + 1.7);
		}

		/// <summary>
		/// Sizes a vertical gas-liquid separator and returns its weight in tonnes. The diameter
		/// keeps the gas below the Souders-Brown velocity, the height is three diameters, the wall
		/// holds the design pressure (thin shell, with a 3 mm corrosion allowance) and nozzles,
		/// internals and skirt add half the shell and heads again. The plot area leaves 1.5 m of
		/// access all round.
		/// </summary>
		/// <param name="actualFlowM3PerS">actual gas flow, m3/s</param>
		/// <param name="liquidDensity">liquid density, kg/m3</param>
		/// <param name="gasDensity">gas density, kg/m3</param>
		/// <param name="designPressureBar">design pressure, bar</param>
		/// <param name="length">height, m</param>
		/// <param name="diameter">diameter, m</param>
		/// <param name="area">plot area, m2</param>
		public static double VesselWeight(double actualFlowM3PerS, double liquidDensity, double gasDensity, double designPressureBar,
			out double length, out double diameter, out double area)
		{
			double maximumVelocity = SoudersBrownFactor * Math.Sqrt((liquidDensity - gasDensity) / gasDensity);
			diameter = Math.Sqrt(4d * actualFlowM3PerS / maximumVelocity / Math.PI);
			length = LengthToDiameter * diameter;

			double pressureMPa = designPressureBar / 10d;
			double wall = pressureMPa * diameter / 2d / (AllowableStressMPa - 0.6 * pressureMPa) + CorrosionAllowanceM;
			// shell plus two 2:1 elliptical heads
			double steelArea = Math.PI * diameter * length + 2d * 1.09 * diameter * diameter;

			area = Math.Pow(diameter + 2d * AccessWidthM, 2d);
			return steelArea * wall * SteelDensity / 1000d * 1.5;
		}
	}
}
