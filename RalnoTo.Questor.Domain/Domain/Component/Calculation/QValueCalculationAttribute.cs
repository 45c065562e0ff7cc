using System;

namespace RalnoTo.Questor.Domain.Component.Calculation
{
	/// <summary>
	/// Marks a method that calculates the property named first; it runs again when any of the
	/// named properties is recalculated.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class QValueCalculationAttribute : Attribute
	{
		public QValueCalculationAttribute(params string[] names)
		{
			Names = names;
		}

		public string[] Names { get; }
	}
}
