/*
 * Models the onshore segment of a spreadsheet-based OPEX estimate. The constructor adds an
 * "Onshore" item under the supplied structure root and hands it to the base class with the Onshore
 * segment type. The row accessors tell the base class where each cost category sits on the sheet,
 * mostly as fixed offsets from total rows held in fields. The query methods do not store results;
 * they read them on demand from named cells and ranges of the opex sheet through NamedCellValue
 * and NamedRangeTotalValue.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FarPoint.CalcEngine;
using FarPoint.Win.Spread;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Opex;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.QuestorShared;

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexOnshore
        : OpexBase
    {
        /// <summary>
        /// Each construction adds a new "Onshore" node to structureRoot, so building two instances
        /// on one root leaves two such children.
        /// </summary>
        public OpexOnshore(QFieldDevProject project, OpexNode structureRoot)
            : base(OpexSegmentType.Onshore, project, structureRoot.Add(new OpexItem("Onshore", "Onshore")))
        {
        }

        #region Row Property Overrides

        public override int RowOP()
        {
            // The five direct-cost rows sit at fixed offsets six to two rows above the direct-cost
            // total: with _rowDCTotal at 50, OP is 44, IM 45, LC 46, WC 47 and IN 48, and row 49
            // is returned by none of these accessors.
            return _rowDCTotal - 6;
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

        public override int RowFP()
        {
            // FP, TR, CO2 and LS each sit one row above their own total row, whereas the CO2
            // emissions, grand total, tariff and lease rows are returned as stored.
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

        /// <summary>
        /// total OPEX field duration in years 
        /// </summary>
        public override int OpexDurationYears()
        {
            // Duration is the field life itself, with no added pre- or post-production years.
            return FieldLife;
        }

        public override int RowTariffPaid()
        {
            return _rowTarrifsPaid;
        }

        public override int RowTariffReceived()
        {
            return _rowTarrifsReceived;
        }

        public override int RowLeases()
        {
            return _rowLeasesTotal;
        }

        #endregion

        #region Additional Row Properties

        private int _noWellpadGroups;
        private int _noPF;
        private int _noTF;
        private int _rowOilProdProfile;
        private int _rowOPWGPFStart = -1;
        private int _rowOPTFStart = -1;
        private int _rowOPPLStart = -1;
        private int _rowOPUDStart = -1;
        private int _rowLGStart = -1;
        private int _rowCNStart = -1;
        private int _rowTRPStart = -1;
        private int _rowTRRStart = -1;
        private int _rowGrandStart = -1;
        private int _noStations;
        private int _noInfrastructure;
        private int _rowTarrifsPaid = -1;
        private int _rowTarrifsReceived = -1;
        private int _rowLeasesTotal = -1;
        /// <summary>
        /// Fixed page size and the stream labels used to tell oil from gas.
        /// </summary>
        private const int _PageSize = 40;
        private const string OILSTREAM = "OIL";
        private const string GASSTREAM = "GAS";
        private bool _OilField = true;
        private int _RowTotalExpat = -1;
        private int _RowTotalMngt = -1;
        private int _RowTotalOthr = -1;
        private int _TotalOthrCount = -1;
        private int _RowConsumablesTotal = -1;
        private int _RowConsumablesExternalFuelGas = -1;
        private int _RowConsumablesOwnFuelGas = -1;
        private int _RowConsumablesPower = -1;
        private int _PrimePFNumber = -1;

        private bool _Winterisation = false;
        private int _Consumables_StationPwr_Row;
        private int _OPRowExpat = -1;
        private int _OPRowManage = -1;
        private int _OPRowOther = -1;
        private string _stationAreaTotalExpression = string.Empty;
        private readonly List<ChemicalInjectionGroupData> _chemicalInjectionData = new List<ChemicalInjectionGroupData>();

        #endregion

        #region enum mapping

        public double WellMaintenanceDuration_days(OnshoreWellType wellType)
        {
            // Sums every cell of the named range for the given well type rather than reading a
            // single cell.
            return NamedRangeTotalValue(MaintenanceDurationCustomName(wellType));
        }

        public PersonnelTransportMethod PersonnelTransportationMethod(PersonnelType personnelType)
        {
            // The named cell's double is truncated to int before the enum cast, so a value such as
            // 2.7 maps to member 2.
            return (PersonnelTransportMethod)(int)NamedCellValue(PersonnelTransportMethodCustomName(personnelType));
        }

		/// <summary>
		/// Includes all years of the project
		/// </summary>
        public int PersonnelNumberOfPersonYears(PersonnelType personnelType)
        {
            // The total covers the whole named range, and the cast to int truncates any fraction.
            return (int)NamedRangeTotalValue(PersonnelNumberOfMenCustomName(personnelType));
        }

		/// <summary>
		/// Includes all vehicles and all years of the project
		/// </summary>
        public int NumberOfVehicleYears(VehicleType vehicleType)
        {
            return (int)NamedRangeTotalValue(NumberOfVehiclesCustomName(vehicleType));
        }

		/// <summary>
		/// The value is the same regardless of whether Average or Peak is chosen for Personnel, so no requirement for that here
		/// </summary>
        public int PersonnelTransportDistancePerYear_km(PersonnelType personnelTypeEnum)
        {
            // A rotation frequency of zero or below skips the calculation and yields a distance of
            // 0, which also prevents division by zero.
            double number = NamedCellValue(PersonnelTypeRotationFrequencyCustomName(personnelTypeEnum));
            double it = 0;
            if (number > 0)
            {
                double rotation_m = NamedCellValue(PersonnelTypeRotationDistanceCustomName(personnelTypeEnum));
                double factor = CoreUnitDatabase.Convert(QUnitCategoryID.Length, QUnitID.km, 1);
                // The stored distance is divided by the conversion factor for one kilometre to get
                // kilometres.
                double rotation_km = rotation_m / factor;

                // Each rotation is a round trip, hence the factor of 2. Because number is a
                // double, 365 / number divides in floating point: with number 28 and 50 km, 2 * 50
                // * 13.036 gives 1303.6, which rounds up to 1304.
                it = 2 * rotation_km * (365 / number);
            }
            return Maths.RoundUp(it);
        }

		/// <summary>
		/// Count of Oil Wells Hydrocarbon Events
		/// </summary>
		public int OilWellEvents()
		{
			return CountOfWellEvents(true);
		}

        /// <summary>
		/// Count of Gas Wells Hydrocarbon Events
		/// </summary>
        public int GasWellEvents()
        {
            return CountOfWellEvents(false);
        }

        private int CountOfWellEvents(bool isOilOrGas)
        {
            int count;
            // if true, then this is an oil field or a gas field whichever is the main product
            // if false, then it's the the opposite event
            bool main = _qFDL["MainProduct"].ToBoolean();
            // The condition holds when isOilOrGas matches the main-product flag. One of
            // OilWellEvents and GasWellEvents therefore returns the worked producing-well total,
            // and the other returns 0.
            if ((main && isOilOrGas) || (!main && !isOilOrGas))
            {
                count = (int)NamedRangeTotalValue("Worked_Prod_Wells");
            }
            else
            {
                count = 0;
            }
            return count;
        }

        public double ThirdPartyPowerImported_MW()
        {
            // The range total is multiplied by the conversion-column value on the range's row. If
            // the name is not a RangeExpression or the cell text does not parse, the factor stays
            // 0 and so does the result.
            double qty = NamedRangeTotalValue("Third_Party_Power");
            double it = 0;
            var exp = OpexSheet.GetCustomName("Third_Party_Power") as RangeExpression;
            if (exp != null)
            {
                Double.TryParse(_opexSheet.Cells[exp.Row, _colConversionn].Value.ToString(), out it);
            }
            return qty * it;
        }

        public double GasGasInjectionPipelineLength_km()
        {
            // Read as a single named cell and returned without unit conversion, unlike the
            // rotation distance above.
            return NamedCellValue("gasgasinjlength_km");
        }

        #endregion
    }
}
