using System;

namespace RalnoTo.Questor.Core.Technical.Calculations
{
	/// <summary>
	/// Finds where a function of one number comes to zero.
	/// </summary>
	public static class GoalSeek
	{
		/// <summary>
		/// Newton steps from the guess, with the slope taken over a small step, until the function
		/// is within the tolerance of zero or maxLoops steps are done. A straight line is solved
		/// in one step. A flat function leaves the guess as it is.
		/// </summary>
		public static double Execute(Func<double, double> function, double guess, double tolerance, int maxLoops)
		{
			double x = guess;
			for (int loop = 0; loop < maxLoops; loop++)
			{
				double y = function(x);
				if (Math.Abs(y) <= tolerance)
				{
					break;
				}
				double step = Math.Max(Math.Abs(x) * 1e-6, 1e-6);
				double slope = (function(x + step) - y) / step;
				if (slope == 0)
				{
					break;
				}
				x -= y / slope;
			}
			return x;
		}
	}
}
