namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// Identifies a unit category; a value converts only between units of its own category.
	/// </summary>
	public enum QUnitCategoryID
	{
		/// <summary>
		/// No unit: the value is a plain number.
		/// </summary>
		eNone = 0,
		Length = 1,
		LENGTH = Length,
		Area = 2,
		eArea = Area,
		Mass = 3,
		OilFlowRate = 4,
		Manhours = 5,
		CostPerMass = 6,
		Time = 7,
		/// <summary>
		/// Day rates.
		/// </summary>
		USD_DAY = 8,
		/// <summary>
		/// Nominal pipe diameters: lengths, held in inches.
		/// </summary>
		QVT_NominalMetricPipeDiameter = 9,
		DimensionlessLength = QVT_NominalMetricPipeDiameter,
		VesselSpeed = 10,
		/// <summary>
		/// Pipeline lengths: lengths, held in kilometres.
		/// </summary>
		PipelineLength = 11,
		GasFlow = 12,
		Pressure = 13,
		Temperature = 14,
		Power = 15,
		MassFlow = 16,
		/// <summary>
		/// Shares of a mixture: per cent and parts per million.
		/// </summary>
		Concentration = 17,
		Density = 18,

		// The categories the OPEX sheets name. A spelling of a category is an alias; a category
		// that shows the units of another in its own default unit has its own number.
		Distance = Length,
		QT_GEOGRAPHIC_DISTANCE = Length,
		Long = Length,
		Dimension = Length,
		Diameter = Length,
		Areasmall = Area,
		SizeAreaCategoryID = Area,
		Tonnage = Mass,
		LiquidMass = Mass,
		Onshore = Mass,
		VolumeFlowInDayRate = OilFlowRate,
		Rate = OilFlowRate,
		Rate1 = OilFlowRate,
		LiquidRate = OilFlowRate,
		Flowrate = OilFlowRate,
		VolumeFlow = OilFlowRate,
		VolumeFlowLiquid = OilFlowRate,
		ProfileGasRateFrac = OilFlowRate,
		Liquid = OilFlowRate,
		Period = Time,
		Speed = VesselSpeed,
		VELOCITY = VesselSpeed,
		Derived_RateOfSpeed = VesselSpeed,
		GasFlowRate = GasFlow,
		VolumeFlowrateMass = GasFlow,
		GasSurfaceFlow = GasFlow,
		GasRate = GasFlow,
		FlowScalar = GasFlow,
		MassMole = GasFlow,
		Mass1000kgsPerCD = GasFlow,
		VolumeFlowInDayRateGas = GasFlow,
		Power_MW = Power,
		Electric = Power,
		Heat = Power,
		HeatDuty_MW = Power,
		HeatingPower = Power,
		MassPerTime = MassFlow,
		MassFlowRate = MassFlow,
		MassTonnesPerDay = MassFlow,
		VolumePerVolume = Concentration,
		/// <summary>
		/// Volumes of liquid and of gas, held in barrels.
		/// </summary>
		Volume = 19,
		LiquidVolume = Volume,
		HydrocarbonLiquidVolume = Volume,
		ConsumableByVolume = Volume,
		/// <summary>
		/// Volumes shown in thousands of standard cubic feet.
		/// </summary>
		GasVolume = 20,
		Gas = GasVolume,
		Data = GasVolume,
		Mass_GasMass_Mscf_MMscf_Scf_MMscf_Sm3 = GasVolume,
		MassToVolume_natGas_GsrvOilMass_GsrvOilVol_Sm3_MMscf_Scf = GasVolume,
		/// <summary>
		/// Fuel gas volumes, shown in standard cubic metres.
		/// </summary>
		FuelMedia = 21,
		/// <summary>
		/// Fuel gas volumes, shown in standard cubic feet.
		/// </summary>
		ConsumableGasByMass = 22,
		EnergyPerMass = 23,
		MolarMass = 24,
		MoleVolume = 25,
		MonetaryPerVolumeFlowUnit = 26,
		Tariff = MonetaryPerVolumeFlowUnit,
		MonetaryPerVolume = 27,
		OpexUnits = 28,
		PlOpExPigFreq = 29,
		MassFlowLiquidDay = 30,
		MassLTperY = MassFlowLiquidDay,
		MassFlowGasDay = 31,
		VolumeTherms = 32,
		Dimensionless = 33,
		/// <summary>
		/// Chemical dosages by mass, shown in kilograms a day.
		/// </summary>
		ChemicalSolution = 34,
		/// <summary>
		/// Yearly liquid production of a profile, shown in millions of barrels a year.
		/// </summary>
		LiquidVolumePerYear = 75000,
		/// <summary>
		/// Yearly gas production of a profile, shown in billions of standard cubic feet a year.
		/// </summary>
		GasVolumePerYear = 76000,
		/// <summary>
		/// Gas volumes a tariff is charged on, shown in thousands of standard cubic feet.
		/// </summary>
		TariffGasVolume = 79000,
		/// <summary>
		/// Liquid volumes a tariff is charged on, shown in barrels.
		/// </summary>
		TariffLiquidVolume = 83000,
		Energy = 89000,
		ElectricalEnergy = Energy,
		CostPerSteamCongenerationPower = Energy
	}
}
