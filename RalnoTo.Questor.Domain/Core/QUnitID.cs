namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// Identifies a unit. The number is the unit's id in the unit database; other spellings of
	/// the same unit are aliases of one value.
	/// </summary>
	public enum QUnitID : ulong
	{
		/// <summary>
		/// The value's own unit: nothing is converted.
		/// </summary>
		eDisplay = 0,
		/// <summary>
		/// A ratio is a plain number.
		/// </summary>
		RATIO = eDisplay,
		Dimensionless = eDisplay,

		m = 1000,
		Metres = m,
		METRE = m,
		km = 1010,
		Kilometres = km,
		inch = 1020,
		INCH = inch,
		Inches = inch,
		mm = 1030,

		m2 = 2000,
		eArea = m2,

		tonne = 3000,
		TONNE = tonne,

		Mbbl_per_day = 17160,
		VolumetricFlow_Mbbl_day = Mbbl_per_day,
		m3pd = 4020,
		m3pers = 4030,
		bbl_per_day = 4040,
		HydrocarbonLiquidVolumeFlowRate = bbl_per_day,

		man_hours = 5000,

		USDpT = 6000,
		dollarPerTonne = USDpT,
		CostPerTonne = USDpT,
		dolperte = USDpT,

		DurationDay = 7000,

		USD_DAY = 8000,

		km_per_day = 9000,

		MMscfd = 12000,
		MMSCFD = MMscfd,
		GasFlowMass = MMscfd,

		bara = 13000,

		degC = 14000,

		kW = 15000,

		tonne_per_day = 16000,

		percent = 17000,
		ppm = 17010,

		/// <summary>
		/// Specific gravity: the density relative to water.
		/// </summary>
		Sg = 18000,

		// The units the OPEX sheets use. Other spellings of one unit are aliases; the numbers that
		// the OPEX code writes out (3070, 6020, 6030, 6060, 12020, 13020, 15050, 16140, 26030,
		// 26040, 26100, 37040, 37060, 41100, 45050, 52000, 58020) are these units' ids.
		None = eDisplay,
		none = eDisplay,
		NONE = eDisplay,
		divisor = eDisplay,
		Meter = m,
		M = m,
		Kilometre = km,
		Km = km,
		kilometer = km,
		kilometre = km,
		Length_km = km,
		QU_KM = km,
		km_1010 = km,
		Inches_1070 = inch,
		SquareMetre = m2,
		M2 = m2,
		Area_m2 = m2,
		AREA_SI = m2,
		m2_2000 = m2,
		Area = m2,
		ha = 2010,
		/// <summary>
		/// The acre.
		/// </summary>
		A4_ = 2020,
		Tonne = tonne,
		Tonnes = tonne,
		Te = tonne,
		t = tonne,
		Weight_tonne = 4010,
		WEIGHT_TONNE = Weight_tonne,
		Mt = tonne,
		Kilogram = 3010,
		Mass_kg = Kilogram,
		lb = 3020,
		dollarPerBarrel = 3070,
		BarrelPerDay = bbl_per_day,
		BarrelsPerDay = bbl_per_day,
		Barrels_per_Day = bbl_per_day,
		barrelsPerDay = bbl_per_day,
		BblPerDay = bbl_per_day,
		bopd = bbl_per_day,
		StbPerDay = bbl_per_day,
		Rate1_b_d = bbl_per_day,
		OIL_RATE = bbl_per_day,
		StbLq = bbl_per_day,
		/// <summary>
		/// A gas rate counted by its volume among the liquid rates.
		/// </summary>
		Rate_MMSCF_d = 4050,
		MegaBarrelsPerYear = Volumetric_MMbbl_day_Per_time_year,
		ManDay = 5010,
		Manpower_manday = ManDay,
		Time_hour = 6020,
		Hour = Time_hour,
		hour = Time_hour,
		XHOUR = Time_hour,
		Time_day = 6030,
		Day = Time_day,
		day = Time_day,
		Days = Time_day,
		XDAY = Time_day,
		Time_month = 6050,
		Time_year = 6060,
		Year = Time_year,
		YearsDaysMonths = Time_year,
		XSOVPreventiveMaintenanceIntervalWindow = Time_year,
		XSOVArrayCableInspectionInterval = Time_year,
		THSCFD = 12010,
		dollarPerHour = 12020,
		StdGasFlow_scf_day = 12030,
		MMSCMD = 12040,
		VolumeRate_mscmd = MMSCMD,
		PressureMillioncmsd = MMSCMD,
		Mm3pd = MMSCMD,
		MetresCubedPerDay = 12050,
		VolumetricFlow_sm3_day = MetresCubedPerDay,
		MMscfDay = StdGasVolume_MMscf,
		MmscfPerDay = MMscfd,
		Mmsc_d = MMscfd,
		MillionStandardCubicFeetPerDay = MMscfd,
		millionStandardCubicFootPerDay = MMscfd,
		MegaCubicFeetPerDay = MMscfd,
		VOLUME_RATE = MMscfd,
		HoursPerTonne = 13020,
		TimePerMass_hr_tonne = HoursPerTonne,
		hoursPerTonne = HoursPerTonne,
		kW_7010 = kW,
		Power_kW = kW,
		KiloWatts = kW,
		kilowatt = kW,
		W = 15010,
		Watts = W,
		Power_W = W,
		MW = 15020,
		MegaWatt = MW,
		Megawatt = MW,
		Power_MW = MW,
		POWER_SI = MW,
		HEAT_LOAD = MW,
		XWFTurbineSize = MW,
		HeatDuty_kW = 15030,
		kW_7020 = HeatDuty_kW,
		MmBtuHr = 15040,
		tpd = 15050,
		KgPerHour = 16010,
		KgPerDay = 16020,
		kgps = 16030,
		dollarPerStockTankBarrel = 16140,
		Percent = percent,
		Fraction_ppm = ppm,
		l_per_m3 = 17020,
		kgpm3 = 18010,
		KilogramPerCubicMetre = kgpm3,
		kilogramPerCubicMetre = kgpm3,
		Density_kg_m3 = kgpm3,
		Barrel = 19000,
		BBL = Barrel,
		bbl = Barrel,
		Bbl = Barrel,
		Volume_bbl = Barrel,
		CubicMeters = 19010,
		StandardCubicFeet = 19020,
		Mscf = 19030,
		MSCF = Mscf,
		mSCF = Mscf,
		StdGasVolume_Mscf = Mscf,
		MinScf = Mscf,
		StdGasVolume_MMscf = 19040,
		StandardCubicMeters = 19050,
		scf_sM3 = StandardCubicMeters,
		IGalUKL = 19060,
		/// <summary>
		/// The units the OPEX sheets keep fuel gas (Btu) and consumable gas (SCC) in: both are
		/// priced per million standard cubic feet, so both are that size.
		/// </summary>
		Btu = 19070,
		SCC = 19080,
		MegaWattHour = 20000,
		MWH = MegaWattHour,
		MWHour = MegaWattHour,
		Mwh = MegaWattHour,
		Energy_MWh = MegaWattHour,
		Megawatts_GWhr = 20010,
		MJpkg = 21000,
		KiloJoulePerKilogram = 21010,
		kilojoulePerKilogram = KiloJoulePerKilogram,
		SpecificEnergy_kJ_kg = KiloJoulePerKilogram,
		di_kmol = 22000,
		MolesPerCubicMeter = 23000,
		Person_per_Day = 24000,
		pigsPerYear = 24010,
		KTonnePerAnnum = 24020,
		MilTonnePerAnnum = 24030,
		MassTonnesLngMetricTonsPerYr = 24040,
		/// <summary>
		/// One of whatever is counted.
		/// </summary>
		Unity = 24050,
		USD = 25000,
		dollarPerHectare = 25010,
		dollarPerManDay = 25020,
		dollarPerMegaWattHour = 25030,
		XSOVArrayCableInspectionRate = 25040,
		StandardCubicFeetPerBarrel = 25050,
		standardCubicFootPerStb = StandardCubicFeetPerBarrel,
		XCtvDieselOilPerDay = 25060,
		msUnitSpeed = 26010,
		Speed_km_day = km_per_day,
		KilometrePerDay = km_per_day,
		kph = 26030,
		KPH = kph,
		knt = 26040,
		Knot = knt,
		XSpeed = knt,
		XCtvSpeed = 26100,
		Volumetric_Mbbl_day = 37040,
		Volumetric_MMbbl_day_Per_time_year = 37060,
		/// <summary>
		/// The yearly liquid rate the offshore tariffs are charged on.
		/// </summary>
		LiquidRate_b_d = Volumetric_MMbbl_day_Per_time_year,
		StdGasVolume_Bscf_Per_time_year = 41100,
		/// <summary>
		/// The yearly gas rate the offshore tariffs are charged on.
		/// </summary>
		GasRate_MMSCF_d = StdGasVolume_Bscf_Per_time_year,
		StdGasVolume_MMscf_Per_time_year = StdGasVolume_Bscf_Per_time_year,
		millionStandardCubicFootPerYear = StdGasVolume_Bscf_Per_time_year,
		dollarPerThousandStandardCubicFoot = 45050,
		PerThousandStandardCubicFeet = dollarPerThousandStandardCubicFoot,
		dollarPerMillionStandardCubicFoot = 45060,
		PerMillionStandardCubicFeet = dollarPerMillionStandardCubicFoot,
		HoursPerUnit = 52000,
		HeatingValue_MJ_sm3 = 58020,
		MegaJoulePerStandardCubicMetre = HeatingValue_MJ_sm3,
		megajoulePerStandardCubicMetre = HeatingValue_MJ_sm3
	}
}
