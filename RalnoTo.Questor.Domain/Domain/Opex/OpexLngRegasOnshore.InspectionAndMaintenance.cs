/*
 * Lays out two opex sections on a Spread sheet. Each row gets its labels, unit cells, first-year
 * formulas and matching OpexNode entries, and the shared row cursor iRow, passed by ref, advances
 * as rows are written. Inspection and maintenance writes the labour rate, maintenance-hours and
 * spares inputs once, then a block of rows for each LNG component, with each yearly formula
 * multiplied by a presence lookup. Both sections write year formulas only into column 6 and then
 * copy them right with FillRange. Totals are built as text sums of A1 references, and the
 * logistics summary reads the last rows returned by Consumables and LogisticsAndVehicles.
 */
using System;

using FarPoint.Win.Spread;

using RalnoTo.Questor.Core;
using RalnoTo.Questor.QuestorShared;

namespace RalnoTo.Questor.Domain.Opex
{
	public sealed partial class OpexLngRegasOnshore : OpexBase
	{
		// ------------------------------------------------------------
		private string ComponentPresenceStr(string CompType, int CompNo)
		{
			// Returns a fragment that starts with '*' so it can be appended to a yearly product.
			// INDEX takes row 1 of the named presence range at the year column; the '$' anchors
			// _yearRow, so only the column shifts when the formula is filled right. For "LNG" and
			// 2 the range name is LNG_Presence_2.
			return "*INDEX(" + CompType + "_Presence_" + CompNo + ", 1, " + _dataCol1s + "$" + _yearRow + ")";
		}

