/*
 * Builds the onshore opex block for consumables, logistics and vehicles. The two detail sections
 * are written first and return their cost rows. A summary block below them then links one row to
 * each cost row and adds a total row. Every summary row has a per-year formula in column 6, filled
 * across the field life, and a lifetime sum in column 5.
 */
using FarPoint.Win.Spread;

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexOnshore : OpexBase
    {
        #region Methods

        /// <summary>
        /// Logistics And Consumables.
        /// </summary>
        private void LogisticsAndConsumables(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
        {
            OpexNode nodeMainLogCon = OpexNode.Create(nodeParent, "LogAndCon", "Logistics and consumables");
            // The returned row indexes are zero-based and feed the summary formulas below, so
            // these calls must run before the summary is written.
            int iRowConCost = this.Consumables(OpexSheet, nodeMainLogCon, ref iRow);
            int iRowLogCost = this.LogisticsAndVehicles(OpexSheet, nodeMainLogCon, ref iRow);

            iRow = iRow + 1;
            int _rowInput = iRow;
            // The first summary row is kept so that its column 1 cell can be tagged at the end
            // with the row that follows the block.
            this._rowLCStart = iRow;

            this.DefineColumnWidths(iRow, 3);
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 0].Text = "Consumables, logistics & vehicles";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7;
            this.InsertYears(ref iRow);
            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7;
            //Consumables
            iRow = iRow + 1;
            this.ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 0].Tag = this._rowCNStart;
            OpexSheet.Cells[iRow, 1].Text = "Consumables cost";
            OpexSheet.Cells[iRow, 1].StyleName = "btnConsumablesCost";
            OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Column 5 sums the year columns 6 to fieldLife+5. With a field life of 20, that is
            // columns 6 to 25.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, this._fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // The formula reference is one-based, hence the +1. A cost at row index 40 is read as
            // row 41.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + (iRowConCost + 1).ToString());
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

            //Logistics
            iRow = iRow + 1;
            this.ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 0].Tag = this._rowLGStart;
            OpexSheet.Cells[iRow, 1].Text = "Logistics and vehicles cost";
            OpexSheet.Cells[iRow, 1].StyleName = "btnLogisticAndVehiclesCost";
            OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, this._fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + (iRowLogCost + 1).ToString());
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

            //Total
            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7;
            iRow = iRow + 1;
            this.ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Consumables, logistics & vehicles cost";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, this._fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // In one-based terms, iRow-2 and iRow-1 are the consumables and logistics rows. They
            // sit three and two rows above the total because of the spacer row.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + (iRow - 2).ToString() +
                "+" + _dataCol1s + (iRow - 1).ToString());
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // Copies the column 6 formulas of the four rows from consumables to total rightward
            // fieldLife-1 times, giving one column per year. The spacer row is part of the range.
            OpexSheet.FillRange(iRow - 3, 6, 4, 1, (this._fieldLife - 1), FillDirection.Right);
            iRow = iRow + 1;
            // iRow now points past the block, so writing continues below it.
            OpexSheet.Cells[_rowInput, 1].Tag = iRow;
        }

        #endregion
    }
}
