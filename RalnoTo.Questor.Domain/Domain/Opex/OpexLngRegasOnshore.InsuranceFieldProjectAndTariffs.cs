/*
 * Lays out the insurance, field/project cost and tariff sections of the LNG regasification onshore
 * opex sheet. It writes labels, styles and spreadsheet formulas row by row and registers matching
 * input and yearly-value nodes in the OpexNode tree. Each section method takes the running row
 * index by reference and leaves it one past its last row, so sections stack in the order they are
 * called. Formulas are written only in the first year column (6) and then copied right by
 * FillRange up to column _fieldLife + 5. Formula text uses one-based row numbers, so zero-based
 * sheet row r is written as r + 1. Rows are also tied together by custom names such as PctAdmin,
 * AreaConv and LandRate, which later formulas reference.
 */
using System;

using RalnoTo.Questor.Core;
using RalnoTo.Questor.QuestorShared;

namespace RalnoTo.Questor.Domain.Opex
{
	public sealed partial class OpexLngRegasOnshore : OpexBase
	{
		// --------------------------------------------------------------------Insurance ------------------------------------------------------------//
		private void Insurance( FarPoint.Win.Spread.SheetView OpexSheet, OpexNode nodeParent, ref int iRow )
		{
			// Passed by reference into BuildInsuranceBlock, which hands it to InsertPageBreak
			// together with the number of rows the block is about to use.
			int pageRowCount = 4;
			// Collects one "+<cell>" term for each component block's insurance cost row. It stays
			// empty when BuildInsuranceBlock writes nothing.
			string sumExpression = string.Empty;

			//Just above the insurance header
			iRow ++;
			int startRow = iRow;

			_rowINStart = iRow;		//For the main routine to show the values in field life

			DefineColumnWidths( iRow, 5 );

			iRow ++;
			OpexSheet.Cells[iRow, 0].Text = "Insurance";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
			OpexNode nodeInsurance = OpexNode.Create( nodeParent, "Insurance", "Insurance" );

			//2 lines below the header
			iRow ++;
			OpexSheet.Rows[iRow].Height = 7.0f;

			// InsertYears advances iRow past the year header it writes, so the calculation rows
			// start below it.
			InsertYears( ref iRow );

			//2 lines below the year header
			iRow ++;
			OpexSheet.Rows[iRow].Height = 7.0f;

			//The top of the calculations
			int calcStartRow = iRow;

			// Only the LNG group is built here. With prefix "LNG" its formulas use the names
			// LNG_Name_n, LNG_TotalCAPEX_n and LNG_Presence_n, and the default rate name
			// _Ins_PctLNG.
			BuildInsuranceBlock(OpexSheet, nodeInsurance, ref iRow, ref pageRowCount, _noLNG, "LNG regasification facilities", "LNG", "LNG", ref sumExpression);

			//Total Insurance cost
			iRow ++;
			OpexSheet.Cells[iRow, 1].Text = "Total insurance cost";
			ShowHeaderText(iRow);
			//
			SetSpreadFormula( OpexSheet.Cells[iRow, 4], "Curr" );
			OpexSheet.Cells[iRow, 4].StyleName = "unit";

			//
			string expr0 = "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")";
			// Column 5 sums the year columns 6 to _fieldLife + 5. For _fieldLife = 20 that is
			// columns 6 to 25, the same span FillRange fills below.
			SetSpreadFormula( OpexSheet.Cells[iRow, 5], expr0 );
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

			// When _noLNG is zero or negative no cost row exists, so a constant 0 is used instead
			// of an empty formula. Otherwise the formula reads like "+<col>31+<col>40", where the
			// leading plus is a unary sign.
			if( sumExpression.Length == 0 )
				SetSpreadFormula( OpexSheet.Cells[iRow, 6], "0" );
			else
				SetSpreadFormula( OpexSheet.Cells[iRow, 6], sumExpression );
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			// Copies column 6 of every row from calcStartRow down to this total row into the next
			// _fieldLife - 1 columns. Relative references move one column per year, so each year
			// column reads that year's values; _fieldLife = 20 gives 19 copies.
			OpexSheet.FillRange(calcStartRow, 6, iRow - calcStartRow + 1, 1, _fieldLife - 1, FarPoint.Win.Spread.FillDirection.Right);