		/// <summary>
		/// Leaves iRow on the row after the grand total and returns cell1 - 4. When _noLNG is zero,
		/// only the header, the years and a grand total of 0 are written.
		/// </summary>
		private int InspectionAndMaintenance(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
		{
			// Page-break counter passed by ref to InsertPageBreak, which can update it between
			// blocks.
			int pageBreakRow = 4;
			string IAndFormula = string.Empty;

			//defines inspection & Maintenance start row index. min & max col index
			++iRow;

			// Kept so the row index reached at the end can be stored in this row's tag.
			int rowTotalCostLNG = iRow;
			_rowIMStart = iRow;
			DefineColumnWidths(iRow, 2);
			++iRow;

			OpexSheet.Cells[iRow, 0].Text = "Inspection and maintenance";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

			OpexNode InspectionMaintenanceNode = OpexNode.Create(nodeParent, "InsAndMaint", "Inspection and maintenance");

			++iRow;
			InsertYears(ref iRow);

			// First data row, 0-based; it is also the top of the range that FillRange copies right
			// at the end.
			int cell1 = iRow + 1;

			var unit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Tonnage).DefaultQUnit;
			// Factor from the default tonnage unit to tonnes, written into the _colConversionn
			// column so formulas can move between tonne-based values and the displayed unit.
			var Conversion = CoreUnitDatabase.Convert(QUnitCategoryID.Tonnage, unit.ID, QUnitID.tonne, 1.0);

			++iRow;
			OpexSheet.Rows[iRow].Height = 7f;

			//Labour and spared is defined for whole LNG so defining it outside the for loop
			if (_noLNG > 0)
				{
				int iLBaseRow = -1;
				string cSum = string.Empty;

				++iRow;
				OpexSheet.Rows[iRow].Height = 7f;
				InsertPageBreak(ref pageBreakRow, iRow, 6, 13);
				++iRow;

				//header
				OpexSheet.Cells[iRow, 1].Text = "LNG regasification facilities";
				OpexSheet.Cells[iRow, 1].StyleName = "LcTxtBold";

				OpexNode LNGSectionNode = OpexNode.Create(InspectionMaintenanceNode, "RegasComps", "LNG regasification facilities");

				++iRow;
				ShowHeaderText(iRow);
				//lab rate
				OpexSheet.Cells[iRow, 2].Text = "Labour rate";
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr&\"/hr\"");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Labour_Rate");
				OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
				// The name lets every component's labour cost formula reach the rate without
				// knowing this row.
				OpexSheet.AddCustomName("LNG_Inspection", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
				OpexNode.CreateValue(OpexSheet, LNGSectionNode, "LabRate", "Labour rate", QValueType.Dynamic, iRow, 5, GetCurrencyPerUnit("hr"));

				++iRow;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 2].Text = "Maintenance hrs per " + unit.Abbr;
				OpexSheet.Cells[iRow, 4].Text = "hr/" + unit.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				OpexSheet.Cells[iRow, _colConversionn].Value = Conversion;
				// Formulas use A1 row numbers, which are the 0-based iRow plus 1, so iRow + 1
				// points at this row's own conversion cell.
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_MaintHrPerTonne*" + _colConversions + (iRow + 1) + "");
				OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
				OpexSheet.AddCustomName("LNG_MaintHrPerTonne", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
				OpexSheet.AddCustomName("LNG_MaintHrPerTonneConv", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
				OpexNode.CreateValue(OpexSheet, LNGSectionNode, "Maint", "Maintenance hrs per " + unit.Abbr, QValueType.Dynamic, iRow, 5, "hr/" + unit.Abbr);

				++iRow;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 2].Text = "Spares % of equip & matl cost";
				OpexSheet.Cells[iRow, 4].Text = "%";
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "_Inspection");
				OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
				// The reference built from this row is relative, so after FillRange each year
				// column reads its own year's percentage.
				iLBaseRow = iRow;
				OpexNode.CreateYearlyValue(OpexSheet, LNGSectionNode, "Spares", "Spares % of equip & matl cost", QValueType.Dynamic, iRow, 6, _fieldLife, "%");

				++iRow;
				OpexSheet.Rows[iRow].Height = 7f;
				for (int i = 1; i <= _noLNG; ++i)
				{
					InsertPageBreak(ref pageBreakRow, iRow, 7, 8);
					++iRow;
					ShowHeaderText(iRow);
					SetSpreadFormula(OpexSheet.Cells[iRow, 1], "LNG_Name_" + i);
					OpexNode infraLNGNode = OpexNode.Create(LNGSectionNode, GetComponentId("LNG", i), GetComponentAlias("LNG", i));

					++iRow;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 2].Text = "Equipment weight";
					OpexSheet.Cells[iRow, 4].Text = unit.Abbr;
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					OpexSheet.Cells[iRow, _colConversionn].Value = Conversion;
					SetSpreadFormula(OpexSheet.Cells[iRow, 5], "LNG_EquipWt_" + i + "/" + _colConversions + (iRow + 1) + "");
					OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
					OpexNode.CreateValue(OpexSheet, infraLNGNode, "EqWt", "Equipment weight", QValueType.Dynamic, iRow, 5, unit.Abbr);

					++iRow;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 2].Text = "Manhours for specialist maint.";
					OpexSheet.Cells[iRow, 4].Text = "hrs";
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// Here the A1 row iRow is the 0-based row above, the equipment weight row.
					// Hours are its weight cell times its conversion factor times hours per tonne
					// divided by LNG_MaintHrPerTonneConv, then times presence.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataColns + iRow + "*" + _colConversions + iRow + "*(LNG_MaintHrPerTonne/LNG_MaintHrPerTonneConv)" +
					ComponentPresenceStr("LNG", i));
					OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
					OpexNode.CreateYearlyValue(OpexSheet, infraLNGNode, "SpecMaint", "Manhours for specialist maint.", QValueType.Dynamic, iRow, 6, _fieldLife, "hrs");

