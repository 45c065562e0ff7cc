namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// The unit categories of the process calculations under their long names.
	/// </summary>
	public static class QUnitCategoryIDs
	{
		public const QUnitCategoryID None = QUnitCategoryID.eNone;
		public const QUnitCategoryID Mass = QUnitCategoryID.Mass;
		public const QUnitCategoryID Area = QUnitCategoryID.Area;
		public const QUnitCategoryID Power = QUnitCategoryID.Power;
		public const QUnitCategoryID GasFlow = QUnitCategoryID.GasFlow;
		public const QUnitCategoryID Pressure = QUnitCategoryID.Pressure;
		public const QUnitCategoryID Temperature = QUnitCategoryID.Temperature;
		public const QUnitCategoryID MassFlow = QUnitCategoryID.MassFlow;
		public const QUnitCategoryID Concentration = QUnitCategoryID.Concentration;
		/// <summary>
		/// Parts per million are a concentration.
		/// </summary>
		public const QUnitCategoryID PartsPerMillion = QUnitCategoryID.Concentration;
		public const QUnitCategoryID Density = QUnitCategoryID.Density;
	}
}
