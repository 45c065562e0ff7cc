/*
 * Builds the onshore logistics and vehicles block of the opex spreadsheet by writing labels,
 * styles and formula strings cell by cell, and mirrors each input or result cell in an OpexNode
 * tree under a "Logistics and vehicles" node. It covers seven sections in order: transport for
 * expatriates, management and other labour, messing, consumables transport, vehicles, and optional
 * user defined components. Each section's cost row is added to a running sum that feeds a final
 * total row. Yearly formulas are written only in column 6, and a single fill at the end copies
 * them right across the field-life columns. The code depends on rows and custom names made
 * elsewhere in OpexOnshore, such as the personnel total rows and consumables rows, so those must
 * exist before this method runs.
 */
using System;
using System.Text;
using FarPoint.Win.Spread;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.QuestorShared;

namespace RalnoTo.Questor.Domain.Opex
{
    /// <summary>
    /// Opex implementation specific to onshore fields
    /// </summary>
    public sealed partial class OpexOnshore : OpexBase
    {
        /// <summary>
        /// Fills the logistics and vehicles sheet
        /// </summary>
        /// <param name="OpexSheet">Quickview sheet to fill in</param>
        private int LogisticsAndVehicles(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
        {
            // Page counter passed by reference to every InsertPageBreak call; it starts at 5 for
            // this sheet.
            int iPage = 5;
            string sSum = String.Empty;
            string sFormula = String.Empty;
            // The first row after the caller's last row becomes the start of this block.
            iRow++;

            int iPageStart = iRow;
            // Records the block's first row both locally and in a field; the local copy later
            // receives the end-row Tag.
            _rowLGStart = iRow;
            DefineColumnWidths(iRow, 3);

            // Distances are shown in the default unit of the Distance category, while the cost
            // formulas work in kilometres.
            QUnit QU = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Distance).DefaultQUnit;
            // DistConv is the result of converting 1.0 of the display unit to kilometres. Formulas
            // divide by it to show a kilometre figure in display units and multiply by it to
            // return to kilometres. For example, if DistConv were 1.609, the 5000 default below
            // would show as about 3107 and convert back to 5000 km.
            double dDistConvInternal = CoreUnitDatabase.Convert(QUnitCategoryID.Distance, QU.ID, QUnitID.Kilometre, 1.0);

            iRow++;
            OpexSheet.Cells[iRow, 0].Text = "Logistics and vehicles";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            
            OpexNode logVehs = OpexNode.Create(nodeParent, "LogAndVeh", "Logistics and vehicles");

            // Leave a blank row after the page title        
            iRow++;
            OpexSheet.Rows[iRow].Height = 7;

            InsertYears(ref iRow);

            // Leave a blank row after the page title        
            iRow++;
            OpexSheet.Rows[iRow].Height = 7;

            // First row covered by the final FillRange; every yearly formula from here to the
            // total row is copied right from column 6.
            int staffRowStart = iRow;

            InsertPageBreak(ref iPage, iRow, 7);

            // staff (external) transport cost
            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Expatriates";
            OpexNode expat = OpexNode.Create(logVehs, "Expatriates", "Expatriates");

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Distance";
            OpexSheet.Cells[iRow, 4].Text = QU.Abbr;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The conversion factor lives in a cell, and DistConv names that cell, so every later
            // formula that uses DistConv reads this one value.
            OpexSheet.Cells[iRow, _colConversionn].Value = dDistConvInternal;
            OpexSheet.AddCustomName("DistConv", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
            // Sets the default expatriate distance to 5000 km, expressed in the display unit.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "5000/DistConv");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            // Registers the distance cell under a personnel-type name so the cost formula, and
            // formulas elsewhere, can refer to it by name instead of by address.
            string sExpDist = PersonnelTypeRotationDistanceCustomName(PersonnelType.Expat);
            OpexSheet.AddCustomName(sExpDist, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, expat, "Distance", "Distance", QValueType.Number, iRow, 5, QU.Abbr);

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Frequency";
            OpexSheet.Cells[iRow, 4].Text = "days";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Expats_DaysOn");
            OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
            string sExpFreq = PersonnelTypeRotationFrequencyCustomName(PersonnelType.Expat);
            OpexSheet.AddCustomName(sExpFreq, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, expat, "Frequency", "Frequency", QValueType.Number, iRow, 5, "days");

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Method";
            OpexSheet.Cells[iRow, 4].Text = "";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Method is a 0-based index into the TransportMethod option list shown by the combo
            // style; expatriates default to 2.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "2");
            OpexSheet.Cells[iRow, 5].StyleName = "ETransportCombo";
            string sExpMeth = PersonnelTransportMethodCustomName(PersonnelType.Expat);
            OpexSheet.AddCustomName(sExpMeth, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateListValue(OpexSheet, expat, "Method", "Method", iRow, 5, OpexOptionLists.TransportMethod);

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Number of men";
            OpexSheet.Cells[iRow, 4].Text = String.Empty;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Links the yearly head count to the expatriate total row elsewhere on the sheet. The
            // +1 turns the 0-based row index into the 1-based row used in formula text.
            sFormula = _dataCol1s + (_RowTotalExpat + 1);
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], sFormula);
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            // Saved for the messing head count and the pick-up count later on.
            int staffNumRow = iRow;
            OpexNode.CreateYearlyValue(OpexSheet, expat, "NumMen", "Number of men", QValueType.Number, iRow, 6, _fieldLife);

            // Names the full yearly range, _fieldLife cells starting at column 6. For example, a
            // field life of 20 gives columns 6 to 25.
            OpexSheet.AddCustomName(PersonnelNumberOfMenCustomName(PersonnelType.Expat),
                OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transportation cost";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Column 5 shows the lifetime sum of the same _fieldLife yearly columns, 6 through
            // _fieldLife + 5.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // The yearly cost is trips per year (365 divided by the rotation days), times the rate
            // picked from _Transportation_Labour by method, times the distance in km, times 2,
            // times the head count. INDEX is 1-based, hence method + 1, so method 2 reads row 3.
            // The last term, _dataCol1s + iRow, is 1-based and so points at the previous sheet
            // row, the number-of-men row. For example, 28 days, 5000 km and 10 men gives about
            // 13.04 × rate × 5000 × 2 × 10.
            sFormula = "(365/" + sExpFreq + ")" +
                                "*INDEX(_Transportation_Labour,(" + sExpMeth + "+1),1)" +
                                "*(" + sExpDist + "*DistConv)" +
                                "*2" +
                                "*" + _dataCol1s + iRow;
            // The cost is rounded with -3 digits through SpreadHelper.Round.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(sFormula, -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // Appends this cost row to the running total with its row locked by "$", so the
            // reference keeps its row when the formula is filled to the right. The leading "+" is
            // harmless in the final formula.
            sSum = sSum + "+" + _dataCol1s + "$" + (iRow + 1);

            // mngt transport cost
            iRow++;
            OpexSheet.Rows[iRow].Height = 7;
            InsertPageBreak(ref iPage, iRow, 7);
            
            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Management";
            OpexNode mgmt = OpexNode.Create(logVehs, PersonnelType.Management.ToString(), "Management");

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Distance";
            OpexSheet.Cells[iRow, 4].Text = QU.Abbr;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Management and other labour default to the distance from the population centre
            // instead of a fixed 5000 km.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_PopCentreToPFDist/DistConv");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            string sMngDist = PersonnelTypeRotationDistanceCustomName(PersonnelType.Management);
            OpexSheet.AddCustomName(sMngDist, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, mgmt, "Distance", "Distance", QValueType.Number, iRow, 5, QU.Abbr);

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Frequency";
            OpexSheet.Cells[iRow, 4].Text = "days";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Management_DaysOn");
            OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
            string sMngFreq = PersonnelTypeRotationFrequencyCustomName(PersonnelType.Management);
            OpexSheet.AddCustomName(sMngFreq, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, mgmt, "Frequency", "Frequency", QValueType.Number, iRow, 5, "days");

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Method";
            OpexSheet.Cells[iRow, 4].Text = "";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Picks method 2 only when the airstrip flag is true and the named management distance
            // is over 50; otherwise it picks method 0.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5],
            "IF(AND(IN_Airstrip=true,Mngt_Dist>50),2,0)");
            OpexSheet.Cells[iRow, 5].StyleName = "ETransportCombo";
            string sMngMeth = PersonnelTransportMethodCustomName(PersonnelType.Management);
            OpexSheet.AddCustomName(sMngMeth, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateListValue(OpexSheet, mgmt, "Method", "Method", iRow, 5, OpexOptionLists.TransportMethod);

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Number of men";
            OpexSheet.Cells[iRow, 4].Text = String.Empty;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Same pattern as the expatriate section, but taking the head count from the
            // management total row.
            sFormula = _dataCol1s + (_RowTotalMngt + 1);
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], sFormula);
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            int mngNumRow = iRow;
            OpexNode.CreateYearlyValue(OpexSheet, mgmt, "NumMen", "Number of men", QValueType.Number, iRow, 6, _fieldLife);

