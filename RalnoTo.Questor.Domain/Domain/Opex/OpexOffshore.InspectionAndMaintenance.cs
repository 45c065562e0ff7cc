/*
 * Builds the inspection and maintenance part of an offshore OPEX sheet in a FarPoint SheetView. It
 * writes labels, unit cells, formulas and yearly fill-right ranges, and registers each cost in an
 * OpexNode tree. InspectionAndMaintenance calls the platform, pipeline, power cable, subsea, wind
 * farm and UDC sections in turn. Each one moves the shared row cursor iRow by ref and reports
 * whether it wrote anything, and the total rows they leave are collected into one summing formula.
 * Summary lines per category and a grand total row follow. Page breaks are marked by tagging
 * column 2 of the row after the cursor, tracked through the TopOfPageRow value that the methods
 * pass along.
 */
using System;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.QuestorShared;
using FarPoint.Win.Spread;

namespace RalnoTo.Questor.Domain.Opex {
    /// <summary>
    /// OpexOffshore class
    /// </summary>
    public sealed partial class OpexOffshore : OpexBase {
        /// <summary>
        /// OperatingPersonnelUDC
        /// </summary>
        private void OperatingPersonnelUDC(SheetView OpexSheet, OpexNode nodeOperPersonal, ref int iRow, ref string Summ1) {
            // Local page-top cursor that InsertPageBreak receives by ref before each three-row
            // block; it starts at 26 rather than following the caller's page position.
            int topRow = 26;
            OpexNode node = OpexNode.Create(nodeOperPersonal, "UDC", "User defined components");
            for (int IC = 1; IC <= this._noUserdefinedcomponents; ++IC) {
                InsertPageBreak(ref topRow, iRow, 3);

                ++iRow;
                ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 1], "UDC_Name_" + IC);

                OpexNode nodeperUDC = OpexNode.Create(node, this.GetComponentId("UDC", IC), GetComponentAlias("UDC", IC));

                ++iRow;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Annual cost";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/yr\"");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_UDC_Personnel_Cost_" + IC);
                OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
                // Binds the editable annual cost cell in column 5 to the node, with a per-year
                // currency unit.
                OpexNode.CreateValue(OpexSheet, nodeperUDC, "AnnCost", "Annual cost", QValueType.Double, iRow, 5, GetCurrencyPerUnit("yr"));

                ++iRow;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Total";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Yearly values occupy columns 6 through _fieldLife + 5, so with _fieldLife 20
                // column 5 sums columns 6..25.
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                // The first year column refers to the annual cost cell on the row above. The
                // FillRange below copies that formula into the remaining _fieldLife - 1 year
                // columns.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], OpexSheet.Cells[iRow - 1, 5].ToString());
                OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
                OpexNode.CreateYearlyValue(OpexSheet, nodeperUDC, "Total", "Total cost", QValueType.Double, iRow, 6, _fieldLife, GetCurrency());
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

