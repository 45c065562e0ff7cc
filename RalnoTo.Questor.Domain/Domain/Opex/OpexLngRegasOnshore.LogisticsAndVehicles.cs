/*
 * Builds the "Logistics and vehicles" cost block of an onshore LNG regas opex sheet. It writes
 * labels, input cells and live spreadsheet formulas into a FarPoint SheetView row by row, and
 * mirrors each input in an OpexNode tree. Seven sections (expatriates, management, other labour,
 * messing, consumables, tugs, vehicles) each end in a cost row, and each cost row's year-one cell
 * is appended to a running formula that the final total row uses. The formulas rely on sheet-level
 * custom names and on row fields such as _RowTotalExpat and _RowConsumablesTotal set elsewhere.
 * Only the first year column gets formulas; FillRange then copies that column across the field
 * life.
 */
using System;
using System.Windows.Forms;

using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.QuestorShared;

namespace RalnoTo.Questor.Domain.Opex {
	public sealed partial class OpexLngRegasOnshore : OpexBase
	{
		#region OpexLngRegasOnshore (Logistics and Vehicles)
		/// <summary>
		/// Lays out the block starting one row below the incoming iRow and returns the index of the
		/// total-cost row; on return the caller's iRow sits one row past that total. Sheet rows are
		/// zero-based while formula references are one-based, which is why a cell on row r is
		/// addressed as r + 1 throughout.
		/// </summary>
		private int LogisticsAndVehicles(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
		{
		//	Vars
			int colGroup = 5;
			// Used as scratch for every formula string built below, not only for expatriates.
			string _sumExpats = string.Empty;
			// Gains a "+" plus a row-anchored reference for each section's cost row. Because it
			// starts empty, the result begins with a plus, e.g. cost rows at zero-based 29 and 36
			// give "+<col>$30+<col>$37", which still parses as a formula.
			string _sumT = string.Empty;
      
		//	Assumes last row used before spreadnet was iRow
			iRow = iRow + 1;
			// First row of the block; at the end, column 1 of this row gets the row just past the
			// block as its Tag.
			int _life = iRow;
      
			// Kept on the instance so code outside this method can find where the block begins.
			_rowLGStart = iRow;
			DefineColumnWidths(iRow, 3);
      
			// Get distance conversion
			RalnoTo.Questor.Core.QUnit DistUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(RalnoTo.Questor.Core.QUnitCategoryID.Distance).DefaultQUnit;
			// cfDist is the number of km in one default distance unit and is stored in a named
			// cell, DistConv, so formulas can convert both ways. With miles as the default unit,
			// cfDist is about 1.609.
			double cfDist = CoreUnitDatabase.Convert(QUnitCategoryID.Distance, DistUnit.ID, QUnitID.km, 1);
      
			
		//	Logistics and vehicles
		//	======================
			iRow = iRow + 1;
			OpexSheet.Cells[iRow, 0].Text    = "Logistics and vehicles";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
      
			// Parent node for the whole block; each section below hangs its own child node off it.
			OpexNode nodeParent2 = OpexNode.Create(nodeParent, "LogAndVeh", "Logistics and vehicles");
    
		//	Spacer and year header
			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;
			// InsertYears takes iRow by reference and moves it past the year header itself.
			InsertYears(ref iRow);
			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;
			// Top of the range that FillRange later copies across the years. This is the spacer
			// before Expatriates, so every yearly formula below falls inside that range.
			int iRow1Exp = iRow;
			// colGroup is passed by reference to every InsertPageBreak call, so each call
			// continues from the value the previous one left.
			InsertPageBreak(ref colGroup, iRow, 7);
		//	Expatriates
		//	-----------
			iRow = iRow + 1;
			ShowHeaderText(iRow); // Heading
			OpexSheet.Cells[iRow, 1].Text = "Expatriates";
			// Child node for expatriates; the CreateValue calls below attach each input cell to it
			// with its row, column and unit.
			OpexNode nodeParent3 = OpexNode.Create(nodeParent2, "Expatriates", "Expatriates");

			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Distance";
			OpexSheet.Cells[iRow, 4].Text = DistUnit.Abbr;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// The raw conversion factor sits in the conversion column, and the custom name on the
			// next line points at it.
			OpexSheet.Cells[iRow, _colConversionn].Value = cfDist;
			OpexSheet.AddCustomName("DistConv", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
			// Default expatriate distance is 5000 km shown in the display unit: with miles,
			// 5000/1.609 gives about 3107.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "5000/DistConv");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			// Expat_Dist, Expat_Freq and Expat_Method are the names the expatriate transportation
			// cost formula reads, so renaming one means changing that formula too.
			OpexSheet.AddCustomName("Expat_Dist", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			// Create the expat node
			OpexNode.CreateValue(OpexSheet, nodeParent3, "Distance", "Distance", QValueType.Input, iRow, 5, DistUnit.Abbr);

			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Frequency";
			OpexSheet.Cells[iRow, 4].Text = "days";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// The trip interval in days defaults to the sheet name _Expats_DaysOn.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Expats_DaysOn");
			OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
			OpexSheet.AddCustomName("Expat_Freq", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			// Create the expat node 
			OpexNode.CreateValue(OpexSheet, nodeParent3, "Frequency", "Frequency", QValueType.Input, iRow, 5, "days");
      
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Method";
			OpexSheet.Cells[iRow, 4].Text = "";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Method is a zero-based index into the transport combo; the default 2 selects the
			// third row of _Transportation_Labour, because the cost formula adds 1 before INDEX.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "2");
			OpexSheet.Cells[iRow, 5].StyleName = "ETransportCombo";
			OpexSheet.AddCustomName("Expat_Method", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			// Create the expat node
			OpexNode.CreateListValue(OpexSheet, nodeParent3, "Method", "Method", iRow, 5, OpexOptionLists.TransportMethod);
      
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Number of men";
			OpexSheet.Cells[iRow, 4].Text = string.Empty;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";

			// Get the sum of the establishment annual manning
			_sumExpats = _dataCol1s + (_RowTotalExpat + 1).ToString();

			// Year one reads the total expatriate manning row at _RowTotalExpat (+1 for
			// one-based). The column part stays relative, so FillRange shifts it to each later
			// year.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], _sumExpats);
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			// Create the expat node
			OpexNode.CreateYearlyValue(OpexSheet, nodeParent3, "NumMen", "Number of men", QValueType.Input, iRow, 6, _fieldLife);
			// Saved so the messing and pick-up rows can refer back to this row.
			int iExpatMenRow = iRow;
      
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Transportation cost";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Column 5 totals the yearly cells in columns 6 to _fieldLife + 5, one column per
			// year. With _fieldLife 20 that is columns 6 to 25.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
      
		//	Pick transportation labour rate and multiply by return distance and number of men
			_sumExpats = "(365/Expat_Freq)*INDEX(_Transportation_Labour,(Expat_Method+1),1)*(Expat_Dist*DistConv)*"
				+ "2*" + _dataCol1s + iRow.ToString();
			// Trips per year × rate × return distance in km × men. With a 28-day frequency, 365/28
			// gives about 13.04 trips, and Expat_Dist*DistConv turns the displayed distance back
			// into km. The men reference uses iRow without +1, which in one-based terms is the
			// number-of-men row directly above. The product is passed through SpreadHelper.Round
			// with -3 digits.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(_sumExpats, -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			// The $ anchors the row so the total formula keeps pointing at this cost row when
			// FillRange copies it sideways; the column still moves one per year.
			_sumT = _sumT + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;
			InsertPageBreak(ref colGroup, iRow, 7);


		//	Management
		//	==========
			iRow = iRow + 1;
			ShowHeaderText(iRow); // Heading
			OpexSheet.Cells[iRow, 1].Text = "Management";
			OpexNode nodeParent4 = OpexNode.Create(nodeParent2, "Management", "Management");

			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Distance";
			OpexSheet.Cells[iRow, 4].Text = DistUnit.Abbr;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Management distance comes from the named _PopCentreToPFDist, divided by DistConv to
			// show it in the display unit.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_PopCentreToPFDist/DistConv");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("Mngt_Dist", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			// Create the mngt node 
			OpexNode.CreateValue(OpexSheet, nodeParent4, "Distance", "Distance", QValueType.Input, iRow, 5, DistUnit.Abbr);

			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Frequency";
			OpexSheet.Cells[iRow, 4].Text = "days";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Management_DaysOn");
			OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
			OpexSheet.AddCustomName("Mngt_Freq", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			// Create the mngt node
			OpexNode.CreateValue(OpexSheet, nodeParent4, "Frequency", "Frequency", QValueType.Input, iRow, 5, "days");
      
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Method";
			OpexSheet.Cells[iRow, 4].Text = "";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Management and other labour default to method 0, the first row of the rate tables.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "0");
			OpexSheet.Cells[iRow, 5].StyleName = "ETransportCombo";
			OpexSheet.AddCustomName("Mngt_Method", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			// Create the mngt node
			OpexNode.CreateListValue(OpexSheet, nodeParent4, "Method", "Method", iRow, 5, OpexOptionLists.TransportMethod);
      
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Number of men";
			OpexSheet.Cells[iRow, 4].Text = string.Empty;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
      
			// Get the sum of the establishment annual manning
			_sumExpats = _dataCol1s + (_RowTotalMngt + 1).ToString();
      
			// Same pattern as expatriates, but reading the total management manning row.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], _sumExpats);
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			// Create the mngt node 
			OpexNode.CreateYearlyValue(OpexSheet, nodeParent4, "NumMen", "Number of men", QValueType.Input, iRow, 6, _fieldLife);
			// Reused by the messing total and the pick-up count.
			int iMgtMenRow = iRow;
      
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Transportation cost";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
      
		//	Pick transportation labour rate and multiply by return distance and number of men
			_sumExpats = "(365/Mngt_Freq)*INDEX(_Transportation_Labour,(Mngt_Method+1),1)*(Mngt_Dist*DistConv)*"
				+ "2*" + _dataCol1s + iRow.ToString();
			// Same trip-rate-distance-men formula as expatriates, built from the Mngt_ names.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(_sumExpats, -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			_sumT = _sumT + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
      
		//	Other Labour
		//	============
			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;
			InsertPageBreak(ref colGroup, iRow, 7);
      
			iRow = iRow + 1;
			ShowHeaderText(iRow); // Heading
			OpexSheet.Cells[iRow, 1].Text = "Other labour";
			OpexNode nodeParent5 = OpexNode.Create(nodeParent2, "OtherLabour", "Other labour");
      
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Distance";
			OpexSheet.Cells[iRow, 4].Text = DistUnit.Abbr;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Other labour distance comes from the named _PopCentreToLNGDist.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_PopCentreToLNGDist/DistConv");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("Other_Dist", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			// Create the other node 
			OpexNode.CreateValue(OpexSheet, nodeParent5, "Distance", "Distance", QValueType.Input, iRow, 5, DistUnit.Abbr);
      
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Frequency";
			OpexSheet.Cells[iRow, 4].Text = "days";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// A frequency of 1 day makes 365/Other_Freq equal 365 trips a year in the cost formula
			// below.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "1");
			OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
			OpexSheet.AddCustomName("Other_Freq", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			// Create the other node
			OpexNode.CreateValue(OpexSheet, nodeParent5, "Frequency", "Frequency", QValueType.Input, iRow, 5, "days");
      
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Method";
			OpexSheet.Cells[iRow, 4].Text = "";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "0");
			OpexSheet.Cells[iRow, 5].StyleName = "ETransportCombo";
			OpexSheet.AddCustomName("Other_Method", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			// Create the other node
			OpexNode.CreateListValue(OpexSheet, nodeParent5, "Method", "Method", iRow, 5, OpexOptionLists.TransportMethod);
      
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Number of men";
			OpexSheet.Cells[iRow, 4].Text = string.Empty;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
      
			// Get the sum of the establishment annual manning
			_sumExpats = _dataCol1s + (_RowTotalOthr + 1).ToString();
      
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], _sumExpats);
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			// Reused by the messing total and as the basis of the truck count.
			int iOthLabRow = iRow;
			// Create the other node
			OpexNode.CreateYearlyValue(OpexSheet, nodeParent5, "NumMen", "Number of men", QValueType.Input, iRow, 6, _fieldLife);
      
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Transportation cost";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
      
		//	Pick transportation labour rate and multiply by return distance and number of men
			_sumExpats = "(365/Other_Freq)*INDEX(_Transportation_Labour,(Other_Method+1),1)*(Other_Dist*DistConv)*"
				+ "2*" + _dataCol1s + iRow.ToString();
			// Same cost formula again, built from the Other_ names.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(_sumExpats, -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			_sumT = _sumT + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
      
		//	Messing
		//	=======
			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;
			InsertPageBreak(ref colGroup, iRow, 5);
      
			iRow = iRow + 1;
			ShowHeaderText(iRow); // Heading
			OpexSheet.Cells[iRow, 1].Text = "Messing";
			OpexNode nodeParent6 = OpexNode.Create(nodeParent2, "Messing", "Messing");
      
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Cost per man per day";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr&\"/man/d\"");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Messing");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			// Create the messing node
			OpexNode.CreateValue(OpexSheet, nodeParent6, "UnitCost", "Cost per man per day", QValueType.Input, iRow, 5, GetCurrencyPerUnit("man/d"));
      
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Total men on site";
			OpexSheet.Cells[iRow, 4].Text = string.Empty;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Total men on site is the year-by-year sum of the three saved number-of-men rows.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + (iExpatMenRow + 1).ToString() + "+" + _dataCol1s + (iMgtMenRow + 1).ToString() + "+" + _dataCol1s + (iOthLabRow + 1).ToString());
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			// Create the messing node
			OpexNode.CreateYearlyValue(OpexSheet, nodeParent6, "NumMen", "Total men on site", QValueType.Input, iRow, 6, _fieldLife);
      
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Cost";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// Rate × men × _OnstreamDays. The _dataColns reference at one-based iRow - 1 is the
			// cost-per-man row two above, and the _dataCol1s reference at iRow is the men row just
			// above. For example, 50 per man-day × 100 men × 350 days gives 1,750,000 before
			// rounding.
			_sumExpats = _dataColns + (iRow - 1).ToString() + "*" + _dataCol1s + iRow.ToString() + "*_OnstreamDays";
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(_sumExpats, -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			_sumT = _sumT + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
      
		//	Consumables
		//	===========
			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;
			InsertPageBreak(ref colGroup, iRow, 5);
      
			iRow = iRow + 1;
			ShowHeaderText(iRow); // Heading
			OpexSheet.Cells[iRow, 1].Text = "Consumables";
			OpexNode nodeParent7 = OpexNode.Create(nodeParent2, "Consumables", "Consumables");
      
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Transportation (% of consumable costs)";
			OpexSheet.Cells[iRow, 4].Text = "%";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// The percentage is looked up in _Transportation_Percent with the other labour method,
			// so changing Other_Method changes both the other labour cost and this row.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "INDEX(_Transportation_Percent,(Other_Method+1),1)");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			// Create the consumables node
			OpexNode.CreateValue(OpexSheet, nodeParent7, "Transportation", "Transportation (% of consumable costs)", QValueType.Input, iRow, 5, "%");
      
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Cost of consumables (excluding fuel gas)";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			
			// Consumables total less fuel gas, both read from earlier consumables rows.
			_sumExpats = _dataCol1s + (_RowConsumablesTotal + 1).ToString() + "-" + _dataCol1s + (_RowConsumablesFuelGas + 1).ToString();

			// Power is subtracted only when its row index is positive; 0 is treated as no power
			// row.
			if (_RowConsumablesPower > 0)
				_sumExpats = _sumExpats + "-" + _dataCol1s + (_RowConsumablesPower + 1).ToString();
			
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], _sumExpats);
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			// Create the consumables node
			OpexNode.CreateYearlyValue(OpexSheet, nodeParent7, "Cost", "Cost of consumables (excluding fuel gas)", QValueType.Input, iRow, 6, _fieldLife, GetCurrency());
      
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Transportation cost";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
      
			// Percentage two rows above × cost just above ÷ 100: 5 % of 2,000,000 gives 100,000.
			_sumExpats = _dataColns + (iRow - 1).ToString() + "*" + _dataCol1s + iRow.ToString() + "/100"    ;
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(_sumExpats, -3)); // logistics as % of consumables
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			_sumT = _sumT + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
      
      
		//	Tugs
		//	====
			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;
			InsertPageBreak(ref colGroup, iRow, 5);

		    
			// Builds the tanker count as a sum of named cells _LNG_Tankers_1 to _LNG_Tankers_n.
			// With _noLNG 2 it yields "(_LNG_Tankers_1+_LNG_Tankers_2)"; with zero or fewer it is
			// the constant 0.
			string strTankerCount="";
			if(_noLNG>0){
				strTankerCount="(";
				string strAdd="";
				// strAdd is empty on the first pass, so no plus precedes the first name.
				for(int i=1; i<=_noLNG;i++){
					strTankerCount=strTankerCount+strAdd	+ "_LNG_Tankers_" + i.ToString();
					strAdd="+";
				}
				strTankerCount=strTankerCount+")";
			}else{
				strTankerCount="0";
			}
		    
			iRow = iRow + 1;
			ShowHeaderText(iRow); // Heading
			OpexSheet.Cells[iRow, 1].Text = "Tugs";
			OpexNode nodeParent8 = OpexNode.Create(nodeParent2, "Tugs", "Tugs");
      
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Cost per tanker";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr&\"/Tanker\"");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Tugs");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexNode.CreateValue(OpexSheet, nodeParent8, "UnitCost", "Cost per tanker", QValueType.Input, iRow, 5, GetCurrencyPerUnit("Tanker"));
      
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Number of tankers";
			OpexSheet.Cells[iRow, 4].Text = string.Empty;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Names are absolute references, so after FillRange every year shows the same tanker
			// sum.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], strTankerCount);
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			// Create the tugs node
			OpexNode.CreateYearlyValue(OpexSheet, nodeParent8, "TankerCount", "Number of tankers", QValueType.Input, iRow, 6, _fieldLife);
      
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Cost";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// Cost per tanker two rows above × tanker count just above.
			_sumExpats = _dataColns + (iRow - 1).ToString() + "*" + _dataCol1s + iRow.ToString();
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(_sumExpats, -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			_sumT = _sumT + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
      
		//	Vehicles
		//	========
			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;
			InsertPageBreak(ref colGroup, iRow, 11);
      
			iRow = iRow + 1;
			ShowHeaderText(iRow); // Heading
			OpexSheet.Cells[iRow, 1].Text = "Vehicles";
			OpexNode nodeParent9 = OpexNode.Create(nodeParent2, "Vehicles", "Vehicles");
      
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Car lease rate / vehicle";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr&\"/yr\"");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Cars");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexNode.CreateValue(OpexSheet, nodeParent9, "CarLeaseRate", "Car lease rate / vehicle", QValueType.Input, iRow, 5, GetCurrencyPerUnit("yr"));

			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Number of cars";
			OpexSheet.Cells[iRow, 4].Text = string.Empty;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// The car count is a constant 0 in year one, and the fill copies it to every year.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			// Create the vehicles node 
			OpexNode.CreateYearlyValue(OpexSheet, nodeParent9, "NumCars", "Number of cars", QValueType.Input, iRow, 6, _fieldLife);
      
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Pick-up / 4WD lease rate / vehicle";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr&\"/yr\"");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Pick_ups");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			// Create the vehicles node 
			OpexNode.CreateValue(OpexSheet, nodeParent9, "PickUpLeaseRate", "Pick-up / 4WD lease rate / vehicle", QValueType.Input, iRow, 5, GetCurrencyPerUnit("yr"));
      
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Number of pick-ups / 4WD";
			OpexSheet.Cells[iRow, 4].Text = string.Empty;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// One pick-up for each management and each expatriate man.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + (iMgtMenRow + 1).ToString() + "+" + _dataCol1s + (iExpatMenRow + 1).ToString());
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			// Create the vehicles node 
			OpexNode.CreateYearlyValue(OpexSheet, nodeParent9, "NumPickUps", "Number of pick-ups / 4WD", QValueType.Input, iRow, 6, _fieldLife);
      
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Truck lease rate / vehicle";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr&\"/yr\"");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Trucks");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			// Create the vehicles node 
			OpexNode.CreateValue(OpexSheet, nodeParent9, "TruckLeaseRate", "Truck lease rate / vehicle", QValueType.Input, iRow, 5, GetCurrencyPerUnit("yr"));
      