			// Only the section total is passed on, not the individual component cost rows.
			AddRowToFixedOpexCost( iRow );

			// iRow now points one past the total row, and that value is stored in the start row's
			// tag as the end of the section.
			iRow ++;

			//For the accordion button
			OpexSheet.Cells[startRow, 1].Tag = iRow;
		}
		// ----------------------------------------------------BuildInsuranceBlock -------------------------------------//
		private void BuildInsuranceBlock( FarPoint.Win.Spread.SheetView opexSheet, OpexNode nodeInsurance, ref int iRow, ref int pageRowCount,
			int compCount, string compTitle, string compPrefix, string percentSuffix, ref string sumExpression)
		{
			// With compCount zero or negative, nothing is written and iRow, pageRowCount and
			// sumExpression are left unchanged. Otherwise InsertPageBreak is told 5 + compCount
			// rows: the header, one row per component and four summary rows.
			if (compCount > 0)
			{
				//Reduce the page split if no space
				InsertPageBreak( ref pageRowCount, iRow, 5 + compCount );

				//Component header
				iRow ++;
				ShowHeaderText(iRow);
				opexSheet.Cells[iRow, 1].Text = compTitle;
				OpexNode nodeCompIns = OpexNode.Create(nodeInsurance, compPrefix, compTitle);
				// Gathers one "+<cell>" term per component row from BuildInsuranceRow. It is kept
				// apart from sumExpression, which receives only this block's cost row.
				string capexExpression = string.Empty;

				//Each area
				for (int i = 1; i <= compCount; i++)
				{
					iRow ++;
					// capexExpression is passed as BuildInsuranceRow's sumExpression parameter, so
					// each component's CAPEX row is added to the block's CAPEX total.
					BuildInsuranceRow(opexSheet, nodeCompIns, iRow, compPrefix, i, ref capexExpression);
				}

				//Total for the section
				iRow ++;
				ShowHeaderText(iRow);
				opexSheet.Cells[iRow, 1].Text = "Total CAPEX";
				SetSpreadFormula( opexSheet.Cells[iRow, 4], "Curr" );
				opexSheet.Cells[iRow, 4].StyleName = "unit";
				//
				string expr1 = "0" + capexExpression;
				// The "0" prefix turns the "+X+Y" terms into a valid sum. For components on
				// zero-based rows 20 and 21 the formula is "0+<col>21+<col>22".
				SetSpreadFormula( opexSheet.Cells[iRow, 6], expr1 );
				opexSheet.Cells[iRow, 6].StyleName = "LcCur";

				//
				iRow ++;
				opexSheet.Cells[iRow, 1].Text = "Insurance rate % of CAPEX default";
				ShowHeaderText(iRow);
				opexSheet.Cells[iRow, 4].Text = "%";
				opexSheet.Cells[iRow, 4].StyleName = "unit";
				//
				string expr2 = "_Ins_Pct" + percentSuffix;
				// The default rate is a single value in column 5, read from a name built from the
				// suffix, for example "_Ins_PctLNG" for the LNG block.
				SetSpreadFormula( opexSheet.Cells[iRow, 5], expr2 );
				opexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
				OpexNode.CreateValue(opexSheet, nodeCompIns, "InsRateDefault", "Insurance rate % of CAPEX default", QValueType.Float, iRow, 5, "%");
				//
				iRow ++;
				ShowHeaderText(iRow);
				opexSheet.Cells[iRow, 1].Text = "Insurance rate % of CAPEX";
				opexSheet.Cells[iRow, 4].Text = "%";
				opexSheet.Cells[iRow, 4].StyleName = "unit";
				//
				string expr3 = _dataColns + iRow;
				// Because formula rows are one-based, iRow here names the row directly above,
				// which is the default-rate row. The first-year rate therefore refers to the
				// default before the block is filled across the years.
				SetSpreadFormula( opexSheet.Cells[iRow, 6], expr3  );
				opexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
				OpexNode.CreateYearlyValue(opexSheet, nodeCompIns, "InsRate", "Insurance rate % of CAPEX", QValueType.Float, iRow, 6, _fieldLife, "%");
				//
				iRow ++;
				ShowHeaderText(iRow);
				opexSheet.Cells[iRow, 1].Text = "Insurance cost";
				//
				SetSpreadFormula( opexSheet.Cells[iRow, 4], "Curr" );
				opexSheet.Cells[iRow, 4].StyleName = "unit";
				//
				string expr4 = "SUM(" + opexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")";
				SetSpreadFormula( opexSheet.Cells[iRow, 5], expr4 );
				opexSheet.Cells[iRow, 5].StyleName = "LcCur";
				//
				string expr5 = SpreadHelper.Round(_dataCol1s + (iRow - 2) + "*" + _dataCol1s + iRow + "/100", -3);
				SetSpreadFormula( opexSheet.Cells[iRow, 6], expr5 );
				opexSheet.Cells[iRow, 6].StyleName = "LcCur";

				// Adds this cost row, converted to one-based, to the caller's running expression,
				// which the total insurance row in Insurance sums.
				sumExpression = sumExpression + "+" + _dataCol1s + (iRow + 1);

				//Lines below page
				iRow ++;
				// Spacer row. iRow is left on it, so the caller's next increment starts below the
				// block.
				opexSheet.Rows[iRow].Height = 7.0f;
			}
		}
		// ----------------------------------------------------BuildInsuranceRow -------------------------------------//
		private void BuildInsuranceRow(FarPoint.Win.Spread.SheetView opexSheet, OpexNode nodeCompIns, int row, string compPrefix, int compNo, ref string sumExpression)
		{
			ShowHeaderText(row);

			// compNo is one-based because of the caller's loop, so the first component reads the
			// name <prefix>_Name_1.
			SetSpreadFormula( opexSheet.Cells[row, 2], compPrefix + "_Name_" + (compNo) );
			SetSpreadFormula( opexSheet.Cells[row, 4], "Curr" );
			opexSheet.Cells[row, 4].StyleName = "unit";
			//
			string expr0 = compPrefix + "_TotalCAPEX_" + (compNo) + "*INDEX(" + compPrefix + "_Presence_" + (compNo) + ",1," + ThisYearRef() + ")";
			// The first-year CAPEX is TotalCAPEX_n times row 1 of Presence_n at the column picked
			// by ThisYearRef(). A presence of 0 in a year makes that year's CAPEX 0.
			SetSpreadFormula( opexSheet.Cells[row, 6], expr0 );
			opexSheet.Cells[row, 6].StyleName = "EdNo";
			//
			OpexNode.CreateYearlyValue(opexSheet, nodeCompIns, GetComponentId(compPrefix, compNo), GetComponentAlias(compPrefix, compNo), QValueType.Float, row, 6, _fieldLife, GetCurrency());

			// The string received here is the caller's capexExpression, not the insurance sum. The
			// row is added one-based.
			sumExpression = sumExpression + "+" + _dataCol1s + (row + 1);
		}
		// --------------------------------------------------------------------FPOpex------------------------------------------------------------//
		private void FieldProjectOpex(FarPoint.Win.Spread.SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
		{
			//Set the header details
			string sumExpression = string.Empty;
			iRow ++;
			// Records the section's first row before any rows are written.
			_rowFPStart = iRow;		//For showing the Opex Values for the year
			int startRow = iRow;

			//Define the column widths
			DefineColumnWidths( iRow, 6 );

			//Now create a node in the variables tree and put a heading in the spread
			iRow ++;
			OpexSheet.Cells[iRow, 0].Text = "Field / project costs";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
			// All inputs and yearly values in this section hang under this FieldProj node.
			OpexNode nodeFP = OpexNode.Create(nodeParent, "FieldProj", "Field / project costs");

			//a couple of lines below the header
			iRow ++;
			OpexSheet.Rows[iRow].Height = 7.0f;

			//Admin
			if ( _rowOPTotal > 0 )
			{
				// These three percentage inputs exist only when _rowOPTotal is positive. The same
				// condition guards the Administration, Warehousing and Operations support rows
				// below, whose formulas use PctAdmin, PctAdminWarehousing and PctAdminCorporate.
				iRow ++;
				OpexSheet.Cells[iRow, 1].Text = "Admin (% of personnel costs)";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text = "%";
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				//
				string expr = "_PctAdmin";
				SetSpreadFormula( OpexSheet.Cells[iRow, 5], expr );
				OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
				// The custom name gives later formulas a fixed reference to column 5 of this row.
				// Its starting value comes from the _PctAdmin name.
				OpexSheet.AddCustomName( "PctAdmin", OpexSheet.Cells[iRow, 5].ToString(), 0, 0 );
				OpexNode.CreateValue(OpexSheet, nodeFP, "AdminPc", "Admin (% of personnel costs)", QValueType.Float, iRow, 5, "%");

				iRow ++;
				OpexSheet.Cells[iRow, 1].Text = "Warehousing (% of personnel costs)";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text = "%";
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				//
				string expr2 = "_PctAdminWarehousing";
				SetSpreadFormula( OpexSheet.Cells[iRow, 5], expr2 );
				OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
				OpexSheet.AddCustomName( "PctAdminWarehousing", OpexSheet.Cells[iRow, 5].ToString(), 0, 0 );
				OpexNode.CreateValue(OpexSheet, nodeFP, "WarehousingPc", "Warehousing (% of personnel costs)", QValueType.Float, iRow, 5, "%");

				iRow ++;
				OpexSheet.Cells[iRow, 1].Text = "Operations support (% of direct costs)";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text = "%";
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				//
				string expr3 = "_PctAdminCorporate";
				SetSpreadFormula( OpexSheet.Cells[iRow, 5], expr3 );
				OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
				OpexSheet.AddCustomName( "PctAdminCorporate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0 );
				OpexNode.CreateValue(OpexSheet, nodeFP, "OpsSupportPc", "Operations support (% of direct costs)", QValueType.Float, iRow, 5, "%");
			}
			//2 lines below the last add
			iRow ++;
			OpexSheet.Rows[iRow].Height = 7.0f;

			QUnit defaultLength = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Length).DefaultQUnit;
			// The factor returned for converting 1.0 from the default length unit to km. It is
			// stored in the conversion column.
			double lengthConv = CoreUnitDatabase.Convert(QUnitCategoryID.Length, defaultLength.ID, QUnitID.km, 1.0);
			OpexSheet.Cells[iRow, _colConversionn].Value = lengthConv;
			// Named AreaConv. It scales the land cost per unit and divides the land area below.
			OpexSheet.AddCustomName( "AreaConv", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0 );

			//Land costs
			iRow ++;
			OpexSheet.Cells[iRow, 1].Text = "Land costs";
			ShowHeaderText(iRow);
			//
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			string expr5 = "0";
			// Starts the land-cost choice at option 0. The combo style and the list node make this
			// a choice from OpexOptionLists.LandCosts.
			SetSpreadFormula( OpexSheet.Cells[iRow, 5], expr5 );
			OpexSheet.Cells[iRow, 5].StyleName = "ELandCombo";
			OpexSheet.AddCustomName( "LandRate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0 );
			OpexNode.CreateListValue(OpexSheet, nodeFP, "LandRate", "Land costs", iRow, 5, OpexOptionLists.LandCosts);

			//Land rate
			iRow ++;
			OpexSheet.Cells[iRow, 1].Text = "Land cost per " + defaultLength.Abbr;
			ShowHeaderText(iRow);
			SetSpreadFormula( OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// LandRate is a zero-based choice, so +1 gives the one-based row of the _LandCost
			// table. The value is then scaled by AreaConv; LandRate 0 reads the first table row.
			string expr6 = "INDEX(_LandCost,LandRate+1,1)*AreaConv";
			SetSpreadFormula( OpexSheet.Cells[iRow, 5], expr6 );
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName( "LandCostPerUnitArea", OpexSheet.Cells[iRow, 5].ToString(), 0, 0 );
			// The unit label is currency per default length unit, matching the AreaConv scaling
			// above.
			OpexNode.CreateValue(OpexSheet, nodeFP, "LandCost", "Land cost per " + defaultLength.Abbr, QValueType.Float, iRow, 5, GetCurrencyPerUnit(defaultLength.Abbr));

			//Area of field
			if (_noLNG > 0)
			{
				//
				iRow ++;
				OpexSheet.Cells[iRow, 1].Text = "LNG regasification facility land area";
				ShowHeaderText(iRow);
				OpexSheet.Cells[iRow, 4].Text = defaultLength.Abbr;
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Sums all LNG_Area cells, divides by AreaConv to express the total in the default
                // unit, and rounds to 3 significant figures with ConvertToSigFigs.
                string expr10 = ConvertToSigFigs("SUM(LNG_Area)/AreaConv", 3);
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], expr10);
				OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
				// AreaLNG is the name the LNG land cost formula multiplies by.
				OpexSheet.AddCustomName( "AreaLNG", OpexSheet.Cells[iRow, 5].ToString(), 0, 0 );
				OpexNode.CreateValue(OpexSheet, nodeFP, "LngLandArea", "LNG regasification facility land area", QValueType.Float, iRow, 5, defaultLength.Abbr);
			}

			//2 lines below the last add
			iRow ++;
			OpexSheet.Rows[iRow].Height = 7.0f;

			// Year header for the calculation rows that follow; iRow moves past it.
			InsertYears( ref iRow );

			//2 lines below the year header
			iRow ++;
			OpexSheet.Rows[iRow].Height = 7.0f;


			//The calculations field
			int calcStartRow = iRow;

			//Administration
			if ( _rowOPTotal > 0 )
			{
				iRow ++;
				OpexSheet.Cells[iRow, 1].Text = "Administration";
				ShowHeaderText(iRow);
				//
				SetSpreadFormula( OpexSheet.Cells[iRow, 4], "Curr"  );
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				//
				string expr10 = "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")";
				SetSpreadFormula( OpexSheet.Cells[iRow, 5], expr10 );
				OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
				//
				string expr11 = SpreadHelper.Round("PctAdmin/100*" + _dataCol1s + _rowOPTotal, -3);
				// The first-year administration cost is PctAdmin/100 times the _rowOPTotal row in
				// the _dataCol1s column. _rowOPTotal is used as stored, with no +1. For example,
				// 10 percent of 2,000,000 gives 200,000.
				SetSpreadFormula( OpexSheet.Cells[iRow, 6], expr11 );
				OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
				OpexNode.CreateYearlyValue(OpexSheet, nodeFP, "AdminCost", "Administration", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());

				// The "$" makes the row absolute while the column stays relative. When FillRange
				// copies the total row, each term moves to its year column but keeps its row.
				sumExpression = sumExpression + "+" + _dataCol1s + "$" + (iRow + 1);

				//Warehousing
				iRow ++;
				OpexSheet.Cells[iRow, 1].Text = "Warehousing";
				ShowHeaderText(iRow);
				//
				SetSpreadFormula( OpexSheet.Cells[iRow, 4], "Curr" );
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				//
				string expr12 = "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")";
				SetSpreadFormula( OpexSheet.Cells[iRow, 5], expr12 );
				OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
				//
				string expr13 = SpreadHelper.Round("PctAdminWarehousing/100*" + _dataCol1s + _rowOPTotal, -3);
				SetSpreadFormula( OpexSheet.Cells[iRow, 6], expr13 );
				OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
				OpexNode.CreateYearlyValue(OpexSheet, nodeFP, "WarehousingCost", "Warehousing", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());

				sumExpression = sumExpression + "+" + _dataCol1s + "$" + (iRow + 1);

				//Operations support
				iRow ++;
				OpexSheet.Cells[iRow, 1].Text = "Operations support";
				ShowHeaderText(iRow);
				//
				SetSpreadFormula( OpexSheet.Cells[iRow, 4], "Curr" );
				OpexSheet.Cells[iRow, 4].StyleName = "unit";
				//
				string expr14 = "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")";
				SetSpreadFormula( OpexSheet.Cells[iRow, 5], expr14 );
				OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
				//
				string expr15 = SpreadHelper.Round("PctAdminCorporate/100*" + _dataCol1s + _rowDCTotal, -3);
				// Operations support is based on the _rowDCTotal row, not the personnel total used
				// by the two rows above.
				SetSpreadFormula( OpexSheet.Cells[iRow, 6], expr15 );
				OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
				OpexNode.CreateYearlyValue(OpexSheet, nodeFP, "OpsSupportCost", "Operations support", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());
				// Keeps this row index in a field for use outside this method.
				_OpsSupportRow = iRow;

