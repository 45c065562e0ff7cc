/*
 * Lays out two cost sections of the offshore opex spreadsheet as FarPoint cell text, styles and
 * formulas: power cable inspection and maintenance, then subsea inspection and maintenance. Each
 * method writes downward from the shared row cursor iRow, which it advances by ref, and passes
 * TopOfPageRow to the page break helpers so that sections and item blocks are placed relative to
 * printed pages. Alongside the cells it builds an OpexNode tree under the given parent, with one
 * node per section and one per component, whose values point back at the rows just written.
 * Formulas lean on sheet names, and each name registered with AddCustomName is created before the
 * later formulas in the same method that use it. Both methods return true when a section was
 * drawn, and return false without writing anything when there are no components of that kind.
 */
using System;



using System.Globalization;

using RalnoTo.Questor.Core;

using RalnoTo.Questor.DataAccess;





using FarPoint.Win.Spread;

using RalnoTo.Questor.QuestorShared;

namespace RalnoTo.Questor.Domain.Opex
{
	public sealed partial class OpexOffshore : OpexBase
	{

		/// <summary>
		/// Draws one block per power cable (name, length, unit rate, yearly cost, total) and then a
		/// closing row that adds the cables' yearly totals; iRow ends on the row after the section.
		/// </summary>
		private bool PowerCableInspectionAndMaintenance(SheetView OpexSheet, OpexNode nodeParent, ref int iRow, ref int TopOfPageRow)
		{

			// Collects one "+X$n" term per cable total row, where X is _dataCol1s and n is the
			// 1-based row; totals on sheet rows 15 and 20 give "+X$15+X$20".
			string SumCells = "";

			if (_noPowerCables > 0)
			{

				// Force a page break prior to printing this section

				// Check whether there are sufficient rows on page to contain the section
				// ( if not, or exact no. wanted, then force Top of page here)

				this.ForcePageBreakOnGroup(iRow, ref TopOfPageRow, 26);

				iRow = iRow + 1;
				// rowHeading keeps the first row of the section so that its Tag can be set to the
				// end row once the layout is finished.
				int rowHeading = iRow;

				//Record row no. for use in navigator
				_rowIMPCStart = iRow;

				//Define column widths
				this.DefineColumnWidths(iRow, 2);

				iRow = iRow + 1;

				OpexSheet.Cells[iRow, 0].Text = "Power cables inspection & maintenance";

				OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

				// The power cable node itself

				OpexNode nodeParent2 = OpexNode.Create(nodeParent, "PowerCableInsAndMaint", "Power cables");

				iRow = iRow + 1;

				// Blank row
				OpexSheet.Rows[iRow].Height = 7F;

				this.InsertYears(ref iRow);

				OpexSheet.Cells[iRow, 1].Text = "Power cables";
				this.ShowHeaderText(iRow);

				OpexSheet.Cells[iRow, 4].StyleName = "unit";

				// Indices start at 1, matching the numeric suffixes of the PC_ names read in the
				// formulas.
				for (var i = 1; i <= _noPowerCables; i++)
				{

					// Called before each cable, so a page can be started between cable blocks.
					this.ForcePageBreak(iRow, ref TopOfPageRow);

					iRow = iRow + 1;
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 1], "PC_Name_" + i);
					this.ShowHeaderText(iRow);

					// Power Cable xth node
					OpexNode nodeParent3 = OpexNode.Create(nodeParent2, this.GetComponentId("PC", i), this.GetComponentAlias("PC", i));
					iRow = iRow + 1;
					OpexSheet.Cells[iRow, 2].Text = "Length";
					this.ShowHeaderText(iRow);
					QUnit unit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.LENGTH).DefaultQUnit;
					// Convert(default unit to metres, 1) gives metres per displayed length unit;
					// the factor is written to the conversion column so formulas on this row can
					// read it.
					double conversion = CoreUnitDatabase.Convert(QUnitCategoryID.LENGTH, unit.ID, QUnitID.M, 1);