            OpexSheet.AddCustomName(PersonnelNumberOfMenCustomName(PersonnelType.Management),
                OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transportation cost";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // Identical cost formula to the expatriate one, built from the management names. It
            // again relies on the number-of-men row sitting directly above.
            sFormula = "(365/" + sMngFreq + ")" +
                                "*INDEX(_Transportation_Labour,(" + sMngMeth + "+1),1)" +
                                "*(" + sMngDist + "*DistConv)" +
                                "*2" +
                                "*" + _dataCol1s + iRow;
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(sFormula, -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            // Second contribution to the running total.
            sSum = sSum + "+" + _dataCol1s + "$" + (iRow + 1);

            // other labour transport cost
            iRow++;
            OpexSheet.Rows[iRow].Height = 7;
            InsertPageBreak(ref iPage, iRow, 7);

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Other labour";
            OpexNode other = OpexNode.Create(logVehs, PersonnelType.OtherLabour.ToString(), "Other labour");

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Distance";
            OpexSheet.Cells[iRow, 4].Text = QU.Abbr;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_PopCentreToPFDist/DistConv");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            string sOthDist = PersonnelTypeRotationDistanceCustomName(PersonnelType.OtherLabour);
            OpexSheet.AddCustomName(sOthDist, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, other, "Distance", "Distance", QValueType.Number, iRow, 5, QU.Abbr);

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Frequency";
            OpexSheet.Cells[iRow, 4].Text = "days";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_OpPersonnel_DaysOn");
            OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
            string sOthFreq = PersonnelTypeRotationFrequencyCustomName(PersonnelType.OtherLabour);
            OpexSheet.AddCustomName(sOthFreq, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, other, "Frequency", "Frequency", QValueType.Number, iRow, 5, "days");

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Method";
            OpexSheet.Cells[iRow, 4].Text = "";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            SetSpreadFormula(OpexSheet.Cells[iRow, 5],
            "IF(AND(IN_Airstrip=true,Other_Dist>50),2,0)");

            OpexSheet.Cells[iRow, 5].StyleName = "ETransportCombo";
            string sOthMeth = PersonnelTransportMethodCustomName(PersonnelType.OtherLabour);
            OpexSheet.AddCustomName(sOthMeth, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateListValue(OpexSheet, other, "Method", "Method", iRow, 5, OpexOptionLists.TransportMethod);

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Number of men";
            OpexSheet.Cells[iRow, 4].Text = String.Empty;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Head count comes from the other-labour total row; othNumRow is saved below for the
            // truck count.
            sFormula = _dataCol1s + (_RowTotalOthr + 1);
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], sFormula);
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            int othNumRow = iRow;
            OpexNode.CreateYearlyValue(OpexSheet, other, "NumMen", "Number of men", QValueType.Number, iRow, 6, _fieldLife);

            OpexSheet.AddCustomName(PersonnelNumberOfMenCustomName(PersonnelType.OtherLabour),
                OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transportation cost";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            sFormula = "(365/" + sOthFreq + ")" +
                                "*INDEX(_Transportation_Labour,(" + sOthMeth + "+1),1)" +
                                "*(" + sOthDist + "*DistConv)" +
                                "*2" +
                                "*" + _dataCol1s + iRow;
            // Same cost formula as the other personnel sections, built from the other-labour
            // names.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(sFormula, -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            sSum = sSum + "+" + _dataCol1s + "$" + (iRow + 1);

            // messing
            iRow++;
            OpexSheet.Rows[iRow].Height = 7;
            InsertPageBreak(ref iPage, iRow, 5);

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Messing";
            OpexNode messing = OpexNode.Create(logVehs, "Messing", "Messing");

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Cost per man per day";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr&\"/man/d\"");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Messing");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexNode.CreateValue(OpexSheet, messing, "UnitCost", "Cost per man per day", QValueType.Number, iRow, 5, GetCurrencyPerUnit("man/d"));

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Total men on site";
            OpexSheet.Cells[iRow, 4].Text = String.Empty;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Total men on site is the sum of the three head-count rows saved above, each
            // converted to a 1-based reference.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], _dataCol1s + (staffNumRow + 1) + "+" + _dataCol1s + (mngNumRow + 1) + "+" + _dataCol1s + (othNumRow + 1));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, messing, "NumMen", "Total men on site", QValueType.Number, iRow, 6, _fieldLife);

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Cost";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // Cost = cost per man per day × men on site × _OnstreamDays. With the cost row at
            // index r, the _dataColns reference r-1 is the unit-cost row two rows up, and the
            // _dataCol1s reference r is the head-count row directly above. For example, 50 per day
            // × 30 men × 365 days gives 547,500, rounded to 548,000.
            sFormula = _dataColns + (iRow - 1) + "*" + _dataCol1s + iRow + "*_OnstreamDays";
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(sFormula, -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            sSum = sSum + "+" + _dataCol1s + "$" + (iRow + 1);

            // consumables
            iRow++;
            OpexSheet.Rows[iRow].Height = 7;
            InsertPageBreak(ref iPage, iRow, 5);

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Consumables";
            OpexNode consumables = OpexNode.Create(logVehs, "Consumables", "Consumables");

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transportation (% of consumable costs)";
            OpexSheet.Cells[iRow, 4].Text = "%";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The transport percentage is chosen by the other-labour transport method, again
            // offset by 1 for INDEX.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "INDEX(_Transportation_Percent,(Other_Method+1),1)");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexNode.CreateValue(OpexSheet, consumables, "Transportation", "Transportation (% of consumable costs)", QValueType.Number, iRow, 5, "%");

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Cost of consumables (excluding fuel gas)";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexNode.CreateYearlyValue(OpexSheet, consumables, "Cost", "Cost of consumables (excluding fuel gas)", QValueType.Number, iRow, 6, _fieldLife, GetCurrency());
            // Starts from the consumables total row. Each fuel gas or power row is subtracted only
            // when its row field is greater than 0, so a field left at 0 means that row is absent.
            sFormula = _dataCol1s + (_RowConsumablesTotal + 1);
            if (_RowConsumablesExternalFuelGas > 0)
            {
                sFormula = sFormula + "-" + _dataCol1s + (_RowConsumablesExternalFuelGas + 1);
            }

            if (_RowConsumablesOwnFuelGas > 0)
            {
                sFormula = sFormula + "-" + _dataCol1s + (_RowConsumablesOwnFuelGas + 1);
            }

            if (_RowConsumablesPower > 0)
            {
                sFormula = sFormula + "-" + _dataCol1s + (_RowConsumablesPower + 1);
            }

            SetSpreadFormula(OpexSheet.Cells[iRow, 6], sFormula);
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Transportation cost";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // Transport cost = consumables cost in the row directly above × the percentage two
            // rows up ÷ 100. For example, 2,000,000 at 5% gives 100,000.
            sFormula = _dataColns + (iRow - 1) + "*" + _dataCol1s + iRow + "/100";
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(sFormula, -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            sSum = sSum + "+" + _dataCol1s + "$" + (iRow + 1);

            // vehicle costs
            iRow++;
            OpexSheet.Rows[iRow].Height = 7;
            InsertPageBreak(ref iPage, iRow, 11);

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Vehicles";
            OpexNode vehicles = OpexNode.Create(logVehs, "Vehicles", "Vehicles");

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Car lease rate / vehicle";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr&\"/yr\"");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Cars");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexNode.CreateValue(OpexSheet, vehicles, "CarLeaseRate", "Car lease rate / vehicle", QValueType.Number, iRow, 5, GetCurrencyPerUnit("yr"));

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Number of cars";
            OpexSheet.Cells[iRow, 4].Text = String.Empty;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The number of cars defaults to zero in every year.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, vehicles, "NumCars", "Number of cars", QValueType.Number, iRow, 6, _fieldLife);

            OpexSheet.AddCustomName(NumberOfVehiclesCustomName(VehicleType.Car),
                OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Pick-up / 4WD lease rate / vehicle";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr&\"/yr\"");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Pick_ups");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexNode.CreateValue(OpexSheet, vehicles, "PickUpLeaseRate", "Pick-up / 4WD lease rate / vehicle", QValueType.Number, iRow, 5, GetCurrencyPerUnit("yr"));

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Number of pick-ups / 4WD";
            OpexSheet.Cells[iRow, 4].Text = String.Empty;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // One pick-up per management and per expatriate head, taken from the two saved
            // head-count rows.
            sFormula = _dataCol1s + (mngNumRow + 1) + "+" + _dataCol1s + (staffNumRow + 1);
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], sFormula);
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, vehicles, "NumPickUps", "Number of pick-ups / 4WD", QValueType.Number, iRow, 6, _fieldLife);

            OpexSheet.AddCustomName(NumberOfVehiclesCustomName(VehicleType.Pickup4WD),
                OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Truck lease rate / vehicle";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr&\"/yr\"");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Trucks");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexNode.CreateValue(OpexSheet, vehicles, "TruckLeaseRate", "Truck lease rate / vehicle", QValueType.Number, iRow, 5, GetCurrencyPerUnit("yr"));

            // When _noComponents is not positive, a "0 * " prefix forces the truck count to zero.
            string sNoComponents = _noComponents > 0 ? string.Empty : "0 * ";

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Number of trucks";
            OpexSheet.Cells[iRow, 4].Text = String.Empty;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Trucks = 1 + other labour / 50, rounded to whole units. For example, 120 other
            // labour gives 3.4, which rounds to 3.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], sNoComponents + SpreadHelper.Round("1+" + _dataCol1s + (othNumRow + 1) + "/50", 0));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, vehicles, "NumTrucks", "Number of trucks", QValueType.Number, iRow, 6, _fieldLife);

            OpexSheet.AddCustomName(NumberOfVehiclesCustomName(VehicleType.Truck),
                OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 2].Text = "Cost";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // Sums rate × count for cars, pick-ups and trucks. The offsets iRow-5 to iRow are
            // 1-based, so they point at the six sheet rows just above: car rate, car count,
            // pick-up rate, pick-up count, truck rate and truck count. Inserting or reordering any
            // of those rows breaks the pairing.
            sFormula = "(" + _dataColns + (iRow - 5) + "*" + _dataCol1s + (iRow - 4);
            sFormula = sFormula + "+" + _dataColns + (iRow - 3) + "*" + _dataCol1s + (iRow - 2);
            sFormula = sFormula + "+" + _dataColns + (iRow - 1) + "*" + _dataCol1s + iRow + ")";
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(sFormula, -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            sSum = sSum + "+" + _dataCol1s + "$" + (iRow + 1);

            //user defined components
            if (_noUserdefinedcomponents > 0)
            {
                // Holds the "+row" references to each component's total row; it is used only to
                // build the component subtotal.
                string sSum1 = string.Empty;

                iRow++;
                OpexSheet.Rows[iRow].Height = 7;
                InsertPageBreak(ref iPage, iRow, 17, 24);

                iRow++;
                OpexSheet.Cells[iRow, 1].Text = "User defined components";
                OpexSheet.Cells[iRow, 1].StyleName = "LcTxtBold";
                OpexNode udcs = OpexNode.Create(logVehs, "UDCs", "User defined components");

                // Components are numbered from 1, so each one's name and cost come from names
                // suffixed _1, _2 and so on up to the count.
                for (int j = 1; j <= _noUserdefinedcomponents; j++)
                {
                    InsertPageBreak(ref iPage, iRow, 3);

                    iRow++;
                    ShowHeaderText(iRow);
                    // The label cell shows the component's name from a named cell rather than
                    // fixed text.
                    SetSpreadFormula(OpexSheet.Cells[iRow, 1], "UDC_Name_" + j);
                    OpexNode currUDC = OpexNode.Create(udcs, GetComponentId("UDC", j), GetComponentAlias("UDC", j));

                    iRow++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 2].Text="Annual cost";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/yr\"");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_UDC_Logistics_Vehicles_Cost_" + j);
                    OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
                    OpexNode.CreateValue(OpexSheet, currUDC, "AnnCost", "Annual unit cost", QValueType.Number, iRow, 5, GetCurrencyPerUnit("yr"));

                    iRow++;
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 2].Text = "Total";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                    OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                    // The first year of the total takes the annual cost cell in the row above, and
                    // the FillRange below copies it across the remaining years.
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], OpexSheet.Cells[iRow - 1, 5].ToString());
                    OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
                    OpexNode.CreateYearlyValue(OpexSheet, currUDC, "Total", "Total cost", QValueType.Number, iRow, 6, _fieldLife, GetCurrency());

                    OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

                    // These references have no "$" row lock, unlike those in sSum.
                    sSum1 = sSum1 + "+" + _dataCol1s + (iRow + 1);
                }

                iRow++;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Total cost user defined components";
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                // The leading "0" gives a valid formula body before the "+" terms are appended.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round("0" + sSum1, -3));
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

                //UDC costs get added in to all vehicle cost for logistics sheet
                OpexNode.CreateYearlyValue(OpexSheet, logVehs, "Total UDC", "Total UDC cost", QValueType.Number, iRow, 6, _fieldLife, GetCurrency());

                // The user defined components subtotal becomes one more term of the overall total.
                sSum = sSum + "+" + _dataCol1s + "$" + (iRow + 1);

                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
            }

            iRow++;
            OpexSheet.Rows[iRow].Height = 7;

            iRow++;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "Total cost";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // The overall total for each year is the sum of every section's cost row gathered in
            // sSum.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], sSum);
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

            // Fills every yearly formula from the first staff row down to the total row from
            // column 6 into the next _fieldLife - 1 columns. This is why each formula above is
            // written only for the first year.
            OpexSheet.FillRange(staffRowStart, 6, iRow - staffRowStart + 1, 1, _fieldLife - 1, FillDirection.Right);
            // Registers the total row with the fixed opex cost collection.
            AddRowToFixedOpexCost(iRow);

            iRow++;
            // Stores the row just after this block in the Tag of the block's first row.
            OpexSheet.Cells[iPageStart, 1].Tag = iRow;
            // Returns the total row, one above the row iRow now points to.
            return iRow - 1;
        }
    }
}