                // Adds a "+" and an absolute-column reference to this Total row to the caller's
                // running formula; iRow + 1 turns the zero-based row index into a one-based
                // spreadsheet row number.
                Summ1 = Summ1 + "+" + _dataCol1s + "$" + (iRow + 1);
            }
        }

        /// <summary>
        /// InspectionAndMaintenance
        /// </summary>
        private int InspectionAndMaintenance(SheetView OpexSheet, OpexNode nodeParent, ref int iRow) {
            // Every category section and the summary lines hang under this node.
            OpexNode node = OpexNode.Create(nodeParent, "InspAndMaint", "Inspection and maintenance");

            // Page tracking for this section starts on the row after the operating personnel
            // total.
            int TopOfPageRow = _rowOPTotal + 1;
            Platforms(OpexSheet, node, ref iRow, ref TopOfPageRow);
            this._rowPTTotal = iRow;
            // Platforms is always included, so its total seeds the formula without a leading "+";
            // the later sections append "+col$row" terms only when they report true.
            string formula = this._dataCol1s + "$" + this._rowPTTotal;

            if(Pipelines(OpexSheet, node, ref iRow, ref TopOfPageRow)) {
                formula = formula + "+" + this._dataCol1s + "$" + iRow;
                this._rowPLTotal = iRow;
            }

            #region Power cables OPEX
            // The _rowXXTotal fields set here are read again by InspectionAndMaintenanceTotal
            // below, so these calls must run before the summary lines are written.
            if(PowerCableInspectionAndMaintenance(OpexSheet, node, ref iRow, ref TopOfPageRow)) {
                this._rowPCTotal = iRow;
                formula = formula + "+" + this._dataCol1s + "$" + this._rowPCTotal;
            }
            #endregion

            #region Subsea OPEX
            if(SubseaInspectionAndMaintenance(OpexSheet, node, ref iRow, ref TopOfPageRow)) {
                this._rowSSTotal = iRow;
                formula = formula + "+" + this._dataCol1s + "$" + this._rowSSTotal;
            }
            #endregion

            #region Wind Farm OPEX
            if(this.WindFarmInspectionAndMaintenance(OpexSheet, node, ref iRow, ref TopOfPageRow)) {
                this._rowOWFTotal = iRow;
                formula = formula + "+" + this._dataCol1s + "$" + this._rowOWFTotal;
            }
            #endregion

            #region UDC OPEX

            var iRowUDC = this.InspectionAndMaintenanceUDC(OpexSheet, node, ref iRow, ref TopOfPageRow);
            // -1 marks "no UDC section"; the UDC summary line is only requested when the section
            // exists.
            int rowTotalUDC = iRowUDC ? iRow :-1;
            if(iRowUDC) {
                formula = formula + "+" + this._dataCol1s + "$" + rowTotalUDC;
            }

            #endregion

            #region INSP AND MAINT HEADER
            // If the last section left a page-break tag on the next row, that tag is cleared and
            // up to 80 rows above are searched for the nearest tagged row, which becomes the page
            // top. ForcePageBreakOnGroup then decides again whether the 7-row header block needs a
            // break.
            if(OpexSheet.Cells[iRow + 1, 2].Tag != null) {
                OpexSheet.Cells[iRow + 1, 2].Tag = null;
                for(int Row = iRow; Row > iRow - 80; Row--) {
                    if(OpexSheet.Cells[Row, 2].Tag != null) {
                        TopOfPageRow = Row;
                        break;
                    }
                }
            }
            this.ForcePageBreakOnGroup(iRow, ref TopOfPageRow, 7);

            iRow = iRow + 1;
            // This root row is also returned as imHeaderRow and later gets the row after the
            // section end in its column 1 tag.
            int rowRootInspectionMaint = iRow;
            this._rowIMStart = iRow;
            this.DefineColumnWidths(iRow, 2);

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 0].Text = "Inspection and maintenance";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

            int imHeaderRow = iRow - 1;
            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7f;
            this.InsertYears(ref iRow);
            OpexSheet.Cells[iRow, 1].Tag = this._rowOPTotal;
            int ExtraRows = 0;

            // Each call returns the cursor unchanged when the category has no total row, and one
            // row further down otherwise. ExtraRows therefore counts the summary lines actually
            // written.
            var I = this.InspectionAndMaintenanceTotal(iRow, this._rowPTTotal, this._rowIMPLTStart, "btnPlatforms", "Platforms");
            ExtraRows += (I - iRow);
            iRow = I;
            I = this.InspectionAndMaintenanceTotal(iRow, this._rowPLTotal, this._rowIMPLNStart, "btnPipelinesCost", "Pipelines");
            ExtraRows += (I - iRow);
            iRow = I;
            I = this.InspectionAndMaintenanceTotal(iRow, this._rowPCTotal, this._rowIMPCStart, "btnPowerCablesCost", "Power cables");
            ExtraRows += (I - iRow);
            iRow = I;
            I = this.InspectionAndMaintenanceTotal(iRow, this._rowSSTotal, this._rowIMSSStart, "btnSubseaCost", "Subsea");
            ExtraRows += (I - iRow);
            iRow = I;
            I = this.InspectionAndMaintenanceTotal(iRow, this._rowOWFTotal, this._rowIMOWFStart, "btnWindFarmsCost", "Wind farms");
            ExtraRows += (I - iRow);
            iRow = I;

            if(iRowUDC) {
                I = this.InspectionAndMaintenanceTotal(iRow, rowTotalUDC, this._rowIMUDCStart, "btnIMUDCCost", "User defined components");
                ExtraRows += (I - iRow);
                iRow = I;
            }

            // Spacer row of height 7 between the summary lines and the grand total.
            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7f;
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Total inspection & maintenance cost";

            this.ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            // The grand total first-year cell sums the first-year column of every section total
            // collected in formula.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], formula);
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // Starts at the first summary line and spans the summary lines, the spacer and the
            // total row. With 3 summary lines and the total on row 50, ExtraRows is 3 and rows
            // 47..50 are filled right.
            OpexSheet.FillRange(iRow - ExtraRows - 1, 6, ExtraRows + 2, 1, _fieldLife - 1, FillDirection.Right);
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // Passes the total row to AddRowToFixedOpexCost.
            AddRowToFixedOpexCost(iRow);

            iRow = iRow + 1;
            OpexSheet.Cells[rowRootInspectionMaint, 1].Tag = iRow;

            #endregion
            return imHeaderRow;
        }

        /// <summary>
        /// InspectionAndMaintenanceTotal
        /// </summary>
        private int InspectionAndMaintenanceTotal(int cursorRow, int rowTotal, int rowIMStart, string buttonStyle, string heading) {
            // When rowTotal is -1 or less nothing is written and the cursor is returned as
            // received.
            int rw = cursorRow;
            if(rowTotal > -1) {
                rw++;
                this.ShowHeaderText(rw);
                OpexSheet.Cells[rw, 0].Tag = rowIMStart;
                OpexSheet.Cells[rw, 1].StyleName = buttonStyle;
                OpexSheet.Cells[rw, 1].Value = heading;
                OpexSheet.Cells[rw, 1].ColumnSpan = 3;
                OpexSheet.Cells[rw, 1].Tag = this._rowSSTotal;
                SetSpreadFormula(OpexSheet.Cells[rw, 4], "Curr");
                OpexSheet.Cells[rw, 4].StyleName = "unit";
                // Links year one of the summary line to the category's total row. The caller's
                // FillRange later extends it across the remaining years.
                SetSpreadFormula(OpexSheet.Cells[rw, 6], this._dataCol1s + "$" + rowTotal);
                OpexSheet.Cells[rw, 6].StyleName = "LcCurLt";
                SetSpreadFormula(OpexSheet.Cells[rw, 5], "SUM(" + OpexSheet.Cells[rw, 6, rw, _fieldLife + 5] + ")");
                OpexSheet.Cells[rw, 5].StyleName = "LcCur";
            }
            return rw;
        }

        /// <summary>
        /// Solution specific Inspection and maintenance OPEX cost section
        /// </summary>
        /// <returns>
        /// true if this solution type is valid and has UDC inspection and maintence OPEX, else false
        /// </returns>
        private bool InspectionAndMaintenanceUDC(SheetView OpexSheet, OpexNode nodeParent, ref int iRow, ref int TopOfPageRow) {
            // No UDCs means no section, no rows consumed and no change to TopOfPageRow.
            if(this._noUserdefinedcomponents <= 0) {
                return false;
            }

            // Reserves four header rows plus four per UDC so the whole group can move to a new
            // page when it would not fit.
            this.ForcePageBreakOnGroup(iRow, ref TopOfPageRow, 4 + this._noUserdefinedcomponents * 4);
            iRow = iRow + 1;
            int rowRootInspectionMaintUDC = iRow;
            this._rowIMUDCStart = iRow;
            this.DefineColumnWidths(iRow, 2);

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 0].Text = "User defined components inspection & maintenance";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7f;
            this.InsertYears(ref iRow);
            OpexNode nodeudc = OpexNode.Create(nodeParent, "UDCs", "User defined components");

            // First row of the per-UDC blocks; the final FillRange starts here.
            int iRowTotal = iRow + 1;
            string udcFormula = string.Empty;
            int innerForcePageBreaker = 0;

            for (int iudc = 1; iudc <= this._noUserdefinedcomponents; iudc++) {
                // Uses its own counter starting at 0, separate from TopOfPageRow, to space breaks
                // between UDC blocks.
                this.InsertPageBreak(ref innerForcePageBreaker, iRow, 4);

                iRow = iRow + 1;
                this.ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 1], "UDC_Name_" + iudc);
                OpexNode nodeperudc = OpexNode.Create(nodeudc, this.GetComponentId("UDC", iudc), this.GetComponentAlias("UDC", iudc));

                iRow = iRow + 1;
                this.ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Annual cost";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/yr\"");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // The annual inspection cost comes from the per-UDC name "_UDC_Inspection_" +
                // index. The personnel variant uses "_UDC_Personnel_Cost_" + index.
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_UDC_Inspection_" + iudc);
                OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
                OpexNode.CreateValue(OpexSheet, nodeperudc, "AnnCost", "Annual cost", QValueType.Double, iRow, 5, GetCurrencyPerUnit("yr"));

                iRow = iRow + 1;
                this.ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Total";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], OpexSheet.Cells[iRow - 1, 5].ToString());
                OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
                OpexNode.CreateYearlyValue(OpexSheet, nodeperudc, "Total", "Total cost", QValueType.Double, iRow, 6, _fieldLife, GetCurrency());
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                // Collects a "+" and a reference to each UDC Total row, using the one-based number
                // iRow + 1.
                udcFormula = udcFormula + "+" + this._dataCol1s + (iRow + 1);
            }

            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7f;
            iRow = iRow + 1;
            this.ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total user defined components I&M cost";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // The leading "0" keeps the expression valid despite the first "+": with totals on
            // rows 12 and 15 it becomes "0+F12+F15" (column letter from _dataCol1s), which is then
            // wrapped by SpreadHelper.Round with -3.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("0" + udcFormula, -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            OpexNode.CreateYearlyValue(OpexSheet, nodeudc, "TotalUDC", "Total user defined components I&M cost", QValueType.Double, iRow, 6, _fieldLife, GetCurrency());
            // Fills right from the first UDC row through the section total, which covers the
            // per-UDC Total rows and the section total in one call.
            OpexSheet.FillRange(iRowTotal, 6, iRow - iRowTotal + 1, 1, _fieldLife - 1, FillDirection.Right);
            // Leaves iRow one past the total row, which equals that row's one-based number. The
            // caller uses it directly as rowTotalUDC in its formula.
            iRow = iRow + 1;
            OpexSheet.Cells[rowRootInspectionMaintUDC, 1].Tag = iRow;
            this.ForcePageBreak(iRow, ref TopOfPageRow);

            return true;
        }

        /// <summary>
        /// Forces a page break based on current row and row for group header
        /// </summary>
        /// <param name="iRow">Current row</param>
        /// <param name="TopOfPageRow">Top of page group header row</param>
        private void ForcePageBreak(int iRow, ref int TopOfPageRow) {
            // Breaks only when more than _PageSize rows have passed since the page top. With
            // TopOfPageRow 100 and iRow 160 the gap is 60. The break tag goes on the next row,
            // which becomes the new page top.
            if((iRow - TopOfPageRow) > _PageSize) {
                OpexSheet.Cells[iRow + 1, 2].Tag = 1;
                TopOfPageRow = iRow + 1;
            }
        }

        /// <summary>
        /// Forces a page break if OPEX group header falls at end of page
        /// </summary>
        /// <param name="iRow">Current row</param>
        /// <param name="TopOfPageRow">Group header row</param>
        /// <param name="GroupRowCount">Expected row count for OPEX group</param>
        private void ForcePageBreakOnGroup(int iRow, ref int TopOfPageRow, int GroupRowCount) {
            // Adds the expected group height to the rows already used. With TopOfPageRow 100, iRow
            // 150 and GroupRowCount 7 it tests 57 against _PageSize, so a header is moved instead
            // of being left alone at a page end.
            if((iRow - TopOfPageRow + GroupRowCount) > _PageSize) {
                OpexSheet.Cells[iRow + 1, 2].Tag = 1;
                TopOfPageRow = iRow + 1;
            }
        }
    }
}
