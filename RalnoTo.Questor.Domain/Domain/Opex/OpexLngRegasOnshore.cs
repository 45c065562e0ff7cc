/*
 * Reports the spreadsheet row positions of the onshore LNG regasification cost segment's subtotals
 * and totals to OpexBase. The constructor attaches a new segment node under the given structure
 * root and passes it to the base class. Most row accessors derive a row from a stored total row,
 * so they give useful values only once those totals have been set.
 */
namespace RalnoTo.Questor.Domain.Opex
{
    using FarPoint.Win.Spread;
    using RalnoTo.Questor.Domain.Project;

    public sealed partial class OpexLngRegasOnshore : OpexBase
    {
        private int _noLNG;
        private const int _PageSize = 40;
        /// <summary>
        /// Row markers start at -1, which this class also returns for a row the segment lacks.
        /// </summary>
        private int _rowOPLNGStart = -1;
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

        /// <summary>
        /// Each new instance adds one child item under structureRoot before the base constructor
        /// runs.
        /// </summary>
        public OpexLngRegasOnshore(QFieldDevProject project, OpexNode structureRoot)
            : base(OpexSegmentType.LngRegasOnshore, project, structureRoot.Add(new OpexItem("LngRegasOnshore", "LNG regasification")))
        { }

        public override int RowOP()
        {
            // RowOP, RowIM, RowLC and RowIN form a block just above the total, so with _rowDCTotal
            // at 50 they give rows 45, 46, 47 and 48.
            return this._rowDCTotal - 5;
        }

        public override int RowIM()
        {
            return this._rowDCTotal - 4;
        }

        public override int RowLC()
        {
            return this._rowDCTotal - 3;
        }

        public override int RowWC()
        {
            // The segment has no such row, so this returns -1, the same value as an unset row
            // field.
            return -1;
        }

        public override int RowIN()
        {
            return this._rowDCTotal - 2;
        }

        public override int RowFP()
        {
            // The detail row sits one above its total, so a _rowFPTotal of 30 gives 29; RowTR,
            // RowCO2 and RowLS follow the same rule.
            return this._rowFPTotal - 1;
        }

        public override int RowTR()
        {
            return this._rowTRTotal - 1;
        }

        public override int RowCO2Emissions()
        {
            return this._rowCO2Emissions;
        }

        public override int RowCO2()
        {
            return this._rowCO2Total - 1;
        }

        public override int RowLS()
        {
            return this._rowLSTotal - 1;
        }

        public override int RowGT()
        {
            // Unlike the offset accessors, this one returns the stored row as it is, as do the CO2
            // emissions, tariff and leases accessors.
            return this._rowGrandTotal;
        }

        public override int RowTariffPaid()
        {
            return this._rowTarrifsPaid;
        }

        public override int RowTariffReceived()
        {
            return this._rowTarrifsReceived;
        }

        public override int RowLeases()
        {
            return this._rowLeasesTotal;
        }

        public override int OpexDurationYears()
        {
            // The segment's opex runs for the project's whole field life.
            return this.FieldLife;
        }
    }

}
