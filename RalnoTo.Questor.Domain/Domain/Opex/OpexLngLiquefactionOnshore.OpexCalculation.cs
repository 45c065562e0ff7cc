/*
 * Lays out the operating cost sheet of an onshore LNG liquefaction case in a FarPoint Spread
 * SheetView. It writes labels, styles and spreadsheet formulas rather than computing values in C#.
 * OpexCalculation drives the layout: it has each cost section written in turn, all sharing the row
 * cursor iRow by ref, keeps each section's total row in a class field, then writes a summary block
 * whose formulas point back at those rows. DirectCosts chains the personnel, inspection and
 * maintenance, logistics and insurance sections, and OperatingPersonnel builds the first of them.
 * Year values sit in column 6 onward, one column per year of field life, and are produced by
 * filling the first-year formula rightwards.
 */
using System.Globalization;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

using RalnoTo.Questor.QuestorShared;


namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexLngLiquefactionOnshore : OpexBase
    {
        /// <summary>
        /// Row arguments to Cells are zero-based, while row numbers spliced into formula strings
        /// are one-based, which is why most stored totals are iRow + 1. On return iRow sits one row
        /// below the hidden variable OPEX row.
        /// </summary>
        private void OpexCalculation(SheetView OpexSheet, ref int iRow)
        {
            string opsSupportCal = string.Empty;
            _rowOpexStart = iRow + 1;

            DirectCosts(OpexSheet, ref iRow);
            // Provisional marker: the direct-costs branch below only tests it against -1 and then
            // overwrites it with the summary total row.
            _rowDCTotal = iRow + 1;

            FieldProjectOpex(OpexSheet, ref iRow);
            _rowFPTotal = iRow;
            // strTotalCost collects "+column$row" terms for the grand total; the "$" pins the row
            // so copies filled into later year columns keep reading the same row. The direct costs
            // term is appended later, once its summary total row exists.
            string strTotalCost = "+" + _dataCol1s + "$" + _rowFPTotal.ToString();

            Tariffs(OpexSheet, ref iRow);
            _rowTRTotal = iRow;
            strTotalCost = strTotalCost + "+" + _dataCol1s + "$" + _rowTRTotal.ToString();

            CO2Emissions(OpexSheet, ref iRow);
            _rowCO2Total = iRow;
            strTotalCost = strTotalCost + "+" + _dataCol1s + "$" + _rowCO2Total.ToString();

            Leases(OpexSheet, ref iRow);
            _rowLSTotal = iRow;
            strTotalCost = strTotalCost + "+" + _dataCol1s + "$" + _rowLSTotal.ToString();

            // A blank row separates the last section from the summary block, whose first row is
            // kept in _rowGrandStart.
            iRow = iRow + 1;
            _rowGrandStart = iRow;
            DefineColumnWidths(iRow, 0);
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 0].Text = "LNG liquefaction onshore operating cost summary";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBoldRed";
            InsertYears(ref iRow);
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Grand total operating cost";
            OpexSheet.Cells[iRow, 1].StyleName = "LcTxtMedBoldRed"; OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
            OpexSheet.Cells[iRow, 2].StyleName = "MainBackground";
            OpexSheet.Cells[iRow, 3].StyleName = "MainBackground";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Column 5 sums the year columns 6 to _fieldLife + 5; with a 20-year field life that
            // is columns 6 to 25, matching column 6 plus the 19 copies FillRange makes of it.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow,6,iRow,_fieldLife+5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCurRed";
            OpexSheet.Cells[iRow, 6].StyleName = "LcCurRed";
            // The zero-based row is kept so the grand total's year formula can be written last,
            // after every component has been added to strTotalCost.
            int idxGrandTotal = iRow;
            _rowGrandTotal = iRow + 1;
            // Cell (0, 5) at the top of the sheet references the grand total through _totalsColns
            // and its one-based row.
            SetSpreadFormula(OpexSheet.Cells[0, 5], _totalsColns + _rowGrandTotal.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[0, 5].StyleName = "LcCurRed";

            // nDataRows counts the contiguous rows, from the first direct-cost line down to the
            // variable OPEX row, whose column 6 formula is copied across the years by the single
            // FillRange near the end.
            int nDataRows = 0;
            if (_rowDCTotal > -1)
            {
                iRow = iRow + 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Direct costs";
                OpexSheet.Cells[iRow, 1].StyleName = "DirectCostText";

                // Each line below is written only when its detail total exists (not -1). Column
                // 0's Tag stores the detail block's start row, column 6 points at the detail total
                // with a pinned row, and the line's own one-based row is appended to opsSupportCal
                // for the direct costs total.
                if (_rowOPTotal > -1)
                {
                    iRow = iRow + 1;
                    nDataRows++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 0].Tag = _rowOPStart;
                    OpexSheet.Cells[iRow, 2].StyleName = "btnOperatingCost";
                    OpexSheet.Cells[iRow, 2].ColumnSpan = 2;
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow,6,iRow,_fieldLife+5].ToString() + ")");
                    OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowOPTotal.ToString());
                    OpexSheet.Cells[iRow, 6].StyleName = "LcCurLt";
                    opsSupportCal = opsSupportCal + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
                }
                if (_rowIMTotal > -1)
                {
                    iRow = iRow + 1;
                    nDataRows++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 0].Tag = _rowIMStart;
                    OpexSheet.Cells[iRow, 2].StyleName = "btnInspectionCost";
                    OpexSheet.Cells[iRow, 2].ColumnSpan = 2;
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow,6,iRow,_fieldLife+5].ToString() + ")");
                    OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowIMTotal.ToString());
                    OpexSheet.Cells[iRow, 6].StyleName = "LcCurLt";
                    opsSupportCal = opsSupportCal + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
                }
                if (_rowLCTotal > -1)
                {
                    iRow = iRow + 1;
                    nDataRows++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 0].Tag = _rowLCStart;
                    OpexSheet.Cells[iRow, 2].StyleName = "btnLogisticsCost";
                    OpexSheet.Cells[iRow, 2].ColumnSpan = 2;
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow,6,iRow,_fieldLife+5].ToString() + ")");
                    OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowLCTotal.ToString());
                    OpexSheet.Cells[iRow, 6].StyleName = "LcCurLt";
                    opsSupportCal = opsSupportCal + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
                }
                // DirectCosts sets _rowWCTotal to -1 before this point.
                if (_rowWCTotal > -1)
                {
                    iRow = iRow + 1;
                    nDataRows++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 0].Tag = _rowWCStart;
                    OpexSheet.Cells[iRow, 2].StyleName = "btnWellsCost";
                    OpexSheet.Cells[iRow, 2].Value = "Wells";
                    OpexSheet.Cells[iRow, 2].ColumnSpan = 2;
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow,6,iRow,_fieldLife+5].ToString() + ")");
                    OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowWCTotal.ToString());
                    OpexSheet.Cells[iRow, 6].StyleName = "LcCurLt";
                    opsSupportCal = opsSupportCal + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
                }
                if (_rowINTotal > -1)
                {
                    iRow = iRow + 1;
                    nDataRows++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 0].Tag = _rowINStart;
                    OpexSheet.Cells[iRow, 2].StyleName = "btnInsuranceCost";
                    OpexSheet.Cells[iRow, 2].ColumnSpan = 2;
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow,6,iRow,_fieldLife+5].ToString() + ")");
                    OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowINTotal.ToString());
                    OpexSheet.Cells[iRow, 6].StyleName = "LcCurLt";
                    opsSupportCal = opsSupportCal + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
                }

                // The direct costs total row is written whenever the branch runs; its column 6
                // adds up the summary lines collected in opsSupportCal.
                iRow = iRow + 1;
                nDataRows++;
                OpexSheet.Cells[iRow, 1].Text = "Direct costs total";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].StyleName = "DirectCostText";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow,6,iRow,_fieldLife+5].ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

                SetSpreadFormula(OpexSheet.Cells[iRow, 6], opsSupportCal);
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                // From here _rowDCTotal means the one-based summary total row, which the ops
                // support formula and strTotalCost both reference.
                _rowDCTotal = iRow + 1;
                strTotalCost = strTotalCost + "+" + _dataCol1s + "$" + (iRow + 1).ToString();

                // When an ops support row was recorded, its first-year cell becomes
                // PctAdminCorporate percent of the direct costs total, passed through
                // SpreadHelper.Round with -3 digits, and is copied into the remaining _fieldLife -
                // 1 year columns.
                if (_OpsSupportRow > 0)
                {
                    SetSpreadFormula(OpexSheet.Cells[_OpsSupportRow, 6],
                                     SpreadHelper.Round("PctAdminCorporate/100*" + _dataCol1s + _rowDCTotal.ToString(), -3));
                    OpexSheet.FillRange(_OpsSupportRow, 6, 1, 1,
                                        _fieldLife - 1, FillDirection.Right);
                }
            }

            // The remaining sections get one line each; their button spans columns 1 to 3, unlike
            // the direct-cost lines, which start in column 2.
            if (_rowFPTotal > -1)
            {
                iRow = iRow + 1;
                nDataRows++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 0].Tag = _rowFPStart;
                OpexSheet.Cells[iRow, 1].StyleName = "btnFieldCost";
                OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow,6,iRow,_fieldLife+5].ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowFPTotal.ToString());
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            }
            if (_rowTRTotal > -1)
            {
                iRow = iRow + 1;
                nDataRows++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 0].Tag = _rowTRStart;
                OpexSheet.Cells[iRow, 1].StyleName = "btnTariffCost";
                OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow,6,iRow,_fieldLife+5].ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowTRTotal.ToString());
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            }
            if (_rowCO2Total > -1)
            {
                iRow = iRow + 1;
                nDataRows++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 0].Tag = _rowCO2Start;
                OpexSheet.Cells[iRow, 1].StyleName = "btnCO2Tax";
                OpexSheet.Cells[iRow, 1].Value = "CO2 emissions tax";
                OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
                // CO2 and lease lines also keep the detail total row in column 1's Tag.
                OpexSheet.Cells[iRow, 1].Tag = _rowCO2Total;
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowCO2Total.ToString());
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow,6,iRow,_fieldLife+5].ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            }
            if (_rowLSTotal > -1)
            {
                iRow = iRow + 1;
                nDataRows++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 0].Tag = _rowLSStart;
                OpexSheet.Cells[iRow, 1].StyleName = "btnLeasesCost";
                OpexSheet.Cells[iRow, 1].Value = "Lease costs";
                OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
                OpexSheet.Cells[iRow, 1].Tag = _rowLSTotal;
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowLSTotal.ToString());
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow,6,iRow,_fieldLife+5].ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            }

            // Skipping two rows leaves a blank row, which is counted in nDataRows so the fill
            // block stays contiguous. The fixed and variable OPEX rows take the formulas held in
            // _FixedOpex and _VariableOpex.
            iRow = iRow + 2;
            nDataRows = nDataRows + 2;
            OpexSheet.Cells[iRow, 1].Value = "Fixed OPEX costs";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow,6,iRow,_fieldLife+5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _FixedOpex);
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            _rowFixedOpex = iRow;

            iRow = iRow + 1;
            nDataRows++;
            OpexSheet.Cells[iRow, 1].Value = "Variable OPEX costs";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow,6,iRow,_fieldLife+5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _VariableOpex);
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            _rowVariableOpex = iRow;

            // Height 0 hides the blank, fixed and variable rows, while their formulas stay in
            // place.
            OpexSheet.Rows[iRow - 2, iRow].Height = 0;

            // Worked example: with personnel, inspection, logistics and insurance lines, the
            // direct costs total and the four other sections, nDataRows is 4 + 1 + 4 + 2 + 1 = 12.
            // The fill then starts 11 rows above the variable row, just below the "Direct costs"
            // heading, and copies column 6 into _fieldLife - 1 further columns.
            OpexSheet.FillRange(iRow - nDataRows + 1, 6, nDataRows, 1,
                                            _fieldLife - 1, FillDirection.Right);

            // The grand total's year formula is set only now, because the direct costs term was
            // appended inside the branch above.
            SetSpreadFormula(OpexSheet.Cells[idxGrandTotal, 6], strTotalCost);
            OpexSheet.FillRange(idxGrandTotal, 6, 1, 1,
                                            _fieldLife - 1, FillDirection.Right);

            // _rowOCTotal is the one-based variable OPEX row; the summary header's column 1 Tag
            // gets the zero-based row after the block, marking where the block ends.
            _rowOCTotal = iRow + 1;
            iRow = iRow + 1;
            OpexSheet.Cells[_rowGrandStart, 1].Tag = iRow;
        }

        /// <summary>
        /// Runs the four direct-cost sections in order, with a one-row gap between them, and
        /// records their total rows. OperatingPersonnel returns its zero-based total row, so + 1
        /// makes it one-based; for the other sections the cursor left by the call is taken as the
        /// total row.
        /// </summary>
        private void DirectCosts(SheetView OpexSheet, ref int iRow)
        {
            _rowOPTotal = OperatingPersonnel(OpexSheet, ref iRow) + 1;

            iRow = iRow + 1;
            // _rowIMTop keeps the value returned by InspectionAndMaintenance, separate from the
            // total taken from the cursor.
            _rowIMTop = InspectionAndMaintenance(OpexSheet, ref iRow);
            _rowIMTotal = iRow;

            iRow = iRow + 1;
            LogisticsAndConsumables(OpexSheet, ref iRow);
            _rowLCTotal = iRow;
            // No wells section is built here, so -1 makes OpexCalculation skip the wells summary
            // line.
            _rowWCTotal = -1;

            iRow = iRow + 1;
            Insurance(OpexSheet, ref iRow);
            _rowINTotal = iRow;
        }

        /// <summary>
        /// Writes count rows for expatriates, management and other staff, an optional LNG regas
        /// line and a total, then has OperatingPersonnelLNG write its detail below and links the
        /// LNG line to it. Returns the zero-based total row and moves iRow one row past whatever
        /// OperatingPersonnelLNG left.
        /// </summary>
        private int OperatingPersonnel(SheetView OpexSheet, ref int iRow)
        {
            string strTotalCost = string.Empty;
            iRow = iRow + 1;
            // header1row is the block's first row; its column 1 Tag receives iRow + 1 once the
            // total row is known.
            int header1row = iRow;
            _rowOPStart = iRow;
            DefineColumnWidths(iRow, 1);
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 0].Text = "Operating personnel";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            iRow = iRow + 1;
            // Rows of height 7 act as thin spacers around the year header.
            OpexSheet.Rows[iRow].Height = 7;
            InsertYears(ref iRow);
            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7;
            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Personnel count";

            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Expatriates";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Expatriate and management counts start as the constant 0 in the first year.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
            _RowTotalExpat = iRow;

            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Management";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
            _RowTotalMngt = iRow;

            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Other";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The Other count is left as empty text here; it is read back after
            // OperatingPersonnelLNG runs and turned into a formula then.
            OpexSheet.Cells[iRow, 6].Text = string.Empty;
            OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
            _RowTotalOthr = iRow;
            _TotalOthrCount = 0;

            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7;

            // With _noLNG above zero an LNG regas line is added, starting at 0 and later pointed
            // at the LNG detail total; its one-based row is the only term of strTotalCost.
            if (_noLNG > 0)
            {
                iRow = iRow + 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "LNG regas facilities";
                OpexSheet.Cells[iRow, 1].StyleName = "btnOPLNGCost";
                OpexSheet.Cells[iRow, 1].ColumnSpan = 2;
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow,6,iRow,_fieldLife+5].ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                strTotalCost = strTotalCost + "+" + _dataCol1s + (iRow + 1);
            }

            // header2row records the LNG line's row when one was written.
            int header2row = iRow;
            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7;
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Total operating personnel cost";
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow,6,iRow,_fieldLife+5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

            // With no LNG line strTotalCost is empty, so the total falls back to the constant 0.
            if (strTotalCost.Length == 0)
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], strTotalCost);
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            int idxTotal = iRow;
            AddRowToFixedOpexCost(iRow);

            OpexSheet.Cells[header1row, 1].Tag = iRow + 1;
            // OperatingPersonnelLNG writes its block after the total. A positive return is treated
            // as its zero-based total row and linked, one-based, into the LNG line, with the LNG
            // detail's start row kept in column 0's Tag.
            int opLNGrow = OperatingPersonnelLNG(OpexSheet, ref iRow);

            if (opLNGrow > 0)
            {
                SetSpreadFormula(OpexSheet.Cells[header2row, 6], _dataCol1s + (opLNGrow + 1));
				OpexSheet.Cells[header2row, 0].Tag = _rowOPLNGStart;
            }

            // If the Other cell's text is still empty it becomes 0; otherwise the text is cleared,
            // and everything after its first character is wrapped by Summit.Wrap with
            // Include.Outer and set as the formula.
            if (OpexSheet.Cells[_RowTotalOthr, 6].Text.Length == 0)
                SetSpreadFormula(OpexSheet.Cells[_RowTotalOthr, 6], "0");
            else
            {
                string txt = OpexSheet.Cells[_RowTotalOthr, 6].Text;
                OpexSheet.Cells[_RowTotalOthr, 6].Text = string.Empty;
                SetSpreadFormula(OpexSheet.Cells[_RowTotalOthr, 6],
                                 Summit.Wrap(txt.Substring(1), Summit.Include.Outer));
            }
            // The fill covers every row from Expatriates down to the total, spacers included, and
            // runs only after the Other formula is final, so the copies carry it. With an LNG line
            // the block is Expatriates, Management, Other, spacer, LNG, spacer, total: 7 rows;
            // without it, 6.
            OpexSheet.FillRange(_RowTotalExpat, 6, idxTotal - _RowTotalExpat + 1, 1,
                                            _fieldLife - 1, FillDirection.Right);

            iRow = iRow + 1;

            // The zero-based total row is returned; DirectCosts adds 1 to use it in formulas.
            return idxTotal;
        }
    }
}
