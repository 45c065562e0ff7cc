/*
 * Offshore operating-cost calculations that read results back from the offshore opex spreadsheet
 * through its defined names and turn them into row positions, vessel and rig durations, and event
 * counts. Row accessors return fixed offsets from total rows held in fields, so they are only
 * meaningful once those fields have been set. Numbered components are found by building names such
 * as a prefix plus 1..N, where N is one of the component-count fields. Rig methods build names
 * from a rig prefix ("Platform", "Mobile", "Subsea") and a well-type suffix chosen by
 * WellTypeIndentifier, which throws for any other well type.
 */
using FarPoint.Win.Spread;
using FarPoint.CalcEngine;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Project;
using System;
using System.Collections.Generic;
using System.Text;

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexOffshore : OpexBase
    {
        /// <summary>
        /// Component counts; each is the upper bound for the numbered defined names that
        /// TotalPlatformsDSVDays and the related totals read, so a count larger than the names on
        /// the sheet asks for names that do not exist.
        /// </summary>
        private int _noTopsides;
        private int _noJackets;
        private int _noFloaters;
        private int _noGBSs;
        private int _noOffshoreLoadings;
        private int _noSubseas;
        private int _noPowerCables;
        private int _noWindFarms;
        private bool _Production;
        private bool _UseEsp;

        // column definitions
        private const int _colOil = 3;
        /// <summary>
        /// Sheet column indices for the per-well-type values, with oil in column 3 and ESP in
        /// column 7.
        /// </summary>
        private const int _colGas = 4;
        private const int _colWI = 5;
        private const int _colGI = 6;
        private const int _colESP = 7;

        private const int _PageSize = 40;

        private const int WhatAreEnoughRows = 2500;

        // possible extra rows based on configuration
        private int _rowPwFull = -1;
        /// <summary>
        /// -1 marks a row that the current configuration did not create, and the matching Row...
        /// accessors hand that -1 straight back to callers.
        /// </summary>
        private int _rowPwOther = -1;
        private int _rowIMPLTStart = -1;
        private int _rowIMPLNStart = -1;
        private int _rowIMPCStart = -1;
        private int _rowIMSSStart = -1;
        private int _rowIMOWFStart = -1;
        private int _rowIMUDCStart = -1;
        private int _rowTariffPaidTotal = -1;
        private int _rowTariffReceivedTotal = -1;
        private int _rowLeasesTotal = -1;

        /// <summary>
        /// Workbook defined names that mark the operating-personnel and inspection-and-maintenance
        /// sections of the sheet.
        /// </summary>
        private const string _definedNameOperatingPersonnelSection = "OperPers";
        private const string _definedNameInspectionMaintenanceSection = "InsMaint";

        private readonly List<ChemicalInjectionGroupData> _chemicalInjectionData = new List<ChemicalInjectionGroupData>();
        private const double _installationFactorDsvMsv = 1.5;

        /// <summary>
        /// The base receives whatever structureRoot.Add returns for a new "Offshore" OpexItem, so
        /// each construction adds that item to the supplied tree.
        /// </summary>
        public OpexOffshore(QFieldDevProject project, OpexNode structureRoot)
            : base(OpexSegmentType.Offshore, project, structureRoot.Add(new OpexItem("Offshore", "Offshore")))
        {
        }

        /// <summary>
        /// The category rows sit at fixed distances above the direct-cost total. With _rowDCTotal =
        /// 120, this gives OP 113, IM 115, LC 116, WC 117 and IN 118. Inserting or removing a row
        /// between them and the total shifts every one of these results.
        /// </summary>
        public override int RowOP()
        {
            return _rowDCTotal - 7;
        }

        public override int RowIM()
        {
            return _rowDCTotal - 5;
        }

        public override int RowLC()
        {
            return _rowDCTotal - 4;
        }

        public override int RowWC()
        {
            return _rowDCTotal - 3;
        }

        public override int RowIN()
        {
            return _rowDCTotal - 2;
        }

        /// <summary>
        /// Like the tariff, CO2 and lease accessors below, this returns the row just above its
        /// section total row.
        /// </summary>
        public override int RowFP()
        {
            return _rowFPTotal - 1;
        }

        public override int RowTR()
        {
            return _rowTRTotal - 1;
        }

        public override int RowCO2Emissions()
        {
            return _rowCO2Emissions;
        }

        public override int RowCO2()
        {
            return _rowCO2Total - 1;
        }

        public override int RowLS()
        {
            return _rowLSTotal - 1;
        }

        public override int RowGT()
        {
            return _rowGrandTotal;
        }

        public override int OpexDurationYears()
        {
            return FieldLife;
        }

        /// <summary>
        /// Returns -1 when no tariff-paid total row was created, and the same holds for the
        /// tariff-received and lease totals.
        /// </summary>
        public override int RowTariffPaid()
        {
            return _rowTariffPaidTotal;
        }

        public override int RowTariffReceived()
        {
            return _rowTariffReceivedTotal;
        }

        public override int RowLeases()
        {
            return _rowLeasesTotal;
        }

        public int TotalPlatformsDSVDays()
        {
            return TotalComponentTypeValue("DSVDays_Jacket", _noJackets) +
                TotalComponentTypeValue("DSVDays_Floater", _noFloaters) +
                TotalComponentTypeValue("DSVDays_GBS", _noGBSs) +
                TotalComponentTypeValue("DSVDays_OffshoreLoading", _noOffshoreLoadings);
        }

        /// <summary>
        /// Reads RangeName1 through RangeNameN and truncates each total to int before adding it.
        /// For example, "DSVDays_Jacket" with N = 2 reads DSVDays_Jacket1 and DSVDays_Jacket2, and
        /// totals of 2.7 and 3.6 give 5. A count of zero or less returns 0.
        /// </summary>
        private int TotalComponentTypeValue(string RangeName, int numberOfComponentType)
        {
            int totalDSVDays = 0;
            for (int jacketCounter = 1; jacketCounter <= numberOfComponentType; jacketCounter++)
            {
                totalDSVDays += (int)NamedRangeTotalValue(string.Format("{0}{1}", RangeName, jacketCounter));
            }

            return totalDSVDays;
        }

        public int TotalPipelinesSurveyDays()
        {
            double surveyDays = 0;
            
            // The summed "Pipeline_SurveyCosts" totals are divided by the vessel day rate. For
            // example, 150000 / 50000 gives 3 days before Maths.RoundUp.
            int lineLength = TotalComponentTypeValue("Pipeline_SurveyCosts", _noPipelines);
            double vesselRate = NamedCellValue("Survey_Vessel_Day_Rate");
            // When the rate is zero or negative the result stays 0 rather than dividing.
            if (vesselRate > 0) // avoid dividing by zero
            {
                surveyDays = lineLength / vesselRate;
            }

            return Maths.RoundUp(surveyDays);
        }

        public int TotalPowerCablesSurveyDays()
        {
            double surveyDays = 0;
            
            // Cable lengths are summed in the sheet's length unit and then divided by the value
            // that 1 km converts to, which expresses the total in kilometres.
            int lineLength = TotalComponentTypeValue("PowerCable_Length_", _noPowerCables);
            double kilometreFactor = CoreUnitDatabase.Convert(QUnitCategoryID.Long, QUnitID.Kilometre, 1.0);
            double lineLength_km = lineLength / kilometreFactor;
            double layEfficiency = _dbTechReader.GetItem(DataItem.PowerCableLayEfficiency, QUnitID.KilometrePerDay);
            if (layEfficiency > 0) // avoid dividing by zero
            {
                // The kilometres are divided by the lay rate and scaled by _fieldLife. For
                // example, 20 km at 10 km/day over a field life of 25 gives 50 days.
                surveyDays = lineLength_km / layEfficiency * _fieldLife;
            }
            return Maths.RoundUp(surveyDays);
        }

        public int TotalSubseaDSVDays()
        {
            return TotalComponentTypeValue("DSVDays_Subsea", _noSubseas);
        }

        public int TotalSubseaCSVDays()
        {
            return TotalComponentTypeValue("CSVDays_Subsea", _noSubseas);
        }

        /// <summary>
        /// Adds the preventive, corrective and mob/demob SOV day totals before rounding once, so
        /// fractional parts are combined first.
        /// </summary>
        public int TotalWindFarmServiceOperationVesselDays()
        {
            return Maths.RoundUp(NamedRangeTotalValue("WindFarm_SOV_PreventiveDays") + NamedRangeTotalValue("WindFarm_SOV_CorrectiveDays") + NamedRangeTotalValue("WindFarm_SOV_MobDemobDays"));
        }
        #region Non-Routine Services
        public bool HelicopterSelected()
        {
             return NamedCellLogical("Helicopter_Enabled");
        }

        public int HelicopterDurationDays()
        {
            // Each trip total is truncated to int separately. Trip time is in hours, so dividing
            // by 24 gives days: 30 trips × 3 h = 90 h, which is 3.75 days before Maths.RoundUp.
            int totalTrips = (int)NamedRangeTotalValue("HelicopterTrips_Platforms") + (int)NamedRangeTotalValue("HelicopterTrips_Offloading");
            double helicopterTripTime = NamedCellValue("Helicopter_Trip_Time");
            return Maths.RoundUp(totalTrips * helicopterTripTime / 24.0);
        }

        public bool HelicopterSmallSelected()
        {
            return NamedCellLogical("Helicopter_Small_Enabled");
        }

        public int HelicopterSmallDurationDays()
        {
            // Unlike HelicopterDurationDays, the trip total here is kept as a double and is not
            // truncated.
            double totalTrips = NamedRangeTotalValue("Helicopter_Small_Trips");
            double helicopterTripTime = NamedCellValue("Helicopter_Small_Trip_Time");
            return Maths.RoundUp(totalTrips * helicopterTripTime / 24.0);
        }

        public bool PersonnelTransportBoatSelected()
        {
            return NamedCellLogical("PersonnelTransportBoat_Enabled");
        }

        public int PersonnelTransportBoatDurationDays()
        {
            int totalTrips = (int)NamedRangeTotalValue("PersonnelTransportBoatTrips");
            double personnelTripTime = NamedCellValue("PersonnelTransportBoat_TripTime");
            return Maths.RoundUp(totalTrips * personnelTripTime / 24.0);
        }

        public bool CrewTransferVesselSelected()
        {
            return NamedCellLogical("CrewTransferVessel_Enabled");
        }

        public int CrewTransferVesselDurationDays()
        {
            // Preventive and corrective trip days are added before a single Maths.RoundUp.
            return Maths.RoundUp(NamedRangeTotalValue("CrewTransferVessel_PrevTripDays") + NamedRangeTotalValue("CrewTransferVessel_CorrTripDays"));
        }
        #endregion

        public double ThirdPartyPowerImported_MW()
        {
            // The imported power total is multiplied by the factor stored in the _colConversionn
            // column on the first row of the same defined name.
            double value = NamedRangeTotalValue("Third_Party_Power");
            double conversion = 0;
            RangeExpression cnvName = OpexSheet.GetCustomName("Third_Party_Power") as RangeExpression;
            // If the name does not resolve to a range, or the cell text does not parse, conversion
            // stays 0 and the method returns 0.
            if (cnvName != null)
            {
                double.TryParse(_opexSheet.Cells[cnvName.Row, _colConversionn].Value.ToString(), out conversion);
            }
            return value * conversion;
        }

        public int SupplyBoatDurationDays()
        {
            int supplyBoatTripsPerWeek = (int)NamedRangeTotalValue("Supply_Boat_TripsPerWeek");
            // Despite the variable name, this value is weeks per year. For example, 2 trips/week ×
            // 52 weeks × 12 h / 24 gives 52 days.
            int supplyBoatTripsDay = (int)NamedCellValue("Supply_Boat_Weeks_per_Year");
            double supplyBoatTripTime = NamedCellValue("Supply_Boat_Trip_Time");
            return Maths.RoundUp(supplyBoatTripsPerWeek * supplyBoatTripsDay * supplyBoatTripTime / 24);
        }

        public bool RescueAndRecoveryBoatSelected()
        {
            // Returns true exactly when the named cell holds 0, and false for any other value.
            return NamedCellValue("Rescue_And_Recovery_Boat_Required") == 0 ? true : false;
        }

        public int RescueAndRecoveryBoatDurationDays()
        {
            // The fractional part of the day total is dropped by the int cast, not rounded up.
            return (int)NamedRangeTotalValue("Rescue_and_Recovery_Boat_Days");
        }

        #region Processing functionality

        /// <summary>
        /// Calculates the duration to work on platform rig in days for a specified well type.
        /// </summary>
        /// <param name="wellType">Well type to retrieve mob cost.</param>
        /// <returns></returns>
        public int PlatformRigDuration_days(OffshoreWellType wellType)
        {
            // Builds names such as "Rig_Duration_Per_Well_Oil" and "Platform_Well_Count_Oil". Both
            // values are truncated to int before they are multiplied.
            string wellTypeName = WellTypeIndentifier(wellType);
            int platformRigDuration_days = (int)NamedCellValue(string.Format("Rig_Duration_Per_Well_{0}", wellTypeName));
            int rigWellCount = (int)NamedRangeTotalValue(string.Format("Platform_Well_Count_{0}", wellTypeName));

            // Although named cost, this value is a count of rig days.
            int cost =  platformRigDuration_days * rigWellCount;

            // add on additional
            // ESP count and duration
            if (wellType == OpexOffshore.OffshoreWellType.OilProduction)
            {
                // Only oil wells add ESP replacement days. For example, 20 days × 3 wells + 5 days
                // × 2 ESPs gives 70.
                int platformESPDuration = (int)NamedCellValue("Non_Routine_ESP_Replacement_Duration");
                int platformESPWellCount = (int)NamedRangeTotalValue("ESP_Replacement_Count");
                cost += platformESPDuration * platformESPWellCount;
            }

            return cost;
        }

        private string WellTypeIndentifier(OpexOffshore.OffshoreWellType wellType)
        {
            // The returned suffix must match the endings of the defined names on the sheet,
            // because every rig and count lookup appends it.
            string wellTypeName;
            switch (wellType)
            {
                case OpexOffshore.OffshoreWellType.OilProduction:
                    wellTypeName = "Oil";
                    break;
                case OpexOffshore.OffshoreWellType.GasProduction:
                    wellTypeName = "Gas";
                    break;
                case OpexOffshore.OffshoreWellType.WaterInjection:
                    wellTypeName = "WI";
                    break;
                case OpexOffshore.OffshoreWellType.GasInjection:
                    wellTypeName = "GI";
                    break;
                default:
                    // Any other well type throws, and the exception propagates through every rig
                    // and count method that builds a name.
                    throw new ArgumentOutOfRangeException("wellType", wellType, "Unexpected well type.");
            }

            return wellTypeName;
        }

        /// <summary>
        /// Calculates the duration in days of jackup rig work on specified well type.
        /// </summary>
        /// <param name="wellType">Well type to retrieve duration.</param>
        /// <returns></returns>
        public int JackupRigDuration_days(OpexOffshore.OffshoreWellType wellType)
        {
            return MobileRigDuration_days("Mobile", wellType); 
        }

        /// <summary>
        /// Calculates the duration in days of subsea rig work on specified well type.
        /// </summary>
        /// <param name="wellType">Well type to retrieve duration.</param>
        /// <returns></returns>
        public int SubseaRigDuration_days(OpexOffshore.OffshoreWellType wellType)
        {
            return MobileRigDuration_days("Subsea", wellType);
        }

        /// <summary>
        /// Calculates the duration of work on specifed mobile rig type in days.
        /// </summary>
        /// <param name="rigType">>Specifies Mobile or Subsea.</param>
        /// <param name="wellType">Well type to retrieve duration.</param>
        /// <returns></returns>
        private int MobileRigDuration_days(string rigType, OpexOffshore.OffshoreWellType wellType)
        {
            string wellTypeName = WellTypeIndentifier(wellType);
            // rigType is concatenated into the format string, giving names such as
            // "Mobile_Rig_Duration_Per_Op_Gas".
            int mobileRigDuration_days = (int)NamedCellValue(string.Format(rigType + "_Rig_Duration_Per_Op_{0}", wellTypeName));
            // Sums every cell of "<rigType>_Rig_Well_Count_<suffix>" to get the number of well
            // operations.
            int rigWellCount = RigWellCount(wellType, rigType);

            int cost = mobileRigDuration_days * rigWellCount;

            int mobileRigMobdemobDays = (int)NamedCellValue(string.Format(rigType + "_Rig_Mobdemob_Days_{0}", wellTypeName));
            // Counts the cells in the same well-count range that hold a positive value, so each
            // such cell adds one mob/demob. For example, cells [2, 0, 1] with a duration of 10 and
            // 4 mob/demob days give 10 × 3 + 4 × 2 = 38.
            int rigWellAndESPCount = NamedRangePositiveValueCount(string.Format(rigType + "_Rig_Well_Count_{0}", wellTypeName));
            
            cost += mobileRigMobdemobDays * rigWellAndESPCount;
            // add on additional
            // ESP count and duration (oil wells)
            if (wellType == OpexOffshore.OffshoreWellType.OilProduction)
            {
                int mobileRigESPDuration_days = (int)NamedCellValue("Non_Routine_ESP_Replacement_Duration");
                // Reads "Mobile_ESP_Replacement_Count" or "Subsea_ESP_Replacement_Count",
                // depending on rigType.
                int mobileRigESPWellCount = RigEspCount(OpexOffshore.OffshoreWellType.OilProduction, rigType);
                cost += mobileRigESPDuration_days * mobileRigESPWellCount;
            }

            return cost;
        }

        // Non-Routine Rig Mobilisation Demobilisation - well/esp counts

        #region Oil

        /// <summary>
        /// Get the number of wells for the platform rigs.
        /// </summary>
        private int NrwmPlatformRigOilWellCount
        {
            get
            {
                return RigWellCount(OffshoreWellType.OilProduction, "Platform");
            }
        }

        /// <summary>
        /// Get the Platform rig ESP replacement count.
        /// </summary>
        private int NrwmPlatformEspReplacementCount
        {
            get
            {
                return RigEspCount(OffshoreWellType.OilProduction, "Platform");
            }
        }

        /// <summary>
        /// Get the number of wells for the mobile rigs.
        /// </summary>
        private int NrwmJackupRigOilWellCount
        {
            get
            {
                return RigWellCount(OffshoreWellType.OilProduction, "Mobile");
            }
        }

        /// <summary>
        /// Get the mobile rig ESP replacement count.
        /// </summary>
        private int NrwmJackipRigEspReplacementCount
        {
            get
            {
                return RigEspCount(OffshoreWellType.OilProduction, "Mobile");
            }
        }

        /// <summary>
        /// Get the number of wells for the subsea rigs.
        /// </summary>
        private int NrwmSubseaRigOilWellCount
        {
            get
            {
                return RigWellCount(OffshoreWellType.OilProduction, "Subsea");
            }
        }

        /// <summary>
        /// Get the subsea rig ESP replacement count.
        /// </summary>
        private int NrwmSubseaRigEspReplacementCount
        {
            get
            {
                return RigEspCount(OffshoreWellType.OilProduction, "Subsea");
            }
        }

        /// <summary>
        /// Get the rig to mobile count.
        /// </summary>
        private int RmAllOilWellCount
        {
            get
            {
                return RmAllWellsCount(OffshoreWellType.OilProduction);
            }
        }

        #endregion

        #region Gas

        /// <summary>
        /// Get the number of wells for the platform rigs.
        /// </summary>
        private int NrwmPlatformRigGasWellCount
        {
            get
            {
                return RigWellCount(OffshoreWellType.GasProduction, "Platform");
            }
        }

        /// <summary>
        /// Get the number of wells for the mobile rigs.
        /// </summary>
        private int NrwmJackupRigGasWellCount
        {
            get
            {
                return RigWellCount(OffshoreWellType.GasProduction, "Mobile");
            }
        }

        /// <summary>
        /// Get the number of wells for the subsea rigs.
        /// </summary>
        private int NrwmSubseaRigGasWellCount
        {
            get
            {
                return RigWellCount(OffshoreWellType.GasProduction, "Subsea");
            }
        }

        /// <summary>
        /// Get the rig to mobile count.
        /// </summary>
        private int RmAllGasWellCount
        {
            get
            {
                return RmAllWellsCount(OffshoreWellType.GasProduction);
            }
        }

        #endregion

        /// <summary>
        /// The number of wells for the specified rig type.
        /// </summary>
        /// <param name="wellType"></param>
        /// <param name="rigType">ie. "Mobile", "Subsea"</param>
        /// <returns></returns>
        private int RigWellCount(OffshoreWellType wellType, string rigType)
        {
            string wellTypeName = WellTypeIndentifier(wellType);
            string rigWellCountName = "_Rig_Well_Count_";
            // The comparison ignores case, but rigType keeps its own casing in the built name. For
            // example, "Platform" yields "Platform_Well_Count_Oil", while "Mobile" yields
            // "Mobile_Rig_Well_Count_Oil".
            if (rigType.Equals("platform", StringComparison.OrdinalIgnoreCase))
            {
                rigWellCountName = "_Well_Count_";
            }

            return (int)NamedRangeTotalValue(string.Format(rigType + rigWellCountName + "{0}", wellTypeName));
        }

        /// <summary>
        /// The ESP replacement count for the currently selected rig. Zero when well type is not oil.
        /// </summary>
        /// <param name="wellType">The well type</param>
        /// <param name="rigType">ie. "Mobile", "Subsea"</param>
        /// <returns></returns>
        private int RigEspCount(OffshoreWellType wellType, string rigType)
        {
            int espCount = 0;
            // Non-oil well types always return 0 without reading the sheet.
            if (wellType == OffshoreWellType.OilProduction)
            {
                string countPrefix = rigType + "_"; // use this to prefix mobile & subsea, Platform doesn't need this.
                if (rigType.Equals("platform", StringComparison.OrdinalIgnoreCase))
                {
                    // The platform ESP count uses the unprefixed "ESP_Replacement_Count", which is
                    // the same range PlatformRigDuration_days reads.
                    countPrefix = "";
                }
                espCount = (int)NamedRangeTotalValue(countPrefix + "ESP_Replacement_Count");
            }

            return espCount;
        }

        /// <summary>
        /// The rig to mobile count for the specified rig type.
        /// </summary>
        /// <param name="wellType"></param>
        /// <returns></returns>
        private int RmAllWellsCount(OffshoreWellType wellType)
        {
            string wellTypeName = WellTypeIndentifier(wellType);

            // This name carries no rig prefix, so one "RM_AllWell_Count_<suffix>" range covers all
            // rigs.
            return (int)NamedRangeTotalValue(string.Format("RM_AllWell_Count_{0}", wellTypeName));
        }

        /// <summary>
        /// The cumulative number of different well types that require event days.
        /// </summary>
        /// <returns></returns>
        public int OilWellEvents()
        {
            // Adds the well and ESP counts for all three rig types plus the RM count. Each term is
            // a separately truncated range total.
            return NrwmPlatformRigOilWellCount + NrwmPlatformEspReplacementCount
                + NrwmJackupRigOilWellCount + NrwmJackipRigEspReplacementCount
                + NrwmSubseaRigOilWellCount + NrwmSubseaRigEspReplacementCount
                + RmAllOilWellCount;
        }

        /// <summary>
        /// The cumulative number of different gas well types that require event days.
        /// </summary>
        /// <returns></returns>
        public int GasWellEvents()
        {
            // Gas has no ESP terms, so only the three rig well counts and the RM count are added.
            return NrwmPlatformRigGasWellCount + NrwmJackupRigGasWellCount
                + NrwmSubseaRigGasWellCount + RmAllGasWellCount;
        }

        public double GasGasInjectionPipelineLength_km()
        {
            return NamedCellValue("gasgasinjlength_km");
        }

        /// <summary>
        /// Gets the number of cells in a Range (or single cell) containing values greater than 0
        /// </summary>
        /// <param name="rangeName"></param>
        /// <returns></returns>
        private int NamedRangePositiveValueCount(string rangeName)
        {
            // When the name resolves to a range, only its first row is scanned, across ColumnCount
            // columns.
            RangeExpression namedRange = OpexSheet.GetCustomName(rangeName) as RangeExpression;
            if (namedRange != null)
            {
                int positiveValueCount = 0;
                for(int i=0;i< namedRange.ColumnCount; i++)
                {
                    double n;
                    // Empty cells become an empty string and fail to parse. Text, zero and
                    // negative values are skipped in the same way.
                    var input = Convert.ToString(_opexSheet.Cells[namedRange.Row, namedRange.Column + i].Value);
                    bool isNumeric = double.TryParse(input, out n);

                    if (isNumeric && n > 0)
                    {
                        positiveValueCount++;
                    }
                }

                return positiveValueCount;
            }

            // When the name is not a range, it is treated as a single cell, and a positive value
            // counts as 1.
            if (NamedCellValue(rangeName) > 0)
            {
                return 1;
            }

            return 0;
        }
        #endregion
    }
}
