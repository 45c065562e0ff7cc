/*
 * Gives the QUnitID values long names for the process calculations. Each constant is the same enum
 * value as its short form, so either spelling compares equal and converts alike.
 */
namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// The units of the process calculations under their long names.
	/// </summary>
	public static class QUnitIDs
	{
		/// <summary>
		/// None is eDisplay itself, so a test for QUnitID.eDisplay also matches None.
		/// </summary>
		public const QUnitID None = QUnitID.eDisplay;
		public const QUnitID TonnesMass = QUnitID.tonne;
		public const QUnitID SquareMetres = QUnitID.m2;
		public const QUnitID TonnesPerDay = QUnitID.tonne_per_day;
		public const QUnitID Kilowatts = QUnitID.kW;
		public const QUnitID MMSCFD = QUnitID.MMscfd;
		public const QUnitID BarAbsolute = QUnitID.bara;
		public const QUnitID Celsius = QUnitID.degC;
		public const QUnitID PartsPerMillion = QUnitID.ppm;
		public const QUnitID PerCent = QUnitID.percent;
		public const QUnitID Sg = QUnitID.Sg;
	}
}
