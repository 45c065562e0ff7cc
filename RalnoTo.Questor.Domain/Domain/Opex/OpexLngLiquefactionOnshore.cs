/*
 * Defines the onshore LNG liquefaction opex segment. The constructor adds an "LngLiqOnshore" item
 * under the structure root and passes it to the base class with the LngLiqOnshore segment type.
 * The row overrides then work out each category's row from total-row markers held by the base
 * class. The private fields are row markers, and all of them start at -1.
 */
using RalnoTo.Questor.Domain;

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexLngLiquefactionOnshore : OpexBase
    {
        private int _noLNG;     //no of lng trains
        private const int _PageSize = 40;
        /// <summary>
        /// The readonly markers can only be set by an initializer or a constructor, and this one
        /// leaves them at -1.
        /// </summary>
        private readonly int _rowOPWGPFStart = -1;
        private int _rowOPLNGStart = -1;
        private readonly int _rowOPPLStart = -1;
        private int _rowLGStart = -1;
        private int _rowCNStart = -1;
        private int _rowTRPStart = -1;
        private int _rowTRRStart = -1;
        private int _rowGrandStart = -1;

        private int _rowTarrifsPaid = -1;
        private int _rowTarrifsReceived = -1; 

        private int _rowLeasesTotal = -1;
        private int _RowTotalExpat = -1;
        private int _RowTotalMngt = -1;
        private int _RowTotalOthr = -1;
        private int _TotalOthrCount = -1;
        private int _RowConsumablesTotal = -1;
        private int _RowConsumablesFuelGas = -1;
        private int _RowConsumablesPower = -1;

        private int _OPRowExpat = -1;
        private int _OPRowManage = -1;
        private int _OPRowOther = -1;


        //constructor for initializing opex
        public OpexLngLiquefactionOnshore(RalnoTo.Questor.Domain.Project.QFieldDevProject project, OpexNode structureRoot)
            : base(OpexSegmentType.LngLiqOnshore, project, structureRoot.Add(new OpexItem("LngLiqOnshore", "LNG liquefaction")))
        { }

        public override int RowOP()
        {
            // OP, IM, LC and IN sit just above the direct-cost total: if _rowDCTotal is 50, they
            // return 45, 46, 47 and 48.
            return _rowDCTotal - 5;
        }
        public override int RowIM()
        {
            return _rowDCTotal - 4;
        }
        public override int RowLC()
        {
            return _rowDCTotal - 3;
        }
        public override int RowWC()
        {
            // Returns -1, the same value the row fields use when no row is set, because this
            // segment has no working-capital row.
            return -1;
        }
        public override int RowIN()
        {
            return _rowDCTotal - 2;
        }

        public override int RowFP()
        {
            // FP, TR, CO2 and LS each sit one row above their totals, so an _rowFPTotal of 60
            // gives 59.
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
            // The opex duration is the field life, with no extra years.
            return FieldLife;
        }
        //Tariffs Paid, Tariffs Received and Leases 
        public override int RowTariffPaid()
        {
            // The three tariff and lease rows return their fields as stored, so they stay -1 until
            // assigned.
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
    }
}
