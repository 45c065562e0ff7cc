/*
 * Builds the Insurance section of the onshore OPEX sheet and a matching OpexNode tree. Insurance
 * writes the section header and year row, then calls BuildInsuranceBlock once per component type,
 * and user-defined components only when _noUDCIncludeInsurance is positive. Each block writes one
 * CAPEX row per component through BuildInsuranceRow and its own rate and cost rows. It also
 * appends its cost-cell reference to a shared sum string, which the closing total row uses as its
 * formula. The first-year formulas are then filled right across the field life.
 */
using FarPoint.Win.Spread;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.QuestorShared;

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexOnshore : OpexBase
    {
        #region Methods

        /// <summary>
        /// Maps a well type to the name of its maintenance-duration cell; any well type other than
        /// the three listed throws ArgumentOutOfRangeException.
        /// </summary>
        private string MaintenanceDurationCustomName(OnshoreWellType wellType)
        {
            switch (wellType)
            {
                case OnshoreWellType.Production:
                    return "Maintenance_Duration_Prod";
                case OnshoreWellType.WaterInjection:
                    return "Maintenance_Duration_WI";
                case OnshoreWellType.GasInjection:
                    return "Maintenance_Duration_GI";
                default:
                    throw new System.ArgumentOutOfRangeException("wellType", wellType, "Unexpected well type");
            }
        }

        /// <summary>
        /// iRow enters as the last used row and leaves one past the section's final row, so the
        /// next section starts after it.
        /// </summary>
        private void Insurance(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
        {
            int iPageRowCount = 4;
            // Collects "+cell" terms from every block's cost row; it stays empty if no component
            // type has any components.
            string InsSumForm = string.Empty;
            iRow++;
            int iStartHeader = iRow;
            // Keeps the section's first row in a field so code outside this method can find where
            // insurance starts.
            _rowINStart = iRow;
            DefineColumnWidths(iRow, 5);
            iRow++;
            OpexSheet.Cells[iRow, 0].Text = "Insurance";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            OpexNode nodeIns = OpexNode.Create(nodeParent, "Insurance", "Insurance");
            iRow++;
            OpexSheet.Rows[iRow].Height = 7;
            InsertYears(ref iRow);
            iRow++;
            OpexSheet.Rows[iRow].Height = 7;
            int startData = iRow;

            // Build each block independently 
            BuildInsuranceBlock(OpexSheet, nodeIns, ref iRow, ref iPageRowCount,
                _noDrilling, "Drilling", "DR", "DR", ref InsSumForm);
            BuildInsuranceBlock(OpexSheet, nodeIns, ref iRow, ref iPageRowCount,
                _noWellpadGroups, "Wellpad group", "WG", "WG", ref InsSumForm);
            BuildInsuranceBlock(OpexSheet, nodeIns, ref iRow, ref iPageRowCount,
                _noPF, "Production facilities", "PF", "PF", ref InsSumForm);
            BuildInsuranceBlock(OpexSheet, nodeIns, ref iRow, ref iPageRowCount,
                _noTF, "Terminal facilities", "TF", "TF", ref InsSumForm);
            BuildInsuranceBlock(OpexSheet, nodeIns, ref iRow, ref iPageRowCount,
                _noInfrastructure, "Infrastructure", "IN", "IF", ref InsSumForm);
            BuildInsuranceBlock(OpexSheet, nodeIns, ref iRow, ref iPageRowCount,
                _noPipelines, "Pipelines", "PLO", "PL", ref InsSumForm);

            if (_noUDCIncludeInsurance > 0)
            {
                BuildInsuranceBlock(OpexSheet, nodeIns, ref iRow, ref iPageRowCount,
                    _noUserdefinedcomponents, "User defined components", "UDC", "UDC", ref InsSumForm);
            }

            // Total insurance 
            iRow++;
            OpexSheet.Cells[iRow, 1].Text = "Total insurance cost";
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Sums the first-year column through the last field-life column (6 to _fieldLife + 5)
            // into the lifetime total.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // An empty sum string would leave an empty formula, so a literal zero stands in;
            // otherwise the string starts with "+", e.g. "+F14+F22".
            if (InsSumForm.Length == 0)
            {
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            }
            else
            {
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], InsSumForm);
            }
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // Copies each first-year formula in column 6, from the first data row down to the
            // total row, into the remaining _fieldLife - 1 year columns.
            OpexSheet.FillRange(startData, 6, iRow - startData + 1, 1, _fieldLife - 1, FillDirection.Right);
            AddRowToFixedOpexCost(iRow);

            iRow++;
            // The header row's tag holds the row index just past this section, marking where it
            // ends.
            OpexSheet.Cells[iStartHeader, 1].Tag = iRow;
        }

        /// <summary>
        /// Determines whether user‑defined component n should carry an insurance block
        /// </summary>
        private bool ShouldIncludeUdcInsurance(
            SheetView sheet,
            int compNo)
        {
            // Reads the per-component named cell, e.g. "_UDC_Include_Insurance_Cost_3" for
            // component 3.
            string yn = "_UDC_Include_Insurance_Cost_" + compNo;
            Cell cell = sheet.Cells[yn];

            if (cell == null || cell.Value == null)
            {
                return false;
            }
            // A value that Convert.ToBoolean cannot handle, such as unrecognised text, counts as
            // "not included" instead of throwing. Numbers count as true when nonzero.
            try
            {
                return System.Convert.ToBoolean(cell.Value);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Emits one insurance block for a specific component type.
        /// </summary>
        private void BuildInsuranceBlock(
            SheetView opexSheet,
            OpexNode nodeInsurance,
            ref int iRow,
            ref int pageRowCount,
            int compCount,
            string compTitle,
            string compPrefix,
            string percentSuffix,
            ref string sumExpression)
        {
            // When there are no components of this type, nothing is written, and iRow,
            // pageRowCount and the sum string are left unchanged.
            if (compCount > 0)
            {
                // Page‑break / spacing
                InsertPageBreak(ref pageRowCount, iRow, 5 + compCount);
                iRow++;
                ShowHeaderText(iRow);
                opexSheet.Cells[iRow, 1].Text = compTitle;

                OpexNode nodeCompIns = OpexNode.Create(nodeInsurance, compPrefix, compTitle);

                string localSumExpr = string.Empty;

                // Only user-defined components are filtered per component, so other types always
                // get a row for every index from 1 to compCount.
                bool needsYesNo = (compPrefix == "UDC");

                for (int iComp = 1; iComp <= compCount; iComp++)
                {
                    // skip a UDC component unless it should include insurance
                    if (needsYesNo && !ShouldIncludeUdcInsurance(opexSheet, iComp))
                    {
                        continue;
                    }
                    iRow++;
                    BuildInsuranceRow(opexSheet, nodeCompIns, iRow,
                                      compPrefix, iComp, ref localSumExpr);
                }

                iRow++;
                ShowHeaderText(iRow);
                opexSheet.Cells[iRow, 1].Text = "Total CAPEX";
                SetSpreadFormula(opexSheet.Cells[iRow, 4], "Curr");
                opexSheet.Cells[iRow, 4].StyleName = "unit";
                // The leading "0" keeps the formula valid when every UDC was skipped and
                // localSumExpr is empty.
                SetSpreadFormula(opexSheet.Cells[iRow, 6],
                                 "0" + localSumExpr);
                opexSheet.Cells[iRow, 6].StyleName = "LcCur";

                // % of CAPEX
                iRow++;
                opexSheet.Cells[iRow, 1].Text = "Insurance rate % of CAPEX default";
                ShowHeaderText(iRow);

                opexSheet.Cells[iRow, 4].Text = "%";
                opexSheet.Cells[iRow, 4].StyleName = "unit";
                // The default rate comes from a named cell chosen by percentSuffix, which can
                // differ from compPrefix (Infrastructure uses "IN" with "IF", Pipelines "PLO" with
                // "PL").
                SetSpreadFormula(opexSheet.Cells[iRow, 5],
                                 "_Ins_Pct" + percentSuffix);
                opexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
                OpexNode.CreateValue(opexSheet, nodeCompIns, "InsRateDefault", "Insurance rate % of CAPEX default",
                                 QValueType.Input, iRow, 5, "%");

                iRow++;
                ShowHeaderText(iRow);
                opexSheet.Cells[iRow, 1].Text = "Insurance rate % of CAPEX";
                opexSheet.Cells[iRow, 4].Text = "%";
                opexSheet.Cells[iRow, 4].StyleName = "unit";

                // Cell references built from _dataColns/_dataCol1s use 1-based row numbers, so "+
                // iRow" points at the previous sheet row, the default-rate row. The first-year
                // rate therefore starts from the default but stays editable.
                SetSpreadFormula(opexSheet.Cells[iRow, 6],
                                 _dataColns + iRow);
                opexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";

                OpexNode.CreateYearlyValue(opexSheet, nodeCompIns, "InsRate", "Insurance rate % of CAPEX",
                                           QValueType.Input, iRow, 6, _fieldLife, "%");

                // Cost
                iRow++;
                ShowHeaderText(iRow);
                opexSheet.Cells[iRow, 1].Text = "Insurance cost";
                SetSpreadFormula(opexSheet.Cells[iRow, 4], "Curr");
                opexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(
                    opexSheet.Cells[iRow, 5],
                    "SUM(" + opexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
                opexSheet.Cells[iRow, 5].StyleName = "LcCur";

                // Row number iRow - 2 is the Total CAPEX row and iRow is the rate row. The cost is
                // CAPEX times rate over 100, rounded to thousands: for example, 1,234,567 × 1.5 /
                // 100 = 18,518.5 becomes 19,000.
                SetSpreadFormula(
                    opexSheet.Cells[iRow, 6],
                    SpreadHelper.Round(
                        _dataCol1s + (iRow - 2) + "*" +
                        _dataCol1s + iRow +
                        "/100",
                        -3));
                opexSheet.Cells[iRow, 6].StyleName = "LcCur";

                // iRow + 1 turns the 0-based cost row into the 1-based reference that the section
                // total adds up.
                sumExpression += "+" + _dataCol1s + (iRow + 1);
                iRow++;
                // Leaves a short spacer row after the block; the next block or the total row
                // starts after it.
                opexSheet.Rows[iRow].Height = 7;
            }
        }
        /// <summary>
        /// Creates one component’s CAPEX cell and matching OpexNode value.
        /// </summary>
        private void BuildInsuranceRow(
            SheetView opexSheet,
            OpexNode nodeCompIns,
            int row,
            string compPrefix,
            int compNo,
            ref string sumExpression)
        {
            // row is the 0-based sheet row that the caller has already advanced to; this method
            // does not move any row counter.
            ShowHeaderText(row);

            string compName = compPrefix + "_Name_" + compNo;
            SetSpreadFormula(opexSheet.Cells[row, 2], compName);
            SetSpreadFormula(opexSheet.Cells[row, 4], "Curr");
            opexSheet.Cells[row, 4].StyleName = "unit";

            // The first-year CAPEX is the component's total CAPEX times its presence value for the
            // current year. INDEX reads row 1 of the component's Presence range at the column
            // given by ThisYearRef, so FillRange later carries this across the years.
            SetSpreadFormula(
                opexSheet.Cells[row, 6],
                compPrefix + "_TotalCAPEX_" + compNo +
                "*INDEX(" +
                compPrefix + "_Presence_" + compNo + ",1," + ThisYearRef() + ")");
            opexSheet.Cells[row, 6].StyleName = "EdNo";

            OpexNode.CreateYearlyValue(
                opexSheet, nodeCompIns,
                GetComponentId(compPrefix, compNo),
                GetComponentAlias(compPrefix, compNo),
                QValueType.Input, row, 6, _fieldLife,
                GetCurrency());

            // Appends this component's first-year cell, with a 1-based row, to the block's CAPEX
            // sum.
            sumExpression += "+" + _dataCol1s + (row + 1);
        }
        #endregion
    }
}
