using System;

namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// The precision a value is read with.
	/// </summary>
	public class QPrecision
	{
		public QPrecision(QPrecisionType type, int places)
		{
			Type = type;
			Places = places;
		}

		public QPrecisionType Type { get; }

		public int Places { get; }

		/// <summary>
		/// The value rounded to the number of decimal places, or of significant figures.
		/// </summary>
		public double Round(double value)
		{
			if (Type != QPrecisionType.SignificantFigures)
			{
				return Math.Round(value, Places);
			}
			if (value == 0)
			{
				return 0;
			}
			int decimals = Places - 1 - (int)Math.Floor(Math.Log10(Math.Abs(value)));
			if (decimals >= 0)
			{
				return Math.Round(value, Math.Min(decimals, 15));
			}
			double scale = Math.Pow(10, -decimals);
			return Math.Round(value / scale) * scale;
		}
	}
}
