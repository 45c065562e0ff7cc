/*
 * Lays out one well type's block of the offshore opex spreadsheet and mirrors each input and
 * yearly row in the OpexNode tree. It writes the onstream-wells header, the non-routine
 * maintenance inputs, and then per-year well counts and costs for the platform rig and the
 * jackup/TSV rig, plus the subsea rig when there are subsea wells. It ends with the routine
 * maintenance rows. Input cells are registered as named ranges, and the yearly cost formulas reach
 * them by name. Every section advances the shared row cursor iRow in place. Each cost row's yearly
 * reference is appended to sNRSum or sRSum so the caller can total them.
 */
using System;
using System.IO;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using FarPoint.Win.Spread.Drawing;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.QuestorShared;
using Microsoft.VisualBasic;

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexOffshore : OpexBase
	{
        /// <summary>
        /// On entry iRow is the last row already used; every row here is written at iRow after a
        /// pre-increment, so on return iRow is the trailing spacer row. sNRSum and sRSum are only
        /// ever extended with terms of the form "+&lt;column&gt;$&lt;row&gt;", never reset.
        /// </summary>
        private void SetWellCostData(SheetView OpexSheet, OpexNode nodeParent, String WellName, String WellType, ref int iRow, ref string sNRSum, ref string sRSum)
        {
            // Records whether the ESP input rows were written, because the ESP count rows in all
            // three rig sections use the ESP names registered in that block.
            bool espCreated = false;

            // The column part of this reference is not anchored. When FillRange copies a formula
            // to the right, each year column therefore reads its own cell in the year row.
            string dataCol1 = _dataCol1s + _yearRow.ToString();
            string strPad = new string(' ', 25);
            // Names carry the WellType suffix so repeated calls for different well types register
            // distinct names. The onstream and pattern names are only read through INDEX below,
            // while the others are registered on input cells in this method.
            string sOnstreamWells = "All_Onstream_Wells_Full_" + WellType;
            string sNRMatCost = "Non_Routine_Material_Cost_Per_Op_" + WellType;
            string sNRESPCost = "Non_Routine_ESP_Replacement_Cost";
            // means time in years
            string sNRESPInter = "Non_Routine_ESP_Replacement_Interval";
            // means duration in days
            string sNRESPDur = "Non_Routine_ESP_Replacement_Duration";
            // day rate
            string sNRDayRate = "Drilling_Rig_Day_Rate_" + WellType;
            // time in years
            string sNRInter = "Non_Routine_Maintenance_Interval_" + WellType;
            // time in days
            string sNRDur = "Rig_Duration_Per_Well_" + WellType;
            // strings for the templates
            String sPlatMaintPattern = "Maintenance_Pattern_Full_" + WellType;
            String sMobiMaintPattern = "Maintenance_Pattern_TSV_" + WellType;

            // Bold boxed section header for this well type; the rest of the method writes below
            // it.
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = WellName + " onstream wells" + strPad;
            OpexSheet.Cells[iRow, 2].Tag = 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].StyleName = "LcTxtBoldBxd";

            // Root node for this well type under nodeParent; every later node created here hangs
            // beneath it.
            OpexNode nodeOnstream = OpexNode.Create(nodeParent, WellName, WellName + " onstream wells");
            // Receives iRow by ref and must leave it on its last written row, since the next line
            // increments from there.
            BuildOnstreamWellsProfile(OpexSheet, nodeOnstream, WellType, "Full", "Full platform rig", ref iRow);

            iRow = iRow + 1;
            // A 7-high empty row is used throughout as a visual spacer between sections.
            OpexSheet.Rows[iRow].Height = 7;

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = WellName + " non-routine maintenance";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].StyleName = "LcTxtBoldBxd";

            // Child of nodeOnstream, not nodeParent, so the non-routine inputs sit under the well
            // type's node.
            OpexNode nodeNonrouMaint = OpexNode.Create(nodeOnstream, WellName + "NonRoutineMaint", WellName + " non-routine maintenance");

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "  Materials cost per operation";
            ShowHeaderText(iRow);
            // Input rows share one shape: a unit in column 4, a default "_<name>" formula in
            // column 5, the name registered on that cell, and a node value bound to (iRow, 5).
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_" + sNRMatCost);
            OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
            // The cell's ToString supplies its reference, so the name points at exactly this
            // column-5 cell.
            OpexSheet.AddCustomName(sNRMatCost, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeNonrouMaint, "MaterialCost", "Materials cost per operation", QValueType.Double, iRow, 5, GetCurrency());

            // ESP rows exist only when WellType is exactly "Oil" and _UseEsp is set. These ESP
            // names carry no WellType suffix.
            if (WellType.CompareTo("Oil") == 0 && _UseEsp)
            {
                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 1].Text = "  ESP replacement";
                ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_" + sNRESPCost);
                OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
                OpexSheet.AddCustomName(sNRESPCost, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodeNonrouMaint, "EspReplace", "ESP replacement", QValueType.Double, iRow, 5, GetCurrency());

                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 1].Text = "  ESP replacement interval";
                ShowHeaderText(iRow);
                // Here the unit is plain text, whereas "Curr" units above are formulas evaluated
                // by the sheet.
                OpexSheet.Cells[iRow, 4].Text = "years";
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_" + sNRESPInter);
                OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
                OpexSheet.AddCustomName(sNRESPInter, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodeNonrouMaint, "EspReplaceInterval", "ESP replacement interval", QValueType.Double, iRow, 5, "years");

                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 1].Text = "  ESP replacement duration";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].Text = "days";
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_" + sNRESPDur);
                OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
                OpexSheet.AddCustomName(sNRESPDur, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodeNonrouMaint, "EspReplaceDuration", "ESP replacement duration", QValueType.Double, iRow, 5, "days");

                espCreated = true;
            }

            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7;
            iRow = iRow + 1;
            // Platform rig subsection. Its inputs and yearly rows feed the platform cost formula
            // built further down.
            OpexSheet.Cells[iRow, 1].Text = "  Platform rig";
            ShowHeaderText(iRow);

            OpexNode nodePlatRig = OpexNode.Create(nodeOnstream, "PlatRig", "Platform rig");

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "    Rig day rate";
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/day\"");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The default is the generic day rate scaled by D_RigRateHpHtFactor, not a "_<name>"
            // default. It is registered under the per-well-type name that the platform cost
            // formula multiplies by.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Drilling_Rig_Day_Rate*D_RigRateHpHtFactor");
            OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
            OpexSheet.AddCustomName(sNRDayRate, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodePlatRig, "DayRate", "Rig day rate", QValueType.Double, iRow, 5, GetCurrencyPerUnit("day"));

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "    Interval";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Text = "years";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_" + sNRInter);
            OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
            OpexSheet.AddCustomName(sNRInter, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodePlatRig, "Interval", "Interval", QValueType.Double, iRow, 5, "years");

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "    Rig duration per operation";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Text = "days/op";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The default formula names a per-operation duration, while the cell is registered as
            // sNRDur ("Rig_Duration_Per_Well_..."). That registered name is the one the cost
            // formula uses.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Rig_Duration_Per_Op_" + WellType);
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName(sNRDur, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodePlatRig, "RigDuration", "Rig duration per operation", QValueType.Double, iRow, 5, "days/op");

            InsertYears(ref iRow, 2);

            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "  Platform wells count";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], String.Empty);
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Year values at or past Field_Life-1 give 0; otherwise the count is taken from the
            // pattern row at that year's position. With Field_Life 20, year 5 reads pattern entry
            // 5, and years 19 onward give 0.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + dataCol1 + ">=Field_Life-1,0,INDEX(" + sPlatMaintPattern + ",1," + dataCol1 + "))");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            // The yearly node value covers _fieldLife columns starting at column 6, matching the
            // filled range.
            OpexNode.CreateYearlyValue(OpexSheet, nodePlatRig, "WellCount", "Platform wells count", QValueType.Double, iRow, 6, _fieldLife);
            // Copies the column-6 formula into the next _fieldLife-1 columns, so each year column
            // evaluates its own year.
            OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
            // Names the whole yearly span. With _fieldLife 20 that is columns 6 through 25.
            OpexSheet.AddCustomName("Platform_Well_Count_" + WellType, OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

            // iRow+1 turns the zero-based sheet row into the 1-based row of the formula reference,
            // so this points at the well count row just written. Per year the cost is
            // count*(duration*day rate + material). For example, 2*(10*100000+50000) = 2,100,000.
            string sNRCostFormula = "(" + _dataCol1s + "$" + (iRow + 1) + "*(" + sNRDur + "*" + sNRDayRate + "+" + sNRMatCost + "))";
            if (espCreated)
            {
                // ESP replacement count
                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 1].Text = "  ESP replacement count";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].Text = "";
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // A count appears only in years whose value divides evenly by the ESP interval.
                // With an interval of 4, years 4, 8 and 12 get Wells_On_Platform_With_Rig_ESP and
                // the others get 0.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MOD(" + _dataCol1s + "$" + _yearRow + "," + sNRESPInter + ")=0,Wells_On_Platform_With_Rig_ESP,0)");
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                // The fill stops one column short because the final year column is forced to 0
                // below. With _fieldLife 1 the fill is skipped and the single year column becomes
                // "0".
                if (_fieldLife > 1)
                    OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife-2, FillDirection.Right);
                SetSpreadFormula(OpexSheet.Cells[iRow, 6 + _fieldLife - 1], "0");
                OpexSheet.Cells[iRow, 6 + _fieldLife - 1].StyleName = "EdNo";
                OpexNode.CreateYearlyValue(OpexSheet, nodePlatRig, "EspReplaceCount", "ESP replacement count", QValueType.Double, iRow, 6, _fieldLife);
                OpexSheet.AddCustomName("ESP_Replacement_Count", OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

                // Built after iRow has moved, so iRow+1 now points at the ESP count row. Each year
                // adds ESP count*(ESP duration*day rate + ESP cost) to the platform cost.
                sNRCostFormula = sNRCostFormula + "+(" + _dataCol1s + "$" + (iRow + 1) + "*(" + sNRESPDur + "*" + sNRDayRate + "+" + sNRESPCost + "))";
            }

            // Platform wells cost
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "  Platform wells cost";
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // The whole cost expression is wrapped by SpreadHelper.Round with -3 digits. Column 5
            // then holds the sum across the year columns.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(sNRCostFormula, -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
            // The last column _fieldLife+5 equals 6+_fieldLife-1, so the SUM spans exactly the
            // filled year columns.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            
            // Hands the platform cost row to the caller as a column-relative term, e.g. "+F$45",
            // so the caller can sum it per year.
            sNRSum = sNRSum + "+" + _dataCol1s + "$" + (iRow + 1);
            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7;
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "  Jackup / TSV rig";
            ShowHeaderText(iRow);

            // Node for the mobile rig inputs, a sibling of the platform rig node under
            // nodeOnstream.
            OpexNode nodeMobiRig = OpexNode.Create(nodeOnstream, "JackUpRig", "Jackup / TSV rig");

            // Hide the commonly irrelevant TSV rig section
            int iRow1 = iRow + 1;
            BuildOnstreamWellsProfile(OpexSheet, nodeOnstream, WellType, "TSV", "Jackup / TSV rig", ref iRow);
            OpexSheet.Rows[iRow1, iRow].Height = 0;

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "    Rig day rate";
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/day\"");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Mobile day rate, scaled by the same HP/HT factor as the platform rig.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Mobile_Drilling_Rig_Day_Rate*D_RigRateHpHtFactor");
            OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
            // Registers "Mobile_Drilling_Rig_Day_Rate_<WellType>", the exact name the jackup/TSV
            // cost formulas below refer to.
            OpexSheet.AddCustomName("Mobile_" + sNRDayRate, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeMobiRig, "DayRate", "Rig day rate", QValueType.Double, iRow, 5, GetCurrencyPerUnit("day"));

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "    Interval";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Text = "years";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Non_Routine_Mobile_Maintenance_Interval_" + WellType);
            OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
            OpexSheet.AddCustomName("Non_Routine_Mobile_Maintenance_Interval_" + WellType, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeMobiRig, "Interval", "Interval", QValueType.Double, iRow, 5, "years");

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "    Rig duration per operation";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Text = "days/op";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Mobile_Rig_Duration_Per_Op_" + WellType);
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName("Mobile_Rig_Duration_Per_Op_" + WellType, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeMobiRig, "RigDuration", "Rig duration per operation", QValueType.Double, iRow, 5, "days/op");

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "    Mob / demob";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Text = "days";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Mobile_Rig_Mobdemob_Days_" + WellType);
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName("Mobile_Rig_Mobdemob_Days_" + WellType, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeMobiRig, "MobDemob", "Mob / demob", QValueType.Double, iRow, 5, "days");

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "  Jackup / TSV well count";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Text = string.Empty;
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Same year cut-off as the platform count, but read from the TSV maintenance pattern.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(" + dataCol1 + ">=Field_Life-1,0,INDEX(" + sMobiMaintPattern + ",1," + dataCol1 + "))");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeMobiRig, "WellCount", "Jackup / TSV well count", QValueType.Double, iRow, 6, _fieldLife);
            OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
            OpexSheet.AddCustomName("Mobile_Rig_Well_Count_" + WellType, OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

            // The per-year cost is day rate*(mob/demob if count>0 + duration*count) +
            // count*material. With count 3, rate 200000, mob/demob 5, duration 4 and material
            // 10000, that is 200000*(5+12)+30000 = 3,430,000. A count of 0 gives 0, with no
            // mobilisation charge.
            sNRCostFormula = "(Mobile_Drilling_Rig_Day_Rate_" + WellType + "*(IF(" + _dataCol1s + "$" + (iRow + 1) + "=0,0,Mobile_Rig_Mobdemob_Days_" + WellType + ")+Mobile_Rig_Duration_per_op_" + WellType + "*" + _dataCol1s + "$" + (iRow + 1) + ")+" + _dataCol1s + "$" + (iRow + 1) + "*Non_Routine_Material_Cost_Per_Op_" + WellType + ")";

            if (espCreated)
            {
                // ESP replacement count
                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 1].Text = "  ESP replacement count";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].Text = "";
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Unlike the platform row, the divisor here is fixed at 2. Every even year value
                // gets Wells_On_Platform_Other_ESP and odd years get 0.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MOD(" + _dataCol1s + "$" + _yearRow + ",2)=0,Wells_On_Platform_Other_ESP,0)");
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexNode.CreateYearlyValue(OpexSheet, nodeMobiRig, "EspReplaceCount", "ESP replacement count", QValueType.Double, iRow, 6, _fieldLife);
                // This row is filled across all remaining years; the final column is not forced to
                // 0 as it is in the platform ESP row.
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                OpexSheet.AddCustomName("Mobile_ESP_Replacement_Count", OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

                // Adds ESP count*(ESP duration*mobile day rate + ESP cost) for each year.
                sNRCostFormula = sNRCostFormula + "+ (" + _dataCol1s + "$" + (iRow + 1) + "*(Non_Routine_ESP_Replacement_Duration*Mobile_Drilling_Rig_Day_Rate_" + WellType + "+" + sNRESPCost + ") )";

                // The 1-based row iRow is the row above the ESP count, which is the jackup well
                // count row. Mob/demob is charged here only when that year has no well work but
                // has ESP replacements. For example, well count 0 and ESP count 2 add
                // mob/demob*rate once.
                sNRCostFormula = sNRCostFormula + "+ ( IF(" + _dataCol1s + "$" + iRow + ">0,0,IF(" + _dataCol1s + "$" + (iRow + 1) + "=0,0,Mobile_Rig_Mobdemob_Days_" + WellType + "*Mobile_Drilling_Rig_Day_Rate_" + WellType + ")) )";
            }
            // Jack-up wells cost
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "  Jackup / TSV wells cost";
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Rounded and filled the same way as the platform cost row, with the yearly total in
            // column 5.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(sNRCostFormula, -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            
            // The jackup/TSV cost row is also passed to the caller as a non-routine term.
            sNRSum = sNRSum + "+" + _dataCol1s + "$" + (iRow + 1);

            //Subsea rig
            if (_noSubseas > 0)
            {
                // This subsea section runs only when _noSubseas is greater than 0. It mirrors the
                // jackup/TSV layout with subsea names.
                iRow = iRow + 1;
                OpexSheet.Rows[iRow].Height = 7;
                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 1].Text = "  Subsea rig";
                ShowHeaderText(iRow);

                // Node for the subsea rig inputs under nodeOnstream.
                OpexNode nodeSubseaRig = OpexNode.Create(nodeOnstream, "SubseaRig", "Subsea rig");


                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 1].Text = "    Rig day rate";
                ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/day\"");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Subsea day rate, scaled by the same HP/HT factor.
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Subsea_Drilling_Rig_Day_Rate*D_RigRateHpHtFactor");
                OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
                // Registers "Subsea_Drilling_Rig_Day_Rate_<WellType>", which the subsea cost
                // formulas below use.
                OpexSheet.AddCustomName("Subsea_" + sNRDayRate, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodeSubseaRig, "DayRate", "Rig day rate", QValueType.Double, iRow, 5, GetCurrencyPerUnit("day"));

                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 1].Text = "    Interval";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].Text = "years";
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Non_Routine_Subsea_Maintenance_Interval_" + WellType);
                OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
                OpexSheet.AddCustomName("Non_Routine_Subsea_Maintenance_Interval_" + WellType, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodeSubseaRig, "Interval", "Interval", QValueType.Double, iRow, 5, "years");

                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 1].Text = "    Rig duration per operation";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].Text = "days/op";
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Subsea_Rig_Duration_Per_Op_" + WellType);
                OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
                OpexSheet.AddCustomName("Subsea_Rig_Duration_Per_Op_" + WellType, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodeSubseaRig, "RigDuration", "Rig duration per operation", QValueType.Double, iRow, 5, "days/op");

                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 1].Text = "    Mob / demob";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].Text = "days";
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Subsea_Rig_Mobdemob_Days_" + WellType);
                OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
                OpexSheet.AddCustomName("Subsea_Rig_Mobdemob_Days_" + WellType, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodeSubseaRig, "MobDemob", "Mob / demob", QValueType.Double, iRow, 5, "days");

                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 1].Text = "  Subsea well count";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].Text = "";
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // The count is 0 in the year equal to Field_Life or when the interval is 0;
                // otherwise it is Subsea_Wells in years divisible by the interval. With interval 3
                // and 4 wells, year 6 gives 4 and year 7 gives 0.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(OR(Field_Life=" + _dataCol1s + "$" + _yearRow + ",Non_Routine_Subsea_Maintenance_Interval_" + WellType + "=0),0,SIGN(Subsea_Wells_" + WellType + ")*NOT(MOD(" + _dataCol1s + "$" + _yearRow + ",Non_Routine_Subsea_Maintenance_Interval_" + WellType + ")))*Subsea_Wells_" + WellType);
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexNode.CreateYearlyValue(OpexSheet, nodeSubseaRig, "WellCount", "Subsea wells count", QValueType.Double, iRow, 6, _fieldLife);
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                OpexSheet.AddCustomName("Subsea_Rig_Well_Count_" + WellType, OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

                // Same shape as the jackup/TSV cost: subsea day rate*(mob/demob if count>0 +
                // duration*count) + count*material.
                sNRCostFormula = "(Subsea_Drilling_Rig_Day_Rate_" + WellType + "*(IF(" + _dataCol1s + "$" + (iRow + 1) + "=0,0,Subsea_Rig_Mobdemob_Days_" + WellType + ")+Subsea_Rig_Duration_per_op_" + WellType + "*" + _dataCol1s + "$" + (iRow + 1) + ")+" + _dataCol1s + "$" + (iRow + 1) + "*Non_Routine_Material_Cost_Per_Op_" + WellType + ")";

                if (espCreated)
                {
                    // ESP replacement count
                    iRow = iRow + 1;
                    OpexSheet.Cells[iRow, 1].Text = "  ESP replacement count";
                    ShowHeaderText(iRow);
                    OpexSheet.Cells[iRow, 4].Text = "";
                    OpexSheet.Cells[iRow, 4].StyleName = "unit";
                    // As with the mobile rig, the ESP count uses a fixed divisor of 2, so every
                    // even year gets Subsea_Wells_ESP.
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], "IF(MOD(" + _dataCol1s + "$" + _yearRow + ",2)=0,Subsea_Wells_ESP,0)");
                    OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                    OpexNode.CreateYearlyValue(OpexSheet, nodeSubseaRig, "EspReplaceCount", "ESP replacement count", QValueType.Double, iRow, 6, _fieldLife);
                    OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                    OpexSheet.AddCustomName("Subsea_ESP_Replacement_Count", OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

                    sNRCostFormula = sNRCostFormula + "+ (" + _dataCol1s + "$" + (iRow + 1) + "*(Non_Routine_ESP_Replacement_Duration*Subsea_Drilling_Rig_Day_Rate_" + WellType + "+" + sNRESPCost + ") )";

                    // The row above the ESP count is the subsea well count. Mob/demob is added for
                    // years with ESP replacements but no subsea well work.
                    sNRCostFormula = sNRCostFormula + "+ ( IF(" + _dataCol1s + "$" + iRow + ">0,0,IF(" + _dataCol1s + "$" + (iRow + 1) + "=0,0,Subsea_Rig_Mobdemob_Days_" + WellType + "*Subsea_Drilling_Rig_Day_Rate_" + WellType + ")) )";
                }


                // Subsea wells cost
                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 1].Text = "  Subsea wells cost";
                ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(sNRCostFormula, -3));
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                
                // The subsea cost row joins the non-routine terms only when this section is
                // written.
                sNRSum = sNRSum + "+" + _dataCol1s + "$" + (iRow + 1);
            }
            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7;

            // Routine maintenance - Full rig
            iRow = iRow + 1;
            // Routine maintenance section. Its cost row goes to sRSum rather than sNRSum.
            OpexSheet.Cells[iRow, 1].Text = WellName + " routine maintenance (Full rig, TLP or spar only)";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].StyleName = "LcTxtBoldBxd";

            OpexNode nodeRoutineMaint = OpexNode.Create(nodeOnstream, WellName + "RoutineMaint", WellName + " routine maintenance (Full rig, TLP or spar only)");

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "    Material cost";
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/well/yr\"");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Per-well yearly material cost, registered per well type for the all-well cost
            // formula below.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Routine_Material_Cost_Per_Well_" + WellType);
            OpexSheet.Cells[iRow, 5].StyleName = "EdCur";
            OpexSheet.AddCustomName("Routine_Material_Cost_Per_Well_" + WellType, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeRoutineMaint, "MaterialCost", "Material cost", QValueType.Double, iRow, 5, GetCurrencyPerUnit("well/yr"));

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "    Manhours";
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 4].Text = "mhr/well/yr";
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_Routine_Manhours_Per_Well_" + WellType);
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName("Routine_Manhours_Per_Well_" + WellType, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeRoutineMaint, "Manhours", "Manhours", QValueType.Double, iRow, 5, "mhr/well/yr");

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "    Labour rate";
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr & \"/hr\"");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Defaults to the shared Maintenance_Labour_Rate but is registered under a
            // per-well-type name, so each well type's rate cell can differ.
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "Maintenance_Labour_Rate");
            OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
            OpexSheet.AddCustomName("Routine_Manpower_Rate_" + WellType, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
            OpexNode.CreateValue(OpexSheet, nodeRoutineMaint, "LabourRate", "Labour rate", QValueType.Double, iRow, 5, GetCurrencyPerUnit("hr"));

            iRow = iRow + 1;
            ShowHeaderText(iRow);
            OpexSheet.Cells[iRow, 1].Text = "  Number of onstream wells";
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], string.Empty);
            OpexSheet.Cells[iRow, 4].StyleName = "unit";
            // Reads this year's entry from the full onstream wells range named by sOnstreamWells.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], "INDEX(" + sOnstreamWells + ",1," + dataCol1 + ")");
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
            OpexNode.CreateYearlyValue(OpexSheet, nodeRoutineMaint, "OnstreamWellCount", "Number of onstream wells", QValueType.Double, iRow, 6, _fieldLife);
            OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

            // Names the yearly onstream count span per well type.
            OpexSheet.AddCustomName("RM_AllWell_Count_" + WellType, OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "  All well cost";
            ShowHeaderText(iRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
            OpexSheet.Cells[iRow, 4].StyleName = "unit";

            // Here the 1-based row iRow is the onstream count row just above. The per-year cost is
            // count*(material + manhours*rate). For example, 10*(20000+100*80) = 280,000, before
            // rounding.
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(_dataCol1s + "$" + iRow + "*(Routine_Material_Cost_Per_Well_" + WellType + "+Routine_Manhours_Per_Well_" + WellType + "*Routine_Manpower_Rate_" + WellType + ")", -3));
            OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
            OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
            SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5] + ")");
            OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
            
            // The routine cost row is passed to the caller through sRSum, separate from the
            // non-routine terms.
            sRSum = sRSum + "+" + _dataCol1s + "$" + (iRow + 1);
            // The trailing spacer is the last row written, so iRow ends on it for the caller.
            iRow = iRow + 1;
            OpexSheet.Rows[iRow].Height = 7;
        }


    }
}
