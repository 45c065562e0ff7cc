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
	}
}
