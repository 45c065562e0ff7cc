/*
 * Lays out the onshore well-maintenance block of an opex spreadsheet and moves a shared row cursor
 * down one row at a time, handing it back through the ref parameter. It first places the per-well
 * inputs for production, water injection and gas injection wells and gives them sheet names.
 * InsertYears then adds the year row, and each well type gets yearly rows whose formulas read
 * those names and neighbouring rows. Optional user defined components and a grand total follow.
 * Yearly formulas are written only in column 6, and FillRange copies them east across the field
 * life; most input and yearly rows are also registered on an OpexNode tree under the parent node.
 */
#region Using Directives
using System;
using System.Globalization;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;
#endregion

namespace RalnoTo.Questor.Domain.Opex
{
	public sealed partial class OpexOnshore : OpexBase
	{
		/// <summary>
		/// Writes its first row one below the incoming iRow and returns with iRow on the row after
		/// the block. Formulas mix 0-based iRow indices with 1-based spreadsheet row numbers. A
		/// reference built from iRow+1 points at the current row, one built from iRow points at the
		/// row above, and one built from iRow-1 points two rows above. Reordering any rows shifts
		/// these offsets. The method reads _fieldLife, _yearRow and the column strings, so they
		/// must be set before the call.
		/// </summary>
		private void WellCosts(FarPoint.Win.Spread.SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
		{
			// Passed by ref to every InsertPageBreak call, so those calls can read and update it
			// as the block grows.
			int colWidth = 19;	
			// Collects a "+reference" to each well type's maintenance duration row; it later
			// becomes the formula of the total maintenance duration row.
			string strWellWOCalc = string.Empty;
			// Collects a "+reference" to each well type's total cost row, plus the user defined
			// total when present, for the total well cost row.
			string OpexCalcStrTot = string.Empty;
			
			iRow += 1;
			// Kept so that the next free row can be stored in this row's Tag at the end.
			int rowHeaderRow  = iRow;
			this._rowWCStart = iRow;//value used for variable opex costs
			DefineColumnWidths(iRow, 4);
			//***************************
			// WELL MAINTENANCE *****************
			//***************************
			iRow += 1;
			OpexSheet.Cells[iRow, 0].Text = "Well maintenance";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
			// Parent node for every input, yearly value and sub-node created below.
			OpexNode nodeWellMaintenance = OpexNode.Create(nodeParent, "WellMaint", "Well maintenance");
	
			// buffer row
			iRow +=1;
			// Thin spacer row; the same height is used for every separator in the block.
			OpexSheet.Rows[iRow].Height = 7;

			//***************************
			// production wells
			//***************************
			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Production wells";
			// Holds the three production-well inputs; the matching yearly rows later go under a
			// separate ProdWells node.
			OpexNode nodeProdData = OpexNode.Create(nodeWellMaintenance, "ProdData", "Production wells");
			
			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Workover frequency";
			OpexSheet.Cells[iRow, 4].Text = "years";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Shows the underscore-prefixed source value divided by 12 and truncated, labelled in
			// years. For example, 30 gives 2.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "INT(_Freq_Prod/12)");
			OpexSheet.Cells[iRow, 5].StyleName = "EdInterval"; 
			// Names this displayed cell Freq_Prod, without the underscore, so the yearly formulas
			// read the converted whole-year value and not the raw source. The cell's ToString text
			// is the reference passed to AddCustomName.
			OpexSheet.AddCustomName("Freq_Prod", OpexSheet.Cells[iRow,5].ToString(), 0, 0);
			// Links the input cell at column 5 of this row to a Frequency value on the node.
			OpexNode.CreateValue(OpexSheet, nodeProdData, "Frequency", "Workover frequency", QValueType.Double, iRow, 5, "years");

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Duration per well";
			OpexSheet.Cells[iRow, 4].Text = "days";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Duration and material cost only mirror their underscore-prefixed sources. The plain
			// names Dur_Prod and Mat_Prod added next are the ones the yearly formulas use.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Dur_Prod");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("Dur_Prod", OpexSheet.Cells[iRow,5].ToString(), 0, 0);
			OpexNode.CreateValue(OpexSheet, nodeProdData, "Duration", "Duration per well", QValueType.Double, iRow, 5, "days");

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Material cost per well";
			// The unit column shows the value of Curr through a formula rather than fixed text.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Mat_Prod");
			OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
			OpexSheet.AddCustomName("Mat_Prod", OpexSheet.Cells[iRow,5].ToString(), 0, 0);
			OpexNode.CreateValue(OpexSheet, nodeProdData, "MatlCost", "Material cost per well", QValueType.Double, iRow, 5, GetCurrency()); 

			//***************************
			// water injection wells
			//***************************
			iRow +=1;
			// Water injection inputs repeat the production layout with WI names. Each well type
			// needs its own Freq_, Dur_ and Mat_ names, because the yearly formulas refer to them
			// by those exact strings.
			OpexSheet.Rows[iRow].Height = 7;

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Water injection wells";
			OpexNode nodeWIData = OpexNode.Create(nodeWellMaintenance, "WIData", "Water injection wells");
			
			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Workover frequency";
			OpexSheet.Cells[iRow, 4].Text = "years";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "INT(_Freq_WI/12)");
			OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
			OpexSheet.AddCustomName("Freq_WI", OpexSheet.Cells[iRow,5].ToString(), 0, 0);
			OpexNode.CreateValue(OpexSheet, nodeWIData, "Frequency", "Workover frequency", QValueType.Double, iRow, 5, "years");

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Duration per well";
			OpexSheet.Cells[iRow, 4].Text = "days";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Dur_WI");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("Dur_WI", OpexSheet.Cells[iRow,5].ToString(), 0, 0);
			OpexNode.CreateValue(OpexSheet, nodeWIData, "Duration", "Duration per well", QValueType.Double, iRow, 5, "days");

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Material cost per well";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Mat_WI");
			OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
			OpexSheet.AddCustomName("Mat_WI", OpexSheet.Cells[iRow,5].ToString(), 0, 0);
			OpexNode.CreateValue(OpexSheet, nodeWIData, "MatlCost", "Material cost per well", QValueType.Double, iRow, 5, GetCurrency());

