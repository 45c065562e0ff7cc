using System;
using System.Collections.Generic;

namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// The units table: every unit with its category and size, and conversion between the units of
	/// one category.
	/// </summary>
	public static class CoreUnitDatabase
	{
		private static readonly Dictionary<QUnitID, QUnit> _units = new Dictionary<QUnitID, QUnit>();
		private static readonly Dictionary<QUnitCategoryID, QUnitCategory> _categories = new Dictionary<QUnitCategoryID, QUnitCategory>();

		static CoreUnitDatabase()
		{
			// The first unit of each category is its default unit.
			Add(QUnitID.m, QUnitCategoryID.Length, "metre", "m", 1.0);
			Add(QUnitID.km, QUnitCategoryID.Length, "kilometre", "km", 1000.0);
			Add(QUnitID.m2, QUnitCategoryID.Area, "square metre", "m2", 1.0);
			Add(QUnitID.tonne, QUnitCategoryID.Mass, "tonne", "te", 1.0);
			Add(QUnitID.Mbbl_per_day, QUnitCategoryID.OilFlowRate, "thousand barrels per day", "Mbbl/d", 1.0);
			Add(QUnitID.man_hours, QUnitCategoryID.Manhours, "man-hours", "mhr", 1.0);
			Add(QUnitID.USDpT, QUnitCategoryID.CostPerMass, "US dollars per tonne", "USD/te", 1.0);
		}

		private static void Add(QUnitID id, QUnitCategoryID category, string name, string abbr, double factor)
		{
			QUnit unit = new QUnit(id, category, name, abbr, factor);
			_units.Add(id, unit);
			if (!_categories.ContainsKey(category))
			{
				_categories.Add(category, new QUnitCategory(category, unit));
			}
		}

		/// <summary>
		/// Returns the category, or null for eNone, which has no units.
		/// </summary>
		public static QUnitCategory GetQUnitCategory(QUnitCategoryID category)
		{
			QUnitCategory result;
			_categories.TryGetValue(category, out result);
			return result;
		}

		/// <summary>
		/// The unit of that id; an id the table lacks is refused.
		/// </summary>
		public static QUnit GetQUnit(QUnitID id)
		{
			QUnit unit;
			if (!_units.TryGetValue(id, out unit))
			{
				throw new ArgumentException("Unit " + id + " is not in the units table.");
			}
			return unit;
		}

		/// <summary>
		/// Converts a value of the category from one unit to another. eDisplay on either side
		/// leaves the value as it stands; a unit of another category is refused.
		/// </summary>
		public static double Convert(QUnitCategoryID category, QUnitID from, QUnitID to, double value)
		{
			if (from == to || from == QUnitID.eDisplay || to == QUnitID.eDisplay)
			{
				return value;
			}
			QUnit fromUnit = GetUnit(category, from);
			QUnit toUnit = GetUnit(category, to);
			return value * fromUnit.Factor / toUnit.Factor;
		}

		private static QUnit GetUnit(QUnitCategoryID category, QUnitID id)
		{
			QUnit unit = GetQUnit(id);
			if (unit.Category != category)
			{
				throw new ArgumentException("Unit " + id + " is not a unit of category " + category + ".");
			}
			return unit;
		}
	}
}
