namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// One unit of the unit database and its size relative to the default unit of its category.
	/// </summary>
	public class QUnit
	{
		/// <summary>
		/// Stands for "no particular unit" where a unit is asked for.
		/// </summary>
		public const QUnitID NotSpecified = QUnitID.eDisplay;

		internal QUnit(QUnitID id, QUnitCategoryID category, string name, string abbr, double factor)
		{
			ID = id;
			Category = category;
			Name = name;
			Abbr = abbr;
			Factor = factor;
		}

		public QUnitID ID { get; }

		public QUnitCategoryID Category { get; }

		public string Name { get; }

		public string Abbr { get; }

		/// <summary>
		/// How many of the category's default unit make one of this unit.
		/// </summary>
		public double Factor { get; }
	}
}
