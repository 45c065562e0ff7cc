using FarPoint.CalcEngine;

namespace RalnoTo.Questor.Domain.Opex
{
	/// <summary>
	/// Spread's CalcEngine-related helper
	/// </summary>
	internal static class CalcHelper
	{
		/// <summary>
		/// The Spread engine's maximum count of argument.
		/// </summary>
		public const int MAX_ARGS = 30;

		/// <summary>
		/// An argument counts as present only when its index lies within the passed array.
		/// </summary>
		public static bool ArgumentExists(object[] args, int index) => index < args.Length;
	}
}
