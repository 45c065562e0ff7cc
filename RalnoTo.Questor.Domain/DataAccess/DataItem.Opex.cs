/*
 * Declares the OPEX item ids as DataItem values, each a fixed integer turned into a DataItem by
 * the struct's explicit conversion. They are static readonly rather than const because C# allows
 * const only for built-in types, and DataItem is a struct. Where a name carries a number after its
 * C, T or TGLOB prefix, that number is the id itself, so a field can be matched to its row by eye.
 * Most fields are sorted by name rather than by id; the grouped items at the end are the
 * exception.
 */
namespace RalnoTo.Questor.DataAccess
{
	/// <summary>
	/// The items the OPEX sheets read: the cost, technical and global technical items by the
	/// numbers in their names (C cost, T technical, TGLOB global technical), and the offshore
	/// wind farm, well and chemical items.
	/// </summary>
	public partial struct DataItem
	{
		/// <summary>
		/// The fields without a C, T or TGLOB prefix carry ids from other ranges, such as 1207101
		/// here. They sit among the prefixed fields in name order, not in id order.
		/// </summary>
		public static readonly DataItem AcidInjectionPackageESPCostFactor = (DataItem)1207101;
		/// <summary>
		/// The C cost items live in the 800xxxx range. Each id ends in the two digits 01, and the
		/// ids step by 100 from one item to the next: C8000101, C8000201, C8000301.
		/// </summary>
		public static readonly DataItem C8000101_ON_OperationsPersonnel_Cost = (DataItem)8000101;
		public static readonly DataItem C8000201_ON_Management_Cost = (DataItem)8000201;
		public static readonly DataItem C8000301_ON_ExPatriate_Cost = (DataItem)8000301;
		public static readonly DataItem C8000601_ON_Inspection_Maintenance_Percentage = (DataItem)8000601;
		public static readonly DataItem C8000701_ON_Operations_LabourRate = (DataItem)8000701;
		public static readonly DataItem C8001101_ON_FuelGas_Cost_Per_Unit = (DataItem)8001101;
		public static readonly DataItem C8001201_ON_Electricity_Power_ValueMWHr = (DataItem)8001201;
		public static readonly DataItem C8001301_ON_Diesel_Power_ValueBbl = (DataItem)8001301;
		public static readonly DataItem C8002601_ON_LngOp_Chem_Other_UnitRate_Bbl = (DataItem)8002601;
		public static readonly DataItem C8002701_ON_Transportation_PercentageMarine = (DataItem)8002701;
		public static readonly DataItem C8002801_ON_Cost_Rail_Percentage = (DataItem)8002801;
		public static readonly DataItem C8002901_ON_Cost_Air_Percentage = (DataItem)8002901;
		public static readonly DataItem C8003001_ON_Transportation_Road_UnitCostManKm = (DataItem)8003001;
		public static readonly DataItem C8003101_ON_Rail_UnitCostManKm = (DataItem)8003101;
		public static readonly DataItem C8003201_ON_Air_UnitCostManKm = (DataItem)8003201;
		public static readonly DataItem C8003301_ON_Cars_UnitCostMonthly = (DataItem)8003301;
		public static readonly DataItem C8003401_ON_Pickups_UnitCostMonth = (DataItem)8003401;
		public static readonly DataItem C8003501_ON_Trucks_UnitCostPerDay = (DataItem)8003501;
		public static readonly DataItem C8003601_ON_Messing_UnitCostOnshore = (DataItem)8003601;
		public static readonly DataItem C8003801_ON_OperationsMaterialDecomissioncost = (DataItem)8003801;
		public static readonly DataItem C8004631_ON_Ins_Percentage = (DataItem)8004631;
		public static readonly DataItem C8004701_ON_Admin_PercentageOfPersonnelCost = (DataItem)8004701;
		public static readonly DataItem C8004801_ON_Admin_PercentageOfPersonnelCostWarehouse = (DataItem)8004801;
		public static readonly DataItem C8004901_ON_Admin_OpsSupportCorporate = (DataItem)8004901;
		public static readonly DataItem C8005101_ON_Land_RentalPerSquareMeter = (DataItem)8005101;
		public static readonly DataItem C8005201_ON_Land_PricePerSquareMeter = (DataItem)8005201;
		/// <summary>
		/// The transfer tariffs step by 100 for each product and mode. Gas has pipeline, process
		/// and storage (8005901 to 8006101). NGL, LPG, gasoline and other each have pipeline,
		/// process, storage, marine, road and rail; for example, NGL takes 8006201 to 8006701 and
		/// LPG takes 8006801 to 8007301.
		/// </summary>
		public static readonly DataItem C8005901_ON_Transfer_GasPipelineTransportTariff = (DataItem)8005901;
		public static readonly DataItem C8006001_ON_Transfer_GasProcessTransportTariff = (DataItem)8006001;
		public static readonly DataItem C8006101_ON_Transfer_GasStorageTransportTariff = (DataItem)8006101;
		public static readonly DataItem C8006201_ON_Transfer_NglPipelineTransportTariff = (DataItem)8006201;
		public static readonly DataItem C8006301_ON_Transfer_NglProcessTransportTariff = (DataItem)8006301;
		public static readonly DataItem C8006401_ON_Transfer_NglStorageTransportTariff = (DataItem)8006401;
		public static readonly DataItem C8006501_ON_Transfer_NglMarineTransportTariff = (DataItem)8006501;
		public static readonly DataItem C8006601_ON_Transfer_NglRoadTransportTariff = (DataItem)8006601;
		public static readonly DataItem C8006701_ON_Transfer_NglRailTransportTariff = (DataItem)8006701;
		public static readonly DataItem C8006801_ON_Transfer_LpgPipelineTransportTariff = (DataItem)8006801;
		public static readonly DataItem C8006901_ON_Transfer_LpgProcessTransportTariff = (DataItem)8006901;
		public static readonly DataItem C8007001_ON_Transfer_LpgStorageTransportTariff = (DataItem)8007001;
		public static readonly DataItem C8007101_ON_Transfer_LpgMarineTransportTariff = (DataItem)8007101;
		public static readonly DataItem C8007201_ON_Transfer_LpgRoadTransportTariff = (DataItem)8007201;
		public static readonly DataItem C8007301_ON_Transfer_LpgRailTransportTariff = (DataItem)8007301;
		public static readonly DataItem C8007401_ON_Transfer_GasolinePipelineTransportTariff = (DataItem)8007401;
		public static readonly DataItem C8007501_ON_Transfer_GasolineProcessTransportTariff = (DataItem)8007501;
		public static readonly DataItem C8007601_ON_Transfer_GasolineStorageTransportTariff = (DataItem)8007601;
		public static readonly DataItem C8007701_ON_Transfer_GasolineMarineTransportTariff = (DataItem)8007701;
		public static readonly DataItem C8007801_ON_Transfer_GasolineRoadTransportTariff = (DataItem)8007801;
		public static readonly DataItem C8007901_ON_Transfer_GasolineRailTransportTariff = (DataItem)8007901;
		public static readonly DataItem C8008001_ON_Transfer_OtherPipelineTransportTariff = (DataItem)8008001;
		public static readonly DataItem C8008101_ON_Transfer_OtherProcessTransportTariff = (DataItem)8008101;
		public static readonly DataItem C8008201_ON_Transfer_OtherStorageTransportTariff = (DataItem)8008201;
		public static readonly DataItem C8008301_ON_Transfer_OtherMarineTransportTariff = (DataItem)8008301;
		public static readonly DataItem C8008401_ON_Transfer_OtherRoadTransportTariff = (DataItem)8008401;
		public static readonly DataItem C8008501_ON_Transfer_OtherRailTransportTariff = (DataItem)8008501;
		public static readonly DataItem C8008601_ON_Consumables_NitrogenUnitRate = (DataItem)8008601;
		public static readonly DataItem C8008701_ON_Tugs_UnitCostPerTanker = (DataItem)8008701;
		public static readonly DataItem C8008801_ON_CO2_Rate_TonnesCO2 = (DataItem)8008801;
		public static readonly DataItem C8008901_ON_CO2Tax_Applied = (DataItem)8008901;
		public static readonly DataItem COST_ELECTRICITY = (DataItem)1205841;
		public static readonly DataItem DROpexEspCosts = (DataItem)1207200;
		public static readonly DataItem HpHtRigDayRateFactor = (DataItem)1207301;
		/// <summary>
		/// The offshore wind farm items draw their ids from two ranges, 819001 to 819023 and
		/// 1209001 to 1209300. They are interleaved here only by name.
		/// </summary>
		public static readonly DataItem OXWFArrayCablesInspectionFrequency = (DataItem)819015;
		public static readonly DataItem OXWFArrayCablesInspectionRate = (DataItem)1209005;
		public static readonly DataItem OXWFCorrectiveTurbineSize = (DataItem)1209300;
		public static readonly DataItem OXWFCtv = (DataItem)1209004;
		public static readonly DataItem OXWFCtvDieselConsumption = (DataItem)819020;
		public static readonly DataItem OXWFCtvDurationInFieldPerTrip = (DataItem)819023;
		public static readonly DataItem OXWFCtvNumberOfCorrectiveTripPerWeek = (DataItem)819022;
		public static readonly DataItem OXWFCtvNumberOfPreventiveTripPerWeek = (DataItem)819021;
		public static readonly DataItem OXWFCtvSpeed = (DataItem)819019;
		public static readonly DataItem OXWFHeliSmall = (DataItem)1209002;
		public static readonly DataItem OXWFHeliSmallExtra = (DataItem)1209003;
		public static readonly DataItem OXWFMaintTurbineSize = (DataItem)1209200;
		/// <summary>
		/// The SOV schedule items sit in the 819xxx run in the order trips per turbine (819001),
		/// preventive duration (819002), corrective trips (819003), corrective duration (819004),
		/// mobilisation (819005) and activity (819006).
		/// </summary>
		public static readonly DataItem OXWFSovActDurCorr = (DataItem)819004;
		public static readonly DataItem OXWFSovActDurPrev = (DataItem)819002;
		public static readonly DataItem OXWFSovDurActivity = (DataItem)819006;
		public static readonly DataItem OXWFSovDurMobDemob = (DataItem)819005;
		/// <summary>
		/// The two preventive windows use the same pattern. Window 1 takes 819007 to 819010 and
		/// window 2 takes 819011 to 819014. Each window runs inspection interval, inspection
		/// duration, maintenance interval and then maintenance duration, so Window2 ids are the
		/// Window1 ids plus 4.
		/// </summary>
		public static readonly DataItem OXWFSovPrevInspDurWindow1 = (DataItem)819008;
		public static readonly DataItem OXWFSovPrevInspDurWindow2 = (DataItem)819012;
		public static readonly DataItem OXWFSovPrevInspIntervalWindow1 = (DataItem)819007;
		public static readonly DataItem OXWFSovPrevInspIntervalWindow2 = (DataItem)819011;
		public static readonly DataItem OXWFSovPrevMaintDurWindow1 = (DataItem)819010;
		public static readonly DataItem OXWFSovPrevMaintDurWindow2 = (DataItem)819014;
		public static readonly DataItem OXWFSovPrevMaintIntervalWindow1 = (DataItem)819009;
		public static readonly DataItem OXWFSovPrevMaintIntervalWindow2 = (DataItem)819013;
		/// <summary>
		/// OXWFSovRateDay shares the 1209001 to 1209005 run with OXWFHeliSmall, OXWFHeliSmallExtra,
		/// OXWFCtv and OXWFArrayCablesInspectionRate. It is kept apart from the 819xxx SOV schedule
		/// items.
		/// </summary>
		public static readonly DataItem OXWFSovRateDay = (DataItem)1209001;
		public static readonly DataItem OXWFSovSpeed = (DataItem)819016;
		public static readonly DataItem OXWFSovTripsPerTurbinePerYr = (DataItem)819001;
		public static readonly DataItem OXWFSovTripsPerTurbinePerYrCorr = (DataItem)819003;
		public static readonly DataItem OXWFTechHeliSmallTripsPerTurbinePerYr = (DataItem)819017;
		public static readonly DataItem OXWFTechHeliSmallWeeksPerYr = (DataItem)819018;
		/// <summary>
		/// The three turbine size items step by 100: OXWFTurbineSize is 1209100,
		/// OXWFMaintTurbineSize is 1209200 and OXWFCorrectiveTurbineSize is 1209300.
		/// </summary>
		public static readonly DataItem OXWFTurbineSize = (DataItem)1209100;
		public static readonly DataItem PowerCableLayEfficiency = (DataItem)816101;
		public static readonly DataItem RigCharterWinterisationFactor = (DataItem)8009101;
		public static readonly DataItem SS_RECOND_PCT_CAPEX = (DataItem)816001;
		/// <summary>
		/// The T technical items use eight-digit ids that end in 01 and step by 100 per item, from
		/// 27001001 to 27003001.
		/// </summary>
		public static readonly DataItem T27001001_ON_OperationsPersonnel_DaysOnSite = (DataItem)27001001;
		public static readonly DataItem T27001101_ON_Operations_DaysOffSite = (DataItem)27001101;
		public static readonly DataItem T27001201_ON_Management_DaysOnSite = (DataItem)27001201;
		public static readonly DataItem T27001301_ON_Management_DaysOffSite = (DataItem)27001301;
		public static readonly DataItem T27001401_ON_ExPatrirateDayRate = (DataItem)27001401;
		public static readonly DataItem T27001501_ON_ExPatriateDaysOff = (DataItem)27001501;
		public static readonly DataItem T27001601_ON_MaintenanceHoursPerTonne = (DataItem)27001601;
		public static readonly DataItem T27002301_ON_Freq_Production = (DataItem)27002301;
		public static readonly DataItem T27002701_ON_Duration_Production = (DataItem)27002701;
		public static readonly DataItem T27003001_ON_ExpatTaxAbsorbedByContractor = (DataItem)27003001;
		/// <summary>
		/// The TGLOB items are six-digit ids from 617940 to 618020 that step by 10. The one
		/// exception is 617941, which sits between the first two.
		/// </summary>
		public static readonly DataItem TGLOB617940_ON_AverageFuelEfficiency = (DataItem)617940;
		public static readonly DataItem TGLOB617941_ON_AverageMicroturbineFuelEfficiency = (DataItem)617941;
		public static readonly DataItem TGLOB617950_ON_DieselFuelEfficiency = (DataItem)617950;
		public static readonly DataItem TGLOB617960_ON_DieselDensity = (DataItem)617960;
		public static readonly DataItem TGLOB617970_ON_DieselEngineNoDaysEmergencyPower = (DataItem)617970;
		public static readonly DataItem TGLOB617980_ON_BaseLoadReqPowerDemand = (DataItem)617980;
		public static readonly DataItem TGLOB618010_ON_GasWetNhv = (DataItem)618010;
		public static readonly DataItem TGLOB618020_ON_NetCalorificValDiesel = (DataItem)618020;

		/// <summary>
		/// The shares of produced gas lost to shrinkage, fuel and flare, in %, of an oil field's
		/// gas and of a gas field's (global technical database).
		/// </summary>
		public static readonly DataItem SalesGasLossAssociatedGas = (DataItem)618101;
		public static readonly DataItem SalesGasLossNonAssociatedGas = (DataItem)618102;

		/// <summary>
		/// The unit costs of the chemicals of the standard chemical injection set, per barrel
		/// (cost databases).
		/// </summary>
		public static readonly DataItem ChemicalCorrosionInhibitorCost = (DataItem)1207501;
		/// <summary>
		/// The chemical cost ids step by 10 from 1207501 to 1207551, one id per chemical in the
		/// order listed.
		/// </summary>
		public static readonly DataItem ChemicalDemulsifierCost = (DataItem)1207511;
		public static readonly DataItem ChemicalHydrateInhibitorCost = (DataItem)1207521;
		public static readonly DataItem ChemicalScaleInhibitorCost = (DataItem)1207531;
		public static readonly DataItem ChemicalBiocideCost = (DataItem)1207541;
		public static readonly DataItem ChemicalOxygenScavengerCost = (DataItem)1207551;
	}
}