				sumExpression = sumExpression + "+" + _dataCol1s + "$" + (iRow + 1);
			}

			//Land costs
			if ( _noLNG > 0 )
			{
				//2 lines below the last add
				iRow ++;
				OpexSheet.Rows[iRow].Height = 7.0f;

				//Land costs
				iRow ++;
				OpexSheet.Cells[iRow, 1].Text = "Land costs";
				// A heading only; the LNG cost row below it holds the values.
				ShowHeaderText(iRow);

				//For the tree
				OpexNode nodeLc = OpexNode.Create(nodeFP, "LandCosts", "Land costs");

				//LNG regasification facilities
				if ( _noLNG > 0 )
				{
					iRow++;
					OpexSheet.Cells[iRow, 2].Text = "LNG regasification facilities";
					ShowHeaderText(iRow);
					//
					SetSpreadFormula( OpexSheet.Cells[iRow, 4], "Curr" );
					OpexSheet.Cells[iRow, 4].StyleName = "unit";
					//
					string expr19 = "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")";
					SetSpreadFormula( OpexSheet.Cells[iRow, 5], expr19 );
					OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
					//
					string expr20 = SpreadHelper.Round("CHOOSE((LandRate+1),AreaLNG*LandCostPerUnitArea,IF(" + _dataCol1s + _yearRow + "=1,AreaLNG*LandCostPerUnitArea,0),0)", -3);
					// The CHOOSE picks by LandRate + 1. Option 0 charges area × rate in every
					// year. Option 1 charges it only where the year-row value in that column
					// equals 1. Option 2 charges 0. The year-row reference has no "$", so after
					// the fill each column tests its own year.
					SetSpreadFormula( OpexSheet.Cells[iRow, 6], expr20 );
					OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
					OpexNode.CreateYearlyValue(OpexSheet, nodeLc, "LngLandCost", "LNG regasification facilities", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());

					// Adds the land cost row to the section total, with the row fixed as above.
					sumExpression = sumExpression + "+" + _dataCol1s + "$" + (iRow + 1);
				}
			}


			//Special items
			iRow ++;
			OpexSheet.Rows[iRow].Height = 7.0f;
			//
			iRow ++;
			OpexSheet.Cells[iRow, 1].Text = "Special items";
			ShowHeaderText(iRow);
			//
			SetSpreadFormula( OpexSheet.Cells[iRow, 4], "Curr" );
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			//
			string expr21 = "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")";
			SetSpreadFormula( OpexSheet.Cells[iRow, 5], expr21 );
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

			string expr22 = "0";
			// Special items start at 0, and FillRange copies that 0 into every year column.
			SetSpreadFormula( OpexSheet.Cells[iRow, 6], expr22 );
			OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
			OpexNode.CreateYearlyValue(OpexSheet, nodeFP, "Specials", "Special items", QValueType.Float, iRow, 6, _fieldLife, GetCurrency());

			// Special items are always added, so sumExpression is never empty at the total and
			// needs no zero fallback like the one in Insurance.
			sumExpression = sumExpression + "+" + _dataCol1s + "$" + (iRow + 1);

			//Total
			iRow ++;
			OpexSheet.Rows[iRow].Height = 7.0f;

			iRow ++;
			OpexSheet.Cells[iRow, 1].Text = "Total cost";
			ShowHeaderText(iRow);
			//
			SetSpreadFormula( OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			//
			string expr23 = "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")";
			SetSpreadFormula( OpexSheet.Cells[iRow, 5], expr23 );
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			//Total Rows
			string expr24 = SpreadHelper.Round(sumExpression, -3);
			// The total is the rounded sum of every term collected above, passed through
			// SpreadHelper.Round with -3.
			SetSpreadFormula( OpexSheet.Cells[iRow, 6], expr24);
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

			// As in Insurance, only the total row is passed on as fixed opex.
			AddRowToFixedOpexCost( iRow );

			//Fill the column from the field to Project life
			OpexSheet.FillRange(calcStartRow, 6, iRow - calcStartRow + 1, 1, _fieldLife - 1, FarPoint.Win.Spread.FillDirection.Right);

			// The FillRange above covers every row from calcStartRow to this total. iRow now marks
			// the row after the section, which the start row's tag stores for the accordion.
			iRow ++;

			//For the accordion button
			OpexSheet.Cells[startRow, 1].Tag = iRow;
		}
		// ----------------------------------------------------Tariffs---------------------------------------------------------- //
		private void Tariffs(FarPoint.Win.Spread.SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
		{
			// Both tariff detail sections and this summary section hang under this one node.
			OpexNode nodeParentTariffs = OpexNode.Create( nodeParent, "Tariffs", "Tariffs" );

			//Calculate the tariffs
			TariffsPaid( OpexSheet, nodeParentTariffs, ref iRow );
			// Taken right after TariffsPaid returns, as the row just before the advanced iRow. The
			// paid summary's first-year cell links to it.
			int rowTR1 = iRow - 1;
			TariffsReceived( OpexSheet, nodeParentTariffs, ref iRow );
			// Same rule for TariffsReceived, which starts where TariffsPaid left iRow.
			int rowTRR1 = iRow - 1;

			//Display the results
			iRow ++;
			// The tariffs button in row startRow gets this section's end row as its tag at the end
			// of the method.
			int startRow = iRow;		//For promotion of the tariffs button !

			_rowTRStart = iRow;		//For the main routine to show the values in field life

			DefineColumnWidths( iRow, 7 );

			iRow ++;
			OpexSheet.Cells[iRow, 0].Text = "Tariffs";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

			//Lines below the header
			iRow ++;
			OpexSheet.Rows[iRow].Height = 7.0f;

			//Add conversions used for Tariff pipeline and field facilities
			QUnit defaultLiquidMass = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.LiquidMass).DefaultQUnit;
			// The factor for 1.0 from the default liquid-mass unit to t, inverted. A zero factor
			// stays 0 instead of being divided into.
			double liquidMassConv = CoreUnitDatabase.Convert(QUnitCategoryID.LiquidMass, defaultLiquidMass.ID, QUnitID.t, 1.0);
			if ( liquidMassConv != 0.0 )
				liquidMassConv = 1.0 / liquidMassConv;
			QUnit defaultMolarMass = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.MolarMass).DefaultQUnit;
			// The same inversion for the default molar-mass unit against di_kmol, with the same
			// zero guard.
			double molarMassConv = CoreUnitDatabase.Convert(QUnitCategoryID.MolarMass, defaultMolarMass.ID, QUnitID.di_kmol, 1.0);
			if ( molarMassConv != 0.0 )
				molarMassConv = 1.0 / molarMassConv;
			// Both factors go in the conversion column, on this spacer row and the row after it,
			// before InsertYears. Other formulas reach them through the two custom names.
			OpexSheet.Cells[iRow, _colConversionn].Value = liquidMassConv;
			OpexSheet.AddCustomName( "Tariff_Liquid_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0 );
			OpexSheet.Cells[iRow + 1, _colConversionn].Value = molarMassConv;
			OpexSheet.AddCustomName( "Tariff_Gas_Conversion", OpexSheet.Cells[iRow + 1, _colConversionn].ToString(), 0, 0 );

			InsertYears( ref iRow );

			//Lines below the year header
			iRow ++;
			OpexSheet.Rows[iRow].Height = 7.0f;

			//Summary tariffs paid
			iRow ++;
			// Keeps the paid summary row in a field for use outside this method.
			_rowTarrifsPaid = iRow;
			ShowHeaderText(iRow);
			// The tag holds _rowTRPStart, the paid detail section's start row, for the
			// button-styled label in column 1.
			OpexSheet.Cells[iRow, 0].Tag = _rowTRPStart;
			//
			OpexSheet.Cells[iRow, 1].Text = "Tariffs paid";
			OpexSheet.Cells[iRow, 1].StyleName = "btnTariffPaidCost";
			OpexSheet.Cells[iRow, 1].ColumnSpan = 2;
			//
			SetSpreadFormula( OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			//
			string expr0 = "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")";
			SetSpreadFormula( OpexSheet.Cells[iRow, 5], expr0 );
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			//
			string expr1 = _dataCol1s + (rowTR1 + 1);		//+1 because row col 1 is 1
			// Links the first year to the row rowTR1 found above, converted to one-based.
			SetSpreadFormula( OpexSheet.Cells[iRow, 6], expr1 );
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

			//Summary tariffs received
			iRow ++;
			_rowTarrifsReceived = iRow;
			ShowHeaderText(iRow);
			// Same linking for the received detail section's start row.
			OpexSheet.Cells[iRow, 0].Tag = _rowTRRStart;
			//
			OpexSheet.Cells[iRow, 1].Text = "Tariffs received";
			OpexSheet.Cells[iRow, 1].StyleName = "btnTariffReceivedCost";
			OpexSheet.Cells[iRow, 1].ColumnSpan = 2;
			//
			SetSpreadFormula( OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			//
			string expr4 = "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")";
			SetSpreadFormula( OpexSheet.Cells[iRow, 5], expr4 );
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";

			// Links the first year to the row rowTRR1 found above, converted to one-based.
			string expr5 = _dataCol1s + (rowTRR1 + 1);		//+1 because row col 1 is 1
			SetSpreadFormula( OpexSheet.Cells[iRow, 6], expr5 );
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

			//2 lines below the last add
			iRow ++;
			OpexSheet.Rows[iRow].Height = 7.0f;

			// Summary total as paid minus received
			iRow ++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Tariffs total";
			SetSpreadFormula( OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			//
			string expr8 = "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")";
			SetSpreadFormula( OpexSheet.Cells[iRow, 5], expr8 );
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			//
			string expr9 = _dataCol1s + (iRow - 2)+ "-" + _dataCol1s + (iRow - 1);		//+1 because row col 1 is 1
			// The rows are paid at p, received at p+1, a spacer at p+2 and the total at p+3. At
			// the total, one-based iRow - 2 is the paid row and iRow - 1 is the received row. For
			// example, paid 500,000 minus received 120,000 gives 380,000.
			SetSpreadFormula( OpexSheet.Cells[iRow, 6], expr9 );
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

			//Fill the column from the field to Project life
			OpexSheet.FillRange(iRow - 3, 6, 4, 1, _fieldLife - 1, FarPoint.Win.Spread.FillDirection.Right);

			// The fill starts at iRow - 3 and spans 4 rows, covering paid, received, spacer and
			// total. iRow then moves one past the total for the accordion tag.
			iRow ++;

			//For the accordion button
			OpexSheet.Cells[startRow, 1].Tag = iRow;
		}

	}
}
