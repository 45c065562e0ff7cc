namespace RalnoTo.Questor.Core.UnitConversion
{
	/// <summary>
	/// Conversions of gas volume flows between standard and actual conditions.
	/// </summary>
	public static class GasVolumetricFlow
	{
		private const double StandardPressureBara = 1.01325;
		private const double StandardTemperatureK = 288.706; // 60 degF

		/// <summary>
		/// The actual flow at the temperature and pressure of a flow at standard conditions (60 degF,
		/// 1 atm), in the same volume-per-time unit: Q.(Pstd / P).(T / Tstd).Z.
		/// </summary>
		public static double ConvertStandardToActual(double standardFlow, double temperatureDegC, double pressureBara, double compressibility)
		{
			return standardFlow * (StandardPressureBara / pressureBara) * ((temperatureDegC + 273.15) / StandardTemperatureK) * compressibility;
		}
	}
}
