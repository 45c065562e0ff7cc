/*
 * Lays out the consumables block of the onshore LNG regasification opex sheet. It writes
 * per-facility power and fuel gas rows, then nitrogen, fuel gas, diesel, optional power and
 * "Others" blocks, each with unit cost, quantity and cost rows, and finally a total cost row.
 * Consumables walks down the sheet through the shared iRow counter. It writes labels, unit text
 * and formula strings into cells, registers named cells with AddCustomName and adds matching
 * OpexNode entries under a Consumables node. Yearly formulas go only into the first year column
 * and are copied right by one FillRange at the end.
 */
using System;
using FarPoint.Win.Spread;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.QuestorShared;

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexLngRegasOnshore : OpexBase
    {

        #region private methods

        /// <summary>
        /// Builds the whole consumables section starting just below the row passed in iRow, and
        /// leaves iRow on the row after the total. It returns the 0-based row index of the total
        /// cost row, which is also stored in _RowConsumablesTotal. Cell formulas refer to each
        /// other by registered names and by A1 row numbers computed from iRow, so rows must not be
        /// added or removed between a formula and the rows it points at.
        /// </summary>
        private int Consumables(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
        {
            // Passed by ref to every InsertPageBreak call, so the value can change between the
            // calls.
            int columnMax = 14;

            // Formula fragments built as plain text while the facility loop runs; each ends with a
            // trailing "+" and is closed later by appending "0".
            string sPowString = string.Empty;
            string sFuelGasTotString = string.Empty;
            string sPowLNGTotString = string.Empty;
            string sLNGFGTotString = string.Empty;
            string sTotCostString = string.Empty;

            // Conversion factors from the default consumable units to SCC (gas by mass) and
            // IGalUKL (liquid volume). They are written into the conversion column further down as
            // GasVolumeConversion and LiquidVolumeConversion.
            QUnit consFGQUnit =  CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.ConsumableGasByMass).DefaultQUnit;
            double consFGGasVolumeConversion = CoreUnitDatabase.Convert(QUnitCategoryID.ConsumableGasByMass, consFGQUnit.ID, QUnitID.SCC, 1);
            QUnit consDQUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.ConsumableByVolume).DefaultQUnit;
            double consDLiquidVolumeConversion = CoreUnitDatabase.Convert(QUnitCategoryID.ConsumableByVolume, consDQUnit.ID, QUnitID.IGalUKL, 1);

            // The first row of the section is kept both locally and in _rowCNStart; its column 1
            // cell gets the end row in its Tag at the end of the method.
            iRow++;
            var consumablesHeaderRow = iRow;
            _rowCNStart = iRow;

            DefineColumnWidths(iRow, 3);
            iRow++;
            OpexSheet.Cells[iRow, 0].Text = "Consumables";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            OpexNode nodeCons = OpexNode.Create(nodeParent, "Cons", "Consumables");

            // Both names point at column 5 of the "Consumables" title row.
            OpexSheet.AddCustomName("PFPower", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexSheet.AddCustomName("LNGPower", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            // Power generation
            if (_noLNG > 0)

            {
                #region power generation and LNG compressor section

                // A row of height 7 is a visual spacer; the same pattern separates every block
                // below.
                iRow++;
                OpexSheet.Rows[iRow].Height = 7;

                iRow++;

                ShowHeaderText(iRow);
                //power generation
                OpexSheet.Cells[iRow, 1].Text = "Power generation";

                OpexNode nodeLngRegasPowGen = OpexNode.Create(nodeCons, "PowerGen", "Power generation");

                QUnit consEUnitP = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Power).DefaultQUnit;
                // Factor from the default power unit to megawatts. Power inputs are divided by it
                // for display and multiplied by it again in formulas to get MW. For example, if
                // the default unit were kW, the factor would be 0.001, so 5 MW shows as 5000 and
                // 5000 × 0.001 gives back 5.
                double powConversion = CoreUnitDatabase.Convert(QUnitCategoryID.Power, consEUnitP.ID, QUnitID.Megawatt, 1);
                OpexSheet.Cells[iRow, _colConversionn].Value = powConversion;
                OpexSheet.AddCustomName("PowerMWConversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
                if (_noLNG > 0)
                {
                    iRow++;

                    ShowHeaderText(iRow);
                    //LNG regasification facilities
                    OpexSheet.Cells[iRow, 1].Text = "LNG regasification facilities";

                    OpexNode nodeLNGComp = OpexNode.Create(nodeLngRegasPowGen, "LngRegas", "LNG regasification facilities");

                    // Facilities are numbered from 1 to _noLNG inclusive, matching the
                    // "_LNG_..._i" input names. Each pass adds five rows: name, electrical,
                    // compressor, export and fuel gas.
                    for (int i = 1; i <= _noLNG; i++)
                    {
                        iRow++;

                        ShowHeaderText(iRow);
                        //facility name

                        OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 2], ("LNG_Name_" + i));

                        // Child node for this facility, keyed through GetComponentId and
                        // GetComponentAlias with the same index i.
                        OpexNode nodeLNGName = OpexNode.Create(nodeLNGComp, GetComponentId("LNG", i), GetComponentAlias("LNG", i));

                        iRow++;
                        ShowHeaderText(iRow);
                        //electricity requirement
                        OpexSheet.Cells[iRow, 2].Text = "    Electrical load";
                        OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], ("_LNG_PowerSource_" + i));
                        OpexSheet.Cells[iRow, 3].StyleName = "EPowerGenCombo";
                        // The source selection is named per facility, so the summing formulas
                        // built below can test LNGPowerGenSource_i for 0 or 1.
                        OpexSheet.AddCustomName("LNGPowerGenSource_" + i, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                        OpexNode.CreateListValue(OpexSheet, nodeLNGName, "ElLoadSource", "Electrical load power source", iRow, 3, OpexOptionLists.LNGElectLoadPower);
                        OpexSheet.Cells[iRow, 4].Text = consEUnitP.Abbr;
                        OpexSheet.Cells[iRow, 4].StyleName = "unit";
                        // Shows the facility's electrical power in the default power unit by
                        // dividing the MW input by PowerMWConversion.
                        OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], ("_LNG_Power_" + i + "/PowerMWConversion"));
                        OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
                        OpexSheet.AddCustomName("LNGPower_" + i, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                        OpexNode.CreateValue(OpexSheet, nodeLNGName, "ElLoadPower", "Electrical load power", QValueType.Number, iRow, 5, consEUnitP.Abbr);

                        iRow++;
                        ShowHeaderText(iRow);
                        //compressor power requirement
                        OpexSheet.Cells[iRow, 2].Text = "    Compressor load";
                        OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], ("_LNG_CompPowerSource_" + i));
                        OpexSheet.Cells[iRow, 3].StyleName = "ELNGPowerGenCombo";
                        OpexSheet.AddCustomName("LNGPowerGenCompSource_" + i, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                        OpexNode.CreateListValue(OpexSheet, nodeLNGName, "CompLoadSource", "Compressor load power source", iRow, 3, OpexOptionLists.LNGCompLoadPower);
                        OpexSheet.Cells[iRow, 4].Text = consEUnitP.Abbr;
                        OpexSheet.Cells[iRow, 4].StyleName = "unit";
                        // Same conversion as the electrical load, but the result is wrapped by
                        // ConvertToSigFigs with 3.
                        OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], ConvertToSigFigs("_LNG_CompPower_" + i + "/PowerMWConversion", 3));
                        OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
                        OpexSheet.AddCustomName("LNGCompPower_" + i, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                        OpexNode.CreateValue(OpexSheet, nodeLNGName, "CompLoadPower", "Compressor load power", QValueType.Number, iRow, 5, consEUnitP.Abbr);

                        iRow++;
                        ShowHeaderText(iRow);
                        //liquids export power requirement
                        OpexSheet.Cells[iRow, 2].Text = "    Liquids export load";
                        OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 3], ("_LNG_ExportPowerSource_" + i));
                        OpexSheet.Cells[iRow, 3].StyleName = "ELNGPowerGenCombo";
                        OpexSheet.AddCustomName("LNGPowerGenExpSource_" + i, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                        OpexNode.CreateListValue(OpexSheet, nodeLNGName, "ExpLoadSource", "Liquid exports load power source", iRow, 3, OpexOptionLists.LNGCompLoadPower);
                        OpexSheet.Cells[iRow, 4].Text = consEUnitP.Abbr;
                        OpexSheet.Cells[iRow, 4].StyleName = "unit";
                        OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], ConvertToSigFigs("_LNG_ExpPower_" + i + "/PowerMWConversion", 3));
                        OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
                        OpexSheet.AddCustomName("LNGExpPower_" + i, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                        OpexNode.CreateValue(OpexSheet, nodeLNGName, "ExpLoadPower", "Liquid exports load power", QValueType.Number, iRow, 5, consEUnitP.Abbr);
 
                        iRow++;
                        ShowHeaderText(iRow);
                        //fuel gas requirement
                        OpexSheet.Cells[iRow, 2].Text = "    Fuel gas requirements";
                        OpexSheet.Cells[iRow, 4].Text = consFGQUnit.Abbr + "/d";
                        OpexSheet.Cells[iRow, 4].StyleName = "unit";
                        // Divides by GasVolumeConversion, a name registered further down on the
                        // nitrogen unit-cost row, so that registration has to stay in place for
                        // this formula.
                        OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], ConvertToSigFigs("_LNG_FuelGas_" + i + "/GasVolumeConversion", 3));
                        OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
                        OpexSheet.AddCustomName("LNGFuelGasReq_" + i, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                        OpexNode.CreateValue(OpexSheet, nodeLNGName, "FuelGasRq", "Fuel gas requirements", QValueType.Number, iRow, 5, consFGQUnit.Abbr + "/d");

                        // Adds to sPowString each load whose source selection is 0, converted back
                        // to MW. The electrical load is included only when the driver type is not
                        // the Gas enum value. Compressor and export loads are included whenever
                        // their source is 0.
                        sPowString = sPowString + "IF(AND(LNGPowerGenSource_" + i + "=0, _LNG_PowerDriverType_" + i + "<>" + Convert.ToInt32(LNGRegasPowerDrivenType.Gas).ToString() + "),LNGPower_" + i + "*PowerMWConversion,0)+" +
                                                    "IF(LNGPowerGenCompSource_" + i + "=0,LNGCompPower_" + i + "*PowerMWConversion,0)+" +
                                                    "IF(LNGPowerGenExpSource_" + i + "=0,LNGExpPower_" + i + "*PowerMWConversion,0)+";
                        // Running sum of the per-facility fuel gas cells, used in the fuel gas
                        // quantity formula.
                        sFuelGasTotString = sFuelGasTotString + "LNGFuelGasReq_" + i + "+";
                        // Collects the electrical loads with source 0 whose driver type equals
                        // Gas; this is the complement of the electrical term in sPowString.
                        sPowLNGTotString = sPowLNGTotString + "IF(AND(LNGPowerGenSource_" + i + "=0, _LNG_PowerDriverType_" + i + "=" + Convert.ToInt32(LNGRegasPowerDrivenType.Gas).ToString() + "),LNGPower_" + i + "*PowerMWConversion,0)+";

                    }
                }

                // Closes both power sums with "0" and converts each to fuel gas. For one facility
                // the result reads "((IF(...)+IF(...)+IF(...)+0)*24*_f_521)/1000000
                // +((IF(...)+0)*24*_f_522)/1000000". Non-gas-driven loads use _f_521 and
                // gas-driven ones use _f_522.
                sLNGFGTotString = "((";
                sLNGFGTotString += sPowString;
                sLNGFGTotString += "0)*24*_f_521)/1000000";
                sLNGFGTotString = sLNGFGTotString + " +((" + sPowLNGTotString + "0)*24*_f_522)/1000000";

            }
            else
            {
                // With no facilities the required fuel gas is the constant 0.
                sLNGFGTotString = "0";
            }

            // The formula goes into the conversion column of the current row. That row is the last
            // facility's fuel gas row, or the Consumables title row when _noLNG is 0. It is then
            // named _Con_FuelGasRqd for the fuel gas quantity formula.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, _colConversionn], sLNGFGTotString);
            OpexSheet.AddCustomName("_Con_FuelGasRqd", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);

            iRow++;
            OpexSheet.Rows[iRow].Height = 7;

            iRow++;
            ShowHeaderText(iRow);

            //ignore cost of fuel gas
            OpexSheet.Cells[iRow, 1].Text = "Ignore cost of fuel gas";
            // The selection bound to _Con_IgnoreFuelGas is named IgnoreFuel_Gas, and the fuel gas
            // cost formula tests it.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Con_IgnoreFuelGas");
            OpexSheet.Cells[iRow, 5].StyleName = "EYesNoCombo";
            OpexSheet.AddCustomName("IgnoreFuel_Gas", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateListValue(OpexSheet, nodeCons, "IgnoreFG", "Ignore cost of fuel gas", iRow, 5, OpexOptionLists.YesNo);

            iRow++;
            OpexSheet.Rows[iRow].Height = 7;

            // InsertYears takes iRow by ref and may move it past the rows it writes.
            InsertYears(ref iRow);

            QUnit prodGQUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.GasFlow).DefaultQUnit;
            // Factor from the default gas flow unit to MMSCMD, stored as GasFlowConversion on the
            // gas production row.
            double prodGConversion = CoreUnitDatabase.Convert(QUnitCategoryID.GasFlow, prodGQUnit.ID, QUnitID.MMSCMD, 1);

            iRow++;

            ShowHeaderText(iRow);
            //gas production
            OpexSheet.Cells[iRow, 1].Text = "Gas production";
            OpexSheet.Cells[iRow, 4].Text = prodGQUnit.Abbr;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexSheet.Cells[iRow, _colConversionn].Value = prodGConversion;
            OpexSheet.AddCustomName("GasFlowConversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
            // Year columns start at column 6, so year i sits in column 5 + i. These cells are
            // written one by one with INDEX(Gas_Production_Profile,1,i) because this row lies
            // above sStartRow and is not covered by the final FillRange.
            for (int i = 1; i <= _fieldLife; i++)
            {
                OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6 + i - 1], "INDEX(Gas_Production_Profile,1," + i + ")/GasFlowConversion");
                OpexSheet.Cells[iRow, 6 + i - 1].StyleName = "EdNo2dp";
            }
            var prodGasRow = iRow;

            OpexNode.CreateYearlyValue(OpexSheet, nodeCons, "GasProf", "Gas production", QValueType.Number, iRow, 6, _fieldLife, prodGQUnit.Abbr);

            iRow++;
            OpexSheet.Rows[iRow].Height = 7;

            // First row of the range copied across the year columns at the end. Everything from
            // here to the total row is written only in column 6.
            var sStartRow = iRow;

            // nitrogen
            string sN2Available = string.Empty;
            if (_noLNG > 0)
            {
                // Sums the nitrogen flow rate of every facility and multiplies by on-stream days.
                // For example, two facilities give
                // "((_LNG_NitrogenFlowrate_1+_LNG_NitrogenFlowrate_2)*_OnstreamDays)". sDel2 stays
                // empty before the first term, so no leading "+" is produced.
                sN2Available = "(";
                sN2Available += "(";
                string sDel2 = "";
                for (int i = 1; i <= _noLNG; i++)
                {
                    sN2Available = sN2Available + sDel2 + "_LNG_NitrogenFlowrate_" + i;
                    sDel2 = "+";
                }
                sN2Available += ")";
                sN2Available += "*_OnstreamDays";
                sN2Available += ")";
            }
            else
            {
                sN2Available = "0";
            }

            InsertPageBreak(ref columnMax, iRow, 5);

            iRow++;

            ShowHeaderText(iRow);
            //nitrogen
            OpexSheet.Cells[iRow, 1].Text = "Nitrogen";

            OpexNode nodeN2 = OpexNode.Create(nodeCons, "Nitrogen", "Nitrogen");

            iRow++;

            ShowHeaderText(iRow);
            //unit cost
            OpexSheet.Cells[iRow, 2].Text = "Unit cost";
            // The unit label is a formula joining the Curr name with "/" and the unit
            // abbreviation.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], ("Curr&\"/" + consFGQUnit.Abbr + "\""));
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexSheet.Cells[iRow, _colConversionn].Value = consFGGasVolumeConversion;
            OpexSheet.AddCustomName("GasVolumeConversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
            // Converts the per-SCC nitrogen price into a price per default gas unit. With c SCC
            // per default unit, a price P per SCC becomes P × c.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "_Nitrogen*GasVolumeConversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
            OpexNode.CreateYearlyValue(OpexSheet, nodeN2, "UnitCost", "Unit cost", QValueType.Number, iRow, 6, _fieldLife, GetCurrencyPerUnit(consFGQUnit.Abbr));

            iRow++;
            ShowHeaderText(iRow);
            //quantity n2
            OpexSheet.Cells[iRow, 2].Text = "Quantity";
            OpexSheet.Cells[iRow, 4].Text = consFGQUnit.Abbr + "/yr";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The quantity has no production check, so it does not depend on whether gas is
            // produced that year.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], (sN2Available + "/GasVolumeConversion"));
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeN2, "Quantity", "Quantity", QValueType.Number, iRow, 6, _fieldLife, consFGQUnit.Abbr + "/yr");

            iRow++;
            ShowHeaderText(iRow);
            //nitrogen cost
            OpexSheet.Cells[iRow, 2].Text = "Cost";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Column 5 holds the lifetime total over columns 6 to _fieldLife + 5. For example,
            // _fieldLife 20 sums columns 6 to 25.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], ("SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")"));
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // A1 row numbers are iRow + 1 for a 0-based row, so _dataCol1s + iRow is the quantity
            // row and iRow - 1 is the unit cost row. The cost is unit cost × quantity, passed to
            // SpreadHelper.Round with -3. For example, at iRow 40 the formula references rows 39
            // and 40, which are 0-based rows 38 and 39.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(_dataCol1s + (iRow - 1) + "*" + _dataCol1s + iRow, -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            _RowConsumablesFuelGas = iRow;

            // Appends this cost row with an absolute row ("$") and a relative column, so copying
            // right keeps the row. sTotCostString starts empty, so the first term begins with "+",
            // as in "+" + _dataCol1s + "$41".
            sTotCostString += ("+" + _dataCol1s + "$" + (iRow + 1));

            iRow++;
            OpexSheet.Rows[iRow].Height = 7;

            InsertPageBreak(ref columnMax, iRow, 5);

            iRow++;

            ShowHeaderText(iRow);
            //fuel gas
            OpexSheet.Cells[iRow, 1].Text = "Fuel gas";

            OpexNode nodeFG = OpexNode.Create(nodeCons, "FuelGas", "Fuel gas");

            iRow++;

            ShowHeaderText(iRow);
            //unit cost
            OpexSheet.Cells[iRow, 2].Text = "Unit cost";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], ("Curr&\"/" + consFGQUnit.Abbr + "\""));
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "_Fuel_Gas*GasVolumeConversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
            OpexNode.CreateYearlyValue(OpexSheet, nodeFG, "UnitCost", "Unit cost", QValueType.Number, iRow, 6, _fieldLife, GetCurrencyPerUnit(consFGQUnit.Abbr));

            iRow++;
            ShowHeaderText(iRow);
            //quantity fuel gas
            OpexSheet.Cells[iRow, 2].Text = "Quantity";
            OpexSheet.Cells[iRow, 4].Text = consFGQUnit.Abbr + "/yr";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            string sCalc;
            // The SUM covers a single cell: gas production in the same year column. Production of
            // 0 or less in a year gives a quantity of 0. For example, prodGasRow 30 is referenced
            // as row 31.
            sCalc = "IF(SUM(" + _dataCol1s + (prodGasRow + 1) + ":" + _dataCol1s + (prodGasRow + 1) + ")>0";
            // Required fuel gas is the _Con_FuelGasRqd total converted to the default unit, plus
            // all per-facility fuel gas cells. It is multiplied by _OnstreamDays, divided by
            // _DesignFactor, multiplied by 1.02, and passed to SpreadHelper.Round with 0.
            sCalc = sCalc + "," + SpreadHelper.Round("((_Con_FuelGasRqd/GasVolumeConversion)+(" + sFuelGasTotString + "0))*_OnstreamDays/_DesignFactor*1.02", 0);
            sCalc += ",0)";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], sCalc);
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            // The named range covers all year columns, including those filled in by the final
            // FillRange.
            OpexSheet.AddCustomName("OwnFuelGas_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
            OpexNode.CreateYearlyValue(OpexSheet, nodeFG, "Quantity", "Quantity", QValueType.Number, iRow, 6, _fieldLife, consFGQUnit.Abbr + "/yr");

            iRow++;
            ShowHeaderText(iRow);
            //fuelgas cost
            OpexSheet.Cells[iRow, 2].Text = "Cost";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], ("SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")"));
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // When IgnoreFuel_Gas evaluates to 0 the yearly cost is 0; otherwise it is unit cost ×
            // quantity, as for nitrogen.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(("IF((IgnoreFuel_Gas=0),0," + _dataCol1s + (iRow - 1) + "*" + _dataCol1s + iRow + ")"), -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            _RowConsumablesFuelGas = iRow;

            sTotCostString += ("+" + _dataCol1s + "$" + (iRow + 1));

            iRow++;
            OpexSheet.Rows[iRow].Height = 7;

            InsertPageBreak(ref columnMax, iRow, 5);

            iRow++;
            ShowHeaderText(iRow);
            //diesel
            OpexSheet.Cells[iRow, 1].Text = "Diesel";

            OpexNode nodeDiesel = OpexNode.Create(nodeCons, "Diesel", "Diesel");

            iRow++;
            ShowHeaderText(iRow);
            //unit cost
            OpexSheet.Cells[iRow, 2].Text = "Unit cost";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], ("Curr&\"/" + consDQUnit.Abbr + "\""));
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexSheet.Cells[iRow, _colConversionn].Value = consDLiquidVolumeConversion;
            OpexSheet.AddCustomName("LiquidVolumeConversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
            // Multiplies the diesel price by the default-unit-to-IGalUKL factor set on this row's
            // conversion column.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "_Diesel*LiquidVolumeConversion");
            OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
            OpexNode.CreateYearlyValue(OpexSheet, nodeDiesel, "UnitCost", "Unit cost", QValueType.Number, iRow, 6, _fieldLife, GetCurrencyPerUnit(consDQUnit.Abbr));

            iRow++;
            ShowHeaderText(iRow);
            //quantity diesel
            OpexSheet.Cells[iRow, 2].Text = "Quantity";
            OpexSheet.Cells[iRow, 4].Text = consDQUnit.Abbr + "/yr";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            sCalc = "IF(SUM(" + _dataCol1s + (prodGasRow + 1) + ":" + _dataCol1s + (prodGasRow + 1) + ")>0";
            // Diesel is _Con_EmerRqd × _f_434 plus _Con_BoostRqd × a load factor × _OnstreamDays,
            // divided by LiquidVolumeConversion. The load factor runs linearly from _f_600 at zero
            // production to 1 at _PlateauRateGas; production is converted back to MMSCMD first.
            // For example, with _f_600 = 0.3 and production at half plateau, the factor is 0.3 +
            // 0.7 × 0.5 = 0.65.
            sCalc = sCalc + "," + SpreadHelper.Round("((_Con_EmerRqd*_f_434)+(_Con_BoostRqd*(_f_600+((1-_f_600)*(" + _dataCol1s + (prodGasRow + 1) + "*GasFlowConversion/_PlateauRateGas)))*_OnstreamDays))/LiquidVolumeConversion", 0);
            sCalc += ",0)";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], sCalc);
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexSheet.AddCustomName("DieselFuel_Profile", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
            OpexNode.CreateYearlyValue(OpexSheet, nodeDiesel, "Quantity", "Quantity", QValueType.Number, iRow, 6, _fieldLife, consDQUnit.Abbr + "/yr");

            iRow++;
            ShowHeaderText(iRow);
            //diesel cost
            OpexSheet.Cells[iRow, 2].Text = "Cost";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], ("SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")"));
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round( _dataCol1s + (iRow - 1) + "*" + _dataCol1s + iRow , -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

            sTotCostString += ("+" + _dataCol1s + "$" + (iRow + 1));

            if (_noLNG > 0)
            {
                InsertPageBreak(ref columnMax, iRow, 5);

                iRow++;
                OpexSheet.Rows[iRow].Height = 7;

                iRow++;
                ShowHeaderText(iRow);
                //power
                OpexSheet.Cells[iRow, 1].Text = "Power";

                OpexNode nodePow = OpexNode.Create(nodeCons, "Power", "Power");

                // The energy unit is fixed to MWHour instead of the category default, and the
                // conversion goes from that unit to itself.
                QUnit consEUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Energy).GetQUnit(QUnitID.MWHour);
                double consELocalEnergy = CoreUnitDatabase.Convert(QUnitCategoryID.Energy, consEUnit.ID, QUnitID.MWHour, 1);

                iRow++;
                ShowHeaderText(iRow);
                //unit cost
                OpexSheet.Cells[iRow, 2].Text = "Unit cost";
                OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], ("Curr&\"/" + consEUnit.Abbr + "\""));
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                OpexSheet.Cells[iRow, _colConversionn].Value = consELocalEnergy;
                OpexSheet.AddCustomName("EnergyMWhConversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
                OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "_Electricity*EnergyMWhConversion");
                OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
                OpexNode.CreateYearlyValue(OpexSheet, nodePow, "UnitCost", "Unit cost", QValueType.Number, iRow, 6, _fieldLife, GetCurrencyPerUnit(consEUnit.Abbr));

                iRow++;
                ShowHeaderText(iRow);
                //quantity power
                OpexSheet.Cells[iRow, 2].Text = "Quantity";
                OpexSheet.Cells[iRow, 4].Text = consEUnit.Abbr + "/yr";
                OpexSheet.Cells[iRow, 4].StyleName = "unit";

                // Only facilities whose electrical load source is 1 count here. Source 0 loads
                // were already routed into the fuel gas formulas above.
                sCalc = "IF(SUM(" + _dataCol1s + (prodGasRow + 1) + ":" + _dataCol1s + (prodGasRow + 1) + ")>0,";

                string stemp = "(";
                if (_noLNG > 0)
                {
                    for (int i = 1; i <= _noLNG; i++)
                    {
                        stemp = stemp + "IF(LNGPowerGenSource_" + i + "=1,LNGPower_" + i + "*PowerMWConversion,0)+";
                    }
                    stemp += "0";
                }
                else
                {
                    stemp += "0";
                }
                stemp += ")";
                // Converts MW to MWh per year with 24 × _OnstreamDays and scales by the same
                // production-based load factor as diesel.
                stemp = stemp + "*24*_OnstreamDays*(_f_600+((1-_f_600)*(" + _dataCol1s + (prodGasRow + 1) + "*GasFlowConversion/_PlateauRateGas)))";

                sCalc += SpreadHelper.Round(stemp, 0);
                sCalc += ",0)";

                OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], sCalc);
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexNode.CreateYearlyValue(OpexSheet, nodePow, "Quantity", "Quantity", QValueType.Number, iRow, 6, _fieldLife, consEUnit.Abbr + "/yr");

                iRow++;
                ShowHeaderText(iRow);
                //electricity cost
                OpexSheet.Cells[iRow, 2].Text = "Cost";
                OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], ("SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")"));
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(_dataCol1s + (iRow - 1) + "*" + _dataCol1s + iRow, -3));
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                _RowConsumablesPower = iRow;

                sTotCostString += ("+" + _dataCol1s + "$" + (iRow + 1));

            }

            iRow++;
            OpexSheet.Rows[iRow].Height = 7;
            InsertPageBreak(ref columnMax, iRow, 7);

            iRow++;

            ShowHeaderText(iRow);
            //others
            OpexSheet.Cells[iRow, 1].Text = "Others";

            OpexNode nodeOth = OpexNode.Create(nodeCons, "Others", "Others");

            iRow++;
            ShowHeaderText(iRow);
            //unit cost
            OpexSheet.Cells[iRow, 2].Text = "Unit cost";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], ("Curr&\"/unit\""));
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "_Others_Chemicals");
            OpexSheet.Cells[iRow, 6].StyleName = "EdCur";
            OpexNode.CreateYearlyValue(OpexSheet, nodeOth, "UnitCost", "Unit cost", QValueType.Number, iRow, 6, _fieldLife, GetCurrencyPerUnit("unit"));

            iRow++;
            ShowHeaderText(iRow);
            //quantity chemicals
            OpexSheet.Cells[iRow, 2].Text = "Quantity";
            OpexSheet.Cells[iRow, 4].Text = "unit/yr";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            // The quantity is the constant 0, so the "Others" cost formula gives 0 per year as
            // written.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeOth, "Quantity", "Quantity", QValueType.Number, iRow, 6, _fieldLife, "unit/yr");

            iRow++;
            ShowHeaderText(iRow);
            //cost chemicals
            OpexSheet.Cells[iRow, 2].Text = "Cost";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], ("SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")"));
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(_dataCol1s + (iRow - 1) + "*" + _dataCol1s + iRow, -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";

            sTotCostString += ("+" + _dataCol1s + "$" + (iRow + 1));

            iRow++;
            OpexSheet.Rows[iRow].Height = 7;

            #endregion section power generation and LNG compressor

            iRow++;
            ShowHeaderText(iRow);

            //total consumables
            OpexSheet.Cells[iRow, 1].Text = "Total cost";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 5], ("SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString() + ")"));
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            // Sums the cost rows collected in sTotCostString, four of them when _noLNG is 0 and
            // five when the power block is present.
            OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 6], sTotCostString);
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            
            _RowConsumablesTotal = iRow;
            // Hands the total row to AddRowToVariableOpexCost after its row index is recorded.
            AddRowToVariableOpexCost(iRow);

            // Copies column 6 of rows sStartRow through the total row into the next _fieldLife - 1
            // columns. Relative column references then shift to each year, and columns 6 to
            // _fieldLife + 5 are filled. Column 5 totals and other cells outside column 6 are not
            // copied.
            OpexSheet.FillRange(sStartRow, 6, iRow - sStartRow + 1, 1, _fieldLife - 1, FillDirection.Right);
            iRow++;

            // Stores the first row after the section in the Tag of the section's first row, column
            // 1.
            OpexSheet.Cells[consumablesHeaderRow, 1].Tag = iRow;

            // At this point iRow is one past the total row returned here.
            return _RowConsumablesTotal;
        }

        #endregion private methods
    }
}
