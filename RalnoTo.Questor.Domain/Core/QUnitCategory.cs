namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// A unit category and the unit its values are held in.
	/// </summary>
	public class QUnitCategory
	{
		/// <summary>
		/// Stands for "no unit category" where a category is asked for.
		/// </summary>
		public const QUnitCategoryID NotSpecified = QUnitCategoryID.eNone;

		internal QUnitCategory(QUnitCategoryID id, QUnit defaultQUnit)
		{
			ID = id;
			DefaultQUnit = defaultQUnit;
		}

		public QUnitCategoryID ID { get; }

		/// <summary>
		/// The unit a value of this category is held in; conversions go through it.
		/// </summary>
		public QUnit DefaultQUnit { get; }

		/// <summary>
		/// The unit of that id; a unit of another category is refused.
		/// </summary>
		public QUnit GetQUnit(QUnitID id)
		{
			return CoreUnitDatabase.GetUnit(ID, id);
		}

		/// <summary>
		/// Converts a value of this category from one unit to another.
		/// </summary>
		public double Convert(QUnitID from, QUnitID to, double value)
		{
			return CoreUnitDatabase.Convert(ID, from, to, value);
		}

		/// <summary>
		/// Converts a rate per unit of this category, such as a cost per barrel, from a rate per
		/// one unit to a rate per the other: 10 per barrel is about 62.9 per cubic metre.
		/// </summary>
		public double ConvertUnitRate(QUnitID from, QUnitID to, double rate)
		{
			return rate * CoreUnitDatabase.Convert(ID, to, from, 1.0);
		}
	}
}
