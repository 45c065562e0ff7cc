/*
 * Writes the "Wellpads" section of the opex sheet: a title row, a header row and a units row, then
 * one row for each wellpad group component in the project that is not ghosted for opex. Each value
 * cell gets a sheet-level custom name with the group's running number as suffix, so later formulas
 * can refer to it by name. Operations and maintenance crew sizes are derived here from the summed
 * well count and the group's control method. The caller supplies the row cursor by ref and gets it
 * back on the last row written; the group counter is a class field that carries on across calls.
 */
using System;
using RalnoTo.Questor.Core;
using FarPoint.Win.Spread;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Onshore;

namespace RalnoTo.Questor.Domain.Opex
{
    /// <summary>
    /// Class for generating onshore related opex calcs
    /// </summary>
    public sealed partial class OpexOnshore : OpexBase
    {
        private void GetWellpadGroupData(SheetView OpexSheet, ref int iRow)
        {
            // Leaves a blank row after whatever section came before, then writes the bold section
            // title.
            iRow = iRow + 2;
            OpexSheet.Cells[iRow, 0].Text = "Wellpads";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            iRow += 1;

            OpexSheet.Cells[iRow, 2].Value = "WellpadGroupNumber";
            OpexSheet.Cells[iRow, 3].Value = "Alias";
            OpexSheet.Cells[iRow, 4].Value = "GUID";
            OpexSheet.Cells[iRow, 5].Value = "LinkedPF";
            OpexSheet.Cells[iRow, 6].Value = "ControlMethod";
            OpexSheet.Cells[iRow, 7].Value = "NumWells";
            OpexSheet.Cells[iRow, 8].Value = "EquipWt";
            OpexSheet.Cells[iRow, 9].Value = "EquipCost";
            OpexSheet.Cells[iRow, 10].Value = "MatCost";
            OpexSheet.Cells[iRow, 11].Value = "Total CAPEX";
            OpexSheet.Cells[iRow, 12].Value = "Total Area";
            OpexSheet.Cells[iRow, 13].Value = "OpCrew";
            OpexSheet.Cells[iRow, 14].Value = "MaintCrew";
            OpexSheet.Cells[iRow, 15].Value = "Electrical Power";
            OpexSheet.Cells[iRow, 16].Value = "Default power source";
            OpexSheet.Cells[iRow, 17].Value = "Multiphase meter count";

            // Units row beneath the headers; columns without a unit are left empty.
            iRow += 1;
            OpexSheet.Cells[iRow, 8].Value = "te";
            OpexSheet.Cells[iRow, 9].Value = "$";
            OpexSheet.Cells[iRow, 10].Value = "$";
            OpexSheet.Cells[iRow, 11].Value = "$";
            OpexSheet.Cells[iRow, 12].Value = "m2";
            OpexSheet.Cells[iRow, 15].Value = "MW";
            OpexSheet.Cells[iRow, 17].Value = "-";

            // Counter value on entry, kept so the WG_Area range below spans only the rows this
            // call writes.
            int iGroupsBeforeSection = _noWellpadGroups;
            foreach (QFieldDevComponent oComponent2 in _project.Components)
            {
                if (oComponent2.ComponentType == Component.ComponentType.QTWellpadGroup)
                {
                    if (!oComponent2.GhostedOpex)
                    {
                        // Incremented before the row is written, so the first group gets number 1
                        // when the counter starts at zero, and names such as WG_Name_1 match the
                        // number in column 2.
                        _noWellpadGroups++;

                        var oWellpadGroup = (WellpadGroup)oComponent2;

                        
                        // Each counted group takes the next row, so the rows of this section stay
                        // contiguous.
                        iRow++;
                        OpexSheet.Cells[iRow, 2].Value = _noWellpadGroups;

                        OpexSheet.Cells[iRow, 3].Value = oComponent2.Alias;
                        // The name points at the cell through the cell's ToString text; every
                        // custom name below is built the same way.
                        OpexSheet.AddCustomName("WG_Name_" + _noWellpadGroups.ToString(), OpexSheet.Cells[iRow, 3].ToString());
                        OpexSheet.Cells[iRow, 3].StyleName = "EdText";

                        OpexSheet.Cells[iRow, 4].Value = oComponent2.ID;
                        string DefinedName;
                        // The ID name is built by a shared helper rather than a literal "WG_"
                        // prefix, so its format follows that helper.
                        DefinedName = GetComponentIdDefinedName("WG", _noWellpadGroups);

                        OpexSheet.AddCustomName(DefinedName, OpexSheet.Cells[iRow, 4].ToString());
                        OpexSheet.Cells[iRow, 4].StyleName = "EdText";

                        // Linked process facility

                        OpexSheet.Cells[iRow, 5].Value = _PrimePFNumber;
                        // Every group is linked to the same process facility number,
                        // _PrimePFNumber, whatever the group itself holds.
                        OpexSheet.AddCustomName("WG_LinkedPF_" + _noWellpadGroups.ToString(), OpexSheet.Cells[iRow, 5].ToString());
                        OpexSheet.Cells[iRow, 5].StyleName = "EdNo";

                        //control method
                        ControlType oControlMethod;
                        oControlMethod = oWellpadGroup.ControlMethod;
                        // The control method enum is stored as its integer value, so sheet
                        // formulas compare numbers, not enum names.
                        OpexSheet.Cells[iRow, 6].Value = Convert.ToInt32(oControlMethod);
                        OpexSheet.AddCustomName("WG_ControlMethod_" + _noWellpadGroups.ToString(), OpexSheet.Cells[iRow, 6].ToString());
                        OpexSheet.Cells[iRow, 6].StyleName = "EdText";

                        //number of wells
                        QProperties oProperties;
                        int noWells;
                        oProperties = oWellpadGroup.Properties;
                        // Total wells is the sum of five well-count properties: gas injection,
                        // gas-lift production, natural production, pumped production and water
                        // injection. This total drives both crew calculations.
                        noWells = oProperties["WellCount_GasInjection"].ToInt();
                        noWells = noWells + oProperties["WellCount_ProductionGasLift"].ToInt();
                        noWells = noWells + oProperties["WellCount_ProductionNatural"].ToInt();
                        noWells = noWells + oProperties["WellCount_ProductionPumped"].ToInt();
                        noWells = noWells + oProperties["WellCount_WaterInjection"].ToInt();
                        OpexSheet.Cells[iRow, 7].Value = noWells;
                        OpexSheet.Cells[iRow, 7].StyleName = "EdNo";

                        // equipment weight - in tonnes
                        OpexSheet.Cells[iRow, 8].Value = Maths.RoundUp(oWellpadGroup.TotalEquipmentWeightForOpex_te);
                        OpexSheet.AddCustomName("WG_EquipWt_" + _noWellpadGroups.ToString(), OpexSheet.Cells[iRow, 8].ToString());

                        // equipment cost
                        double dEqCost;
                        // Equipment and materials come from named line items of the root cost,
                        // cast to QCostValue; the total in column 11 is read from the root cost
                        // itself.
                        dEqCost = (double)((QCostValue)oWellpadGroup.RootCostValue.LineItems["Equipment"]).CostValue;
                        OpexSheet.Cells[iRow, 9].Value = dEqCost;
                        OpexSheet.AddCustomName("WG_EquipCost_" + _noWellpadGroups.ToString(), OpexSheet.Cells[iRow, 9].ToString());

                        // material costs
                        double dMatCost;
                        dMatCost = (double)((QCostValue)oWellpadGroup.RootCostValue.LineItems["Materials"]).CostValue;
                        OpexSheet.Cells[iRow, 10].Value = dMatCost;
                        OpexSheet.AddCustomName("WG_MatCost_" + _noWellpadGroups.ToString(), OpexSheet.Cells[iRow, 10].ToString());

                        // total capex
                        double dTotalCapex;
                        dTotalCapex = (double)oWellpadGroup.RootCostValue.CostValue;
                        OpexSheet.Cells[iRow, 11].Value = dTotalCapex;
                        OpexSheet.AddCustomName("WG_TotalCAPEX_" + _noWellpadGroups.ToString(), OpexSheet.Cells[iRow, 11].ToString());

                        //total area
                        double dTotalArea;
                        // Plot area is converted to the area unit given by QUnitID.Area before it
                        // is written.
                        dTotalArea = oProperties["Civils_TotalFacilitiesPlotArea"].ToDouble(QUnitID.Area);
                        OpexSheet.Cells[iRow, 12].Value = dTotalArea;
                        OpexSheet.AddCustomName("WG_Area_" + _noWellpadGroups.ToString(), OpexSheet.Cells[iRow, 12].ToString());
                        // WG_Area spans from the first group row to the current one and is
                        // redefined on each pass, so after the loop it covers all groups. The span
                        // assumes group rows are contiguous and counts only groups numbered in this
                        // section; e.g. third group at row 20 gives rows 18 to 20.
                        OpexSheet.AddCustomName("WG_Area", OpexSheet.Cells[iRow - (_noWellpadGroups - iGroupsBeforeSection) + 1, 12, iRow, 12].ToString());

                        // Two-decimal style for columns 7 to 12; the later EdNo style on columns
                        // 12 to 14 is applied afterwards and overrides column 12.
                        OpexSheet.Cells[iRow, 7, iRow, 12].StyleName = "EdNo2dp";

                        // number of operations crew
                        int noOpsCrew;
                        // Zero wells gives zero operations crew whatever the control method.
                        if (noWells == 0)
                        {
                            noOpsCrew = 0;
                        }
                        else if (oControlMethod == ControlType.ControlMethodCentralized)
                        {
                            // Centralized bands: up to 21 wells gives 1, 22 to 50 gives 2, 51 to
                            // 90 gives 3.
                            if (noWells <= 21)
                            {
                                noOpsCrew = 1;
                            }
                            else if (noWells <= 50)
                            {
                                noOpsCrew = 2;
                            }
                            else if (noWells <= 90)
                            {
                                noOpsCrew = 3;
                            }
                            else
                            {
                                // Above 90 wells the crew grows with well count; e.g. 120 wells
                                // gives 2 + 120/50 = 4.4 before Maths.RoundUp to zero decimals.
                                noOpsCrew = (int)Maths.RoundUp(2 + ((double)noWells / 50), 0);
                            }
                        }
                        else if (oControlMethod == ControlType.ControlMethodSatellite)
                        {
                            // Satellite control scales from the first well; e.g. 120 wells gives
                            // 2.4 before rounding, and 30 wells gives 0.6.
                            noOpsCrew = (int)Maths.RoundUp((double)noWells / 50, 0);
                        }
                        else
                        {
                            // Any other control method gets a single operations crew.
                            noOpsCrew = 1;
                        }
                        OpexSheet.Cells[iRow, 13].Value = noOpsCrew;
                        OpexSheet.AddCustomName("WG_OpCrew_" + _noWellpadGroups.ToString(), OpexSheet.Cells[iRow, 13].ToString());

                        // number of maintenance crew
                        int noMaintCrew;
                        // Maintenance crew depends only on well count, not on control method.
                        if (noWells == 0)
                        {
                            noMaintCrew = 0;
                        }
                        else if (noWells <= 20)
                        {
                            // The maintenance bands use 20, 50 and 90 as limits, so 21 wells falls
                            // into the second band here but into the first band for operations
                            // crew.
                            noMaintCrew = 2;
                        }
                        else if (noWells <= 50)
                        {
                            noMaintCrew = 4;
                        }
                        else if (noWells <= 90)
                        {
                            noMaintCrew = 6;
                        }
                        else
                        {
                            // Above 90 wells this doubles the rounded centralized figure; e.g. 120
                            // wells gives 2 × the rounded 4.4.
                            noMaintCrew = 2 * (int)Maths.RoundUp(2 + ((double)noWells / 50), 0);
                        }
                        OpexSheet.Cells[iRow, 14].Value = noMaintCrew;
                        OpexSheet.AddCustomName("WG_MaintCrew_" + _noWellpadGroups.ToString(), OpexSheet.Cells[iRow, 14].ToString());

                        // Applied after the two-decimal style, so columns 12 to 14 end up with the
                        // EdNo style.
                        OpexSheet.Cells[iRow, 12, iRow, 14].StyleName = "EdNo";

                        //electrical load
                        OpexSheet.Cells[iRow, 15].Value = oWellpadGroup.PowerGeneratedLocaly_MW();
                        OpexSheet.AddCustomName("WG_ElectLoad_" + _noWellpadGroups.ToString(), OpexSheet.Cells[iRow, 15].ToString());
                        OpexSheet.Cells[iRow, 15].StyleName = "EdNo2dp";

                        // default power source
                        OpexSheet.Cells[iRow, 16].Value = 0;
                        OpexSheet.AddCustomName("WG_PowerSource_" + _noWellpadGroups.ToString(), OpexSheet.Cells[iRow, 16].ToString());
                        OpexSheet.Cells[iRow, 16].StyleName = "EdNo";

                        //multiphaseMeter
                        OpexSheet.Cells[iRow, 17].Value = oWellpadGroup.MultiphaseMeterCount();
                        OpexSheet.Cells[iRow, 17].StyleName = "EdNo";
                        OpexSheet.AddCustomName("WG_MultiphaseMeterCount_" + _noWellpadGroups.ToString(), OpexSheet.Cells[iRow, 17].ToString());
                    }

                }
            }
        }



    }
}
