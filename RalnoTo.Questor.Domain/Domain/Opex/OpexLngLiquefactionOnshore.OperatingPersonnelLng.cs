/*
 * Builds the operating-personnel block for LNG liquefaction in the opex sheet. It writes input
 * rows for the rate and rotation of expatriate, management and other staff, then three totals
 * rows, then one 13-row headcount and cost block for each LNG unit, and finally a grand cost row.
 * Input cells are given custom names that the per-unit formulas use. Formulas are written only in
 * column 6 and copied right across the field life by FillRange. Headcounts are also appended into
 * shared total rows held in _RowTotalExpat, _RowTotalMngt and _RowTotalOthr, so those rows must
 * already exist before the call.
 */
#pragma warning disable 1591

#region Using Directives
using System;
using RalnoTo.Questor.QuestorShared;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
#endregion

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexLngLiquefactionOnshore : OpexBase
    {
        /// <summary>
        /// Returns -1 and leaves iRow unchanged when _noLNG is 0. Otherwise it returns the row of
        /// the "Total LNG liquefactions cost" line and leaves iRow one row past it. That end row is
        /// also stored in the Tag of column 1 on the block's first row. Sheet rows here are
        /// 0-based, while the formula references built from _dataCol1s use iRow + 1 for the current
        /// row.
        /// </summary>
        private int OperatingPersonnelLNG(SheetView OpexSheet, ref int iRow)
        {
            if (_noLNG == 0)
            {
                return -1;
            }

            // Row budget passed by ref to InsertPageBreak, so it carries over from one unit block
            // to the next.
            int ExcelPageRows = 26;
            String CostEquations = String.Empty;

            //.............................
            // OPERATING PERSONNEL: FIRST
            //.............................
            iRow += 1;
            int nStartingRow = iRow;
            // Records the first row of this block in a class field, unlike nStartingRow, which is
            // only used at the end for the Tag.
            _rowOPLNGStart = iRow;
            DefineColumnWidths(iRow, 1);

            // heading
            iRow += 1;
            OpexSheet.Cells[iRow, 0].Text = "Operating personnel - Liquefaction facilities";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

            iRow += 1;
            OpexSheet.Rows[iRow].Height = 7f;

            // expats
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Expatriate personnel";

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Annual unit cost";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/yr\"");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The first block written takes its values from the named defaults such as
            // _Expats_Rate. Any later block links to the cells of that first block through
            // _OPRowExpat, which is set at the percentage row below.
            if (_OPRowExpat == -1)
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Expats_Rate");
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowExpat, 5].ToString());
            OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
            // Names the input cell so the cost formula in each unit block can refer to
            // ExpatsLNG_Rate instead of a cell address.
            OpexSheet.AddCustomName("ExpatsLNG_Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            iRow++;

            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Days on";
            OpexSheet.Cells[iRow, 4].Text = "days";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            if (_OPRowExpat == -1)
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Expats_DaysOn");
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowExpat + 1, 5].ToString());
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName("ExpatsLNG_DaysOn", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            iRow++;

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
            iRow++;

            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Percentage";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            if (_OPRowExpat == -1)
            {
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Expats_Percentage");
                // Rate, days on, days off and percentage sit in four consecutive rows, so iRow - 3
                // is the rate row. The else branches read the offsets +1, +2 and +3 from it, so
                // this row order must not change.
                _OPRowExpat = iRow - 3;
            }
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowExpat + 3, 5].ToString());

            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
                OpexSheet.AddCustomName("ExpatsLNG_Percentage", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            iRow++;

            // management
            OpexSheet.Rows[iRow].Height = 7f;
            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Management personnel";

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Annual unit cost";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/yr\"");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            if (_OPRowManage == -1)
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Management_Rate");
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowManage, 5].ToString());
            OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
            OpexSheet.AddCustomName("ManagementLNG_Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            iRow++;

            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Days on";
            OpexSheet.Cells[iRow, 4].Text = "days";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            if (_OPRowManage == -1)
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Management_DaysOn");
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowManage + 1, 5].ToString());
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName("ManagementLNG_DaysOn", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            iRow++;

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
            iRow++;

            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Percentage";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            if (_OPRowManage == -1)
            {
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Management_Percentage");
                // Same layout as the expatriate group: iRow - 3 is the management rate row.
                _OPRowManage = iRow - 3;
            }
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowManage + 3, 5].ToString());

            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
                OpexSheet.AddCustomName("ManagementLNG_Percentage", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            iRow++;

            // other
            OpexSheet.Rows[iRow].Height = 7f;
            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Operating personnel";

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Annual unit cost";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/yr\"");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            if (_OPRowOther == -1)
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_OpPersonnel_Rate");
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowOther, 5].ToString());
            OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
            OpexSheet.AddCustomName("OpPersonnelLNG_Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            iRow++;

            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Days on";
            OpexSheet.Cells[iRow, 4].Text = "days";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            if (_OPRowOther == -1)
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_OpPersonnel_DaysOn");
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowOther + 1, 5].ToString());
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName("OpPersonnelLNG_DaysOn", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            iRow++;

            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Days off";
            OpexSheet.Cells[iRow, 4].Text = "days";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            if (_OPRowOther == -1)
            {
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_OpPersonnel_DaysOff");

                // The other-personnel group has no percentage row, only rate, days on and days
                // off, so the saved row is iRow - 2 and the offsets only go up to +2.
                _OPRowOther = iRow - 2;
            }
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowOther + 2, 5].ToString());
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName("OpPersonnelLNG_DaysOff", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            iRow++;

            OpexSheet.Rows[iRow].Height = 7f;
            // The spacer height is set before InsertYears, which takes iRow by ref and moves it
            // past whatever rows it writes.
            InsertYears(ref iRow);

            //...................... TOTALS ........................

            iRow++;
            OpexSheet.Rows[iRow].Height = 7f;
            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total expatriates";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], string.Empty);
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Starts at "0" so that the "+cell" terms appended for each unit always form a valid
            // sum.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
            int iRowTotalExpat = iRow;

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total management";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], string.Empty);
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
            int iRowTotalMngt = iRow;

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total other";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], string.Empty);
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Left as plain text rather than a formula: the loop builds a comma-separated list of
            // ranges here, and it is turned into a SUM only after the loop.
            OpexSheet.Cells[iRow, 6].Text = string.Empty;
            OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
            int iRowTotalOthr = iRow;

            iRow++;
            OpexSheet.Rows[iRow].Height = 7f;

            // Each unit writes 13 rows: name, expatriates, management, four day rows, four night
            // rows, cost and a spacer. That count matches the 13 given to InsertPageBreak, and the
            // relative offsets in the formulas below depend on this order.
            for (int iIndex = 1; iIndex <= _noLNG; iIndex++)
            {
                InsertPageBreak(ref ExcelPageRows, iRow, 13);

                // text
                iRow++;
                ShowHeaderText(iRow);
                // The unit's name comes from the named cell LNG_Name_1, LNG_Name_2 and so on.
                SetSpreadFormula(OpexSheet.Cells[iRow, 1], "LNG_Name_" + iIndex.ToString());

                iRow++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Expatriates";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Formula rows iRow+2 to iRow+10 are the nine rows below, from management down to
                // night catering. For example, 40 staff in those rows at an ExpatsLNG_Percentage
                // of 5 gives ROUND(2, 0) = 2 expatriates.
                string strExpatriate = SpreadHelper.Round("SUM(" + _dataCol1s + (iRow + 2).ToString() + ":"
                            + _dataCol1s + (iRow + 10).ToString() + ")*(ExpatsLNG_Percentage/100)", 0);
                strExpatriate += ComponentPresenceStr("LNG", iIndex);
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], strExpatriate);
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                // The same row is added both to the shared expatriate total at _RowTotalExpat and
                // to this block's own total row.
                OpexBase.AppendSpreadFormula(OpexSheet.Cells[_RowTotalExpat, 6], "+" + _dataCol1s + (iRow + 1).ToString());
                OpexBase.AppendSpreadFormula(OpexSheet.Cells[iRowTotalExpat, 6], "+" + _dataCol1s + (iRow + 1).ToString());

                iRow++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Management";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Sums the eight day and night "others" rows below, which excludes the expatriates
                // above, and takes ManagementLNG_Percentage of that count.
                string strManagement = SpreadHelper.Round("SUM(" + _dataCol1s + (iRow + 2).ToString() + ":"
                            + _dataCol1s + (iRow + 9).ToString() + ")*(ManagementLNG_Percentage/100)", 0);
                strManagement += ComponentPresenceStr("LNG", iIndex);
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], strManagement);
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexBase.AppendSpreadFormula(OpexSheet.Cells[_RowTotalMngt, 6], "+" + _dataCol1s + (iRow + 1).ToString());
                OpexBase.AppendSpreadFormula(OpexSheet.Cells[iRowTotalMngt, 6], "+" + _dataCol1s + (iRow + 1).ToString());

                iRow++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Others - day";
                OpexSheet.Cells[iRow, 2].Text = "Operators";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Day operators are read from the named value LNG_TotalOperators_n, multiplied by
                // the unit's presence flag.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "LNG_TotalOperators_" + iIndex.ToString()
                                + ComponentPresenceStr("LNG", iIndex));
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                // Appends this unit's eight "others" rows to the shared text in _RowTotalOthr.
                // When the counter reaches 29, the text closes the current SUM with ")" and opens
                // "+SUM(" with this range, then the counter resets, so no single SUM collects an
                // unbounded number of ranges. This method only appends to that cell and never
                // turns it into a formula.
                if (_TotalOthrCount < 29)
                {
                    OpexSheet.Cells[_RowTotalOthr, 6].Text = OpexSheet.Cells[_RowTotalOthr, 6].Text + ","
                        + _dataCol1s + (iRow + 1).ToString() + ":"
                        + _dataCol1s + (iRow + 8).ToString();
                    _TotalOthrCount = _TotalOthrCount + 1;
                }
                else
                {
                    OpexSheet.Cells[_RowTotalOthr, 6].Text = OpexSheet.Cells[_RowTotalOthr, 6].Text + ")"
                        + "+" + "SUM(" + _dataCol1s + (iRow + 1).ToString() + ":"
                        + _dataCol1s + (iRow + 8).ToString();
                    _TotalOthrCount = 0;
                }

                // Does the same for the local total: every 25th unit closes the list with ")+SUM("
                // and opens a new one. For example, unit 25 produces ",r1,…,r24)+SUM(r25", and the
                // ")" added after the loop balances it.
                if (iIndex % 25 == 0)
                {
                    OpexSheet.Cells[iRowTotalOthr, 6].Text = OpexSheet.Cells[iRowTotalOthr, 6].Text + ")"
                        + "+" + "SUM(" + _dataCol1s + (iRow + 1).ToString() + ":"
                        + _dataCol1s + (iRow + 8).ToString();
                }
                else
                {
                    OpexSheet.Cells[iRowTotalOthr, 6].Text = OpexSheet.Cells[iRowTotalOthr, 6].Text + ","
                        + _dataCol1s + (iRow + 1).ToString() + ":"
                        + _dataCol1s + (iRow + 8).ToString();
                }

                iRow++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Maintenance";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Day maintenance comes from LNG_TotalMaint_n.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "LNG_TotalMaint_" + iIndex.ToString()
                                + ComponentPresenceStr("LNG", iIndex));
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

                iRow++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Base personnel";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Takes the two rows above, operators and maintenance, multiplies them by 0.3 and
                // rounds up. For example, (10 + 7) × 0.3 = 5.1 becomes 6.
                string strBasePersonnel1 = SpreadHelper.RoundUp("((" + _dataCol1s + (iRow - 1).ToString() +
                        "+" + _dataCol1s + iRow.ToString() + ")*0.3)", 0);
                strBasePersonnel1 += ComponentPresenceStr("LNG", iIndex);
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], strBasePersonnel1);
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

                iRow++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Catering / cleaning";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Takes operators, maintenance and base personnel, divides by 20 and rounds up.
                // For example, 10 + 7 + 6 = 23, and 23 / 20 = 1.15 becomes 2.
                string strCatering = SpreadHelper.RoundUp("SUM(" + _dataCol1s + (iRow - 2).ToString() + ":"
                        + _dataCol1s + iRow.ToString() + ")/20", 0);
                strCatering += ComponentPresenceStr("LNG", iIndex);
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], strCatering);
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

                iRow++;
                // night
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Others - night";
                OpexSheet.Cells[iRow, 2].Text = "Operators";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Formula row iRow-3 is the day operators row, so night operators copy the day
                // count.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + (iRow - 3).ToString() + ComponentPresenceStr("LNG", iIndex));
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

                iRow++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Maintenance";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Night maintenance is written as an empty formula.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], string.Empty);
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

                iRow++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Base personnel";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Night operators × 0.7 × 0.3, rounded up. For example, 10 operators gives 2.1,
                // which becomes 3.
                string strTotalPersonnel = SpreadHelper.RoundUp(_dataCol1s + (iRow - 1).ToString() +
                                            "*0.7*0.3", 0);
                strTotalPersonnel += ComponentPresenceStr("LNG", iIndex);
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], strTotalPersonnel);
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

                iRow++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Catering / cleaning";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Takes night operators, maintenance and base personnel, divides by 20 and rounds
                // up, as on the day side.
                string strCleanCatering = SpreadHelper.RoundUp("SUM(" + _dataCol1s + (iRow - 2).ToString() + ":"
                        + _dataCol1s + (iRow).ToString() + ")/20", 0);
                strCleanCatering += ComponentPresenceStr("LNG", iIndex);
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], strCleanCatering);
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

                iRow++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Cost";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Column 5 holds the life-of-field sum across columns 6 to _fieldLife + 5 of this
                // row.
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                // Each headcount is multiplied by its rate and by (on + off) / on to cover
                // rotation. The formula rows used are expatriates at iRow-9, management at iRow-8,
                // and the eight others rows from iRow-7 to iRow. For example, 2 expatriates at
                // 100000 per year with 28 days on and 28 days off gives 2 × 100000 × 56 / 28 =
                // 400000.
                string strCost = "(" + _dataCol1s + (iRow - 9).ToString() + "*ExpatsLNG_Rate" + "*(ExpatsLNG_DaysOn+ExpatsLNG_DaysOff)/ExpatsLNG_DaysOn)"
                                + "+(" + _dataCol1s + (iRow - 8).ToString() + "*ManagementLNG_Rate" + "*(ManagementLNG_DaysOn+ManagementLNG_DaysOff)/ManagementLNG_DaysOn)"
                                + "+(SUM(" + _dataCol1s + (iRow - 7).ToString() + ":" + _dataCol1s + (iRow).ToString()
                                + ")*OpPersonnelLNG_Rate"
                                + "*(OpPersonnelLNG_DaysOn+OpPersonnelLNG_DaysOff)/OpPersonnelLNG_DaysOn)";
                // Rounds to -3 digits, which gives the nearest thousand.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(strCost, -3));
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                // Collects this cost row, in formula notation, for the grand total.
                CostEquations += "+" + _dataCol1s + (iRow + 1).ToString();
                iRow++;

                //insert empty row 
                OpexSheet.Rows[iRow].Height = 7f;
            }
            //set total others expat cost
            if (OpexSheet.Cells[iRowTotalOthr, 6].Text.Length == 0)
            {
                // The text built in the loop starts with a comma, so prefixing "SUM(0" after the
                // Summit.Wrap pass continues the argument list. The text has to be cleared before
                // the formula is set.
                SetSpreadFormula(OpexSheet.Cells[iRowTotalOthr, 6], "0");
            }
            else
            {
                string strTotalOthrExpat = OpexSheet.Cells[iRowTotalOthr, 6].Text;
                OpexSheet.Cells[iRowTotalOthr, 6].Text = string.Empty;
                SetSpreadFormula(OpexSheet.Cells[iRowTotalOthr, 6], "SUM(0" + Summit.Wrap(strTotalOthrExpat) + ")");
            }
            //...................... TOTAL COST .......................

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total LNG liquefactions cost";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // The leading "0" makes the formula valid before any terms are appended, and each term
            // added is one unit's cost row.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0" + CostEquations);
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

            // Copies column 6 from the first totals row through this cost row into the next
            // _fieldLife - 1 columns. The per-unit rows are included in that range, so every year
            // column gets the formulas that were written only for the first year.
            OpexSheet.FillRange(iRowTotalExpat, 6, iRow - iRowTotalExpat + 1, 1, _fieldLife - 1, FillDirection.Right);

            iRow++;
            // Stores the row just past the block so it can be found later from the block's start
            // row.
            OpexSheet.Cells[nStartingRow, 1].Tag = iRow;
            return iRow - 1;
        }

        /// <summary>
        /// Builds a factor that is multiplied onto the end of a formula: INDEX into the named range
        /// &lt;CompType&gt;_Presence_&lt;CompNo&gt;, in row 1, at the column given by the value in
        /// the _yearRow cell of the current data column. The "$" pins only that row, so each column
        /// reached by FillRange reads its own year.
        /// </summary>
        private string ComponentPresenceStr(string CompType, int CompNo)
        {
            return "*INDEX(" + CompType + "_Presence_" + CompNo.ToString()
                + ", 1" + ", " + _dataCol1s + "$" + _yearRow.ToString() + ")";
        }
    }
}
