using System;

namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// Rounding helpers.
	/// </summary>
	public static class Maths
	{
		/// <summary>
		/// The smallest whole number not below the value.
		/// </summary>
		public static int RoundUp(double value)
		{
			return (int)Math.Ceiling(value);
		}

		/// <summary>
		/// The value rounded up to that many decimal places.
		/// </summary>
		public static int RoundUp(double value, int digits)
		{
			double scale = Math.Pow(10, digits);
			return (int)(Math.Ceiling(value * scale) / scale);
		}

		/// <summary>
		/// The value rounded to that many decimal places; negative places round to tens, hundreds
		/// and so on: Round(123456, -2) is 123500.
		/// </summary>
		public static double Round(double value, int digits)
		{
			if (digits >= 0)
			{
				return Math.Round(value, digits, MidpointRounding.AwayFromZero);
			}
			double scale = Math.Pow(10, -digits);
			return Math.Round(value / scale, MidpointRounding.AwayFromZero) * scale;
		}

		/// <summary>
		/// The largest whole number not above the value.
		/// </summary>
		public static int RoundDown(double value)
		{
			return (int)Math.Floor(value);
		}

		/// <summary>
		/// The value rounded to that many significant figures; zero stays zero.
		/// </summary>
		public static double RoundSigFig(double value, int figures)
		{
			if (value == 0)
			{
				return 0;
			}
			double scale = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(value))) + 1 - figures);
			return Math.Round(value / scale) * scale;
		}
	}
}
