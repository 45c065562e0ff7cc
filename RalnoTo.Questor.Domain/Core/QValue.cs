using System;
using System.Globalization;

namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// One named value of a component or project: a number, flag or text, held in the default unit
	/// of its unit category and read in any unit of that category. A value is null until parsed.
	/// A locked value holds what the user entered: parsing leaves it as it is, so calculations do
	/// not overwrite it, and only resetting it to null clears it.
	/// </summary>
	public class QValue
	{
		#region variables
		private double _number;
		private string _text;
		private bool _isNull = true;
		private double[] _yearly;
		#endregion

		public QValue(string name, QValueType type, QUnitCategoryID category)
		{
			Name = name;
			DisplayName = name;
			Type = type;
			Category = category;
		}

		#region properties
		public string Name { get; }

		public string DisplayName { get; set; }

		/// <summary>
		/// What the value is, told to the user.
		/// </summary>
		public string Description { get; set; }

		public QValueType Type { get; }

		public QUnitCategoryID Category { get; }

		/// <summary>
		/// The unit category of the value, with its units.
		/// </summary>
		public QUnitCategory QUnitCategory
		{
			get { return CoreUnitDatabase.GetQUnitCategory(Category); }
		}

		/// <summary>
		/// True for a value that holds text.
		/// </summary>
		public bool IsText
		{
			get { return Type == QValueType.Text; }
		}

		public bool IsNull
		{
			get { return _isNull; }
		}

		public bool IsLocked { get; set; }

		public StaticRangeQValueValidator Validator { get; set; }

		/// <summary>
		/// The values an enumerated value may hold, each with its text; null for other values.
		/// </summary>
		public QValueEnumOption[] EnumOptions { get; internal set; }
		#endregion

		#region parse
		public void Parse(double value)
		{
			Parse(value, QUnitID.eDisplay);
		}

		/// <summary>
		/// Sets the value given in the unit; a locked value keeps what it holds.
		/// </summary>
		public void Parse(double value, QUnitID unit)
		{
			if (IsLocked)
			{
				return;
			}
			_number = CoreUnitDatabase.Convert(Category, unit, DefaultUnit, value);
			_text = null;
			_isNull = false;
		}

		public void Parse(int value)
		{
			Parse((double)value);
		}

		public void Parse(bool value)
		{
			Parse(value ? 1.0 : 0.0);
		}

		/// <summary>
		/// Sets a text value; a locked value keeps what it holds.
		/// </summary>
		public void Parse(string value)
		{
			if (IsLocked)
			{
				return;
			}
			_text = value;
			_isNull = false;
		}

		/// <summary>
		/// A copy of the value, with its lock, that changes without changing this one.
		/// </summary>
		public QValue Clone()
		{
			QValue clone = (QValue)MemberwiseClone();
			clone._yearly = _yearly == null ? null : (double[])_yearly.Clone();
			return clone;
		}

		/// <summary>
		/// Sets a text value even where it is locked; the lock stays.
		/// </summary>
		public void ForceParse(string value)
		{
			_text = value;
			_isNull = false;
		}

		public void ParseWithinLimits(double value)
		{
			ParseWithinLimits(value, QUnitID.eDisplay);
		}

		/// <summary>
		/// Sets the value given in the unit, first brought within the validator's limits.
		/// </summary>
		public void ParseWithinLimits(double value, QUnitID unit)
		{
			if (Validator != null)
			{
				value = CoreUnitDatabase.Convert(Category, unit, Validator.Unit, value);
				unit = Validator.Unit;
				value = Validator.Clamp(value);
			}
			Parse(value, unit);
		}

		/// <summary>
		/// Sets a value of one number a year, given in the unit; a locked value keeps what it
		/// holds.
		/// </summary>
		public void Parse(double[] values, QUnitID unit)
		{
			if (IsLocked)
			{
				return;
			}
			_yearly = new double[values.Length];
			for (int i = 0; i < values.Length; i++)
			{
				_yearly[i] = CoreUnitDatabase.Convert(Category, unit, DefaultUnit, values[i]);
			}
			_isNull = false;
		}

		/// <summary>
		/// Clears the value and its lock.
		/// </summary>
		public void ResetToNull()
		{
			_number = 0;
			_text = null;
			_yearly = null;
			_isNull = true;
			IsLocked = false;
		}
		#endregion

		#region read
		/// <summary>
		/// The number in the default unit; a null value reads 0.
		/// </summary>
		public double ToDouble()
		{
			return _number;
		}

		public double ToDouble(QUnitID unit)
		{
			return CoreUnitDatabase.Convert(Category, DefaultUnit, unit, _number);
		}

		/// <summary>
		/// The number in the unit of that id.
		/// </summary>
		public double ToDouble(ulong unit)
		{
			return ToDouble((QUnitID)unit);
		}

		/// <summary>
		/// The yearly numbers in the default unit, one a year; a value without them has none.
		/// </summary>
		public double[] ToArray()
		{
			return ToArray(DefaultUnit);
		}

		public double[] ToArray(QUnitID unit)
		{
			double[] values = new double[_yearly == null ? 0 : _yearly.Length];
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = CoreUnitDatabase.Convert(Category, DefaultUnit, unit, _yearly[i]);
			}
			return values;
		}

		public double[] ToArray(ulong unit)
		{
			return ToArray((QUnitID)unit);
		}

		public double ToDouble(QPrecision precision, QUnitID unit)
		{
			return precision.Round(ToDouble(unit));
		}

		public int ToInt()
		{
			return (int)Math.Round(_number);
		}

		public bool ToBoolean()
		{
			return _number != 0;
		}

		public override string ToString()
		{
			if (_isNull)
			{
				return string.Empty;
			}
			if (Type == QValueType.Text)
			{
				return _text;
			}
			if (Type == QValueType.Boolean)
			{
				return ToBoolean().ToString();
			}
			return _number.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The value as text, followed by the abbreviation of its unit when withUnit is true and
		/// the value has one.
		/// </summary>
		public string ToString(bool withUnit)
		{
			string text = ToString();
			return withUnit && DefaultUnit != QUnitID.eDisplay ? text + " " + CoreUnitDatabase.GetQUnit(DefaultUnit).Abbr : text;
		}
		#endregion

		private QUnitID DefaultUnit
		{
			get
			{
				QUnitCategory category = CoreUnitDatabase.GetQUnitCategory(Category);
				return category == null ? QUnitID.eDisplay : category.DefaultQUnit.ID;
			}
		}
	}
}
