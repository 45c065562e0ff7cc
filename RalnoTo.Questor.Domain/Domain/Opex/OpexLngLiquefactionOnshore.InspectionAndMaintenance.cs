/*
 * Builds two sections of the onshore LNG liquefaction opex sheet: inspection and maintenance costs
 * for each LNG train, and a summary of consumables and logistics/vehicle costs. Both methods
 * advance a shared row cursor passed by ref. Each writes labels, units and formulas into the first
 * year column (6), copies that column across the field life with FillRange, and sums the years
 * into column 5. Named cells created with AddCustomName let the per-train formulas point back at
 * the shared labour rate and hours rate. Formulas use 1-based A1 references built from the 0-based
 * row cursor. The header row's Tag records the row just past each section.
 */
using System;
using FarPoint.Win;
using FarPoint.Win.Spread;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.QuestorShared;

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexLngLiquefactionOnshore : OpexBase
    {
        /// <summary>
        /// Returns iIMStart - 4, a position tied to the start of the section rather than to its
        /// final total row.
        /// </summary>
        private int InspectionAndMaintenance(SheetView OpexSheet, ref int iRow)
        {
            // Passed by ref to InsertPageBreak, so the helper can update this counter across every
            // call within the section.
            int iPgBrk = 4;
            string UUMFormulaRows = string.Empty;
            iRow++;
            int iBHR = iRow;  // record row - for sub-total later
            _rowIMStart = iRow;
            DefineColumnWidths(iRow, 2);
            iRow++;
            OpexSheet.Cells[iRow, 0].Text = "Inspection and maintenance";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            iRow++;
            InsertYears(ref iRow);
            // This is the first row of the block whose column 6 formulas are copied across the
            // year columns at the end.
            int iIMStart = iRow + 1;

            QUnit unit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Onshore).DefaultQUnit;  // using M unit so don't need None option - but could still be imperial mass - hrs per lb
            // This is the factor for converting one default unit to tonnes. With the tonne unit it
            // is 1.0, and all displayed values equal the raw inputs.
            double maintHrsPerConv = CoreUnitDatabase.Convert(QUnitCategoryID.Onshore, unit.ID, QUnitID.Mt, 1.0);

            iRow++;
            OpexSheet.Rows[iRow].Height = 7;

            if (_noLNG > 0)
            {
                int _rowLTStart = -1;
                string sum_LTrowsStr = string.Empty;
                iRow++;
                OpexSheet.Rows[iRow].Height = 7;  // add a gap
                InsertPageBreak(ref iPgBrk, iRow, 6, 13);
                iRow++;
                OpexSheet.Cells[iRow, 1].Text = "LNG liquefaction facilities";
                OpexSheet.Cells[iRow, 1].StyleName = "LcTxtBold";
                iRow++;

                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Labour rate";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr&\"/hr\"");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Labour_Rate");
                OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
                // The name lets each train's labour-cost formula reach this rate cell without
                // tracking its row.
                OpexSheet.AddCustomName("LNG_Inspection", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                iRow++;

                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Maintenance hrs per " + unit.Abbr;
                OpexSheet.Cells[iRow, 4].Text = "hr/" + unit.Abbr;
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                OpexSheet.Cells[iRow, _colConversionn].Value = maintHrsPerConv;
                // The cell formula references row iRow + 1 because the sheet index is 0-based and
                // A1 references are 1-based. If the factor is c, the cell shows
                // _MaintHrPerTonne*c.
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_MaintHrPerTonne*" + _colConversions + (iRow + 1));
                OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
                OpexSheet.AddCustomName("LNG_MaintHrPerTonne", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                // The factor's own cell is named so the manhours formula can divide it back out of
                // the displayed rate.
                OpexSheet.AddCustomName("LNG_MaintHrPerTonneConv", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
                iRow++;

                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Spares % of equip & matl cost";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], string.Empty);
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "_Inspection");
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
                // This row is remembered because every train's spares formula reads the percentage
                // in its column 6.
                _rowLTStart = iRow;
                iRow++;
                OpexSheet.Rows[iRow].Height = 7;  // add a gap
                for (int j = 1; j <= _noLNG; j++)
                {
                    InsertPageBreak(ref iPgBrk, iRow, 7, 8);
                    iRow++;
                    ShowHeaderText(iRow);

                    // Each train's heading is a formula on the per-train name, so it follows the
                    // input data.
                    SetSpreadFormula(OpexSheet.Cells[iRow, 1], "LNG_Name_" + j.ToString());
                    iRow++;

                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 2].Text = "Equipment Weight";
                    OpexSheet.Cells[iRow, 4].Text = unit.Abbr;
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    OpexSheet.Cells[iRow, _colConversionn].Value = maintHrsPerConv;
                    // Weight is divided by the same conversion factor that the hours rate is
                    // divided by in the manhours formula, so the product stays unit-consistent.
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "LNG_EquipWt_" + j.ToString() + "/" + _colConversions + (iRow + 1));
                    OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
                    iRow++;

                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 2].Text = "Manhours for specialist maint.";
                    OpexSheet.Cells[iRow, 4].Text = "hrs";
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    // Here a 1-based iRow points at the row above, the equipment-weight row. The
                    // formula is (EquipWt/c)*c*(_MaintHrPerTonne*c/c), which reduces to
                    // EquipWt*_MaintHrPerTonne for any factor c. The ComponentPresenceStr term for
                    // train j is appended to it.
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataColns + iRow + "*" + _colConversions + iRow + "*(LNG_MaintHrPerTonne/LNG_MaintHrPerTonneConv)" + ComponentPresenceStr("LNG", j));
                    OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
                    iRow++;

                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 2].Text = "Labour cost";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    // The result is labour rate times the manhours on the row above. As before, a
                    // 1-based iRow refers to the previous 0-based row.
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], "LNG_Inspection*" + _dataCol1s + iRow);
                    OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                    iRow++;

                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 2].Text = "Equip & matl spares";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    // The spares percentage is divided by 100. For example, equipment cost 800
                    // plus material cost 200 at 2.5 gives 25.
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], "(LNG_EquipCost_" + j + "+LNG_MatCost_" + j + ")*" +
                        _dataCol1s + (_rowLTStart + 1) + "/100" + ComponentPresenceStr("LNG", j));
                    OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
                    iRow++;

                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 1].Text = "Costs";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    // Column 5 sums columns 6 to _fieldLife+5. With a field life of 20, that
                    // covers columns 6 to 25, one per year.
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                    OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                    // As 1-based references, iRow-1 and iRow point to the labour-cost row and the
                    // spares row. Their sum is rounded by SpreadHelper.Round with -3 digits.
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(_dataCol1s + (iRow - 1) + "+" + _dataCol1s + iRow, -3));
                    OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                    // collect this expression to sum for total later on
                    sum_LTrowsStr += "+" + _dataCol1s + (iRow + 1);
                    iRow++;
                    OpexSheet.Rows[iRow].Height = 7;  // gap between LNG trains
                }
                iRow++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Total cost LNG liquefaction facilities";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], sum_LTrowsStr);
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                // The UUMFormulaRows string collects the subtotal rows that feed the overall
                // total. It stays empty when there are no LNG trains.
                UUMFormulaRows = UUMFormulaRows + "+" + _dataCol1s + (iRow + 1);
            }
            // When there are no trains, the value becomes "0", so the overall total still gets a
            // valid formula that evaluates to zero.
            if (UUMFormulaRows == string.Empty)
                UUMFormulaRows = "0";

            iRow++;
            OpexSheet.Rows[iRow].Height = 7;

            iRow++;
            OpexSheet.Cells[iRow, 1].Text = "Total cost inspection & maintenance";
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], UUMFormulaRows);
            // The overall total row is registered so fixed opex totals elsewhere can include it.
            AddRowToFixedOpexCost(iRow);
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // Column 6 formulas from iIMStart down to this total row are copied into the next
            // _fieldLife - 1 columns. With a field life of 20, that fills columns 7 to 25.
            OpexSheet.FillRange(iIMStart, 6, iRow - iIMStart + 1, 1, _fieldLife - 1, FillDirection.Right);
            iRow++;

            // The header row's Tag holds the first row after the section. Together with iBHR, it
            // marks the section's extent for later sub-totals.
            OpexSheet.Cells[iBHR, 1].Tag = iRow;
            return (iIMStart - 4);
        }

        private void LogisticsAndConsumables(SheetView OpexSheet, ref int iRow)
        {
            // These two calls must come first. They build their own sections, move iRow below
            // them, and return the rows that the summary lines reference.
            int iRowConsumablesTL = Consumables(OpexSheet, ref iRow);
            int iRowLogisticsTL = LogisticsAndVehicles(OpexSheet, ref iRow);

            iRow++;
            int iBHR = iRow;  // record row - for sub-total later
            _rowLCStart = iRow;
            DefineColumnWidths(iRow, 3);
            iRow++;
            OpexSheet.Cells[iRow, 0].Text = "Consumables, logistics & vehicles";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            iRow++;
            OpexSheet.Rows[iRow].Height = 7;

            InsertYears(ref iRow);
            iRow++;
            OpexSheet.Rows[iRow].Height = 7;
            iRow++;
            ShowHeaderText(iRow);
            // The row's Tag stores the start row of the consumables section, linking this summary
            // line to its detail section.
            OpexSheet.Cells[iRow, 0].Tag = _rowCNStart;
            OpexSheet.Cells[iRow, 1].Text = "Consumables cost";
            OpexSheet.Cells[iRow, 1].StyleName = "btnConsumablesCost";
            OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // The first-year cell points at the consumables total row. The +1 converts the
            // returned 0-based row to an A1 reference.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + (iRowConsumablesTL + 1));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            iRow++;
            ShowHeaderText(iRow);
            // The Tag stores the start row of the logistics and vehicles section, in the same way
            // as the consumables line.
            OpexSheet.Cells[iRow, 0].Tag = _rowLGStart;
            OpexSheet.Cells[iRow, 1].Text = "Logistics and vehicles cost";
            OpexSheet.Cells[iRow, 1].StyleName = "btnLogisticAndVehiclesCost";
            OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + (iRowLogisticsTL + 1));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            iRow++;
            OpexSheet.Rows[iRow].Height = 7;
            iRow++;
            // lines totall
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Consumables, logistics & vehicles cost";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // Suppose the consumables line is at 0-based row r, logistics at r+1, a gap at r+2,
            // and this total at r+3. Then 1-based iRow-2 and iRow-1 resolve to rows r and r+1.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + (iRow - 2) + "+" + _dataCol1s + (iRow - 1));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // Four rows are filled, from iRow-3 to iRow, including the gap row. Their column 6 is
            // copied across the remaining _fieldLife - 1 year columns.
            OpexSheet.FillRange(iRow - 3, 6, 4, 1, _fieldLife - 1, FillDirection.Right);
            iRow++;

            // The header row's Tag marks the row just past this section, as it does for inspection
            // and maintenance.
            OpexSheet.Cells[iBHR, 1].Tag = iRow;
        }
    }
}
