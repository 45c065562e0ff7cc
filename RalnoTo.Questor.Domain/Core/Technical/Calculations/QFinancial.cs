using System;

namespace RalnoTo.Questor.Core.Technical.Calculations
{
	/// <summary>
	/// Financial functions that the framework's Financial class lacks.
	/// </summary>
	public static class QFinancial
	{
		/// <summary>
		/// Fixed declining-balance depreciation of one period, as the spreadsheet DB function of a
		/// full first year: the rate 1 - (salvage / cost) ^ (1 / life), rounded to three decimals,
		/// applied to what is left of the cost after the earlier periods.
		/// </summary>
		public static double DB(double cost, double salvage, int life, int period)
		{
			if (cost <= 0 || life <= 0 || period < 1 || period > life)
			{
				return 0;
			}
			double rate = Math.Round(1 - Math.Pow(Math.Max(salvage, 0) / cost, 1.0 / life), 3);
			double bookValue = cost;
			double depreciation = 0;
			for (int p = 1; p <= period; p++)
			{
				depreciation = bookValue * rate;
				bookValue -= depreciation;
			}
			return depreciation;
		}
	}
}
