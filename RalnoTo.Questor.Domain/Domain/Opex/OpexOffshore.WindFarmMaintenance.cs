/*
 * Writes the wind farm inspection and maintenance section of the offshore OPEX sheet as rows of
 * labels, input cells and per-year formula cells, and builds a matching tree of OpexNode values
 * under the given parent node. The section runs top to bottom through five blocks: turbines (SOV
 * trips plus nacelle, rotor and tower parts), floating substructure, array cable, SOV mob / demob,
 * and a grand total. Each block writes its rows at a shared, ref-passed row cursor and leaves that
 * cursor on its last row. String accumulators collect cell references as blocks are written, so
 * that later total rows can add up the earlier ones. Named cells and ranges let helper methods and
 * later formulas refer to inputs by name instead of by position.
 */
using System;
using System.Text;
using RalnoTo.Questor.Core;
using FarPoint.Win.Spread;
using System.IO;
using RalnoTo.Questor.QuestorShared;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization;
using System.Windows.Forms.DataVisualization.Charting;

namespace RalnoTo.Questor.Domain.Opex {
    public sealed partial class OpexOffshore : OpexBase {
        /// <summary>
        /// Returns false, and leaves the sheet and both ref arguments untouched, when _noWindFarms
        /// is zero or less. Otherwise it writes the whole section starting one row below the
        /// incoming iRow, leaves iRow one row past the grand total, lets the page-break helpers
        /// move TopOfPageRow, and returns true. Rows are addressed 0-based through the Spread API,
        /// while formula strings use 1-based row numbers, so a reference built from iRow + 1 points
        /// at the current row.
        /// </summary>
        private bool WindFarmInspectionAndMaintenance(SheetView OpexSheet, OpexNode nodeParent, ref int iRow, ref int TopOfPageRow) {
            // Each of these four accumulators grows by terms of the form "+" + _dataCol1s + "$" +
            // 1-based row, so the finished string is a sum formula with a leading plus. For
            // example, appending at iRow 40 with iRow + 1 adds a term ending in "$41", which is
            // the current 0-based row 40.
            string SOVDaysSum = "";
            string SOVCostSum = "";
            string TotalWfTurbineCost = "";
            string TotalWfIrmCost = "";
            // The same context instance is passed by ref to every helper below, so any state a
            // helper stores in it carries over to the next call.
            var c = new OpexSheetContext { Owner = this, OpexSheet = OpexSheet };

            // See if wind-farms exist
            if (_noWindFarms > 0) {
                // Force page break
                ForcePageBreakOnGroup(iRow, ref TopOfPageRow, GroupRowCount: 36);

                // Insert row
                iRow = iRow + 1;
                int headerRow = iRow;
                // Records the first row of the section in a class field, so it is shared state
                // outside this method.
                _rowIMOWFStart = iRow;

                // The widths are set from the section's first row, before any cells of the section
                // are filled.
                DefineColumnWidths(iRow, 2);

                iRow += 1;
                OpexSheet.Cells[iRow, 0].Text = "Wind farms inspection & maintenance";
                OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

                // Create new node
                OpexNode nodeWf = OpexNode.Create(nodeParent, "WindFarmInsAndMaint", "Wind farms");

                iRow += 1;
                // A 7-point spacer row separates the title from the first block.
                OpexSheet.Rows[iRow].Height = 7f;

                // Blank, years
                iRow = iRow + 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Wind turbines onstream";
                OpexSheet.Cells[iRow, 1].StyleName = "LcTxtBoldBxd";
                InsertYears(ref iRow);

                ShowHeaderText(iRow);
                iRow += 1;
                OpexSheet.Cells[iRow, 1].Text = "Number of wind turbines";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].Text = "";
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Column 6 is the first year column. Its formula refers to the name
                // WF_TotalTurbines, and FillRange below copies it across the remaining years.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], "WF_TotalTurbines");
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo99999";

                OpexNode.CreateYearlyValue(OpexSheet, nodeWf, "OnstreamTurbine", "Number of wind turbines", QValueType.Formula, iRow, 6, _fieldLife);
                // Copies the column-6 formula into the next _fieldLife - 1 columns, so the year
                // cells span columns 6 through _fieldLife + 5. With a field life of 20 that is
                // columns 6 to 25.
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                // The name WF_TurbinesYearly covers the full per-year row, so other formulas can
                // use the turbine count for every year.
                OpexSheet.AddCustomName("WF_TurbinesYearly", OpexSheet.Cells[iRow, 6, iRow, (_fieldLife + 5)].ToString(), 0, 0);


                iRow += 2;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Wind turbines";
                OpexSheet.Cells[iRow, 1].StyleName = "LcTxtBoldBxd";

                // Child node
                OpexNode nodeWfTurbine = OpexNode.Create(nodeWf, "WindTurbines", "Wind turbines");

                // Service operational vessel (SOV)
                AddSovDayRateRow(OpexSheet, nodeWfTurbine, "SOV day rate", "WF_WindTurbine_Sov", ref iRow, ref c);
                iRow = iRow + 1;

                OpexSheet.Cells[iRow, 2].Text = "Preventive trips / turbine / year";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Each input row pulls a value from an underscore-prefixed name into column 5 and
                // then exposes that cell under a WF_WindTurbine_* name. Those names are what the
                // AddWTCommonOPEX calls below receive, so all four input rows must be written
                // before those calls.
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_WF_PrevTripsPer");
                OpexSheet.Cells[iRow, 5].StyleName = "EdNo1dp";
                // The name is bound to this single cell, not to a range, so the trip count is one
                // value used in every year.
                OpexSheet.AddCustomName("WF_WindTurbine_PrevTripsPer", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodeWfTurbine, "PreventiveTripsPerTurbinePerYear", "Preventive trips / turbine / year", QValueType.Constant, iRow, 5);

                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 2].Text = "Preventive duration / trip";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].Text = "days";
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_WF_PrevTripsDur");
                OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
                OpexSheet.AddCustomName("WF_WindTurbine_PrevDurPerTrip", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodeWfTurbine, "PreventiveDurationPerTrip", "Preventive duration / trip", QValueType.Constant, iRow, 5, "days");

                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 2].Text = "Corrective trips / turbine / year";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_WF_CorrTripsPer");
                OpexSheet.Cells[iRow, 5].StyleName = "EdNo1dp";
                OpexSheet.AddCustomName("WF_WindTurbine_CorrTripsPer", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodeWfTurbine, "CorrectiveTripsPerTurbinePerYear", "Corrective trips / turbine / year", QValueType.Constant, iRow, 5);

                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 2].Text = "Corrective duration / trip";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].Text = "days";
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_WF_CorrTripsDur");
                OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
                OpexSheet.AddCustomName("WF_WindTurbine_CorrDurPerTrip", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodeWfTurbine, "CorrectiveDurationPerTrip", "Corrective duration / trip", QValueType.Constant, iRow, 5, "days");

                // Header
                InsertYears(ref iRow);

                // Preventive maintenance costs
                AddWTCommonOPEX(OpexSheet, nodeWfTurbine, "WF_WindTurbine_PrevTripsPer", "WF_WindTurbine_PrevDurPerTrip", "PreventiveDays", "Preventive days", "PreventiveCost", "Preventive cost", ref iRow, ref c);

                // Corrective maintenance cost 
                AddWTCommonOPEX(OpexSheet, nodeWfTurbine, "WF_WindTurbine_CorrTripsPer", "WF_WindTurbine_CorrDurPerTrip", "CorrectiveDays", "Corrective days", "CorrectiveCost", "Corrective cost", ref iRow, ref c);
                // Both SOV terms are built before iRow moves on, from the cursor position the
                // corrective AddWTCommonOPEX call leaves behind. SOVDaysSum takes 1-based row iRow
                // - 2, which is 0-based iRow - 3, and SOVCostSum takes 1-based row iRow, which is
                // 0-based iRow - 1. If iRow is 50 here, the terms end in "$48" and "$50", that is,
                // 0-based rows 47 and 49.
                SOVDaysSum += string.Format("+{0}${1}", _dataCol1s, iRow - 2);
                SOVCostSum += string.Format("+{0}${1}", _dataCol1s, iRow);
                iRow += 1;

                OpexSheet.Cells[iRow, 1].Text = "Total wind turbines SOV cost";
                ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // After the increment, "$iRow" is the 0-based row just above and "$iRow-2" is
                // three rows above, which are the two cost rows written by AddWTCommonOPEX. Round
                // with -3 rounds to the nearest thousand, so 123,456 becomes 123,000.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(string.Format("{0}${1}+{2}${3}", _dataCol1s, iRow, _dataCol1s, iRow - 2), -3));
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                // Column 5 holds the life-of-field total as a SUM over the year columns 6 to
                // _fieldLife + 5.
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], string.Format("SUM({0})", OpexSheet.Cells[iRow, 6, iRow, (_fieldLife + 5)].ToString()));
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                // Uses iRow + 1, the current row, so the SOV total becomes the first term of
                // TotalWfTurbineCost, ahead of the nacelle, rotor and tower terms.
                TotalWfTurbineCost += string.Format("+{0}${1}", _dataCol1s, iRow + 1);
                iRow += 2;

                // Nacelle
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Nacelle parts and materials";
                OpexSheet.Cells[iRow, 1].StyleName = "LcTxtBoldBxd";

                // Child node
                OpexNode nodeWfNacelle = OpexNode.Create(nodeWf, "Nacelles", "Nacelle parts and materials");

                // The three item calls come first in each parts block. Their second name argument
                // (for example WF_Nacelle_PrevInspPer) is the name that the matching
                // AddWTByDurationCommonItems call receives on the lines below.
                AddWTCommonItems(OpexSheet, nodeWfNacelle, "_WF_Nacelle_PrevInspPer", "WF_Nacelle_PrevInspPer", "PreventiveInspectionPerTurbine", "Preventive inspection / turbine", ref iRow, ref c);
                AddWTCommonItems(OpexSheet, nodeWfNacelle, "_WF_Nacelle_PrevMaintPer", "WF_Nacelle_PrevMaintPer", "PreventiveMaintenancePerTurbine", "Preventive maintenance / turbine", ref iRow, ref c);
                AddWTCommonItems(OpexSheet, nodeWfNacelle, "_WF_Nacelle_CorrRepPer", "WF_Nacelle_CorrRepPer", "CorrectiveRepairPerTurbine", "Corrective repair / turbine", ref iRow, ref c);
                // The per-block pattern of offsets -2, -3, -3 is the same for nacelle, rotor and
                // tower. Only the names and node keys change between the three blocks.
                AddWTByDurationCommonItems(OpexSheet, nodeWfNacelle, "WF_Nacelle_PrevInspPer", "NacellePrevInspCost", "Preventive inspection cost", -2, ref iRow, ref c);
                AddWTByDurationCommonItems(OpexSheet, nodeWfNacelle, "WF_Nacelle_PrevMaintPer", "NacellePrevMaintCost", "Preventive maintenance cost", -3, ref iRow, ref c);
                AddWTByDurationCommonItems(OpexSheet, nodeWfNacelle, "WF_Nacelle_CorrRepPer", "NacelleCorRepCost", "Corrective repair cost", -3, ref iRow, ref c);
                // AddWTCommonSum appends this block's total reference to TotalWfTurbineCost,
                // which is why it is passed by ref.
                AddWTCommonSum(OpexSheet, "nacelle", ref iRow, ref TotalWfTurbineCost, ref c);

                // ROTORS
                iRow = iRow + 2;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Rotor parts and materials";
                OpexSheet.Cells[iRow, 1].StyleName = "LcTxtBoldBxd";

                // Child node
                OpexNode nodeWfRotor = OpexNode.Create(nodeWf, "Rotors", "Rotor parts and materials");

                // Same six-call layout as the nacelle block, with names under WF_Rotor_ and the
                // rotor child node.
                AddWTCommonItems(OpexSheet, nodeWfRotor, "_WF_Rotor_PrevInspPer", "WF_Rotor_PrevInspPer", "PreventiveInspectionPerTurbine", "Preventive inspection / turbine", ref iRow, ref c);
                AddWTCommonItems(OpexSheet, nodeWfRotor, "_WF_Rotor_PrevMaintPer", "WF_Rotor_PrevMaintPer", "PreventiveMaintenancePerTurbine", "Preventive maintenance / turbine", ref iRow, ref c);
                AddWTCommonItems(OpexSheet, nodeWfRotor, "_WF_Rotor_CorrRepPer", "WF_Rotor_CorrRepPer", "CorrectiveRepairPerTurbine", "Corrective repair / turbine", ref iRow, ref c);
                AddWTByDurationCommonItems(OpexSheet, nodeWfRotor, "WF_Rotor_PrevInspPer", "RotorPrevInspCost", "Preventive inspection cost", -2, ref iRow, ref c);
                AddWTByDurationCommonItems(OpexSheet, nodeWfRotor, "WF_Rotor_PrevMaintPer", "RotorPrevMaintCost", "Preventive maintenance cost", -3, ref iRow, ref c);
                AddWTByDurationCommonItems(OpexSheet, nodeWfRotor, "WF_Rotor_CorrRepPer", "RotorCorRepCost", "Corrective repair cost", -3, ref iRow, ref c);
                AddWTCommonSum(OpexSheet, "rotor", ref iRow, ref TotalWfTurbineCost, ref c);

                // TOWERS
                iRow = iRow + 2;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Tower parts and materials";
                OpexSheet.Cells[iRow, 1].StyleName = "LcTxtBoldBxd";

                // Child node
                OpexNode nodeWfTower = OpexNode.Create(nodeWf, "Towers", "Tower parts and materials");

                // Same six-call layout as the nacelle block, with names under WF_Tower_ and the
                // tower child node.
                AddWTCommonItems(OpexSheet, nodeWfTower, "_WF_Tower_PrevInspPer", "WF_Tower_PrevInspPer", "PreventiveInspectionPerTurbine", "Preventive inspection / turbine", ref iRow, ref c);
                AddWTCommonItems(OpexSheet, nodeWfTower, "_WF_Tower_PrevMaintPer", "WF_Tower_PrevMaintPer", "PreventiveMaintenancePerTurbine", "Preventive maintenance / turbine", ref iRow, ref c);
                AddWTCommonItems(OpexSheet, nodeWfTower, "_WF_Tower_CorrRepPer", "WF_Tower_CorrRepPer", "CorrectiveRepairPerTurbine", "Corrective repair / turbine", ref iRow, ref c);
                AddWTByDurationCommonItems(OpexSheet, nodeWfTower, "WF_Tower_PrevInspPer", "TowerPrevInspCost", "Preventive inspection cost", -2, ref iRow, ref c);
                AddWTByDurationCommonItems(OpexSheet, nodeWfTower, "WF_Tower_PrevMaintPer", "TowerPrevMaintCost", "Preventive maintenance cost", -3, ref iRow, ref c);
                AddWTByDurationCommonItems(OpexSheet, nodeWfTower, "WF_Tower_CorrRepPer", "TowerCorRepCost", "Corrective repair cost", -3, ref iRow, ref c);
                AddWTCommonSum(OpexSheet, "tower", ref iRow, ref TotalWfTurbineCost, ref c);

                // The first increment steps past the last row written by AddWTCommonSum, and the
                // 7-point row keeps the grand turbine total visually apart from the tower block.
                iRow += 1;
                OpexSheet.Rows[iRow].Height = 7f;
                iRow += 1;
                OpexSheet.Cells[iRow, 1].Text = "Total wind turbines cost";
                ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // TotalWfTurbineCost begins with "+", and the formula engine reads that as a unary
                // plus. It holds the SOV total plus one term per part block appended by
                // AddWTCommonSum.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], TotalWfTurbineCost);
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, (_fieldLife + 5)].ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                // The turbine grand total becomes the first term of TotalWfIrmCost, which the wind
                // farm I&M total row adds up at the end.
                TotalWfIrmCost += string.Format("+{0}${1}", _dataCol1s, iRow + 1);

                // Force page break
                ForcePageBreak(iRow, ref TopOfPageRow);


                // Free-standing floating structure ***********************************************

                iRow += 2;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Floating substructure";
                OpexSheet.Cells[iRow, 1].StyleName = "LcTxtBoldBxd";

                // Child node
                OpexNode nodeWfFloat = OpexNode.Create(nodeWf, "FloatSubStruct", "Floating substructure");

                // Service operational vessel (SOV)
                AddSovDayRateRow(OpexSheet, nodeWfFloat, "SOV day rate", "WF_WindTurbineFloatSubStruct_Sov", ref iRow, ref c);
                iRow = iRow + 1;

                // Insert inputs
                OpexSheet.Cells[iRow, 2].Text = "Preventive interval";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].Text = "years";
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // Unlike the turbine block, the floating substructure inputs are intervals in
                // years plus durations. Their WF_WindTurbineFloatSubStruct_* names are what the
                // AddWTFloatingCommonOPEX calls below receive.
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_WF_IrmPrevInt");
                OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
                OpexSheet.AddCustomName("WF_WindTurbineFloatSubStruct_PrevInt", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodeWfFloat, "PreventiveInterval", "Preventive interval", QValueType.Constant, iRow, 5);

                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 2].Text = "Preventive duration";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].Text = "days";
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_WF_IrmPrevDur");
                OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
                OpexSheet.AddCustomName("WF_WindTurbineFloatSubStruct_PrevDur", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodeWfFloat, "PreventiveDuration", "Preventive duration", QValueType.Constant, iRow, 5, "days");

                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 2].Text = "Corrective interval";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].Text = "years";
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_WF_IrmCorrInt");
                OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
                OpexSheet.AddCustomName("WF_WindTurbineFloatSubStruct_CorrInt", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodeWfFloat, "CorrectiveInterval", "Corrective interval", QValueType.Constant, iRow, 5);

                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 2].Text = "Corrective duration";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].Text = "days";
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_WF_IrmCorrDur");
                OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
                OpexSheet.AddCustomName("WF_WindTurbineFloatSubStruct_CorrDur", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodeWfFloat, "CorrectiveDuration", "Corrective duration", QValueType.Constant, iRow, 5, "days");

                // Blank, years
                InsertYears(ref iRow);

                // Preventive maintenance costs
                AddWTFloatingCommonOPEX(OpexSheet, nodeWfFloat, "WF_WindTurbineFloatSubStruct_PrevInt", "WF_WindTurbineFloatSubStruct_PrevDur", "PreventiveDays", "Preventive days", "PreventiveCost", "Preventive cost", ref iRow, ref c);

                // Corrective maintenance cost 
                AddWTFloatingCommonOPEX(OpexSheet, nodeWfFloat, "WF_WindTurbineFloatSubStruct_CorrInt", "WF_WindTurbineFloatSubStruct_CorrDur", "CorrectiveDays", "Corrective days", "CorrectiveCost", "Corrective cost", ref iRow, ref c);
                // Uses the same offsets as the turbine block, so the floating substructure's rows
                // are added as one more term each to SOVDaysSum and SOVCostSum.
                SOVDaysSum += string.Format("+{0}${1}", _dataCol1s, iRow - 2);
                SOVCostSum += string.Format("+{0}${1}", _dataCol1s, iRow);
                iRow += 1;

                // Total
                OpexSheet.Cells[iRow, 1].Text = "Total floating substructure cost";
                ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // The two rows just above and three rows above are the preventive and corrective
                // cost rows from AddWTFloatingCommonOPEX. The sum is rounded to thousands.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(string.Format("{0}${1}+{2}${3}", _dataCol1s, iRow, _dataCol1s, iRow - 2), -3));
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], string.Format("SUM({0})", OpexSheet.Cells[iRow, 6, iRow, (_fieldLife + 5)].ToString()));
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                // The floating substructure total is the second term of TotalWfIrmCost.
                TotalWfIrmCost += string.Format("+{0}${1}", _dataCol1s, iRow + 1);




                // Array_Cable ***********************************************

                iRow += 2;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "Array cable";
                OpexSheet.Cells[iRow, 1].StyleName = "LcTxtBoldBxd";

                // Child node
                OpexNode nodeWfArray = OpexNode.Create(nodeWf, "ArrayCable", "Array cable");

                // Service operational vessel (SOV)
                AddSovDayRateRow(OpexSheet, nodeWfArray, "SOV day rate", "WF_WindTurbine_ArrayCable_Sov", ref iRow, ref c);
                iRow = iRow + 1;

                // Insert inputs
                OpexSheet.Cells[iRow, 2].Text = "Inspection interval";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].Text = "years";
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_WF_Array_Cable_Interval");
                OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
                OpexSheet.AddCustomName("WF_WindTurbineArrayCable_InspInt", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodeWfArray, "Inspection interval", "Inspection interval", QValueType.Constant, iRow, 5);

                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 2].Text = "Length";
                ShowHeaderText(iRow);

                // prLenConv is the number of meters in one unit of the default length unit. For
                // example, it is 1000 when the default is kilometres.
                QUnit prLenUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Length).DefaultQUnit;
                double prLenConv = CoreUnitDatabase.Convert(QUnitCategoryID.Length, prLenUnit.ID, QUnitID.Meter, 1);

                OpexSheet.Cells[iRow, 4].Text = prLenUnit.Abbr;
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // The factor is written into the conversion column through the numeric index
                // _colConversionn, and the formula on the next line reads it back through the
                // column string _colConversions with an absolute reference to this row (iRow + 1
                // in 1-based form).
                OpexSheet.Cells[iRow, _colConversionn].Value = prLenConv;
                // Dividing by meters-per-unit turns a quantity in meters into the default unit.
                // For example, 5000 divided by 1000 gives 5 when the default is kilometres.
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_WF_Array_Cable_Length /$" + _colConversions + "$" + (iRow + 1));
                OpexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
                OpexSheet.AddCustomName("WF_WindTurbineArrayCable_Length", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodeWfArray, "Length", "Length", QValueType.Constant, iRow, 5, prLenUnit.Abbr);

                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 2].Text = "Inspection rate";
                ShowHeaderText(iRow);

                QUnit prDriverRateUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.Derived_RateOfSpeed).DefaultQUnit;
                // Here the direction is reversed: the factor is how many default speed units make
                // one knot. The input is multiplied by it, so it is read as a value in knots.
                double prDriverRateConv = CoreUnitDatabase.Convert(QUnitCategoryID.Derived_RateOfSpeed, QUnitID.Knot,
                    prDriverRateUnit.ID, 1);
                OpexSheet.Cells[iRow, 4].Text = prDriverRateUnit.Abbr;
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                OpexSheet.Cells[iRow, _colConversionn].Value = prDriverRateConv;
                // The speed conversion cell also gets its own name, so other formulas can reuse
                // the knot factor without knowing its row.
                OpexSheet.AddCustomName("WF_Survey_Vessel_Speed_Conversion", OpexSheet.Cells[iRow, _colConversionn].ToString(), 0, 0);
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_WF_Array_Cable_InspRate*$" + _colConversions + "$" + (iRow + 1));
                OpexSheet.Cells[iRow, 5].StyleName = "ESpeed2dp";
                OpexSheet.AddCustomName("WF_WindTurbineArrayCable_InspRate", OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                OpexNode.CreateValue(OpexSheet, nodeWfArray, "InspectionRate", "Inspection rate", QValueType.Constant, iRow, 5, prDriverRateUnit.Abbr);

                // Blank, years
                InsertYears(ref iRow);

                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 2].Text = "Inspection days";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].Text = "days";
                OpexSheet.Cells[iRow, 4].StyleName = "unit";

                // For each year, inspection days are the length divided by the inspection rate,
                // rounded up, but only in years that divide evenly by the interval (the year is
                // read from the absolute row _yearRow). Otherwise the value is 0. With an interval
                // of 5, years 5 and 10 get ROUNDUP(40/12,0) = 4 for a length of 40 and a rate of
                // 12, and year 7 gets 0.
                string funWf = "IF(MOD(" + _dataCol1s + "$" + _yearRow + ",WF_WindTurbineArrayCable_InspInt)=0,ROUNDUP(WF_WindTurbineArrayCable_Length/WF_WindTurbineArrayCable_InspRate,0),0)";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], funWf);
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexNode.CreateYearlyValue(OpexSheet, nodeWfArray, "InspectionDays", "Inspection days", QValueType.Formula, iRow, 6, _fieldLife, "days");
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

                // Array cable inspection days are added only to SOVDaysSum, as the current row
                // (iRow + 1). No term is added to SOVCostSum for this block.
                SOVDaysSum += string.Format("+{0}${1}", _dataCol1s, iRow + 1);

                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 1].Text = "Total array cable cost";
                ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // 1-based row iRow is the inspection days row just above. Multiplying it by the
                // day-rate name passed to AddSovDayRateRow for this block gives the yearly cost,
                // which is then rounded to thousands.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(string.Format("{0}${1}*WF_WindTurbine_ArrayCable_Sov", _dataCol1s, iRow), -3));
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], string.Format("SUM({0})", OpexSheet.Cells[iRow, 6, iRow, (_fieldLife + 5)].ToString()));
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                // The array cable total is the third term of TotalWfIrmCost.
                TotalWfIrmCost += string.Format("+{0}${1}", _dataCol1s, iRow + 1);


                // SOV mob demob *****************************************************************
                iRow += 2;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 1].Text = "SOV mob / demob";
                OpexSheet.Cells[iRow, 1].StyleName = "LcTxtBoldBxd";

                // Child node
                OpexNode nodeWfMob = OpexNode.Create(nodeWf, "SOVMobDemob", "SOV mob / demob");
                AddSovDayRateRow(OpexSheet, nodeWfMob, "Day rate", "WF_SovMob_Sov", ref iRow, ref c);

                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 2].Text = "Mob / demob duration";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].Text = "days";
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_WF_SovMobDemob");
                OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
                // Both mob / demob inputs are registered as formula values, unlike the constant
                // inputs of the other blocks.
                OpexNode.CreateValue(OpexSheet, nodeWfMob, "SovMobDemobDuration", "Mob / demob duration", QValueType.Formula, iRow, 5, "days");

                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 2].Text = "Activity duration";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].Text = "days";
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "_WF_SovActivityDur");
                OpexSheet.Cells[iRow, 5].StyleName = "EdInterval";
                OpexNode.CreateValue(OpexSheet, nodeWfMob, "SovActivityDuration", "Activity duration", QValueType.Formula, iRow, 5, "days");

                // Blank, years
                InsertYears(ref iRow);
                ShowHeaderText(iRow);
                iRow = iRow + 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Total preventive days";
                OpexSheet.Cells[iRow, 4].Text = "days";
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // The formula is the raw accumulator, one term each from the turbine block, the
                // floating substructure block and the array cable inspection days. Its leading "+"
                // is read as a unary plus.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SOVDaysSum);
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                OpexNode.CreateYearlyValue(OpexSheet, nodeWfMob, "TotalPreventiveDays", "Total preventive days", QValueType.Formula, iRow, 6, _fieldLife, "days");
                // The range end 6 + _fieldLife - 1 is the same column as _fieldLife + 5 used
                // elsewhere, so the name covers exactly the filled year cells.
                OpexSheet.AddCustomName("WindFarm_SOV_PreventiveDays", OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

                iRow = iRow + 1;
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 2].Text = "Total corrective days";
                OpexSheet.Cells[iRow, 4].Text = "days";
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SOVCostSum);
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                OpexNode.CreateYearlyValue(OpexSheet, nodeWfMob, "TotalCorrectiveDays", "Total corrective days", QValueType.Formula, iRow, 6, _fieldLife, "days");
                OpexSheet.AddCustomName("WindFarm_SOV_CorrectiveDays", OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 2].Text = "Total mob / demob days";
                ShowHeaderText(iRow);
                OpexSheet.Cells[iRow, 4].Text = "days";
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // 1-based rows iRow - 1 and iRow are the total preventive and total corrective
                // days rows just above. Their sum is divided by the cell four rows above this one
                // and rounded up, then multiplied by the cell five rows above, both taken from the
                // _dataColns column. For example, (30 + 20) / 25 gives 2, and 2 times a 3-day mob
                // / demob gives 6 days.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], string.Format("RoundUp(({0}${1}+{2}${3})/{4}{5},0)*{6}{7}", _dataCol1s, iRow - 1, _dataCol1s, iRow, _dataColns, iRow - 3, _dataColns, iRow - 4));
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                OpexNode.CreateYearlyValue(OpexSheet, nodeWfMob, "TotalMobDemobDays", "Total mob / demob days", QValueType.Formula, iRow, 6, _fieldLife, "days");
                OpexSheet.AddCustomName("WindFarm_SOV_MobDemobDays", OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].ToString(), 0, 0);

                iRow = iRow + 1;
                OpexSheet.Cells[iRow, 1].Text = "Total SOV mob / demob cost";
                ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // 1-based row iRow is the total mob / demob days row just above. It is multiplied
                // by the _dataColns cell seven rows above this one, and the product is rounded to
                // thousands.
                SetSpreadFormula(OpexSheet.Cells[iRow, 6], SpreadHelper.Round(string.Format("{0}${1}*{2}{3}", _dataCol1s, iRow, _dataColns, iRow - 6), -3));
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], string.Format("SUM({0})", OpexSheet.Cells[iRow, 6, iRow, (_fieldLife + 5)].ToString()));
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                // The mob / demob cost is the fourth and last term of TotalWfIrmCost.
                TotalWfIrmCost += string.Format("+{0}${1}", _dataCol1s, iRow + 1);


                // TOTAL WF I&M ***************************************************************
                iRow = iRow + 1;
                iRow = iRow + 1;

                OpexSheet.Cells[iRow, 1].Text = "Total wind farm I&M cost";
                ShowHeaderText(iRow);
                SetSpreadFormula(OpexSheet.Cells[iRow, 4], "Curr");
                OpexSheet.Cells[iRow, 4].StyleName = "unit";
                // An empty accumulator would leave the cell with an empty formula, so the literal
                // "0" is written instead to keep a numeric cell that FillRange and the SUM in
                // column 5 can use.
                if (TotalWfIrmCost.Length == 0) {
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], "0");
                }
                else {
                    // The leading "+" of the accumulated string is read as a unary plus, giving a
                    // sum of the four block totals.
                    SetSpreadFormula(OpexSheet.Cells[iRow, 6], TotalWfIrmCost);
                }
                OpexSheet.Cells[iRow, 6].StyleName = "LcCur";
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                SetSpreadFormula(OpexSheet.Cells[iRow, 5], "SUM(" + OpexSheet.Cells[iRow, 6, iRow, (_fieldLife + 5)].ToString() + ")");
                OpexSheet.Cells[iRow, 5].StyleName = "LcCur";
                // After this step iRow is the first row past the section. That value is both the
                // tag written on the header row and the row given to the final page break.
                iRow = iRow + 1;
                // Set the tag to force page breaks later
                OpexSheet.Cells[headerRow, 1].Tag = iRow;

                // Force page break
                ForcePageBreak(iRow, ref TopOfPageRow);
                return true;
            }

            // No wind farms means nothing is written, no nodes are created and iRow is unchanged.
            return false;
        }
    }
}