			// With no components the truck formula is prefixed with "0 * ", which forces the count
			// to zero while keeping the formula in the cell.
			string _NumTrucks=(_noComponents>0)?string.Empty:"0 * ";
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Number of trucks";
			OpexSheet.Cells[iRow, 4].Text = string.Empty;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Otherwise one truck plus one per 50 other labourers, rounded to 0 digits: 120 men
			// gives 1 + 2.4 = 3.4 before rounding.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], _NumTrucks+ SpreadHelper.Round("1+" + _dataCol1s + (iOthLabRow + 1).ToString() + "/50", 0));
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			// Create the vehicles node 
			OpexNode.CreateYearlyValue(OpexSheet, nodeParent9, "NumTrucks", "Number of trucks", QValueType.Input, iRow, 6, _fieldLife);
      
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Cost";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
      
			// Sums three rate × count pairs from the six rows above by fixed offsets. One-based
			// iRow - 5 is the car rate and iRow - 4 the car count, followed by the pick-up and
			// truck pairs. Inserting a row among them would misalign every offset.
			_sumExpats = "(" + _dataColns + (iRow - 5).ToString() + "*" + _dataCol1s + (iRow - 4).ToString();
			_sumExpats = _sumExpats + "+" + _dataColns + (iRow - 3).ToString() + "*" + _dataCol1s + (iRow - 2).ToString();
			_sumExpats = _sumExpats + "+" + _dataColns + (iRow - 1).ToString() + "*" + _dataCol1s + iRow.ToString() + ")";
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(_sumExpats, -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			_sumT = _sumT + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
      
		//	Total
		//	=====
			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7;
			iRow = iRow + 1;
			ShowHeaderText(iRow); // Heading
			OpexSheet.Cells[iRow, 1].Text = "Total cost";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// The year-one total is the accumulated _sumT, with one term for each section's cost
			// row.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], _sumT);
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			
			// Hands the total row index to AddRowToFixedOpexCost. Next, FillRange copies column 6
			// from iRow1Exp down to this row into the following _fieldLife - 1 columns, so each
			// yearly formula and each row-anchored total term moves one column per year.
			AddRowToFixedOpexCost(iRow);
			
			// Extrap forward
			OpexSheet.FillRange(iRow1Exp, 6, iRow - iRow1Exp + 1, 1, _fieldLife-1, FillDirection.Right);
      
			// Steps past the total row; this is the value stored in the Tag of the block's first
			// row and the value the caller's iRow ends with.
			iRow = iRow + 1;
			
		//	Remember last row
			OpexSheet.Cells[_life, 1].Tag = iRow;

        	// Returns the total row itself, which is one less than iRow.
        	return iRow- 1;
			
		}
		#endregion //OpexLngRegasOnshore (Logistics and Vehicles)

	}
}