					++iRow;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 2].Text = "Labour cost";
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// The A1 row iRow again refers to the row above, the manhours row.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], "LNG_Inspection*" + _dataCol1s + iRow);
					OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
					OpexNode.CreateYearlyValue(OpexSheet, infraLNGNode, "LabCost", "Labour cost", QValueType.Dynamic, iRow, 6, _fieldLife, GetCurrency());

					++iRow;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 2].Text = "Equip & matl spares";
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// (equipment cost + material cost) × spares % / 100 × presence. For 1000 + 500
					// at 2 % this gives 30 in a year the component is present.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], "(LNG_EquipCost_" + i + "+LNG_MatCost_" + i + ")*" + _dataCol1s + (iLBaseRow + 1) + "/100" +
					ComponentPresenceStr("LNG", i));
					OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
					OpexNode.CreateYearlyValue(OpexSheet, infraLNGNode, "Spares", "Equip & matl spares", QValueType.Dynamic, iRow, 6, _fieldLife, GetCurrency());

					++iRow;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 1].Text = "Costs";
					SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
					OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
					// Labour cost plus spares, the two rows above, rounded by SpreadHelper.Round
					// with -3.
					SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(_dataCol1s + (iRow - 1) + "+" + _dataCol1s + iRow, -3));
					OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
					// Appends '+' and this costs row's A1 reference on each pass, so two
					// components give '+ref1+ref2'; the leading plus is a unary plus.
					cSum = cSum + "+" + _dataCol1s + (iRow + 1);
					++iRow;
					OpexSheet.Rows[iRow].Height = 7f;
				}

				++iRow;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 1].Text = "Total cost LNG regasification facilities";
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
				OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], cSum);
				OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
				IAndFormula = IAndFormula + "+" + _dataCol1s + (iRow + 1);
			}
			// When no component block ran, nothing was appended, so the grand total gets 0 instead
			// of an empty formula.
			if (IAndFormula == string.Empty)
			{
				IAndFormula = "0";
			}

			++iRow;
			OpexSheet.Rows[iRow].Height = 7f;
			++iRow;
			OpexSheet.Cells[iRow, 1].Text = "Total cost inspection & maintenance";

			ShowHeaderText(iRow);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], IAndFormula);
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

			AddRowToFixedOpexCost(iRow);

			// Copies column 6 of rows cell1..iRow into the next _fieldLife - 1 columns. With
			// _fieldLife 20 that fills columns 7 to 25, which matches the column 5 SUM over
			// columns 6 to _fieldLife + 5.
			OpexSheet.FillRange(cell1, 6, 1 + iRow - cell1, 1, _fieldLife - 1, FillDirection.Right);
			++iRow;

			//So that total cost inspection and maintenance can be referred
			OpexSheet.Cells[rowTotalCostLNG, 1].Tag = iRow;

			return cell1 - 4;
		}

		/// <summary>
		/// Consumables and LogisticsAndVehicles must run first, because the summary formulas below
		/// need the last rows they return; both add their nodes under one logistics node.
		/// </summary>
		private void LogisticsAndConsumables(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
		{
			OpexNode logisticsAndConsumablesNode = OpexNode.Create(nodeParent, "LAndC", "Logistics and consumables");
			var lastRowConsumables = Consumables(OpexSheet, logisticsAndConsumablesNode, ref iRow);
			var lastRowLogisticsAndVehicles = LogisticsAndVehicles(OpexSheet, logisticsAndConsumablesNode, ref iRow);

			// row containing mini header and totals
			int rowLCStart = ++iRow;
			_rowLCStart = iRow;
			DefineColumnWidths(iRow, 3);
			++iRow;

			OpexSheet.Cells[iRow, 0].Text = "Consumables, logistics & vehicles";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

			++iRow;
			OpexSheet.Rows[iRow].Height = 7f;
			InsertYears(ref iRow);

			++iRow;
			OpexSheet.Rows[iRow].Height = 7f;
			++iRow;
			ShowHeaderText(iRow);
			// Stores _rowCNStart in this row's column 0 tag, tying the consumables summary row to
			// that value.
			OpexSheet.Cells[iRow, 0].Tag = _rowCNStart;
			OpexSheet.Cells[iRow, 1].Text = "Consumables cost";
			OpexSheet.Cells[iRow, 1].StyleName = "btnConsumablesCost";
			OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// lastRowConsumables is 0-based, so + 1 turns it into its A1 row.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + (lastRowConsumables + 1));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

			++iRow;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 0].Tag = _rowLGStart;
			OpexSheet.Cells[iRow, 1].Text = "Logistics and vehicles cost";
			OpexSheet.Cells[iRow, 1].StyleName = "btnLogisticAndVehiclesCost";
			OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + (lastRowLogisticsAndVehicles + 1));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

			//total cost per category per year
			++iRow;
			OpexSheet.Rows[iRow].Height = 7f;
			++iRow;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Consumables, logistics & vehicles cost";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// With the total at 0-based row T, A1 rows T - 2 and T - 1 are 0-based rows T - 3 and
			// T - 2, the consumables and logistics rows; the spacer at T - 1 is left out.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + (iRow - 2) + "+" + _dataCol1s + (iRow - 1));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

			// Copies four rows, from the consumables row through the total with the spacer
			// included, across the remaining year columns.
			OpexSheet.FillRange(iRow - 3, 6, 4, 1, _fieldLife - 1, FillDirection.Right);
			++iRow;

			//So that total cost consumables logistics and vehicles can be referred
			OpexSheet.Cells[rowLCStart, 1].Tag = iRow;
		}
	}
}
