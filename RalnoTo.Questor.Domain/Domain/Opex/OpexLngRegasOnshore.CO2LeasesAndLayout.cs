/*
 * Lays out the CO2 emissions and leases sections of the onshore LNG regasification OPEX sheet,
 * writing labels, styles and spreadsheet formulas row by row through a shared row cursor passed by
 * reference. Each editable cell is registered on an OpexNode tree with CreateValue or
 * CreateYearlyValue, and year-zero formulas are copied across the field-life columns with
 * FillRange. Cell Tags carry layout hints for later steps: column widths go on the row after a
 * section's start, the row after the section's end goes in column 1 of its start row, and a 1 in
 * column 2 marks a page break. The file also holds helpers for significant-figure formulas, column
 * sizing and page-break counting, plus the report-section list.
 */
using System;
using System.Globalization;
using System.Text;

using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

using RalnoTo.Questor.Core;
using RalnoTo.Questor.QuestorShared;
using RalnoTo.Questor.SharedResources;

namespace RalnoTo.Questor.Domain.Opex
{
	/// <summary>
	/// Implements the OPEX LNG regasification onshore class
	/// </summary>
	public sealed partial class OpexLngRegasOnshore : OpexBase
	{
		#region private methods
		/// <summary>
		/// Builds the CO2 section and leaves iRow on the row after it. Its formulas refer to sheet
		/// names such as Gas_Production_Profile, OwnFuelGas_Profile, DieselFuel_Profile and the
		/// per-train LNG_ names, so those must exist for the cells to evaluate.
		/// </summary>
		private void CO2Emissions(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
		{
			iRow = iRow + 1;
			int iStart = iRow;
			// The start row is kept so other code can find the section; the same row later
			// receives the end-row Tag.
			_rowCO2Start = iRow;
			// Section 8 writes its column-width Tags onto the next row, which becomes the title
			// row.
			DefineColumnWidths(iRow, 8);
			iRow = iRow + 1;
			OpexSheet.Cells[iRow, 0].Text = "CO2 Emissions";
			OpexSheet.Cells[iRow, 0].StyleName = @"LcTxtBold";
			// A Tag of 1 in column 2 is the same marker InsertPageBreak uses to request a page
			// break.
			OpexSheet.Cells[iRow, 2].Tag = 1;
			OpexNode nodeCO2Em = OpexNode.Create(nodeParent, @"CO2Em", @"CO2 Emissions");
			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7f;
			InsertYears(ref iRow);
			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7f;

			QUnit quCO2 = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.GasFlowRate).DefaultQUnit;
			
			// CO2 production
			string sCO2sum = "0";
			// Both sums start from "0" so the expression stays valid when _noLNG is 0. With _noLNG
			// = 2 the CO2 sum becomes "0+LNG_CO2Emission_1+LNG_CO2Emission_2".
			string sFlareRatesum = "0";
			for (int i = 1; i <= _noLNG; i++)
			{
				sCO2sum = sCO2sum + "+LNG_CO2Emission_" + i.ToString();
				sFlareRatesum = sFlareRatesum + "+LNG_FlareRate_" + i.ToString();
			}

			// Convert 1e3sm3/d to MMSC/d:
			iRow = iRow + 1;

			QUnit quFGFlow = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.GasFlowRate).DefaultQUnit;
			// Factor from the default gas-flow unit to Mmsc_d, stored in the conversion column
			// under a sheet name so later formulas, including the mass row, can refer to it by
			// name.
			double dConversion = CoreUnitDatabase.Convert(QUnitCategoryID.GasFlowRate, quFGFlow.ID, QUnitID.Mmsc_d, 1.0);
			OpexSheet.Cells[iRow, _colConversionn].Value = dConversion;
			OpexSheet.AddCustomName("Fuel_Gas_Rate_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
	
			OpexSheet.Cells[iRow, 1].Value = @"Process fluids";
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 4].Value = quCO2.Abbr + "/y";
			OpexSheet.Cells[iRow, 4].StyleName = @"unit";
			// Scales the summed CO2 rates by the year's share of peak gas production. For example,
			// a sum of 5 and a profile of 50 against a maximum of 100 gives
			// 5*0.5*1000/Fuel_Gas_Rate_Conversion. The IF returns 0 when the profile peaks at
			// zero, so there is no division by zero. The $ fixes the year row while the column
			// shifts when the formula is filled right.
			string sExpression = "IF(MAX(Gas_Production_Profile)=0,0,(" + sCO2sum + ")*INDEX(Gas_Production_Profile,1,"+ _dataCol1s + "$" + _yearRow.ToString() + ")*1000/Fuel_Gas_Rate_Conversion/MAX(Gas_Production_Profile))";
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], sExpression);
			OpexSheet.Cells[iRow, 6].StyleName = @"EdNo";
			// Registers the year-zero cell together with the _fieldLife columns that follow it as
			// one yearly value.
			OpexNode.CreateYearlyValue(OpexSheet, nodeCO2Em,@"ProcessFluids",@"Process fluids", QValueType.Double, iRow, 6, _fieldLife, quCO2.Abbr + "/y");

			// Fuel gas:
			iRow = iRow + 1;
			OpexSheet.Cells[iRow, 1].Value = @"Fuel gas";
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 4].Value = quCO2.Abbr + "/y";
			OpexSheet.Cells[iRow, 4].StyleName = @"unit";
			// Fuel gas is the year's own-fuel-gas profile value multiplied by the fixed factor
			// 1.1.
			sExpression = "INDEX(OwnFuelGas_Profile,1," + _dataCol1s + "$" + _yearRow.ToString() + ")*1.1";
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], sExpression);
			OpexSheet.Cells[iRow, 6].StyleName = @"EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeCO2Em,@"FuelGas",@"Fuel gas", QValueType.Double, iRow, 6, _fieldLife, quCO2.Abbr + "/y");

			// Diesel fuel:
			iRow = iRow + 1;

			QUnit quDieselFlow = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.OilFlowRate).DefaultQUnit;
			// Factor from the default oil-flow unit to barrels per day, named so the diesel
			// formula can use it.
			double dConversionDSDiesel = CoreUnitDatabase.Convert(QUnitCategoryID.OilFlowRate, quDieselFlow.ID, QUnitID.BarrelPerDay, 1.0);
			OpexSheet.Cells[iRow, _colConversionn].Value = dConversionDSDiesel;
			OpexSheet.AddCustomName("DSDiesel_Rate_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

			OpexSheet.Cells[iRow, 1].Value = @"Diesel fuel";
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 4].Value = quCO2.Abbr + "/y";
			OpexSheet.Cells[iRow, 4].StyleName = @"unit";
			// The fixed constants stay as written. Multiplying by DSDiesel_Rate_Conversion and
			// dividing by Fuel_Gas_Rate_Conversion puts diesel in the same unit label as the other
			// rows.
			sExpression = "INDEX(DieselFuel_Profile,1,"+ _dataCol1s + "$" + _yearRow.ToString() + ")/6.2898*0.87*61281.0/1e3*DSDiesel_Rate_Conversion/Fuel_Gas_Rate_Conversion";
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], sExpression);
			OpexSheet.Cells[iRow, 6].StyleName = @"EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeCO2Em,@"DieselFuel",@"Diesel fuel", QValueType.Double, iRow, 6, _fieldLife, quCO2.Abbr + "/y");

			// Flare load:
			iRow = iRow + 1;
			OpexSheet.Cells[iRow, 1].Value = @"Flare load";
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 4].Value = quCO2.Abbr + "/y";
			OpexSheet.Cells[iRow, 4].StyleName = @"unit";
			// Same shape as the process-fluids formula, but driven by the summed flare rates.
			sExpression = "IF(MAX(Gas_Production_Profile)=0,0,(" + sFlareRatesum + ")*INDEX(Gas_Production_Profile,1,"+ _dataCol1s + "$" + _yearRow.ToString() + ")*1000/Fuel_Gas_Rate_Conversion/MAX(Gas_Production_Profile))";
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], sExpression);
			OpexSheet.Cells[iRow, 6].StyleName = @"EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeCO2Em,@"FlareLoad",@"Flare load", QValueType.Double, iRow, 6, _fieldLife, quCO2.Abbr + "/y");

			// Source 1 name and value:
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			// The name is a string formula, so the label cell holds an editable default that is
			// registered below as a String value.
			SetSpreadFormula(OpexSheet.Cells[iRow, 1], @"""Other CO2 emissions source 1""");
			OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
			OpexSheet.Cells[iRow, 1].StyleName = @"EdH1";
			OpexSheet.Cells[iRow, 2].StyleName = @"EdH2";
			OpexSheet.Cells[iRow, 3].StyleName = @"EdH3";
			OpexNode.CreateValue(OpexSheet, nodeCO2Em, "OtherSource1","Other source 1 name", QValueType.String, iRow, 1);
			OpexSheet.Cells[iRow, 4].Value = quCO2.Abbr + "/yr";
			OpexSheet.Cells[iRow, 4].StyleName = @"unit";
			// Other-source loads default to 0 in every year once filled.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
			OpexSheet.Cells[iRow, 6].StyleName = @"EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeCO2Em, "Source1","Other source 1 load", QValueType.Double, iRow, 6, _fieldLife, quCO2.Abbr + "/yr");

			// Source 2 name and value:
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			SetSpreadFormula(OpexSheet.Cells[iRow, 1], @"""Other CO2 emissions source 2""");
			OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
			OpexSheet.Cells[iRow, 1].StyleName = @"EdH1";
			OpexSheet.Cells[iRow, 2].StyleName = @"EdH2";
			OpexSheet.Cells[iRow, 3].StyleName = @"EdH3";
			OpexNode.CreateValue(OpexSheet, nodeCO2Em, "OtherSource2","Other source 2 name", QValueType.String, iRow, 1);
			OpexSheet.Cells[iRow, 4].Value = quCO2.Abbr + "/yr";
			OpexSheet.Cells[iRow, 4].StyleName = @"unit";
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
			OpexSheet.Cells[iRow, 6].StyleName = @"EdNo";
			OpexNode.CreateYearlyValue(OpexSheet, nodeCO2Em, "Source2","Other source 2 load", QValueType.Double, iRow, 6, _fieldLife, quCO2.Abbr + "/yr");
			// Copies the six emission rows, from process fluids (iRow-5) down to source 2 (iRow),
			// from column 6 across the remaining _fieldLife-1 year columns.
			OpexSheet.FillRange(iRow - 5, 6, 6, 1, _fieldLife - 1, FillDirection.Right);

			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7f;

			// Total CO2 production
			iRow = iRow + 1;
			OpexSheet.Cells[iRow, 1].Text = "Total volume CO2 released";
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 4].Value = quCO2.Abbr + "/y";
			OpexSheet.Cells[iRow, 4].StyleName = @"unit";
			// A1 row numbers are one higher than the zero-based iRow. With the total on row index
			// 20, the range covers A1 rows 14 to 19, which are indexes 13 to 18: the six emission
			// rows, skipping the spacer.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], "SUM(" + _dataCol1s + (iRow - 6).ToString() + ":" + _dataCol1s + (iRow - 1).ToString() + ")");
			OpexSheet.Cells[iRow, 6].StyleName = @"LcNo";
			
			QUnit quWeight = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Mass).DefaultQUnit;
			// Factor from the default mass unit to kilograms, placed on the volume row's
			// conversion cell and named CO2_WeightConversion.
			double dConversionWeight = CoreUnitDatabase.Convert(QUnitCategoryID.Mass, quWeight.ID, QUnitID.Kilogram, 1.0);
			OpexSheet.Cells[iRow, _colConversionn].Value = dConversionWeight;
			OpexSheet.AddCustomName("CO2_WeightConversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
			
			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Total mass CO2 released";
			OpexSheet.Cells[iRow, 4].Value = quWeight.Abbr + "/yr";
			OpexSheet.Cells[iRow, 4].StyleName = @"unit";
			// The A1 reference iRow points at index iRow-1, the volume row just above. The fixed
			// constants turn volume into mass, and the two named factors adapt the result to the
			// default units.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + iRow.ToString() + "*1000/379.48/2.20462*44.01/1000/CO2_WeightConversion*Fuel_Gas_Rate_Conversion");
			OpexSheet.Cells[iRow, 6].StyleName = @"LcNo";
			// Kept so code elsewhere can reference the yearly CO2 mass row.
			_rowCO2Emissions = iRow;
			// Fills both the volume and the mass rows across the years.
			OpexSheet.FillRange(iRow - 1, 6, 2, 1, _fieldLife - 1, FillDirection.Right);

			// CO2 tax
			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7f;

			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Include CO2 tax in OPEX";
			// The checkbox takes its initial state from the sheet name _CO2TaxPaid.
			SetSpreadFormula(OpexSheet.Cells[iRow, 3], "_CO2TaxPaid");
			OpexSheet.Cells[iRow, 3].StyleName = @"EYesNoCheck";
			OpexNode.CreateValue(OpexSheet, nodeCO2Em, "IncludeCO2Tax","Include CO2 tax in OPEX", QValueType.Bool, iRow, 3);
			// Absolute column reference to the checkbox column, used by the yearly tax formula.
			string colFlag = "$" + GetColLetter(3) + "$";

			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "CO2 tax";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr&\"/" + quWeight.Abbr +"\"");
			OpexSheet.Cells[iRow, 4].StyleName = @"unit";
			// The tax rate is scaled by the same weight factor so it matches the Curr-per-unit
			// label.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_CO2TaxRate*CO2_WeightConversion");
			OpexSheet.Cells[iRow, 5].StyleName = @"EdNo2dp";
			OpexNode.CreateValue(OpexSheet, nodeCO2Em, "CO2Tax","CO2 tax", QValueType.Double, iRow, 5, GetCurrencyPerUnit(quWeight.Abbr));

			iRow = iRow + 1;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Total CO2 tax";
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = @"unit";
			// Column 5 totals the _fieldLife year cells, columns 6 through _fieldLife+5.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
			OpexSheet.Cells[iRow, 5].StyleName = @"LcCur";
			// Rows are include (index iRow-2), rate (iRow-1) and total (iRow). In A1 form, iRow-1
			// is the checkbox, iRow is the rate cell via _dataColns, and iRow-3 is the CO2 mass
			// row. The yearly tax is 0 when the box is false; otherwise it is rate times mass,
			// rounded to the nearest thousand.
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("IF(" + colFlag + (iRow - 1).ToString() + "=false,0," + _dataColns + iRow.ToString() + "*" + _dataCol1s + (iRow - 3).ToString() + ")", -3));
			OpexSheet.Cells[iRow, 6].StyleName = @"LcCur";
			OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

			iRow = iRow + 1;

			// Stores the row after the section in column 1 of the start row.
			OpexSheet.Cells[iStart, 1].Tag = iRow;
		}

		/// <summary>
		/// Builds the leases block, which always has exactly 20 lease rows plus a total row, and
		/// leaves iRow after it.
		/// </summary>
		private void Leases(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
		{
			string sLeaseCostSumExpr = "";

			iRow = iRow + 1;
			int iStart = iRow;
			_rowLSStart = iRow;
			DefineColumnWidths(iRow, 9);
			iRow = iRow + 1;
			OpexSheet.Cells[iRow, 0].Text = "Leases";
			OpexSheet.Cells[iRow, 0].StyleName = @"LcTxtBold";
			OpexNode nodeLeases = OpexNode.Create(nodeParent, @"Leases", @"Leases");
			iRow = iRow + 1;
			OpexSheet.Rows[iRow].Height = 7f;
			InsertYears(ref iRow);
			// Each row gets an editable name and yearly cost cells starting at 0, and the cost row
			// is filled across the field life.
			for (int i = 1; i <= 20; i++)
			{
				iRow = iRow + 1;
				SetSpreadFormula(OpexSheet.Cells[iRow, 1], "\"Lease cost " + i.ToString() + "\"");
				OpexNode.CreateValue(OpexSheet, nodeLeases, "Lease" + i.ToString() + "Name", "Lease " + i.ToString() + " name", QValueType.String, iRow, 1);
				OpexSheet.Cells[iRow, 1].ColumnSpan = 3;
				_opexSheet.Cells[iRow, 1].StyleName = @"EdH1";
				_opexSheet.Cells[iRow, 2].StyleName = @"EdH2";
				_opexSheet.Cells[iRow, 3].StyleName = @"EdH3";
				_opexSheet.Cells[iRow, 4].StyleName = @"EdH4";
				SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
				OpexSheet.Cells[iRow, 4].StyleName = @"unit";
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
				OpexSheet.Cells[iRow, 6].StyleName = @"EdCur";
				OpexNode.CreateYearlyValue(OpexSheet, nodeLeases, string.Format(@"Lease{0}Cost", i.ToString()), string.Format(@"Lease {0} cost", i.ToString()), QValueType.Double, iRow, 6, _fieldLife, GetCurrency());
				OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

				// Per-lease lifetime total across the year columns, rounded to thousands.
				SetSpreadFormula(OpexSheet.Cells[iRow, 5], SpreadHelper.Round("SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")", -3));
				OpexSheet.Cells[iRow, 5].StyleName = @"LcCur";
				// A1 row iRow+1 is the current lease row. The row is absolute and the column
				// relative, so the total formula shifts per year when filled. The leading "+"
				// makes the expression a unary-plus chain such as "+X$10+X$11…".
				sLeaseCostSumExpr = sLeaseCostSumExpr + "+" + _dataCol1s + "$" + (iRow + 1).ToString();
			}

			iRow = iRow + 1;
			_rowLeasesTotal = iRow;
			OpexSheet.Cells[iRow, 1].Text = "Total lease cost";
			ShowHeaderText(iRow);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = @"unit";

			// An empty expression falls back to a plain 0 rather than an invalid formula.
			if (sLeaseCostSumExpr.Length == 0)
			{
				OpexSheet.Cells[iRow, 6].Value = 0;
			}
			else
			{
				SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(sLeaseCostSumExpr, -3));
			}
			
			OpexSheet.Cells[iRow, 6].StyleName = @"LcCur";
			OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
			// Lifetime total of the yearly lease totals, rounded to thousands.
			SetSpreadFormula(OpexSheet.Cells[iRow, 5], SpreadHelper.Round("SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")", -3));
			OpexSheet.Cells[iRow, 5].StyleName = @"LcCur";

			iRow = iRow + 1;
			OpexSheet.Cells[iStart, 1].Tag = iRow;
		}

		/// <summary>
		/// Wraps a formula text in IF(x=0,0,ROUND(x,0-INT(LOG(x,10))+n-1)). For x = 12345 and n =
		/// 3, LOG gives 4.09, INT gives 4, and the digits become 0-4+3-1 = -2, so the result is
		/// 12300. The zero guard keeps LOG off zero. The argument text appears three times, so it
		/// is evaluated three times.
		/// </summary>
		private string ConvertToSigFigs(string originalArgument, int significantFigures)
		{
			//originalArgument should either be: 1) a valid cell reference followed by a line feed
			//or 2) a valid Excel calculation, formula or function followed by line feed
			//E.g.
			//		C33
			//	or;	Age of First Oil!$B$2
			//	or;	suncalc_staffin!e94
			//	or; IF(SUM($B$28:$B$35)>0, $C$33*SUM($B$28:$B$35),0)
			//	or;	IF(TDS!$B$42="no","n/a",TDS!$B$42)
			//NB do not input any extra white space!

			StringBuilder orderOfMagnitude = new StringBuilder("0-INT(LOG(");
			orderOfMagnitude.Append(originalArgument);
			orderOfMagnitude.Append(",10))");
			orderOfMagnitude.Append("+");
			orderOfMagnitude.Append(
				significantFigures.ToString(CultureInfo.InvariantCulture).Trim());
			orderOfMagnitude.Append("-1");

			StringBuilder sigFigCalc = new StringBuilder("IF(");
			sigFigCalc.Append(originalArgument);
			sigFigCalc.Append("=0,0,ROUND(");
			sigFigCalc.Append(originalArgument);
			sigFigCalc.Append(",");
			sigFigCalc.Append(orderOfMagnitude.ToString());
			sigFigCalc.Append("))");

			return sigFigCalc.ToString();
		}

		/// <summary>
		/// Sets fixed widths for columns 0–3 and 5 and gives 75 to column 6 and every column after
		/// it; column 4 is not set.
		/// </summary>
		void SizeColumns(SheetView OpexSheet)
		{
			OpexSheet.Columns[0].Width = 30f;
			OpexSheet.Columns[1].Width = 20f;
			OpexSheet.Columns[2].Width = 5f;
			OpexSheet.Columns[3].Width = 175f;
			OpexSheet.Columns[5].Width = 100f;
			OpexSheet.Columns[6, OpexSheet.ColumnCount - 1].Width = 75f;
		}

		/// <summary>
		/// Maps a section number to a set of width Tags. Numbers outside 0–9 write nothing, and
		/// cases 4–7 pass _PageSize as the first width.
		/// </summary>
		private void DefineColumnWidths(int iRow, int nSection)
		{
			switch (nSection)
			{
				default:
					break;
				case 1:
					SetColumnWidths(iRow, 80, 80, 80, 75);
					break;
				case 2:
					SetColumnWidths(iRow, 20, 5, 175, 75);
					break;
				case 3:
					SetColumnWidths(iRow, 20, 120, 100, 75);
					break;
				case 4:
					SetColumnWidths(iRow, _PageSize, 110, 110, 75);
					break;
				case 5:
					SetColumnWidths(iRow, _PageSize, 80, 140, 75);
					break;
				case 6:
					SetColumnWidths(iRow, _PageSize, 120, 120, 75);
					break;
				case 7:
					SetColumnWidths(iRow, _PageSize, 160, 60, 75);
					break;
				case 8:
					SetColumnWidths(iRow, 140, 60, 60, 75);
					break;
				case 9:
					SetColumnWidths(iRow, 140, 60, 60, 75);
					break;
				case 0:
					SetColumnWidths(iRow, 20, 5, 175, 75);
					break;
			}
		}

		/// <summary>
		/// Only records the widths as Tags on row iRow+1, columns 1–4; no column is resized here.
		/// </summary>
		private void SetColumnWidths(int iRow, int nColWidth1, int nColWidth2, int nColWidth3, int nColUnitsWidth)
		{
			_opexSheet.Cells[iRow + 1, 1].Tag = nColWidth1;
			_opexSheet.Cells[iRow + 1, 2].Tag = nColWidth2;
			_opexSheet.Cells[iRow + 1, 3].Tag = nColWidth3;
			_opexSheet.Cells[iRow + 1, 4].Tag = nColUnitsWidth;
		}

		/// <summary>
		/// Keeps a running row count per page. If the count plus CheckSectionSize exceeds
		/// _PageSize, a break marker goes in column 2 of iRow and the count restarts at
		/// SectionSize. With _PageSize 50, a count of 45 and a size of 8, 53 &gt; 50 triggers a
		/// break and the count becomes 8.
		/// </summary>
		private void InsertPageBreak(ref int PageRowCount, int iRow, int SectionSize, int CheckSectionSize)
		{
			if (PageRowCount + CheckSectionSize > _PageSize)
			{
				OpexSheet.Cells[iRow, 2].Tag = 1;
				PageRowCount = SectionSize;
			}
			else
				PageRowCount = PageRowCount + SectionSize;
		}

		/// <summary>
		/// Checks the fit using the same size that is added.
		/// </summary>
		private void InsertPageBreak(ref int PageRowCount, int iRow, int SectionSize)
		{
			InsertPageBreak(ref PageRowCount, iRow, SectionSize, SectionSize);
		}
		#endregion

		#region public properties
		/// <summary>
		/// Returns the name of the sheet
		/// </summary>
		public override string SheetName
		{
			get
			{
				return "LNG regas onshore";
			}
		}

		/// <summary>Collection of Report items, which define the SectionID and SheetID for pagination</summary>
		public override OpexReportTuple[] ReportSections
		{
			// Builds a new nine-entry array on each call. The order lists summary first and leases
			// last, and each title is paired with its section type.
			get
			{
				OpexReportTuple[] sec = new OpexReportTuple[] 
				{
					new OpexReportTuple(ReportItems.Summary, OpexReportSectionType.OverallSummary),
					new OpexReportTuple(ReportItems.OperatingPersonnel, OpexReportSectionType.OperatingPersonnel),
					new OpexReportTuple(ReportItems.InspectionAndMaintenance, OpexReportSectionType.InspectionAndMaintenance),
					new OpexReportTuple(ReportItems.LogisticsAndConsumables, OpexReportSectionType.LogisticsAndConsumables),
					new OpexReportTuple(ReportItems.Insurance, OpexReportSectionType.Insurance),
					new OpexReportTuple(ReportItems.FieldProject, OpexReportSectionType.FieldProject),
					new OpexReportTuple(ReportItems.Tariffs, OpexReportSectionType.Tariffs),
					new OpexReportTuple(ReportItems.CO2Emissions, OpexReportSectionType.CO2Emissions),
					new OpexReportTuple(ReportItems.Leases, OpexReportSectionType.Leases)
				};
				return sec;
			}
		}

		/// <summary>The points at which a new page should be inserted.</summary>
		public override int PaginationYearsPerPage
		{
			// Ten years of columns per report page.
			get { return 10; }
		}

		/// <summary>
		/// Report titles used as the first item of each ReportSections entry.
		/// </summary>
		private static class ReportItems
		{
			public const string Summary = "OPEX LNG regasification summary";
			public const string OperatingPersonnel = "OPEX LNG regasification operating personnel";
			public const string InspectionAndMaintenance = "OPEX LNG regasification inspection and maintenance";
			public const string LogisticsAndConsumables = "OPEX LNG regasification logistics and consumables";
			public const string Insurance = "OPEX LNG regasification insurance";
			public const string FieldProject = "OPEX LNG regasification field / project";
			public const string Tariffs = "OPEX LNG regasification tariffs";
			public const string CO2Emissions = "OPEX LNG regasification CO2 emissions";
			public const string Leases = "OPEX LNG regasification leases";
		}
		#endregion
	}
}
