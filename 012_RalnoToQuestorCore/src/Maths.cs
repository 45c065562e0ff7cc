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
		/// The largest whole number not above the value.
		/// </summary>
		public static int RoundDown(double value)
		{
			return (int)Math.Floor(value);
		}
	}
}
