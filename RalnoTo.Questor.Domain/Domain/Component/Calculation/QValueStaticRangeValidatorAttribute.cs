using System;
using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component.Calculation
{
	/// <summary>
	/// Gives a declared property a lowest allowed value, in the given unit.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class QValueStaticRangeValidatorAttribute : Attribute
	{
		public QValueStaticRangeValidatorAttribute(QUnitID unit, double limit, string message)
		{
			Unit = unit;
			Limit = limit;
			Message = message;
		}

		public QUnitID Unit { get; }

		public double Limit { get; }

		/// <summary>
		/// The message when the limit is broken; #limit# stands for the limit.
		/// </summary>
		public string Message { get; }
	}
}
