/*
 * Builds the offshore operating-cost sheet sections for well costs and for the logistics and
 * consumables of user defined components (UDCs), row by row. Each method writes labels, unit cells
 * and spreadsheet formulas, records matching nodes in the OpexNode tree, and moves the shared row
 * cursor forward. As rows are written, A1-style references to them are gathered into strings.
 * Those strings later become the formulas of the total rows below them, and the totals are
 * registered as variable or fixed opex. WellCosts calls WellCostsUDC only when UDCs exist, and
 * then fills the UDC total row that WellCostsUDC leaves unfilled.
 */
using System.IO;

using RalnoTo.Questor.Core;
using RalnoTo.Questor.QuestorShared;

using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;


namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexOffshore : OpexBase
    {
        /// <summary>
        /// Writes one block per user defined component, each with consumables, logistics and a
        /// component total, and then three summary rows. Returns the index of the last row written,
        /// so the caller continues from there.
        /// </summary>
        private int LogisticsAndConsumablesUDC(FarPoint.Win.Spread.SheetView OpexSheet, int iRow, OpexNode nodeLogisticsAndConsumables)
        {
            // Each string gathers "+<column><row>" references, one per component. The totals later
            // prefix them with "0", so with no components the formula is just "0".
            string strConsTotal = string.Empty;
            string strLogTotal = string.Empty;
            string sGrosscomponentTotal = string.Empty;
            // Passed by reference to InsertPageBreak on every iteration, so the page-break state
            // carries from one component to the next.
            int iStopBreak = 26;

            iRow += 1;

            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "User defined components";
            InsertYears(ref iRow);

            OpexNode nodeUDCsNew = OpexNode.Create(nodeLogisticsAndConsumables, "UDCs", "User defined components");


            // Components are numbered from 1. The number builds the UDC_Name_i and _UDC_..._i
            // names the spreadsheet formulas refer to.
            for (int i = 1; i <= _noUserdefinedcomponents; i++)
            {
                InsertPageBreak(ref iStopBreak, iRow, 3);

                iRow += 1;

                ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 1], "UDC_Name_" + i.ToString());

                OpexNode nodeUdcNew = OpexNode.Create(nodeUDCsNew, GetComponentId("UDC", i), GetComponentAlias("UDC", i));

                OpexNode nodeUdcConsumables = OpexNode.Create(nodeUdcNew, "Consumables", "Consumables");

                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Consumables";
                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 3].Text = "Annual cost at peak";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/yr\"");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_UDC_Consumables_Cost_" + i.ToString());
                // Gives the peak-cost cell the name _UDC_ConsAnnualPeak_i. The apportioning
                // formula written further down refers to the cell by that name rather than by
                // address.
                OpexSheet.AddCustomName((string)("_UDC_ConsAnnualPeak_" + i.ToString()), ((object)OpexSheet.Cells[iRow, 5]).ToString(), 0, 0);
                OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
                OpexNode.CreateValue(OpexSheet, nodeUdcConsumables, "ConsumablesAnnCost", "Annual cost at peak", QValueType.Unknown, iRow, 5, GetCurrencyPerUnit("yr"));


                iRow += 1;

                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 3].Text = "Total cost";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");

                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Columns 6 through _fieldLife + 5 hold one value per year. With _fieldLife = 20
                // that is columns 6 to 25, so this SUM covers the whole field life.
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + ((object)OpexSheet.Cells[iRow, 6, iRow, (_fieldLife + 5)]).ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

                // Spreads the peak consumables cost over the years in proportion to production:
                // the oil profile when MainProduct is true, otherwise the gas profile. For
                // example, a peak of 1000 with 50 produced this year and a maximum of 200 gives
                // 250. The IF returns 0 when the profile's maximum is 0, which avoids dividing by
                // zero. The year-row value in the current column indexes the profile, and that
                // column reference is relative, so it moves with the fill.
                string strApportioning = _qFDL["MainProduct"].ToBoolean() ?
                    string.Format("IF(MAX(Visible_Oil_Production_Profile)=0, 0, _UDC_ConsAnnualPeak_{0} * INDEX(Visible_Oil_Production_Profile, 1, {1}${2}) / MAX(Visible_Oil_Production_Profile))", i, _dataCol1s, _yearRow)
                    : string.Format("IF(MAX(Visible_Gas_Production_Profile)=0, 0, _UDC_ConsAnnualPeak_{0} * INDEX(Visible_Gas_Production_Profile, 1, {1}${2}) / MAX(Visible_Gas_Production_Profile))", i, _dataCol1s, _yearRow);

                SetSpreadFormula(OpexSheet.Cells[iRow, 6], strApportioning);
                OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
                // Copies the year-one formula into the remaining _fieldLife - 1 year columns.
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

                OpexNode.CreateYearlyValue(OpexSheet, nodeUdcConsumables, "ConsumablesTotal", "Total cost", QValueType.Unknown, iRow, 6, _fieldLife, GetCurrency());

                // Keeps this row index so the component total can add it to the logistics total.
                int iOpexUDCCostCol = iRow;
                // The + 1 turns the zero-based sheet row into the one-based row number that
                // spreadsheet formulas use.
                strConsTotal = strConsTotal + "+" + _dataCol1s + (iRow + 1).ToString();

                OpexNode nodeUdcLogistics = OpexNode.Create(nodeUdcNew, "Logistics", "Logistics");
                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Logistics";
                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 3].Text = "Annual cost";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/yr\"");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_UDC_Logistics_Cost_" + i.ToString());
                OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
                OpexNode.CreateValue(OpexSheet, nodeUdcLogistics, "LogisticsAnnCost", "Annual cost", QValueType.Unknown, iRow, 5, GetCurrencyPerUnit("yr"));

                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 3].Text = "Total cost";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");

                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + ((object)OpexSheet.Cells[iRow, 6, iRow, (_fieldLife + 5)]).ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                // Logistics are not apportioned. Column 6 takes the annual cost from column 5 of
                // the row above, and the fill copies that formula into the other years.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], ((object)OpexSheet.Cells[iRow - 1, 5]).ToString());
                OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                OpexNode.CreateYearlyValue(OpexSheet, nodeUdcLogistics, "LogisticsTotal", "Total cost", QValueType.Unknown, iRow, 6, _fieldLife, GetCurrency());

                int iOpexUDCLogisticsCol = iRow;
                strLogTotal = strLogTotal + "+" + _dataCol1s + (iRow + 1).ToString();

                iRow += 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Total component cost";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");

                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + ((object)OpexSheet.Cells[iRow, 6, iRow, (_fieldLife + 5)]).ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                // Adds this component's consumables total row and logistics total row for each
                // year. Both use relative column references, so each year column adds its own
                // pair.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(_dataCol1s + ((iOpexUDCCostCol) + 1) + "+" + _dataCol1s + ((iOpexUDCLogisticsCol) + 1), -3));
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                OpexNode.CreateYearlyValue(OpexSheet, nodeUdcNew, "Total", "Total component cost", QValueType.Unknown, iRow, 6, _fieldLife, GetCurrency());

                sGrosscomponentTotal = sGrosscomponentTotal + "+" + _dataCol1s + (iRow + 1).ToString();
            }

            iRow += 1;
            // A 7-high row works as a visual spacer before the summary rows.
            OpexSheet.Rows[iRow].Height = 7;

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total consumables costs";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + ((object)OpexSheet.Cells[iRow, 6, iRow, (_fieldLife + 5)]).ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("0" + strConsTotal, -3));
            OpexSheet.Cells[iRow, 6].StyleName="LcCur";
            OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
            OpexNode.CreateYearlyValue(OpexSheet, nodeUDCsNew, "Total Consumables", "Total consumables cost", QValueType.Unknown, iRow, 6, _fieldLife, GetCurrency());

            int iOpexUDCConsTotalCol = iRow;
            // Consumables are registered as variable opex, while logistics further down go to
            // fixed opex.
            AddRowToVariableOpexCost(iOpexUDCConsTotalCol);

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total logistics costs";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");

            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + ((object)OpexSheet.Cells[iRow, 6, iRow, (_fieldLife + 5)]).ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("0" + strLogTotal, -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
            OpexNode.CreateYearlyValue(OpexSheet , nodeUDCsNew, "Total Logistics", "Total logistics cost", QValueType.Unknown, iRow, 6, _fieldLife, GetCurrency());

            int iOpexUDCLogTotalCol = iRow;
            AddRowToFixedOpexCost(iOpexUDCLogTotalCol);

            iRow += 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total user defined components cost";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");

            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + ((object)OpexSheet.Cells[iRow, 6, iRow, (_fieldLife + 5)]).ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // The grand total adds the consumables and logistics summary rows rather than the
            // gathered per-component references.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + (iOpexUDCConsTotalCol + 1) + "+" + _dataCol1s + (iOpexUDCLogTotalCol + 1));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
            OpexNode.CreateYearlyValue(OpexSheet, nodeUDCsNew, "Total UDC", "Total UDC cost", QValueType.Unknown, iRow, 6,  _fieldLife, GetCurrency());
            return iRow;
        }

        /// <summary>
        /// Writes the whole well-cost section, moving iRow past its end through the reference. The
        /// section has four production and injection subsections, routine and non-routine totals,
        /// optional UDC well costs and an overall well total.
        /// </summary>
        private void WellCosts(FarPoint.Win.Spread.SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
        {
			string sSum = "";
			string sNonRoutineSum = "";
			string sRoutineSum = "";

			iRow += 1;

			int iFirstRow = iRow;

			// Stores the section's first row in _rowWCStart.
			_rowWCStart = iRow;
			DefineColumnWidths(iRow, 4);

			iRow += 1;
			// Used as the page-break anchor when UDC rows are forced onto a new page.
			int iTotalWCStopBreak = iRow;
			OpexSheet.Cells[iRow, 0].Text = "Well costs";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

			OpexNode nodeWellCosts = OpexNode.Create(nodeParent, "WellCosts", "Well costs");
			iRow += 1;
			OpexSheet.Rows[iRow].Height = 7;

			// Oil Production Section
			SetWellCostData(OpexSheet, nodeWellCosts, "Oil production", "Oil", ref iRow, ref sNonRoutineSum, ref sRoutineSum);
			// Gas Production Section
			SetWellCostData(OpexSheet, nodeWellCosts, "Gas production", "Gas", ref iRow, ref sNonRoutineSum, ref sRoutineSum);
			// Water Injection Section
			SetWellCostData(OpexSheet, nodeWellCosts, "Water injection", "WI", ref iRow, ref sNonRoutineSum, ref sRoutineSum);
			// Gas Injection Section
			SetWellCostData(OpexSheet, nodeWellCosts, "Gas injection", "GI", ref iRow, ref sNonRoutineSum, ref sRoutineSum);

			// SetWellCostData has by now added its subsection rows to sNonRoutineSum and
			// sRoutineSum, and those strings become the formulas of the two rows below.
			iRow += 1;

			OpexSheet.Cells[iRow, 1].Text = "Non-routine maintenance total";
			ShowHeaderText(iRow);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], sNonRoutineSum);
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + ((object)OpexSheet.Cells[iRow, 6, iRow, (_fieldLife + 5)]).ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// The "$" fixes the row but leaves the column relative. Filled right, the
			// total-well-cost formula therefore reads the same row in each year column.
			sSum = sSum + "+" + _dataCol1s + "$" + (iRow + 1).ToString();

			iRow += 1;

			OpexSheet.Cells[iRow, 1].Text = "Routine maintenance total";
			ShowHeaderText(iRow);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], sRoutineSum);
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + ((object)OpexSheet.Cells[iRow, 6, iRow, (_fieldLife + 5)]).ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			sSum = sSum + "+" + _dataCol1s + "$" + (iRow + 1).ToString();

			// The UDC well-cost block is written only when at least one component exists, and it
			// starts on a forced page break.
			if (_noUserdefinedcomponents > 0)
			{
				ForcePageBreak(iRow, ref iTotalWCStopBreak);
				iRow = WellCostsUDC(OpexSheet, ref iRow, ref sSum, nodeWellCosts);
			}

			// Fills the row now at iRow. After WellCostsUDC this is its total row, which that
			// method leaves with a formula in column 6 only.
			OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

			iRow += 1;
			OpexSheet.Rows[iRow].Height = 7;
			iRow += 1;
			OpexSheet.Cells[iRow, 1].Text = "Total well cost";
			ShowHeaderText(iRow);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			if (sSum.Length == 0)
			{
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
			}
			else
			{
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], sSum);
			}
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + ((object)OpexSheet.Cells[iRow, 6, iRow, (_fieldLife + 5)]).ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// The total well cost is registered as variable opex.
			AddRowToVariableOpexCost(iRow);

			iRow += 1;
			// Stores the row after the section in the Tag of the first row's label cell. Together
			// with _rowWCStart, this records where the section ends.
			OpexSheet.Cells[iFirstRow, 1].Tag = (object)iRow;
		}

		/// <summary>
		/// Writes an interval, a cost per event and a yearly total for each UDC, then a UDC total
		/// row. It appends that row to sSum, and both returns and sets the final row through iRow.
		/// </summary>
		private int WellCostsUDC(FarPoint.Win.Spread.SheetView OpexSheet, ref int iRow, ref string sSum, OpexNode nodeWellCosts)
        {
            string strwcTotalUDC = string.Empty;
            // Page-break state that InsertPageBreak carries across the component loop, starting
            // from 2 for this block.
            int iStopBreak = 2;

            iRow += 1;

            OpexSheet.Rows[iRow].Height = 7;

            iRow += 1;

            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "User defined components";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].StyleName = "LcTxtBoldBxd";

            OpexNode nodeUDCWells = OpexNode.Create(nodeWellCosts, "UDCWells", "User defined components");

            for (int i = 1; i <= _noUserdefinedcomponents; i++)
            {
                InsertPageBreak(ref iStopBreak, iRow, 4);

                iRow += 1;

                ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 2], "UDC_Name_" + i.ToString());

                OpexNode nodeUDC = OpexNode.Create(nodeUDCWells, GetComponentId("UDC", i), GetComponentAlias("UDC", i));

                iRow += 1;

                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 3].Text = "  Interval";
                OpexSheet.Cells[iRow, 4].Text = "years";
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_UDC_Well_Workover_Interval_" + i.ToString());
                OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
                OpexNode.CreateValue(OpexSheet, nodeUDC, "WellWorkOverInterval", "Interval", QValueType.Unknown, iRow, 5, "years");

                iRow += 1;

                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 3].Text = "  Well/workover cost per event";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_UDC_Well_Workover_Cost_" + i.ToString());
                OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
                OpexNode.CreateValue(OpexSheet, nodeUDC, "WellWorkOverCost", "Well/workover costs per event", QValueType.Unknown, iRow, 5, GetCurrencyPerUnit("yr"));

                iRow += 1;

                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 3].Text = "  Total cost";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + ((object)OpexSheet.Cells[iRow, 6, iRow, (_fieldLife + 5)]).ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                // A workover happens in every year whose year-row value is a multiple of the
                // interval. With an interval of 3 and a cost of 500, years 3, 6 and 9 get 500 and
                // every other year gets 0. The interval is two rows up and the cost one row up,
                // both in column 5.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MOD(" + _dataCol1s + _yearRow.ToString() + "," + ((object)OpexSheet.Cells[(iRow - 2), 5]).ToString() + ") =0," + ((object)OpexSheet.Cells[(iRow - 1), 5]).ToString() + ",0)");
                OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
                OpexNode.CreateYearlyValue(OpexSheet, nodeUDC, "Total cost", "Total", QValueType.Unknown, iRow, 6, _fieldLife, GetCurrency());
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                // Gathers this component's total row, one-based, for the UDC total formula.
                strwcTotalUDC = strwcTotalUDC + "+" + _dataCol1s + (iRow + 1);
            }

            iRow += 1;

            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total user defined components cost";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + ((object)OpexSheet.Cells[iRow, 6, iRow, (_fieldLife + 5)]).ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // The leading "0" keeps the formula valid even when no references were gathered.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("0" + strwcTotalUDC, -3));
            OpexSheet.Cells[iRow, 6].StyleName="LcCur";
            OpexNode.CreateYearlyValue(OpexSheet, nodeWellCosts, "TotalUDCCost", "Total UDC cost", QValueType.Unknown, iRow, 6, _fieldLife, GetCurrency());

            // Adds the UDC total row with a fixed "$" row to the caller's sum, so the total well
            // cost includes it.
            sSum = sSum + "+" + _dataCol1s + "$" + (iRow + 1);
            return iRow;
        }
    }
}
