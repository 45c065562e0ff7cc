/*
 * Lays out the logistics-and-vehicles and insurance sections of the opex sheet as spreadsheet
 * formulas, not computed numbers. Each section writes a title and a years header, then blocks
 * where column 5 holds a single input or a life total and column 6 holds the first-year formula.
 * At the end, column 6 is copied right across the remaining years of field life. Block cost rows
 * are gathered into one formula string that becomes the section total, which is registered as
 * fixed opex. Both methods advance the shared ref row counter, record their start row in a field,
 * and tag that start row with the row after the section.
 */
using FarPoint.Win.Spread;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.QuestorShared;
namespace RalnoTo.Questor.Domain.Opex
{
	public sealed partial class OpexLngLiquefactionOnshore : OpexBase
	{
		/// <summary>
		/// Returns the zero-based index of the Total cost row and leaves iRow on the row after it.
		/// References are built as a column string plus a row number. iRow is zero-based and sheet
		/// references are one-based, so appending iRow points at the row just above, and iRow + 1
		/// points at the current row.
		/// </summary>
		private int LogisticsAndVehicles(SheetView OpexSheet, ref int iRow)
		{
			// Passed by ref to each InsertPageBreak call, so the count carries from one block to
			// the next and the calls must stay in sheet order.
			int noColCount = 5;
			string sExp = string.Empty;
			string sSpreadRefTransCostMethod = string.Empty;
			iRow++;
			int startRow = iRow;
			// Records where the section begins; at the end this same row gets, in its Tag, the row
			// after the section.
			_rowLGStart = iRow;
			DefineColumnWidths(iRow, 3);
			QUnit defaultQUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.QT_GEOGRAPHIC_DISTANCE).DefaultQUnit;
			// Kilometres per one default distance unit, e.g. about 1.609 if the default unit is
			// the mile. Distances are shown in the default unit and multiplied by DistConv inside
			// formulas to get km.
			double convFactor = CoreUnitDatabase.Convert(QUnitCategoryID.QT_GEOGRAPHIC_DISTANCE, defaultQUnit.ID, QUnitID.QU_KM, 1.0);
			iRow++;
			OpexSheet.Cells[iRow, 0].Text = "Logistics and vehicles";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
			iRow++;
			OpexSheet.Rows[iRow].Height = 7f;
			InsertYears(ref iRow);
			iRow++;
			OpexSheet.Rows[iRow].Height = 7f;
			// First row of the range that FillRange later copies to the right; every column-6
			// formula below is written for the first year only.
			int fillStartRow = iRow;
			InsertPageBreak(ref noColCount, iRow, 7);
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Expatriates";
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Distance";
			OpexSheet.Cells[iRow, 4].Text = defaultQUnit.Abbr;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexSheet.Cells[iRow, _colConversionn].Value = convFactor;
			OpexSheet.AddCustomName("DistConv", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
			// Shows a fixed 5000 km in the display unit, e.g. about 3107 if that unit is the mile;
			// the cost formula multiplies it back by DistConv.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "5000/DistConv");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("Expat_Dist", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Frequency";
			OpexSheet.Cells[iRow, 4].Text = "days";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// The trip interval defaults to _Expats_DaysOn; the cost formula divides 365 by it to
			// get trips per year.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Expats_DaysOn");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("Expat_Freq", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Method";
			OpexSheet.Cells[iRow, 4].Text = "";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Method is a zero-based choice index, and the formulas add 1 because INDEX rows start
			// at 1, so this default of 2 selects the third row of _Transportation_Labour.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "2");
			OpexSheet.Cells[iRow, 5].StyleName = "ETransportCombo";
			OpexSheet.AddCustomName("Expat_Method", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Number of men";
			OpexSheet.Cells[iRow, 4].Text = string.Empty;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Points at the row held in _RowTotalExpat (plus one for one-based addressing), so
			// that row must already be laid out when this section is built.
			sExp = _dataCol1s + (_RowTotalExpat + 1);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], sExp);
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			// Kept for the messing headcount and the pick-up count further down.
			int expatMenRow = iRow;
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Transportation cost";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Column 5 sums the _fieldLife yearly columns, 6 through _fieldLife + 5.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// Yearly cost = trips per year × unit rate for the chosen method × distance in km × 2
			// (out and back) × men from the row above. E.g. with a 14-day interval, rate 0.5, 100
			// km and 10 men: 365/14 ≈ 26.07, then × 0.5 × 100 × 2 × 10 ≈ 26,071 before
			// SpreadHelper.Round with -3.
			sExp = "(365/Expat_Freq)*INDEX(_Transportation_Labour,(Expat_Method+1),1)*(Expat_Dist*DistConv)*2*" + _dataCol1s + iRow;
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(sExp, -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			// Adds this cost row (iRow + 1, with the row pinned by $) to the running sum that
			// becomes the Total cost formula; the string starts with +, which the spreadsheet
			// reads as a unary plus.
			sSpreadRefTransCostMethod = sSpreadRefTransCostMethod + "+" + _dataCol1s + "$" + (iRow + 1);
			iRow++;
			OpexSheet.Rows[iRow].Height = 7f;
			// The management, other labour and messing blocks repeat this layout; only the
			// distance source, interval, default method and headcount row differ.
			InsertPageBreak(ref noColCount, iRow, 7);
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Management";
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Distance";
			OpexSheet.Cells[iRow, 4].Text = defaultQUnit.Abbr;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Divided by DistConv like the fixed expatriate distance, so the cost formula gets km
			// back by multiplying.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_PopCentreToPFDist/DistConv");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("Mngt_Dist", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Frequency";
			OpexSheet.Cells[iRow, 4].Text = "days";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Management_DaysOn");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("Mngt_Freq", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Method";
			OpexSheet.Cells[iRow, 4].Text = "";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Default method 0 selects the first row of _Transportation_Labour.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "0");
			OpexSheet.Cells[iRow, 5].StyleName = "ETransportCombo";
			OpexSheet.AddCustomName("Mngt_Method", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Number of men";
			OpexSheet.Cells[iRow, 4].Text = string.Empty;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			sExp = _dataCol1s + (_RowTotalMngt + 1);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], sExp);
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			int mngtMenRow = iRow;
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Transportation cost";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			sExp = "(365/Mngt_Freq)*INDEX(_Transportation_Labour,(Mngt_Method+1),1)*(Mngt_Dist*DistConv)*2*" + _dataCol1s + iRow;
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(sExp, -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			sSpreadRefTransCostMethod = sSpreadRefTransCostMethod + "+" + _dataCol1s + "$" + (iRow + 1);
			iRow++;
			OpexSheet.Rows[iRow].Height = 7f;
			InsertPageBreak(ref noColCount, iRow, 7);
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Other labour";
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Distance";
			OpexSheet.Cells[iRow, 4].Text = defaultQUnit.Abbr;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_PopCentreToLNGDist/DistConv");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("Other_Dist", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Frequency";
			OpexSheet.Cells[iRow, 4].Text = "days";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// An interval of 1 day gives 365 trips per year for other labour.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "1");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			OpexSheet.AddCustomName("Other_Freq", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Method";
			OpexSheet.Cells[iRow, 4].Text = "";
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "0");
			OpexSheet.Cells[iRow, 5].StyleName = "ETransportCombo";
			// Other_Method is also read by the consumables block, so the one choice drives both
			// labour and consumables transport.
			OpexSheet.AddCustomName("Other_Method", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Number of men";
			OpexSheet.Cells[iRow, 4].Text = string.Empty;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			sExp = _dataCol1s + (_RowTotalOthr + 1);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], sExp);
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			int otherMenRow = iRow;
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Transportation cost";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			sExp = "(365/Other_Freq)*INDEX(_Transportation_Labour,(Other_Method+1),1)*(Other_Dist*DistConv)*2*" + _dataCol1s + iRow;
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(sExp, -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			sSpreadRefTransCostMethod = sSpreadRefTransCostMethod + "+" + _dataCol1s + "$" + (iRow + 1);
			iRow++;
			OpexSheet.Rows[iRow].Height = 7f;
			InsertPageBreak(ref noColCount, iRow, 5);
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Messing";
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Cost per man per day";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr&\"/man/d\"");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Messing");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Total men on site";
			OpexSheet.Cells[iRow, 4].Text = string.Empty;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Headcount sums the three men rows recorded above: expatriates, management and other
			// labour.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + (expatMenRow + 1) + "+" + _dataCol1s + (mngtMenRow + 1) + "+" + _dataCol1s + (otherMenRow + 1));
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Cost";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// Yearly messing cost = rate per man per day (two rows up) × men on site (row above) ×
			// _OnstreamDays; e.g. 30 × 200 × 350 = 2,100,000.
			sExp = _dataColns + (iRow - 1) + "*" + _dataCol1s + iRow + "*_OnstreamDays";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(sExp, -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			sSpreadRefTransCostMethod = sSpreadRefTransCostMethod + "+" + _dataCol1s + "$" + (iRow + 1);
			iRow++;
			OpexSheet.Rows[iRow].Height = 7f;
			InsertPageBreak(ref noColCount, iRow, 5);
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Consumables";
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Transportation(% of consumable costs)";
			OpexSheet.Cells[iRow, 4].Text = string.Empty;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// The percentage is chosen by the other-labour method, with the same +1 shift to
			// one-based INDEX rows.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "INDEX(_Transportation_Percent,(Other_Method+1),1)");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Cost of consumables (excluding fuel gas)";
			OpexSheet.Cells[iRow, 4].Text = string.Empty;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Consumables total minus fuel gas, and minus power only when a power row exists
			// (_RowConsumablesPower above 0).
			sExp = _dataCol1s + (_RowConsumablesTotal + 1) + "-" + _dataCol1s + (_RowConsumablesFuelGas + 1);
			if (_RowConsumablesPower > 0)
			{
				sExp = sExp + "-" + _dataCol1s + (_RowConsumablesPower + 1);
			}
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], sExp);
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Transportation cost";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// Percentage from two rows up × consumables cost from the row above ÷ 100; e.g. 5 ×
			// 2,000,000 / 100 = 100,000.
			sExp = _dataColns + (iRow - 1) + "*" + _dataCol1s + iRow + "/100";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(sExp, -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			sSpreadRefTransCostMethod = sSpreadRefTransCostMethod + "+" + _dataCol1s + "$" + (iRow + 1);
			iRow++;
			OpexSheet.Rows[iRow].Height = 7f;
			InsertPageBreak(ref noColCount, iRow, 5);
			// Sum of the per-train tanker names, e.g. (_LNG_Tankers_1+_LNG_Tankers_2) for two
			// trains; with no trains it is the literal 0, so the tanker row still holds a valid
			// formula.
			string tankerCountExpr = string.Empty;
			string truckFactor;
			if (_noLNG > 0)
			{
				tankerCountExpr += "(";
				string separator = string.Empty;
				for (int i = 1; i <= _noLNG; i++)
				{
					tankerCountExpr = tankerCountExpr + separator + "_LNG_Tankers_" + i.ToString();
					separator = "+";
				}
				tankerCountExpr += ")";
			}
			else
			{
				tankerCountExpr = "0";
			}
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Tugs";
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Cost per tanker";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr&\"/Tanker\"");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Tugs");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Number of tankers";
			OpexSheet.Cells[iRow, 4].Text = string.Empty;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], tankerCountExpr);
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Cost";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// Cost per tanker (two rows up) × tanker count (row above).
			sExp = _dataColns + (iRow - 1) + "*" + _dataCol1s + iRow;
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(sExp, -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			sSpreadRefTransCostMethod = sSpreadRefTransCostMethod + "+" + _dataCol1s + "$" + (iRow + 1);
			iRow++;
			OpexSheet.Rows[iRow].Height = 7f;
			InsertPageBreak(ref noColCount, iRow, 11);
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Vehicles";
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Car lease rate / vehicle";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr&\"/yr\"");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Cars");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Number of cars";
			OpexSheet.Cells[iRow, 4].Text = string.Empty;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// The car count is written as 0, so the car term of the vehicle cost adds nothing
			// unless this cell changes.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Pick-up / 4WD lease rate / vehicle";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr&\"/yr\"");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Pick_ups");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Number of pick-ups / 4WD";
			OpexSheet.Cells[iRow, 4].Text = string.Empty;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// One pick-up per management and expatriate man.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + (mngtMenRow + 1) + "+" + _dataCol1s + (expatMenRow + 1));
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Truck lease rate / vehicle";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr&\"/yr\"");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Trucks");
			OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
			// When there are no components, the prefix 0 * forces the truck count to zero.
			truckFactor = ((_noComponents <= 0) ? "0 * " : string.Empty);
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Number of trucks";
			OpexSheet.Cells[iRow, 4].Text = string.Empty;
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			// Trucks: one plus one per 50 other-labour men, passed through SpreadHelper.Round with
			// 0 digits; e.g. 120 men gives 1 + 2.4 = 3.4 before rounding.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], truckFactor + SpreadHelper.Round("1+" + _dataCol1s + (otherMenRow + 1) + "/50", 0));
			OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 2].Text = "Cost";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// Pairs each lease rate with the count below it across the six rows above: iRow - 5 is
			// the car rate, iRow - 4 the car count, and so on down to the truck count in the row
			// above.
			sExp = "(" + _dataColns + (iRow - 5) + "*" + _dataCol1s + (iRow - 4);
			sExp = sExp + "+" + _dataColns + (iRow - 3) + "*" + _dataCol1s + (iRow - 2);
			sExp = sExp + "+" + _dataColns + (iRow - 1) + "*" + _dataCol1s + iRow + ")";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(sExp, -3));
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			sSpreadRefTransCostMethod = sSpreadRefTransCostMethod + "+" + _dataCol1s + "$" + (iRow + 1);
			iRow++;
			OpexSheet.Rows[iRow].Height = 7f;
			iRow++;
			ShowHeaderText(iRow);
			OpexSheet.Cells[iRow, 1].Text = "Total cost";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// Sum of the seven block cost rows collected above: three labour transport rows,
			// messing, consumables, tugs and vehicles.
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], sSpreadRefTransCostMethod);
			AddRowToFixedOpexCost(iRow);
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			// Copies column 6 of every row from fillStartRow through the total into the next
			// _fieldLife - 1 columns, so each year column gets the same formulas.
			OpexSheet.FillRange(fillStartRow, 6, iRow - fillStartRow + 1, 1, _fieldLife - 1, FillDirection.Right);
			iRow++;
			// The Tag on the start row holds the row after the section.
			OpexSheet.Cells[startRow, 1].Tag = iRow;
			return iRow - 1;
		}
		/// <summary>
		/// Builds the insurance section the same way: title, years header, one component block for
		/// the LNG trains, then a total registered as fixed opex and filled across field life. iRow
		/// is left on the row after the section.
		/// </summary>
		private void Insurance(SheetView OpexSheet, ref int iRow)
		{
			// Page-break row count for this section, carried by ref through the block builder.
			int pageRowCount = 4;
			string sumExpression = string.Empty;
			iRow++;
			int startRow = iRow;
			_rowINStart = iRow;
			DefineColumnWidths(iRow, 5);
			iRow++;
			OpexSheet.Cells[iRow, 0].Text = "Insurance";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
			iRow++;
			OpexSheet.Rows[iRow].Height = 7f;
			InsertYears(ref iRow);
			iRow++;
			OpexSheet.Rows[iRow].Height = 7f;
			int fillStartRow = iRow;
			// Adds nothing when _noLNG is zero or less, which leaves sumExpression empty.
			BuildInsuranceBlock(OpexSheet, ref iRow, ref pageRowCount, _noLNG, "LNG liquefaction facilities", "LNG", "LNG", ref sumExpression);
			iRow++;
			OpexSheet.Cells[iRow, 1].Text = "Total insurance cost";
			ShowHeaderText(iRow);
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
			OpexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
			OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// An empty sumExpression would give an empty formula, so the total falls back to 0.
			if (sumExpression.Length == 0)
			{
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
			}
			else
			{
				OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], sumExpression);
			}
			OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
			AddRowToFixedOpexCost(iRow);
			// Fills every year column from fillStartRow down to the total row.
			OpexSheet.FillRange(fillStartRow, 6, iRow - fillStartRow + 1, 1, _fieldLife - 1, FillDirection.Right);
			iRow++;
			OpexSheet.Cells[startRow, 1].Tag = iRow;
		}
		/// <summary>
		/// Writes one component group: a title, one row per component via BuildInsuranceRow, total
		/// CAPEX, the default and yearly rates, and the cost, then appends the cost row to
		/// sumExpression. It writes nothing when compCount is zero or negative.
		/// </summary>
		private void BuildInsuranceBlock(SheetView opexSheet, ref int iRow, ref int pageRowCount, int compCount, string compTitle, string compPrefix, string percentSuffix, ref string sumExpression)
		{
			if (compCount <= 0)
			{
				return;
			}
			// 5 + compCount matches the rows written here: the title, compCount component rows and
			// four summary rows.
			InsertPageBreak(ref pageRowCount, iRow, 5 + compCount);
			iRow++;
			ShowHeaderText(iRow);
			opexSheet.Cells[iRow, 1].Text = compTitle;
			string capexExpression = string.Empty;
			for (int i = 1; i <= compCount; i++)
			{
				iRow++;
				// BuildInsuranceRow appends each component's CAPEX reference to capexExpression.
				BuildInsuranceRow(opexSheet, iRow, compPrefix, i, ref capexExpression);
			}
			iRow++;
			ShowHeaderText(iRow);
			opexSheet.Cells[iRow, 1].Text = "Total CAPEX";
			OpexBase.SetSpreadFormula(opexSheet.Cells[iRow, 4], "Curr");
			opexSheet.Cells[iRow, 4].StyleName = "unit";
			// The leading 0 gives the appended + terms a value to follow and keeps the formula
			// valid if nothing was appended.
			OpexBase.SetSpreadFormula(opexSheet.Cells[iRow, 6], "0" + capexExpression);
			opexSheet.Cells[iRow, 6].StyleName = "LcCur";
			iRow++;
			opexSheet.Cells[iRow, 1].Text = "Insurance rate % of CAPEX default";
			ShowHeaderText(iRow);
			opexSheet.Cells[iRow, 4].Text = "%";
			opexSheet.Cells[iRow, 4].StyleName = "unit";
			// The default rate name is _Ins_Pct plus the suffix, e.g. _Ins_PctLNG for the LNG
			// call.
			OpexBase.SetSpreadFormula(opexSheet.Cells[iRow, 5], "_Ins_Pct" + percentSuffix);
			opexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
			iRow++;
			ShowHeaderText(iRow);
			opexSheet.Cells[iRow, 1].Text = "Insurance rate % of CAPEX";
			opexSheet.Cells[iRow, 4].Text = "%";
			opexSheet.Cells[iRow, 4].StyleName = "unit";
			// The first-year rate takes the default from the row above; FillRange copies it across
			// the years.
			OpexBase.SetSpreadFormula(opexSheet.Cells[iRow, 6], _dataColns + iRow);
			opexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
			iRow++;
			ShowHeaderText(iRow);
			opexSheet.Cells[iRow, 1].Text = "Insurance cost";
			OpexBase.SetSpreadFormula(opexSheet.Cells[iRow, 4], "Curr");
			opexSheet.Cells[iRow, 4].StyleName = "unit";
			OpexBase.SetSpreadFormula(opexSheet.Cells[iRow, 5], "SUM(" + opexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
			opexSheet.Cells[iRow, 5].StyleName = "LcCur";
			// Cost = total CAPEX three rows up × rate in the row above ÷ 100; e.g. 500,000,000 ×
			// 0.75 / 100 = 3,750,000.
			OpexBase.SetSpreadFormula(opexSheet.Cells[iRow, 6], SpreadHelper.Round(_dataCol1s + (iRow - 2) + "*" + _dataCol1s + iRow + "/100", -3));
			opexSheet.Cells[iRow, 6].StyleName = "LcCur";
			// Adds this cost row, without a $ pin, to the section total.
			sumExpression = sumExpression + "+" + _dataCol1s + (iRow + 1);
			iRow++;
			opexSheet.Rows[iRow].Height = 7f;
		}
	}
}
