/*
 * Lays out the terminal-facilities part of an onshore operating-cost spreadsheet and registers
 * each input and yearly value in an OpexNode tree. OperatingPersonnelTF uses iRow as a moving row
 * cursor. It writes three blocks of rate and rotation inputs, then three total rows, then one
 * 13-row block per terminal facility, and finally a grand total row. Per-facility formulas are
 * written only into the first year column and reach the inputs through sheet-level custom names
 * such as ExpatsTF_Rate, so those names are added before the loop uses them. The method reads and
 * updates class fields that it shares with the rest of the class: the _OPRow* anchors, the
 * _RowTotal* rows and _TotalOthrCount.
 */
using System;
using System.IO;
using System.Windows.Forms;
using RalnoTo.Questor.Core;

using FarPoint.Win.Spread;
using QuestorShared = RalnoTo.Questor.QuestorShared;

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexOnshore : OpexBase
    {
        /// <summary>
        /// Builds the section starting one row below the incoming iRow and leaves iRow on the
        /// spacer row after the grand total. Returns that grand total row, or -1 with nothing
        /// written and iRow untouched when there are no terminal facilities.
        /// </summary>
        private int OperatingPersonnelTF(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
        {
            #region Operating Personnel - Terminal Facilities
            // With no facilities the section is skipped entirely, so callers must handle the -1
            // result.
            if (_noTF == 0)
                return -1;
            
            // Starting value of the page-break counter, passed by reference to InsertPageBreak
            // before each facility block.
            int pageCounter = 26;
            string txtHiddenRow = string.Empty;

            iRow += 1;
            // The first row of the section; after the section is built, this row's Tag receives
            // the row index just past the section.
            int opNode = iRow;

            _rowOPTFStart = iRow;
            DefineColumnWidths(iRow, 1);
            iRow += 1;
            OpexSheet.Cells[iRow, 0].Text = "Operating personnel - terminal facilities";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            // The facility nodes, the expatriate node, the management node and the
            // operating-personnel node all hang under this node.
            OpexNode nodeTFExcep = OpexNode.Create(nodeParent, "TF", "Terminal facilities");

            iRow += 1;
            OpexSheet.Rows[iRow].Height = 7f;

            #region Expats
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Expatriate personnel";
            OpexNode nodeExpats = OpexNode.Create(nodeTFExcep, "ExPats", "Expatriate personnel");

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Annual unit cost";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/yr\"");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // While _OPRowExpat is -1, the rate cell is bound to the _Expats_Rate name. Once an
            // anchor row has been recorded, the cell points at column 5 of that anchor row
            // instead.
            if (_OPRowExpat == -1)
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Expats_Rate");
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowExpat, 5].ToString());
            OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
            // Naming the cell lets the cost formulas in the facility loop refer to it by name
            // instead of by row number.
            OpexSheet.AddCustomName("ExpatsTF_Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            // Registers the cell as a double input under the expatriate node, with
            // currency-per-year as its unit.
            OpexNode.CreateValue(OpexSheet, nodeExpats, "AnnCost", "Annual unit cost", QValueType.Double, iRow, 5, GetCurrencyPerUnit("yr"));

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Days on";
            OpexSheet.Cells[iRow, 4].Text = "days";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            if (_OPRowExpat == -1)
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Expats_DaysOn");
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowExpat + 1, 5].ToString());
            OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
            OpexSheet.AddCustomName("ExpatsTF_DaysOn", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeExpats, "DaysOn", "Days on", QValueType.Double, iRow, 5, "days");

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
            OpexSheet.AddCustomName("ExpatsTF_DaysOff", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeExpats, "DaysOff", "Days off", QValueType.Double, iRow, 5, "days");

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Percentage of staff";
            OpexSheet.Cells[iRow, 4].Text = "%";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The anchor is recorded only on the last row of the block, so every earlier row in
            // this same pass still takes the named-input branch.
            if (_OPRowExpat == -1)
            {
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Expats_Percentage");
                // The percentage row is three rows below the annual-cost row, so iRow - 3 stores
                // the annual-cost row, which is the base the offsets are added to.
                _OPRowExpat = iRow - 3;
            }
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowExpat + 3, 5].ToString());
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName("ExpatsTF_Percentage", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeExpats, "StaffPct", "Percentage of staff", QValueType.Double, iRow, 5, "%");
            #endregion



            #region Management
            iRow += 1;
            OpexSheet.Rows[iRow].Height = 7f;

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Management personnel";
            OpexNode nodeMngt = OpexNode.Create(nodeTFExcep, "Mgt", "Management personnel");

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
            OpexSheet.AddCustomName("ManagementTF_Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeMngt, "AnnCost", "Annual unit cost", QValueType.Double, iRow, 5, GetCurrencyPerUnit("yr"));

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
            OpexSheet.AddCustomName("ManagementTF_DaysOn", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeMngt, "DaysOn", "Days on", QValueType.Double, iRow, 5, "days");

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
            OpexSheet.AddCustomName("ManagementTF_DaysOff", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeMngt, "DaysOff", "Days off", QValueType.Double, iRow, 5, "days");

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Percentage of staff";
            OpexSheet.Cells[iRow, 4].Text = "%";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            if (_OPRowManage == -1)
            {
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Management_Percentage");
                // Same anchoring as for expatriates: iRow - 3 is this block's annual-cost row.
                _OPRowManage = iRow - 3;
            }
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowManage + 3, 5].ToString());
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName("ManagementTF_Percentage", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeMngt, "StaffPct", "Percentage of staff", QValueType.Double, iRow, 5, "%");
            #endregion

            #region Operating personnel
            iRow += 1;
            OpexSheet.Rows[iRow].Height = 7f;

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Operating personnel";
            OpexNode nodeOper = OpexNode.Create(nodeTFExcep, "OpPers", "Operating personnel");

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
            OpexSheet.AddCustomName("OpPersonnelTF_Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeOper, "AnnCost", "Annual unit cost", QValueType.Double, iRow, 5, GetCurrencyPerUnit("yr"));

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
            OpexSheet.AddCustomName("OpPersonnelTF_DaysOn", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeOper, "DaysOn", "Days on", QValueType.Double, iRow, 5, "days");

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Days off";
            OpexSheet.Cells[iRow, 4].Text = "days";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The operating-personnel block has no percentage row, so its anchor is recorded on
            // the days-off row.
            if (_OPRowOther == -1)
            {
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_OpPersonnel_DaysOff");
                // Days off is two rows below the annual cost, hence iRow - 2.
                _OPRowOther = iRow - 2;
            }
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowOther + 2, 5].ToString());
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName("OpPersonnelTF_DaysOff", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeOper, "DaysOff", "Days off", QValueType.Double, iRow, 5, "days");
            #endregion

            iRow += 1;
            OpexSheet.Rows[iRow].Height = 7f;
            // InsertYears takes iRow by reference and moves the cursor past whatever it writes.
            InsertYears(ref iRow);

            iRow += 1;
            OpexSheet.Rows[iRow].Height = 7f;            

            #endregion

            #region Total
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total expatriates";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The expatriate and management totals start as the formula 0, so the loop can append
            // a "+ref" term for each facility.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
            int totalExpatsrow = iRow;

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total management";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
            int totalMngtrow = iRow;

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total other";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The "other" total starts as empty plain text. The loop collects range references
            // here, and after the loop the text is turned into a SUM formula.
            OpexSheet.Cells[iRow, 6].Text = string.Empty;
            OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
            int totalOthrrow = iRow;
            #endregion

            iRow += 1;
            OpexSheet.Rows[iRow].Height = 7f;

            // Each pass writes 13 rows: a name row, eight day/night staffing rows, management,
            // expatriates, cost and a spacer. The formulas below reach sibling rows by these fixed
            // offsets.
            for (int i = 1; i <= _noTF; i++)
            {
                // The 13 passed here matches the number of rows written per facility.
                InsertPageBreak(ref pageCounter, iRow, 13);

                #region Other personnel
                iRow += 1;
                ShowHeaderText(iRow);
                // The facility name comes from the numbered name TF_Name_i, for example TF_Name_3
                // for the third facility.
                SetSpreadFormula(OpexSheet.Cells[iRow, 1], "TF_Name_" + i.ToString());
                OpexNode nodeOpexTF = OpexNode.Create(nodeTFExcep, GetComponentId("TF", i), GetComponentAlias("TF", i));

                iRow += 1;
                // A1 references in these formulas use 1-based row numbers, so iRow + 1 names the
                // 0-based row iRow. expatCountRow is therefore the A1 number of the day-operators
                // row being written here.
                int expatCountRow = iRow + 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Others - day";
                OpexSheet.Cells[iRow, 2].Text = "Operators";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // The day operator count comes from the per-facility name TF_TotalOperators_i, and
                // the ComponentPresenceStr suffix is appended to it.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "TF_TotalOperators_" + i.ToString() + ComponentPresenceStr("TF", i));
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexNode.CreateYearlyValue(OpexSheet, nodeOpexTF, "DayOps", "Day operators", QValueType.Double, iRow, 6, _fieldLife);

                // Appends this facility's eight staffing rows (A1 rows iRow+1 to iRow+8) to the
                // shared other-personnel total. When the counter reaches 29, the range is joined
                // with ")+SUM(" instead of a comma, and the counter resets, so a new SUM group
                // begins.
                if (_TotalOthrCount < 29)
                {
                    OpexSheet.Cells[_RowTotalOthr, 6].Text = OpexSheet.Cells[_RowTotalOthr, 6].Text + "," + _dataCol1s + (iRow + 1).ToString() + ":" + _dataCol1s + (iRow + 8).ToString();
                    _TotalOthrCount += 1;
                }
                else
                {
                    OpexSheet.Cells[_RowTotalOthr, 6].Text = OpexSheet.Cells[_RowTotalOthr, 6].Text + ")+SUM(" + _dataCol1s + (iRow + 1).ToString() + ":" + _dataCol1s + (iRow + 8).ToString();
                    _TotalOthrCount = 0;
                }

                // The local other total uses its own grouping: at every 25th facility (i = 25, 50,
                // ...) the range opens a new SUM group instead of being added with a comma.
                if (i % 25 == 0)
                {
                    OpexSheet.Cells[totalOthrrow, 6].Text = OpexSheet.Cells[totalOthrrow, 6].Text + ")+SUM(" + _dataCol1s + (iRow + 1).ToString() + ":" + _dataCol1s + (iRow + 8).ToString();
                }
                else
                {
                    OpexSheet.Cells[totalOthrrow, 6].Text = OpexSheet.Cells[totalOthrrow, 6].Text + "," + _dataCol1s + (iRow + 1).ToString() + ":" + _dataCol1s + (iRow + 8).ToString();
                }

                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Maintenance";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "TF_TotalMaint_"
                       + i.ToString() + ComponentPresenceStr("TF", i));
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexNode.CreateYearlyValue(OpexSheet, nodeOpexTF, "DayMnt", "Day maintenance", QValueType.Double, iRow, 6, _fieldLife);

                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Base personnel";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // A1 rows iRow-1, iRow, iRow+3 and iRow+4 are day operators, day maintenance,
                // night operators and night maintenance. If any of them is above zero, base
                // personnel is 2; otherwise it is 0.
                string formula5 =
                        "IF((" + _dataCol1s + (iRow - 1).ToString()
                        + "+" + _dataCol1s + iRow.ToString() + "+" + _dataCol1s + (iRow + 3).ToString()
                        + "+" + _dataCol1s + (iRow + 4).ToString()
                        + ")>0,2,0)";
                formula5 = formula5 + ComponentPresenceStr("TF", i);

                SetSpreadFormula(OpexSheet.Cells[iRow, 6], formula5);
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexNode.CreateYearlyValue(OpexSheet, nodeOpexTF, "DayBasePers", "Day base personnel", QValueType.Double, iRow, 6, _fieldLife);

                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Catering / cleaning";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Sums the three rows above (day operators, maintenance and base) and divides by
                // 20, rounded to a whole number. For example, 30 + 8 + 2 = 40 gives 2.
                string formula6 =
                        QuestorShared.SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 2).ToString()
                        + ":" + _dataCol1s + iRow.ToString() + ")/20", 0);
                formula6 = formula6 + ComponentPresenceStr("TF", i);

                SetSpreadFormula(OpexSheet.Cells[iRow, 6], formula6);
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexNode.CreateYearlyValue(OpexSheet, nodeOpexTF, "DayCatering", "Day catering / cleaning", QValueType.Double, iRow, 6, _fieldLife);



                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Others - night";
                OpexSheet.Cells[iRow, 2].Text = "Operators";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // A1 row iRow-3 is the day-operators row four rows up, so night operators are half
                // the day shift, rounded. For example, 30 day operators give 15.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], QuestorShared.SpreadHelper.Round(_dataCol1s + (iRow - 3).ToString() + "/2", 0)
                        + ComponentPresenceStr("TF", i));
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexNode.CreateYearlyValue(OpexSheet, nodeOpexTF, "NgtOps", "Night operators", QValueType.Double, iRow, 6, _fieldLife);

                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Maintenance";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Night maintenance and night base personnel are written as the constant 0, so
                // night catering depends only on night operators unless these cells are changed.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexNode.CreateYearlyValue(OpexSheet, nodeOpexTF, "NgtMnt", "Night maintenance", QValueType.Double, iRow, 6, _fieldLife);

                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Base personnel";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexNode.CreateYearlyValue(OpexSheet, nodeOpexTF, "NgtBasePers", "Night base personnel", QValueType.Double, iRow, 6, _fieldLife);

                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Catering / cleaning";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Same rule as day catering, applied to the three night rows directly above.
                string formula9 =
                        QuestorShared.SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 2).ToString() + ":"
                        + _dataCol1s + iRow.ToString() + ")/20", 0) + ComponentPresenceStr("TF", i);

                SetSpreadFormula(OpexSheet.Cells[iRow, 6], formula9);
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexNode.CreateYearlyValue(OpexSheet, nodeOpexTF, "NgtCatering", "Night catering / cleaning", QValueType.Double, iRow, 6, _fieldLife);


                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Management";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Sums the eight day and night rows, from A1 expatCountRow to expatCountRow+7. The
                // result is scaled by ManagementTF_Percentage and rounded. For example, 60 staff
                // at 10% give 6.
                string formula12 =
                        QuestorShared.SpreadHelper.Round("SUM(" + _dataCol1s + (expatCountRow).ToString() + ":"
                        + _dataCol1s + (expatCountRow + 7).ToString() + ")*(ManagementTF_Percentage/100)", 0);
                formula12 = formula12 + ComponentPresenceStr("TF", i);

                SetSpreadFormula(OpexSheet.Cells[iRow, 6], formula12);
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                // Adds this management row to both the shared management total and this section's
                // management total.
                AppendSpreadFormula(OpexSheet.Cells[_RowTotalMngt, 6], "+" + _dataCol1s + (iRow + 1).ToString());
                AppendSpreadFormula(OpexSheet.Cells[totalMngtrow, 6], "+" + _dataCol1s + (iRow + 1).ToString());
                OpexNode.CreateYearlyValue(OpexSheet, nodeOpexTF, "Mgt", "Management", QValueType.Double, iRow, 6, _fieldLife);



                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Expatriates";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // The range runs to expatCountRow+8, so the management row just written is
                // included in the base for the expatriate percentage.
                string formula13 =
                        QuestorShared.SpreadHelper.Round("SUM(" + _dataCol1s + (expatCountRow).ToString() + ":"
                        + _dataCol1s + (expatCountRow + 8).ToString() + ")*(ExpatsTF_Percentage/100)", 0);
                formula13 = formula13 + ComponentPresenceStr("TF", i);

                SetSpreadFormula(OpexSheet.Cells[iRow, 6], formula13);
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                // Adds this expatriate row to both the shared expatriate total and this section's
                // expatriate total.
                AppendSpreadFormula(OpexSheet.Cells[_RowTotalExpat, 6], "+" + _dataCol1s + (iRow + 1).ToString());
                AppendSpreadFormula(OpexSheet.Cells[totalExpatsrow, 6], "+" + _dataCol1s + (iRow + 1).ToString());
                OpexNode.CreateYearlyValue(OpexSheet, nodeOpexTF, "Exp", "Expatriates", QValueType.Double, iRow, 6, _fieldLife);


                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Cost";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Column 5 totals the cost across the year columns, from column 6 through column
                // _fieldLife+5.
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, (_fieldLife + 5)].ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

                // A1 row iRow is the expatriate row directly above. Each head is charged the
                // annual rate times (days on + days off) / days on. For example, a 14/14 rotation
                // doubles the rate.
                string opCost =
                        "(" + _dataCol1s + iRow.ToString()
                        + "*ExpatsTF_Rate*(ExpatsTF_DaysOn+ExpatsTF_DaysOff)/ExpatsTF_DaysOn)";
                // A1 row iRow-1 is the management row, charged at the management rate with the
                // same rotation factor.
                opCost = opCost +
                        "+(" + _dataCol1s + (iRow - 1).ToString()
                        + "*ManagementTF_Rate*(ManagementTF_DaysOn+ManagementTF_DaysOff)/ManagementTF_DaysOn)";
                // The eight staffing rows, from expatCountRow to A1 row iRow-2, are charged at the
                // operating-personnel rate. A DaysOn value of zero in any group would make these
                // divisions fail in the sheet.
                opCost = opCost +
                        "+(SUM(" + _dataCol1s + (expatCountRow).ToString()
                        + ":" + _dataCol1s + (iRow - 2).ToString() + ")"
                        + "*OpPersonnelTF_Rate*(OpPersonnelTF_DaysOn+OpPersonnelTF_DaysOff)/OpPersonnelTF_DaysOn)";

                // The combined cost is rounded to -3 digits, which means to the nearest thousand.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], QuestorShared.SpreadHelper.Round(opCost, -3));
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

                // Collects a reference to this cost row so that the grand total can add up every
                // facility's cost.
                txtHiddenRow = txtHiddenRow + "+" + _dataCol1s + (iRow + 1).ToString();
                iRow += 1;
                #endregion
                OpexSheet.Rows[iRow].Height = 7f;
            }
            // If no range text was collected, the local other total falls back to the formula 0.
            if (OpexSheet.Cells[totalOthrrow, 6].Text.Length == 0)
                SetSpreadFormula(OpexSheet.Cells[totalOthrrow, 6], "0");
            else
            {
                string st = OpexSheet.Cells[totalOthrrow, 6].Text;
                OpexSheet.Cells[totalOthrrow, 6].Text = string.Empty;
                // The text is cleared before the formula is set. The collected list starts with a
                // comma, so prefixing "SUM(0" keeps the argument list well formed around the
                // Summit.Wrap result.
                SetSpreadFormula(OpexSheet.Cells[totalOthrrow, 6], "SUM(0" + Summit.Wrap(st) + ")");
            }

            #region Total
            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total terminals cost";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, (_fieldLife + 5)].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // The grand total adds the cost row of each facility to 0. For example, with two
            // facilities it reads 0+<ref1>+<ref2>.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0" + txtHiddenRow);
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // Copies column 6 of every row from the expatriate total down to the grand total into
            // the next _fieldLife-1 columns to the right. This fills the later years from the
            // first-year formulas.
            OpexSheet.FillRange(totalExpatsrow, 6, iRow - totalExpatsrow + 1, 1, _fieldLife - 1, FillDirection.Right);
            #endregion

            iRow += 1;
            // Records the row just past the section in the Tag of the section's first row.
            OpexSheet.Cells[opNode, 1].Tag = iRow;

            // iRow now points one past the grand total, so this returns the grand total row.
            return iRow - 1;
        }
    }
}