					OpexSheet.Cells[iRow, 4].Text = unit.Abbr;
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					OpexSheet.Cells[iRow, _colConversionn].Value = conversion;
					// Formula rows are 1-based, so iRow + 1 points at this row's own conversion
					// cell. Dividing by metres per unit turns a metre value into the display unit;
					// with feet (0.3048), 1000 m shows as about 3281.
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "PC_Length_" + i + "/$" + _colConversions + "$" + (iRow + 1));

					OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
					// The name lets the cost row below multiply by this length cell.
					OpexSheet.AddCustomName("PowerCable_Length_" + i, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

					OpexNode.CreateValue(OpexSheet, nodeParent3, "Length", "Length", QValueType.Double, iRow, 5, unit.Abbr);

					iRow = iRow + 1;
					OpexSheet.Cells[iRow, 2].Text = "Survey / repair unit rate";
					this.ShowHeaderText(iRow);
					// The inverse factor makes this row multiply the rate by metres per unit,
					// turning a rate per metre into a rate per display unit. With feet, 10 per m
					// shows as 3.048 per ft, and 3281 ft × 3.048 gives back about 10000, so the
					// cost does not depend on the chosen unit.
					double conversion_ = 1 / conversion;

					OpexSheet.Cells[iRow, 4].Text = unit.Abbr;
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr" + " & \"/" + unit.Abbr + "\"");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					OpexSheet.Cells[iRow, _colConversionn].Value = conversion_;
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_PowerCable_SurveyRepair_Rate/$" + _colConversions + "$" + (iRow + 1));
					OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
					OpexSheet.AddCustomName("PowerCable_SurveyRepair_Rate_" + i, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

					OpexNode.CreateValue(OpexSheet, nodeParent3, "UnitRate", "Survey / repair unit rate", QValueType.Double, iRow, 5, GetCurrencyPerUnit(unit.Abbr));

					iRow = iRow + 1;
					OpexSheet.Cells[iRow, 2].Text = "Survey / repair cost";
					this.ShowHeaderText(iRow);
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// The column in the year reference is relative and the row is absolute. When
					// the formula is filled right, each year column reads its own year from the
					// year row and picks that year's presence value.
					string Present = "INDEX(PC_Present_" + i + ",1," + _dataCol1s + "$" + _yearRow + " )";
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "(" + Present + ")*PowerCable_Length_" + i + "*PowerCable_SurveyRepair_Rate_" + i);
					OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
					// Copies the first year cell into the next _fieldLife - 1 columns, giving one
					// column per year from 6 to _fieldLife + 5. With a 20 year life, that is
					// columns 6 to 25.
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
					OpexNode.CreateYearlyValue(OpexSheet, nodeParent3, "SurveyRepairCost", "Survey / repair cost", QValueType.Double, iRow, 6, _fieldLife, GetCurrency());
					iRow = iRow + 1;
					OpexSheet.Cells[iRow, 2].Text = "Total";
					this.ShowHeaderText(iRow);
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// The range covers the three rows above the total in the same year column: the
					// length, rate and cost rows. The sum is passed to SpreadHelper.Round with -3.
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("SUM(" + _dataCol1s + "$" + (iRow - 2) + ":" + _dataCol1s + "$" + iRow + ")", -3));
					OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

					// Column 5 holds the life total over the year columns 6 to _fieldLife + 5 that
					// were just filled.
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, (6), iRow, (_fieldLife + 5)].ToString() + ")");
					OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

					// Update sum for total
					SumCells = SumCells + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
				}

				// Skips a spacer row before the grand total.
				iRow = iRow + 1;
				// Blank row
				OpexSheet.Rows[iRow].Height = 7F;
				iRow = iRow + 1;

				OpexSheet.Cells[iRow, 1].Text = "Total power cable I&M cost";
				this.ShowHeaderText(iRow);
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";

				// (if no power cables defined show '0')
				if ((SumCells.Length == 0))
				{
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
				}
				else
				{
					// SumCells starts with "+", which the formula reads as a unary plus on the
					// first term. Filling right shifts its relative columns, so each year adds
					// that year's cable totals.
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], SumCells);
				}
				// Summed for Life
				OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

				// Life total of the grand total row, built the same way as each cable's.
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, (6), iRow, (_fieldLife + 5)].ToString() + ")");
				OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

				iRow = iRow + 1;
				// The heading row's Tag records the first row after the section.
				OpexSheet.Cells[rowHeading, 1].Tag = iRow;

				// Checked again once the whole section has been written.
				this.ForcePageBreak(iRow, ref TopOfPageRow);

				return true;

			}

			// No cables: the sheet, iRow and TopOfPageRow are left untouched.
			return false;

		}

		/// <summary>
		/// Draws the shared vessel and repair inputs for all subsea items, two yearly percentage
		/// rows, one block per item (DSV days, CSV days, spares, reconditioning, total) and a grand
		/// total. It returns false without writing when _noSubseas is zero.
		/// </summary>
		private bool SubseaInspectionAndMaintenance(SheetView OpexSheet, OpexNode nodeParent, ref int iRow, ref int TopOfPageRow)
		{

			string SumCells = "";

			if (_noSubseas > 0)
			{

				// Force a page break prior to printing this section
				// Check whether there are sufficient rows on page to contain the section
				// ( if not, or exact no. wanted, then force Top of page here)
				this.ForcePageBreakOnGroup(iRow, ref TopOfPageRow, 20);
				iRow = iRow + 1;
				int rowHeading = iRow;

				//Record row no. for use in navigator
				this._rowIMSSStart = iRow;

				//Define column widths
				this.DefineColumnWidths(iRow, 2);

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 0].Text = "Subsea inspection & maintenance";
				OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

				// The subsea node
				OpexNode nodeParent2 = OpexNode.Create(nodeParent, "SubseaInsAndMaint", "Subsea");

				iRow = iRow + 1;
				// Blank row
				OpexSheet.Rows[iRow].Height = 7F;
				iRow = iRow + 1;

				OpexSheet.Cells[iRow, 1].Text = "DSV for inspection day rate";
				this.ShowHeaderText(iRow);
				// The unit cell joins the currency text with "/day".
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr" + " & \"/day\"");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "DSV_Day_Rate_Subsea");
				OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
				// The SS-prefixed names registered in this input part are the ones the per-item
				// formulas refer to, so these rows must be written before the loop.
				OpexSheet.AddCustomName("SSDSV_Day_Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

				OpexNode.CreateValue(OpexSheet, nodeParent2, "DsvDayRate", "DSV for inspection day rate", QValueType.Double, iRow, 5, GetCurrencyPerUnit("day"));

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 1].Text = "DSV for inspection mob / demob";
				this.ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text = "days";
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_DSV_Mob_Demob_Days");
				OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
				OpexSheet.AddCustomName("SSDSV_Mob_Demob_Days", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

				OpexNode.CreateValue(OpexSheet, nodeParent2, "DsvMobDemob", "DSV for inspection mob / demob", QValueType.Double, iRow, 5, "days");

				iRow = iRow + 1;
				// Blank row
				OpexSheet.Rows[iRow].Height = 7F;
				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 1].Text = "CSV for repair day rate";
				this.ShowHeaderText(iRow);
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr" + " & \"/day\"");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "MSV_Day_Rate");
				OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
				OpexSheet.AddCustomName("SSMSV_Day_Rate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

				OpexNode.CreateValue(OpexSheet, nodeParent2, "MsvDayRate", "CSV for repair day rate", QValueType.Double, iRow, 5, GetCurrencyPerUnit("day"));

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 1].Text = "CSV for repair mob / demob";
				this.ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text = "days";
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_MSV_Mob_Demob_Days");
				OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
				OpexSheet.AddCustomName("SSMSV_Mob_Demob_Days", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

				OpexNode.CreateValue(OpexSheet, nodeParent2, "MsvMobDemob", "CSV for repair mob / demob", QValueType.Double, iRow, 5, "days");

				iRow = iRow + 1;
				// Blank row
				OpexSheet.Rows[iRow].Height = 7F;
				iRow = iRow + 1;

				OpexSheet.Cells[iRow, 1].Text = "Survey vessel speed";
				this.ShowHeaderText(iRow);
				QUnit unit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.VELOCITY).DefaultQUnit;
				// Gives kph per displayed velocity unit, stored in the conversion column of this
				// row.
				double conversion = CoreUnitDatabase.Convert(QUnitCategoryID.VELOCITY, unit.ID, QUnitID.KPH, 1);

				OpexSheet.Cells[iRow, 4].Text = unit.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				OpexSheet.Cells[iRow, _colConversionn].Value = conversion;
				// The factor gets its own name because the DSV days formula multiplies the
				// displayed speed by it to get kph back.
				OpexSheet.AddCustomName("SSSurvey_Vessel_Speed_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

				// Convert(default -> KPH, 1) is the value of one display unit in kph. Dividing
				// here and multiplying back in the DSV formula keeps _Survey_Vessel_Speed in kph.
				// For example, with a factor of 1.852, 10 kph shows as about 5.4.
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Survey_Vessel_Speed/$" + _colConversions + "$" + (iRow + 1));
				OpexSheet.Cells[iRow, 5].StyleName = "EdCur";

				OpexSheet.AddCustomName("SSSurvey_Vessel_Speed", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

				OpexNode.CreateValue(OpexSheet, nodeParent2, "SurveySpeed", "Survey vessel speed", QValueType.Double, iRow, 5, unit.Abbr);

				iRow = iRow + 1;
				// Blank row
				OpexSheet.Rows[iRow].Height = 7F;
				iRow = iRow + 1;

				OpexSheet.Cells[iRow, 1].Text = "Repair duration per item";
				this.ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text = "days";
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Item_Repair_Duration");
				OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";

				// Registered under a name so that every item's repair time formula can read the
				// same cell.
				OpexSheet.AddCustomName("SSItem_Repair_Duration", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

				OpexNode.CreateValue(OpexSheet, nodeParent2, "RepairDuration", "Repair duration per item", QValueType.Double, iRow, 5, "days");

				iRow = iRow + 1;
				// Blank row
				OpexSheet.Rows[iRow].Height = 7F;

				// Checked before the yearly table, so the year header and rows can start on a
				// fresh page.
				this.ForcePageBreak(iRow, ref TopOfPageRow);

				iRow = iRow + 1;
				// InsertYears writes the year header and moves iRow on; the "Subseas" caption
				// shares the resulting row.
				this.InsertYears(ref iRow);
				OpexSheet.Cells[iRow, 1].Text = "Subseas";
				this.ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				iRow = iRow + 1;
				OpexSheet.Cells[iRow, 1].Text = "Spares % of equip & matl cost";
				this.ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text = "%";
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "Spare_Of_CAPEX_Subsea");
				OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
				OpexNode.CreateYearlyValue(OpexSheet, nodeParent2, "SparesPc", "Spares % of equip & matl cost", QValueType.Double, iRow, 6, _fieldLife, "%");
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				// SparesRow is the 1-based sheet row of the spares percentage. It is used below as
				// an absolute row, so every item reads its percentage from this row in the
				// matching year column.
				int SparesRow = iRow + 1;
				iRow = iRow + 1;

				OpexSheet.Cells[iRow, 1].Text = "Recondition % of repairable equip cost";
				this.ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text = "%";
				OpexSheet.Cells[iRow, 4].StyleName = "unit";

				// The recondition percentage comes from _dbTechReader and is written into the
				// first year cell, then filled across the field life like the spares row.
				double tempValue = this._dbTechReader.GetItem(DataItem.SS_RECOND_PCT_CAPEX, QUnitID.NONE);
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], tempValue);
				OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
				OpexNode.CreateYearlyValue(OpexSheet, nodeParent2, "ReconditionPc", "Recondition % of repairable equip cost", QValueType.Double, iRow, 6, _fieldLife, "%");
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				int ReconditionRow = iRow + 1;

				for (var i = 1; i <= _noSubseas; i++)
				{
					this.ForcePageBreak(iRow, ref TopOfPageRow);
					iRow = iRow + 1;
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 1], "S_Name_" + i);
					this.ShowHeaderText(iRow);
					OpexNode nodeParent3 = OpexNode.Create(nodeParent2, this.GetComponentId("S", i), this.GetComponentAlias("S", i));
					iRow = iRow + 1;
					OpexSheet.Cells[iRow, 2].Text = "DSV days for inspection";
					this.ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 4].Text = "days";
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// Presence of item i in the current year column; the relative column lets the
					// fill move it year by year.
					String tempS_Present = "INDEX(S_Present_" + i + ",1," + _dataCol1s + "$" + _yearRow.ToString() + ")";
					// tempFormula1 is the repair time for item i in a year: presence times
					// (component count × SSItem_Repair_Duration + the item's MPP repair days). It
					// is reused in both the DSV and the CSV rows.
					String tempFormula1 = String.Concat(new string[] {
					tempS_Present,
					"*(SUM(S_Subsea_Components_",
					i.ToString(),
					")*SSItem_Repair_Duration+S_MppRepairDurationMsvDays_",
					i.ToString(),
					")"
				});
					// Adds the component inspection days (SUMPRODUCT of Subsea_DSV_Days with the
					// item's component counts). Unless the item is trenched, it also adds pipe
					// length divided by the survey speed converted back to kph.
					String tempFormula2 = tempS_Present + "*(SUMPRODUCT(Subsea_DSV_Days,S_Subsea_Components_" + i + ")";
					tempFormula2 = tempFormula2 + "+IF(S_Trenched_" + i + "=TRUE,0,S_Pipelength_" + i + "/(SSSurvey_Vessel_Speed*SSSurvey_Vessel_Speed_Conversion)))";

					// InvariantCulture keeps "." as the decimal separator in the formula text,
					// whatever the machine culture.
					String _installationFactorS_dvMsvString = _installationFactorDsvMsv.ToString(CultureInfo.InvariantCulture);
					// A repair shorter than half the CSV mob/demob is done from the DSV, scaled by
					// the installation factor; otherwise the CSV row takes it. With 10 mob/demob
					// days, a 3 day repair adds 3 × factor here and gives 0 CSV days, while a 6
					// day repair adds nothing here and gives 16 CSV days.
					tempFormula2 = tempFormula2 + "+IF((" + tempFormula1 + ")<(SSMSV_Mob_Demob_Days*0.5)," + tempFormula1 + "*" + _installationFactorS_dvMsvString + ",0)";
					// DSV mob/demob is charged in any year in which the item is present.
					tempFormula2 = tempFormula2 + "+SSDSV_Mob_Demob_Days*IF(" + tempS_Present + ">0,1,0)";

					//Always round up to nearest day
					tempFormula2 = SpreadHelper.RoundUp(tempFormula2, 0);
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], tempFormula2);
					OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
					OpexNode.CreateYearlyValue(OpexSheet, nodeParent3, "DsvDays", "DSV days for inspection", QValueType.Double, iRow, 6, _fieldLife, "days");
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
					// Names the yearly DSV day range, from column 6 to 6 + _fieldLife - 1.
					OpexSheet.AddCustomName("DSVDays_Subsea" + i, OpexSheet.Cells[iRow, 6, iRow, (6 + _fieldLife - 1)].ToString(), 0, 0);

					iRow = iRow + 1;
					OpexSheet.Cells[iRow, 2].Text = "CSV days for repair";
					this.ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 4].Text = "days";
					OpexSheet.Cells[iRow, 4].StyleName = "unit";

					//Always round up to nearest day
					tempFormula2 = SpreadHelper.RoundUp("IF((" + tempFormula1 + ")<(SSMSV_Mob_Demob_Days*0.5),0," + tempFormula1 + "+SSMSV_Mob_Demob_Days)", 0);
					// Uses the same threshold as the DSV row, so each repair lands on exactly one
					// vessel; a CSV year also carries the full CSV mob/demob.
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], tempFormula2);
					OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
					OpexNode.CreateYearlyValue(OpexSheet, nodeParent3, "MsvDays", "CSV days for repair", QValueType.Double, iRow, 6, _fieldLife, "days");
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
					// Names the yearly CSV day range, built the same way as the DSV one.
					OpexSheet.AddCustomName("CSVDays_Subsea" + i, OpexSheet.Cells[iRow, 6, iRow, (6 + _fieldLife - 1)].ToString(), 0, 0);

					iRow = iRow + 1;
					OpexSheet.Cells[iRow, 2].Text = "Spares cost";
					this.ShowHeaderText(iRow);
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// Spares cost is presence × (equipment + materials) × that year's spares
					// percentage / 100.
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "INDEX(S_Present_" + i + ",1," + _dataCol1s + "$" + _yearRow + ")*(S_Equipment_" + i + "+S_Materials_" + i + ")*" + _dataCol1s + "$" + SparesRow + "/100");
					OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
					OpexNode.CreateYearlyValue(OpexSheet, nodeParent3, "SparesCost", "Spares cost", QValueType.Double, iRow, 6, _fieldLife, GetCurrency());

					iRow = iRow + 1;
					OpexSheet.Cells[iRow, 2].Text = "Reconditioning cost";
					this.ShowHeaderText(iRow);
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// Reconditioning cost is presence × the item's reconditioning cost × that
					// year's recondition percentage / 100.
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "INDEX(S_Present_" + i + ",1," + _dataCol1s + "$" + _yearRow + ")*(S_ReconditionCost_" + i + ")*" + _dataCol1s + "$" + ReconditionRow + "/100");
					OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
					OpexNode.CreateYearlyValue(OpexSheet, nodeParent3, "ReconditioningCost", "Reconditioning cost", QValueType.Double, iRow, 6, _fieldLife, GetCurrency());
					iRow = iRow + 1;
					OpexSheet.Cells[iRow, 2].Text = "Total";
					this.ShowHeaderText(iRow);
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";

					String dayRate = "";
					// The total sits on 0-based row iRow, so the 1-based references iRow - 3 to
					// iRow pick the DSV days, CSV days, spares and reconditioning rows. Days are
					// priced at the SS day rates, the two costs are added as they are, and the sum
					// is passed to SpreadHelper.Round with -3.
					dayRate = _dataCol1s + "$" + (iRow - 3) + "*SSDSV_Day_Rate" + "+" + _dataCol1s + "$" + (iRow - 2) + "*SSMSV_Day_Rate";
					dayRate = dayRate + "+" + _dataCol1s + "$" + (iRow - 1);
					dayRate = dayRate + "+" + _dataCol1s + "$" + iRow;
					dayRate = SpreadHelper.Round(dayRate, -3);

					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], dayRate);
					OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
					// Column 5 holds the item's life total over the filled year columns.
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, (6), iRow, (_fieldLife + 5)].ToString() + ")");
					OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

					// Update sum for total
					SumCells = SumCells + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
				}

				iRow = iRow + 1;
				// Blank row
				OpexSheet.Rows[iRow].Height = 7F;
				iRow = iRow + 1;

				OpexSheet.Cells[iRow, 1].Text = "Total subsea I&M cost";
				this.ShowHeaderText(iRow);
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";

				// (if no subsea items defined show '0')
				if ((SumCells.Length == 0))
				{
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
				}
				else
				{
					// Same pattern as the power cable grand total: the item total rows are added
					// per year, then summed over life in column 5.
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], SumCells);
				}

				// Summed for Life
				OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, (6), iRow, (_fieldLife + 5)].ToString() + ")");
				OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

				iRow = iRow + 1;
				// Records the first row after the section on the heading row's Tag.
				OpexSheet.Cells[rowHeading, 1].Tag = iRow;

				this.ForcePageBreak(iRow, ref TopOfPageRow);

				return true;
			}

			// No subsea items: nothing is written and iRow is unchanged.
			return false;

		}
	}

}
