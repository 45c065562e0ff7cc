/*
 * Builds the onshore tariffs block of the operating-cost sheet. It first lets the paid and
 * received sections add their rows, then adds a summary under them that links to their last rows.
 * The summary holds hidden unit-conversion cells and a paid, a received and a net row that span
 * the field-life year columns. The method moves the shared iRow cursor forward as it writes and
 * records key rows in fields so other code can find this block.
 */
using FarPoint.Win.Spread;
using RalnoTo.Questor.Core;



namespace RalnoTo.Questor.Domain.Opex
{
    /// <summary>
    /// Operating Costs nodes for Onshore.	
    /// </summary>
    public sealed partial class OpexOnshore : OpexBase
    {
        /// <summary>
        /// Shows Tariffs Node.
        /// </summary>
        /// <param name="OpexSheet"></param>
        /// <param name="iRow"></param>
        /// <param name="nodeParent">Parent expenses node</param>
        private void Tariffs(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
        {

            OpexNode nodeTariffs = OpexNode.Create(nodeParent, "Tariffs", "Tariffs");
            TariffsPaid(OpexSheet, nodeTariffs, ref iRow);

            // After each section call, iRow - 1 is the last row that section wrote; the summary
            // rows link to those rows below.
            int rowTPP = iRow - 1;

            TariffsReceived(OpexSheet, nodeTariffs, ref iRow);

            int rowTPR = iRow - 1;

            iRow = iRow + 1;

            // The marker row keeps where the summary begins; its column 1 tag receives the row
            // after the block at the end.
            int rowmarker = iRow;
            _rowTRStart = iRow;

            DefineColumnWidths(iRow, 7);

            iRow++;

            OpexSheet.Cells[iRow, 0].Text = "Tariffs";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

            iRow++;

            OpexSheet.Rows[iRow].Height = 7.00F;

            //Unit Conversions
            //Liquid
            QUnit myQUnit;
            double liquidConversion;

            // Convert gives how many StbLq one default liquid unit is, so its inverse is default
            // units per StbLq. For example, 0.5 becomes 2.
            myQUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Liquid).DefaultQUnit;
            liquidConversion = CoreUnitDatabase.Convert(
                                                                                        QUnitCategoryID.Liquid,
                                                                                        myQUnit.ID,
                                                                                        QUnitID.StbLq,
                                                                                        1d);

            // A zero result is left as zero so the inversion never divides by zero.
            if (liquidConversion != 0)
            {
                liquidConversion = 1 / liquidConversion;
            }

            //Gas
            double gasConversion;
            myQUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Gas).DefaultQUnit;
            gasConversion = CoreUnitDatabase.Convert(
                                                                                QUnitCategoryID.Gas,
                                                                                myQUnit.ID,
                                                                               QUnitID.MinScf,
                                                                                1d);
            if (gasConversion != 0)
            {
                gasConversion = 1 / gasConversion;
            }

            //(Mass)
            double massConversion;
            myQUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Mass).DefaultQUnit;
            // Mass converts from Tonne to the default unit, so the result is already default units
            // per tonne and needs no inversion.
            massConversion = CoreUnitDatabase.Convert(
                                                                                         QUnitCategoryID.Mass,
                                                                               QUnitID.Tonne,
                                                                                        myQUnit.ID,
                                                                                        1d);

            // The liquid factor goes on the 7-point spacer row, and the gas and mass factors go on
            // the zero-height rows below it. Each cell is registered under a custom name so that
            // formulas can refer to it by name rather than by position.
            OpexSheet.Cells[iRow, _colConversionn].Value = liquidConversion;
            OpexSheet.AddCustomName("Tariff_Liquid_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
            iRow++;

            OpexSheet.SetRowHeight(iRow, 0);
            OpexSheet.Cells[iRow, _colConversionn].Value = gasConversion;
            OpexSheet.AddCustomName("Tariff_Gas_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
            iRow++;

            OpexSheet.SetRowHeight(iRow, 0);
            OpexSheet.Cells[iRow, _colConversionn].Value = massConversion;
            OpexSheet.AddCustomName("Tariff_Mass_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

            InsertYears(ref  iRow);

            iRow++;
            OpexSheet.Rows[iRow].Height = 7.00F;

            iRow++;
            _rowTarrifsPaid = iRow;

            ShowHeaderText(iRow);

            // Column 0 of this row holds _rowTRPStart as its tag.
            OpexSheet.Cells[iRow, 0].Tag = _rowTRPStart;
            OpexSheet.Cells[iRow, 1].Text = "Tariffs paid";
            OpexSheet.Cells[iRow, 1].StyleName = "btnTariffPaidCost";
            OpexSheet.Cells[iRow, 1].ColumnSpan = 2;

            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            // Adds up the year columns, 6 through _fieldLife + 5. For example, with _fieldLife 10
            // that is columns 6 to 15.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

            // Sheet rows here count from zero, but the formula row number counts from one, so
            // rowTPP + 1 points at the paid section's last row.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + (rowTPP + 1).ToString());
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

            iRow++;
            _rowTarrifsReceived = iRow;

            ShowHeaderText(iRow);

            OpexSheet.Cells[iRow, 0].Tag = _rowTRRStart;
            OpexSheet.Cells[iRow, 1].Text = "Tariffs received";
            OpexSheet.Cells[iRow, 1].StyleName = "btnTariffReceivedCost";
            OpexSheet.Cells[iRow, 1].ColumnSpan = 2;

            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + (rowTPR + 1).ToString());
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

            iRow++;
            OpexSheet.Rows[iRow].Height = 7.00F;

            iRow++;
            ShowHeaderText(iRow);

            OpexSheet.Cells[iRow, 1].Text = "Tariffs total";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

            // With paid at row P, received at P + 1 and the spacer at P + 2, the total is at P +
            // 3. The formula numbers iRow - 2 and iRow - 1 then count from one and point at P and
            // P + 1. This gives paid minus received.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + (iRow - 2).ToString() + "-" + _dataCol1s + (iRow - 1).ToString());
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

            // Copies the first-year formulas of the four rows from paid to total into the
            // remaining _fieldLife - 1 year columns. Relative references then move to each year's
            // column.
            OpexSheet.FillRange(iRow - 3, 6, 4, 1, _fieldLife - 1, FillDirection.Right);
            iRow++;

            OpexSheet.Cells[rowmarker, 1].Tag = iRow;
        }
    }
}
