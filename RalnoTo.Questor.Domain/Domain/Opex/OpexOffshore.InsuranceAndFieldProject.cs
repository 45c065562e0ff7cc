/*
 * Generates the Spread formulas for three parts of an offshore opex sheet: a per-well-kind
 * schedule of new, onstream and maintained wells, an insurance section, and a field/project cost
 * section. Every builder writes at the shared row cursor iRow, passed by ref, and advances it, so
 * calls must run in sheet order. Formulas are built as strings from named cells and A1-style row
 * numbers, where a zero-based Spread row r appears as r + 1. Values are also registered under
 * OpexNode parents. The insurance and field totals go to AddRowToFixedOpexCost. Insurance runs
 * Insurance → BuildInsuranceBlock per component type → BuildInsuranceRow per component, collecting
 * "+cell" references into sum strings.
 */
using System;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.QuestorShared;

using FarPoint.Win.Spread;

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexOffshore : OpexBase
    {
        #region OnStreamWells
        /// <summary>
        /// Writes a title row and three yearly rows for one well kind and type: new wells, onstream
        /// wells, and a hidden maintenance-pattern row. Each yearly row is exposed through a custom
        /// name built from WellKind and WellType, so other formulas can refer to it by name and
        /// each kind/type pair yields its own names.
        /// </summary>
        private void BuildOnstreamWellsProfile(SheetView OpexSheet, OpexNode nodeParent, string WellType, string WellKind, string WellKindTitle, ref int iRow)
        {
            // A1 reference to the year header cell in the first data column; formulas compare this
            // year number with _PlateauYear.
            string year1RefCol = _dataCol1s + _yearRow.ToString();
            string spacestring = new string(' ', _PageSize);
            string wellCountRef = "WellCounts_" + WellKind + "_" + WellType;
            string allOnstreamWellsRef = "All_Onstream_Wells_" + WellKind + "_" + WellType;
            string newOnstreamWellsRef = "New_Onstream_Wells_" + WellKind + "_" + WellType;
            string maintIntRowRef = "Non_Routine_Maintenance_Interval_" + WellType;
            // Case-insensitive, so "tsv" or "Tsv" also switches to the mobile maintenance interval
            // name.
            if (string.Compare(WellKind, "TSV", true) == 0)
            {
                maintIntRowRef = "Non_Routine_Mobile_Maintenance_Interval_" + WellType;
            }
            string maintenanceRow = "Maintenance_Pattern_" + WellKind + "_" + WellType;
            // InsertYears moves iRow itself before the title row is written.
            InsertYears(ref iRow, 2);
            OpexSheet.Cells[iRow, 1].Text = WellKindTitle + spacestring;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].StyleName = "LcTxtBoldBxd";
            OpexNode nodeNWells = OpexNode.Create(nodeParent, WellKind, WellKindTitle);
            iRow++;
            //Number of new wells.
            string wellCountCell = wellCountRef;
            // Target well count for the year, ramping linearly to the well count at the plateau
            // year and rounded half up: with _PlateauYear 4 and 10 wells, year 2 gives
            // INT(0.5*10+0.5) = 5 and year 3 gives INT(7.5+0.5) = 8.
            string maximumWellsFormula = "INT((MIN(1," + year1RefCol + "/_PlateauYear)*" + wellCountCell + ")+0.5)";
            // iRow + 2 is the A1 number of the next Spread row, the onstream wells row, so this
            // reads the _totalsColns cell on that row.
            string resultTemp = _totalsColns + (iRow + 2).ToString();
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "  Number of new wells" + spacestring;
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], string.Empty);
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // New wells are the ramp target minus the figure read from the onstream row, never
            // negative, and zero once the year passes the plateau year; with a target of 8 and 5
            // already counted this gives 3.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "MAX(0,IF(" + year1RefCol + ">_PlateauYear,0," + maximumWellsFormula + "-" + resultTemp + "))");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            // Copies the first-year formula into the next _fieldLife - 1 columns, so columns 6 to
            // _fieldLife + 5 hold one value per year.
            OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
            // The name spans exactly the yearly columns; the maintenance row reads it with
            // INDEX(name,1,j), where j is the year number.
            OpexSheet.AddCustomName(newOnstreamWellsRef, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
            // Column 5 holds the total of the yearly columns.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeNWells, "NewWells", "Number of new wells", QValueType.Value, iRow, 6, _fieldLife);
            iRow++;
            //Number of onstream wells.
            string allOnstreamWellsCnt = _totalsColns + (iRow + 1).ToString();
            string prevNewWells = _dataCol1s + iRow.ToString();
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "  Number of onstream wells" + spacestring;
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], string.Empty);
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], allOnstreamWellsCnt + "+" + prevNewWells);
            OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
            OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
            OpexSheet.AddCustomName(allOnstreamWellsRef, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 6 - 1].ToString(), 0, 0);
            OpexSheet.Cells[iRow, 5].Text = string.Empty;
            OpexSheet.Cells[iRow, 5].StyleName = "Lctxt";
            iRow++;
            //Maintenance pattern.
            string thisTSV = string.Empty;
            string preTSVECart = string.Empty;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "  Maintenance pattern" + spacestring;
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], string.Empty);
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            int colOffset = 0;
            for (int SeqNo = 1; SeqNo <= _fieldLife; SeqNo++)
            {
                // Year SeqNo sits in column 5 + SeqNo, matching the columns that FillRange fills
                // in the other rows.
                colOffset = (5 + SeqNo);
                thisTSV = string.Empty;
                preTSVECart = string.Empty;
                // Year SeqNo sums one term per earlier year j. Wells first onstream in year j
                // count in year SeqNo when their age SeqNo - j + 1 is a multiple of the
                // maintenance interval. With interval 3, year 4 picks up only year 2's new wells
                // (age 3). Year N therefore gets N terms, so formula length grows with field life.
                for (int j = 1; j <= SeqNo; j++)
                {
                    int tempNum = (SeqNo - j + 1);
                    thisTSV = thisTSV + preTSVECart + "IF(MOD(" + tempNum.ToString() + "," + maintIntRowRef + ")=0,INDEX(" + newOnstreamWellsRef + ",1," + j.ToString() + "),0)";
                    preTSVECart = "+";
                }
                // Each year needs its own formula because the term count differs, so FillRange
                // cannot be used here.
                SetSpreadFormula(OpexSheet.Cells[iRow, colOffset], thisTSV);
                OpexSheet.Cells[iRow, colOffset].StyleName = "LcNo";
            }
            OpexSheet.AddCustomName(maintenanceRow, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
            OpexSheet.Cells[iRow, 5].Text = string.Empty;
            OpexSheet.Cells[iRow, 5].StyleName = "Lctxt";
            // The row stays in the sheet and its name stays usable, but it is hidden from view.
            OpexSheet.Rows[iRow].Height = 0;
        }
        #endregion
        /// <summary>
        /// Builds the insurance section. Platform-type blocks collect their cost-row references
        /// into compNamesString, which feeds a platform subtotal. The grand total starts from those
        /// same references and adds the pipeline, cable, subsea, wind farm and UDC blocks. The
        /// subtotal row itself is never added, so platform costs are counted once.
        /// </summary>
        private void Insurance(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
        {
            string compNamesString = string.Empty;
            string grandTotalString = string.Empty;
            iRow++;
            int hlRow1 = iRow;
            // Records the section's first row. hlRow1 later receives the row after the section in
            // its Tag, so both ends of the section are known.
            _rowINStart = iRow;
            DefineColumnWidths(iRow, 5);
            iRow++;
            OpexSheet.Cells[iRow, 0].Text = "Insurance";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            OpexNode nodeINSURANCECost = OpexNode.Create(nodeParent, "Insurance", "Insurance");
            iRow++;
            OpexSheet.Rows[iRow].Height = 7F;
            InsertYears(ref iRow);
            // Running row count that InsertPageBreak uses to decide where page breaks fall; it
            // starts at 4 for the heading rows above.
            int pageRowCnt = 4;
            //drilling
            BuildInsuranceBlock(OpexSheet, nodeINSURANCECost, ref iRow, ref pageRowCnt, _noDrilling, "Drilling", "D", "_Total_Cost_", "Drilling", ref compNamesString);
            //topsides
            BuildInsuranceBlock(OpexSheet, nodeINSURANCECost, ref iRow, ref pageRowCnt, _noTopsides, "Topsides", "T", "_Total_Cost_", "Platform", ref compNamesString);
            //jackets
            BuildInsuranceBlock(OpexSheet, nodeINSURANCECost, ref iRow, ref pageRowCnt, _noJackets, "Jackets", "J", "_Total_Cost_", "Platform", ref compNamesString);
            //GBSs
            BuildInsuranceBlock(OpexSheet, nodeINSURANCECost, ref iRow, ref pageRowCnt, _noGBSs, "Gravity base structures", "G", "_Total_Cost_", "Platform", ref compNamesString);
            //offshore loadings
            BuildInsuranceBlock(OpexSheet, nodeINSURANCECost, ref iRow, ref pageRowCnt, _noOffshoreLoadings, "Offshore loading", "O", "_Total_Cost_", "Platform", ref compNamesString);
            //floaters
            BuildInsuranceBlock(OpexSheet, nodeINSURANCECost, ref iRow, ref pageRowCnt, _noFloaters, "Floaters", "F", "_Total_Cost_", "Platform", ref compNamesString);
            //platform sub total
            if (compNamesString.Length > 0)
            {
                iRow++;
                OpexSheet.Cells[iRow, 1].Text = "Platform sub total";
                ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // The leading "(0" makes the expression valid even though every term starts with
                // "+". With two blocks it reads "(0+G20+G30)" before rounding.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("(0" + compNamesString + ")", -3));
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                iRow++;
                OpexSheet.Rows[iRow].Height = 7F;
            }
            // Copies the platform references so the later blocks extend the grand total without
            // changing the subtotal.
            grandTotalString = compNamesString;
            //pipelines
            BuildInsuranceBlock(OpexSheet, nodeINSURANCECost, ref iRow, ref pageRowCnt, _noPipelines, "Pipelines", "P", "_CAPEX_", "Pipeline", ref grandTotalString);
            //power cables
            BuildInsuranceBlock(OpexSheet, nodeINSURANCECost, ref iRow, ref pageRowCnt, _noPowerCables, "Power cables", "PC", "_CAPEX_", "PowerCable", ref grandTotalString);
            //subseas
            BuildInsuranceBlock(OpexSheet, nodeINSURANCECost, ref iRow, ref pageRowCnt, _noSubseas, "Subsea", "S", "_CAPEX_", "Subsea", ref grandTotalString);
            //windfarms
            BuildInsuranceBlock(OpexSheet, nodeINSURANCECost, ref iRow, ref pageRowCnt, _noWindFarms, "Wind farms", "WF", "_CAPEX_", "WindFarm", ref grandTotalString);
            //User defined components
            if (_noUDCIncludeInsurance > 0)
            {
                BuildInsuranceBlock(OpexSheet, nodeINSURANCECost, ref iRow, ref pageRowCnt, _noUserdefinedcomponents, "User defined components", "UDC", "_TotalCAPEX_", "UDC", ref grandTotalString);
            }
            //Grand total insurance cost
            iRow++;
            OpexSheet.Cells[iRow, 1].Text = "Grand total insurance cost";
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // With no blocks built, the grand total is a literal 0 rather than an empty formula.
            if (grandTotalString.Length == 0)
            {
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            }
            else
            {
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], grandTotalString);
            }
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // Adds the grand total row to the fixed opex cost, so this row's position must be
            // final before the call.
            AddRowToFixedOpexCost(iRow);
            iRow++;
            // Stores the row after the section on the section's start row.
            OpexSheet.Cells[hlRow1, 1].Tag = iRow;
        }

        /// <summary>
        /// Determines if a UDC component should be included in insurance calculations.
        /// </summary>
        /// <param name="sheet">The spreadsheet view.</param>
        /// <param name="compNo">The UDC component number.</param>
        /// <returns>True if the component should be included in insurance, false otherwise.</returns>
        private bool ShouldIncludeUdcInsurance(SheetView sheet, int compNo)
        {
            // UDC flags are looked up by a cell name with the component number appended, e.g.
            // "_UDC_Include_Insurance_Cost_2".
            string cellName = "_UDC_Include_Insurance_Cost_" + compNo.ToString();
            FarPoint.Win.Spread.Cell cell = sheet.Cells[cellName];
            // A missing name or empty cell means the component is left out.
            if (cell == null || cell.Value == null)
            {
                return false;
            }

            // Convert.ToBoolean accepts bools, numbers (nonzero is true) and "True"/"False"
            // strings. Any other value throws, and the catch turns that into false.
            try
            {
                return Convert.ToBoolean(cell.Value);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Adds nothing when compCount is 0. Otherwise it writes a title row, one row per included
        /// component, a Total CAPEX row, a default rate row, a yearly rate row and an insurance
        /// cost row. It then appends the cost row's reference to sumExpression, so the caller's
        /// totals see one term per block.
        /// </summary>
        private void BuildInsuranceBlock(SheetView opexSheet, OpexNode nodeParent, ref int iRow, 
            ref int pageRowCount, int compCount, string compTitle, string compPrefix, 
            string compSuffix, string percentSuffix, ref string sumExpression)
        {
            if (compCount > 0)
            {
                // Reserves space for the block's fixed rows plus one per component.
                InsertPageBreak(ref pageRowCount, iRow, 5 + compCount);
                iRow++;
                int blockRow = iRow;
                ShowHeaderText(iRow);
                opexSheet.Cells[iRow, 1].Text = compTitle;
                OpexNode nodeLevel = OpexNode.Create(nodeParent, compTitle, compTitle);
                string compNamesString = string.Empty;
                // Only the "UDC" prefix triggers the per-component include check; every other
                // prefix includes all components.
                bool isUdcBlock = compPrefix == "UDC";
                for (int j = 1; j <= compCount; j++)
                {
                    //Only apply the filter for UDCs
                    if (!isUdcBlock)
                    {
                        iRow++;
                        BuildInsuranceRow(opexSheet, nodeLevel, iRow, compPrefix, compSuffix, j, ref compNamesString);
                    }
                    else if (ShouldIncludeUdcInsurance(opexSheet, j))
                    {
                        iRow++;
                        BuildInsuranceRow(opexSheet, nodeLevel, iRow, compPrefix, compSuffix, j, ref compNamesString);
                    }
                }
                iRow++;
                //Total CAPEX

                ShowHeaderText(iRow);
                opexSheet.Cells[iRow, 1].Text = "Total CAPEX";
                SetSpreadFormula(opexSheet.Cells[iRow, 4], "Curr");
                opexSheet.Cells[iRow, 4].StyleName = "unit";
                // Sums the component rows collected in compNamesString. If every UDC is filtered
                // out, it is just "0".
                SetSpreadFormula(opexSheet.Cells[iRow, 6], "0" + compNamesString);
                opexSheet.Cells[iRow, 6].StyleName = "LcCur";
                
                iRow++;
                //Insurance rate % of CAPEX default
                opexSheet.Cells[iRow, 1].Text = "Insurance rate % of CAPEX default";
                ShowHeaderText(iRow);
                opexSheet.Cells[iRow, 4].Text = "%";
                opexSheet.Cells[iRow, 4].StyleName = "unit";
                // The default rate comes from a named input chosen by percentSuffix, so several
                // component types share one default.
                SetSpreadFormula(opexSheet.Cells[iRow, 5], "_Insurance_percentage_of_CAPEX_" + percentSuffix);
                opexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
                OpexNode.CreateValue(opexSheet, nodeLevel, "InsRateDefault", "Insurance rate % of CAPEX default", QValueType.Value, iRow, 5, "%");
                iRow++;
                ShowHeaderText(iRow);
                opexSheet.Cells[iRow, 1].Text = "Insurance rate % of CAPEX";
                opexSheet.Cells[iRow, 4].Text = "%";
                opexSheet.Cells[iRow, 4].StyleName = "unit";
                // iRow in A1 terms is the row above, so each yearly rate starts as the default
                // rate but is an editable cell.
                SetSpreadFormula(opexSheet.Cells[iRow, 6], _dataColns + iRow.ToString());
                opexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
                OpexNode.CreateYearlyValue(opexSheet, nodeLevel, "InsRate", "Insurance rate % of CAPEX", QValueType.Value, iRow, 6, _fieldLife, "%");

                iRow++;
                //Insurance cost
                ShowHeaderText(iRow);
                opexSheet.Cells[iRow, 1].Text = "Insurance cost";
                SetSpreadFormula(opexSheet.Cells[iRow, 4], "Curr");
                opexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(opexSheet.Cells[iRow, 5], "SUM(" + opexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                opexSheet.Cells[iRow, 5].StyleName = "LcCur";
                // In A1 terms, iRow - 2 is the Total CAPEX row and iRow is the yearly rate row. A
                // CAPEX of 2,000,000 at 1.5 % gives 30,000 before rounding.
                SetSpreadFormula(opexSheet.Cells[iRow, 6], SpreadHelper.Round(_dataCol1s + (iRow - 2).ToString() + "*" + _dataCol1s + iRow.ToString() + "/100", -3));
                opexSheet.Cells[iRow, 6].StyleName = "LcCur";
                // Adds this block's insurance cost row (iRow + 1 in A1 terms) to the caller's
                // running sum.
                sumExpression = sumExpression + "+" + _dataCol1s + (iRow + 1).ToString();
                // A single fill from the title row through the cost row copies column 6 across all
                // years. That includes the component rows, which BuildInsuranceRow writes only for
                // the first year.
                opexSheet.FillRange(blockRow, 6, iRow - blockRow + 1, 1, _fieldLife - 1, FillDirection.Right);
                iRow++;
                opexSheet.Rows[iRow].Height = 7F;
            }
        }

        /// <summary>
        /// Writes one component's row and appends its reference to sumExpression. Only column 6 is
        /// set here; the enclosing block's FillRange copies it to later years.
        /// </summary>
        private void BuildInsuranceRow(SheetView opexSheet, OpexNode nodeParent, int row, string compPrefix, string compSuffix, int compNo, ref string sumExpression)
        {
            ShowHeaderText(row);
            SetSpreadFormula(opexSheet.Cells[row, 2], compPrefix + "_Name_" + compNo.ToString());
            SetSpreadFormula(opexSheet.Cells[row, 4], "Curr");
            opexSheet.Cells[row, 4].StyleName = "unit";
            // Component cost times the component's presence value for the current year column. The
            // cost counts only in years where that presence value is nonzero, e.g.
            // "P_CAPEX_3*INDEX(P_Present_3,1,<year>)".
            SetSpreadFormula(opexSheet.Cells[row, 6], compPrefix + compSuffix + compNo.ToString() + "*INDEX(" + compPrefix + "_Present_" + compNo.ToString() + ",1," + ThisYearRef() + ")");
            opexSheet.Cells[row, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(opexSheet, nodeParent, GetComponentId(compPrefix, compNo), GetComponentAlias(compPrefix, compNo), QValueType.Value, row, 6, _fieldLife, GetCurrency());
            sumExpression = sumExpression + "+" + _dataCol1s + (row + 1).ToString();
        }

        /// <summary>
        /// Builds the field/project section. The input rows re-expose upstream inputs under new
        /// custom names, and the yearly cost rows use those names. Each yearly row appends an
        /// absolute-row reference to totalString for the section total.
        /// </summary>
        private void FieldProjectOpex(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
        {
            string totalString = "";
            iRow++;
            int hlRow1 = iRow;
            _rowFPStart = iRow;
            DefineColumnWidths(iRow, 6);
            iRow++;
            OpexSheet.Cells[iRow, 0].Text = "Field / project costs";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            OpexNode nodeFProject = OpexNode.Create(nodeParent, "FieldProj", "Field / project costs");
            iRow++;
            OpexSheet.Rows[iRow].Height = 7F;
            iRow++;
            OpexSheet.Cells[iRow, 1].Text = "Onshore admin (% of personnel costs)";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Text = "%";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Onshore_Control_Allocation");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
            // The cell reads the underscore-prefixed input, and the name without the underscore
            // points to this cell. Yearly formulas below use the local name, so an edit here flows
            // into them.
            OpexSheet.AddCustomName("Onshore_Control_Allocation", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeFProject, "AdminPc", "Onshore admin (% of personnel costs)", QValueType.Value, iRow, 5, "%");
            iRow++;
            OpexSheet.Cells[iRow, 1].Text = "Operations support (% of direct costs)";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Text = "%";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Offshore_Support");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("Offshore_Support", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeFProject, "OpsSupportPc", "Operations support (% of direct costs)", QValueType.Value, iRow, 5, "%");
            iRow++;
            OpexSheet.Cells[iRow, 1].Text = "Supply base cost";
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Supply_Base_Cost");
            OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
            OpexSheet.AddCustomName("Supply_Base_Cost", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeFProject, "SupplyCost", "Supply base cost", QValueType.Value, iRow, 5, GetCurrency());
            //User defined additional field cost
            if (_noUserdefinedcomponents > 0)
            {
                // The UDC total adds one named cost per component; with two components it reads
                // "0+_UDC_Field_Project_Cost_1+_UDC_Field_Project_Cost_2".
                string udcTotalFormula = "0";
                for (int j = 1; j <= _noUserdefinedcomponents; j++)
                {
                    udcTotalFormula = udcTotalFormula + "+_UDC_Field_Project_Cost_" + j.ToString();
                }
                iRow++;
                OpexSheet.Cells[iRow, 1].Text = "User defined components";
                ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/yr\"");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], udcTotalFormula);
                OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
                OpexSheet.AddCustomName("FieldCostUserDefinedComponent", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodeFProject, "UserDefinedComponentCost", "User defined components total cost per year", QValueType.Value, iRow, 5, GetCurrency() + "/yr");
            }
            iRow++;
            OpexSheet.Rows[iRow].Height = 7F;
            iRow++;
            OpexSheet.Cells[iRow, 1].Text = "Share factors";
            ShowHeaderText(iRow);
            OpexNode nodeShare = OpexNode.Create(nodeFProject, "Share", "Share factors");
            iRow++;
            OpexSheet.Cells[iRow, 2].Text = "Logistics";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Text = "%";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_ShareFactor_1");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("ShareFactor_1", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeShare, "LogcsPc", "Logistics", QValueType.Value, iRow, 5, "%");
            iRow++;
            OpexSheet.Cells[iRow, 2].Text = "Supply base / warehousing";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Text = "%";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_ShareFactor_2");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("ShareFactor_2", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeShare, "SupplyPc", "Supply base / warehousing", QValueType.Value, iRow, 5, "%");
            iRow++;
            OpexSheet.Cells[iRow, 2].Text = "Onshore control / comms. & support";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Text = "%";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_ShareFactor_3");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("ShareFactor_3", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeShare, "ConCommPc", "Onshore control / comms. & support", QValueType.Value, iRow, 5, "%");
            iRow++;
            OpexSheet.Rows[iRow].Height = 7F;
            InsertYears(ref iRow);
            //onshore admin
            if (_rowOPTotal > 0)
            {
                iRow++;
                OpexSheet.Cells[iRow, 1].Text = "Onshore admin";
                ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // The personnel total row is fixed with "$" while the column stays relative for
                // FillRange. A total of 1,000,000 with 10 % allocation and a 50 % share gives
                // 100,000 × 0.5 = 50,000.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowOPTotal.ToString() + "*Onshore_Control_Allocation/100*ShareFactor_3/100");
                OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                OpexNode.CreateYearlyValue(OpexSheet, nodeFProject, "AdminCost", "Onshore admin", QValueType.Value, iRow, 6, _fieldLife, GetCurrency());
                // "$" fixes the row, so the total formula keeps pointing at this row when it is
                // filled across the year columns.
                totalString = totalString + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
            }
            iRow++;
            //supply base / warehousing
            OpexSheet.Cells[iRow, 1].Text = "Supply base / warehousing";
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "Supply_Base_Cost*ShareFactor_2/100");
            OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
            OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
            OpexNode.CreateYearlyValue(OpexSheet, nodeFProject, "SupplyWareCost", "Supply base / warehousing", QValueType.Value, iRow, 6, _fieldLife, GetCurrency());
            totalString = totalString + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
            //operations support            
            if (_rowDCTotal > 0)
            {
                iRow++;
                OpexSheet.Cells[iRow, 1].Text = "Operations support";
                ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + "$" + _rowDCTotal.ToString() + "*Offshore_Support/100");
                OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                OpexNode.CreateYearlyValue(OpexSheet, nodeFProject, "OpsSupportCost", "Operations support", QValueType.Value, iRow, 6, _fieldLife, GetCurrency());
                // Keeps this row's index in a field that other code can read.
                _OpsSupportRow = iRow;
                totalString = totalString + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
            }
            if (_noUserdefinedcomponents > 0)
            {
                iRow++;
                OpexSheet.Cells[iRow, 1].Text = "User defined components";
                ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Refers to the per-year UDC total defined above, so every year gets the same
                // figure.
                string udcFormula = "FieldCostUserDefinedComponent";  // Named range
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], udcFormula);
                OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                OpexNode.CreateYearlyValue(OpexSheet, nodeFProject, "nodeUserDefinedComponentCost", "User defined components", QValueType.Value, iRow, 6, _fieldLife, GetCurrency());
                totalString = totalString + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
            }            
            //special items
            iRow++;
            OpexSheet.Cells[iRow, 1].Text = "Special items";
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Special items start at zero in every year and are meant to be entered by hand.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
            OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
            OpexNode.CreateYearlyValue(OpexSheet, nodeFProject, "SpecialCost", "Special items", QValueType.Value, iRow, 6, _fieldLife, GetCurrency());
            totalString = totalString + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
            iRow++;
            OpexSheet.Rows[iRow].Height = 7F;
            iRow++;
            //total field cost
            OpexSheet.Cells[iRow, 1].Text = "Total field / project cost";
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            if (totalString.Length == 0)
                OpexSheet.Cells[iRow, 6].Value = 0;
            else
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(totalString, -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // Adds the section total to the fixed opex cost, as the insurance section does.
            AddRowToFixedOpexCost(iRow);
            iRow++;
            // Marks the end of the section on its start row, matching the Tag set in Insurance.
            OpexSheet.Cells[hlRow1, 1].Tag = iRow;
        }
    }
}
