/*
 * Builds the consumables block of the onshore opex sheet as spreadsheet formulas and mirrors its
 * inputs and yearly results into an OpexNode tree under nodeParent. An OpexPagination cursor owns
 * the write row from just below the title; after it is created, iRow is not written again until
 * the end. The first part lists each component's power loads with their source combos, while
 * string accumulators gather per-component terms that become hidden fuel-gas and diesel
 * requirement cells. Later blocks write production profiles, power demand and supply, fuel-gas and
 * heating quantities, and then quantities and costs for fuel gas, flare gas, diesel, power,
 * user-defined components and chemicals. Rows refer to each other through names made with
 * AddCustomName and through one-based row numbers captured as the cursor moves; each year-one
 * formula sits in column 6, and FillRange copies it across the remaining years.
 */
using System;
using System.Globalization;
using System.Linq;
using FarPoint.Win.Spread;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.QuestorShared;
using RalnoTo.Questor.QuestorShared.ChemicalInjection;

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexOnshore : OpexBase
    {
        #region Consumables

        /// <summary>
        /// Writes the section starting one row below iRow and hangs a "Consumables" node under
        /// nodeParent. On return, iRow is the row after the section, and the result is
        /// _RowConsumablesTotal, which by then points at the final "Total cost" row rather than the
        /// value first assigned before the chemicals block.
        /// </summary>
        private int Consumables(SheetView OpexSheet, OpexNode nodeParent, ref int iRow)
        {
            // Running sum of per-group total cells, each appended as "+" plus a column-relative,
            // row-locked reference. It is passed by reference to every ConsumablesItem call and
            // becomes the formula of the final "Total cost" row.
            string TConRowCalcPF_Total = String.Empty;
            // Scratch text reused for each formula built below; every use reassigns it before
            // writing.
            string TConRowCalc = String.Empty;
            // Accumulators that collect one formula term per component inside the power-generation
            // loops. Each is later wrapped as "(" + text + "0)", so the trailing 0 closes the sum
            // and an empty accumulator still gives the valid formula "(0)". The variants ending in
            // 2 feed the own-fuel-gas cells, and the others feed the external-fuel-gas cells.
            string TConRowCalcBoosterCompPF = String.Empty;
            string TConRowCalcBoosterCompPF2 = String.Empty;
            string TConRowCalcFuelGasStationPF = String.Empty;
            string TConRowCalcFuelGasStationPF2 = String.Empty;
            string TConRowCalcFuelGasPF = String.Empty;
            string TConRowCalcFuelGasPF2 = String.Empty;
            string TConRowCalcHeatingMediumPF = String.Empty;
            string TConRowCalcHeatingMediumPF2 = String.Empty;
            string TConRowCalcSteamGenPF = String.Empty;
            string TConRowCalcSteamGenPF2 = String.Empty;
            // Collects diesel terms from wellpad groups, production facilities, terminal
            // facilities and pipeline stations; the sum is written to _Consumables_StationPwr_Row.
            string TConRowCalcDieselPF = String.Empty;
            // Collects only the pipeline-station FromGrid terms; it is added to the offsite power
            // in the Power consumable item.
            string TConRowCalcGridPF = String.Empty;

            QUnit tempQUnit;
            double tempConversion;
            // Diesel uses the default LiquidVolume unit, and the factor is one such unit expressed
            // in cubic metres; the diesel item later publishes it as LiquidVolumeConversion.
            QUnit dieselUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.LiquidVolume).DefaultQUnit;
            double dieselVolumeConversion = CoreUnitDatabase.Convert(QUnitCategoryID.LiquidVolume, dieselUnit.ID, QUnitID.CubicMeters, 1.0);
            // The fuel-gas factor is one default FuelMedia unit expressed in Btu; it is written
            // into every fuel-gas "Quantity" row and published as GasVolumeConversion by the
            // external fuel gas item.
            QUnit fuelGasUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.FuelMedia).DefaultQUnit;
            double fuelGasVolumeConversion = CoreUnitDatabase.Convert(QUnitCategoryID.FuelMedia, fuelGasUnit.ID, QUnitID.Btu, 1.0);
            // The heat factor is one default HeatingPower unit expressed in MmBtuHr; the Steam
            // generation row publishes it as MWHeatConversion.
            QUnit heatUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.HeatingPower).DefaultQUnit;
            double powerMWtoMMBtuDayConversion = CoreUnitDatabase.Convert(QUnitCategoryID.HeatingPower, heatUnit.ID, QUnitID.MmBtuHr, 1.0);
            // The power factor is one default Power unit expressed in Watts; the Production
            // facility general demand row publishes it as MWPowerConversion.
            QUnit powerUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Power).DefaultQUnit;
            double powerWattsToMegaWattsConversion = CoreUnitDatabase.Convert(QUnitCategoryID.Power, powerUnit.ID, QUnitID.Watts, 1.0);


            #region Consumables
            // Leaves one blank row before the section; ConsumablesStartRow remembers it so its
            // column-1 Tag can receive the section's end row when the method finishes.
            iRow++;
            int ConsumablesStartRow = iRow;
            // The section's start row is also stored in the _rowCNStart field for use outside this
            // method.
            _rowCNStart = iRow;
            DefineColumnWidths(iRow, 3);
            iRow++;
            // The title goes one row below the start row, because DefineColumnWidths was applied
            // to the start row itself.
            OpexSheet.Cells[iRow, 0].Text = "Consumables";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            OpexNode nodeConsumables = OpexNode.Create(nodeParent, "Consumables", "Consumables");
            // Both PFPower and TFPower are named after column 5 of the title row, so any formula
            // that uses these names reads that single cell.
            OpexSheet.AddCustomName("PFPower", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexSheet.AddCustomName("TFPower", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            iRow++;
            // A short spacer row follows the title; the pagination cursor then begins on the row
            // after it.
            OpexSheet.Rows[iRow].Height = 7.0f; // Make a little bigger for spacer
            // From here on, oddEven.CurrentRow is the write position. SystemNext, SubSystemNext
            // and ItemNext advance it between headers, sub-headers and item rows.
            OpexPagination oddEven = new OpexPagination(OpexSheet, 35, iRow + 1);
            //Power List
            if ((_noPF + _noTF + _noStations + _noWellpadGroups) > 0)
            {
                // The whole power-generation list is written only when at least one wellpad group,
                // production facility, terminal facility or pipeline station exists; otherwise the
                // cursor stays on this spacer row.
                OpexSheet.Rows[oddEven.CurrentRow].Height = 7.0f; // Make a little bigger for spacer
                oddEven.SystemNext();
                ShowHeaderText(oddEven.CurrentRow);
                OpexSheet.Cells[oddEven.CurrentRow, 1].Text = "Power generation";

                // nodeElec is the parent node for the wellpad, production facility, terminal
                // facility and pipeline station groups created below.
                OpexNode nodeElec = OpexNode.Create(nodeConsumables, "PowerGen", "Power generation");
                oddEven.SystemNext();

                if (_noWellpadGroups > 0)
                {
                    ShowHeaderText(oddEven.CurrentRow);
                    OpexSheet.Cells[oddEven.CurrentRow, 1].Text = "Wellpad groups";
                    OpexNode nodeWG = OpexNode.Create(nodeElec, "WellpadGroups", "Wellpad groups");
                    oddEven.SystemNext();

                    // Indices are 1-based so that they line up with the WG_Name_i,
                    // WG_PowerSource_i and WG_ElectLoad_i names the formulas refer to.
                    for (int i = 1; i <= _noWellpadGroups; i++)
                    {
                        var acronym = "WG";

                        ShowHeaderText(oddEven.CurrentRow);
                        // The name cell is a formula that points at the named cell WG_Name_i, so
                        // renaming the group elsewhere in the workbook updates this label.
                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 2], acronym + "_Name_" + i);
                        OpexNode nodeStation = OpexNode.Create(nodeWG, GetComponentId(acronym, i), GetComponentAlias(acronym, i));
                        oddEven.SubSystemNext();

                        ShowHeaderText(oddEven.CurrentRow);
                        OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "    Electrical load";
                        // Column 3 shows the chosen power source through a combo style, and the
                        // cell is named WGPowerGenSource_i.
                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 3], acronym + "_PowerSource_" + i);
                        OpexSheet.Cells[oddEven.CurrentRow, 3].StyleName = "EWGPowerGenCombo";
                        OpexSheet.AddCustomName(acronym + "PowerGenSource_" + i, OpexSheet.Cells[oddEven.CurrentRow, 3].ToString(), 0, 0);
                        OpexNode.CreateListValue(OpexSheet, nodeStation, "ElLoadSource", "Electrical load power source",
                                                 oddEven.CurrentRow, 3, OpexOptionLists.WGElectLoadPower);
                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 4], "_PowerUnit");
                        OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";

                        // Shows WG_ElectLoad_i divided by PowerMWConversion, cut to 3 significant
                        // figures by ConvertToSigFigs; for example, a quotient of 12.345 displays
                        // as 12.3.
                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 5], ConvertToSigFigs(
                            acronym + "_ElectLoad_" + i + "/PowerMWConversion", 3));
                        OpexSheet.Cells[oddEven.CurrentRow, 5].StyleName = "EdNoGen";

                        OpexNode.CreateValue(OpexSheet, nodeStation, "ElLoadPower", "Electrical load power",
                                             QValueType.Number, oddEven.CurrentRow, 5, OpexSheet.Cells["_PowerUnit"].Text);
                        // The name built here is "WGPower_i", because acronym + "Power" + "_" + i
                        // gives, for example, WGPower_2.
                        OpexSheet.AddCustomName(acronym + "Power" + "_" + i, OpexSheet.Cells[oddEven.CurrentRow, 5].ToString(), 0, 0);
                        oddEven.ItemNext();
                        // Only a diesel term is gathered for wellpad groups; they add nothing to
                        // the fuel-gas, heating or steam accumulators.
                        TConRowCalcDieselPF += BuildFuelPowerSourceTerm(acronym, i, 0);
                    }
                }

                // Loop PFs
                if (_noPF > 0)
                {
                    ShowHeaderText(oddEven.CurrentRow);
                    OpexSheet.Cells[oddEven.CurrentRow, 1].Text = "Production facilities";

                    OpexNode nodePF = OpexNode.Create(nodeElec, "PFs", "Production facilities");
                    oddEven.SystemNext();

                    // Each production facility gets six load rows (electrical, compressor, water
                    // injection, export pump, heating medium, steam generation), each with a
                    // source combo in column 3 and a value in column 5.
                    for (int i = 1; i <= _noPF; i++)
                    {
                        var acronym = "PF";

                        ShowHeaderText(oddEven.CurrentRow);
                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 2], acronym + "_Name_" + i);
                        OpexNode nodeStation = OpexNode.Create(nodePF, GetComponentId(acronym, i), GetComponentAlias(acronym, i));
                        oddEven.SubSystemNext();

                        ShowHeaderText(oddEven.CurrentRow);
                        OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "    Electrical load";
                        // The cell named PFPowerGenSource_i is what the power-source formulas
                        // test: a value of 3 counts the facility as offsite (third party), and 0
                        // or 1 counts it as onsite gas turbine generation.
                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 3], acronym + "_PowerSource_" + i);
                        OpexSheet.Cells[oddEven.CurrentRow, 3].StyleName = "EPFPowerGenCombo";
                        OpexSheet.AddCustomName(acronym + "PowerGenSource_" + i, OpexSheet.Cells[oddEven.CurrentRow, 3].ToString(), 0, 0);
                        OpexNode.CreateListValue(OpexSheet, nodeStation, "ElLoadSource", "Electrical load power source",
                                                 oddEven.CurrentRow, 3, OpexOptionLists.PFElectLoadPower);
                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 4], "_PowerUnit");
                        OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";

                        // The value reads the underscore-prefixed name _PF_Power_i, scaled by
                        // PowerMWConversion and cut to 3 significant figures.
                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 5], ConvertToSigFigs(
                            "_" + acronym + "_Power_" + i + "/PowerMWConversion", 3));
                        OpexSheet.Cells[oddEven.CurrentRow, 5].StyleName = "EdNoGen";

                        OpexNode.CreateValue(OpexSheet, nodeStation, "ElLoadPower", "Electrical load power",
                                             QValueType.Number, oddEven.CurrentRow, 5, OpexSheet.Cells["_PowerUnit"].Text);
                        // PFPower_i is named after this cell; the third-party and gas turbine
                        // formulas sum these names for i from 1 to _noPF.
                        OpexSheet.AddCustomName(acronym + "Power_" + i, OpexSheet.Cells[oddEven.CurrentRow, 5].ToString(), 0, 0);
                        oddEven.ItemNext();

                        ShowHeaderText(oddEven.CurrentRow);
                        OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "    Compressor load";
                        // Compressor, water injection, export pump, heating medium and steam
                        // generation loads use the PFOtherLoadPower list, while the electrical
                        // load uses PFElectLoadPower.
                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 3], acronym + "_CompPowerSource_" + i);
                        OpexSheet.Cells[oddEven.CurrentRow, 3].StyleName = "EPFPowerGenComboRed";
                        OpexSheet.AddCustomName(acronym + "PowerGenCompSource_" + i, OpexSheet.Cells[oddEven.CurrentRow, 3].ToString(), 0, 0);
                        OpexNode.CreateListValue(OpexSheet, nodeStation, "CompLoadSource", "Compressor load power source",
                                                 oddEven.CurrentRow, 3, OpexOptionLists.PFOtherLoadPower);
                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 4], "_PowerUnit");
                        OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";

                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 5], ConvertToSigFigs(
                            "_" + acronym + "_CompPower_" + i + "/PowerMWConversion", 3));
                        OpexSheet.Cells[oddEven.CurrentRow, 5].StyleName = "EdNoGen";

                        OpexNode.CreateValue(OpexSheet, nodeStation, "CompLoadPower", "Compressor load power",
                                             QValueType.Number, oddEven.CurrentRow, 5, OpexSheet.Cells["_PowerUnit"].Text);
                        OpexSheet.AddCustomName(acronym + "CompPower_" + i, OpexSheet.Cells[oddEven.CurrentRow, 5].ToString(), 0, 0);
                        oddEven.ItemNext();

                        ShowHeaderText(oddEven.CurrentRow);
                        OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "    Water injection load";
                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 3], acronym + "_WIPowerSource_" + i);
                        OpexSheet.Cells[oddEven.CurrentRow, 3].StyleName = "EPFPowerGenComboRed";
                        OpexNode.CreateListValue(OpexSheet, nodeStation, "WILoadSource", "Water injection load power source",
                                                 oddEven.CurrentRow, 3, OpexOptionLists.PFOtherLoadPower);
                        OpexSheet.AddCustomName(acronym + "PowerGenWISource_" + i, OpexSheet.Cells[oddEven.CurrentRow, 3].ToString(), 0, 0);
                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 4], "_PowerUnit");
                        OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";

                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 5], ConvertToSigFigs(
                            "_" + acronym + "_WIPower_" + i + "/PowerMWConversion", 3));
                        OpexSheet.Cells[oddEven.CurrentRow, 5].StyleName = "EdNoGen";

                        OpexNode.CreateValue(OpexSheet, nodeStation, "WILoadPower", "Water injection load power",
                                             QValueType.Number, oddEven.CurrentRow, 5, OpexSheet.Cells["_PowerUnit"].Text);
                        OpexSheet.AddCustomName(acronym + "WIPower_" + i, OpexSheet.Cells[oddEven.CurrentRow, 5].ToString(), 0, 0);
                        oddEven.ItemNext();

                        ShowHeaderText(oddEven.CurrentRow);
                        OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "    Export pump load";
                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 3], "_" + acronym + "_ExportPowerSource_" + i);
                        OpexSheet.Cells[oddEven.CurrentRow, 3].StyleName = "EPFPowerGenComboRed";
                        OpexNode.CreateListValue(OpexSheet, nodeStation, "ExpPumpLoadSource", "Export pumps power source",
                                                 oddEven.CurrentRow, 3, OpexOptionLists.PFOtherLoadPower);
                        OpexSheet.AddCustomName(acronym + "ExpPumpsSource_" + i, OpexSheet.Cells[oddEven.CurrentRow, 3].ToString(), 0, 0);
                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 4], "_PowerUnit");
                        OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";

                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 5], ConvertToSigFigs(
                            "_" + acronym + "_ExportPower_" + i + "/PowerMWConversion", 3));
                        OpexSheet.Cells[oddEven.CurrentRow, 5].StyleName = "EdNoGen";

                        OpexNode.CreateValue(OpexSheet, nodeStation, "ExpPumpLoadPower", "Export pumps load power",
                                             QValueType.Number, oddEven.CurrentRow, 5, OpexSheet.Cells["_PowerUnit"].Text);
                        OpexSheet.AddCustomName(acronym + "ExpPumpsPower_" + i, OpexSheet.Cells[oddEven.CurrentRow, 5].ToString(), 0, 0);
                        oddEven.ItemNext();

                        ShowHeaderText(oddEven.CurrentRow);
                        OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "    Heating medium load";
                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 3], "_" + acronym + "_HeatingMediumSource_" + i);
                        OpexSheet.Cells[oddEven.CurrentRow, 3].StyleName = "EPFPowerGenComboRed";
                        OpexNode.CreateListValue(OpexSheet, nodeStation, "HeatMediumLoadSource", "Heating medium load power source",
                                                 oddEven.CurrentRow, 3, OpexOptionLists.PFOtherLoadPower);
                        OpexSheet.AddCustomName(acronym + "HeatingMediumSource_" + i, OpexSheet.Cells[oddEven.CurrentRow, 3].ToString(), 0, 0);
                        // The heating medium and steam generation rows use _HeatUnit, and they
                        // divide by MWHeatConversion, the name created on the Steam generation row
                        // of the heating requirements block.
                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 4], "_HeatUnit");
                        OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";

                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 5], ConvertToSigFigs(
                            "_" + acronym + "_HeatingMediumPower_" + i + "/MWHeatConversion", 3));
                        OpexSheet.Cells[oddEven.CurrentRow, 5].StyleName = "EdNoGen";

                        // These two node values take their unit from heatUnit.Abbr, whereas the
                        // power rows read the text of the _PowerUnit cell.
                        OpexNode.CreateValue(OpexSheet, nodeStation, "HeatMediumLoadDuty", "Heating medium load power",
                                             QValueType.Number, oddEven.CurrentRow, 5, heatUnit.Abbr);
                        OpexSheet.AddCustomName(acronym + "HeatingMediumPower_" + i, OpexSheet.Cells[oddEven.CurrentRow, 5].ToString(), 0, 0);
                        oddEven.ItemNext();

                        ShowHeaderText(oddEven.CurrentRow);
                        OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "    Steam generation load";
                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 3], "_" + acronym + "_SteamGenSource_" + i);
                        OpexSheet.Cells[oddEven.CurrentRow, 3].StyleName = "EPFPowerGenComboRed";
                        OpexNode.CreateListValue(OpexSheet, nodeStation, "SteamGenLoadSource", "Steam generation load power source",
                                                 oddEven.CurrentRow, 3, OpexOptionLists.PFOtherLoadPower);
                        OpexSheet.AddCustomName(acronym + "SteamGenSource_" + i, OpexSheet.Cells[oddEven.CurrentRow, 3].ToString(), 0, 0);
                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 4], "_HeatUnit");
                        OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";

                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 5], ConvertToSigFigs(
                            "_" + acronym + "_SteamGenDuty_" + i + "/MWHeatConversion", 3));
                        OpexSheet.Cells[oddEven.CurrentRow, 5].StyleName = "EdNoGen";

                        OpexNode.CreateValue(OpexSheet, nodeStation, "SteamGenLoadDuty", "Steam generation load power",
                                             QValueType.Number, oddEven.CurrentRow, 5, heatUnit.Abbr);
                        OpexSheet.AddCustomName(acronym + "SteamGenDuty_" + i, OpexSheet.Cells[oddEven.CurrentRow, 5].ToString(), 0, 0);
                        oddEven.ItemNext();

                        // Each pair of calls passes 0 and then 1; the code sends the 0 results to
                        // the external fuel-gas cells (_Con_ExternalFuelGasRqdWI/HM/SG) and the 1
                        // results to the own fuel-gas cells (_Con_OwnFuelGasRqdWI/HM/SG).
                        TConRowCalcFuelGasPF += BuildFuelPowerSourceTermWI(acronym, i, 0);
                        TConRowCalcFuelGasPF2 += BuildFuelPowerSourceTermWI(acronym, i, 1);
                        TConRowCalcHeatingMediumPF += BuildFuelPowerSourceTermHeatingMedium(acronym, i, 0);
                        TConRowCalcHeatingMediumPF2 += BuildFuelPowerSourceTermHeatingMedium(acronym, i, 1);
                        TConRowCalcSteamGenPF += BuildFuelPowerSourceTermSteamGen(acronym, i, 0);
                        TConRowCalcSteamGenPF2 += BuildFuelPowerSourceTermSteamGen(acronym, i, 1);

                        // Adds this facility's diesel term to the same diesel accumulator used by
                        // wellpad groups, terminal facilities and stations.
                        TConRowCalcDieselPF += BuildPFFuelPowerSourceTerm(i, PFPowerSource.Diesel, false);
                    }
                }

                // Loop TFs
                if (_noTF > 0)
                {
                    ShowHeaderText(oddEven.CurrentRow);
                    OpexSheet.Cells[oddEven.CurrentRow, 1].Text = "Terminal facilities";

                    OpexNode nodeTF = OpexNode.Create(nodeElec, "TFs", "Terminal facilities");
                    oddEven.SystemNext();

                    for (int i = 1; i <= _noTF; i++)
                    {
                        // Terminal facilities have only an electrical load row; their names are
                        // built literally (TF_Name_i, _TF_PowerSource_i, _TF_Power_i) rather than
                        // from the acronym.
                        string acronym = "TF";
                        ShowHeaderText(oddEven.CurrentRow);
                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 2], "TF_Name_" + i);
                        OpexNode nodeStation = OpexNode.Create(nodeTF, GetComponentId(acronym, i), GetComponentAlias(acronym, i));
                        oddEven.SubSystemNext();

                        ShowHeaderText(oddEven.CurrentRow);
                        OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "    Electrical load";
                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 3], "_TF_PowerSource_" + i);
                        OpexSheet.Cells[oddEven.CurrentRow, 3].StyleName = "ETFPowerGenCombo";
                        // TFPowerGenSource_i is tested by the power-source formulas: 2 counts the
                        // terminal as offsite, and 0 or 1 counts it as onsite.
                        OpexSheet.AddCustomName("TFPowerGenSource_" + i, OpexSheet.Cells[oddEven.CurrentRow, 3].ToString(), 0, 0);
                        OpexNode.CreateListValue(OpexSheet, nodeStation, "ElLoadSource", "Electrical load power source",
                                                 oddEven.CurrentRow, 3, OpexOptionLists.TFPower);
                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 4], "_PowerUnit");
                        OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";

                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 5], ConvertToSigFigs(
                            "_TF_Power_" + i + "/PowerMWConversion", 3));
                        OpexSheet.Cells[oddEven.CurrentRow, 5].StyleName = "EdNoGen";

                        OpexNode.CreateValue(OpexSheet, nodeStation, "ElLoadPower", "Electrical load power",
                                             QValueType.Number, oddEven.CurrentRow, 5, OpexSheet.Cells["_PowerUnit"].Text);
                        // TFPower_i is summed together with PFPower_i in the third-party and gas
                        // turbine share formulas.
                        OpexSheet.AddCustomName("TFPower_" + i, OpexSheet.Cells[oddEven.CurrentRow, 5].ToString(), 0, 0);
                        oddEven.ItemNext();

                        TConRowCalcDieselPF += BuildTFFuelPowerSourceTerm(i, TFPowerSource.Diesel, false);
                    }

                }

                // Loop PLs
                if (_noStations > 0)
                {

                    // Pipeline stations are grouped by pipeline, with one pipeline header row
                    // followed by one row per active station that carries both the normal and the
                    // compressor load.
                    ShowHeaderText(oddEven.CurrentRow);
                    OpexSheet.Cells[oddEven.CurrentRow, 1].Text = "Pipeline stations";

                    OpexNode nodePL = OpexNode.Create(nodeElec, "PLs", "Pipeline stations");
                    oddEven.SystemNext();

                    // pl counts every non-ghosted onshore pipeline, including those without active
                    // stations, so numbering follows a pipeline's position among them. For
                    // example, if the first such pipeline has no active stations, the second is
                    // still written as PLO_Name_2 and StationName_2_1.
                    int pl = 0;
                    foreach (QFieldDevComponent comp in ((QProject)_project).Components)
                    {
                        if ((comp.ComponentType == ComponentType.PipelineOnshore) && (comp.GhostedOpex == false))
                        {
                            pl++;
                            PipelineOnshore pipeline = (PipelineOnshore)comp;
                            // A pipeline without active stations gets no rows and no formula
                            // terms, but it still consumed its pl number above.
                            if (pipeline.CountActiveStations > 0)
                            {
                                // station numbers only active stations and restarts at 1 for each
                                // pipeline, matching the StationName_pl_station naming.
                                int station = 0;
                                ShowHeaderText(oddEven.CurrentRow);
                                SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 2], "PLO_Name_" + pl);
                                OpexNode nodeStation = OpexNode.Create(nodePL, GetComponentId("PLO", pl), GetComponentAlias("PLO", pl));

                                // The pipeline header row carries the column captions as quoted
                                // text formulas: "Normal power" over column 3 and "Compressor
                                // power" over column 6.
                                SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 3], "\"Normal power\"");
                                OpexSheet.Cells[oddEven.CurrentRow, 3].StyleName = "unit";
                                // Columns 3 to 8 of the header row are first cleared and then
                                // restyled as "unit", so every caption cell shares one style.
                                for (int jj = 3; jj <= 8; jj++)
                                {
                                    _opexSheet.Cells[oddEven.CurrentRow, jj].StyleName = String.Empty;
                                    _opexSheet.Cells[oddEven.CurrentRow, jj].StyleName = "unit";
                                }
                                SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], "\"Compressor power\"");
                                OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "unit";
                                oddEven.SubSystemNext();

                                foreach (PipelineOnshoreStation ps in pipeline.GetStations())
                                {
                                    if (ps.IsActive)
                                    {
                                        station++;
                                        ShowHeaderText(oddEven.CurrentRow);
                                        var CnvName = "StationName_" + pl + "_" + station;
                                        var CnvGUID = "StationGUID_" + pl + "_" + station;
                                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 2], CnvName);
                                        // The node's id and label are read at once from the text
                                        // of the named cells StationGUID_pl_station and
                                        // StationName_pl_station, so those cells must already
                                        // exist and hold values before this method runs.
                                        OpexNode nodeStationLoad = OpexNode.Create(nodeStation, OpexSheet.Cells[CnvGUID].Text, OpexSheet.Cells[CnvName].Text);

                                        // The normal load uses columns 3 to 5 (source, unit,
                                        // value) and the compressor load uses columns 6 to 8, both
                                        // on the same row.
                                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 3], "StationPowerSource_" + pl + "_" + station);
                                        OpexSheet.Cells[oddEven.CurrentRow, 3].StyleName = "EStationPowerGenCombo";
                                        OpexSheet.AddCustomName("StationPowerGenSource_" + pl + "_" + station,
                                                                OpexSheet.Cells[oddEven.CurrentRow, 3].ToString(), 0, 0);
                                        OpexNode.CreateListValue(OpexSheet, nodeStationLoad, "NormSource", "Normal load power source",
                                                                 oddEven.CurrentRow, 3, OpexOptionLists.StationPower);
                                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 4], "_PowerUnit");
                                        OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";

                                        // The normal power value is StationPowerMW_pl_station
                                        // divided by PowerMWConversion, cut to 3 significant
                                        // figures.
                                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 5], ConvertToSigFigs(
                                            "StationPowerMW_" + pl + "_" + station + "/PowerMWConversion", 3));
                                        OpexSheet.Cells[oddEven.CurrentRow, 5].StyleName = "EdNoGen";

                                        OpexNode.CreateValue(OpexSheet, nodeStationLoad, "NormPower", "Normal load power",
                                                             QValueType.Number, oddEven.CurrentRow, 5, OpexSheet.Cells["_PowerUnit"].Text);
                                        OpexSheet.AddCustomName("StationPower_" + pl + "_" + station, OpexSheet.Cells[oddEven.CurrentRow, 5].ToString(), 0, 0);

                                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6],
                                            "StationCompressorPowerSource_" + pl + "_" + station);
                                        OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EStationCompressorPowerGenCombo";
                                        OpexNode.CreateListValue(OpexSheet, nodeStationLoad, "CompSource", "Compressor load power source",
                                                                 oddEven.CurrentRow, 6, OpexOptionLists.BoosterCompPower);
                                        OpexSheet.AddCustomName("StationCompressorPowerGenSource_" + pl + "_" + station,
                                                                OpexSheet.Cells[oddEven.CurrentRow, 6].ToString(), 0, 0);
                                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 7], "_PowerUnit");
                                        OpexSheet.Cells[oddEven.CurrentRow, 7].StyleName = "unit";

                                        // The compressor value is
                                        // StationCompressorPowerMW_pl_station divided by
                                        // PowerMWConversion, cut to 3 significant figures.
                                        SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 8], ConvertToSigFigs(
                                            "StationCompressorPowerMW_" + pl + "_" + station + "/PowerMWConversion", 3));

                                        OpexSheet.Cells[oddEven.CurrentRow, 8].StyleName = "EdNoGen";
                                        OpexNode.CreateValue(OpexSheet, nodeStationLoad, "CompPower", "Compressor load power",
                                                             QValueType.Number, oddEven.CurrentRow, 8, OpexSheet.Cells["_PowerUnit"].Text);
                                        OpexSheet.AddCustomName("StationCompressorPower_" + pl + "_" + station,
                                                                OpexSheet.Cells[oddEven.CurrentRow, 8].ToString(), 0, 0);
                                        oddEven.ItemNext();

                                        #region BoosterCompMechCat
                                        // The boolean splits the station terms: with false,
                                        // ExternalGas and OwnGas terms go to the booster
                                        // accumulators weighted by _f_521; with true, they go to
                                        // the station fuel-gas accumulators weighted by _f_522.
                                        // Diesel and FromGrid terms feed the diesel cell and the
                                        // Power item.
                                        TConRowCalcBoosterCompPF += BuildStationFuelPowerSourceTerm(pl, station, StationPowerSource.ExternalGas, false);
                                        TConRowCalcBoosterCompPF2 += BuildStationFuelPowerSourceTerm(pl, station, StationPowerSource.OwnGas, false);
                                        TConRowCalcDieselPF += BuildStationFuelPowerSourceTerm(pl, station, StationPowerSource.Diesel, false);
                                        TConRowCalcGridPF += BuildStationFuelPowerSourceTerm(pl, station, StationPowerSource.FromGrid, false);
                                        TConRowCalcFuelGasStationPF += BuildStationFuelPowerSourceTerm(pl, station, StationPowerSource.ExternalGas, true);
                                        TConRowCalcFuelGasStationPF2 += BuildStationFuelPowerSourceTerm(pl, station, StationPowerSource.OwnGas, true);

                                        // Booster compressor terms join the same booster
                                        // accumulators, again split into external and own gas.
                                        TConRowCalcBoosterCompPF += BuildBoosterCompressorFuelPowerSourceTerm(pl, station, BoosterCompressorPowerSource.ExternalGas);
                                        TConRowCalcBoosterCompPF2 += BuildBoosterCompressorFuelPowerSourceTerm(pl, station, BoosterCompressorPowerSource.OwnGas);
                                        #endregion
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The diesel sum lands in column 3 of _Consumables_StationPwr_Row; with no
            // diesel-sourced components, the cell reads (0).
            SetSpreadFormula(OpexSheet.Cells[_Consumables_StationPwr_Row, 3], "(" + TConRowCalcDieselPF + "0)");

            // With no stations this reads ((0)*_f_521+(0)*_f_522)*24/(1000000*_DesignFactor),
            // which evaluates to zero. Otherwise it weights booster terms by _f_521 and station
            // fuel-gas terms by _f_522, then multiplies by 24 and divides by 1000000 times
            // _DesignFactor.
            TConRowCalc = "((" + TConRowCalcBoosterCompPF + "0)*_f_521+(" + TConRowCalcFuelGasStationPF + "0)*_f_522";
            TConRowCalc += ")*24/(1000000*_DesignFactor)";
            // The result sits in the spacer row's _colConversionn cell as _Con_ExternalFuelGasRqd,
            // which the external fuel gas quantity formula reads.
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, _colConversionn], TConRowCalc);
            OpexSheet.AddCustomName("_Con_ExternalFuelGasRqd", OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].ToString(), 0, 0);

            // The water injection, heating medium and steam variants go into the three columns to
            // the left and are styled as hidden; they use _f_521, _f_523 and _f_525 respectively,
            // the same factors the fuel-gas and heating quantity rows use.
            TConRowCalc = "((" + TConRowCalcFuelGasPF + "0)*_f_521*24)/(1000000*_DesignFactor)";
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, _colConversionn - 1], TConRowCalc);
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn - 1].StyleName = "LHiddenNo";
            OpexSheet.AddCustomName("_Con_ExternalFuelGasRqdWI", OpexSheet.Cells[oddEven.CurrentRow, _colConversionn - 1].ToString(), 0, 0);

            TConRowCalc = "((" + TConRowCalcHeatingMediumPF + "0)*_f_523*24)/(1000000*_DesignFactor)";
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, _colConversionn - 2], TConRowCalc);
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn - 2].StyleName = "LHiddenNo";
            OpexSheet.AddCustomName("_Con_ExternalFuelGasRqdHM", OpexSheet.Cells[oddEven.CurrentRow, _colConversionn - 2].ToString(), 0, 0);

            TConRowCalc = "((" + TConRowCalcSteamGenPF + "0)*_f_525*24)/(1000000*_DesignFactor)";
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, _colConversionn - 3], TConRowCalc);
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn - 3].StyleName = "LHiddenNo";
            OpexSheet.AddCustomName("_Con_ExternalFuelGasRqdSG", OpexSheet.Cells[oddEven.CurrentRow, _colConversionn - 3].ToString(), 0, 0);

            // This spacer row holds all four external requirement cells, so shrinking it hides
            // them from view without moving them.
            OpexSheet.Rows[oddEven.CurrentRow].Height = 7.0f; // Make a little bigger for spacer


            #region OwnFuelGasHeader
            oddEven.SystemNext();
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 1].Text = "Ignore cost of own fuel gas";
            // The Yes/No combo starts from _Con_IgnoreOwnFuelGas and is named IgnoreOwnFuel_Gas;
            // the own fuel gas item tests IgnoreOwnFuel_Gas=0 as its NoTotalConditionFormula.
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 5], "_Con_IgnoreOwnFuelGas");
            OpexSheet.Cells[oddEven.CurrentRow, 5].StyleName = "EYesNoCombo";
            OpexNode.CreateListValue(OpexSheet, nodeConsumables, "IgOwnGF", "Ignore cost of own fuel gas", oddEven.CurrentRow, 5, OpexOptionLists.YesNo);
            OpexSheet.AddCustomName("IgnoreOwnFuel_Gas", OpexSheet.Cells[oddEven.CurrentRow, 5].ToString(), 0, 0);


            // The own fuel-gas requirement cells go on the row after the combo, in the same four
            // columns as the external ones.
            oddEven.SystemNext();

            // Same shape as the external formula, but built from the accumulators ending in 2,
            // which collected the OwnGas and index-1 terms.
            TConRowCalc = "((" + TConRowCalcBoosterCompPF2 + "0)*_f_521+(" + TConRowCalcFuelGasStationPF2 + "0)*_f_522";
            TConRowCalc += ")*24/(1000000*_DesignFactor)";
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, _colConversionn], TConRowCalc);
            OpexSheet.AddCustomName("_Con_OwnFuelGasRqd", OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].ToString(), 0, 0);

            TConRowCalc = "((" + TConRowCalcFuelGasPF2 + "0)*_f_521*24)/(1000000*_DesignFactor)";
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, _colConversionn - 1], TConRowCalc);
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn - 1].StyleName = "LHiddenNo";
            OpexSheet.AddCustomName("_Con_OwnFuelGasRqdWI", OpexSheet.Cells[oddEven.CurrentRow, _colConversionn - 1].ToString(), 0, 0);

            TConRowCalc = "((" + TConRowCalcHeatingMediumPF2 + "0)*_f_523*24)/(1000000*_DesignFactor)";
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, _colConversionn - 2], TConRowCalc);
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn - 2].StyleName = "LHiddenNo";

            OpexSheet.AddCustomName("_Con_OwnFuelGasRqdHM", OpexSheet.Cells[oddEven.CurrentRow, _colConversionn - 2].ToString(), 0, 0);

            TConRowCalc = "((" + TConRowCalcSteamGenPF2 + "0)*_f_525*24)/(1000000*_DesignFactor)";
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, _colConversionn - 3], TConRowCalc);
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn - 3].StyleName = "LHiddenNo";
            OpexSheet.AddCustomName("_Con_OwnFuelGasRqdSG", OpexSheet.Cells[oddEven.CurrentRow, _colConversionn - 3].ToString(), 0, 0);

            OpexSheet.Rows[oddEven.CurrentRow].Height = 7.0f; // Make a little bigger for spacer
            #endregion
            #endregion

            //Production List
            #region Years
            oddEven.SystemNext();
            // InsertYears receives the row just above the cursor by reference.
            int row2 = oddEven.CurrentRow - 1;
            InsertYears(ref row2);
            #endregion
            oddEven.SubSystemNext();

            #region OilProd
            // The conversion cell holds one default MassFlow unit in kg per hour and is named
            // OilFlowConversion; each year cell divides the profile by it.
            tempQUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.MassFlow).DefaultQUnit;
            tempConversion = CoreUnitDatabase.Convert(QUnitCategoryID.MassFlow, tempQUnit.ID, QUnitID.KgPerHour, 1.0);

            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 1].Text = "Oil production";
            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = tempQUnit.Abbr;
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = tempConversion;
            OpexSheet.AddCustomName("OilFlowConversion", OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].ToString(), 0, 0);
            // Year i goes to column 5 + i and picks column i of the profile with INDEX(…,1,i); for
            // a 20-year field, that fills columns 6 to 25, the same range named
            // Visible_Oil_Production_Profile.
            for (int i = 1; i <= _fieldLife; i++)
            {
                SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6 + i - 1], "INDEX(Oil_Production_Profile,1," + i + ")/OilFlowConversion");
                OpexSheet.Cells[oddEven.CurrentRow, 6 + i - 1].StyleName = "EdNo2dp";
            }
            OpexNode.CreateYearlyValue(OpexSheet, nodeConsumables, "OilProd", "Oil production", QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, tempQUnit.Abbr);
            OpexSheet.AddCustomName("Visible_Oil_Production_Profile", OpexSheet.Cells[oddEven.CurrentRow, 6, oddEven.CurrentRow, _fieldLife + 5].ToString(), 0, 0);
            // RowOilProdProfile is a zero-based row index; formulas below add 1 to turn it into an
            // A1 row number.
            var RowOilProdProfile = oddEven.CurrentRow;
            oddEven.ItemNext();
            #endregion
            #region GasProd
            // Gas production converts from the default MassMole unit to MegaCubicFeetPerDay, and
            // that factor is named GasFlowConversion.
            tempQUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.MassMole).DefaultQUnit;
            tempConversion = CoreUnitDatabase.Convert(QUnitCategoryID.MassMole, tempQUnit.ID, QUnitID.MegaCubicFeetPerDay, 1.0);

            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 1].Text = "Gas production";
            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = tempQUnit.Abbr;
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = tempConversion;
            OpexSheet.AddCustomName("GasFlowConversion", OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].ToString(), 0, 0);
            for (int i = 1; i <= _fieldLife; i++)
            {
                SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6 + i - 1], "INDEX(Gas_Production_Profile,1," + i + ")/GasFlowConversion");
                OpexSheet.Cells[oddEven.CurrentRow, 6 + i - 1].StyleName = "EdNo2dp";
            }
            OpexNode.CreateYearlyValue(OpexSheet, nodeConsumables, "GasProd", "Gas production", QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, tempQUnit.Abbr);
            OpexSheet.AddCustomName("Visible_Gas_Production_Profile", OpexSheet.Cells[oddEven.CurrentRow, 6, oddEven.CurrentRow, _fieldLife + 5].ToString(), 0, 0);
            var RowGasProdProfile = oddEven.CurrentRow;
            oddEven.ItemNext();
            #endregion
            #region WaterProd
            // Water production gets its own factor name, WaterProdFlowConversion, separate from
            // the WaterFlowConversion on the injection row, so a chemical stream can select either
            // one.
            tempQUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.MassFlow).DefaultQUnit;
            tempConversion = CoreUnitDatabase.Convert(QUnitCategoryID.MassFlow, tempQUnit.ID, QUnitID.KgPerHour, 1.0);

            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 1].Text = "Water production";
            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = tempQUnit.Abbr;
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = tempConversion;
            OpexSheet.AddCustomName("WaterProdFlowConversion", OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].ToString(), 0, 0);
            for (int i = 1; i <= _fieldLife; i++)
            {
                SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6 + i - 1], "INDEX(Water_Production_Profile,1," + i + ")/WaterProdFlowConversion");
                OpexSheet.Cells[oddEven.CurrentRow, 6 + i - 1].StyleName = "EdNo2dp";
            }
            OpexNode.CreateYearlyValue(OpexSheet, nodeConsumables, "WaterProd", "Water production", QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, tempQUnit.Abbr);
            OpexSheet.AddCustomName("Visible_Water_Production_Profile", OpexSheet.Cells[oddEven.CurrentRow, 6, oddEven.CurrentRow, _fieldLife + 5].ToString(), 0, 0);
            var RowWaterProdProfile = oddEven.CurrentRow;
            oddEven.ItemNext();
            #endregion
            #region WaterInj
            tempQUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.MassFlow).DefaultQUnit;
            tempConversion = CoreUnitDatabase.Convert(QUnitCategoryID.MassFlow, tempQUnit.ID, QUnitID.KgPerHour, 1.0);

            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 1].Text = "Water injection";
            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = tempQUnit.Abbr;
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = tempConversion;
            OpexSheet.AddCustomName("WaterFlowConversion", OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].ToString(), 0, 0);
            for (int i = 1; i <= _fieldLife; i++)
            {
                SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6 + i - 1], "INDEX(Water_Injection_Profile,1," + i + ")/WaterFlowConversion");
                OpexSheet.Cells[oddEven.CurrentRow, 6 + i - 1].StyleName = "EdNo2dp";
            }
            // WaterInjProfile spans columns 6 to 6 + _fieldLife − 1, which is the same end column
            // as _fieldLife + 5 used by the other profiles.
            OpexSheet.AddCustomName("WaterInjProfile", OpexSheet.Cells[oddEven.CurrentRow, 6, oddEven.CurrentRow, 6 + _fieldLife - 1].ToString(), 0, 0);
            OpexNode.CreateYearlyValue(OpexSheet, nodeConsumables, "WIProfile", "Water injection", QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, tempQUnit.Abbr);
            var RowWaterInjectionProfile = oddEven.CurrentRow;
            oddEven.ItemNext();
            #endregion
            #region Water Injection Pressure
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 1].Text = "Water injection pressure index";
            for (int i = 1; i <= _fieldLife; i++)
            {
                // The pressure index is copied from WI_Pressure_Profile without any unit
                // conversion.
                SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6 + i - 1], String.Format("INDEX(WI_Pressure_Profile,1,{0})", i));
                OpexSheet.Cells[oddEven.CurrentRow, 6 + i - 1].StyleName = "EdNo2dp";
            }
            OpexSheet.AddCustomName("Visible_WI_Pressure_Profile", OpexSheet.Cells[oddEven.CurrentRow, 6, oddEven.CurrentRow, 6 + _fieldLife - 1].ToString(), 0, 0);
            OpexNode.CreateYearlyValue(OpexSheet, nodeConsumables, "WIPressureProfile", "Water injection pressure index", QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, tempQUnit.Abbr);
            oddEven.ItemNext();
            #endregion

            OpexSheet.Rows[oddEven.CurrentRow].Height = 7.0f; // Make a little bigger for spacer
            oddEven.ItemNext();

            //Power Details
            #region PowerDetails
            OpexNode nodePower = OpexNode.Create(nodeConsumables, "PowerRequirements", "Power requirements");

            // Power requirements list five demand rows and a total; each writes only column 6 and
            // relies on the FillRange after the total to fill the other years.
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 1].Text = "Power requirements";

            oddEven.ItemNext();
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Production facility general demand";
            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = powerUnit.Abbr;
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            // MWPowerConversion is named here; the demand and supply rows below divide by it.
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = powerWattsToMegaWattsConversion;
            OpexSheet.AddCustomName("MWPowerConversion", OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].ToString(), 0, 0);

            // A zero-based row r is A1 row r + 1, so this is the A1 number of the current
            // Production facility general demand row, the first row in the total's SUM.
            var rowStartPowerReqdCalcs = oddEven.CurrentRow + 1;

            OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdNo2dp";
            // The year index comes from _yearRow with the row locked and the column relative; when
            // FillRange copies the cell one column right, the copy reads the next year's index
            // from the year row.
            TConRowCalc = String.Format("INDEX(PF_General_Elec_Power_Reqd,1,{0}${1})/MWPowerConversion",
                                        _dataCol1s, _yearRow);
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], TConRowCalc);
            OpexNode.CreateYearlyValue(OpexSheet, nodePower, "ProductionFacilityGeneralDemand",
                                       "Production facility general demand", QValueType.Number,
                                       oddEven.CurrentRow, 6, _fieldLife, powerUnit.Abbr);

            oddEven.ItemNext();
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Compressor demand";

            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = powerUnit.Abbr;
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = powerWattsToMegaWattsConversion;
            OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdNo2dp";
            TConRowCalc = String.Format("INDEX(PF_Compressor_Elec_Power_Reqd,1,{0}${1})/MWPowerConversion",
                                        _dataCol1s, _yearRow);
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], TConRowCalc);
            OpexNode.CreateYearlyValue(OpexSheet, nodePower, "CompressorDemand", "Compressor demand",
                                       QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, powerUnit.Abbr);

            oddEven.ItemNext();
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Water injection demand";

            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = powerUnit.Abbr;
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = powerWattsToMegaWattsConversion;
            OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdNo2dp";
            // Water injection demand adds the plain electric and the VFD electric profiles before
            // converting.
            TConRowCalc = String.Format(
                "(INDEX(PF_Water_Injection_Elec_Power_Reqd,1,{0}${1})+INDEX(PF_Water_Injection_ElecVFD_Power_Reqd,1,{2}${3}))/MWPowerConversion",
                _dataCol1s, _yearRow, _dataCol1s, _yearRow);
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], TConRowCalc);
            OpexNode.CreateYearlyValue(OpexSheet, nodePower, "WaterInjectionDemand", "Water injection demand",
                                       QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, powerUnit.Abbr);

            oddEven.ItemNext();
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Export pump demand";

            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = powerUnit.Abbr;
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = powerWattsToMegaWattsConversion;
            OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdNo2dp";
            TConRowCalc = String.Format("INDEX(PF_Export_Pump_Elec_Power_Reqd,1,{0}${1})/MWPowerConversion",
                                        _dataCol1s, _yearRow);
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], TConRowCalc);
            OpexNode.CreateYearlyValue(OpexSheet, nodePower,
                                       "ExportPumpDemand", "Export pump demand", QValueType.Number,
                                       oddEven.CurrentRow, 6, _fieldLife, powerUnit.Abbr);

            oddEven.ItemNext();
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Terminal facility general demand";

            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = powerUnit.Abbr;
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = powerWattsToMegaWattsConversion;

            // The A1 number of the Terminal facility general demand row, the last row in the
            // total's SUM.
            var rowEndPowerReqdCalcs = oddEven.CurrentRow + 1;

            OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdNo2dp";
            TConRowCalc = String.Format("INDEX(TF_General_Elec_Power_Reqd,1,{0}${1})/MWPowerConversion",
                                        _dataCol1s, _yearRow);
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], TConRowCalc);
            OpexNode.CreateYearlyValue(OpexSheet, nodePower, "TerminalFacilityGeneralDemand", "Terminal facility general demand",
                                       QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, powerUnit.Abbr);

            oddEven.ItemNext();
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Total electric demand";

            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = powerUnit.Abbr;
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = powerWattsToMegaWattsConversion;

            OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdNo2dp";
            // Sums the five demand rows of the same column and clamps the result at zero. For
            // example, with demand rows at zero-based 40 to 44, the formula covers A1 rows 41 to
            // 45.
            TConRowCalc = String.Format("MAX(SUM({0}{1}:{2}{3}),0)", _dataCol1s, rowStartPowerReqdCalcs, _dataCol1s, rowEndPowerReqdCalcs);
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], TConRowCalc);
            OpexNode.CreateYearlyValue(OpexSheet, nodePower, "TotalElectricDemand", "Total electric demand",
                                       QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, powerUnit.Abbr);

            // FillRange starts at the zero-based first demand row (rowStartPowerReqdCalcs − 1) and
            // covers every row down to the total. In the example above, with the total at
            // zero-based 45, 46 − 41 + 1 = 6 rows are copied _fieldLife − 1 times to the right.
            var powerRequirementsTotalRow = oddEven.CurrentRow + 1;
            OpexSheet.FillRange(rowStartPowerReqdCalcs - 1,
                                6,
                                powerRequirementsTotalRow - rowStartPowerReqdCalcs + 1,
                                1,
                                _fieldLife - 1,
                                FillDirection.Right);

            #endregion
            oddEven.ItemNext();

            //Power Sources
            #region PowerSources
            OpexNode nodePower2 = OpexNode.Create(nodeConsumables, "PowerSources", "Power sources");

            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 1].Text = "Power sources";
            oddEven.ItemNext();


            OpexNode nodePower3 = OpexNode.Create(nodePower2, "OffsiteGeneration", "Offsite generation");
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 1].Text = "Offsite generation";
            oddEven.ItemNext();

            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Third party power";

            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = powerUnit.Abbr;
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = powerWattsToMegaWattsConversion;

            OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdNo2dp";

            // Each sum is "PFPower_1+PFPower_2+…" over all facilities, or the literal "0" when
            // there are none, so the formula text stays valid.
            var sumOfPFPowerTerm = _noPF > 0
                               ? String.Join("+", Enumerable.Range(1, _noPF).Select(i => String.Format("PFPower_{0}", i)))
                               : "0";
            var sumOfTFPowerTerm = _noTF > 0
                                   ? String.Join("+", Enumerable.Range(1, _noTF).Select(i => String.Format("TFPower_{0}", i)))
                                   : "0";
            // A production facility counts as offsite when its source cell equals 3, and a
            // terminal facility when its source cell equals 2.
            var sumOfSelectedOffsitePFPowerTerm = _noPF > 0
                                               ? String.Join("+",
                                                             Enumerable.Range(1, _noPF)
                                                                 .Select(
                                                                     i =>
                                                                     String.Format("IF(PFPowerGenSource_{0}=3,PFPower_{1},0)", i,
                                                                                   i)))
                                               : "0";
            var sumOfSelectedOffsiteTFPowerTerm = _noTF > 0
                                                  ? String.Join("+",
                                                                Enumerable.Range(1, _noTF)
                                                                    .Select(
                                                                        i =>
                                                                        String.Format("IF(TFPowerGenSource_{0}=2,TFPower_{1},0)",
                                                                                      i, i)))
                                                  : "0";

            // Third-party power is total demand multiplied by the offsite share of listed facility
            // power, and it is zero when that power is not positive. Example: PFPower_1 = 10 and
            // PFPower_2 = 5, with only the second offsite and a total of 30, gives 30 × 5 / 15 =
            // 10.
            TConRowCalc = String.Format("IF((0+{0}+{1})<=0,0,{2}{3}*(0+{4}+{5})/(0+{6}+{7}))", sumOfPFPowerTerm, sumOfTFPowerTerm,
                                        _dataCol1s, powerRequirementsTotalRow, sumOfSelectedOffsitePFPowerTerm,
                                        sumOfSelectedOffsiteTFPowerTerm, sumOfPFPowerTerm, sumOfTFPowerTerm);
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], TConRowCalc);

            // A1 number of the third-party row; it is reused by the total supply sum, the Power
            // consumable item and the supply FillRange.
            var powerSourcesOffsiteTotalRow = oddEven.CurrentRow + 1;
            OpexNode.CreateYearlyValue(OpexSheet, nodePower3, "PowerSourcesOffsiteGenerationThirdPartyPower",
                                       "Third party power", QValueType.Number, oddEven.CurrentRow, 6, _fieldLife,
                                       powerUnit.Abbr);
            OpexSheet.AddCustomName("Third_Party_Power", OpexSheet.Cells[oddEven.CurrentRow, 6, oddEven.CurrentRow, _fieldLife + 5].ToString(), 0, 0);

            oddEven.ItemNext();


            OpexNode nodePower4 = OpexNode.Create(nodePower2, "OnsiteGeneration", "Onsite generation");
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 1].Text = "Onsite generation";
            oddEven.ItemNext();
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Gas turbine generation";

            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = powerUnit.Abbr;
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = powerWattsToMegaWattsConversion;

            var powerSourcesOnsiteGasTurbineRow = oddEven.CurrentRow + 1;
            OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdNo2dp";

            // The same sums are built with Aggregate rather than String.Join. Aggregate without a
            // seed throws on an empty sequence, so the > 0 checks are required here.
            var sumOfPFPowerTerm2 = _noPF > 0
                                        ? Enumerable.Range(1, _noPF).Select(
                                            i => String.Format("PFPower_{0}", i)).Aggregate((current, next) => current + "+" + next)
                                        : "0";
            var sumOfTFPowerTerm2 = _noTF > 0
                                        ? Enumerable.Range(1, _noTF).Select(
                                            i => String.Format("TFPower_{0}", i)).Aggregate((current, next) => current + "+" + next)
                                        : "0";
            // A facility counts as onsite when its source cell is 0 or 1.
            var sumOfSelectedOnsitePFPowerTerm = _noPF > 0
                                                     ? Enumerable.Range(1, _noPF)
                                                         .Select(
                                                             i =>
                                                             String.Format("IF(OR(PFPowerGenSource_{0}=0,PFPowerGenSource_{1}=1),PFPower_{2},0)",
                                                                           i, i, i)).Aggregate((current, next) => current + "+" + next)
                                                     : "0";
            var sumOfSelectedOnsiteTFPowerTerm = _noTF > 0
                                                     ? Enumerable.Range(1, _noTF)
                                                         .Select(
                                                             i =>
                                                             String.Format("IF(OR(TFPowerGenSource_{0}=0,TFPowerGenSource_{1}=1),TFPower_{2},0)",
                                                                           i, i, i)).Aggregate((current, next) => current + "+" + next)
                                                     : "0";

            // The onsite share of total demand is divided by 1 + PF_OtsgPower_Ratio when
            // Otsg_Selected is true, which is the check box created on the steam turbine row
            // below. Example: onsite share 12 and ratio 0.2 give a gas turbine value of 10.
            TConRowCalc = String.Format(
                "IF((0+{0}+{1})<=0,0,{2}{3}*(0+{4}+{5})/(0+{6}+{7})/(1+IF(Otsg_Selected, PF_OtsgPower_Ratio,0)))",
                sumOfPFPowerTerm2, sumOfTFPowerTerm2, _dataCol1s, powerRequirementsTotalRow, sumOfSelectedOnsitePFPowerTerm,
                sumOfSelectedOnsiteTFPowerTerm, sumOfPFPowerTerm2, sumOfTFPowerTerm2);

            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], TConRowCalc);

            OpexNode.CreateYearlyValue(OpexSheet, nodePower4, "PowerSourcesOnsiteGenerationGasTurbineGeneration",
                                       "Gas turbine generation", QValueType.Number, oddEven.CurrentRow, 6, _fieldLife,
                                       powerUnit.Abbr);

            oddEven.ItemNext();
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Steam turbine generation";

            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = powerUnit.Abbr;
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = powerWattsToMegaWattsConversion;
            OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdNo2dp";

            var powerSourcesOnsiteSteamTurbineRow = oddEven.CurrentRow + 1;
            // The steam turbine check box starts as TRUE and is named Otsg_Selected, which both
            // turbine formulas test.
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 5], "TRUE");
            OpexSheet.Cells[oddEven.CurrentRow, 5].StyleName = "EYesNoCheck";
            OpexSheet.AddCustomName("Otsg_Selected", OpexSheet.Cells[oddEven.CurrentRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodePower4, "SteamTurbineGenerationAvailableSelected", "Steam turbine generation available selected", QValueType.YesNo, oddEven.CurrentRow, 5);
            // Steam turbine output is the same column's gas turbine cell multiplied by
            // PF_OtsgPower_Ratio. Continuing the example, 10 × 0.2 = 2, so gas plus steam equals
            // the onsite share of 12.
            TConRowCalc = String.Format("IF(Otsg_Selected, (0 + ({0}{1} * PF_OtsgPower_Ratio)), 0)", _dataCol1s, powerSourcesOnsiteGasTurbineRow);
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], TConRowCalc);
            OpexNode.CreateYearlyValue(OpexSheet, nodePower4, "PowerSourcesOnsiteGenerationSteamTurbineGeneration",
                                       "Steam turbine generation", QValueType.Number, oddEven.CurrentRow, 6, _fieldLife,
                                       powerUnit.Abbr);

            oddEven.ItemNext();
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 1].Text = "Total electric supply";

            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = powerUnit.Abbr;
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = powerWattsToMegaWattsConversion;
            OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdNo2dp";
            // Total supply adds the third-party, gas turbine and steam turbine cells of the same
            // column.
            TConRowCalc = String.Format("SUM({0}{1},{2}{3},{4}{5})", _dataCol1s, powerSourcesOffsiteTotalRow, _dataCol1s, powerSourcesOnsiteGasTurbineRow, _dataCol1s, powerSourcesOnsiteSteamTurbineRow);
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], TConRowCalc);
            OpexNode.CreateYearlyValue(OpexSheet, nodePower2, "TotalElectricSupply", "Total electric supply", QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, powerUnit.Abbr);

            var powerSourcesTotalRow = oddEven.CurrentRow + 1;
            // The copied block runs from the third-party row down to the total supply row, so it
            // also spans the Onsite generation header row between them.
            OpexSheet.FillRange(powerSourcesOffsiteTotalRow - 1,
                                6,
                                powerSourcesTotalRow - powerSourcesOffsiteTotalRow + 1,
                                1,
                                _fieldLife - 1,
                                FillDirection.Right);

            oddEven.ItemNext();

            OpexSheet.Rows[oddEven.CurrentRow].Height = 7.0f; // Make a little bigger for spacer
            #endregion
            oddEven.ItemNext();

            //Gas_Supply
            #region GasSupply

            OpexNode nodeGas = OpexNode.Create(nodeConsumables, "FuelGasGeneration", "Fuel gas generation");

            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 1].Text = "Fuel gas generation";
            oddEven.ItemNext();
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Production facility electrical load";

            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = powerUnit.Abbr;
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = powerWattsToMegaWattsConversion;

            var rowFuelGasPFElectricalLoad = oddEven.CurrentRow + 1;
            OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdNo2dp";
            // The production facility electrical load is simply the same column's gas turbine
            // generation cell.
            TConRowCalc = String.Format("{0}{1}", _dataCol1s, powerSourcesOnsiteGasTurbineRow);
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], TConRowCalc);
            OpexNode.CreateYearlyValue(OpexSheet, nodeGas, "ProductionFacilityElectrcialLoad", "Production facility electrical load", QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, powerUnit.Abbr);

            oddEven.ItemNext();
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Compressor load";

            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = powerUnit.Abbr;
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = powerWattsToMegaWattsConversion;

            // Compressor, water injection and export pump loads read the gas-turbine-driven
            // profiles (…_GT_Power_Reqd), not the electric ones used under power requirements.
            var rowFuelGasCompressorLoad = oddEven.CurrentRow + 1;
            OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdNo2dp";
            TConRowCalc = String.Format("INDEX(PF_Compressor_GT_Power_Reqd,1,{0}${1})/MWPowerConversion",
                                        _dataCol1s, _yearRow);
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], TConRowCalc);
            OpexNode.CreateYearlyValue(OpexSheet, nodeGas, "CompressorLoad", "Compressor load", QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, powerUnit.Abbr);

            oddEven.ItemNext();
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Water injection load";

            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = powerUnit.Abbr;
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = powerWattsToMegaWattsConversion;

            OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdNo2dp";
            TConRowCalc = String.Format("INDEX(PF_Water_Injection_GT_Power_Reqd,1,{0}${1})/MWPowerConversion",
                                        _dataCol1s, _yearRow);
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], TConRowCalc);
            OpexNode.CreateYearlyValue(OpexSheet, nodeGas,
                                       "WaterInjectionLoad", "Water injection load",
                                       QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, powerUnit.Abbr);

            oddEven.ItemNext();
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Export pump load";

            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = powerUnit.Abbr;
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = powerWattsToMegaWattsConversion;

            var rowFuelGasExportPumpLoad = oddEven.CurrentRow + 1;
            OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdNo2dp";
            TConRowCalc = String.Format("INDEX(PF_Export_Pump_GT_Power_Reqd,1,{0}${1})/MWPowerConversion",
                                        _dataCol1s, _yearRow);
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], TConRowCalc);
            OpexNode.CreateYearlyValue(OpexSheet, nodeGas,
                                       "ExportPumpLoad", "Export pump load",
                                       QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, powerUnit.Abbr);

            oddEven.ItemNext();
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Terminal facility electrical load";

            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = powerUnit.Abbr;
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = powerWattsToMegaWattsConversion;

            var rowFuelGasTFElectricalLoad = oddEven.CurrentRow + 1;
            OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdNo2dp";
            TConRowCalc = String.Format("INDEX(TF_General_Elec_GT_Power_Reqd,1,{0}${1})/MWPowerConversion",
                                        _dataCol1s, _yearRow);
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], TConRowCalc);
            OpexNode.CreateYearlyValue(OpexSheet, nodeGas,
                                       "TerminalFacilityElectricalLoad", "Terminal facility electrical load",
                                       QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, powerUnit.Abbr);

            oddEven.ItemNext();
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Quantity";

            // The quantity is shown per year in the fuel-gas unit, and its conversion cell is
            // named Quantity.
            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = fuelGasUnit.Abbr + "/yr";
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = fuelGasVolumeConversion;
            OpexSheet.AddCustomName("Quantity", OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].ToString(), 0, 0);

            // A1 number of this quantity row; the final total quantity adds it to the heating
            // quantity.
            var rowGasCalcs = oddEven.CurrentRow + 1;
            OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdNo2dp";

            // Production and terminal electrical load is split by Microturbine_power_fraction: the
            // remainder, plus the compressor-to-export-pump rows, is weighted by _f_521, and the
            // microturbine part by _f_522. The result is then scaled by 24, _OnstreamDays and
            // Fuel_Gas_Rate_Conversion, divided by 1000 and _DesignFactor, and multiplied by 1.02.
            // Example: a combined load of 8 with fraction 0.25 sends 6 through _f_521 and 2
            // through _f_522.
            TConRowCalc = String.Format(@"((({0}{1}+{2}{3})*(1-Microturbine_power_fraction)*MWPowerConversion
						+SUM({4}{5}:{6}{7})*MWPowerConversion)*_f_521
						+(({8}{9}+{10}{11})*(Microturbine_power_fraction))
						*MWPowerConversion*_f_522)*24*_OnstreamDays*Fuel_Gas_Rate_Conversion/1000/_DesignFactor*1.02",
                _dataCol1s, rowFuelGasPFElectricalLoad,
                _dataCol1s, rowFuelGasTFElectricalLoad,
                _dataCol1s, rowFuelGasCompressorLoad,
                _dataCol1s, rowFuelGasExportPumpLoad,
                _dataCol1s, rowFuelGasPFElectricalLoad,
                _dataCol1s, rowFuelGasTFElectricalLoad);
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], TConRowCalc);
            OpexNode.CreateYearlyValue(OpexSheet, nodeGas, "Quantity", "Quantity", QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, heatUnit.Abbr);

            // Copies every row from the production facility electrical load down to the quantity
            // row across the remaining years.
            OpexSheet.FillRange(rowFuelGasPFElectricalLoad - 1,
                                6,
                                rowGasCalcs - rowFuelGasPFElectricalLoad + 1,
                                1, _fieldLife - 1, FillDirection.Right);

            #endregion
            oddEven.ItemNext();

            // Process Steam
            #region Process Steam
            OpexNode nodeProcessSteam = OpexNode.Create(nodeConsumables, "HeatingRequirements", "Heating requirements");

            // Heating requirements follow the same pattern: profile rows in column 6, a quantity
            // row, then one FillRange.
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 1].Text = "Heating requirements";
            oddEven.ItemNext();
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Steam generation";

            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 4], "_HeatUnit");
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            // MWHeatConversion is named here, although the production facility heating and steam
            // rows near the top of the section already use it.
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = powerMWtoMMBtuDayConversion;
            OpexSheet.AddCustomName("MWHeatConversion", OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].ToString(), 0, 0);
            var rowSteamGenProfile = oddEven.CurrentRow + 1;
            var PF_SteamGen_Profile_ = "_PF_SteamGen_Profile_";
            OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdNo2dp";
            // The profile column index is read from the cell at row _rowOilProdProfile of the same
            // column; the row is locked and the column shifts when the cell is filled right.
            TConRowCalc = "INDEX(" + PF_SteamGen_Profile_ + ",1," + _dataCol1s + "$" + _rowOilProdProfile + ")/MWHeatConversion";
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], TConRowCalc);
            OpexNode.CreateYearlyValue(OpexSheet, nodeProcessSteam, "SteamGeneration", "Steam generation", QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, heatUnit.Abbr);
            oddEven.ItemNext();
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Heating medium demand";

            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 4], "_HeatUnit");
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = powerMWtoMMBtuDayConversion;
            var rowHeatingMediumProfile = oddEven.CurrentRow + 1;
            var PF_HeatingMedium_Profile_ = "_PF_HeatingMedium_Profile_";
            OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdNo2dp";
            TConRowCalc = "INDEX(" + PF_HeatingMedium_Profile_ + ",1," + _dataCol1s + "$" + _rowOilProdProfile + ")/MWHeatConversion";
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], TConRowCalc);
            OpexNode.CreateYearlyValue(OpexSheet, nodeProcessSteam, "HeatingMedium", "Heating medium", QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, heatUnit.Abbr);

            oddEven.ItemNext();
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Recovered heat available";

            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 4], "_HeatUnit");
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = powerMWtoMMBtuDayConversion;
            var rowHeatRecoveredProfile = oddEven.CurrentRow + 1;

            var PF_HeatRecovd_Profile_ = "_PF_HeatRecovd_Profile_";
            OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdNo2dp";

            TConRowCalc = "INDEX(" + PF_HeatRecovd_Profile_ + ",1," + _dataCol1s + "$" + _rowOilProdProfile + ")/MWHeatConversion";
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], TConRowCalc);
            OpexNode.CreateYearlyValue(OpexSheet, nodeProcessSteam, "HeatRecovd", "Heat recovered", QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, heatUnit.Abbr);

            oddEven.ItemNext();
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Quantity";

            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = fuelGasUnit.Abbr + "/yr";
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = fuelGasVolumeConversion;
            OpexSheet.AddCustomName("Quantity", OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].ToString(), 0, 0);
            OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdNo2dp";
            // Only the part of heating medium demand not met by recovered heat counts, weighted by
            // _f_523, and steam generation is weighted by _f_525. Example: demand 8 and recovered
            // 10 give MAX(−2,0) = 0, so only steam contributes that year.
            TConRowCalc = "((MAX(" + _dataCol1s + rowHeatingMediumProfile + "-" + _dataCol1s + rowHeatRecoveredProfile + ",0)*MWHeatConversion)*_f_523+(" + _dataCol1s + rowSteamGenProfile + "*MWHeatConversion)*_f_525)*24*_OnstreamDays*Fuel_Gas_Rate_Conversion/1000/_DesignFactor*1.02";
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], TConRowCalc);
            OpexNode.CreateYearlyValue(OpexSheet, nodeProcessSteam, "Quantity", "Quantity", QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, heatUnit.Abbr);

            // A1 number of the heating quantity row, used by the total quantity.
            var steamTotalRow = oddEven.CurrentRow + 1;
            OpexSheet.FillRange(rowSteamGenProfile - 1,
                                6,
                                steamTotalRow - rowSteamGenProfile + 1,
                                1,
                                _fieldLife - 1,
                                FillDirection.Right);

            oddEven.ItemNext();

            OpexNode nodeProcessSteam2 = OpexNode.Create(nodeConsumables, "Total", "Total");

            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 1].Text = "Total";

            oddEven.ItemNext();
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Total quantity";
            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = fuelGasUnit.Abbr + "/yr";
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = fuelGasVolumeConversion;
            OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdNo2dp";
            // A1 number of the total quantity row; the external and own fuel gas formulas multiply
            // it by their fractions.
            var rowStartTotalQuantity = oddEven.CurrentRow + 1;
            // Total quantity is the heating quantity plus the fuel-gas generation quantity of the
            // same column.
            TConRowCalc = String.Format("{0}{1}+{2}{3}", _dataCol1s, steamTotalRow, _dataCol1s, rowGasCalcs);
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], TConRowCalc);
            OpexNode.CreateYearlyValue(OpexSheet, nodeProcessSteam2, "Total", "Total", QValueType.Number,
                                       oddEven.CurrentRow, 6, _fieldLife, heatUnit.Abbr);

            OpexSheet.FillRange(oddEven.CurrentRow,
                                6,
                                1,
                                1, _fieldLife - 1, FillDirection.Right);
            #endregion

            //On Flare Calc's
            #region OnFlareCalcs
            #region OwnFuelGas

            oddEven.ItemNext();
            // fillStartRow marks this spacer; the FillRange after the own fuel gas item copies
            // from here through the fuel gas item rows.
            OpexSheet.Rows[oddEven.CurrentRow].Height = 7.0f; // Make a little bigger for spacer
            int fillStartRow = oddEven.CurrentRow;
            oddEven.ItemNext();

            // An oil field scales by oil production against _PlateauRateLiq, and a gas field by
            // gas production against _PlateauRateGas.
            if (_OilField == true)
            {
                // External gas is the total quantity times External_fuel_gas_fraction plus
                // _Con_ExternalFuelGasRqd times a load factor. Example: _f_600 = 0.4 at half
                // plateau gives 0.4 + 0.6 × 0.5 = 0.7; the product is then divided by
                // GasVolumeConversion and multiplied by _OnstreamDays and 1.02.
                TConRowCalc = String.Format("{0}{1}*External_fuel_gas_fraction + ", _dataCol1s, rowStartTotalQuantity);
                TConRowCalc += "(_Con_ExternalFuelGasRqd * (_f_600 + ((1 - _f_600) * " + _dataCol1s + (RowOilProdProfile + 1) + "*OilFlowConversion / _PlateauRateLiq))) / GasVolumeConversion * _OnstreamDays * 1.02";
                // The whole quantity formula is wrapped by SpreadHelper.Round with 0 digits.
                TConRowCalc = SpreadHelper.Round(TConRowCalc, 0);
            }
            else
            {
                TConRowCalc = String.Format("{0}{1}*External_fuel_gas_fraction + ", _dataCol1s, rowStartTotalQuantity);
                TConRowCalc += "(_Con_ExternalFuelGasRqd * (_f_600 + ((1 - _f_600) * " + _dataCol1s + (RowGasProdProfile + 1) + "*GasFlowConversion / _PlateauRateGas))) / GasVolumeConversion * _OnstreamDays * 1.02";
                TConRowCalc = SpreadHelper.Round(TConRowCalc, 0);
            }
            // This item sets UnitConversionDefinedName to GasVolumeConversion with the fuel-gas
            // factor; the own fuel gas item sets no conversion name, yet its formula also divides
            // by GasVolumeConversion.
            var externalFuelGasItem = new ConsumablesItemData
            {
                ConsumablesNode = nodeConsumables,
                TitleKey = "ExtFuelGas",
                Title = "External fuel gas",
                UnitAbbr = fuelGasUnit.Abbr,
                UnitConversionDefinedName = "GasVolumeConversion",
                UnitConversionFactor = fuelGasVolumeConversion,
                UnitCostFormula = "_Fuel_Gas*GasVolumeConversion",
                QuantityDefinedName = "ExternalFuelGas_Profile",
                QuantityFormula = TConRowCalc
            };
            // ConsumablesItem writes the item's rows, moves the cursor past them and receives the
            // running total by reference.
            ConsumablesItem(externalFuelGasItem, oddEven, ref TConRowCalcPF_Total);
            // The stored row is two above the cursor after the call, so it depends on the row
            // layout that ConsumablesItem leaves behind.
            _RowConsumablesExternalFuelGas = oddEven.CurrentRow - 2;
            string ownFuelGasFormula;
            if (_OilField == true)
            {
                // Same shape as the external formula, using Own_fuel_gas_fraction and the
                // _Con_OwnFuelGasRqd cell built from the accumulators ending in 2.
                ownFuelGasFormula = String.Format("{0}{1}*Own_fuel_gas_fraction + ", _dataCol1s, rowStartTotalQuantity);
                ownFuelGasFormula += "(_Con_OwnFuelGasRqd * (_f_600 + ((1 - _f_600) * " + _dataCol1s + (RowOilProdProfile + 1) + "*OilFlowConversion / _PlateauRateLiq))) / GasVolumeConversion * _OnstreamDays * 1.02";
            }
            else
            {
                ownFuelGasFormula = String.Format("{0}{1}*Own_fuel_gas_fraction + ", _dataCol1s, rowStartTotalQuantity);
                ownFuelGasFormula += "(_Con_OwnFuelGasRqd * (_f_600 + ((1 - _f_600) * " + _dataCol1s + (RowGasProdProfile + 1) + "*GasFlowConversion / _PlateauRateGas))) / GasVolumeConversion * _OnstreamDays * 1.02";
            }
            TConRowCalc = SpreadHelper.Round(ownFuelGasFormula, 0);
            // NoTotalConditionFormula refers to the Ignore cost of own fuel gas combo named
            // IgnoreOwnFuel_Gas.
            var ownFuelGasItem = new ConsumablesItemData
            {
                ConsumablesNode = nodeConsumables,
                TitleKey = "OwnFuelGas",
                Title = "Own fuel gas",
                UnitAbbr = fuelGasUnit.Abbr,
                UnitCostFormula = "_Fuel_Gas*GasVolumeConversion",
                QuantityDefinedName = "OwnFuelGas_Profile",
                QuantityFormula = TConRowCalc,
                NoTotalConditionFormula = "IgnoreOwnFuel_Gas=0"
            };
            ConsumablesItem(ownFuelGasItem, oddEven, ref TConRowCalcPF_Total);
            // Both stored rows are offsets from the cursor after ConsumablesItem returns: −2 for
            // the item row and −3 for its quantity row.
            _RowConsumablesOwnFuelGas = oddEven.CurrentRow - 2;
            _rowOwnFuelGasQuantity = oddEven.CurrentRow - 3;
            #endregion

            #region FlareGas
            OpexSheet.Cells[oddEven.CurrentRow, 1].Text = "Flare gas";
            ShowHeaderText(oddEven.CurrentRow);
            OpexNode nodeFlareGas = OpexNode.Create(nodeConsumables, "FlareGas", "Flare gas");

            oddEven.SystemNext();
            // Copies every row from the spacer down to the cursor across the remaining years,
            // which fills the two fuel gas items; the row count is CurrentRow − fillStartRow + 1.
            OpexSheet.FillRange(fillStartRow,
                                6,
                                oddEven.CurrentRow - fillStartRow + 1,
                                1, _fieldLife - 1, FillDirection.Right);
            int rowFlareYears = oddEven.CurrentRow - 1;
            InsertYears(ref rowFlareYears);

            oddEven.ItemNext();
            // fillStartRow moves to the Operational flaring row; the FillRange at the end of the
            // section starts from here and covers flaring, diesel, power and chemicals.
            fillStartRow = oddEven.CurrentRow;
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Operational flaring";
            OpexNode nodeFlareGasOperational = OpexNode.Create(nodeFlareGas, "FlareGasOperational", "Operational flaring");
            ShowHeaderText(oddEven.CurrentRow);

            oddEven.ItemNext();
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "    First year";
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = "%";
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            // First-year operational flaring defaults to 3 percent when _PF_AnyFlare is true, and
            // 0 otherwise.
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 5], "IF(_PF_AnyFlare,3,0)");
            OpexSheet.AddCustomName("OpFlareYrOne", OpexSheet.Cells[oddEven.CurrentRow, 5].ToString(), 0, 0);
            OpexSheet.Cells[oddEven.CurrentRow, 5].StyleName = "EdNo1dp";
            OpexNode.CreateValue(OpexSheet, nodeFlareGasOperational, "FirstYear", "First year",
                                 QValueType.Number, oddEven.CurrentRow, 5, "%");

            oddEven.ItemNext();
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "    Remaining years";
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = "%";
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            // Later years default to 1 percent with any flare plus 0.5 when a test separator is
            // also present; with both true this gives 1.5.
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 5], "IF(_PF_AnyFlare,1,0)+IF(AND(_PF_AnyFlare,_PF_AnyTestSep),0.5,0)");
            OpexSheet.AddCustomName("OpFlareYrOther", OpexSheet.Cells[oddEven.CurrentRow, 5].ToString(), 0, 0);
            OpexSheet.Cells[oddEven.CurrentRow, 5].StyleName = "EdNo1dp";
            OpexNode.CreateValue(OpexSheet, nodeFlareGasOperational, "RemainingYears", "Remaining years",
                                 QValueType.Number, oddEven.CurrentRow, 5, "%");

            oddEven.ItemNext();

            tempQUnit = fuelGasUnit;
            // This factor converts in the opposite direction to the others: one standard cubic
            // metre expressed in the default fuel-gas unit.
            tempConversion = CoreUnitDatabase.Convert(QUnitCategoryID.FuelMedia, QUnitID.StandardCubicMeters, tempQUnit.ID, 1.0);

            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = tempConversion;
            OpexSheet.AddCustomName("Flare_Gas_Rate_Conversion", OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].ToString(), 0, 0);

            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Quantity";
            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = tempQUnit.Abbr + "/yr";
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";

            // Year one (year-row cell equal to 1) uses OpFlareYrOne, and other years use
            // OpFlareYrOther. Example: a profile value of 2 gives 2,000,000 × 3 / 100 = 60,000
            // before Flare_Gas_Rate_Conversion.
            TConRowCalc = String.Format("INDEX(Gas_Production_Profile,1,{0}${1})*1000*1000*if({2}${3}=1,OpFlareYrOne,OpFlareYrOther)/100*Flare_Gas_Rate_Conversion", _dataCol1s, _yearRow, _dataCol1s, _yearRow);
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], TConRowCalc);
            OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdNo";
            // OpFlareGas_Profile is subtracted in the production flaring formula and added in the
            // flare total.
            OpexSheet.AddCustomName("OpFlareGas_Profile", OpexSheet.Cells[oddEven.CurrentRow, 6, oddEven.CurrentRow, _fieldLife + 5].ToString(), 0, 0);
            OpexNode.CreateYearlyValue(OpexSheet, nodeFlareGasOperational, "Quantity", "Quantity",
                                       QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, tempQUnit.Abbr + "/yr");

            oddEven.ItemNext();

            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Production flaring";

            OpexNode nodeFlareGasProduction = OpexNode.Create(nodeFlareGas, "FlareGasProduction", "Production flaring");
            ShowHeaderText(oddEven.CurrentRow);

            oddEven.ItemNext();
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "    Flaring";
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = "%";
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            // Production flaring starts at 0 percent, so its quantity stays zero until the value
            // is edited.
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 5], "0");
            OpexSheet.AddCustomName("ProdFlare", OpexSheet.Cells[oddEven.CurrentRow, 5].ToString(), 0, 0);
            OpexSheet.Cells[oddEven.CurrentRow, 5].StyleName = "EdNo1dp";
            OpexNode.CreateValue(OpexSheet, nodeFlareGasProduction, "Flaring", "Flaring",
                                 QValueType.Number, oddEven.CurrentRow, 5, "%");

            oddEven.ItemNext();
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Quantity";
            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = tempQUnit.Abbr + "/yr";
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";

            // Production flaring takes gas production times SalesGasPct percent, minus own fuel
            // gas and operational flaring for the same year, and applies ProdFlare percent. MAX
            // clamps the result at zero, so for example a year in which own fuel gas exceeds sales
            // gas gives 0.
            TConRowCalc = String.Format("MAX((INDEX(Gas_Production_Profile,1,{0}${1})*1000*1000*Flare_Gas_Rate_Conversion*SalesGasPct/100", _dataCol1s, _yearRow);
            TConRowCalc += String.Format("-INDEX(OwnFuelGas_Profile,1,{0}${1})", _dataCol1s, _yearRow);
            TConRowCalc += String.Format("-INDEX(OpFlareGas_Profile,1,{0}${1})", _dataCol1s, _yearRow);
            TConRowCalc += ")*ProdFlare/100,0)";
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], TConRowCalc);
            OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdNo";
            OpexSheet.AddCustomName("ProdFlareGas_Profile", OpexSheet.Cells[oddEven.CurrentRow, 6, oddEven.CurrentRow, _fieldLife + 5].ToString(), 0, 0);
            OpexNode.CreateYearlyValue(OpexSheet, nodeFlareGasProduction, "Quantity", "Quantity", QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, tempQUnit.Abbr + "/yr");

            oddEven.ItemNext();
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Total";

            ShowHeaderText(oddEven.CurrentRow);
            oddEven.ItemNext();
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Quantity";
            OpexSheet.Cells[oddEven.CurrentRow, 4].Text = tempQUnit.Abbr + "/yr";
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";

            // Total flare gas is operational plus production flaring for the same year, named
            // FlareGas_Profile.
            TConRowCalc = String.Format("INDEX(OpFlareGas_Profile,1,{0}${1})+INDEX(ProdFlareGas_Profile,1,{2}${3})",
                                        _dataCol1s, _yearRow,
                                        _dataCol1s, _yearRow);

            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], TConRowCalc);
            OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdNo";
            OpexSheet.AddCustomName("FlareGas_Profile", OpexSheet.Cells[oddEven.CurrentRow, 6, oddEven.CurrentRow, _fieldLife + 5].ToString(), 0, 0);
            OpexNode.CreateYearlyValue(OpexSheet, nodeFlareGas,
                                       "Quantity", "Quantity", QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, tempQUnit.Abbr + "/yr");
            // _rowFlareGasQuantity keeps the zero-based row of the flare total.
            _rowFlareGasQuantity = oddEven.CurrentRow;


            oddEven.SubSystemNext();

            OpexSheet.Rows[oddEven.CurrentRow].Height = 7.0f; // Make a little bigger for spacer

            #endregion
            #region Power

            oddEven.ItemNext();
            // The SUM spans the rows from oil production down to water injection in the same
            // column; diesel is charged only in years where that sum is positive, and the closing
            // ",0)" covers other years.
            TConRowCalc = "IF(SUM(" + _dataCol1s + (RowOilProdProfile + 1) + ":" + _dataCol1s + (RowWaterInjectionProfile + 1) + ")>0";

            // _Con_EmerRqd × _f_434 is added to _Con_BoostRqd scaled by the same load factor as
            // fuel gas and by _OnstreamDays, then divided by LiquidVolumeConversion and rounded to
            // 0 digits.
            if (_OilField == true)
                TConRowCalc = TConRowCalc + "," + SpreadHelper.Round("((_Con_EmerRqd*_f_434)+(_Con_BoostRqd*(_f_600+((1-_f_600)*(" + _dataCol1s + (RowOilProdProfile + 1) + "*OilFlowConversion/_PlateauRateLiq)))*_OnstreamDays))/LiquidVolumeConversion", 0);
            else
                TConRowCalc = TConRowCalc + "," + SpreadHelper.Round("((_Con_EmerRqd*_f_434)+(_Con_BoostRqd*(_f_600+((1-_f_600)*(" + _dataCol1s + (RowGasProdProfile + 1) + "*GasFlowConversion/_PlateauRateGas)))*_OnstreamDays))/LiquidVolumeConversion", 0);
            TConRowCalc += ",0)";

            // The diesel item publishes LiquidVolumeConversion from the default liquid volume
            // factor, and its unit cost is _Diesel times that factor.
            var dieselItem = new ConsumablesItemData
            {
                ConsumablesNode = nodeConsumables,
                TitleKey = "Diesel",
                Title = "Diesel",
                UnitAbbr = dieselUnit.Abbr,
                UnitConversionDefinedName = "LiquidVolumeConversion",
                UnitConversionFactor = dieselVolumeConversion,
                UnitCostFormula = "_Diesel*LiquidVolumeConversion",
                QuantityDefinedName = "DieselFuel_Profile",
                QuantityFormula = TConRowCalc
            };
            ConsumablesItem(dieselItem, oddEven, ref TConRowCalcPF_Total);
            // The Power item is added only when production facilities, terminal facilities or
            // pipeline stations exist; wellpad groups alone do not add it.
            if (_noPF + _noTF + _noStations > 0)
            {
                // The energy unit is fixed to Megawatts_GWhr instead of the category default, and
                // the conversion goes from that unit to itself.
                QUnit Power = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Energy).GetQUnit(QUnitID.Megawatts_GWhr);
                double Conversion = CoreUnitDatabase.Convert(QUnitCategoryID.Energy,
                                                             Power.ID, QUnitID.Megawatts_GWhr,
                                                             1.0);
                string powerFormula = "(";
                if (_noPF + _noTF > 0)
                {
                    // Facilities contribute the third-party cell times PowerMWConversion; stations
                    // add their grid terms. With stations only, the base is just the grid terms
                    // closed with 0.
                    if (_noStations > 0)
                        powerFormula = String.Format("({0}{1}*PowerMWConversion+{2}0)", _dataCol1s, powerSourcesOffsiteTotalRow, TConRowCalcGridPF);
                    else
                        powerFormula = String.Format("({0}{1}*PowerMWConversion+0)", _dataCol1s, powerSourcesOffsiteTotalRow);
                }
                else
                    powerFormula = String.Format("({0}0)", TConRowCalcGridPF);

                // The base power is multiplied by 24, _OnstreamDays and the same production-driven
                // load factor used for fuel gas and diesel.
                if (_OilField == true)
                {
                    powerFormula += "*24*_OnstreamDays*(_f_600+((1-_f_600)*(";
                    powerFormula += _dataCol1s + (RowOilProdProfile + 1);
                    powerFormula += "*OilFlowConversion/_PlateauRateLiq)))";
                }
                else
                {
                    powerFormula += "*24*_OnstreamDays*(_f_600+((1-_f_600)*(";
                    powerFormula += _dataCol1s + (RowGasProdProfile + 1);
                    powerFormula += "*GasFlowConversion/_PlateauRateGas)))";
                }
                TConRowCalc = SpreadHelper.Round(powerFormula, 0);

                // This item sets no QuantityDefinedName.
                var powerItem = new ConsumablesItemData
                {
                    ConsumablesNode = nodeConsumables,
                    TitleKey = "Power",
                    Title = "Power",
                    UnitAbbr = Power.Abbr,
                    UnitConversionDefinedName = "EnergyMWhConversion",
                    UnitConversionFactor = Conversion,
                    UnitCostFormula = "_Electricity*EnergyMWhConversion",
                    QuantityFormula = TConRowCalc
                };
                ConsumablesItem(powerItem, oddEven, ref TConRowCalcPF_Total);
                // The power row is again taken as two above the cursor after ConsumablesItem.
                _RowConsumablesPower = oddEven.CurrentRow - 2;
            }
            #endregion

            #region UDC
            if (_noUserdefinedcomponents != 0)
            {
                ShowHeaderText(oddEven.CurrentRow);
                OpexSheet.Cells[oddEven.CurrentRow, 1].Text = "User defined components";

                OpexNode nodeUDC = OpexNode.Create(nodeConsumables, "UDC", "User defined components");

                oddEven.SubSystemNext();
                // Collects "+" plus the A1 reference of each component's Total row, with no $ so
                // the reference shifts per year when filled.
                string cellConsRow = String.Empty;
                for (int i = 1; i <= _noUserdefinedcomponents; i++)
                {
                    ShowHeaderText(oddEven.CurrentRow);
                    SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 1], "UDC_Name_" + i);
                    OpexNode nodeUDCUnit = OpexNode.Create(nodeUDC, GetComponentId("UDC", i), GetComponentAlias("UDC", i));
                    oddEven.ItemNext();

                    ShowHeaderText(oddEven.CurrentRow);
                    OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Annual cost at peak";
                    SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 4], "Curr & \"/yr\"");
                    OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
                    // The yearly peak cost comes from _UDC_Consumable_Cost_i and is named
                    // _UDC_ConsAnnualPeak_i for the scaling formula below.
                    SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 5],
                                     "_UDC_Consumable_Cost_" + i);
                    OpexSheet.AddCustomName("_UDC_ConsAnnualPeak_" + i, OpexSheet.Cells[oddEven.CurrentRow, 5].ToString(), 0,
                                            0);
                    OpexSheet.Cells[oddEven.CurrentRow, 5].StyleName = "EdCur";
                    OpexNode.CreateValue(OpexSheet, nodeUDCUnit, "AnnCostAtPeak", "Annual cost at peak",
                                         QValueType.Number, oddEven.CurrentRow, 5, GetCurrencyPerUnit("yr"));

                    oddEven.ItemNext();

                    // Each year's cost is the peak cost scaled by that year's production divided
                    // by the peak production, and it is zero when peak production is zero.
                    // Example: a peak cost of 100,000 with a year's production of 50 against a
                    // maximum of 200 gives 25,000.
                    var annCostAtPeakRelativeToPeakRates = _OilField
                                                               ?
                                                                   String.Format(
                                                                       "IF(MAX(Visible_Oil_Production_Profile)=0, 0, _UDC_ConsAnnualPeak_{0} * INDEX(Visible_Oil_Production_Profile, 1, {1}${2}) / MAX(Visible_Oil_Production_Profile))",
                                                                       i, _dataCol1s, _yearRow)
                                                               :
                                                                   String.Format(
                                                                       "IF(MAX(Visible_Gas_Production_Profile)=0, 0, _UDC_ConsAnnualPeak_{0} * INDEX(Visible_Gas_Production_Profile, 1, {1}${2}) / MAX(Visible_Gas_Production_Profile))",
                                                                       i, _dataCol1s, _yearRow);

                    ShowHeaderText(oddEven.CurrentRow);
                    OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Total";
                    SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 4], "Curr");
                    OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
                    // Column 5 sums the component's year columns 6 to _fieldLife + 5.
                    SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 5], "SUM(" + OpexSheet.Cells[oddEven.CurrentRow, 6, oddEven.CurrentRow, _fieldLife + 5].ToString() + ")");
                    OpexSheet.Cells[oddEven.CurrentRow, 5].StyleName = "LcCur";
                    SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], annCostAtPeakRelativeToPeakRates);
                    OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdCur";
                    OpexNode.CreateYearlyValue(OpexSheet, nodeUDCUnit, "Total", "Total cost",
                                            QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, GetCurrency());
                    OpexSheet.FillRange(oddEven.CurrentRow,
                                        6,
                                        1,
                                        1, _fieldLife - 1, FillDirection.Right);

                    // The A1 number of this Total row is appended without $, so the copy in each
                    // year column sums that year's cells.
                    cellConsRow += "+" + _dataCol1s + (oddEven.CurrentRow + 1);

                    oddEven.ItemNext();
                }
                ShowHeaderText(oddEven.CurrentRow);
                OpexSheet.Cells[oddEven.CurrentRow, 1].Text = "Total cost user defined components";
                SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 4], "Curr");
                OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 5], "SUM(" + OpexSheet.Cells[oddEven.CurrentRow, 6, oddEven.CurrentRow, _fieldLife + 5].ToString() + ")");
                OpexSheet.Cells[oddEven.CurrentRow, 5].StyleName = "LcCur";
                // "0" prefixes the list, so two components at A1 rows 12 and 15 give
                // 0+{col}12+{col}15; the sum is passed to SpreadHelper.Round with −3 digits.
                SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], SpreadHelper.Round("0" + cellConsRow, -3));
                OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "LcCur";
                OpexNode.CreateYearlyValue(OpexSheet, nodeUDC, "Total UDC", "Total UDC cost",
                                           QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, GetCurrency());
                // The user-defined total is added to the grand total with its row locked and its
                // column relative.
                TConRowCalcPF_Total = TConRowCalcPF_Total + "+" + _dataCol1s + "$" + (oddEven.CurrentRow + 1);
                OpexSheet.FillRange(oddEven.CurrentRow,
                                        6,
                                        1,
                                        1, _fieldLife - 1, FillDirection.Right);
                oddEven.ItemNext();
                OpexSheet.Rows[oddEven.CurrentRow].Height = 7.0f; // Make a little bigger for spacer
                oddEven.ItemNext();
            }
            #endregion

            // This assignment is overwritten by the final Total cost row before the method
            // returns.
            _RowConsumablesTotal = oddEven.CurrentRow;

            #region Chemicals
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 1].Text = "Chemicals";

            OpexNode nodeOpexChemicalInjection = OpexNode.Create(nodeConsumables, "Chemicals", "Chemicals");

            QUnitCategory dosageCategory = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.ChemicalSolution);
            QUnit dosageUnit = dosageCategory.DefaultQUnit;
            // One default ChemicalSolution unit in kg per day, named ChemicalDosageRateConversion
            // on the Chemicals header row.
            var FlowFactorKgsPerDayToMAddedFlow = dosageCategory.Convert(dosageUnit.ID, QUnitID.KgPerDay, 1.0);
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = FlowFactorKgsPerDayToMAddedFlow;
            OpexSheet.AddCustomName("ChemicalDosageRateConversion", OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].ToString(), 0, 0);
            oddEven.SystemNext();

            QUnitCategory ChemicalVolumeCategory = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Volume);
            QUnit ChemicalVolumeUnit = ChemicalVolumeCategory.DefaultQUnit;
            var ChemicalVolumeDisp = ChemicalVolumeUnit.Abbr;
            // One default Volume unit in barrels, named TankVolumeConversion on the next row; each
            // cost formula divides the unit cost by it.
            var ChemicalVolumeConversion = ChemicalVolumeCategory.Convert(ChemicalVolumeUnit.ID, QUnitID.Barrel, 1.0);
            OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].Value = ChemicalVolumeConversion;
            OpexSheet.AddCustomName("TankVolumeConversion", OpexSheet.Cells[oddEven.CurrentRow, _colConversionn].ToString(), 0, 0);

            // Each chemical group gets a spacer, one cost block per system and a group total that
            // joins the grand total.
            foreach (ChemicalInjectionGroupData group in _chemicalInjectionData)
            {
                OpexSheet.Rows[oddEven.CurrentRow].Height = 7.0f; // Make a little bigger for spacer
                oddEven.SubSystemNext();

                var totalCostTerm = String.Empty;

                OpexNode nodeChemicalInjectionGroup = OpexNode.Create(nodeOpexChemicalInjection, group.Name, group.Name);

                foreach (ChemicalInjectionSystemData system in group.Systems)
                {
                    var SystemText = String.Format("{0} - {1}", group.Name, system.Name);
                    // The system id is formatted with the invariant culture so node ids do not
                    // change with the machine's locale.
                    OpexNode nodeChemicalInjectionSystem = OpexNode.Create(nodeChemicalInjectionGroup,
                                                                           system.ID.ToString(CultureInfo.InvariantCulture),
                                                                           SystemText);
                    ShowHeaderText(oddEven.CurrentRow);
                    OpexSheet.Cells[oddEven.CurrentRow, 1].Text = SystemText;
                    SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 4], String.Format("Curr&\"/{0}\"", ChemicalVolumeDisp));
                    OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";

                    // ConvertUnitRate turns the cost per barrel into a cost per default volume
                    // unit; it is written as an invariant-culture literal so the formula uses a
                    // '.' decimal separator.
                    var UnitCostPerM3 = ChemicalVolumeCategory.ConvertUnitRate(QUnitID.Barrel, ChemicalVolumeUnit.ID, system.UnitRate_bbl);
                    SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 5], UnitCostPerM3.ToString(CultureInfo.InvariantCulture));
                    OpexSheet.Cells[oddEven.CurrentRow, 5].StyleName = "EdNo2dp";
                    OpexNode.CreateValue(OpexSheet, nodeChemicalInjectionSystem, "UnitCost", "Unit cost",
                                         QValueType.Number, oddEven.CurrentRow, 5,
                                         GetCurrencyPerUnit(ChemicalVolumeDisp));
                    var UnitCostM3RowRef = oddEven.CurrentRow;
                    oddEven.ItemNext();

                    string streamBasedFlowTerm;
                    string streamBasedFlowFactor;
                    int streamBasedAdjustmentRate;
                    // The stream chooses which profile row drives the cost, which conversion name
                    // scales it and which formula template applies; only the gas template carries
                    // the extra constant factor.
                    switch (system.AppliesToStream)
                    {
                        case ChemicalInjectionStream.Oil:
                            streamBasedAdjustmentRate = RowOilProdProfile;
                            streamBasedFlowTerm = @"({0} * ChemicalDosageRateConversion) * ({1} * {3}) * ({2} / TankVolumeConversion)";
                            streamBasedFlowFactor = @"OilFlowConversion";
                            break;
                        case ChemicalInjectionStream.Gas:
                            streamBasedAdjustmentRate = RowGasProdProfile;
                            streamBasedFlowTerm = @"({0} * ChemicalDosageRateConversion) * ({1} * {3}) * ({2} / TankVolumeConversion) * 1000 * 7.48 / 42";
                            streamBasedFlowFactor = @"GasFlowConversion";
                            break;
                        case ChemicalInjectionStream.WaterInjection:
                            streamBasedAdjustmentRate = RowWaterInjectionProfile;
                            streamBasedFlowTerm = @"({0} * ChemicalDosageRateConversion) * ({1} * {3}) * ({2} / TankVolumeConversion)";
                            streamBasedFlowFactor = @"WaterFlowConversion";
                            break;
                        case ChemicalInjectionStream.WaterProduced:
                            streamBasedAdjustmentRate = RowWaterProdProfile;
                            streamBasedFlowTerm = @"({0} * ChemicalDosageRateConversion) * ({1} * {3}) * ({2} / TankVolumeConversion)";
                            streamBasedFlowFactor = @"WaterProdFlowConversion";
                            break;
                        default:
                            // Any stream value outside the four handled cases throws, which stops
                            // building the sheet.
                            throw new InvalidOperationException(String.Format("Unsupported chemical stream {0}", system.AppliesToStream));
                    }

                    ShowHeaderText(oddEven.CurrentRow);
                    OpexSheet.Cells[oddEven.CurrentRow, 2].Text = "Cost";
                    SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 4], "Curr");
                    OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
                    // Placeholder {0} is the dosage, {1} the relative A1 reference of the stream's
                    // profile cell, {2} the unit cost cell, and {3} the flow conversion name; the
                    // relative {1} lets later year columns read their own profile value after
                    // FillRange.
                    SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6],
                                     String.Format(streamBasedFlowTerm,
                                                   system.DosageRate_ppm.ToString(CultureInfo.InvariantCulture),
                                                   _dataCol1s + (streamBasedAdjustmentRate + 1),
                                                OpexSheet.Cells[UnitCostM3RowRef, 5].ToString(),
                                                streamBasedFlowFactor));
                    OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "EdNo";
                    OpexNode.CreateYearlyValue(OpexSheet, nodeChemicalInjectionSystem, "Cost", "Cost",
                                            QValueType.Number, oddEven.CurrentRow, 6, _fieldLife, GetCurrency());

                    // Collects each system's Cost row with its row locked, for the group total.
                    totalCostTerm += String.Format("+{0}${1}", _dataCol1s, (oddEven.CurrentRow + 1));

                    oddEven.ItemNext();
                }
                OpexSheet.Rows[oddEven.CurrentRow].Height = 7.0f; // Make a little bigger for spacer
                oddEven.ItemNext();

                ShowHeaderText(oddEven.CurrentRow);
                OpexSheet.Cells[oddEven.CurrentRow, 1].Text = String.Format("Total {0} chemicals", group.Name.ToLower());
                SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 4], "Curr");
                OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 5], "SUM(" + OpexSheet.Cells[oddEven.CurrentRow, 6, oddEven.CurrentRow, _fieldLife + 5].ToString() + ")");
                OpexSheet.Cells[oddEven.CurrentRow, 5].StyleName = "LcCur";
                // The group total is the collected cost cells passed to SpreadHelper.Round with −3
                // digits.
                SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], SpreadHelper.Round(totalCostTerm, -3));
                OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "LcCur";

                // The group total row is added to the grand total in the same row-locked form.
                TConRowCalcPF_Total = TConRowCalcPF_Total + "+" + _dataCol1s + "$" + (oddEven.CurrentRow + 1);

                oddEven.ItemNext();
            }

            OpexSheet.Rows[oddEven.CurrentRow].Height = 7.0f; // Make a little bigger for spacer
            oddEven.ItemNext();
            ShowHeaderText(oddEven.CurrentRow);
            OpexSheet.Cells[oddEven.CurrentRow, 1].Text = "Total cost";
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 4], "Curr");
            OpexSheet.Cells[oddEven.CurrentRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 5], "SUM(" + OpexSheet.Cells[oddEven.CurrentRow, 6, oddEven.CurrentRow, _fieldLife + 5].ToString() + ")");
            OpexSheet.Cells[oddEven.CurrentRow, 5].StyleName = "LcCur";
            // The grand total is the running sum built from the ConsumablesItem calls, the
            // user-defined components total and each chemical group total.
            SetSpreadFormula(OpexSheet.Cells[oddEven.CurrentRow, 6], TConRowCalcPF_Total);
            OpexSheet.Cells[oddEven.CurrentRow, 6].StyleName = "LcCur";
            _RowConsumablesTotal = oddEven.CurrentRow;

            // The total cost row is registered with AddRowToVariableOpexCost.
            AddRowToVariableOpexCost(oddEven.CurrentRow);

            // Copies column 6 across the years for every row from Operational flaring down to
            // Total cost; rows already filled, such as the user-defined totals, are filled again.
            OpexSheet.FillRange(fillStartRow,
                                6,
                                oddEven.CurrentRow - fillStartRow + 1,
                                1, _fieldLife - 1, FillDirection.Right);
            #endregion
            #endregion

            oddEven.SubSystemNext();
            // iRow is handed back through ref as the row after the section, and it is also stored
            // in the Tag of the blank start row's column 1.
            iRow = oddEven.CurrentRow;
            OpexSheet.Cells[ConsumablesStartRow, 1].Tag = iRow;

            // Returns the zero-based row of the Total cost line.
            return _RowConsumablesTotal;
        }
        #endregion
    }
}
