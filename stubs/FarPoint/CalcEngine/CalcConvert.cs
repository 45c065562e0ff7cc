// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
using System;
using System.Globalization;

namespace FarPoint.CalcEngine
{
	/// <summary>
	/// Conversions that custom functions apply to their arguments.
	/// </summary>
	public static class CalcConvert
	{
		/// <summary>
		/// A reference or array gives its first value; numbers are truncated, booleans give 1 or 0,
		/// blanks 0 and numeric text its number.
		/// </summary>
		public static int ToInt(object o)
		{
			double d;
			if (!Evaluator.TryToNumber(Evaluator.First(o), out d))
			{
				throw new InvalidCastException("Not a number: " + Convert.ToString(o, CultureInfo.InvariantCulture));
			}
			return (int)Math.Truncate(d);
		}
	}
}
