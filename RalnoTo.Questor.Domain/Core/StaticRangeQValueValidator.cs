using System;
using System.Collections.Generic;
using System.Globalization;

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
		/// Checks a value, in the validator's unit, against the limits.
		/// </summary>
		/// <returns>null when the value is allowed, else the message of the limit it breaks.</returns>
		public string Validate(double value)
		{
			foreach (Limit limit in _limits)
			{
				if (limit.Type == LimitType.AbsoluteLowest && !(limit.Value <= value))
				{
					return limit.Message.Replace("#limit#", limit.Value.ToString());
				}
			}
			return null;
		}

		/// <summary>
		/// Fills a message's #limit# and #value# with the limit and the value, each converted from
		/// its own unit to the display unit and followed by that unit's abbreviation.
		/// </summary>
		public static string CreateMessage(string message, QUnitCategoryID category, QUnitID displayUnit, QUnitID valueUnit,
			double value, QUnitID limitUnit, double limit)
		{
			string abbr = displayUnit == QUnitID.eDisplay ? "" : " " + CoreUnitDatabase.GetQUnit(displayUnit).Abbr;
			return message
				.Replace("#limit#", Show(CoreUnitDatabase.Convert(category, limitUnit, displayUnit, limit)) + abbr)
				.Replace("#value#", Show(CoreUnitDatabase.Convert(category, valueUnit, displayUnit, value)) + abbr);
		}

		private static string Show(double value)
		{
			return Maths.RoundSigFig(value, 3).ToString(CultureInfo.InvariantCulture);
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
