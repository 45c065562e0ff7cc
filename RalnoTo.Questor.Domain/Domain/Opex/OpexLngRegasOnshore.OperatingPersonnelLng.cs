/*
 * Lays out the personnel section for the regasification facilities on an opex spreadsheet and
 * registers its cells in a tree of OpexNode values. The single method first writes rate, days-on,
 * days-off and percentage inputs for three staff groups. It then writes a year header, three
 * head-count totals, and one 13-row block per LNG component, whose formulas derive day and night
 * head counts and a yearly cost. The inputs get sheet-wide custom names that the component
 * formulas read, and the first-year formulas of the total and component rows are then copied right
 * across the field life. Fields such as _OPRowExpat, _OPRowManage, _OPRowOther, _TotalOthrCount
 * and the _RowTotal* rows outlive this call, so whichever block is built while a _OPRow* field is
 * -1 becomes the one later blocks point at.
 */
using RalnoTo.Questor.Core;
using FarPoint.Win.Spread;
using RalnoTo.Questor.QuestorShared;

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexLngRegasOnshore : OpexBase
    {
        /// <summary>
        /// Writes the section starting one row below iRow, advances iRow past it and returns the
        /// index of the "Total LNG regasifications cost" row, or returns -1 without touching the
        /// sheet when _noLNG is zero. iRow holds zero-based row indices, so every A1 reference
        /// built below adds one to reach the spreadsheet row number, and a reference to "iRow + 1"
        /// means the current row itself.
        /// </summary>
        private int OperatingPersonnelLNG(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
        {
            if (_noLNG == 0) return -1;

            // Passed by reference to InsertPageBreak before each component block, so whatever
            // value that call leaves here carries over to the next component.
            int pageBreakRow = 26;
            // Collects one "+" and A1 reference per component cost row; the grand-total formula is
            // "0" followed by this text.
            string rowSumLNG = "";

            iRow += 1;
            // Kept so that, once the section is finished, the index of the row after it can be
            // stored in this row's Tag.
            int staticHeadRow = iRow;

            _rowOPLNGStart = iRow;

            DefineColumnWidths(iRow, 1);
            iRow += 1;
            OpexSheet.Cells[iRow, 0].Text = "Operating personnel - Regasification facilities";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

            OpexNode nodeLNG = OpexNode.Create(nodeParent, "Regass", "Regasification facilities");

            iRow += 1;
            OpexSheet.Rows[iRow].Height = 7;
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Expatriate personnel";

            OpexNode nodeExpat = OpexNode.Create(nodeLNG, "Expat", "Expatriate personnel");

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Annual unit cost";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/yr\"");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            // While _OPRowExpat is -1 the input takes the workbook name _Expats_Rate; otherwise
            // its formula is the ToString text of the matching cell in the block whose rate row
            // _OPRowExpat records, so later blocks follow the first one's inputs.
            if (_OPRowExpat == -1)
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Expats_Rate");
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowExpat, 5].ToString());

            OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
            // Each component's cost formula reads this value through the name ExpatsLNG_Rate
            // rather than through the cell address.
            OpexSheet.AddCustomName("ExpatsLNG_Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            // Registers column 5 of this row as the AnnualUC value of the expatriate node, with
            // the per-year currency unit from GetCurrencyPerUnit.
            OpexNode.CreateValue(OpexSheet, nodeExpat, "AnnualUC", "Annual unit cost", QValueType.gdbCurrn, iRow, 5, GetCurrencyPerUnit("yr"));

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Days on";
            OpexSheet.Cells[iRow, 4].Text = "days";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            // Days on, days off and percentage follow the same rule, at offsets +1, +2 and +3 from
            // the recorded rate row.
            if (_OPRowExpat == -1)
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Expats_DaysOn");
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowExpat + 1, 5].ToString());

            OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
            OpexSheet.AddCustomName("ExpatsLNG_DaysOn", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeExpat, "DaysOn", "Days on", QValueType.gdbCurrn, iRow, 5, "days");

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Days off";
            OpexSheet.Cells[iRow, 4].Text = "days";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            if (_OPRowExpat == -1)
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Expats_DaysOff");
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowExpat + 2, 5].ToString());

            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName("ExpatsLNG_DaysOff", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeExpat, "DaysOff", "Days off", QValueType.gdbCurrn, iRow, 5, "days");

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Percentage of staff";
            OpexSheet.Cells[iRow, 4].Text = "%";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            // The field is only set at the last input of the group: the percentage row is three
            // rows below the rate, so iRow - 3 is the rate row that the +1, +2 and +3 offsets
            // assume. Setting it here keeps all four inputs of this first block on the underscore
            // names.
            if (_OPRowExpat == -1)
            {
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Expats_Percentage");
                _OPRowExpat = iRow - 3;
            }
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowExpat + 3, 5].ToString());

            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName("ExpatsLNG_Percentage", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeExpat, "StaffPct", "Percentage of staff", QValueType.gdbCurrn, iRow, 5, "%");

            iRow += 1;
            OpexSheet.Rows[iRow].Height = 7;
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Management personnel";

            OpexNode nodeManage = OpexNode.Create(nodeLNG, "Mgmt", "Management personnel");

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Annual unit cost";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/yr\"");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            // Management inputs repeat the expatriate pattern with _OPRowManage and the
            // _Management_* names.
            if (_OPRowManage == -1)
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Management_Rate");
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowManage, 5].ToString());

            OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
            OpexSheet.AddCustomName("ManagementLNG_Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeManage, "AnnualUC", "Annual unit cost", QValueType.gdbCurrn, iRow, 5, GetCurrencyPerUnit("yr"));

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Days on";
            OpexSheet.Cells[iRow, 4].Text = "days";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            if (_OPRowManage == -1)
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Management_DaysOn");
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowManage + 1, 5].ToString());

            OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
            OpexSheet.AddCustomName("ManagementLNG_DaysOn", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeManage, "DaysOn", "Days on", QValueType.gdbCurrn, iRow, 5, "days");

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Days off";
            OpexSheet.Cells[iRow, 4].Text = "days";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            if (_OPRowManage == -1)
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Management_DaysOff");
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowManage + 2, 5].ToString());

            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName("ManagementLNG_DaysOff", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeManage, "DaysOff", "Days off", QValueType.gdbCurrn, iRow, 5, "days");

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Percentage of staff";
            OpexSheet.Cells[iRow, 4].Text = "%";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            if (_OPRowManage == -1)
            {
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Management_Percentage");
                // The percentage row minus 3 again gives the management rate row.
                _OPRowManage = iRow - 3;
            }
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowManage + 3, 5].ToString());

            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName("ManagementLNG_Percentage", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeManage, "StaffPct", "Percentage of staff", QValueType.gdbCurrn, iRow, 5, "%");

            iRow += 1;
            OpexSheet.Rows[iRow].Height = 7;
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Operating personnel";

            OpexNode nodeOperate = OpexNode.Create(nodeLNG, "Ops", "Operating personnel");

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Annual unit cost";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/yr\"");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            // Operating personnel have no percentage row, so only three inputs depend on
            // _OPRowOther.
            if (_OPRowOther == -1)
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_OpPersonnel_Rate");
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowOther, 5].ToString());

            OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
            OpexSheet.AddCustomName("OpPersonnelLNG_Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeOperate, "AnnualUC", "Annual unit cost", QValueType.gdbCurrn, iRow, 5, GetCurrencyPerUnit("yr"));

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Days on";
            OpexSheet.Cells[iRow, 4].Text = "days";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            if (_OPRowOther == -1)
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_OpPersonnel_DaysOn");
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowOther + 1, 5].ToString());

            OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
            OpexSheet.AddCustomName("OpPersonnelLNG_DaysOn", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeOperate, "DaysOn", "Days on", QValueType.gdbCurrn, iRow, 5, "days");

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Days off";
            OpexSheet.Cells[iRow, 4].Text = "days";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            if (_OPRowOther == -1)
            {
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_OpPersonnel_DaysOff");
                // Days off is the last input of this group, two rows below the rate, hence iRow -
                // 2 rather than iRow - 3.
                _OPRowOther = iRow - 2;
            }
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowOther + 2, 5].ToString());

            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName("OpPersonnelLNG_DaysOff", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeOperate, "DaysOff", "Days off", QValueType.gdbCurrn, iRow, 5, "days");

            iRow += 1;
            OpexSheet.Rows[iRow].Height = 7;

            // Takes iRow by reference, so the totals below start after whatever rows it writes.
            InsertYears(ref iRow);

            iRow += 1;
            OpexSheet.Rows[iRow].Height = 7;
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total expatriates";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Starts at "0"; each component appends "+" and the A1 reference of its expatriates
            // row, for example 0+<col>20+<col>33.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
            // Local total rows for this section; the fields _RowTotalExpat, _RowTotalMngt and
            // _RowTotalOthr are other total rows that receive the same references.
            int tRowTotalExpat = iRow;

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total management";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
            int tRowTotalMngt = iRow;

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total other";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Left empty rather than "0" because the loop builds a list of ranges in this cell's
            // Text, which is only turned into a SUM formula after the loop.
            OpexSheet.Cells[iRow, 6].Text = string.Empty;
            OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
            int tRowTotalOthr = iRow;

            iRow += 1;
            OpexSheet.Rows[iRow].Height = 7;

            // Each pass writes a 13-row block: name, expatriates, management, four day rows, four
            // night rows, cost and a spacer. Many formulas address neighbours by fixed offsets, so
            // inserting or moving a row inside the block breaks them.
            for (int i = 1; i <= _noLNG; i++)
            {
                // The 13 passed here equals the number of rows each block writes.
                InsertPageBreak(ref pageBreakRow, iRow, 13);
                iRow += 1;
                ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 1], "LNG_Name_" + i);

                // Every component gets its own node under the regasification node, keyed by
                // GetComponentId and titled by GetComponentAlias.
                OpexNode nodeItem = OpexNode.Create(nodeLNG, GetComponentId("LNG", i), GetComponentAlias("LNG", i));

                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Expatriates";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Expatriates are the percentage share of the nine rows below them: management
                // plus the eight day and night rows (A1 rows iRow + 2 to iRow + 10 are zero-based
                // rows iRow + 1 to iRow + 9). Example: 4 management and 36 others at 10% give 4.
                // SpreadHelper.Round with 0 wraps the product before ComponentPresenceStr is
                // appended.
                string formulaExpat = "SUM(" + _dataCol1s + (iRow + 2) + ":" + _dataCol1s + (iRow + 10) + ")*(ExpatsLNG_Percentage/100)";
                formulaExpat = SpreadHelper.Round(formulaExpat, 0);
                formulaExpat += ComponentPresenceStr("LNG", i);
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], formulaExpat);
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexNode.CreateYearlyValue(OpexSheet, nodeItem, "Expats", "Expatriates", QValueType.gdbCurrn, iRow, 6, _fieldLife);

                // iRow + 1 is this row's own A1 number, so both the shared and the local
                // expatriate totals gain this row.
                AppendSpreadFormula(OpexSheet.Cells[_RowTotalExpat, 6], "+" + _dataCol1s + (iRow + 1));
                AppendSpreadFormula(OpexSheet.Cells[tRowTotalExpat, 6], "+" + _dataCol1s + (iRow + 1));

                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Management";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Management is the percentage share of only the eight day and night rows (A1 iRow
                // + 2 to iRow + 9), so it excludes expatriates. Example: 40 others at 5% give 2.
                string formulaMgnt = "SUM(" + _dataCol1s + (iRow + 2) + ":" + _dataCol1s + (iRow + 9) + ")*(ManagementLNG_Percentage/100)";
                formulaMgnt = SpreadHelper.Round(formulaMgnt, 0);
                formulaMgnt += ComponentPresenceStr("LNG", i);
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], formulaMgnt);
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexNode.CreateYearlyValue(OpexSheet, nodeItem, "Mgnt", "Management", QValueType.gdbCurrn, iRow, 6, _fieldLife);

                AppendSpreadFormula(OpexSheet.Cells[_RowTotalMngt, 6], "+" + _dataCol1s + (iRow + 1));
                AppendSpreadFormula(OpexSheet.Cells[tRowTotalMngt, 6], "+" + _dataCol1s + (iRow + 1));

                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Others - day";
                OpexNode nodeOthrDay = OpexNode.Create(nodeItem, "OthersDay", "Others - day");
                OpexSheet.Cells[iRow, 2].Text = "Operators";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Day operators come from the per-component name LNG_TotalOperators_ followed by
                // the component number.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "LNG_TotalOperators_" + i + ComponentPresenceStr("LNG", i));
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexNode.CreateYearlyValue(OpexSheet, nodeOthrDay, "Ops", "Operators", QValueType.gdbCurrn, iRow, 6, _fieldLife);

                // Adds this block's eight day and night rows as one range to the shared
                // other-staff total. After 29 comma-separated ranges the next one opens a new
                // "+SUM(" group and the counter restarts; because _TotalOthrCount is a field, the
                // count carries over from earlier sections.
                if (_TotalOthrCount < 29)
                {
                    Cell tmpRow = OpexSheet.Cells[_RowTotalOthr, 6];
                    tmpRow.Text += ("," + _dataCol1s + (iRow + 1) + ":" + _dataCol1s + (iRow + 8));
                    _TotalOthrCount++;
                }
                else
                {
                    Cell tmpRow = OpexSheet.Cells[_RowTotalOthr, 6];
                    tmpRow.Text += (")+SUM(" + _dataCol1s + (iRow + 1) + ":" + _dataCol1s + (iRow + 8));
                    _TotalOthrCount = 0;
                }

                // The local total uses the same scheme keyed to the component number: components
                // 25, 50 and so on open a new "+SUM(" group, while the rest add a comma and a
                // range. With 25 components the text ends ",range24)+SUM(range25", and the ")"
                // added after the loop closes the last group.
                if (i % 25 == 0)
                {
                    Cell tmpRow = OpexSheet.Cells[tRowTotalOthr, 6];
                    tmpRow.Text += (")+SUM(" + _dataCol1s + (iRow + 1) + ":" + _dataCol1s + (iRow + 8));
                }
                else
                {
                    Cell tmpRow = OpexSheet.Cells[tRowTotalOthr, 6];
                    tmpRow.Text += ("," + _dataCol1s + (iRow + 1) + ":" + _dataCol1s + (iRow + 8));
                }

                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Maintenance";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Day maintenance comes from the per-component name LNG_TotalMaint_ followed by
                // the component number.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "LNG_TotalMaint_" + i + ComponentPresenceStr("LNG", i));
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexNode.CreateYearlyValue(OpexSheet, nodeOthrDay, "Maint", "Maintenance", QValueType.gdbCurrn, iRow, 6, _fieldLife);

                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Base personnel";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // A1 rows iRow - 1 and iRow are the day operators and day maintenance rows just
                // above; their sum × 0.3 is rounded up. Example: 8 + 4 = 12 gives 3.6, so 4.
                string formulaBase = "((" + _dataCol1s + (iRow - 1) + "+" + _dataCol1s + iRow + ")*0.3)";
                formulaBase = SpreadHelper.RoundUp(formulaBase, 0);
                formulaBase += ComponentPresenceStr("LNG", i);
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], formulaBase);
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexNode.CreateYearlyValue(OpexSheet, nodeOthrDay, "Base", "Base personnel", QValueType.gdbCurrn, iRow, 6, _fieldLife);

                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Catering / cleaning";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // One catering / cleaning person per 20 people in the three rows above (operators,
                // maintenance and base), rounded up. Example: 8 + 4 + 4 = 16 gives 0.8, so 1.
                string formulaCater = "SUM(" + _dataCol1s + (iRow - 2) + ":" + _dataCol1s + iRow + ")/20";
                formulaCater = SpreadHelper.RoundUp(formulaCater, 0);
                formulaCater += ComponentPresenceStr("LNG", i);
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], formulaCater);
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexNode.CreateYearlyValue(OpexSheet, nodeOthrDay, "Cater", "Catering / cleaning", QValueType.gdbCurrn, iRow, 6, _fieldLife);

                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Others - night";
                OpexNode nodeOthrNight = OpexNode.Create(nodeItem, "OthersNight", "Others - night");
                OpexSheet.Cells[iRow, 2].Text = "Operators";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // A1 row iRow - 3 is zero-based iRow - 4, the day operators row, so night
                // operators always equal day operators.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + (iRow - 3) + ComponentPresenceStr("LNG", i));
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexNode.CreateYearlyValue(OpexSheet, nodeOthrNight, "Ops", "Operators", QValueType.gdbCurrn, iRow, 6, _fieldLife);

                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Maintenance";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Night maintenance starts at zero.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexNode.CreateYearlyValue(OpexSheet, nodeOthrNight, "Maint", "Maintenance", QValueType.gdbCurrn, iRow, 6, _fieldLife);

                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Base personnel";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Night base personnel is night operators × 0.7 × 0.3, rounded up: A1 row iRow - 1
                // is the night operators row, two rows up. Example: 10 operators give 2.1, rounded
                // up to 3.
                string formulaBase2 = SpreadHelper.RoundUp(_dataCol1s + (iRow - 1) + "*0.7*0.3", 0);
                formulaBase2 += ComponentPresenceStr("LNG", i);
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], formulaBase2);
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexNode.CreateYearlyValue(OpexSheet, nodeOthrNight, "Base", "Base personnel", QValueType.gdbCurrn, iRow, 6, _fieldLife);

                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Catering / cleaning";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Same one-per-20 rule, applied over the night operators, maintenance and base
                // rows.
                string formulaCater2 = "SUM(" + _dataCol1s + (iRow - 2) + ":" + _dataCol1s + iRow + ")/20";
                formulaCater2 = SpreadHelper.RoundUp(formulaCater2, 0) + ComponentPresenceStr("LNG", i);
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], formulaCater2);
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexNode.CreateYearlyValue(OpexSheet, nodeOthrNight, "Cater", "Catering / cleaning", QValueType.gdbCurrn, iRow, 6, _fieldLife);

                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Cost";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Column 5 sums this row over the year columns 6 to _fieldLife + 5, which the fill
                // after the loop populates.
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                // Each head count is multiplied by its group's annual rate and by (days on + days
                // off) / days on. A1 rows iRow - 9 and iRow - 8 are the expatriates and management
                // rows, and iRow - 7 to iRow are the eight day and night rows. Example: 2
                // expatriates at 100000 with 28 days on and 28 days off give 2 × 100000 × 56 / 28
                // = 400000.
                string formulaUC = "(" + _dataCol1s + (iRow - 9) + "*ExpatsLNG_Rate*(ExpatsLNG_DaysOn+ExpatsLNG_DaysOff)/ExpatsLNG_DaysOn)"
                    + "+(" + _dataCol1s + (iRow - 8) + "*ManagementLNG_Rate*(ManagementLNG_DaysOn+ManagementLNG_DaysOff)/ManagementLNG_DaysOn)"
                    + "+(SUM(" + _dataCol1s + (iRow - 7) + ":" + _dataCol1s + iRow + ")*OpPersonnelLNG_Rate*(OpPersonnelLNG_DaysOn+OpPersonnelLNG_DaysOff)/OpPersonnelLNG_DaysOn)";
                // No presence suffix is added here; the head-count rows it multiplies carry their
                // own, apart from night maintenance, which is a plain 0.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(formulaUC, -3));
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

                // Records the cost row's A1 reference for the grand total.
                rowSumLNG += "+" + _dataCol1s + (iRow + 1);

                iRow += 1;
                OpexSheet.Rows[iRow].Height = 7;
            }

            // The list accumulated in Text begins with a comma. It is cleared from the cell and
            // placed, through Summit.Wrap, after a leading 0 argument inside SUM, and the closing
            // parenthesis ends any "+SUM(" group opened in the loop.
            if (OpexSheet.Cells[tRowTotalOthr, 6].Text.Length == 0)
                SetSpreadFormula(OpexSheet.Cells[tRowTotalOthr, 6], "0");
            else
            {
                string other = OpexSheet.Cells[tRowTotalOthr, 6].Text;
                OpexSheet.Cells[tRowTotalOthr, 6].Text = string.Empty;
                SetSpreadFormula(OpexSheet.Cells[tRowTotalOthr, 6], "SUM(0" + Summit.Wrap(other) + ")");
            }

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total LNG regasifications cost";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // With cost rows at A1 rows 40 and 53, this reads 0+<col>40+<col>53.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0" + rowSumLNG);
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // Copies column 6 of every row from the expatriate total down to this row rightwards
            // into the next _fieldLife - 1 columns, so the first-year cells written above act as
            // templates for every year, with relative references shifted per column.
            OpexSheet.FillRange(tRowTotalExpat, 6, iRow - tRowTotalExpat + 1, 1, _fieldLife - 1, FillDirection.Right);

            iRow += 1;
            // The head row's Tag keeps the index of the first row after this section.
            OpexSheet.Cells[staticHeadRow, 1].Tag = iRow;

            // After the increment above, iRow - 1 is the grand-total row just written.
            return (iRow - 1);
        }
    }
}
