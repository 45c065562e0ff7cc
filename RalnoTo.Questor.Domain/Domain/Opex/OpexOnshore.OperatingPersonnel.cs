/*
 * Lays out the operating personnel block of the onshore opex sheet, starting at the caller's row
 * cursor and moving it past every row written. It writes count rows for expatriates, management
 * and other staff, then one cost row for each kind of component present, then a total row whose
 * first-year cell adds those cost rows. The per-component builders then add detail blocks below
 * the total, and each positive row they return becomes the first-year reference of its summary
 * row. Finally the first-year column, from the expatriate row down to the total, is filled right
 * across the remaining field-life years.
 */
#region

using FarPoint.Win.Spread;

#endregion

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexOnshore : OpexBase
    {
        #region private methods

        /// <summary>
        /// Returns the zero-based index of the total cost row, while iRow ends one row past the
        /// last row written by this method or by the detail builders. _fieldLife and the component
        /// counts decide the year columns and which rows appear, so they must be set before the
        /// call.
        /// </summary>
        private int OperatingPersonnel(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
        {
            string Formula = "";

            iRow += 1;
            // Remembered so that, once the total is written, its column 1 tag can be set from the
            // total row.
            int IrowHighLight = iRow;
            _rowOPStart = iRow;

            DefineColumnWidths(iRow, 1);

            iRow += 1;
            OpexSheet.Cells[iRow, 0].Text = "Operating personnel";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

            OpexNode node = OpexNode.Create(nodeParent, "OpPersonnel", "Operating personnel");
            iRow += 1;
            OpexSheet.Rows[iRow].Height = 7f;
            // InsertYears writes the year headings and moves iRow itself through the shared ref
            // cursor.
            InsertYears(ref iRow);
            iRow += 1;
            OpexSheet.Rows[iRow].Height = 7f;

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Personnel count";

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Expatriates";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            //Set to 0, don't blank out
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
            _RowTotalExpat = iRow;

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Management";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            //Set to 0, don't blank out
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
            _RowTotalMngt = iRow;

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Other";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Left empty here rather than set to 0, with _TotalOthrCount reset. After the detail
            // builders run, an empty cell becomes 0 and any other text is turned into a formula.
            OpexSheet.Cells[iRow, 6].Text = string.Empty;
            OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
            _RowTotalOthr = iRow;
            _TotalOthrCount = 0;

            iRow += 1;
            OpexSheet.Rows[iRow].Height = 7f;

            // Each of the four component rows appears only when its count is positive. Column 5
            // sums the year columns 6 to _fieldLife + 5, one column per year, so with _fieldLife
            // 20 that is columns 6 to 25.
            if (_noWellpadGroups + _noPF > 0)
            {
                iRow += 1;

                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Wellpad & production facilities";
                OpexSheet.Cells[iRow, 1].StyleName = "btnOPWGPFCost";
                OpexSheet.Cells[iRow, 1].ColumnSpan = 2;
                OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" +
                                                                    OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] +
                                                                    ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

                // Appends a reference to this row's first-year cell. The +1 turns the zero-based
                // row index into the sheet's one-based row number, so row index 14 gives
                // _dataCol1s followed by 15.
                Formula += "+" + _dataCol1s + (iRow + 1);
            }

            // Kept so the detail block built later can be linked back to this summary row.
            int rowWGPF = iRow;
            if (_noTF > 0)
            {
                iRow += 1;

                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Terminal facilities";
                OpexSheet.Cells[iRow, 1].StyleName = "btnOPTFCost";
                OpexSheet.Cells[iRow, 1].ColumnSpan = 2;
                OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" +
                                                                    OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] +
                                                                    ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

                Formula += "+" + _dataCol1s + (iRow + 1);
            }

            int rowTF = iRow;
            if (_noPipelines > 0)
            {
                iRow += 1;

                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Pipelines";
                OpexSheet.Cells[iRow, 1].StyleName = "btnOPPLCost";
                OpexSheet.Cells[iRow, 1].ColumnSpan = 2;
                OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" +
                                                                    OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] +
                                                                    ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

                Formula += "+" + _dataCol1s + (iRow + 1);
            }

            int rowPL = iRow;
            if (_noUserdefinedcomponents > 0)
            {
                iRow += 1;

                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "User defined components";
                OpexSheet.Cells[iRow, 1].StyleName = "btnOPUDCCost";
                OpexSheet.Cells[iRow, 1].ColumnSpan = 2;
                OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" +
                                                                    OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] +
                                                                    ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

                Formula += "+" + _dataCol1s + (iRow + 1);
            }

            int rowUD = iRow;

            iRow += 1;
            OpexSheet.Rows[iRow].Height = 7f;
            iRow += 1;
            OpexSheet.Cells[iRow, 1].Text = "Total operating personnel cost";
            ShowHeaderText(iRow);
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // With no component rows Formula is empty and the first-year total is 0. Otherwise it
            // is the chain of references, such as +X15+X16 for two rows.
            if (Formula.Length == 0)
            {
                OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            }
            else
            {
                OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], Formula);
            }

            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

            int finalRow = iRow;
            // Passes the total row to AddRowToFixedOpexCost before the detail blocks move the
            // cursor on.
            AddRowToFixedOpexCost(iRow);
            // Tags the section's first row with iRow + 1, computed from the total row before any
            // detail block is added.
            OpexSheet.Cells[IrowHighLight, 1].Tag = iRow + 1;

            int rowOPWGPF;
            // Each builder gets the section node and the shared cursor. A positive result is the
            // row whose first-year cell replaces the 0 placed in the matching summary row. Column
            // 0 of that summary row is then tagged with the start row the builder recorded.
            if((rowOPWGPF = OperatingPersonnelWGandPF(OpexSheet, node, ref iRow))>0)
            {
                OpexBase.SetSpreadFormula(OpexSheet.Cells[rowWGPF, 6],(Formula=_dataCol1s + (rowOPWGPF + 1)));
                OpexSheet.Cells[rowWGPF, 0].Tag = _rowOPWGPFStart;
            }

            int rowOPTF;
            if ((rowOPTF = OperatingPersonnelTF(OpexSheet, node, ref iRow))>0)
            {
                OpexBase.SetSpreadFormula(OpexSheet.Cells[rowTF, 6], (Formula=_dataCol1s + (rowOPTF + 1)));
                OpexSheet.Cells[rowTF, 0].Tag = _rowOPTFStart;
            }

            int rowOPPL;
            if((rowOPPL = OperatingPersonnelPL(OpexSheet, node, ref iRow))>0)
            {
                OpexBase.SetSpreadFormula(OpexSheet.Cells[rowPL, 6], (Formula=_dataCol1s + (rowOPPL + 1)));
                OpexSheet.Cells[rowPL, 0].Tag = _rowOPPLStart;
            }

            int rowOPUD;
            if((rowOPUD = OperatingPersonnelUDC(OpexSheet, node, ref iRow))>0)
            {
                OpexBase.SetSpreadFormula(OpexSheet.Cells[rowUD, 6], (Formula=_dataCol1s + (rowOPUD + 1)));
                OpexSheet.Cells[rowUD, 0].Tag = _rowOPUDStart;
            }

            //Set to 0, don't blank out
            if (OpexSheet.Cells[_RowTotalOthr, 6].Text.Length == 0)
            {
                OpexBase.SetSpreadFormula(OpexSheet.Cells[_RowTotalOthr, 6], "0");
            }
            else
            {
                // Text that is not empty is cleared and rewritten as a formula. Its first
                // character is dropped and the rest is passed to Summit.Wrap with Include.Outer.
                string Temp = OpexSheet.Cells[_RowTotalOthr, 6].Text;
                OpexSheet.Cells[_RowTotalOthr, 6].Text = string.Empty;
                OpexBase.SetSpreadFormula(OpexSheet.Cells[_RowTotalOthr, 6], Summit.Wrap(Temp.Substring(1), Summit.Include.Outer));
            }

            // Copies first-year column 6, from the expatriate row through the total row, into the
            // next _fieldLife - 1 columns so that every year gets the same entries. With
            // _fieldLife 20 this fills columns 7 to 25.
            OpexSheet.FillRange(_RowTotalExpat, 6, finalRow - _RowTotalExpat + 1, 1, _fieldLife - 1, FillDirection.Right);

            // Leaves the cursor one row past everything written for the next section.
            iRow += 1;

            // Returns the total row rather than the cursor, so callers can refer to the section
            // total.
            return finalRow;
        }

        #endregion private methods
    }
}
