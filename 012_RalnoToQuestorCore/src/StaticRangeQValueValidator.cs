using System;
using System.Collections.Generic;

namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// Fixed limits on a value, given in the validator's own unit.
	/// </summary>
	public class StaticRangeQValueValidator
	{
		public enum LimitType
		{
			/// <summary>
			/// The lowest value allowed.
			/// </summary>
			AbsoluteLowest
		}

		public enum ComparisonType
		{
			/// <summary>
			/// The value is allowed when the limit is less than or equal to it.
			/// </summary>
			LessThanEqualTo
		}

		private class Limit
		{
			public LimitType Type;
			public QValueStatusLevel Level;
			public ComparisonType Comparison;
			public double Value;
			public string Message;
		}

		private readonly List<Limit> _limits = new List<Limit>();

		public StaticRangeQValueValidator(QUnitID unit)
		{
			Unit = unit;
		}

		/// <summary>
		/// The unit the limits are given in.
		/// </summary>
		public QUnitID Unit { get; }

		/// <summary>
		/// Adds a limit; the message may hold #limit# for the limit's value.
		/// </summary>
		public void AddLimit(LimitType type, QValueStatusLevel level, ComparisonType comparison, double limit, string message)
		{
			_limits.Add(new Limit { Type = type, Level = level, Comparison = comparison, Value = limit, Message = message });
		}

		/// <summary>
		/// Brings a value, in the validator's unit, within the lowest limits.
		/// </summary>
		internal double Clamp(double value)
		{
			foreach (Limit limit in _limits)
			{
				if (limit.Type == LimitType.AbsoluteLowest)
				{
					value = Math.Max(value, limit.Value);
				}
			}
			return value;
		}
	}
}
