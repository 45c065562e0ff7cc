/*
 * Builds two sections of the onshore opex sheet: user-defined personnel components and pipeline
 * operating personnel. Each builder skips its section when its count is zero, moves the shared row
 * cursor forward by reference, tags the section's first row for the table of contents, and returns
 * the last row written. Spreadsheet formulas are written only in the first year column, then
 * copied across the field-life years with FillRange. The pipeline builder reuses management and
 * operating inputs from an earlier section through _OPRowManage and _OPRowOther, publishes them as
 * named cells, and appends its rows to sheet-wide totals at _RowTotalMngt and _RowTotalOthr.
 */
using System.Resources ;
using System.IO ;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;

using RalnoTo.Questor.QuestorShared;
using FarPoint.Win.Spread;
using Microsoft.VisualBasic ;


namespace RalnoTo.Questor.Domain.Opex
{
	public sealed partial class OpexOnshore : OpexBase
	{
		#region User defined components

		/// <summary>
		/// Writes one name row, one annual-cost row and one yearly total row for each user-defined
		/// component, then a grand total row. Returns -1 without touching the sheet or iRow when
		/// there are no components; otherwise returns the row of the grand total.
		/// </summary>
		private int OperatingPersonnelUDC(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
		{
			if (_noUserdefinedcomponents == 0)
			{
				return -1;
			}

			int pageBreakMax = 26 ;
			string strTotalFormula = string.Empty;

			// The blank step leaves a spacer row before the section; the start row is kept both
			// locally for the table-of-contents tag and in _rowOPUDStart.
			iRow++;
			int iRowStart = iRow;
			_rowOPUDStart = iRow;
			DefineColumnWidths(iRow, 1);
			iRow++;
			OpexSheet.Cells[iRow, 0].Text = "Operating personnel - user defined components";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
			// Each component gets its own child node under this node, so the values registered
			// below form a tree that mirrors the sheet layout.
			OpexNode nodeParentUDC = OpexNode.Create(nodeParent, "UDC", "User defined components");
			
			iRow += 1;
			OpexSheet.Rows[iRow].Height = 7f;
			InsertYears(ref iRow);

			iRow += 1;
			OpexSheet.Rows[iRow].Height = 7f;
			for (int i = 1; i <= _noUserdefinedcomponents; i++)
			{
				// Called before each component block so the page-break budget in pageBreakMax,
				// passed by reference, is carried from one block to the next.
				InsertPageBreak(ref pageBreakMax, iRow, 3);
				iRow += 1;
				ShowHeaderText(iRow);
				SetSpreadFormula(OpexSheet.Cells[iRow, 1], "UDC_Name_" + i);
				OpexNode nodeParentUDCChildUDC = OpexNode.Create(nodeParentUDC, GetComponentId("UDC", i), GetComponentAlias("UDC", i));

				iRow += 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 2].Text = "Annual unit cost";
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/yr\"");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				// The cost is linked to the per-component named input, so component i reads
				// _UDC_Personnel_Cost_i.
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_UDC_Personnel_Cost_" + i);
				OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
				OpexNode.CreateValue(OpexSheet, nodeParentUDCChildUDC, "AnnCost", "Annual unit cost", QValueType.Input, iRow, 5, this.GetCurrencyPerUnit("yr"));

				iRow += 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 2].Text = "Total";
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				// Column 5 holds the life total, summing the year columns 6 through _fieldLife +
				// 5, which is one column per year.
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
				OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
				// The first year takes the annual cost from the row above; FillRange then copies
				// that reference into the remaining _fieldLife - 1 year columns, so each year
				// repeats the same annual cost.
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], OpexSheet.Cells[iRow - 1, 5].ToString());
				OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
				OpexNode.CreateYearlyValue(OpexSheet, nodeParentUDCChildUDC, "Total", "Total cost", QValueType.Input, iRow, 6, _fieldLife, this.GetCurrency());
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				// iRow is zero-based and A1 references are one-based, hence iRow + 1. For example,
				// a total on sheet row 11 adds "+<col>12".
				strTotalFormula += "+" + _dataCol1s + (iRow + 1);
				iRow += 1;
				OpexSheet.Rows[iRow].Height = 7f;
			}

			iRow += 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Total user defined components cost";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// The leading "0" turns the "+a+b" chain into a valid expression, e.g. "0+F12+F16".
			// The sum is passed through SpreadHelper.Round with -3 digits.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("0" + strTotalFormula, -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			OpexNode.CreateYearlyValue(OpexSheet, nodeParentUDC, "Total UDC", "Total UDC cost", QValueType.Input, iRow, 6, _fieldLife, this.GetCurrency());
			// Copies the first-year total formula across the other years, so the relative row
			// references move column by column.
			OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

			iRow += 1;
			// The start row's column 1 carries the row after the section, which is what the table
			// of contents reads.
			OpexSheet.Cells[iRowStart, 1].Tag = iRow; // mark place for table of contents
			return iRow - 1;

		}

		#endregion

		#region Operating personnel - pipelines

		/// <summary>
		/// To Build the Opex schedule calculation sheet for Opex schedule Cost -Operating personnel - pipelines.
		/// </summary>
		/// <param name="OpexSheet">The sheet the section is written to</param>
		/// <param name="nodeParent">Represent Parent Node</param>
		/// <param name="iRow">The current row, advanced past the section</param>
		/// <returns>The last row of the section, or -1 if there are no pipelines</returns>
		private int OperatingPersonnelPL(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
		{
			// With no pipelines nothing is written and iRow is left unchanged.
			if (_noPipelines == 0)
			{
				return -1;
			}
			// The page-break budget here starts at 19, compared with 26 in the user-defined
			// section.
			int pageBreakMax = 19;
			string strTotalFormula = string.Empty;
			iRow += 1;
			int iRowStart = iRow;
			_rowOPPLStart = iRow;
			DefineColumnWidths(iRow, 1);
			iRow += 1;
			OpexSheet.Cells[iRow, 0].Text = "Operating personnel - pipelines";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
			OpexNode nodeParentPL = OpexNode.Create(nodeParent, "PL", "Pipelines");
			iRow += 1;
			OpexSheet.Rows[iRow].Height = 7f;
			iRow += 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Management personnel";
			OpexNode nodeParentPLChildMgt = OpexNode.Create(nodeParentPL, "Mgt", "Management personnel");

			iRow += 1;
			ShowHeaderText(iRow);
			// inputs for manage person calc.
			OpexSheet.Cells[iRow, 2].Text = "Annual unit cost";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/yr\"");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// The first pipeline section built (_OPRowManage still -1) reads the named management
			// inputs. Any later one points at the cells of that first section, so editing those
			// cells updates every section.
			if (_OPRowManage == -1)
			{
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Management_Rate");
			}
			else
			{
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowManage, 5].ToString());
			}
			OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
			// The named cell ManagementPL_Rate is what the cost formulas further down refer to, so
			// these names must be registered before the pipeline rows are built.
			OpexSheet.AddCustomName("ManagementPL_Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			OpexNode.CreateValue(OpexSheet, nodeParentPLChildMgt, "AnnCost", "Annual unit cost", QValueType.Input, iRow, 5, this.GetCurrencyPerUnit("yr"));

			iRow += 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Days on";
			OpexSheet.Cells[iRow, 4].Text = "days";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			if (_OPRowManage == -1)
			{
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Management_DaysOn");
			}
			else
			{
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowManage + 1, 5].ToString());
			}
			OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
			OpexSheet.AddCustomName("ManagementPL_DaysOn", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			OpexNode.CreateValue(OpexSheet, nodeParentPLChildMgt, "DaysOn", "Days on", QValueType.Input, iRow, 5, "days");

			iRow += 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Days off";
			OpexSheet.Cells[iRow, 4].Text = "days";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			if (_OPRowManage == -1)
			{
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Management_DaysOff");
			}
			else
			{
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowManage + 2, 5].ToString());
			}
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("ManagementPL_DaysOff", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			OpexNode.CreateValue(OpexSheet, nodeParentPLChildMgt, "DaysOff", "Days off", QValueType.Input, iRow, 5, "days");

			iRow += 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Percentage of staff";
			OpexSheet.Cells[iRow, 4].Text = "%";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			if (_OPRowManage == -1)
			{
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Management_Percentage");
				// Records the row of the annual unit cost, three rows above the percentage row.
				// The offsets +1, +2 and +3 used above rely on this fixed Rate, DaysOn, DaysOff,
				// Percentage order.
				_OPRowManage = iRow - 3;
			}
			else
			{
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowManage + 3, 5].ToString());
			}
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("ManagementPL_Percentage", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			OpexNode.CreateValue(OpexSheet, nodeParentPLChildMgt, "StaffPct", "Percentage of staff", QValueType.Input, iRow, 5, "%");
			
			iRow += 1;
			OpexSheet.Rows[iRow].Height = 7f;
			iRow += 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Operating personnel";
			OpexNode nodeParentPLChildOppers = OpexNode.Create(nodeParentPL, "OpPers", "Operating personnel");
			iRow += 1;
			ShowHeaderText(iRow);
			// inputs for opperation person calc.
			OpexSheet.Cells[iRow, 2].Text = "Annual unit cost";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/yr\"");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Same linking scheme as management, keyed on _OPRowOther, but this block has no
			// percentage row.
			if (_OPRowOther == -1)
			{
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_OpPersonnel_Rate");
			}
			else
			{
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowOther, 5].ToString());
			}
			OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
			OpexSheet.AddCustomName("OpPersonnelPL_Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			OpexNode.CreateValue(OpexSheet, nodeParentPLChildOppers, "AnnCost", "Annual unit cost", QValueType.Input, iRow, 5, this.GetCurrencyPerUnit("yr"));

			iRow += 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Days on";
			OpexSheet.Cells[iRow, 4].Text = "days";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			if (_OPRowOther == -1)
			{
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_OpPersonnel_DaysOn");
			}
			else
			{
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowOther + 1, 5].ToString());
			}
			OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
			OpexSheet.AddCustomName("OpPersonnelPL_DaysOn", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			OpexNode.CreateValue(OpexSheet, nodeParentPLChildOppers, "DaysOn", "Days on", QValueType.Input, iRow, 5, "days");

			iRow += 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Days off";
			OpexSheet.Cells[iRow, 4].Text = "days";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			if (_OPRowOther == -1)
			{
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_OpPersonnel_DaysOff");
			}
			else
			{
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], OpexSheet.Cells[_OPRowOther + 2, 5].ToString());
			}
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("OpPersonnelPL_DaysOff", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			OpexNode.CreateValue(OpexSheet, nodeParentPLChildOppers, "DaysOff", "Days off", QValueType.Input, iRow, 5, "days");

			iRow += 1;
			OpexSheet.Rows[iRow].Height = 7f;
			// The year header sits between the shared inputs and the yearly rows below.
			InsertYears(ref iRow);

			iRow += 1;
			OpexSheet.Rows[iRow].Height = 7f;
			iRow += 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Total management";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Starts at "0" so each pipeline can append "+<cell>" to the formula and it stays
			// valid.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
			int iRowMgntTotal = iRow;
			iRow += 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Total other";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Collects a comma-separated list of ranges in the cell text during the loop; it
			// becomes a formula only after the loop.
			OpexSheet.Cells[iRow, 6].Text = string.Empty;
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
			int iRowOhrsTotal = iRow;
			iRow += 1;
			OpexSheet.Rows[iRow].Height = 7f;


			for (int i = 1; i <= _noPipelines; i++)
			{
				// Reserves room for the ten-row pipeline block before it is written.
				InsertPageBreak(ref pageBreakMax, iRow, 10);
				iRow += 1;
				ShowHeaderText(iRow);
				SetSpreadFormula(OpexSheet.Cells[iRow, 1], "PLO_Name_" + i);
				OpexNode nodeParentPLChildPL = OpexNode.Create(nodeParentPL, GetComponentId("PLO", i), GetComponentAlias("PLO", i));

				iRow += 1;
				// One-based A1 row of the day-operators row, used as the first of the six staffing
				// rows (day and night operators, maintenance and catering).
				int iRowDayMgnt0 = iRow + 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 1].Text = "Others - day";
				OpexSheet.Cells[iRow, 2].Text = "Operators";
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				// Multiplying by ComponentPresenceStr zeroes the count in years where the pipeline
				// is not present.
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "PLO_TotalOperators_" + i + ComponentPresenceStr("PLO", i));
				OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
				OpexNode.CreateYearlyValue(OpexSheet, nodeParentPLChildPL, "DayOps", "Day operators", QValueType.Input, iRow, 6, _fieldLife);
				// In A1 terms, iRow + 1 through iRow + 6 are this pipeline's six staffing rows,
				// starting with day operators. The same range goes to the sheet-wide others total
				// and to this section's own.
				OpexSheet.Cells[_RowTotalOthr, 6].Text += "," + _dataCol1s + (iRow + 1) + ":" + _dataCol1s + (iRow + 6);
				OpexSheet.Cells[iRowOhrsTotal, 6].Text += "," + _dataCol1s + (iRow + 1) + ":" + _dataCol1s + (iRow + 6);

				iRow += 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 2].Text = "Maintenance";
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "PLO_TotalMaint_" + i + ComponentPresenceStr("PLO", i));
				OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
				OpexNode.CreateYearlyValue(OpexSheet, nodeParentPLChildPL, "DayMnt", "Day maintenance", QValueType.Input, iRow, 6, _fieldLife);

				iRow += 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 2].Text = "Catering / cleaning";
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				// In A1 terms, rows iRow - 1 and iRow are the day operators and maintenance rows.
				// Catering is their sum divided by six and rounded, e.g. (10 + 8) / 6 = 3.
				string strTotalFormula1 = SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 1) + ":" + _dataCol1s + iRow + ")/6", 0);
				strTotalFormula1 += ComponentPresenceStr("PLO", i);
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], strTotalFormula1);
				OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
				OpexNode.CreateYearlyValue(OpexSheet, nodeParentPLChildPL, "DayCatering", "Day catering / cleaning", QValueType.Input, iRow, 6, _fieldLife);

				iRow += 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 1].Text = "Others - night";
				OpexSheet.Cells[iRow, 2].Text = "Operators";
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				// In A1 terms, row iRow - 2 is the day-operators row, so night operators are half
				// the day count, rounded: 10 gives 5.
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(_dataCol1s + (iRow - 2) + "/2", 0));
				OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
				OpexNode.CreateYearlyValue(OpexSheet, nodeParentPLChildPL, "NgtOps", "Night operators", QValueType.Input, iRow, 6, _fieldLife);

				iRow += 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 2].Text = "Maintenance";
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
				OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
				OpexNode.CreateYearlyValue(OpexSheet, nodeParentPLChildPL, "NgtMnt", "Night maintenance", QValueType.Input, iRow, 6, _fieldLife);

				iRow += 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 2].Text = "Catering / cleaning";
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				// Night catering follows the same one-in-six rule on night operators plus night
				// maintenance: (5 + 0) / 6 rounds to 1.
				string strTotalFormula2 = SpreadHelper.Round("SUM(" + _dataCol1s + (iRow - 1) + ":" + _dataCol1s + iRow + ")/6", 0);
				strTotalFormula2 += ComponentPresenceStr("PLO", i);
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], strTotalFormula2);
				OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

				OpexNode.CreateYearlyValue(OpexSheet, nodeParentPLChildPL, "NgtCatering", "Night catering / cleaning", QValueType.Input, iRow, 6, _fieldLife);

				iRow += 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 1].Text = "Management";
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				// Management headcount is the six staffing rows times the shared percentage. For
				// example, 10 + 8 + 3 + 5 + 0 + 1 = 27 at 10% gives 2.7, which rounds to 3.
				string strTotalFormula3 = SpreadHelper.Round("SUM(" + _dataCol1s + iRowDayMgnt0 + ":" + _dataCol1s + (iRowDayMgnt0 + 5) + ")*(ManagementPL_Percentage/100)", 0);
				strTotalFormula3 += ComponentPresenceStr("PLO", i);
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], strTotalFormula3);
				OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
				// The management row is added both to the sheet-wide management total and to this
				// section's total row.
				AppendSpreadFormula(OpexSheet.Cells[_RowTotalMngt, 6], "+" + _dataCol1s + (iRow + 1));
				AppendSpreadFormula(OpexSheet.Cells[iRowMgntTotal, 6], "+" + _dataCol1s + (iRow + 1));
				OpexNode.CreateYearlyValue(OpexSheet, nodeParentPLChildPL, "Mgt", "Management", QValueType.Input, iRow, 6, _fieldLife);

				iRow += 1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 1].Text = "Cost";
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
				OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
				// In A1 terms, row iRow is the management row just above. Headcount is scaled by
				// (DaysOn + DaysOff) / DaysOn for the rotation, so DaysOn must be nonzero. For
				// example, 3 people at 100000 on a 14/14 rotation cost 3 * 100000 * 28 / 14 =
				// 600000.
				string strTotalFormula4 = "(" + _dataCol1s + iRow + "*ManagementPL_Rate*(ManagementPL_DaysOn+ManagementPL_DaysOff)/ManagementPL_DaysOn)";
				// The six staffing rows, from iRowDayMgnt0 to A1 row iRow - 1, are costed the same
				// way with the operating-personnel rate and rotation.
				strTotalFormula4 += "+(SUM(" + _dataCol1s + iRowDayMgnt0 + ":" + _dataCol1s + (iRow - 1) + ")*OpPersonnelPL_Rate*(OpPersonnelPL_DaysOn+OpPersonnelPL_DaysOff)/OpPersonnelPL_DaysOn)";
				// The sum of both cost parts goes through SpreadHelper.Round with -3 digits, as
				// the grand totals do.
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(strTotalFormula4, -3));
				OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
				strTotalFormula += "+" + _dataCol1s + (iRow + 1);
				iRow += 1;
				OpexSheet.Rows[iRow].Height = 7f;
			}
			// When no range was collected the total is 0. Otherwise the cell's collected text is
			// cleared and replaced by a formula.
			if (OpexSheet.Cells[iRowOhrsTotal, 6].Text.Length == 0)
			{
				SetSpreadFormula(OpexSheet.Cells[iRowOhrsTotal, 6], "0");
			}
			else
			{
				string sTemp = OpexSheet.Cells[iRowOhrsTotal, 6].Text;
				OpexSheet.Cells[iRowOhrsTotal, 6].Text = string.Empty;
				// Substring(1) drops the comma in front of the first range before the list is
				// handed to Summit.Wrap.
				sTemp = Summit.Wrap(sTemp.Substring(1), Summit.Include.Outer);
				SetSpreadFormula(OpexSheet.Cells[iRowOhrsTotal, 6], sTemp);
			}
			iRow += 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Total pipelines cost";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// Adds up each pipeline's cost row gathered in strTotalFormula, with the same
			// leading-"0" rule as the user-defined section.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0" + strTotalFormula);
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			// One fill covers every row from the management total down to this grand total. That
			// is iRow - iRowMgntTotal + 1 rows, so every first-year formula above, per-pipeline
			// rows included, is copied into the other years here.
			OpexSheet.FillRange(iRowMgntTotal, 6, iRow - iRowMgntTotal + 1, 1, _fieldLife - 1, FillDirection.Right);
			iRow += 1;
			OpexSheet.Cells[iRowStart, 1].Tag = iRow; 
			// mark place for table of contents
			return iRow - 1;
		}
		#endregion


		#region Internal methods
		/// <summary>
		/// To Return the string
		/// </summary>
		/// <param name="CompNo">Represent the integer</param>
		/// <param name="CompType">Represent the string</param>
		/// <returns>To Return the string</returns>
		private string ComponentPresenceStr(string CompType, int CompNo)
		{
			// Builds "*INDEX(<type>_Presence_<no>, 1, <col>$<yearRow>)" for appending to a
			// first-year formula. The column letter stays relative so FillRange moves it to each
			// year, and the $ pins the year row. INDEX then picks the presence entry in row 1 at
			// the column given by that year's value.
			return "*" + "INDEX(" + CompType + "_Presence_" + CompNo + ", 1, " + _dataCol1s + "$" + _yearRow + ")";
		}
		#endregion

	}
}