			//***************************
			// gas injection wells
			//***************************
			iRow +=1;
			OpexSheet.Rows[iRow].Height = 7;

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Gas injection wells";
			OpexNode nodeGIData = OpexNode.Create(nodeWellMaintenance, "GIData", "Gas injection wells");
			
			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Workover frequency";
			OpexSheet.Cells[iRow, 4].Text = "years";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "INT(_Freq_GI/12)");
			OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
			OpexSheet.AddCustomName("Freq_GI", OpexSheet.Cells[iRow,5].ToString(), 0, 0);
			OpexNode.CreateValue(OpexSheet, nodeGIData, "Frequency", "Workover frequency", QValueType.Double, iRow, 5, "years");


			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Duration per well";
			OpexSheet.Cells[iRow, 4].Text = "days";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Dur_GI");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("Dur_GI", OpexSheet.Cells[iRow,5].ToString(), 0, 0);
			OpexNode.CreateValue(OpexSheet, nodeGIData, "Duration", "Duration per well", QValueType.Double, iRow, 5, "days");

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Material cost per well";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Mat_GI");
			OpexSheet.Cells[iRow, 5].StyleName = "EdCur"; 
			OpexSheet.AddCustomName("Mat_GI", OpexSheet.Cells[iRow,5].ToString(), 0, 0);
			OpexNode.CreateValue(OpexSheet, nodeGIData, "MatlCost", "Material cost per well", QValueType.Double, iRow, 5, GetCurrency());

			//*********************** YEARSINSERTED HERE ***********************
			iRow +=1;
			OpexSheet.Rows[iRow].Height = 7;

			// InsertYears moves iRow past the year row it writes. Yearly formulas below take the
			// year number from _dataCol1s with _yearRow.
			InsertYears(ref iRow);

			//buffer row
			iRow +=1;
			OpexSheet.Rows[iRow].Height = 7;
			// First row of the region that the FillRange at the end copies east, so formulas below
			// only need to be written in column 6.
			int rowProdHeaderRow = iRow;
			InsertPageBreak(ref colWidth, iRow, 10);
			//***************************
			//production wells
			//***************************
			double swFact = this._dbCostReader.GetItem(DataItem.RigCharterWinterisationFactor, QUnitID.Percent);
			// A factor of 1 leaves the rig charter rate unchanged when winterisation is off.
			double winterisationFactor = 1;
			if(this._Winterisation)
			{
				// Turns the percentage into a multiplier. For example, 15 gives 1.15.
				winterisationFactor = 1 + (swFact/100);
			}
			else
			{
				winterisationFactor = 1;
			}
			// Invariant culture keeps '.' as the decimal point in the formula text on any machine
			// locale, so 1.15 never becomes 1,15.
			string strWinterisationFactor = winterisationFactor.ToString(CultureInfo.InvariantCulture);
			// Gives text such as "_RigCharter*1.15", shared by all three well types.
			string dayRate = "_RigCharter*" + strWinterisationFactor;
            iRow +=1;
			ShowHeaderText(iRow);			
			OpexSheet.Cells[iRow, 1].Text = "Production wells";
			OpexNode nodeProdWells = OpexNode.Create(nodeWellMaintenance, "ProdWells", "Production wells");

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Workover rig dayrate";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Only production wells also multiply by D_RigRateHpHtFactor.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], dayRate + "*D_RigRateHpHtFactor");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexNode.CreateValue(OpexSheet, nodeProdWells, "DayRate", "Workover rig dayrate", QValueType.Double, iRow, 5, GetCurrency());

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Number of onstream wells";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], string.Empty);
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Ramps the well count linearly up to the plateau year and then holds the full count,
			// rounding half up. With _PlateauYear 4 and _WellM_TotalProd 10, year 1 gives
			// INT(2.5+0.5)=3, year 2 gives 5, and year 4 onward gives 10.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
				"INT((MIN(1," + this._dataCol1s +this._yearRow.ToString(CultureInfo.InvariantCulture) + "/_PlateauYear)*_WellM_TotalProd)+0.5)");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			// Registers _fieldLife yearly cells starting at column 6 on the ProdWells node.
			OpexNode.CreateYearlyValue(OpexSheet, nodeProdWells, "NumOnstream", "Number of onstream wells", QValueType.Double, iRow, 6, _fieldLife);

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Number of new wells onstream this year";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], string.Empty);
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// The reference built from iRow reads the onstream row above. It subtracts the value
			// referenced through _totalsColns on that same row and floors the result at zero, so a
			// falling count never gives negative new wells.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
				"MAX(0," + this._dataCol1s + iRow.ToString(CultureInfo.InvariantCulture)+ "-" + this._totalsColns + iRow.ToString(CultureInfo.InvariantCulture) + ")" );
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
			// The range covers one column per field-life year, columns 6 to 5+_fieldLife; with
			// _fieldLife 20 that is columns 6 to 25. INDEX in the next row counts positions within
			// this range.
			OpexSheet.AddCustomName("New_Prod_Wells", OpexSheet.Cells[iRow, 6, iRow, _fieldLife+6-1].ToString(), 0, 0);

			iRow +=1;
			ShowHeaderText(iRow);
			// Named before its formula is set because that formula indexes into this same row.
			// Each year only reaches an earlier position, since the index is the year less
			// Freq_Prod.
			OpexSheet.AddCustomName("Worked_Prod_Wells", OpexSheet.Cells[iRow, 6, iRow, _fieldLife+6-1].ToString(), 0, 0);
			OpexSheet.Cells[iRow, 2].Text = "Wells worked over in the year";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], string.Empty);
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// The year value is used directly as a position in the named ranges. The first term
			// takes New_Prod_Wells at year-Freq_Prod+1, the second takes Worked_Prod_Wells at
			// year-Freq_Prod, and each term is 0 when its position would be 0 or less. With
			// Freq_Prod 3, year 3 takes position 1 of the new wells, and year 6 adds position 3 of
			// the worked wells, so a batch recurs every 3 years.
			string strFormula = "IF(" + this._dataCol1s +this._yearRow.ToString(CultureInfo.InvariantCulture) +
				"-Freq_Prod+1<=0,0,INDEX(New_Prod_Wells,1," + this._dataCol1s +this._yearRow.ToString(CultureInfo.InvariantCulture) +"-Freq_Prod+1))";
			strFormula += "+IF(" + this._dataCol1s +this._yearRow.ToString(CultureInfo.InvariantCulture) +"-Freq_Prod<=0,0,INDEX(Worked_Prod_Wells,1," +
				this._dataCol1s +this._yearRow.ToString(CultureInfo.InvariantCulture) +"-Freq_Prod))";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], strFormula);
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeProdWells, "NumWorkedOn", "Wells worked over in the year", QValueType.Double, iRow, 6, _fieldLife);

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Maintenance duration";
			OpexSheet.Cells[iRow, 4].Text = "days";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Column 5 sums the year columns 6 to 5+_fieldLife; every yearly row in the block
			// totals the same way.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// Days for the year: wells worked over, read from the row above through iRow, times
			// Dur_Prod.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], this._dataCol1s + iRow.ToString(CultureInfo.InvariantCulture) + "*Dur_Prod");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

			// The days unit is passed explicitly for this yearly value, unlike the well counts.
			OpexNode.CreateYearlyValue(OpexSheet, nodeProdWells, "Duration", "Maintenance duration", QValueType.Double, iRow, 6, _fieldLife, "days");
			// Publishes the yearly duration range under a name chosen by well type, so other
			// formulas can read the days.
			OpexSheet.AddCustomName(MaintenanceDurationCustomName(OnshoreWellType.Production),
				OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 6 - 1].ToString(), 0, 0);

			// iRow+1 is this duration row's own spreadsheet row number.
			strWellWOCalc += "+" + this._dataCol1s +(iRow+1).ToString(CultureInfo.InvariantCulture);

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Materials cost";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// iRow-1 as a spreadsheet row is two rows up, the wells worked over row, so the
			// materials cost equals Mat_Prod times the wells worked over.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "Mat_Prod*" + this._dataCol1s + (iRow-1).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

			iRow +=1;
			ShowHeaderText(iRow);	
			OpexSheet.Cells[iRow, 2].Text = "Rig cost";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// The reference built from _dataColns and iRow-5 reaches the dayrate row, and iRow-1
			// reaches the maintenance duration row, so the rig cost is dayrate times days.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataColns + (iRow-5).ToString(CultureInfo.InvariantCulture) + "*" + this._dataCol1s + (iRow-1).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Total cost";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// Adds the materials row (iRow-1) and the rig cost row (iRow) and wraps the sum with
			// SpreadHelper.Round using -3 digits.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], QuestorShared.SpreadHelper.Round(this._dataCol1s + (iRow - 1).ToString(CultureInfo.InvariantCulture) +
                "+" + this._dataCol1s + iRow.ToString(CultureInfo.InvariantCulture), -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			// iRow+1 is this total cost row, which feeds the total well cost.
			OpexCalcStrTot += "+" + this._dataCol1s +(iRow+1).ToString(CultureInfo.InvariantCulture);

			//buffer row
			iRow +=1;
			OpexSheet.Rows[iRow].Height = 7;
			InsertPageBreak(ref colWidth, iRow, 10);
			//***************************
			//water injection wells
			//***************************
			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Water injection wells";
			OpexNode nodeWIWells = OpexNode.Create(nodeWellMaintenance, "WIWells", "Water injection wells");

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Workover rig dayrate";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Injection wells use the winterised charter rate without the HpHt factor.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], dayRate);
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexNode.CreateValue(OpexSheet, nodeWIWells, "DayRate", "Workover rig dayrate", QValueType.Double, iRow, 5, GetCurrency());

			// The rows from here to the total cost keep the production layout exactly, so the same
			// relative offsets hold, with WI names and _WellM_TotalWI.
			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Number of onstream wells";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], string.Empty);
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
				"INT((MIN(1," + this._dataCol1s +this._yearRow.ToString(CultureInfo.InvariantCulture) + "/_PlateauYear)*_WellM_TotalWI)+0.5)");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeWIWells, "NumOnstream", "Number of onstream wells", QValueType.Double, iRow, 6, _fieldLife);

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Number of new wells onstream this year";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], string.Empty);
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
				"MAX(0," + this._dataCol1s + iRow.ToString(CultureInfo.InvariantCulture)+ "-" + this._totalsColns + iRow.ToString(CultureInfo.InvariantCulture) + ")" );
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
			OpexSheet.AddCustomName("New_WI_Wells", OpexSheet.Cells[iRow, 6, iRow, _fieldLife+6-1].ToString(), 0, 0);

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.AddCustomName("Worked_WI_Wells", OpexSheet.Cells[iRow, 6, iRow, _fieldLife+6-1].ToString(), 0, 0);
			OpexSheet.Cells[iRow, 2].Text = "Wells worked over in the year";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], string.Empty);
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			strFormula = "IF(" + this._dataCol1s +this._yearRow.ToString(CultureInfo.InvariantCulture) +
                "-Freq_WI+1<=0,0,INDEX(New_WI_Wells,1," + this._dataCol1s +this._yearRow.ToString(CultureInfo.InvariantCulture) + "-Freq_WI+1))";
			strFormula += "+IF(" + this._dataCol1s +this._yearRow.ToString(CultureInfo.InvariantCulture) +"-Freq_WI<=0,0,INDEX(Worked_WI_Wells,1," +
				this._dataCol1s +this._yearRow.ToString(CultureInfo.InvariantCulture) +"-Freq_WI))";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], strFormula);
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeWIWells, "NumWorkedOn", "Wells worked over in the year", QValueType.Double, iRow, 6, _fieldLife);

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Maintenance duration";
			OpexSheet.Cells[iRow, 4].Text = "days";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], this._dataCol1s + iRow.ToString(CultureInfo.InvariantCulture) + "*Dur_WI");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

			OpexNode.CreateYearlyValue(OpexSheet, nodeWIWells, "Duration", "Maintenance duration", QValueType.Double, iRow, 6, _fieldLife, "days");
			OpexSheet.AddCustomName(MaintenanceDurationCustomName(OnshoreWellType.WaterInjection),
				OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 6 - 1].ToString(), 0, 0);

			strWellWOCalc += "+" + this._dataCol1s +(iRow+1).ToString(CultureInfo.InvariantCulture);

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Materials cost";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "Mat_WI*" + this._dataCol1s + (iRow-1).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

			iRow +=1;
			ShowHeaderText(iRow);	
			OpexSheet.Cells[iRow, 2].Text = "Rig cost";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataColns + (iRow-5).ToString(CultureInfo.InvariantCulture) + "*" + this._dataCol1s + (iRow-1).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Total cost";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], QuestorShared.SpreadHelper.Round(this._dataCol1s + (iRow - 1).ToString(CultureInfo.InvariantCulture) +
                "+" + this._dataCol1s + iRow.ToString(CultureInfo.InvariantCulture), -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			OpexCalcStrTot += "+" + this._dataCol1s +(iRow+1).ToString(CultureInfo.InvariantCulture);

			//buffer row
			iRow +=1;
			OpexSheet.Rows[iRow].Height = 7;
			InsertPageBreak(ref colWidth, iRow, 12);
			//***************************
			//gas injection wells
			//***************************
			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Gas injection wells";
			OpexNode nodeGIWells = OpexNode.Create(nodeWellMaintenance, "GIWells", "Gas injection wells");

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Workover rig dayrate";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], dayRate);
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexNode.CreateValue(OpexSheet, nodeGIWells, "DayRate", "Workover rig dayrate", QValueType.Double, iRow, 5, GetCurrency());
			
			// Gas injection rows keep the same layout and offsets again, using GI names and
			// _WellM_TotalGI.
			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Number of onstream wells";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], string.Empty);
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
				"INT((MIN(1," + this._dataCol1s +this._yearRow.ToString(CultureInfo.InvariantCulture) + "/_PlateauYear)*_WellM_TotalGI)+0.5)");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeGIWells, "NumOnstream", "Number of onstream wells", QValueType.Double, iRow, 6, _fieldLife);

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Number of new wells onstream this year";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], string.Empty);
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6],
				"MAX(0," + this._dataCol1s + iRow.ToString(CultureInfo.InvariantCulture)+ "-" + this._totalsColns + iRow.ToString(CultureInfo.InvariantCulture) + ")" );
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
			OpexSheet.AddCustomName("New_GI_Wells", OpexSheet.Cells[iRow, 6, iRow, _fieldLife+6-1].ToString(), 0, 0);

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.AddCustomName("Worked_GI_Wells", OpexSheet.Cells[iRow, 6, iRow, _fieldLife+6-1].ToString(), 0, 0);
			OpexSheet.Cells[iRow, 2].Text = "Wells worked over in the year";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], string.Empty);
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			strFormula = "IF(" + this._dataCol1s +this._yearRow.ToString(CultureInfo.InvariantCulture) +
                "-Freq_GI+1<=0,0,INDEX(New_GI_Wells,1," + this._dataCol1s +this._yearRow.ToString(CultureInfo.InvariantCulture) + "-Freq_GI+1))";
			strFormula += "+IF(" + this._dataCol1s +this._yearRow.ToString(CultureInfo.InvariantCulture) +"-Freq_GI<=0,0,INDEX(Worked_GI_Wells,1," +
				this._dataCol1s +this._yearRow.ToString(CultureInfo.InvariantCulture) +"-Freq_GI))";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], strFormula);
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeGIWells, "NumWorkedOn", "Wells worked over in the year", QValueType.Double, iRow, 6, _fieldLife);

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Maintenance duration";
			OpexSheet.Cells[iRow, 4].Text = "days";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], this._dataCol1s + iRow.ToString(CultureInfo.InvariantCulture) + "*Dur_GI");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

			OpexNode.CreateYearlyValue(OpexSheet, nodeGIWells, "Duration", "Maintenance duration", QValueType.Double, iRow, 6, _fieldLife, "days");
			OpexSheet.AddCustomName(MaintenanceDurationCustomName(OnshoreWellType.GasInjection),
				OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 6 - 1].ToString(), 0, 0);

			strWellWOCalc += "+" + this._dataCol1s +(iRow+1).ToString(CultureInfo.InvariantCulture);

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Materials cost";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "Mat_GI*" + _dataCol1s + (iRow-1).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

			iRow +=1;
			ShowHeaderText(iRow);	
			OpexSheet.Cells[iRow, 2].Text = "Rig cost";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataColns + (iRow-5).ToString(CultureInfo.InvariantCulture) + "*" + this._dataCol1s + (iRow-1).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Total cost";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], QuestorShared.SpreadHelper.Round(this._dataCol1s + (iRow - 1).ToString(CultureInfo.InvariantCulture) +
                "+" + this._dataCol1s + iRow.ToString(CultureInfo.InvariantCulture), -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			OpexCalcStrTot += "+" + this._dataCol1s +(iRow+1).ToString(CultureInfo.InvariantCulture);

			iRow +=1;
			OpexSheet.Rows[iRow].Height = 7;

			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Total maintenance duration";
			OpexSheet.Cells[iRow, 4].Text = "days";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// The collected references begin with '+', which the formula reads as a unary plus, so
			// the three duration rows are added.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], strWellWOCalc);
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

			//***************************
			// Userdefined components
			//***************************
			if (this._noUserdefinedcomponents > 0)
			{
				// Reached only when _noUserdefinedcomponents is above zero; otherwise
				// OpexCalcStrTot holds just the three well totals.
				string lnStrTotUserDef = string.Empty;
				InsertPageBreak(ref colWidth, iRow, 24, 24);
				iRow +=1;
				OpexSheet.Rows[iRow].Height = 7;

				iRow +=1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 1].Text = "User defined components";
				OpexNode nodeUdc = OpexNode.Create(nodeWellMaintenance, "UDCWells", "User defined components");

				// Components are numbered from 1 to match the _n suffix on the UDC source names.
				for (int iUdc = 1; iUdc <= this._noUserdefinedcomponents; iUdc++) 
				{
					InsertPageBreak(ref colWidth, iRow, 5);
					iRow +=1;
					ShowHeaderText(iRow);
					// The title row shows the component's name taken from UDC_Name_n.
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 1], "UDC_Name_"+iUdc);

					// The node id and alias are built from the same index as the source names.
					OpexNode nodeUDC = OpexNode.Create(nodeUdc, GetComponentId("UDC", iUdc), GetComponentAlias("UDC", iUdc));
					iRow +=1;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 2].Text = "Interval";
					OpexSheet.Cells[iRow, 4].Text = "years";
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					// This interval is read as entered, with no division by 12.
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_UDC_Well_Workover_Interval_"+iUdc);
					OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
					OpexNode.CreateValue(OpexSheet, nodeUDC, "WellWorkOverInterval", "Interval", QValueType.Double, iRow, 5, "years");

					iRow +=1;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 2].Text = "Well/workover cost per event";
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_UDC_Well_Workover_Cost_"+iUdc);
					OpexSheet.Cells[iRow, 5].StyleName = "EdCur"; 
					OpexNode.CreateValue(OpexSheet, nodeUDC, "WellWorkOverCost", "Cost per event", QValueType.Double, iRow, 5, GetCurrencyPerUnit("yr"));

					iRow +=1;
					ShowHeaderText(iRow);
					OpexSheet.Cells[iRow, 2].Text = "Total cost";
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString() + ")");
					OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
					// The cost falls in every year whose year number divides exactly by the
					// interval. For example, an interval of 3 charges years 3, 6 and 9. Both input
					// cells are written as absolute references ($F$n), so they stay put when the
					// formula is filled east.
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MOD(" + _dataCol1s +this._yearRow.ToString(CultureInfo.InvariantCulture) +
                        "," + OpexSheet.Cells[iRow-2,5].ToString() + ") =0," + OpexSheet.Cells[iRow-1,5].ToString() + ",0)");
					OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
					OpexNode.CreateYearlyValue(OpexSheet, nodeUDC, "Total cost", "Total", QValueType.Double, iRow, 6, _fieldLife, GetCurrency());
					// Copies this component's total formula east across the remaining years within
					// the loop.
					OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife-1, FarPoint.Win.Spread.FillDirection.Right);

					// iRow+1 is this component's total row.
					lnStrTotUserDef += "+" + this._dataCol1s +(iRow+1).ToString(CultureInfo.InvariantCulture);
				}
				iRow +=1;
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 1].Text = "Total user defined components cost";
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString() + ")");
				OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
				// The leading "0" turns the appended "+reference" list into a valid sum such as
				// "0+a+b". The loop has run at least once by this point.
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], QuestorShared.SpreadHelper.Round("0"+ lnStrTotUserDef, -3));
				OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

				// Registered on the well maintenance node rather than on the UDC node.
				OpexNode.CreateYearlyValue(OpexSheet, nodeWellMaintenance, "TotalUDCCost", "Total UDC cost", QValueType.Double, iRow, 6, _fieldLife, GetCurrency());

				// The '$' fixes the row number of this reference, unlike the well total entries.
				OpexCalcStrTot += "+" + this._dataCol1s +"$" +(iRow+1).ToString(CultureInfo.InvariantCulture);
			}

			// Fills the current row east. That is the user defined total row, or the total
			// maintenance duration row when there are no components.
			OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife-1, FarPoint.Win.Spread.FillDirection.Right);

			//empty line
			iRow +=1;
			OpexSheet.Rows[iRow].Height = 7;

			//***************************
			//total well maintenance
			//***************************
			iRow +=1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Total well cost";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife+5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// The grand total adds each well type's total cost row and, when present, the user
			// defined total.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], OpexCalcStrTot);
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			// Hands this total row to AddRowToVariableOpexCost; _rowWCStart was set to the block's
			// first row at the top.
			AddRowToVariableOpexCost(iRow);

			// Copies every column-6 formula from rowProdHeaderRow down to this total row across
			// the remaining _fieldLife-1 year columns. Relative references move one year per
			// column, while named cells and '$'-anchored parts stay fixed.
			OpexSheet.FillRange(rowProdHeaderRow, 6, iRow-rowProdHeaderRow+1, 1, _fieldLife-1, FarPoint.Win.Spread.FillDirection.Right);

			// The caller's iRow ends on this row, the same value stored in the header row's Tag.
			iRow +=1;
			OpexSheet.Cells[rowHeaderRow , 1].Tag = iRow; // store pointer to next row
		}
	}
}
