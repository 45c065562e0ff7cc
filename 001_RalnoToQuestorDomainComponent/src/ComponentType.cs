namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The type of a component. The name of each member is also the key of that type's defaults.
	/// </summary>
	public enum ComponentType
	{
		/// <summary>
		/// Not one of the types below, such as a sub-component.
		/// </summary>
		None = 0,
		Topside,
		Pipeline,
		OffshoreLoading,
		UserDefined,
		ProductionFacility,
		Terminal,
		WellpadGroup,
		Wellpad,
		LngRegasOnshore,
		Infrastructure,
		UserDefinedOnshore,
		PipelineOnshore,
		/// <summary>
		/// The process units of onshore facilities, which onshore pipelines link.
		/// </summary>
		GasProcessing,
		GasTreating,
		OilProcessing,
		LNG,
		NaturalGasLiquids,
		OilRefining,
		OilExport,
		ProductExport,
		WaterInjection,
		/// <summary>
		/// The types the OPEX sheets count; other spellings of a type are aliases.
		/// </summary>
		Jacket,
		GBS,
		Subsea,
		Drilling,
		DrillingOnshore,
		PowerCableOffshore,
		WindFarmOffshore,
		FixedPlatform,
		ArcticFPSO,
		LngLiquefactionOnshore,
		OffshoreDrilling = Drilling,
		Platform = Topside,
		QTWellpadGroup = WellpadGroup,
		ctWindFarmOffshore = WindFarmOffshore
	}
}
