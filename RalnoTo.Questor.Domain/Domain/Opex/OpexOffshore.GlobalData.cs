/*
 * Lays out the input section of the offshore opex spreadsheet. Project values from _qFDL, per-year
 * profiles, and cost and technical items from the database readers go into labelled rows, and most
 * value cells get a sheet-level custom name so later formulas work by name. GetOpexData walks down
 * the sheet with the ref cursor iRow, leaving a blank row between sections. It then hands the
 * cursor to the component section builders, resizes the sheet from the component counts, derives
 * the conversion column and calls OpexCalculation. It also fills _chemicalInjectionData and ends
 * by storing row indices and counts as Tags in fixed cells.
 */
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using RalnoTo.Questor.Core;
using static RalnoTo.Questor.Core.CoreUnitDatabase;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.QuestorShared;
using RalnoTo.Questor.QuestorShared.ChemicalInjection;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
namespace RalnoTo.Questor.Domain.Opex
{
	public sealed partial class OpexOffshore : OpexBase
	{
		/// <summary>
		/// Builds the input section of the offshore opex sheet row by row, registering a
		/// sheet-level custom name for each input cell so later formulas can refer to it by name.
		/// iRow is advanced past every row written, so on return it points just past the last row
		/// used, including the rows added by the component sections and OpexCalculation.
		/// </summary>
		protected override void GetOpexData(ref SheetView OpexSheet, ref int iRow)
		{
			// The row count is set before any styling so that the background style below covers
			// the whole working area; it is enlarged again once the component counts are known.
			SetMaximumRow(WhatAreEnoughRows);
			// _fieldLife is a class field, not a local. Besides sizing the columns it bounds every
			// year loop in this method, sets the width of each named year range (columns 6 to
			// _fieldLife+5), feeds the conversion column computed near the end, and is stored as
			// the Tag of cell (20,0). Reading it before the first StyleName call lets the
			// background style cover every column the year rows will need.
			_fieldLife = _qFDL["FieldLife"].ToInt();
			// Year columns start at column 6, so the sheet needs field life plus 6 columns plus
			// one spare; eleven columns is the floor so that tables which use columns up to 10
			// (vessel data, insurance) always fit. Example: a 20 year field gives 27 columns, and
			// a 3 year field still gets 11.
			if (_fieldLife + 6 + 1 > 11)
			{
				// The width is set through the _opexSheet field, while every other write in this
				// method goes through the OpexSheet parameter. The background range on the next
				// statement reads OpexSheet.ColumnCount, so it spans the new width when both refer
				// to the same sheet. The CustomNameElement row and the Tag block at the end also
				// write through _opexSheet.
				_opexSheet.ColumnCount = _fieldLife + 6 + 1;
			}
			else
			{
				_opexSheet.ColumnCount = 11;
			}
			// The background style is applied to the full grid first; every later StyleName
			// assignment overrides it cell by cell.
			OpexSheet.Cells[0, 0, OpexSheet.RowCount - 1, OpexSheet.ColumnCount - 1].StyleName = "MainBackground";
			// Every section opens with a bold title in column 0. Each data row then puts its label
			// in column 1, its unit in column 2 and a single value in column 3. Rows that carry
			// one value per year use columns 6 onward instead. Later sections with several values
			// per row, such as vessels, wells and insurance, spread them across columns 3 to 10
			// under a header row.
			OpexSheet.Cells[iRow, 0].Text = "General";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Project name";
			OpexSheet.Cells[iRow, 2].Text = "";
			// The project name is written as plain text, not through SetSpreadFormula, and it gets
			// no custom name. No formula built by this class can refer to it, and it is display
			// only.
			OpexSheet.Cells[iRow, 3].Text = _qFDL["ProjectName"].ToString();
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Distance to air base";
			OpexSheet.Cells[iRow, 2].Text = "km";
			// Both the air base and boat base distances are seeded from the same
			// DistanceToInfrastructure value. They are written as separate editable cells with
			// their own names so either can be changed on its own in the sheet.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _qFDL["DistanceToInfrastructure"].ToDouble(1010uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			// The string returned by Cell.ToString() is passed as the definition of the custom
			// name, so the name refers to the cell itself rather than to a copy of its value. When
			// a user edits this cell, every formula that uses _Distance_To_Air_Base picks up the
			// new value on recalculation. Every AddCustomName call in this method uses the same
			// pattern.
			OpexSheet.AddCustomName("_Distance_To_Air_Base", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Distance to boat base";
			OpexSheet.Cells[iRow, 2].Text = "km";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _qFDL["DistanceToInfrastructure"].ToDouble(1010uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Distance_To_Boat_Base", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Onstream days";
			OpexSheet.Cells[iRow, 2].Text = "days";
			// Onstream days is read as an integer but kept as a double, because it is the divisor
			// in the water injection scaling further down. A value of zero there yields an
			// infinite or NaN scale for plateau years.
			double num = _qFDL["OnstreamDays"].ToInt();
			// Numbers are turned into text with InvariantCulture before being handed to
			// SetSpreadFormula. This keeps the decimal separator a dot, so a value such as 0.85
			// stays a valid formula literal on machines whose culture writes decimals with a
			// comma. Every numeric write in this method follows the same rule, except the helideck
			// count, which is an integer.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], num.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("Onstream_Days", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Design factor";
			OpexSheet.Cells[iRow, 2].Text = "";
			// The design factor comes from ProductionProfileHelper.DesignFactor applied to
			// _profile. It is written with the two-decimal style EdNo2dp, unlike the whole-number
			// EdNo style used for the distances and onstream days above. This method only writes
			// it; the formulas that read it through _DesignFactor are not built here.
			double num2 = ProductionProfileHelper.DesignFactor(_profile);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], num2.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("_DesignFactor", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Field life";
			OpexSheet.Cells[iRow, 2].Text = "years";
			// Field life is read again here even though it was read at the top of the method; both
			// reads use the same key, so the column count and the year loop agree.
			_fieldLife = _qFDL["FieldLife"].ToInt();
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _fieldLife.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "LcNo";
			OpexSheet.AddCustomName("Field_Life", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			// num3 is the zero-based count of years before plateau. It is used twice: plus one for
			// the Plateau year cell, and as is for the loop bound that decides which years ramp
			// the water injection profile. Changing how it is read affects both places.
			int num3 = _qFDL["ActualYearsToPlateau"].ToInt();
			// The plateau year is written one-based: a value of 2 years to plateau puts the
			// plateau in year 3. The zero-based count num3 itself is kept for the injection loop
			// below.
			string pValue = (num3 + 1).ToString(CultureInfo.InvariantCulture);
			// The new CustomNameElement is not kept in a variable, so any effect comes from its
			// constructor. It receives the sheet, row, label, unit text, value, style and name in
			// the same order the hand-written rows use for Cells[iRow,1], Cells[iRow,2],
			// Cells[iRow,3], StyleName and AddCustomName.
			new CustomNameElement(_opexSheet, iRow, "Plateau year", string.Empty, pValue, "EdNo", "_PlateauYear");
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Water depth";
			OpexSheet.Cells[iRow, 2].Text = "m";
			double num4 = _qFDL["WaterDepth"].ToDouble(1000uL);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], num4.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("WaterDepth", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Saleable gas percentage";
			OpexSheet.Cells[iRow, 2].Text = "%";
			// SalesGasFactor.Calculate returns the saleable share of gas for the profile, and the
			// product with 100 stores it as a percentage. For example, a factor of 0.85 is written
			// as 85 under the % unit. Formulas that read SalesGasPct must divide by 100 again to
			// get a fraction.
			double num5 = SalesGasFactor.Calculate(_profile) * 100.0;
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], num5.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("SalesGasPct", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Reporting currency";
			OpexSheet.Cells[iRow, 2].Text = "";
			// Currency is taken from the offshore cost database when the OffOn property is true,
			// and from the onshore one otherwise. The Curr name is then concatenated into the unit
			// labels of later rows.
			OpexSheet.Cells[iRow, 3].Text = ((!_profile.Properties["OffOn"].ToBoolean()) ? JetDBReader.CostOnshore.GetCurrencySymbol() : JetDBReader.Cost.GetCurrencySymbol());
			OpexSheet.Cells[iRow, 3].StyleName = "EdText";
			OpexSheet.AddCustomName("Curr", OpexSheet.Cells[iRow, 3].ToString());
			// The Curr name defined just above holds the currency symbol as text. Later unit cells
			// such as Curr & "/yr" are formulas that join that text, so changing the symbol in
			// this one cell relabels every currency unit in the sheet. The += 2 leaves a blank row
			// before the next section, a gap repeated between all sections.
			iRow += 2;
			OpexSheet.Cells[iRow, 0].Text = "Profiles";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
			iRow++;
			// _yearRow is one-based (iRow + 1) because it is spliced into A1-style formulas as an
			// absolute row, such as "G$12", while iRow is a zero-based spreadsheet index.
			_yearRow = iRow + 1;
			OpexSheet.Cells[iRow, 1].Text = "Year";
			OpexSheet.Cells[iRow, 2].Text = "";
			// Year numbers 1..fieldLife go in columns 6 .. fieldLife+5; every profile row below
			// uses the same span so named ranges line up column for column.
			for (int i = 0; i < _fieldLife; i++)
			{
				// Year cells get plain integer Values, not formulas. Later formulas such as
				// INDEX(Year, 1, G$12) read these numbers as both year labels and positions. The
				// row must therefore hold 1, 2, 3 and so on in order from column 6, without gaps.
				OpexSheet.Cells[iRow, i + 6].Value = i + 1;
			}
			// The Year range is a single row that is _fieldLife columns wide. Every profile name
			// below spans exactly the same columns, which keeps INDEX(name, 1, n) pointing at year
			// n in each of them. A 20 year field gives ranges over columns 6 to 25.
			OpexSheet.AddCustomName("Year", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Oil production profile";
			OpexSheet.Cells[iRow, 2].Text = "MMbbl/yr";
			// The profile arrays must hold at least fieldLife entries; a shorter array throws
			// IndexOutOfRange in these loops.
			double[] array = (double[])_qFDL["OilProfile"].ToArray(37060uL);
			for (int j = 0; j < _fieldLife; j++)
			{
				// Each year value is written as a formula made of one number, not as a Value. That
				// keeps the profile cells in the same form as the database inputs, and a user can
				// overwrite them with a formula.
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, j + 6], array[j].ToString(CultureInfo.InvariantCulture));
				OpexSheet.Cells[iRow, j + 6].StyleName = "LcNo2dp";
			}
			OpexSheet.AddCustomName("Oil_Production_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Gas production profile";
			OpexSheet.Cells[iRow, 2].Text = "Bscf/yr";
			// The gas profile uses its own conversion argument, and the produced water profile
			// below reuses the oil one. The unit labels in column 2 come from literal text, so
			// they must be kept in step with these arguments by hand.
			double[] array2 = (double[])_qFDL["GasProfile"].ToArray(41100uL);
			for (int k = 0; k < _fieldLife; k++)
			{
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, k + 6], array2[k].ToString(CultureInfo.InvariantCulture));
				OpexSheet.Cells[iRow, k + 6].StyleName = "LcNo2dp";
			}
			OpexSheet.AddCustomName("Gas_Production_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Water production profile";
			OpexSheet.Cells[iRow, 2].Text = "MMbbl/yr";
			// Produced water is read from the ProducedWaterProfile key. Like the oil and gas
			// arrays it is indexed for every year up to _fieldLife. It is written to the sheet
			// only and takes no part in the water injection calculation below.
			double[] array3 = (double[])_qFDL["ProducedWaterProfile"].ToArray(37060uL);
			for (int l = 0; l < _fieldLife; l++)
			{
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, l + 6], array3[l].ToString(CultureInfo.InvariantCulture));
				OpexSheet.Cells[iRow, l + 6].StyleName = "LcNo2dp";
			}
			OpexSheet.AddCustomName("Water_Production_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Water injection profile";
			OpexSheet.Cells[iRow, 2].Text = "Mbbl/day";
			// Water injection is a design rate. For oil-led fields it is scaled by the oil peak
			// rate over the design oil rate, and for gas-led fields it is used as is.
			double num6 = _qFDL["WaterInjectionRate"].ToDouble(17160uL);
			double num7 = 0.0;
			// The denominator defaults to 1 so the year factor below stays finite when the main
			// product is not oil, although it is only used for oil.
			double num8 = 1.0;
			// The same flag governs both the base rate chosen here and the pre-plateau ramp in the
			// loop below. An oil-led field is therefore scaled and ramped, and a gas-led field
			// gets the flat design rate in every year. The fuel gas rate section reads MainProduct
			// again on its own.
			bool flag = _qFDL["MainProduct"].ToBoolean();
			if (flag)
			{
				// For oil-led fields num8 takes the oil peak rate. It is also the denominator of
				// the ramp factor in the loop, so a peak rate of zero gives an infinite or NaN
				// factor in the years before plateau. When the peak rate is positive, the ramp
				// reaches 1 in a year whose daily oil equals the peak.
				num8 = _qFDL["OilPeakRate"].ToDouble(37040uL);
				double num9 = _qFDL["OilProductionDesignRate"].ToDouble(17160uL);
				// A zero or negative design rate makes the injection rate zero instead of dividing
				// by it.
				if (num9 > 0.0)
				{
					// Example: with a peak rate of 40, an injection design of 60 and an oil design
					// of 50, the base injection rate is 40 * (60 / 50) = 48.
					num7 = num8 * (num6 / num9);
				}
				else
				{
					num7 = 0.0;
				}
			}
			else
			{
				num7 = num6;
			}
			// m is zero-based, so m < num3 covers years 1 to num3. With num3 = 2, years 1 and 2
			// ramp, and year 3, the value written to _PlateauYear, is the first to use the full
			// rate. A num3 of zero or less means no year ramps.
			for (int m = 0; m < _fieldLife; m++)
			{
				double num10 = 1.0;
				// Before plateau on an oil field, injection ramps with oil output. The yearly oil
				// volume is divided by onstream days, times 1000, to give a daily rate, which is
				// then compared with the peak. Example: 7.3 MMbbl over 365 days is 20 Mbbl/d, and
				// against a 40 peak that gives a factor of 0.5. From plateau on, and for gas
				// fields, the factor stays 1.
				if (flag && m < num3)
				{
					num10 = array[m] / num * 1000.0 / num8;
				}
				// The written injection rate is the base rate times the year factor. Carrying on
				// the earlier example, a base of 48 and a ramp factor of 0.5 give 24 in that year,
				// while every year from plateau on gets 48.
				double num11 = num7 * num10;
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, m + 6], num11.ToString(CultureInfo.InvariantCulture));
				OpexSheet.Cells[iRow, m + 6].StyleName = "LcNo2dp";
			}
			OpexSheet.AddCustomName("Water_Injection_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Gas injection profile";
			OpexSheet.Cells[iRow, 2].Text = "Bcf/yr";
			// This row is filled from GasProfile with the same per-year values as the gas
			// production row, in Bscf/yr.
			double[] array4 = (double[])_qFDL["GasProfile"].ToArray(41100uL);
			for (int n = 0; n < _fieldLife; n++)
			{
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, n + 6], array4[n].ToString(CultureInfo.InvariantCulture));
				OpexSheet.Cells[iRow, n + 6].StyleName = "LcNo2dp";
			}
			OpexSheet.AddCustomName("Gas_Injection_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString());
			// The pre-increment inside the index moves iRow to the next row before the label is
			// written. The gas injection row and this one are therefore adjacent, with no blank
			// row between them. The label is stored through Value rather than Text, and it is
			// shown the same way.
			OpexSheet.Cells[++iRow, 1].Value = "Years to max WI pressure";
			OpexSheet.Cells[iRow, 2].Text = "Years";
			// arg is the first-year column with an absolute row, such as "G$12", so FillRange
			// shifts the column per year but keeps pointing at the Year row.
			string arg = string.Format("{0}${1}", _dataCol1s, _yearRow);
			// Year holds 1, 2, 3 and so on in order, so INDEX(Year, 1, n) returns n itself. With
			// arg pointing at the Year cell above a given column, this expression gives the
			// current column's year number in each filled copy.
			string dataToInsert = "INDEX(Year, 1, " + arg + ")";
			// A year cell shows its year number when that year's oil equals the peak oil, and 0
			// otherwise, so MAX over the row gives the last peak year. If the oil profile is flat
			// at zero, every year matches.
			string dataToInsert2 = "IF(INDEX(Oil_Production_Profile, 1, " + arg + ") = MAX(Oil_Production_Profile), " + dataToInsert + ", 0)";
			// Only the first year column receives the formula text. The FillRange call below
			// writes the remaining columns by copying it rightward. A change to the formula must
			// be made here once, and it then reaches every year through the fill.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], dataToInsert2);
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo2dp";
			// Copies the first-year formula across the remaining fieldLife-1 year columns with
			// relative column references. For a 1-year field the count is zero.
			OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
			// Naming the whole row lets the total below take MAX over every year at once. Because
			// non-peak years show 0, MAX returns the last year whose oil equals the peak. For oil
			// of 2, 5, 5, 3, years 2 and 3 show 2 and 3, and MAX gives 3.
			OpexSheet.AddCustomName("Years_toMax_WIPressure", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString());
			// The years to max pressure blend the last peak year (3/4) with field life (1/4),
			// rounded down. Example: a peak in year 4 and a 20 year life give INT(3 + 5) = 8.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], SpreadHelper.RoundDown("MAX(Years_toMax_WIPressure)*3/4+MAX(Year)/4", 0));
			// The total gets its own name so that the pressure profile formula below can compare
			// each year against it. It is also used inside the ramp divisor of that formula.
			OpexSheet.AddCustomName("Total_Years_toMax_WIPressure", OpexSheet.Cells[iRow, 3].ToString());
			OpexSheet.Cells[++iRow, 1].Value = "Starting WI pressure index";
			// The start index of 70 and the decline factor of 0.02 are fixed values in
			// background-styled cells rather than the editable style.
			OpexSheet.Cells[iRow, 3].Value = 70;
			OpexSheet.Cells[iRow, 3].StyleName = "MainBackground";
			// The pressure formula uses this name as its year 1 value. Changing the 70 in this
			// cell changes how steep the ramp to 100 is. With a total of 8, each ramp year adds
			// (100-70)/7, about 4.29.
			OpexSheet.AddCustomName("Starting_WIPressure_index", OpexSheet.Cells[iRow, 3].ToString());
			OpexSheet.Cells[++iRow, 1].Value = "Hyperbolic decline factor";
			OpexSheet.Cells[iRow, 3].Value = 0.02;
			OpexSheet.Cells[iRow, 3].StyleName = "MainBackground";
			// In the pressure formula the factor is applied as (1 - factor) raised to the years
			// after the total. A value of 0.02 therefore keeps 98 percent of the previous year,
			// giving 100, 98, 96.04 and so on.
			OpexSheet.AddCustomName("Hyperbolic_decline_factor", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Water Injection pressure profile";
			// The pressure index rises linearly from the start index in year 1 to 100 in year
			// Total_Years_toMax_WIPressure, then declines geometrically. MAX(...,1) keeps the ramp
			// from dividing by zero when the total is 1. Example: with a start of 70 and a total
			// of 8, year 4 gives 70 + 30*3/7, about 82.9, which rounds to 83, and year 10 gives
			// 100*0.98^2, about 96.
			string dataToInsert3 = "IF(" + dataToInsert + "<=Total_Years_toMax_WIPressure,Starting_WIPressure_index+(100-Starting_WIPressure_index)*(" + dataToInsert + "-1)/MAX((Total_Years_toMax_WIPressure-1),1),100*(1-Hyperbolic_decline_factor)^(" + dataToInsert + "-Total_Years_toMax_WIPressure))";
			// SpreadHelper.Round with 0 digits wraps the whole IF expression. Both the ramp years
			// and the decline years are therefore whole numbers. In the earlier example 82.86
			// becomes 83 and 96.04 becomes 96.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(dataToInsert3, 0));
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo2dp";
			// The same rightward fill as for the max-pressure row copies the rounded formula to
			// the remaining year columns. Each copy reads its own year through the relative column
			// in arg, while the fixed names stay the same.
			OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
			OpexSheet.AddCustomName("WI_Pressure_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString());
			iRow += 2;
			// This header row labels the four rotation cells on the next row: two on periods and
			// two off periods. Their order in columns 3 to 6 matches the names _On1, _Off1, _On2
			// and _Off2.
			OpexSheet.Cells[iRow, 3].Text = "On 1";
			OpexSheet.Cells[iRow, 4].Text = "Off 1";
			OpexSheet.Cells[iRow, 5].Text = "On 2";
			OpexSheet.Cells[iRow, 6].Text = "Off 2";
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Rotational pattern";
			OpexSheet.Cells[iRow, 2].Text = "days";
			// Each rotation length is wrapped in MAX(1, ...) so a zero or missing database value
			// cannot leave a zero-day shift for formulas that divide by it.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], "MAX(1," + _dbTechReader.GetItem(815001uL, 6030uL).ToString(CultureInfo.InvariantCulture) + ")");
			// The EdNo style is applied to all four rotation cells in one range call. Each cell
			// still gets its own name on the lines that follow, so a formula can refer to any
			// single period.
			OpexSheet.Cells[iRow, 3, iRow, 6].StyleName = "EdNo";
			OpexSheet.AddCustomName("_On1", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "MAX(1," + _dbTechReader.GetItem(815101uL, 6030uL).ToString(CultureInfo.InvariantCulture) + ")");
			OpexSheet.AddCustomName("_Off1", OpexSheet.Cells[iRow, 4].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "MAX(1," + _dbTechReader.GetItem(815201uL, 6030uL).ToString(CultureInfo.InvariantCulture) + ")");
			OpexSheet.AddCustomName("_On2", OpexSheet.Cells[iRow, 5].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "MAX(1," + _dbTechReader.GetItem(815301uL, 6030uL).ToString(CultureInfo.InvariantCulture) + ")");
			OpexSheet.AddCustomName("_Off2", OpexSheet.Cells[iRow, 6].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Cost per man";
			// The unit cell is a formula, not text, so it always shows the current Curr symbol
			// followed by "/yr". Every currency unit label in the later sections uses the same
			// pattern with its own suffix.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr & \"/yr\"");
			// The cost per man comes from _dbCostReader, while the rotation lengths above came
			// from _dbTechReader. It is written without a MAX guard, so a zero value from the
			// database reaches the sheet unchanged.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1200301uL, 6060uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
			OpexSheet.AddCustomName("_Cost_Per_Man", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Maintenance labour rate";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr & \"/hr\"");
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1200101uL, 12020uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
			OpexSheet.AddCustomName("Maintenance_Labour_Rate", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Multiphase meters";
			OpexSheet.Cells[iRow, 2].Text = "hrs/meter";
			// Both this row and the topsides repair row below read manhour figures from
			// _dbTechReader. Their values are written as literals with EdNo style, and each is
			// named for use by the maintenance formulas built in later sections.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(804641uL, 52000uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("_MFM_hrs_per_unit", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Hrs per tonne topsides repair";
			OpexSheet.Cells[iRow, 2].Text = "hr/te";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(804611uL, 13020uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("Hrs_Per_Tonne_Topsides_Repair", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Spare % of CAPEX - topsides";
			OpexSheet.Cells[iRow, 2].Text = "";
			// Spare percentages are read with GetItem and only an item ID, unlike most rows, which
			// also pass a second argument. Each row is written with two decimals.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(800011uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("Spare_Of_CAPEX_Topsides", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			string formula;
			// Falls back to 5 when the database has no changeout interval.
			if (_dbTechReader.IsDataItemPresent(815401uL, 6060uL))
			{
				formula = _dbTechReader.GetItem(815401uL, 6060uL).ToString(CultureInfo.InvariantCulture);
			}
			else
			{
				formula = "5";
			}
			OpexSheet.Cells[iRow, 1].Text = "Rotating equip changeout interval";
			OpexSheet.Cells[iRow, 2].Text = "";
			// The interval goes through SetSpreadFormula even when it is the literal fallback "5".
			// The cell is therefore always a formula holding a number, whichever branch ran.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], formula);
			OpexSheet.Cells[iRow, 3].StyleName = "EdInterval";
			OpexSheet.AddCustomName("_Rotating_Equip_Changeout_Interval", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			string formula2;
			// Falls back to 8 when the cost database lacks the rotating equipment percentage.
			if (_dbCostReader.IsDataItemPresent(1205901uL, 0uL))
			{
				formula2 = _dbCostReader.GetItem(1205901uL).ToString(CultureInfo.InvariantCulture);
			}
			else
			{
				formula2 = "8";
			}
			OpexSheet.Cells[iRow, 1].Text = "Rotating equip (% of equip & matls)";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], formula2);
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("_Rotating_Equip_Changeout_Percentage", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			// From here the Spare % rows follow one fixed pattern: one row per facility type, each
			// read by item ID and named Spare_Of_CAPEX_ plus a type suffix. A row can be added or
			// moved without touching the others because formulas find each value by name, not by
			// position.
			OpexSheet.Cells[iRow, 1].Text = "Spare % of CAPEX - jacket";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(800111uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("Spare_Of_CAPEX_Jacket", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Spare % of CAPEX - semi-sub conversion with drilling";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(800311uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("Spare_Of_CAPEX_SemiConvDrill", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Spare % of CAPEX - semi-sub conversion with no drilling";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(800411uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("Spare_Of_CAPEX_SemiConvNoDrill", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Spare % of CAPEX - new semi-sub";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(800211uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("Spare_Of_CAPEX_SemiNew", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Spare % of CAPEX - spar";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(800811uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("Spare_Of_CAPEX_Spar", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Spare % of CAPEX - tanker conversion";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(800611uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("Spare_Of_CAPEX_TKConv", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Spare % of CAPEX - tanker new";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(800511uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("Spare_Of_CAPEX_TKNew", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Spare % of CAPEX - TLP";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(800711uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("Spare_Of_CAPEX_TLP", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Spare % of CAPEX - GBS";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(800911uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("Spare_Of_CAPEX_GBS", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Spare % of CAPEX - offshore loading";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(801011uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("Spare_Of_CAPEX_Offshore_Loading", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Spare % of CAPEX - subsea";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(801211uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("Spare_Of_CAPEX_Subsea", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Spare % of CAPEX - barge";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(800831uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("Spare_Of_CAPEX_Barge", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Spare % of CAPEX - cylindrical hull";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(801241uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("Spare_Of_CAPEX_CH", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "NHV of gas";
			OpexSheet.Cells[iRow, 2].Text = "MJ/sm3";
			// The heating value is read from _dbTechGlobal, a third reader that also supplies the
			// two fuel efficiencies and the base load demand below. The other technical items come
			// from _dbTechReader.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(618010uL, 58020uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			// The heating value and efficiency names (_f_421 to _f_424) are inputs to the gas
			// requirement formulas below, so renaming any of them breaks those formulas.
			OpexSheet.AddCustomName("_f_421", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Average fuel efficiency expressed as a fraction";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(617940uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("_f_422", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Average microturbine fuel efficiency expressed as a fraction";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(617941uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("_f_423", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Average heating medium fuel efficiency expressed as a fraction";
			OpexSheet.Cells[iRow, 2].Text = "";
			// The heating medium efficiency is the fixed literal 0.8, not a database value. It is
			// still written as an editable-styled formula, so it can be changed in the sheet like
			// the others.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], "0.8");
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("_f_424", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Gas requirement for gas turbine";
			OpexSheet.Cells[iRow, 2].Text = "scf/h/MW";
			// 3600 MJ per MW-hour is divided by the heating value per cubic foot (0.3048^3 m3 per
			// ft3) and by efficiency. Example: with 36 MJ/sm3 and 0.3 efficiency,
			// 3600/(36*0.0283)/0.3 comes to about 11770 scf/h/MW. A zero heating value or
			// efficiency gives a divide-by-zero error in the cell.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], "3600/(_f_421*0.3048^3)/_f_422");
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("_f_521", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Gas requirement for micro turbine";
			OpexSheet.Cells[iRow, 2].Text = "scf/h/MW";
			// This is the same formula as the gas turbine row but divided by the microturbine
			// efficiency _f_423. With 36 MJ/sm3 and an efficiency of 0.25, the result is about
			// 14120 scf/h/MW.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], "3600/(_f_421*0.3048^3)/_f_423");
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("_f_522", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Gas requirement for heating medium heaters";
			OpexSheet.Cells[iRow, 2].Text = "scf/h/MW";
			// The heating medium variant divides by _f_424. With the default 0.8 and 36 MJ/sm3, it
			// gives about 4414 scf/h/MW, which is 11770 × 0.3 / 0.8.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], "3600/(_f_421*0.3048^3)/_f_424");
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("_f_523", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "BaseLoadReqPowerDemand";
			OpexSheet.Cells[iRow, 2].Text = "";
			// The label shows the identifier BaseLoadReqPowerDemand as it stands, and the value is
			// named _f_600. This is the only _f_6xx name this method creates.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechGlobal.GetItem(617980uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("_f_600", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "CO2 tax rate";
			OpexSheet.Cells[iRow, 2].Text = "";
			// The CO2 tax rate is written to two decimals and named _CO2TaxRate. The on/off flag
			// on the next row is stored separately, so formulas can switch the tax without losing
			// the rate.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1206001uL, 4010uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("_CO2TaxRate", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "CO2 tax applied";
			OpexSheet.Cells[iRow, 2].Text = "";
			bool co2TaxApplied = true;
			// The tax flag is true unless the stored item truncates to exactly 0, so any non-zero
			// value switches it on.
			if ((int)_dbCostReader.GetItem(1206101uL) == 0)
			{
				co2TaxApplied = false;
			}
			// The cell holds a boolean Value, not a formula, and it is not given a style. It is
			// named _CO2TaxPaid even though its label reads CO2 tax applied.
			OpexSheet.Cells[iRow, 3].Value = co2TaxApplied;
			OpexSheet.AddCustomName("_CO2TaxPaid", OpexSheet.Cells[iRow, 3].ToString());
			iRow += 2;
			OpexSheet.Cells[iRow, 0].Text = "Vessel data";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
			// This header covers columns 3 to 10 of the vessel table, and the next row adds the
			// units. Each vessel row fills only the columns that apply to it, so most cells in the
			// table stay empty.
			OpexSheet.Cells[iRow, 3].Text = "Day rate";
			OpexSheet.Cells[iRow, 4].Text = "Mob / demob";
			OpexSheet.Cells[iRow, 5].Text = "Speed";
			OpexSheet.Cells[iRow, 6].Text = "Speed";
			OpexSheet.Cells[iRow, 7].Text = "Diesel fuel consumption";
			OpexSheet.Cells[iRow, 8].Text = "Required";
			OpexSheet.Cells[iRow, 9].Text = "Days per year";
			OpexSheet.Cells[iRow, 10].Text = "Weeks per year";
			iRow++;
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], "Curr & \"/day\"");
			OpexSheet.Cells[iRow, 4].Text = "days";
			OpexSheet.Cells[iRow, 5].Text = "km/day";
			OpexSheet.Cells[iRow, 6].Text = "km/hr";
			OpexSheet.Cells[iRow, 7].Text = "te/day";
			OpexSheet.Cells[iRow, 9].Text = "";
			OpexSheet.Cells[iRow, 10].Text = "";
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "DSV";
			// The DSV day rate comes from the cost reader. It is named DSV_Day_Rate_Subsea so that
			// the second DSV name on this row can refer to it.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1202732uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
			OpexSheet.AddCustomName("DSV_Day_Rate_Subsea", OpexSheet.Cells[iRow, 3].ToString());
			// The DSV mob/demob column holds a formula pointing at the subsea day rate and is
			// given its own name, DSV_Day_Rate, so the two can diverge if edited. The mobilisation
			// days for this row go in the Speed column (5).
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "DSV_Day_Rate_Subsea");
			OpexSheet.Cells[iRow, 4].StyleName = "EdCur";
			OpexSheet.AddCustomName("DSV_Day_Rate", OpexSheet.Cells[iRow, 4].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbTechReader.GetItem(802511uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("_DSV_Mob_Demob_Days", OpexSheet.Cells[iRow, 5].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "CSV";
			// The row is labelled CSV but its cells are named MSV_Day_Rate and
			// _MSV_Mob_Demob_Days. Formulas must use those names.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1202801uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
			OpexSheet.AddCustomName("MSV_Day_Rate", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbTechReader.GetItem(802711uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
			OpexSheet.AddCustomName("_MSV_Mob_Demob_Days", OpexSheet.Cells[iRow, 4].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Survey vessel";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1201001uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
			OpexSheet.AddCustomName("_Survey_Vessel_Day_Rate", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbTechReader.GetItem(803211uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
			OpexSheet.AddCustomName("Survey_Vessel_Mob_Demob_Days", OpexSheet.Cells[iRow, 4].ToString());
			// The survey vessel speed goes in column 5, whose unit label is km/day. The supply
			// boat speed below goes in column 6, labelled km/hr.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbTechReader.GetItem(803111uL, 26040uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Survey_Vessel_Speed", OpexSheet.Cells[iRow, 5].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Supply boat";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1200601uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
			OpexSheet.AddCustomName("_Supply_Boat_Day_Rate", OpexSheet.Cells[iRow, 3].ToString());
			// The supply boat fills only the day rate (column 3), speed (column 6), fuel
			// consumption (column 7) and weeks per year (column 10). Columns 4, 5, 8 and 9 on this
			// row stay empty.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dbTechReader.GetItem(804411uL, 26030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Supply_Boat_Speed", OpexSheet.Cells[iRow, 6].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 7], _dbTechReader.GetItem(804511uL, 15050uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 7].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("_Supply_Boat_Oil_Usage", OpexSheet.Cells[iRow, 7].ToString());
			// The weeks-per-year value reads item 804211 with no second argument. That is the same
			// item as the helicopter weeks per year further down, so both start equal but are
			// separate editable cells.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 10], _dbTechReader.GetItem(804211uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 10].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Supply_Boat_Weeks_per_Year", OpexSheet.Cells[iRow, 10].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Rescue and recovery boat";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1200701uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
			OpexSheet.AddCustomName("_Rescue_And_Recovery_Boat_Day_Rate", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 7], _dbTechReader.GetItem(804521uL, 15050uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 7].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("_Rescue_And_Recovery_Boat_Oil_Usage", OpexSheet.Cells[iRow, 7].ToString());
			// Rescue boat "Required" starts at 0; a later stage is expected to set it.
			OpexSheet.Cells[iRow, 8].Value = 0;
			OpexSheet.Cells[iRow, 8].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Rescue_And_Recovery_Boat_Required", OpexSheet.Cells[iRow, 8].ToString());
			// The rescue boat's days per year is the literal 365, written as a formula with EdNo
			// style. It is not taken from onstream days, so changing Onstream_Days does not change
			// it.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 9], "365");
			OpexSheet.Cells[iRow, 9].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Rescue_and_Recovery_Boat_Days_per_Year", OpexSheet.Cells[iRow, 9].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Drilling rig";
			// Drilling rig day rates follow from here. The fixed rig, the mobile rig and six
			// floating rig grades each have their own named cell in column 3.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1201401uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
			OpexSheet.AddCustomName("Drilling_Rig_Day_Rate", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Mobile drilling rig";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1201501uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
			OpexSheet.AddCustomName("Mobile_Drilling_Rig_Day_Rate", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			// The floating rig grades are labelled Standard, Deepwater and so on, with no
			// reference to the rig type in the label. Their names carry the D_Floater_ prefix, and
			// the ultra-deepwater name keeps its spelling D_Floater_UltraDeeptwater_Day_Rate.
			OpexSheet.Cells[iRow, 1].Text = "Standard";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1201511uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
			OpexSheet.AddCustomName("D_Floater_Standard_Day_Rate", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Deepwater";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1201521uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
			OpexSheet.AddCustomName("D_Floater_Deepwater_Day_Rate", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Ultra-deepwater";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1201531uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
			OpexSheet.AddCustomName("D_Floater_UltraDeeptwater_Day_Rate", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "High-spec ultra-deepwater";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1201541uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
			OpexSheet.AddCustomName("D_Floater_HighSpecUltraDeepwater_Day_Rate", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Harsh standard";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1201551uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
			OpexSheet.AddCustomName("D_Floater_HarshStandard_Day_Rate", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Harsh high-spec";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1201561uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
			OpexSheet.AddCustomName("D_Floater_HarshHighSpec_Day_Rate", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Harsh deepwater";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1201571uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
			OpexSheet.AddCustomName("D_Floater_HarshDeepwater_Day_Rate", OpexSheet.Cells[iRow, 3].ToString());
			iRow += 2;
			OpexSheet.Cells[iRow, 0].Text = "Pipeline OPEX values";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
			OpexSheet.Cells[iRow, 3].Text = "Interval";
			OpexSheet.Cells[iRow, 4].Text = "Repair rate";
			OpexSheet.Cells[iRow, 5].Text = "Pigging rate";
			OpexSheet.Cells[iRow, 6].Text = "Analysis Rate";
			iRow++;
			OpexSheet.Cells[iRow, 3].Text = "Years";
			// The header's unit row uses Curr formulas, so the repair and analysis rates read per
			// km and the pigging rate per day in the reporting currency.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/km\"");
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Curr & \"/day\"");
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "Curr & \"/km\"");
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Pipeline repair";
			// The same local variable item is reused for the exotic steel interval on the next
			// row. Each value is written right after it is read, so the reuse does not mix the
			// two.
			double item = _dbTechReader.GetItem(803512uL, 6060uL);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], item.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Pipeline_Repair_Interval", OpexSheet.Cells[iRow, 3].ToString());
			// Only the standard pipeline repair row has a repair rate in column 4. The exotic
			// steel row fills only its interval, so formulas for exotic pipe use
			// _Pipeline_Repair_Rate together with _Exotic_Pipeline_Repair_Interval.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbCostReader.GetItem(1201302uL, 1010uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdCur";
			OpexSheet.AddCustomName("_Pipeline_Repair_Rate", OpexSheet.Cells[iRow, 4].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Pipeline repair - Exotic steels";
			item = _dbTechReader.GetItem(803515uL, 6060uL);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], item.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Exotic_Pipeline_Repair_Interval", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Intelligent pigging";
			double item2 = _dbTechReader.GetItem(803312uL, 6060uL);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], item2.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Intelligent_Pigging_Interval", OpexSheet.Cells[iRow, 3].ToString());
			// Intelligent pigging fills three columns: the interval, the daily pigging rate in
			// column 5 and the per-km analysis rate in column 6. Each has its own name.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbCostReader.GetItem(1201101uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
			OpexSheet.AddCustomName("_Intelligent_Pigging_Rate", OpexSheet.Cells[iRow, 5].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dbCostReader.GetItem(1201201uL, 1010uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
			OpexSheet.AddCustomName("_Intelligent_Pigging_Analysis_Rate", OpexSheet.Cells[iRow, 6].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Pigging crew minimum days";
			OpexSheet.Cells[iRow, 2].Text = "days";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(803411uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("Pigging_Crew_Minimum_Days", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Power cable survey / repair";
			// The power cable survey and repair rate sits in column 3 of its own row with a
			// currency style. Its unit cell is left blank.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1206201uL, 1010uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
			OpexSheet.AddCustomName("_PowerCable_SurveyRepair_Rate", OpexSheet.Cells[iRow, 3].ToString());
			iRow += 2;
			OpexSheet.Cells[iRow, 0].Text = "Subsea maintenance durations";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
			iRow++;
			OpexSheet.Cells[iRow, 3].Text = "DSV";
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Subsea satellite";
			OpexSheet.Cells[iRow, 2].Text = "days";
			// Only column 3 of the satellite row is read here. The eleven rows that follow write
			// their day counts without styles or names of their own, and they rely on the range
			// style and the Subsea_DSV_Days range set on this row.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(801311uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			// The style covers 11 rows but the name spans 12 (satellite, 5 templates, 5 clusters,
			// manifold). Formulas index this column by position, so the row order here must not
			// change.
			OpexSheet.Cells[iRow, 3, iRow + 10, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("Subsea_DSV_Days", OpexSheet.Cells[iRow, 3, iRow + 11, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Subsea template 4";
			OpexSheet.Cells[iRow, 2].Text = "days";
			// Template and cluster rows get no per-cell name. Formulas can reach them only through
			// their position inside Subsea_DSV_Days: position 1 is the satellite, 2 to 6 the
			// templates 4 to 12, 7 to 11 the clusters 4 to 12, and 12 the manifold.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(801411uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Subsea template 6";
			OpexSheet.Cells[iRow, 2].Text = "days";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(801511uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Subsea template 8";
			OpexSheet.Cells[iRow, 2].Text = "days";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(801611uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Subsea template 10";
			OpexSheet.Cells[iRow, 2].Text = "days";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(801711uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Subsea template 12";
			OpexSheet.Cells[iRow, 2].Text = "days";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(801811uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Subsea cluster 4";
			OpexSheet.Cells[iRow, 2].Text = "days";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(801911uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Subsea cluster 6";
			OpexSheet.Cells[iRow, 2].Text = "days";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(802011uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Subsea cluster 8";
			OpexSheet.Cells[iRow, 2].Text = "days";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(802111uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Subsea cluster 10";
			OpexSheet.Cells[iRow, 2].Text = "days";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(802211uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Subsea cluster 12";
			OpexSheet.Cells[iRow, 2].Text = "days";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(802311uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Subsea manifold";
			OpexSheet.Cells[iRow, 2].Text = "days";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(802411uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			iRow += 2;
			OpexSheet.Cells[iRow, 0].Text = "Helicopter data";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
			OpexSheet.Cells[iRow, 3].Text = "Rate";
			OpexSheet.Cells[iRow, 4].Text = "Speed";
			OpexSheet.Cells[iRow, 5].Text = "Seats";
			OpexSheet.Cells[iRow, 6].Text = "Weeks per year";
			OpexSheet.Cells[iRow, 7].Text = "Standing charge";
			OpexSheet.Cells[iRow, 8].Text = "Helideck count";
			iRow++;
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], "Curr & \"/hr\"");
			OpexSheet.Cells[iRow, 4].Text = "km/hr";
			OpexSheet.Cells[iRow, 5].Text = "";
			OpexSheet.Cells[iRow, 6].Text = "";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 7], "Curr & \"/day\"");
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Helicopter";
			// item3 holds the helicopter hourly rate and is written straight to column 3. Its unit
			// cell, set on the row above, reads Curr & "/hr".
			double item3 = _dbCostReader.GetItem(1200401uL, 6020uL);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], item3.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
			OpexSheet.AddCustomName("_Helicopter_Rate_Per_Hour", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbTechReader.GetItem(804111uL, 26030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Helicopter_Speed", OpexSheet.Cells[iRow, 4].ToString());
			// num12 counts helidecks and num13 keeps the heaviest helideck weight in te. Both
			// start at zero, so a project with no qualifying platform writes a count of 0 and
			// picks the smaller seat count.
			int num12 = 0;
			double num13 = 0.0;
			// Counts helidecks on non-ghosted platforms and keeps the heaviest deck weight. The
			// cast assumes every Platform component implements IComponentSuperstructure.
			QFieldDevComponent[] components = ((QProject)_project).Components;
			for (int num14 = 0; num14 < components.Length; num14++)
			{
				QFieldDevComponent qFieldDevComponent = components[num14];
				// Components marked GhostedOpex are skipped. Their helidecks neither add to the
				// count nor raise the maximum weight.
				if (qFieldDevComponent.ComponentType == ComponentType.Platform && !qFieldDevComponent.GhostedOpex)
				{
					IComponentSuperstructure componentSuperstructure = (IComponentSuperstructure)qFieldDevComponent;
					if (componentSuperstructure.HasHelideck)
					{
						num12++;
						// Math.Max keeps the largest weight seen so far. Decks of 120 te and 160
						// te give a maximum of 160, which crosses the 150 te limit below.
						num13 = Math.Max(componentSuperstructure.HelideckWeight_te, num13);
					}
				}
			}
			// A heaviest helideck of 150 te or more selects the larger helicopter's seat count;
			// with no helidecks the weight stays 0 and the smaller one is used.
			if (num13 >= 150.0)
			{
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbTechReader.GetItem(804011uL).ToString(CultureInfo.InvariantCulture));
			}
			else
			{
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbTechReader.GetItem(803911uL).ToString(CultureInfo.InvariantCulture));
			}
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Helicopter_Seats", OpexSheet.Cells[iRow, 5].ToString());
			// The helicopter weeks reuse item 804211, the same item as the supply boat weeks. The
			// two cells are independent after they are written.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dbTechReader.GetItem(804211uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Helicopter_Weeks_Per_year", OpexSheet.Cells[iRow, 6].ToString());
			// The standing charge is seven times the daily item, rounded at digit position -1 (to
			// tens, assuming Maths.Round follows Excel's ROUND convention). Example: 1234 * 7 =
			// 8638 becomes 8640.
			double num15 = Maths.Round(_dbCostReader.GetItem(1200501uL, 6030uL) * 7.0, -1);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 7], num15.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 7].StyleName = "EdCur";
			OpexSheet.AddCustomName("_Helicopter_Standing_Charge", OpexSheet.Cells[iRow, 7].ToString());
			// The helideck count is written as an integer formula using the current culture's
			// ToString. Being an integer, it has no decimal separator to vary.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 8], num12.ToString());
			OpexSheet.Cells[iRow, 8].StyleName = "EdNo";
			OpexSheet.AddCustomName("_HelideckCount", OpexSheet.Cells[iRow, 8].ToString());
			iRow += 2;
			OpexSheet.Cells[iRow, 0].Text = "Personnel transport boat data";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
			OpexSheet.Cells[iRow, 3].Text = "Rate";
			OpexSheet.Cells[iRow, 4].Text = "Seats";
			OpexSheet.Cells[iRow, 5].Text = "Speed";
			OpexSheet.Cells[iRow, 6].Text = "Diesel consumption";
			OpexSheet.Cells[iRow, 7].Text = "Weeks per year";
			iRow++;
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], "Curr & \"/day\"");
			OpexSheet.Cells[iRow, 4].Text = "";
			OpexSheet.Cells[iRow, 5].Text = "knot";
			OpexSheet.Cells[iRow, 6].Text = "te/day";
			OpexSheet.Cells[iRow, 7].Text = "weeks/yr";
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Personnel transport boat";
			// These rows pass the double from GetItem straight to SetSpreadFormula, without the
			// ToString(InvariantCulture) step used elsewhere. This is a different overload of
			// SetSpreadFormula.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1200571uL, 6030uL));
			OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
			OpexSheet.AddCustomName("_PersonnelTransportBoat_Rate", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbTechReader.GetItem(804541uL));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
			OpexSheet.AddCustomName("_PersonnelTransportBoat_Seats", OpexSheet.Cells[iRow, 4].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbTechReader.GetItem(804551uL, 26100uL));
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("_PersonnelTransportBoat_Speed", OpexSheet.Cells[iRow, 5].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dbTechReader.GetItem(804561uL, 15050uL));
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("_PersonnelTransportBoat_DieselConsumption", OpexSheet.Cells[iRow, 6].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 7], _dbTechReader.GetItem(804571uL));
			OpexSheet.Cells[iRow, 7].StyleName = "EdNo";
			OpexSheet.AddCustomName("_PersonnelTransportBoat_WeeksPeryear", OpexSheet.Cells[iRow, 7].ToString());
			iRow += 2;
			OpexSheet.Cells[iRow, 0].Text = "Chemicals";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Item  repair duration";
			OpexSheet.Cells[iRow, 2].Text = "days/year";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(802611uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("Item_Repair_Duration", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Fuel gas rate";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr & \"/Mscf\"");
			// item4 is read before the export checks and used only in the branches that charge
			// fuel gas. The other branches write the literal "0".
			double item4 = _dbCostReader.GetItem(1205801uL, 45050uL);
			// Fuel gas is only charged where the export method ID is above 2 for an oil-led field,
			// or at most 3 for a gas-led one; otherwise the rate is written as 0.
			if (_qFDL["MainProduct"].ToBoolean())
			{
				// The oil branch tests SecondaryExportMethodID and the gas branch tests
				// PrimaryExportMethodID. For example, an oil-led field with secondary ID 3 is
				// charged, and a gas-led field with primary ID 4 gets 0.
				if (_qFDL["SecondaryExportMethodID"].ToInt() > 2)
				{
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], item4.ToString(CultureInfo.InvariantCulture));
				}
				else
				{
					OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], "0");
				}
			}
			else if (_qFDL["PrimaryExportMethodID"].ToInt() <= 3)
			{
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], item4.ToString(CultureInfo.InvariantCulture));
			}
			else
			{
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], "0");
			}
			OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
			OpexSheet.AddCustomName("_Fuel_Gas_Rate", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Electricity rate";
			// The default unit of category 89000 is looked up once and used for two things: its
			// abbreviation goes into the unit label and its ID into the rate read. Label and value
			// therefore change together if the default unit changes.
			QUnit defaultQUnit = QUnitDatabase.GetQUnitCategory(89000uL).DefaultQUnit;
			// The electricity unit label follows the default unit of category 89000, and the rate
			// is fetched in that same unit so label and value agree.
			OpexSheet.Cells[iRow, 2].Value = GetCurrencyPerUnit(defaultQUnit.Abbr).ToString();
			// This is the only read in the method whose second argument comes from a QUnit ID at
			// run time rather than a fixed literal.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1205831uL, defaultQUnit.ID).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
			OpexSheet.AddCustomName("Chemicals_Electricity_Rate", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Marine diesel rate";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr & \"/te\"");
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1200801uL, 4010uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
			OpexSheet.AddCustomName("Marine_Diesel_Rate", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Diesel / Fuel oil rate";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr & \"/te\"");
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1200831uL, 4010uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
			// The diesel rows finish the visible chemicals section. The chemical injection data
			// gathered next is not written to the sheet and does not move iRow; it only fills the
			// _chemicalInjectionData list for later use.
			OpexSheet.AddCustomName("Diesel_Fuel_Oil_Rate", OpexSheet.Cells[iRow, 3].ToString());
			// Gathers the chemical injection sets of all non-ghosted topsides that have utilities.
			List<ChemicalInjectionAndStorage> list = new List<ChemicalInjectionAndStorage>();
			// OfType<Topside> keeps only the Topside components, and the where clause drops those
			// marked GhostedOpex. The order of the topsides does not affect the result, because
			// their dosages are only summed.
			foreach (Topside item5 in from t in ((QProject)_project).Components.OfType<Topside>()
			where !t.GhostedOpex
			select t)
			{
				// The subcomponent is cast directly to TopsideUtilities. A null result is skipped
				// by the check below, and a topside without utilities adds nothing to the list.
				TopsideUtilities topsideUtilities = (TopsideUtilities)item5.GetSubComponent(11000);
				if (topsideUtilities != null)
				{
					ChemicalInjectionAndStorage chemicalInjectionAndStorage = topsideUtilities.ChemicalInjectionAndStorage;
					if (chemicalInjectionAndStorage != null)
					{
						list.Add(chemicalInjectionAndStorage);
					}
				}
			}
			// The template defines the group and system list. Each system's dosage is summed over
			// every topside. GetGroup and GetSystem are assumed to find the template's group and
			// chemical on each topside; a miss there would throw.
			foreach (ChemicalInjectionGroup group in TopsideUtilities.GetTemplateChemicalInjection().Groups)
			{
				// A group is cast to QFieldDevComponent only to read its Name. One
				// ChemicalInjectionGroupData is built per template group, whether or not any
				// topside was found.
				string name = ((QFieldDevComponent)group).Name;
				ChemicalInjectionGroupData chemicalInjectionGroupData = new ChemicalInjectionGroupData();
				chemicalInjectionGroupData.Name = name;
				List<ChemicalInjectionSystemData> list2 = new List<ChemicalInjectionSystemData>();
				foreach (ChemicalInjectionSystem item6 in group.Systems)
				{
					ChemicalInjectionSystemData chemicalInjectionSystemData = new ChemicalInjectionSystemData();
					chemicalInjectionSystemData.ID = item6.ChemicalId;
					chemicalInjectionSystemData.Name = ((QFieldDevComponent)item6).Name;
					chemicalInjectionSystemData.AppliesToStream = item6.AppliesToStream;
					// The dosage starts at 0 for each system and grows by each topside's dosage.
					// Two topsides at 50 ppm and 30 ppm give 80 ppm. With no topsides in the list
					// the sum stays 0, but the system is still added with its unit rate.
					double dosageRate_ppm = 0.0;
					foreach (ChemicalInjectionAndStorage item7 in list)
					{
						ChemicalInjectionSystem system = item7.GetGroup(group.GroupId).GetSystem(item6.ChemicalId);
						dosageRate_ppm += system.DosageRate_ppm;
					}
					chemicalInjectionSystemData.DosageRate_ppm = dosageRate_ppm;
					// The unit cost is read per barrel using the system's own opex cost ID.
					double unitRate_bbl = _dbCostReader.GetItem(item6.OpexUnitCostId, 3070uL);
					chemicalInjectionSystemData.UnitRate_bbl = unitRate_bbl;
					list2.Add(chemicalInjectionSystemData);
				}
				chemicalInjectionGroupData.Systems = list2;
				// Each group is appended to the class field _chemicalInjectionData. This method
				// does not clear the list before adding.
				_chemicalInjectionData.Add(chemicalInjectionGroupData);
			}
			iRow += 2;
			OpexSheet.Cells[iRow, 0].Text = "Routine/ non-routine maintenance data";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
			OpexSheet.Cells[iRow, 3].Text = "Oil";
			OpexSheet.Cells[iRow, 4].Text = "Gas";
			OpexSheet.Cells[iRow, 5].Text = "WI";
			OpexSheet.Cells[iRow, 6].Text = "GI";
			// The ESP Replacement header sits over column 7. Only the well-count rows further down
			// write to that column, and the rig and interval rows fill columns 3 to 6.
			OpexSheet.Cells[iRow, 7].Text = "ESP Replacement";
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Rig duration per op";
			OpexSheet.Cells[iRow, 2].Text = "days/op";
			// Every per-well-type row in this section follows the same order: Oil in column 3, Gas
			// in 4, WI in 5 and GI in 6. Each name ends with the matching suffix, which the Start,
			// End and Overshoot formulas below rely on.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(811201uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Rig_Duration_Per_Op_Oil", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbTechReader.GetItem(811301uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Rig_Duration_Per_Op_Gas", OpexSheet.Cells[iRow, 4].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbTechReader.GetItem(811401uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Rig_Duration_Per_Op_WI", OpexSheet.Cells[iRow, 5].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dbTechReader.GetItem(811501uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Rig_Duration_Per_Op_GI", OpexSheet.Cells[iRow, 6].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Mobile rig duration per op";
			OpexSheet.Cells[iRow, 2].Text = "days/op";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(811601uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Mobile_Rig_Duration_Per_Op_Oil", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbTechReader.GetItem(811701uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Mobile_Rig_Duration_Per_Op_Gas", OpexSheet.Cells[iRow, 4].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbTechReader.GetItem(811801uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Mobile_Rig_Duration_Per_Op_WI", OpexSheet.Cells[iRow, 5].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dbTechReader.GetItem(811901uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Mobile_Rig_Duration_Per_Op_GI", OpexSheet.Cells[iRow, 6].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Subsea rig duration per op";
			OpexSheet.Cells[iRow, 2].Text = "days/op";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(812001uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Subsea_Rig_Duration_Per_Op_Oil", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbTechReader.GetItem(812101uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Subsea_Rig_Duration_Per_Op_Gas", OpexSheet.Cells[iRow, 4].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbTechReader.GetItem(812201uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Subsea_Rig_Duration_Per_Op_WI", OpexSheet.Cells[iRow, 5].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dbTechReader.GetItem(812301uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Subsea_Rig_Duration_Per_Op_GI", OpexSheet.Cells[iRow, 6].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Rig mob / demob days";
			OpexSheet.Cells[iRow, 2].Text = "days";
			// The row is labelled Rig mob / demob days, but its names use the
			// _Mobile_Rig_Mobdemob_Days_ prefix. The subsea rig row that follows uses
			// _Subsea_Rig_Mobdemob_Days_.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(812401uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Mobile_Rig_Mobdemob_Days_Oil", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbTechReader.GetItem(812501uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Mobile_Rig_Mobdemob_Days_Gas", OpexSheet.Cells[iRow, 4].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbTechReader.GetItem(812601uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Mobile_Rig_Mobdemob_Days_WI", OpexSheet.Cells[iRow, 5].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dbTechReader.GetItem(812701uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Mobile_Rig_Mobdemob_Days_GI", OpexSheet.Cells[iRow, 6].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Subsea rig mobdemob days";
			OpexSheet.Cells[iRow, 2].Text = "days";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(812801uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Subsea_Rig_Mobdemob_Days_Oil", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbTechReader.GetItem(812901uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Subsea_Rig_Mobdemob_Days_Gas", OpexSheet.Cells[iRow, 4].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbTechReader.GetItem(813001uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Subsea_Rig_Mobdemob_Days_WI", OpexSheet.Cells[iRow, 5].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dbTechReader.GetItem(813101uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Subsea_Rig_Mobdemob_Days_GI", OpexSheet.Cells[iRow, 6].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Non-routine material cost per op";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr & \"/Op\"");
			// Non-routine material costs use the EdNo style, not a currency style, even though the
			// unit cell shows Curr & "/Op".
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1202001uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Non_Routine_Material_Cost_Per_Op_Oil", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbCostReader.GetItem(1202101uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Non_Routine_Material_Cost_Per_Op_Gas", OpexSheet.Cells[iRow, 4].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbCostReader.GetItem(1202201uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Non_Routine_Material_Cost_Per_Op_WI", OpexSheet.Cells[iRow, 5].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dbCostReader.GetItem(1202301uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Non_Routine_Material_Cost_Per_Op_GI", OpexSheet.Cells[iRow, 6].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Non-routine ESP replacement cost";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
			// The ESP replacement cost is one value from ESPReplacementCost(), a method of this
			// class, rather than a database item. It is written as a literal.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], ESPReplacementCost().ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Non_Routine_ESP_Replacement_Cost", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Non-routine ESP replacement interval";
			OpexSheet.Cells[iRow, 2].Text = "years";
			// The ESP interval and duration are single values for all well types. Unlike the
			// maintenance intervals below, they are not split by Oil, Gas, WI and GI.
			double espReplacementInterval = _dbTechReader.GetItem(813111uL, 6060uL);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], espReplacementInterval.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Non_Routine_ESP_Replacement_Interval", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Non-routine ESP replacement duration";
			OpexSheet.Cells[iRow, 2].Text = "days";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(813121uL, 6030uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Non_Routine_ESP_Replacement_Duration", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Non-routine maintenance interval";
			OpexSheet.Cells[iRow, 2].Text = "Yr";
			// Only the platform non-routine intervals use the EdInterval style. The mobile and
			// subsea interval rows below use plain EdNo.
			double item8 = _dbTechReader.GetItem(810001uL, 6060uL);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], item8.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdInterval";
			OpexSheet.AddCustomName("_Non_Routine_Maintenance_Interval_Oil", OpexSheet.Cells[iRow, 3].ToString());
			double item9 = _dbTechReader.GetItem(810101uL, 6060uL);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], item9.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdInterval";
			OpexSheet.AddCustomName("_Non_Routine_Maintenance_Interval_Gas", OpexSheet.Cells[iRow, 4].ToString());
			double item10 = _dbTechReader.GetItem(810201uL, 6060uL);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], item10.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
			OpexSheet.AddCustomName("_Non_Routine_Maintenance_Interval_WI", OpexSheet.Cells[iRow, 5].ToString());
			double item11 = _dbTechReader.GetItem(810301uL, 6060uL);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], item11.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 6].StyleName = "EdInterval";
			OpexSheet.AddCustomName("_Non_Routine_Maintenance_Interval_GI", OpexSheet.Cells[iRow, 6].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Non-routine mobile maintenance interval";
			OpexSheet.Cells[iRow, 2].Text = "Yr";
			double item12 = _dbTechReader.GetItem(810401uL, 6060uL);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], item12.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Non_Routine_Mobile_Maintenance_Interval_Oil", OpexSheet.Cells[iRow, 3].ToString());
			double item13 = _dbTechReader.GetItem(810501uL, 6060uL);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], item13.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Non_Routine_Mobile_Maintenance_Interval_Gas", OpexSheet.Cells[iRow, 4].ToString());
			double item14 = _dbTechReader.GetItem(810601uL, 6060uL);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], item14.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Non_Routine_Mobile_Maintenance_Interval_WI", OpexSheet.Cells[iRow, 5].ToString());
			double item15 = _dbTechReader.GetItem(810701uL, 6060uL);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], item15.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Non_Routine_Mobile_Maintenance_Interval_GI", OpexSheet.Cells[iRow, 6].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Non-routine subsea maintenance interval";
			OpexSheet.Cells[iRow, 2].Text = "Yr";
			double item16 = _dbTechReader.GetItem(810801uL, 6060uL);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], item16.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Non_Routine_Subsea_Maintenance_Interval_Oil", OpexSheet.Cells[iRow, 3].ToString());
			double item17 = _dbTechReader.GetItem(810901uL, 6060uL);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], item17.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Non_Routine_Subsea_Maintenance_Interval_Gas", OpexSheet.Cells[iRow, 4].ToString());
			double item18 = _dbTechReader.GetItem(811001uL, 6060uL);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], item18.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Non_Routine_Subsea_Maintenance_Interval_WI", OpexSheet.Cells[iRow, 5].ToString());
			double item19 = _dbTechReader.GetItem(811101uL, 6060uL);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], item19.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Non_Routine_Subsea_Maintenance_Interval_GI", OpexSheet.Cells[iRow, 6].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Routine Material cost per well";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr & \"/well\"");
			// Routine material costs are read by item ID alone and written per well type. Their
			// unit cell reads Curr & "/well".
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1202401uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Routine_Material_Cost_Per_Well_Oil", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbCostReader.GetItem(1202501uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Routine_Material_Cost_Per_Well_Gas", OpexSheet.Cells[iRow, 4].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbCostReader.GetItem(1202601uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Routine_Material_Cost_Per_Well_WI", OpexSheet.Cells[iRow, 5].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dbCostReader.GetItem(1202701uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Routine_Material_Cost_Per_Well_GI", OpexSheet.Cells[iRow, 6].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Routine manhours per well";
			OpexSheet.Cells[iRow, 2].Text = "hr/well/yr";
			// Routine manhours per well reuse the conversion argument of the multiphase meter
			// hours near the top. The unit label hr/well/yr is literal text.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(813201uL, 52000uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Routine_Manhours_Per_Well_Oil", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbTechReader.GetItem(813301uL, 52000uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Routine_Manhours_Per_Well_Gas", OpexSheet.Cells[iRow, 4].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbTechReader.GetItem(813401uL, 52000uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Routine_Manhours_Per_Well_WI", OpexSheet.Cells[iRow, 5].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dbTechReader.GetItem(813501uL, 52000uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Routine_Manhours_Per_Well_GI", OpexSheet.Cells[iRow, 6].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Wells on platform with rig";
			OpexSheet.Cells[iRow, 2].Text = "";
			// The well-count rows are written as zeros here and their row indices saved (_rowPwR
			// and the others) so the component sections can fill in counts later.
			OpexSheet.Cells[iRow, 3].Value = 0;
			OpexSheet.Cells[iRow, 3].StyleName = "LcNo";
			OpexSheet.AddCustomName("Wells_On_Platform_With_Rig_Oil", OpexSheet.Cells[iRow, 3].ToString());
			OpexSheet.Cells[iRow, 4].Value = 0;
			OpexSheet.Cells[iRow, 4].StyleName = "LcNo";
			OpexSheet.AddCustomName("Wells_On_Platform_With_Rig_Gas", OpexSheet.Cells[iRow, 4].ToString());
			OpexSheet.Cells[iRow, 5].Value = 0;
			OpexSheet.Cells[iRow, 5].StyleName = "LcNo";
			OpexSheet.AddCustomName("Wells_On_Platform_With_Rig_WI", OpexSheet.Cells[iRow, 5].ToString());
			OpexSheet.Cells[iRow, 6].Value = 0;
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
			OpexSheet.AddCustomName("Wells_On_Platform_With_Rig_GI", OpexSheet.Cells[iRow, 6].ToString());
			OpexSheet.Cells[iRow, 7].Value = 0;
			OpexSheet.Cells[iRow, 7].StyleName = "LcNo";
			OpexSheet.AddCustomName("Wells_On_Platform_With_Rig_ESP", OpexSheet.Cells[iRow, 7].ToString());
			// _rowPwR keeps this zero-based row index, and it is saved again as the Tag of cell
			// (22,0) at the end.
			_rowPwR = iRow;
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Wells on platform without rig";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexSheet.Cells[iRow, 3].Value = 0;
			OpexSheet.Cells[iRow, 3].StyleName = "LcNo";
			OpexSheet.AddCustomName("Wells_On_Platform_Without_Rig_Oil", OpexSheet.Cells[iRow, 3].ToString());
			OpexSheet.Cells[iRow, 4].Value = 0;
			OpexSheet.Cells[iRow, 4].StyleName = "LcNo";
			OpexSheet.AddCustomName("Wells_On_Platform_Without_Rig_Gas", OpexSheet.Cells[iRow, 4].ToString());
			OpexSheet.Cells[iRow, 5].Value = 0;
			OpexSheet.Cells[iRow, 5].StyleName = "LcNo";
			OpexSheet.AddCustomName("Wells_On_Platform_Without_Rig_WI", OpexSheet.Cells[iRow, 5].ToString());
			OpexSheet.Cells[iRow, 6].Value = 0;
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
			OpexSheet.AddCustomName("Wells_On_Platform_Without_Rig_GI", OpexSheet.Cells[iRow, 6].ToString());
			OpexSheet.Cells[iRow, 7].Value = 0;
			OpexSheet.Cells[iRow, 7].StyleName = "LcNo";
			OpexSheet.AddCustomName("Wells_On_Platform_Without_Rig_ESP", OpexSheet.Cells[iRow, 7].ToString());
			// _rowPnR is saved as the Tag of cell (23,0) at the end.
			_rowPnR = iRow;
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Wells on Full or TLP spar platforms";
			OpexSheet.Cells[iRow, 2].Text = string.Empty;
			OpexSheet.Cells[iRow, 3].Value = 0;
			OpexSheet.Cells[iRow, 3].StyleName = "LcNo";
			OpexSheet.AddCustomName("Wells_On_Platform_Full_Oil", OpexSheet.Cells[iRow, 3].ToString());
			OpexSheet.Cells[iRow, 4].Value = 0;
			OpexSheet.Cells[iRow, 4].StyleName = "LcNo";
			OpexSheet.AddCustomName("Wells_On_Platform_Full_Gas", OpexSheet.Cells[iRow, 4].ToString());
			OpexSheet.Cells[iRow, 5].Value = 0;
			OpexSheet.Cells[iRow, 5].StyleName = "LcNo";
			OpexSheet.AddCustomName("Wells_On_Platform_Full_WI", OpexSheet.Cells[iRow, 5].ToString());
			OpexSheet.Cells[iRow, 6].Value = 0;
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
			OpexSheet.AddCustomName("Wells_On_Platform_Full_GI", OpexSheet.Cells[iRow, 6].ToString());
			OpexSheet.Cells[iRow, 7].Value = 0;
			OpexSheet.Cells[iRow, 7].StyleName = "LcNo";
			OpexSheet.AddCustomName("Wells_On_Platform_Full_ESP", OpexSheet.Cells[iRow, 7].ToString());
			// _rowPwFull and _rowPwOther are kept in fields only. They are not among the Tags
			// written at the end.
			_rowPwFull = iRow;
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Wells on JU, TSV, or Subsea";
			OpexSheet.Cells[iRow, 2].Text = string.Empty;
			OpexSheet.Cells[iRow, 3].Value = 0;
			OpexSheet.Cells[iRow, 3].StyleName = "LcNo";
			OpexSheet.AddCustomName("Wells_On_Platform_Other_Oil", OpexSheet.Cells[iRow, 3].ToString());
			OpexSheet.Cells[iRow, 4].Value = 0;
			OpexSheet.Cells[iRow, 4].StyleName = "LcNo";
			OpexSheet.AddCustomName("Wells_On_Platform_Other_Gas", OpexSheet.Cells[iRow, 4].ToString());
			OpexSheet.Cells[iRow, 5].Value = 0;
			OpexSheet.Cells[iRow, 5].StyleName = "LcNo";
			OpexSheet.AddCustomName("Wells_On_Platform_Other_WI", OpexSheet.Cells[iRow, 5].ToString());
			OpexSheet.Cells[iRow, 6].Value = 0;
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
			OpexSheet.AddCustomName("Wells_On_Platform_Other_GI", OpexSheet.Cells[iRow, 6].ToString());
			OpexSheet.Cells[iRow, 7].Value = 0;
			OpexSheet.Cells[iRow, 7].StyleName = "LcNo";
			OpexSheet.AddCustomName("Wells_On_Platform_Other_ESP", OpexSheet.Cells[iRow, 7].ToString());
			_rowPwOther = iRow;
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Subsea wells";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexSheet.Cells[iRow, 3].Value = 0;
			OpexSheet.Cells[iRow, 3].StyleName = "LcNo";
			OpexSheet.AddCustomName("Subsea_Wells_Oil", OpexSheet.Cells[iRow, 3].ToString());
			OpexSheet.Cells[iRow, 4].Value = 0;
			OpexSheet.Cells[iRow, 4].StyleName = "LcNo";
			OpexSheet.AddCustomName("Subsea_Wells_Gas", OpexSheet.Cells[iRow, 4].ToString());
			OpexSheet.Cells[iRow, 5].Value = 0;
			OpexSheet.Cells[iRow, 5].StyleName = "LcNo";
			OpexSheet.AddCustomName("Subsea_Wells_WI", OpexSheet.Cells[iRow, 5].ToString());
			OpexSheet.Cells[iRow, 6].Value = 0;
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo";
			OpexSheet.AddCustomName("Subsea_Wells_GI", OpexSheet.Cells[iRow, 6].ToString());
			OpexSheet.Cells[iRow, 7].Value = 0;
			OpexSheet.Cells[iRow, 7].StyleName = "LcNo";
			OpexSheet.AddCustomName("Subsea_Wells_ESP", OpexSheet.Cells[iRow, 7].ToString());
			// _rowPS is stored as the Tag of cell (24,0). The Start, End and planning rows follow
			// directly below the five well-count rows.
			_rowPS = iRow;
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Start";
			OpexSheet.Cells[iRow, 2].Text = "";
			// The first non-routine intervention falls at half the interval plus one. Example: an
			// interval of 5 gives INT(2.5)+1 = 3. These formulas name
			// Non_Routine_Maintenance_Interval_*, the intervals of the well cost sections
			// (SetWellCostData), which start from the cells named above and take the user's edits.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], "INT(Non_Routine_Maintenance_Interval_Oil/2)+1");
			OpexSheet.AddCustomName("Start_Oil", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "INT(Non_Routine_Maintenance_Interval_Gas/2)+1");
			OpexSheet.AddCustomName("Start_Gas", OpexSheet.Cells[iRow, 4].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "INT(Non_Routine_Maintenance_Interval_WI/2)+1");
			OpexSheet.AddCustomName("Start_WI", OpexSheet.Cells[iRow, 5].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "INT(Non_Routine_Maintenance_Interval_GI/2)+1");
			OpexSheet.AddCustomName("Start_GI", OpexSheet.Cells[iRow, 6].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "End";
			OpexSheet.Cells[iRow, 2].Text = "";
			// The last usable year is two years before the end of field life.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], "Field_Life - 2");
			OpexSheet.AddCustomName("End_Oil", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Field_Life - 2");
			OpexSheet.AddCustomName("End_Gas", OpexSheet.Cells[iRow, 4].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Field_Life - 2");
			OpexSheet.AddCustomName("End_WI", OpexSheet.Cells[iRow, 5].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "Field_Life - 2");
			OpexSheet.AddCustomName("End_GI", OpexSheet.Cells[iRow, 6].ToString());
			// val and iRow hold the same row after the pre-increment.
			// Create_WellType_CustomNameRow sets up the row label, and each
			// Create_WellType_CustomName call joins its prefix and type into a name.
			// "Projected_End" with "Oil" gives Projected_End_Oil, which the Overshoot formulas
			// below refer to. Example: a start of 3 and an interval of 5 give 8.
			int val = ++iRow;
			Create_WellType_CustomNameRow(val, "Projected End");
			Create_WellType_CustomName(iRow, "Oil", "Projected_End", "Start_Oil + Non_Routine_Maintenance_Interval_Oil");
			Create_WellType_CustomName(iRow, "Gas", "Projected_End", "Start_Gas + Non_Routine_Maintenance_Interval_Gas");
			Create_WellType_CustomName(iRow, "WI", "Projected_End", "Start_WI + Non_Routine_Maintenance_Interval_WI");
			Create_WellType_CustomName(iRow, "GI", "Projected_End", "Start_GI + Non_Routine_Maintenance_Interval_GI");
			int val2 = ++iRow;
			// Overshoot is the projected end minus the end year. With a projected end of 8 and a
			// 10 year field (end 8), the overshoot is 0 and the interval is not reduced.
			Create_WellType_CustomNameRow(val2, "Overshoot");
			Create_WellType_CustomName(iRow, "Oil", "Overshoot", "Projected_End_Oil - End_Oil");
			Create_WellType_CustomName(iRow, "Gas", "Overshoot", "Projected_End_Gas - End_Gas");
			Create_WellType_CustomName(iRow, "WI", "Overshoot", "Projected_End_WI - End_WI");
			Create_WellType_CustomName(iRow, "GI", "Overshoot", "Projected_End_GI - End_GI");
			int val3 = ++iRow;
			// The reduced-interval row is the last of the three planning rows. After it, += 2
			// leaves a blank row before the insurance section.
			Create_WellType_CustomNameRow(val3, "Reduced non-routine maint interval");
			// If the first cycle overshoots the end year by more than 1, the interval is cut by
			// the overshoot minus 1. Example: a start of 3, an interval of 5 and an end of 6 give
			// an overshoot of 2 and a reduced interval of 4.
			Create_WellType_CustomName(iRow, "Oil", "Reduced_Non_Routine_Maint_Interval", "IF(Overshoot_Oil>1,Non_Routine_Maintenance_Interval_Oil-Overshoot_Oil+1,Non_Routine_Maintenance_Interval_Oil)");
			Create_WellType_CustomName(iRow, "Gas", "Reduced_Non_Routine_Maint_Interval", "IF(Overshoot_Gas>1,Non_Routine_Maintenance_Interval_Gas-Overshoot_Gas+1,Non_Routine_Maintenance_Interval_Gas)");
			Create_WellType_CustomName(iRow, "WI", "Reduced_Non_Routine_Maint_Interval", "IF(Overshoot_WI>1,Non_Routine_Maintenance_Interval_WI-Overshoot_WI+1,Non_Routine_Maintenance_Interval_WI)");
			Create_WellType_CustomName(iRow, "GI", "Reduced_Non_Routine_Maint_Interval", "IF(Overshoot_GI>1,Non_Routine_Maintenance_Interval_GI-Overshoot_GI+1,Non_Routine_Maintenance_Interval_GI)");
			iRow += 2;
			OpexSheet.Cells[iRow, 0].Text = "Insurance";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
			OpexSheet.Cells[iRow, 3].Text = "Platform";
			OpexSheet.Cells[iRow, 4].Text = "Pipeline";
			OpexSheet.Cells[iRow, 5].Text = "Subsea";
			OpexSheet.Cells[iRow, 6].Text = "Drilling";
			OpexSheet.Cells[iRow, 7].Text = "Power cable";
			OpexSheet.Cells[iRow, 8].Text = "Wind farm";
			OpexSheet.Cells[iRow, 9].Text = "UDC";
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Insurance % of CAPEX";
			OpexSheet.Cells[iRow, 2].Text = "";
			// Insurance percentages fill columns 3 to 9 in the header's order: platform, pipeline,
			// subsea, drilling, power cable, wind farm and UDC. Each is read by item ID alone.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1203801uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("_Insurance_percentage_of_CAPEX_Platform", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbCostReader.GetItem(1203701uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("_Insurance_percentage_of_CAPEX_Pipeline", OpexSheet.Cells[iRow, 4].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], _dbCostReader.GetItem(1203901uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("_Insurance_percentage_of_CAPEX_Subsea", OpexSheet.Cells[iRow, 5].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dbCostReader.GetItem(1203951uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("_Insurance_percentage_of_CAPEX_Drilling", OpexSheet.Cells[iRow, 6].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 7], _dbCostReader.GetItem(1203961uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 7].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("_Insurance_percentage_of_CAPEX_PowerCable", OpexSheet.Cells[iRow, 7].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 8], _dbCostReader.GetItem(1203971uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 8].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("_Insurance_percentage_of_CAPEX_WindFarm", OpexSheet.Cells[iRow, 8].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 9], _dbCostReader.GetItem(1203981uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 9].StyleName = "EdNo2dp";
			OpexSheet.AddCustomName("_Insurance_percentage_of_CAPEX_UDC", OpexSheet.Cells[iRow, 9].ToString());
			iRow += 2;
			OpexSheet.Cells[iRow, 0].Text = "Supply boat trips per week";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
			OpexSheet.Cells[iRow, 3].Text = "Fixed";
			OpexSheet.Cells[iRow, 4].Text = "Floater";
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Quarters ONLY to 1000";
			OpexSheet.Cells[iRow, 2].Text = "";
			// All three values for a Fixed or Floater table are read together on the first row.
			// The second and third rows only write them, so value2, value3, value5 and value6 must
			// stay in scope until those rows.
			int columnItemID = 813601;
			int columnItemID2 = 813611;
			// Each lookup reads the table at a breakpoint and just past the upper one (5000 and
			// 5001), giving the value for each band, including the open band above the top
			// breakpoint.
			double value = _dbTechReader.GetItemFromTable(813601uL, 1000.0, columnItemID, 4010uL, columnItemID2);
			double value2 = _dbTechReader.GetItemFromTable(813601uL, 5000.0, columnItemID, 4010uL, columnItemID2);
			double value3 = _dbTechReader.GetItemFromTable(813601uL, 5001.0, columnItemID, 4010uL, columnItemID2);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], value.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("Quarters_ONLY_To_1000_Fixed", OpexSheet.Cells[iRow, 3].ToString());
			int columnItemID3 = 813901;
			int columnItemID4 = 813911;
			// The floater column reads its own table with its own pair of column IDs at the same
			// three breakpoints as the fixed column.
			double value4 = _dbTechReader.GetItemFromTable(813901uL, 1000.0, columnItemID3, 4010uL, columnItemID4);
			double value5 = _dbTechReader.GetItemFromTable(813901uL, 5000.0, columnItemID3, 4010uL, columnItemID4);
			double value6 = _dbTechReader.GetItemFromTable(813901uL, 5001.0, columnItemID3, 4010uL, columnItemID4);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], value4.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
			OpexSheet.AddCustomName("Quarters_ONLY_To_1000_Floater", OpexSheet.Cells[iRow, 4].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Quarters ONLY to 5000";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], value2.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("Quarters_ONLY_To_5000_Fixed", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], value5.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
			OpexSheet.AddCustomName("Quarters_ONLY_To_5000_Floater", OpexSheet.Cells[iRow, 4].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Quarters ONLY 5000";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], value3.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("Quarters_ONLY_5000_Fixed", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], value6.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
			OpexSheet.AddCustomName("Quarters_ONLY_5000_Floater", OpexSheet.Cells[iRow, 4].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Quarters plus to 5000";
			OpexSheet.Cells[iRow, 2].Text = "";
			int columnItemID5 = 813701;
			int columnItemID6 = 813711;
			// Quarters plus uses the breakpoints 5000, 20000 and 20001. The rows are labelled to
			// 5000, to 20000 and 20000.
			double value7 = _dbTechReader.GetItemFromTable(813701uL, 5000.0, columnItemID5, 4010uL, columnItemID6);
			double value8 = _dbTechReader.GetItemFromTable(813701uL, 20000.0, columnItemID5, 4010uL, columnItemID6);
			double value9 = _dbTechReader.GetItemFromTable(813701uL, 20001.0, columnItemID5, 4010uL, columnItemID6);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], value7.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("Quarters_Plus_To_5000_Fixed", OpexSheet.Cells[iRow, 3].ToString());
			int columnItemID7 = 814001;
			int columnItemID8 = 814011;
			double value10 = _dbTechReader.GetItemFromTable(814001uL, 5000.0, columnItemID7, 4010uL, columnItemID8);
			double value11 = _dbTechReader.GetItemFromTable(814001uL, 20000.0, columnItemID7, 4010uL, columnItemID8);
			double value12 = _dbTechReader.GetItemFromTable(814001uL, 20001.0, columnItemID7, 4010uL, columnItemID8);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], value10.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
			OpexSheet.AddCustomName("Quarters_Plus_To_5000_Floater", OpexSheet.Cells[iRow, 4].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Quarters plus To 20000";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], value8.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("Quarters_Plus_To_20000_Fixed", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], value11.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
			OpexSheet.AddCustomName("Quarters_Plus_To_20000_Floater", OpexSheet.Cells[iRow, 4].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Quarters plus 20000";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], value9.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("Quarters_Plus_20000_Fixed", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], value12.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
			OpexSheet.AddCustomName("Quarters_Plus_20000_Floater", OpexSheet.Cells[iRow, 4].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "No quarters to 300";
			OpexSheet.Cells[iRow, 2].Text = "";
			int columnItemID9 = 813801;
			int columnItemID10 = 813811;
			// No quarters uses the breakpoints 300, 3000 and 3001. The rows are labelled to 300,
			// to 3000 and 3000.
			double value13 = _dbTechReader.GetItemFromTable(813801uL, 300.0, columnItemID9, 4010uL, columnItemID10);
			double value14 = _dbTechReader.GetItemFromTable(813801uL, 3000.0, columnItemID9, 4010uL, columnItemID10);
			double value15 = _dbTechReader.GetItemFromTable(813801uL, 3001.0, columnItemID9, 4010uL, columnItemID10);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], value13.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("No_Quarters_To_300_Fixed", OpexSheet.Cells[iRow, 3].ToString());
			int columnItemID11 = 814101;
			int columnItemID12 = 814111;
			double value16 = _dbTechReader.GetItemFromTable(814101uL, 300.0, columnItemID11, 4010uL, columnItemID12);
			double value17 = _dbTechReader.GetItemFromTable(814101uL, 3000.0, columnItemID11, 4010uL, columnItemID12);
			double value18 = _dbTechReader.GetItemFromTable(814101uL, 3001.0, columnItemID11, 4010uL, columnItemID12);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], value16.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
			OpexSheet.AddCustomName("No_Quarters_To_300_Floater", OpexSheet.Cells[iRow, 4].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "No quarters to 3000";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], value14.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("No_Quarters_To_3000_Fixed", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], value17.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
			OpexSheet.AddCustomName("No_Quarters_To_3000_Floater", OpexSheet.Cells[iRow, 4].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "No quarters 3000";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], value15.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("No_Quarters_3000_Fixed", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], value18.ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 4].StyleName = "EdNo";
			OpexSheet.AddCustomName("No_Quarters_3000_Floater", OpexSheet.Cells[iRow, 4].ToString());
			iRow += 2;
			OpexSheet.Cells[iRow, 0].Text = "Field / project data";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Supply base cost";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
			// The supply base cost is a single currency amount with the Curr unit. The two rows
			// below are percentages.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1204001uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
			OpexSheet.AddCustomName("_Supply_Base_Cost", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Onshore control allocation";
			OpexSheet.Cells[iRow, 2].Text = "%";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1204101uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Onshore_Control_Allocation", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Offshore support";
			OpexSheet.Cells[iRow, 2].Text = "%";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1204201uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("_Offshore_Support", OpexSheet.Cells[iRow, 3].ToString());
			iRow += 2;
			OpexSheet.Cells[iRow, 0].Text = "Cost share values";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Logistics share factor";
			OpexSheet.Cells[iRow, 2].Text = "%";
			// The share factors are named _ShareFactor_1 to _ShareFactor_3 in label order:
			// logistics, supply base and warehousing, then onshore control. Formulas rely on that
			// numbering, not on the labels.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1203301uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("_ShareFactor_1", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Supply base / warehousing share factor";
			OpexSheet.Cells[iRow, 2].Text = "%";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1203401uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("_ShareFactor_2", OpexSheet.Cells[iRow, 3].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Onshore control / comms. and support share factor";
			OpexSheet.Cells[iRow, 2].Text = "%";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1203501uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName("_ShareFactor_3", OpexSheet.Cells[iRow, 3].ToString());
			iRow += 2;
			OpexSheet.Cells[iRow, 0].Text = "Tariff rates";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
			OpexSheet.Cells[iRow, 3].Text = "Liquids";
			OpexSheet.Cells[iRow, 4].Text = "Gas";
			OpexSheet.Cells[iRow, 5].Text = "CO2";
			iRow++;
			// The tariff unit cells are plain text with the Lctxt style. Unlike the column 2
			// cells, they do not include the currency symbol.
			OpexSheet.Cells[iRow, 3].Text = "/bbl";
			OpexSheet.Cells[iRow, 3].StyleName = "Lctxt";
			OpexSheet.Cells[iRow, 4].Text = "/Mscf";
			OpexSheet.Cells[iRow, 4].StyleName = "Lctxt";
			OpexSheet.Cells[iRow, 5].Text = "/Mscf";
			OpexSheet.Cells[iRow, 5].StyleName = "Lctxt";
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Processing paid rate";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
			// The 4-dp style is set over the whole 4x3 tariff block first; the CO2 received cells
			// are then cleared back to the default style because they hold no value.
			OpexSheet.Cells[iRow, 3, iRow + 3, 5].StyleName = "EdNo4dp";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1205001uL, 16140uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.AddCustomName("_Processing_Paid_Rate_Liquid", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbCostReader.GetItem(1205201uL, 45050uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.AddCustomName("_Processing_Paid_Rate_Gas", OpexSheet.Cells[iRow, 4].ToString());
			// The CO2 paid rates are the literal 0 and do not come from the database. They are
			// still styled and named, so they can be edited in the sheet.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "0");
			OpexSheet.AddCustomName("_Processing_Paid_Rate_CO2", OpexSheet.Cells[iRow, 5].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Transportation paid rate";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1205101uL, 16140uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.AddCustomName("_Transportation_Paid_Rate_Liquid", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbCostReader.GetItem(1205301uL, 45050uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.AddCustomName("_Transportation_Paid_Rate_Gas", OpexSheet.Cells[iRow, 4].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "0");
			OpexSheet.AddCustomName("_Transportation_Paid_Rate_CO2", OpexSheet.Cells[iRow, 5].ToString());
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Processing received rate";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1205401uL, 16140uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.AddCustomName("_Processing_Received_Rate_Liquid", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbCostReader.GetItem(1205601uL, 45050uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.AddCustomName("_Processing_Received_Rate_Gas", OpexSheet.Cells[iRow, 4].ToString());
			OpexSheet.Cells[iRow, 5].StyleName = string.Empty;
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Transportation received rate";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(1205501uL, 16140uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.AddCustomName("_Transportation_Received_Rate_Liquid", OpexSheet.Cells[iRow, 3].ToString());
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], _dbCostReader.GetItem(1205701uL, 45050uL).ToString(CultureInfo.InvariantCulture));
			OpexSheet.AddCustomName("_Transportation_Received_Rate_Gas", OpexSheet.Cells[iRow, 4].ToString());
			OpexSheet.Cells[iRow, 5].StyleName = string.Empty;
			iRow++;
			// Each component section may add many rows, so the row limit is checked before each
			// one.
			CheckForEnoughRows(WhatAreEnoughRows, ref iRow);
			// Each builder takes the sheet and the cursor by ref and continues writing from where
			// the last section ended.
			GetTopsidesData(OpexSheet, ref iRow);
			CheckForEnoughRows(WhatAreEnoughRows, ref iRow);
			GetDrillingData(OpexSheet, ref iRow);
			CheckForEnoughRows(WhatAreEnoughRows, ref iRow);
			GetJacketsData(OpexSheet, ref iRow);
			CheckForEnoughRows(WhatAreEnoughRows, ref iRow);
			GetFloatersData(OpexSheet, ref iRow);
			CheckForEnoughRows(WhatAreEnoughRows, ref iRow);
			GetGBSsData(OpexSheet, ref iRow);
			CheckForEnoughRows(WhatAreEnoughRows, ref iRow);
			GetOffshoreLoadingsData(OpexSheet, ref iRow);
			CheckForEnoughRows(WhatAreEnoughRows, ref iRow);
			GetPipelinesData(OpexSheet, ref iRow);
			CheckForEnoughRows(WhatAreEnoughRows, ref iRow);
			GetPowerCablesData(OpexSheet, ref iRow);
			CheckForEnoughRows(WhatAreEnoughRows, ref iRow);
			GetWindFarmsData(OpexSheet, ref iRow);
			CheckForEnoughRows(WhatAreEnoughRows, ref iRow);
			GetSubseasData(OpexSheet, ref iRow);
			CheckForEnoughRows(WhatAreEnoughRows, ref iRow);
			// The user-defined component section is the last builder. No row check follows it, and
			// the resize below sets the final row count.
			GetUserDefinedComponentData(OpexSheet, ref iRow);
			// rowCount records the row count before the resize, so that only the newly added rows
			// get the background style below.
			int rowCount = OpexSheet.RowCount;
			// The final row allowance adds a fixed 1000 rows plus a per-component budget (200 for
			// each topside, 50 for subsea and wind farm, 25 for others), doubled, to leave room
			// for OpexCalculation.
			int val4 = WhatAreEnoughRows + 2 * (1000 + _noPipelines * 25 + _noTopsides * 200 + _noDrilling * 25 + _noJackets * 25 + _noGBSs * 25 + _noFloaters * 25 + _noPowerCables * 25 + _noSubseas * 50 + _noOffshoreLoadings * 25 + _noWindFarms * 50 + _noUserdefinedcomponents * 25);
			// Example: two topsides, three pipelines and one subsea give 1000 + 400 + 75 + 50 =
			// 1525. Doubled, this is 3050 rows on top of WhatAreEnoughRows.
			SetMaximumRow(val4);
			// Rows added by the resize get the background style the original grid received at the
			// start.
			if (OpexSheet.RowCount > rowCount)
			{
				OpexSheet.Cells[rowCount, 0, OpexSheet.RowCount - 1, OpexSheet.ColumnCount - 1].StyleName = "MainBackground";
			}
			// _noComponents is the sum of the eleven component counts used in the section calls.
			// It is computed after all the builders have run.
			_noComponents = _noTopsides + _noDrilling + _noJackets + _noFloaters + _noGBSs + _noOffshoreLoadings + _noPipelines + _noPowerCables + _noSubseas + _noWindFarms + _noUserdefinedcomponents;
			// The conversion column sits after the last year column, never before column 10.
			_colConversionn = 6 + _fieldLife;
			if (_colConversionn < 10)
			{
				_colConversionn = 10;
			}
			// GetColLetter turns the column index into the letter that formulas use. For a 20 year
			// field the index is 26; a 3 year field is lifted to 10.
			_colConversions = GetColLetter(_colConversionn);
			// OpexCalculation continues from the current iRow. It receives the conversion column,
			// the component totals and all the names defined above through class fields and sheet
			// names.
			OpexCalculation(OpexSheet, ref iRow);
			OpexSheet.ColumnHeaderVisible = false;
			OpexSheet.RowHeaderVisible = false;
			// Headers and gridlines are hidden after all content is written. One GridLine instance
			// of type None is shared by the horizontal and vertical settings.
			GridLine gridLine = new GridLine(GridLineType.None);
			OpexSheet.HorizontalGridLine = gridLine;
			OpexSheet.VerticalGridLine = gridLine;
			// The layout indices are stored as Tags in fixed cells of columns 0 to 2, so other
			// code can find section rows without rebuilding the sheet. The cell positions are a
			// fixed layout and must not move.
			OpexSheet.Cells[2, 0].Tag = _rowOpexStart;
			OpexSheet.Cells[3, 0].Tag = _rowOPTotal;
			OpexSheet.Cells[4, 0].Tag = _rowIMTop;
			OpexSheet.Cells[5, 0].Tag = _rowIMTotal;
			OpexSheet.Cells[6, 0].Tag = _rowPTTotal;
			OpexSheet.Cells[7, 0].Tag = _rowPLTotal;
			OpexSheet.Cells[8, 0].Tag = _rowLCTotal;
			OpexSheet.Cells[9, 0].Tag = _rowSSTotal;
			OpexSheet.Cells[10, 0].Tag = _rowWCTotal;
			OpexSheet.Cells[11, 0].Tag = _rowINTotal;
			OpexSheet.Cells[12, 0].Tag = _rowDCTotal;
			OpexSheet.Cells[13, 0].Tag = _rowFPTotal;
			OpexSheet.Cells[14, 0].Tag = _rowTRTotal;
			OpexSheet.Cells[15, 0].Tag = _rowOCTotal;
			OpexSheet.Cells[16, 0].Tag = _rowGrandTotal;
			OpexSheet.Cells[17, 0].Tag = _rowLSTotal;
			OpexSheet.Cells[18, 0].Tag = _rowCO2Total;
			OpexSheet.Cells[19, 0].Tag = _rowCO2Emissions;
			// Cell (20,0) holds the field life and (21,0) the one-based year row, so a reader can
			// rebuild year ranges without reading the Year name.
			OpexSheet.Cells[20, 0].Tag = _fieldLife;
			OpexSheet.Cells[21, 0].Tag = _yearRow;
			OpexSheet.Cells[22, 0].Tag = _rowPwR;
			OpexSheet.Cells[23, 0].Tag = _rowPnR;
			OpexSheet.Cells[24, 0].Tag = _rowPS;
			OpexSheet.Cells[25, 0].Tag = _OpsSupportRow;
			OpexSheet.Cells[26, 0].Tag = _colConversionn;
			// Only seven component counts are stored, in cells (30,0) to (36,0): topsides,
			// jackets, floaters, GBSs, offshore loadings, pipelines and subseas. Cells 27 to 29 of
			// column 0 get no Tag here.
			OpexSheet.Cells[30, 0].Tag = _noTopsides;
			OpexSheet.Cells[31, 0].Tag = _noJackets;
			OpexSheet.Cells[32, 0].Tag = _noFloaters;
			OpexSheet.Cells[33, 0].Tag = _noGBSs;
			OpexSheet.Cells[34, 0].Tag = _noOffshoreLoadings;
			OpexSheet.Cells[35, 0].Tag = _noPipelines;
			OpexSheet.Cells[36, 0].Tag = _noSubseas;
			// Column 1 holds the section start rows. Rows 8, 9, 14 and 15 of this column get no
			// Tag here.
			_opexSheet.Cells[2, 1].Tag = _rowOPStart;
			_opexSheet.Cells[3, 1].Tag = _rowIMPLTStart;
			_opexSheet.Cells[4, 1].Tag = _rowIMPLNStart;
			_opexSheet.Cells[5, 1].Tag = _rowIMSSStart;
			_opexSheet.Cells[6, 1].Tag = _rowIMStart;
			_opexSheet.Cells[7, 1].Tag = _rowLCStart;
			_opexSheet.Cells[10, 1].Tag = _rowWCStart;
			_opexSheet.Cells[11, 1].Tag = _rowINStart;
			_opexSheet.Cells[12, 1].Tag = _rowFPStart;
			_opexSheet.Cells[13, 1].Tag = _rowTRStart;
			_opexSheet.Cells[16, 1].Tag = _rowCO2Start;
			// Column 2 holds the totals for tariffs paid, tariffs received and leases in rows 2 to
			// 4.
			_opexSheet.Cells[2, 2].Tag = _rowTariffPaidTotal;
			_opexSheet.Cells[3, 2].Tag = _rowTariffReceivedTotal;
			_opexSheet.Cells[4, 2].Tag = _rowLeasesTotal;
		}
	}
}
