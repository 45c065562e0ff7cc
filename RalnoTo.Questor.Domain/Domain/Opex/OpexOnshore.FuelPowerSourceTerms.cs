/*
 * Lays out consumable cost rows on the opex spreadsheet and builds the formula text that adds up
 * power by source. ConsumablesItem writes one consumable block on OpexSheet: a title, a unit cost
 * row, a quantity row, a cost row and a narrow spacer row. It moves the shared pagination cursor
 * between rows, records yearly values on an OpexNode, and adds the cost cell to the caller's sum
 * string. Each Build*Term method returns an IF(...) fragment that ends in "+". The fragment gives
 * a named power cell times PowerMWConversion when a named source cell equals the given source
 * code, and 0 otherwise. The trailing "+" lets fragments be joined one after another.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using FarPoint.Win.Spread;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.QuestorShared;

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexOnshore : OpexBase
    {

        #region Report Creation

        /// <summary>
        /// Every row is written at pagination.CurrentRow, so the order of the ItemNext calls sets
        /// the row layout. When the method returns, the cursor is past the spacer row, and sSum
        /// (passed by ref) has gained one "+" reference to this block's cost cell.
        /// </summary>
        private void ConsumablesItem(ConsumablesItemData data, OpexPagination pagination, ref string sSum)
        {
            ShowHeaderText(pagination.CurrentRow);
            OpexSheet.Cells[pagination.CurrentRow, 1].Text = data.Title;

            // The node created here collects the unit cost and quantity yearly values registered
            // below.
            OpexNode Consumables = OpexNode.Create(data.ConsumablesNode, data.TitleKey, data.Title);


            pagination.SubSystemNext();
            ShowHeaderText(pagination.CurrentRow);
            OpexSheet.Cells[pagination.CurrentRow, 2].Text = "Unit cost";
            // The unit label is a formula, so it follows the Curr name. For example, a UnitAbbr of
            // "t" makes the label the Curr text followed by "/t".
            SetSpreadFormula(OpexSheet.Cells[pagination.CurrentRow, 4], string.Format("Curr&\"/{0}\"", data.UnitAbbr));
            OpexSheet.Cells[pagination.CurrentRow, 4].StyleName = "unit";
            // The conversion factor is written and given a workbook name only when a defined name
            // is supplied. Other formulas can then use it by that name instead of by its cell
            // address.
            if (data.UnitConversionDefinedName != null)
            {
                OpexSheet.Cells[pagination.CurrentRow, _colConversionn].Value = data.UnitConversionFactor;
                OpexSheet.AddCustomName(data.UnitConversionDefinedName,OpexSheet.Cells[pagination.CurrentRow, _colConversionn].ToString(),0,0);
            }
            SetSpreadFormula(OpexSheet.Cells[pagination.CurrentRow, 6], data.UnitCostFormula);
            OpexSheet.Cells[pagination.CurrentRow, 6].StyleName = "EdNo2dp";
            // The yearly unit cost value is tied to this row, starting at column 6, with
            // _fieldLife passed as the year count.
            OpexNode.CreateYearlyValue(OpexSheet, Consumables, "UnitCost",
                                        "Unit cost", QValueType.NewCost, pagination.CurrentRow, 6, _fieldLife,
                                        GetCurrencyPerUnit(data.UnitAbbr));

            pagination.ItemNext();
            ShowHeaderText(pagination.CurrentRow);
            OpexSheet.Cells[pagination.CurrentRow, 2].Text = "Quantity";
            OpexSheet.Cells[pagination.CurrentRow, 4].Text = data.UnitAbbr + "/yr";
            OpexSheet.Cells[pagination.CurrentRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[pagination.CurrentRow, 6], data.QuantityFormula);
            OpexSheet.Cells[pagination.CurrentRow, 6].StyleName = "EdNo";
            if (data.QuantityDefinedName != null)
            {
                // The named range covers columns 6 to _fieldLife + 5, which is one column per
                // year. For example, with _fieldLife 20 it covers columns 6 to 25.
                OpexSheet.AddCustomName(data.QuantityDefinedName, OpexSheet.Cells[pagination.CurrentRow, 6, pagination.CurrentRow, _fieldLife + 5].ToString(), 0, 0);
            }
            OpexNode.CreateYearlyValue(OpexSheet, Consumables, "Qty", "Quantity", QValueType.NewCost,
                                       pagination.CurrentRow, 6, _fieldLife, data.UnitAbbr + "/yr");

            pagination.ItemNext();
            ShowHeaderText(pagination.CurrentRow);
            OpexSheet.Cells[pagination.CurrentRow, 2].Text = "Cost";
            SetSpreadFormula(OpexSheet.Cells[pagination.CurrentRow, 4], "Curr");
            OpexSheet.Cells[pagination.CurrentRow, 4].StyleName = "unit";

            // Column 5 holds the whole-life total: the sum of the yearly cost cells across the
            // same column span as the quantity range.
            SetSpreadFormula(OpexSheet.Cells[pagination.CurrentRow, 5], "SUM("+OpexSheet.Cells[pagination.CurrentRow, 6, pagination.CurrentRow, _fieldLife + 5].ToString()+")");
            OpexSheet.Cells[pagination.CurrentRow, 5].StyleName = "LcCur";

            // Spread row indices start at 0 while A1 row numbers start at 1, so CurrentRow - 1 and
            // CurrentRow here name the unit cost and quantity rows. For example, with the cost row
            // at index 12 this gives <col>11*<col>12, which points at indices 10 and 11. The
            // references are relative, so the formula is unit cost times quantity.
            string formula = _dataCol1s + (pagination.CurrentRow - 1).ToString() + "*" + _dataCol1s + pagination.CurrentRow.ToString();
            if (data.NoTotalConditionFormula != null)
            {
                // When the condition formula is true the cost cell shows 0, so the block adds
                // nothing to the total.
                formula = string.Format("IF({0},0,{1})", data.NoTotalConditionFormula, formula);
            }
            
            SetSpreadFormula(OpexSheet.Cells[pagination.CurrentRow, 6], SpreadHelper.Round(formula,-3));
            OpexSheet.Cells[pagination.CurrentRow, 6].StyleName = "LcCur";
            // Uses CurrentRow + 1 because A1 numbering starts at 1. The "$" fixes the row, so for
            // cost row index 12 the sum gains "+<col>$13".
            sSum = sSum + "+" + _dataCol1s + "$" + (pagination.CurrentRow + 1).ToString();

            pagination.ItemNext();
            // A 7-high empty row separates this block from the next one, and the following
            // ItemNext moves past it.
            OpexSheet.Rows[pagination.CurrentRow].Height = 7;
            pagination.ItemNext();
        }

        /// <summary>
        /// For example, prefix "PF", number 2 and source 1 give
        /// "IF(PFPowerGenSource_2=1,PFPower_2*PowerMWConversion,0)+", followed by a compressor
        /// term. Any other prefix gives only the first term.
        /// </summary>
        private string BuildFuelPowerSourceTerm(string customNamePrefix, int pipelineNumber, int powerGenSource)
        {
            // NOTE: Assumption of Unit = MW
            string fuelPowerSource = "IF("+customNamePrefix+"PowerGenSource_" + pipelineNumber.ToString() + "=" + powerGenSource.ToString() +
                                     "," + customNamePrefix + "Power_" + pipelineNumber.ToString() + "*PowerMWConversion,0)+";
            string fuelPowerCompSource = string.Empty;

            // The comparison is case-sensitive. A null prefix throws here, although the string
            // building above does not.
            if(customNamePrefix.Equals("PF"))
            {
                fuelPowerCompSource = "IF(" + customNamePrefix + "PowerGenCompSource_" + pipelineNumber.ToString() + "=" + powerGenSource.ToString() +
                                      "," + customNamePrefix + "CompPower_" + pipelineNumber.ToString() + "*PowerMWConversion,0)+";
            }
                                     
            return fuelPowerSource + fuelPowerCompSource;
        }

        /// <summary>
        /// For the two gas sources, the term is split by driver type. With microturbine true it
        /// counts power only when the driver is MICRO_TURB; with false, only when it is not.
        /// Calling once with each flag therefore counts each facility exactly once.
        /// </summary>
        private string BuildPFFuelPowerSourceTerm(int productionFacility, PFPowerSource powerSource, bool microturbine)
        {
            // NOTE: Assumption of Unit = MW
            string prefix = "PF";
            bool isFuelSource = ((powerSource == PFPowerSource.ExternalGas) || (powerSource == PFPowerSource.OwnGas));

            string fuelPowerSource;
            if (isFuelSource &&
                microturbine)
            {
                // Only included if microturbines used
                fuelPowerSource = "IF(AND(" + prefix + "PowerGenSource_" + productionFacility.ToString() + "=" + ((int) powerSource).ToString() +
                                       "," + prefix + "_DriverType_" + productionFacility.ToString() + "=" + ((int) RotatingEquipmentDriverType.MICRO_TURB).ToString() + "),"
                                       + prefix + "Power_" + productionFacility.ToString() + "*PowerMWConversion,0)+";
            }
            else if(isFuelSource)
            {
                // Excludes microturbines
                fuelPowerSource = "IF(AND(" + prefix + "PowerGenSource_" + productionFacility.ToString() + "=" + ((int) powerSource).ToString() +
                                       "," + prefix + "_DriverType_" + productionFacility.ToString() + "<>" + ((int)RotatingEquipmentDriverType.MICRO_TURB).ToString() + "),"
                                       + prefix + "Power_" + productionFacility.ToString() + "*PowerMWConversion,0)+";
            }
            else
            {
                // Sources that are not gas are matched on source code alone, whatever the driver
                // type.
                fuelPowerSource = "IF(" + prefix + "PowerGenSource_" + productionFacility.ToString() + "=" + ((int) powerSource).ToString() +
                                  "," + prefix + "Power_" + productionFacility.ToString() + "*PowerMWConversion,0)+";
            }

            // The compressor and export-pump terms are added only in the non-microturbine call.
            // Across a pair of calls with both flags they therefore appear once.
            if (!microturbine)
            {
                string fuelPowerCompSource = "IF(" + prefix + "PowerGenCompSource_" + productionFacility.ToString() + "=" + ((int)powerSource).ToString() +
                                      "," + prefix + "CompPower_" + productionFacility.ToString() + "*PowerMWConversion,0)+";
                fuelPowerSource = fuelPowerSource + fuelPowerCompSource;

                string fuelPowerExpPumpSource = "IF(" + prefix + "ExpPumpsSource_" + productionFacility.ToString() + "=" + ((int)powerSource).ToString() +
                                      "," + prefix + "ExpPumpsPower_" + productionFacility.ToString() + "*PowerMWConversion,0)+";
                fuelPowerSource = fuelPowerSource + fuelPowerExpPumpSource;
            }
            
            return fuelPowerSource;
        }

        /// <summary>
        /// Works like the production-facility version, except that every source other than Diesel
        /// is treated as fuel and split by driver type. No compressor or pump terms are added.
        /// </summary>
        private string BuildTFFuelPowerSourceTerm(int terminalFacility, TFPowerSource powerSource, bool microturbine)
        {
            // NOTE: Assumption of Unit = MW
            string prefix = "TF";
            bool isFuelSource = powerSource != TFPowerSource.Diesel;

            string fuelPowerSource;
            if (isFuelSource &&
                microturbine)
            {
                // Only included if microturbines used
                fuelPowerSource = "IF(AND(" + prefix + "PowerGenSource_" + terminalFacility.ToString() + "=" + ((int)powerSource).ToString() +
                                       "," + prefix + "_DriverType_" + terminalFacility.ToString() + "=" + ((int)RotatingEquipmentDriverType.MICRO_TURB).ToString() + "),"
                                       + prefix + "Power_" + terminalFacility.ToString() + "*PowerMWConversion,0)+";
            }
            else if (isFuelSource)
            {
                // Excludes microturbines
                fuelPowerSource = "IF(AND(" + prefix + "PowerGenSource_" + terminalFacility.ToString() + "=" + ((int)powerSource).ToString() +
                                       "," + prefix + "_DriverType_" + terminalFacility.ToString() + "<>" + ((int)RotatingEquipmentDriverType.MICRO_TURB).ToString() + "),"
                                       + prefix + "Power_" + terminalFacility.ToString() + "*PowerMWConversion,0)+";
            }
            else
            {
                fuelPowerSource = "IF(" + prefix + "PowerGenSource_" + terminalFacility.ToString() + "=" + ((int)powerSource).ToString() +
                                  "," + prefix + "Power_" + terminalFacility.ToString() + "*PowerMWConversion,0)+";
            }

            return fuelPowerSource;
        }

        /// <summary>
        /// Returns an empty string for any prefix other than "PF", so adding it to a formula
        /// changes nothing.
        /// </summary>
        private string BuildFuelPowerSourceTermWI(string customNamePrefix, int componentNumber, int powerGenSource)
        {
            // NOTE: Assumption of Unit = MW
            string fuelPowerSource = string.Empty;
            if (customNamePrefix.Equals("PF"))
            {
                fuelPowerSource = "IF(" + customNamePrefix + "PowerGenWISource_" + componentNumber.ToString() + "=" + powerGenSource.ToString() +
                                  "," + customNamePrefix + "WIPower_" + componentNumber.ToString() + "*PowerMWConversion,0)+";
            }

            return fuelPowerSource;
        }

        /// <summary>
        /// Like the water-injection term, a prefix other than "PF" gives an empty string.
        /// </summary>
        private string BuildFuelPowerSourceTermHeatingMedium(string customNamePrefix, int componentNumber, int powerSource)
        {
            // NOTE: Assumption of Unit = MW
            string fuelPowerSource = string.Empty;
            if (customNamePrefix.Equals("PF"))
            {
                fuelPowerSource = "IF(" + customNamePrefix + "HeatingMediumSource_" + componentNumber.ToString() + "=" + powerSource.ToString() +
                                  "," + customNamePrefix + "HeatingMediumPower_" + componentNumber.ToString() + "*PowerMWConversion,0)+";
            }

            return fuelPowerSource;
        }

        /// <summary>
        /// The duty cell is multiplied by PowerMWConversion, just as the power cells are in the
        /// other terms.
        /// </summary>
        private string BuildFuelPowerSourceTermSteamGen(string customNamePrefix, int componentNumber, int powerSource)
        {
            // NOTE: Assumption of Unit = MW
            string fuelPowerSource = string.Empty;
            if (customNamePrefix.Equals("PF"))
            {
                fuelPowerSource = "IF(" + customNamePrefix + "SteamGenSource_" + componentNumber.ToString() + "=" + powerSource.ToString() +
                                  "," + customNamePrefix + "SteamGenDuty_" + componentNumber.ToString() + "*PowerMWConversion,0)+";
            }

            return fuelPowerSource;
        }

        /// <summary>
        /// Names join the pipeline and station numbers with "_". For example, pipeline 1, station
        /// 3, OwnGas and microturbine false give "IF(AND(StationPowerGenSource_1_3=&lt;OwnGas
        /// code&gt;,StationPowerDriver_1_3&lt;&gt;…),StationPower_1_3*PowerMWConversion,0)+". The
        /// comparison defaults to "&lt;&gt;" so that the non-microturbine call skips microturbine
        /// drivers.
        /// </summary>
        private string BuildStationFuelPowerSourceTerm(int pipelineNumber, int stationNumber, StationPowerSource powerGenSource, bool microturbine)
        {
            // NOTE: Assumption of Unit = MW
            string compareToDriverType = "<>" + ((int)RotatingEquipmentDriverType.MICRO_TURB).ToString();
            // ExternalGas is grouped with OwnGas as a fuel-consuming source, so it is also split
            // by driver type.
            if (powerGenSource == StationPowerSource.ExternalGas ||
                powerGenSource == StationPowerSource.OwnGas)
            {
                // This is a fuel-consuming case
                if (microturbine)
                {
                    // Only included if microturbines used
                    compareToDriverType = "=" + ((int)RotatingEquipmentDriverType.MICRO_TURB).ToString();
                }
                
                return "IF(AND(StationPowerGenSource_" + pipelineNumber.ToString() + "_" + stationNumber.ToString() + "=" + ((int)powerGenSource).ToString() +
                            ",StationPowerDriver_" + pipelineNumber.ToString() + "_" + stationNumber.ToString() + compareToDriverType + "),StationPower_" + pipelineNumber.ToString() + "_" + stationNumber.ToString() + "*PowerMWConversion,0)+";
            }
            else
            {
                // Sources that are not gas are matched on source code only, with no driver check.
                return "IF(StationPowerGenSource_" + pipelineNumber.ToString() + "_" + stationNumber.ToString() + "=" + ((int)powerGenSource).ToString() +
                       ",StationPower_" + pipelineNumber.ToString() + "_" + stationNumber.ToString() + "*PowerMWConversion,0)+";
            }
        }

        /// <summary>
        /// Booster compressor power is matched on source code alone and is never split by driver
        /// type.
        /// </summary>
        private string BuildBoosterCompressorFuelPowerSourceTerm(int pipelineNumber, int stationNumber, BoosterCompressorPowerSource powerGenSource)
        {
            // NOTE: Assumption of Unit = MW
            return "IF(StationCompressorPowerGenSource_" + pipelineNumber.ToString() + "_" + stationNumber.ToString() + "=" + ((int)powerGenSource).ToString() +
                   ",StationCompressorPower_" + pipelineNumber.ToString() + "_" + stationNumber.ToString() + "*PowerMWConversion,0)+";
        }
        #endregion
    }
}
