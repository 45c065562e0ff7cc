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
		/// <summary>
		/// The floating substructures, which carry a topside as a jacket or a gravity base does.
		/// </summary>
		FPSO,
		Semisub,
		CylindricalHull,
		SparBuoy,
		TLP,
		Barge,
		/// <summary>
		/// A bridge between two platforms.
		/// </summary>
		BridgeLink,
		/// <summary>
		/// Where the field's streams come in from, or go out to, outside the project, and where an
		/// offshore line comes ashore.
		/// </summary>
		SourceOffshore,
		SinkOffshore,
		SourceOnshore,
		SinkOnshore,
		Landfall,
		/// <summary>
		/// Types of other schematics that the window's link and tree rules name; no component of
		/// this program has them.
		/// </summary>
		Template,
		Reservoir,
		NitrogenSource,
		Manifold,
		ManifoldOnshore,
		Junction,
		WellHead,
		InjectionWell,
		WaterSource,
		WaterInjectionWell,
		SeismicObstructionQuestor,
		DP,
		GasSource,
		SourceWFOffshore,
		Carbonators,
		ESP,
		IClean,
		Purisol,
		MDEA,
		StorageTank,
		WellSite,
		OSPCable,
		BoosterPumps,
		FlexPipe,
		NaturalPipe,
		OSPipeline,
		S3000ATED,
		S3000ATDD,
		Satellite,
		S7000AOGPTS,
		S7000MPPTS,
		SRGU,
		Gastech,
		STORAGECAVERN,
		OffshoreDrilling = Drilling,
		Platform = Topside,
		QTWellpadGroup = WellpadGroup,
		ctWindFarmOffshore = WindFarmOffshore,
		// Other spellings the window uses, one file or another.
		TOPSIDES = Topside,
		MetaSubstructure = Topside,
		JACKET = Jacket,
		GravityBasedSystem = GBS,
		MonoHull = FPSO,
		Topsides = FPSO,
		Cylindrical = CylindricalHull,
		CYLINDRICALHULL = CylindricalHull,
		SEMISUB = Semisub,
		SemiSubmersible = Semisub,
		SeaPipeline = Semisub,
		SUBSTRUCTURE = SparBuoy,
		TensionLegPlatform = TLP,
		Vessel = Barge,
		DRILLING = Drilling,
		DrillingOffshore = Drilling,
		DrillingCentre = Drilling,
		SUBSEA = Subsea,
		OFFSHORELOADING = OffshoreLoading,
		WINDFARM = WindFarmOffshore,
		OffshoreWindFarm = WindFarmOffshore,
		USERDEFINED = UserDefined,
		UserDefinedOffshore = UserDefined,
		BRIDGELINK = BridgeLink,
		PIPELINE = Pipeline,
		PowerCable = PowerCableOffshore,
		SPARBUOY = PowerCableOffshore,
		SINK = SinkOffshore,
		SeaPowerCable = SinkOffshore,
		COMPONENT = SourceOffshore,
		LandPipeline = SourceOffshore,
		DATACOMMUNICATION = Landfall,
		DRILLINGONSHORE = DrillingOnshore,
		WellPad = DrillingOnshore,
		WELLPADGROUP = WellpadGroup,
		WellGroup = WellpadGroup,
		OnshoreWindFarm = WellpadGroup,
		PRODUCTIONFACILITY = ProductionFacility,
		ProductionFaclities = ProductionFacility,
		NaturalGasProcessing = ProductionFacility,
		PRODEQUIPMENT = UserDefinedOnshore,
		Storage = Terminal,
		SINKEQUIPMENT = Terminal,
		INFRASTRUCTURE = Infrastructure,
		GasInjector = Infrastructure,
		PowerCableOnshore = Infrastructure,
		SINKONSHORE = SinkOnshore,
		SKN = SinkOnshore,
		STORAGESMALL = SourceOnshore,
		PIPELINEONSHORE = PipelineOnshore,
		LNGREGAS = LngRegasOnshore,
		LngRegas = LngRegasOnshore,
		LNGLiquefactionOnshore = LngLiquefactionOnshore,
		LngLiquefaction = LngLiquefactionOnshore,
		LNGLIQFN = LngLiquefactionOnshore
	}
}
