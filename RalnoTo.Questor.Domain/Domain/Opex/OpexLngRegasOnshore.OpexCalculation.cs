/*
 * Builds the onshore LNG regasification operating-cost sheet in a FarPoint Spread SheetView,
 * writing spreadsheet formulas rather than computed values. OpexCalculation runs the section
 * builders in a fixed order, and they all share one row cursor passed by ref. Each section records
 * its start and total rows in class fields. The summary block then reads those fields to write one
 * link row per section and a grand total. Formulas use the 1-based row number (0-based index + 1),
 * with column 6 as the first year; each year-1 formula is then copied right across the field life
 * with FillRange.
 */
using FarPoint.Win.Spread;
using System.Globalization;
using System.Windows.Forms;

using RalnoTo.Questor.QuestorShared;

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexLngRegasOnshore : OpexBase
    {
        /// <summary>
        /// Lays out every cost section and then the summary block below them, leaving iRow past the
        /// last summary row; the summary needs the row fields that the sections set, so the order
        /// of steps matters.
        /// </summary>
        private void OpexCalculation(SheetView OpexSheet, ref int iRow)
        {
            // Collects a "+column$row" reference for each direct-cost link row written below; it
            // becomes the "Direct costs total" formula.
            string total = string.Empty;

            _rowOpexStart = iRow + 1;

            OpexNode node = this.Structure;

            // DirectCosts sets _rowOPTotal, _rowIMTotal, _rowLCTotal, _rowWCTotal and _rowINTotal,
            // which the summary rows read later.
            DirectCosts(OpexSheet, node, ref iRow);

            // Set here so the check further down passes; it is replaced by the real direct-cost
            // total row once that row is written.
            _rowDCTotal = iRow + 1;

            FieldProjectOpex(OpexSheet, node, ref iRow);
            // iRow goes into formulas without adding 1, so each section must leave iRow equal to
            // the 1-based number of its total row, one past its 0-based index.
            _rowFPTotal = iRow;

            // OYEAR becomes the grand total's year-1 formula; the "$" fixes the row but leaves the
            // column relative, so copying right moves only the year column, e.g. "+G$40" becomes
            // "+H$40".
            string OYEAR = "+" + _dataCol1s + "$" + _rowFPTotal.ToString();

            Tariffs(OpexSheet, node, ref iRow);
            _rowTRTotal = iRow;

            OYEAR = OYEAR + "+" + _dataCol1s + "$" + _rowTRTotal.ToString();

            CO2Emissions(OpexSheet, node, ref iRow);
            _rowCO2Total = iRow;

            OYEAR = OYEAR + "+" + _dataCol1s + "$" + _rowCO2Total.ToString();

            Leases(OpexSheet, node, ref iRow);
            _rowLSTotal = iRow;

            OYEAR = OYEAR + "+" + _dataCol1s + "$" + _rowLSTotal.ToString();

            // Leaves one empty row between the last section and the summary block.
            iRow = iRow + 1;

            _rowGrandStart = iRow;

            // Called with 0 here, while OperatingPersonnel passes 1.
            DefineColumnWidths(iRow, 0);
            iRow = iRow + 1;

            #region Grand Total
            OpexSheet.Cells[iRow, 0].Text = "LNG regasification onshore operating cost summary";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBoldRed";
            // InsertYears takes the cursor by ref, so the steps after it continue from wherever it
            // leaves iRow.
            InsertYears(ref iRow);
            iRow = iRow + 1;

            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Grand total operating cost";
            OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
            OpexSheet.Cells[iRow, 2].StyleName = "MainBackground";
            OpexSheet.Cells[iRow, 3].StyleName = "MainBackground";
            OpexSheet.Cells[iRow, 1].StyleName = "LcTxtMedBoldRed";
            // Each summary row repeats this pattern: column 4 holds the unit formula and column 5
            // sums the year columns 6 to _fieldLife+5; with a field life of 25 that is columns 6
            // to 30.
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCurRed";
            OpexSheet.Cells[iRow, 6].StyleName = "LcCurRed";
            // tmpGrand keeps the 0-based index so OYEAR can be written after all summary rows
            // exist; _rowGrandTotal is the same row as a 1-based number.
            int tmpGrand = iRow;
            _rowGrandTotal = iRow + 1;
            // Points the cell at row 0, column 5 to the grand total row, using _totalsColns as the
            // column prefix.
            SetSpreadFormula(OpexSheet.Cells[0, 5], _totalsColns + _rowGrandTotal.ToString(CultureInfo.InvariantCulture));
            OpexSheet.Cells[0, 5].StyleName = "LcCurRed";
            #endregion

            // Counts rows from the first direct-cost link row down to the Variable OPEX row, so
            // one FillRange at the end can copy all their column 6 formulas; the "Direct costs"
            // heading row is not counted.
            int tService = 0;

            #region Direct Costs
            if (_rowDCTotal > -1)
            {
                iRow = iRow + 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Direct costs";
                OpexSheet.Cells[iRow, 1].StyleName = "DirectCostText";

                // A link row appears only if its subsection recorded a total row; DirectCosts sets
                // _rowWCTotal to -1, so the Wells row below is skipped here.
                if (_rowOPTotal > -1)
                {
                    iRow = iRow + 1;
                    tService = tService + 1;
                    ShowHeaderText(iRow);

                    // The Tag on column 0 stores the subsection's start row, and column 6 points
                    // at its total row.
                    OpexSheet.Cells[iRow, 0].Tag = _rowOPStart;
                    OpexSheet.Cells[iRow, 2].StyleName = "btnOperatingCost";
                    OpexSheet.Cells[iRow, 2].ColumnSpan = 2;

                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                    OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowOPTotal.ToString());
                    OpexSheet.Cells[iRow, 6].StyleName = "LcCurLt";
                    // Adding 1 turns the 0-based index into the row number that formulas use.
                    total = total + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
                }
                if (_rowIMTotal > -1)
                {
                    iRow = iRow + 1;
                    tService = tService + 1;
                    ShowHeaderText(iRow);

                    OpexSheet.Cells[iRow, 0].Tag = _rowIMStart;
                    OpexSheet.Cells[iRow, 2].StyleName = "btnInspectionCost";
                    OpexSheet.Cells[iRow, 2].ColumnSpan = 2;

                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                    OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowIMTotal.ToString());
                    OpexSheet.Cells[iRow, 6].StyleName = "LcCurLt";
                    total = total + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
                }

                if (_rowLCTotal > -1)
                {
                    iRow = iRow + 1;
                    tService = tService + 1;
                    ShowHeaderText(iRow);

                    OpexSheet.Cells[iRow, 0].Tag = _rowLCStart;
                    OpexSheet.Cells[iRow, 2].StyleName = "btnLogisticsCost";
                    OpexSheet.Cells[iRow, 2].ColumnSpan = 2;

                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                    OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowLCTotal.ToString());
                    OpexSheet.Cells[iRow, 6].StyleName = "LcCurLt";
                    total = total + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
                }
                if (_rowWCTotal > -1)
                {
                    iRow = iRow + 1;
                    tService = tService + 1;
                    ShowHeaderText(iRow);

                    OpexSheet.Cells[iRow, 0].Tag = _rowWCStart;
                    OpexSheet.Cells[iRow, 2].StyleName = "btnWellsCost";
                    OpexSheet.Cells[iRow, 2].Value = "Wells";
                    OpexSheet.Cells[iRow, 2].ColumnSpan = 2;

                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                    OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowWCTotal.ToString());
                    OpexSheet.Cells[iRow, 6].StyleName = "LcCurLt";
                    total = total + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
                }

                if (_rowINTotal > -1)
                {
                    iRow = iRow + 1;
                    tService = tService + 1;
                    ShowHeaderText(iRow);

                    OpexSheet.Cells[iRow, 0].Tag = _rowINStart;
                    OpexSheet.Cells[iRow, 2].StyleName = "btnInsuranceCost";
                    OpexSheet.Cells[iRow, 2].ColumnSpan = 2;

                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                    OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowINTotal.ToString());
                    OpexSheet.Cells[iRow, 6].StyleName = "LcCurLt";
                    total = total + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
                }

                iRow = iRow + 1;
                tService = tService + 1;
                // Sums the link rows gathered in total; if no subsection row was written, total
                // stays empty and so does this formula.
                OpexSheet.Cells[iRow, 1].Text = "Direct costs total";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].StyleName = "DirectCostText";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], total);
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                // _rowDCTotal is now the 1-based number of this row. Both the support-cost formula
                // and OYEAR depend on it.
                _rowDCTotal = iRow + 1;
                OYEAR = OYEAR + "+" + _dataCol1s + "$" + (iRow + 1).ToString();

                if (_OpsSupportRow > 0)
                {
                    // When set, the ops-support row gets PctAdminCorporate percent of the
                    // direct-cost total, passed to SpreadHelper.Round with -3. The reference has
                    // no "$", so each copied year uses its own year's total. It is filled here
                    // because it lies outside the rows counted in tService.
                    SetSpreadFormula(OpexSheet.Cells[_OpsSupportRow, 6], SpreadHelper.Round("PctAdminCorporate/100*" + _dataCol1s + _rowDCTotal.ToString(), -3));
                    OpexSheet.FillRange(_OpsSupportRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                }
            }
            #endregion
            #region Field project opexs
            // Field project, tariff, CO2 and lease rows each link a single section total, with the
            // label cell spanning columns 1 to 3.
            if (_rowFPTotal > -1)
            {
                iRow = iRow + 1;
                tService = tService + 1;

                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 0].Tag = _rowFPStart;
                OpexSheet.Cells[iRow, 1].StyleName = "btnFieldCost";
                OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowFPTotal.ToString());
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            }
            #endregion
            #region Tariffs
            if (_rowTRTotal > -1)
            {
                iRow = iRow + 1;
                tService = tService + 1;
                ShowHeaderText(iRow);

                OpexSheet.Cells[iRow, 0].Tag = _rowTRStart;
                OpexSheet.Cells[iRow, 1].StyleName = "btnTariffCost";
                OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowTRTotal.ToString());
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            }
            #endregion
            #region CO2 Emissions
            if (_rowCO2Total > -1)
            {
                iRow = iRow + 1;
                tService = tService + 1;
                ShowHeaderText(iRow);

                OpexSheet.Cells[iRow, 0].Tag = _rowCO2Start;
                OpexSheet.Cells[iRow, 1].StyleName = "btnCO2Tax";
                OpexSheet.Cells[iRow, 1].Value = "CO2 emissions tax";
                OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
                // The CO2 and lease rows also store their total row in the column 1 Tag. Column 6
                // is written before column 5, which makes no difference to the sum.
                OpexSheet.Cells[iRow, 1].Tag = _rowCO2Total;
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowCO2Total.ToString());
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            }
            #endregion
            #region Leases
            if (_rowLSTotal > -1)
            {
                iRow = iRow + 1;
                tService = tService + 1;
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
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            }
            #endregion
            #region CUM Calculation
            // Skips one empty row; tService rises by 2 so the fill range stays one unbroken block
            // that includes the empty row.
            iRow = iRow + 2;
            tService = tService + 2;

            OpexSheet.Cells[iRow, 1].Value = "Fixed OPEX costs";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // _FixedOpex and _VariableOpex are ready-made formula strings that are assigned to
            // these rows as they stand.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _FixedOpex);
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            _rowFixedOpex = iRow;

            iRow = iRow + 1;
            tService = tService + 1;

            OpexSheet.Cells[iRow, 1].Value = "Variable OPEX costs";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _VariableOpex);
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            _rowVariableOpex = iRow;
            // Sets the height to 0 for the empty row and the fixed and variable rows, so they are
            // hidden but still calculate. Trace of the fill start (iRow - tService + 1): with the
            // heading at row h and four subsections, the rows run h+1 to h+4, the total is at h+5,
            // the four single rows are at h+6 to h+9, the gap is at h+10, Fixed is at h+11 and
            // Variable at h+12. tService is 12, so the fill starts at h+1.
            OpexSheet.Rows[iRow - 2, iRow].Height = 0;

            #region Totals to accumulate costs
            //Gran Total OPEX Rows
            OpexSheet.FillRange(iRow - tService + 1, 6, (int)tService, 1, _fieldLife - 1, FillDirection.Right);

            //Gran Total OPEX
            SetSpreadFormula(OpexSheet.Cells[tmpGrand, 6], OYEAR);
            // OYEAR is written only now, after the direct-cost total was added to it. Copying
            // _fieldLife-1 columns plus column 6 gives exactly _fieldLife year columns.
            OpexSheet.FillRange(tmpGrand, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
            #endregion

            // The 1-based number of the Variable OPEX row.
            _rowOCTotal = iRow + 1;

            iRow = iRow + 1;
            // Stores the row after the summary block in the Tag of the summary's first row, column
            // 1; OperatingPersonnel does the same for its tlRow.
            OpexSheet.Cells[_rowGrandStart, 1].Tag = iRow;
            #endregion
        }

        /// <summary>
        /// Adds the direct-costs node and lays out its subsections one after another, with a gap
        /// row between each. Each subsection starts where the previous one left iRow, and each
        /// total row is recorded for the summary.
        /// </summary>
        private void DirectCosts(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
        {
            OpexNode node = OpexNode.Create(nodeParent, "DirectCosts", "Direct costs");

            // OperatingPersonnel returns a 0-based index, so +1 matches the 1-based totals the
            // other subsections take from iRow.
            _rowOPTotal = OperatingPersonnel(OpexSheet, node, ref iRow) + 1;

            iRow = iRow + 1;
            // _rowIMTop gets the method's return value, while the total row comes from the cursor
            // afterwards.
            _rowIMTop = InspectionAndMaintenance(OpexSheet, node, ref iRow);
            _rowIMTotal = iRow;

            iRow = iRow + 1;
            LogisticsAndConsumables(OpexSheet, node, ref iRow);
            _rowLCTotal = iRow;

            // No wells subsection is built here; -1 tells OpexCalculation to leave out the Wells
            // link row.
            _rowWCTotal = -1;

            iRow = iRow + 1;
            Insurance(OpexSheet, node, ref iRow);
            _rowINTotal = iRow;
        }

        /// <summary>
        /// Lays out the operating-personnel block: a title, the year header, personnel-count rows,
        /// an optional LNG facility row and a cost total. After that, OperatingPersonnelLNG runs
        /// and its placeholder cells are patched. Returns the 0-based total row; iRow ends one row
        /// further on.
        /// </summary>
        private int OperatingPersonnel(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
        {
            // Holds references to the facility cost rows; here that is at most the one LNG row.
            string total = string.Empty;

            #region Insert Detail Locations
            iRow = iRow + 1;
            // tlRow is the block's first row; it gets its Tag once the total row is known.
            int tlRow = iRow;
            _rowOPStart = iRow;
            DefineColumnWidths(iRow, 1);
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 0].Text = "Operating personnel";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            OpexNode node = OpexNode.Create(nodeParent, "OperPers", "Operating personnel");

            iRow = iRow + 1;
            // Rows of height 7 act as thin spacers above and below the year header.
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
            // Expatriates and Management start at "0" in year 1 and are copied to the later years
            // by the FillRange at the end.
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
            // Other's column 6 is left as empty text here and becomes a formula only after
            // OperatingPersonnelLNG has run.
            OpexSheet.Cells[iRow, 6].Text = string.Empty;
            OpexSheet.Cells[iRow, 6].StyleName = "LcNo";

            _RowTotalOthr = iRow;
            // Resets the Other count before OperatingPersonnelLNG runs.
            _TotalOthrCount = 0;

            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7;

            #region ONSHORE LNG regasification costs
            // The LNG facility row exists only when _noLNG is positive. Its "0" in column 6 is a
            // placeholder that is replaced once OperatingPersonnelLNG reports its total row.
            if (_noLNG > 0)
            {
                iRow = iRow + 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "LNG regas facilities";
                OpexSheet.Cells[iRow, 1].StyleName = "btnOPLNGCost";
                OpexSheet.Cells[iRow, 1].ColumnSpan = 2;

                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                // No "$" here, so the row reference is relative as well as the column.
                total = total + "+" + _dataCol1s + (iRow + 1).ToString();
            }
            #endregion ONSHORE LNG Regas facilities cost

            // thead is the LNG row when one was added; otherwise it is the spacer row above.
            int thead = iRow;

            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7;

            iRow = iRow + 1;

            OpexSheet.Cells[iRow, 1].Text = "Total operating personnel cost";
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

            // An empty total becomes "0", so the total row always gets a formula.
            if (total.Length == 0)
            {
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            }
            else
            {
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], total);
            }

            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            int tfoot = iRow;

            // Passes the total row's 0-based index to AddRowToFixedOpexCost.
            this.AddRowToFixedOpexCost(iRow);
            #endregion

            // iRow is still tfoot here, so the Tag stores tfoot+1.
            OpexSheet.Cells[tlRow, 1].Tag = iRow + 1;

            // The LNG detail goes below this block. Its return value plus 1 is used as a row
            // number, the same 0-based to 1-based step as elsewhere. A result of 0 or less leaves
            // the "0" placeholder in place.
            int RowOPLNG = OperatingPersonnelLNG(OpexSheet, node, ref iRow);
            if (RowOPLNG > 0)
            {
                SetSpreadFormula(OpexSheet.Cells[thead, 6], _dataCol1s + (RowOPLNG + 1).ToString());
                OpexSheet.Cells[thead, 0].Tag = _rowOPLNGStart;
            }

            if (OpexSheet.Cells[_RowTotalOthr, 6].Text.Length == 0)
            {
                SetSpreadFormula(OpexSheet.Cells[_RowTotalOthr, 6], "0");
            }
            else
            {
                // The text is read, the cell cleared and a formula set in its place. The first
                // character is dropped and the rest is passed to Summit.Wrap with Include.Outer.
                string othrFormula = OpexSheet.Cells[_RowTotalOthr, 6].Text;
                OpexSheet.Cells[_RowTotalOthr, 6].Text = string.Empty;
                SetSpreadFormula(OpexSheet.Cells[_RowTotalOthr, 6], Summit.Wrap(othrFormula.Substring(1), Summit.Include.Outer));
            }
            // Runs last so it copies the final formulas. It covers every row from Expatriates to
            // the total, e.g. rows 10 to 22 give 13 rows, copied across _fieldLife-1 columns.
            OpexSheet.FillRange(_RowTotalExpat, 6, tfoot - _RowTotalExpat + 1, 1, _fieldLife - 1, FillDirection.Right);

            iRow = iRow + 1;

            // Returns tfoot rather than the cursor, which now sits past the LNG detail and one
            // further row.
            return tfoot;
        }
    }
}
