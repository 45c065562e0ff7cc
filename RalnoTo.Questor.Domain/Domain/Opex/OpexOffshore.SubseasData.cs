/*
 * Writes one labelled block per subsea component into an Opex spreadsheet sheet, and gives each
 * value cell a custom name that ends in the subsea's number so formulas can refer to it without
 * knowing its row. GetSubseasData walks the project's components and skips any that are not subsea
 * or are ghosted from Opex. It advances the caller's row cursor by reference, so the caller's next
 * block starts below the last row written. It also relies on class state: _noSubseas numbers the
 * blocks, _fieldLife sets the width of the yearly Present row, and _rowPS points at a summary row
 * whose columns 3 to 7 receive accumulated well counts.
 */
namespace RalnoTo.Questor.Domain.Opex
{
    using FarPoint.Win.Spread;
    using FarPoint.Win.Spread.CellType;

    using RalnoTo.Questor.Core;
    using RalnoTo.Questor.Domain.Component;
    using RalnoTo.Questor.Domain.Project;


    public sealed partial class OpexOffshore : OpexBase
    {
        #region Methods

        /// <summary>
        /// Each block starts two rows below the current iRow, and iRow is left on the block's last
        /// row, the MPP repair duration row. The drilling components downstream of each subsea are
        /// then summed into the _rowPS summary row.
        /// </summary>
        private void GetSubseasData(FarPoint.Win.Spread.SheetView OpexSheet, ref int iRow)
        {
            // Decides whether production wells are added to column 3 or column 4 of the summary
            // row; water and gas injector and ESP columns are not affected by it.
            var isMain = _qFDL["MainProduct"].ToBoolean();
            // The direct cast requires _project to be a QProject; any other type throws
            // InvalidCastException here.
            foreach (QFieldDevComponent comp in ((QProject)_project).Components)
            {
                if (comp.ComponentType == ComponentType.Subsea && !comp.GhostedOpex)
                {
                    Subsea subsea = (Subsea)comp;
                    IComponentSubsea iSubsea = subsea;
                    
                    // The counter is incremented before use and is never reset here, so numbering
                    // continues from its value on entry: starting at 0, the first block is
                    // labelled Subsea 1 and its names end in _1.
                    _noSubseas++;
                    
                    // Skipping two rows leaves a blank row between the previous content and this
                    // block's header.
                    iRow += 2;
                    OpexSheet.Cells[iRow, 0].Value = "Subsea " + _noSubseas.ToString();
                    OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

                    OpexSheet.Cells[++iRow, 1].Value = "Name";
                    OpexSheet.Cells[iRow, 2].Value = ""; //Units
                    OpexSheet.Cells[iRow, 3].Value = subsea.Alias;
                    // The suffix keeps the names of different subseas distinct, for example
                    // S_Name_2 for the second block.
                    OpexSheet.AddCustomName("S_Name_" + _noSubseas.ToString(), OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                    OpexSheet.Cells[iRow, 5].Value = "ID";
                    OpexSheet.Cells[iRow, 6].Value = subsea.ID;
                    OpexSheet.Cells[iRow, 6].StyleName = "EdText";
                    // The ID name comes from a shared helper with prefix "S", rather than being
                    // built inline like the other names.
                    string subName = GetComponentIdDefinedName("S", _noSubseas);
                    OpexSheet.AddCustomName(subName, OpexSheet.Cells[iRow, 6].ToString(), 0, 0);

                    OpexSheet.Cells[++iRow, 1].Value = "Present";
                    // Column 6 is seeded with 1 and copied right by FillRange across _fieldLife -
                    // 1 more cells, so columns 6 to _fieldLife + 5 hold one value per field-life
                    // year. With _fieldLife 20 that is columns 6 to 25, matching the named range.
                    // SetComponentPresentValues then overwrites the row for this subsea ID, so the
                    // fill must come first.
                    OpexSheet.Cells[iRow, 6].Value = 1; //Default values (Will get re-filled with correct data later)
                    OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
                    OpexSheet.AddCustomName("S_Present_" + _noSubseas.ToString(), OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
                    OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                    SetComponentPresentValues(ComponentType.Subsea, subsea.ID, iRow);

                    OpexSheet.Cells[++iRow, 1].Value = "Satellite";
                    OpexSheet.Cells[iRow, 2].Value = ""; //Units
                    OpexSheet.Cells[iRow, 3].Value = iSubsea.Satellites();
                    // The range spans column 3 from this row to 11 rows below: Satellite, the five
                    // Template rows, the five Cluster rows and Manifolds. Adding, removing or
                    // reordering rows in that stretch changes what the name covers.
                    OpexSheet.AddCustomName("S_Subsea_Components_" + _noSubseas.ToString(), OpexSheet.Cells[iRow, 3, iRow + 11, 3].ToString(), 0, 0); //Extend names to include well numbers
                    OpexSheet.AddCustomName("S_Satellite_" + _noSubseas.ToString(), OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

                    OpexSheet.Cells[++iRow, 1].Value = "Template 4";
                    OpexSheet.Cells[iRow, 2].Value = ""; //Units
                    OpexSheet.Cells[iRow, 3].Value = iSubsea.WellTemplates4();
                    OpexSheet.AddCustomName("S_Template_4_" + _noSubseas.ToString(), OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

                    OpexSheet.Cells[++iRow, 1].Value = "Template 6";
                    OpexSheet.Cells[iRow, 2].Value = ""; //Units
                    OpexSheet.Cells[iRow, 3].Value = iSubsea.WellTemplates6();
                    OpexSheet.AddCustomName("S_Template_6_" + _noSubseas.ToString(), OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

                    OpexSheet.Cells[++iRow, 1].Value = "Template 8";
                    OpexSheet.Cells[iRow, 2].Value = ""; //Units
                    OpexSheet.Cells[iRow, 3].Value = iSubsea.WellTemplates8();
                    OpexSheet.AddCustomName("S_Template_8_" + _noSubseas.ToString(), OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

                    OpexSheet.Cells[++iRow, 1].Value = "Template 10";
                    OpexSheet.Cells[iRow, 2].Value = ""; //Units
                    OpexSheet.Cells[iRow, 3].Value = iSubsea.WellTemplates10();
                    OpexSheet.AddCustomName("S_Template_10_" + _noSubseas.ToString(), OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

                    OpexSheet.Cells[++iRow, 1].Value = "Template 12";
                    OpexSheet.Cells[iRow, 2].Value = ""; //Units
                    OpexSheet.Cells[iRow, 3].Value = iSubsea.WellTemplates12();
                    OpexSheet.AddCustomName("S_Template_12_" + _noSubseas.ToString(), OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

                    OpexSheet.Cells[++iRow, 1].Value = "Cluster 4";
                    OpexSheet.Cells[iRow, 2].Value = ""; //Units
                    OpexSheet.Cells[iRow, 3].Value = iSubsea.WellClusters4();
                    OpexSheet.AddCustomName("S_Cluster_4_" + _noSubseas.ToString(), OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

                    OpexSheet.Cells[++iRow, 1].Value = "Cluster 6";
                    OpexSheet.Cells[iRow, 2].Value = ""; //Units
                    OpexSheet.Cells[iRow, 3].Value = iSubsea.WellClusters6();
                    OpexSheet.AddCustomName("S_Cluster_6_" + _noSubseas.ToString(), OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

                    OpexSheet.Cells[++iRow, 1].Value = "Cluster 8";
                    OpexSheet.Cells[iRow, 2].Value = ""; //Units
                    OpexSheet.Cells[iRow, 3].Value = iSubsea.WellClusters8();
                    OpexSheet.AddCustomName("S_Cluster_8_" + _noSubseas.ToString(), OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

                    OpexSheet.Cells[++iRow, 1].Value = "Cluster 10";
                    OpexSheet.Cells[iRow, 2].Value = ""; //Units
                    OpexSheet.Cells[iRow, 3].Value = iSubsea.WellClusters10();
                    OpexSheet.AddCustomName("S_Cluster_10_" + _noSubseas.ToString(), OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

                    OpexSheet.Cells[++iRow, 1].Value = "Cluster 12";
                    OpexSheet.Cells[iRow, 2].Value = ""; //Units
                    OpexSheet.Cells[iRow, 3].Value = iSubsea.WellClusters12();
                    OpexSheet.AddCustomName("S_Cluster_12_" + _noSubseas.ToString(), OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

                    OpexSheet.Cells[++iRow, 1].Value = "Manifolds";
                    OpexSheet.Cells[iRow, 2].Value = ""; //Units
                    OpexSheet.Cells[iRow, 3].Value = iSubsea.Manifolds();
                    OpexSheet.AddCustomName("S_Manifolds_" + _noSubseas.ToString(), OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

                    // Unlike its neighbours, the Trenched row writes no units cell.
                    OpexSheet.Cells[++iRow, 1].Value = "Trenched";
                    OpexSheet.Cells[iRow, 3].Value = iSubsea.Trenched();
                    OpexSheet.AddCustomName("S_Trenched_" + _noSubseas.ToString(), OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                    
                    OpexSheet.Cells[++iRow, 1].Value = "Umbilical Length";
                    OpexSheet.Cells[iRow, 2].Value = "km";
                    OpexSheet.Cells[iRow, 3].Value = iSubsea.TotalUmbilicalLengthIN();
                    OpexSheet.AddCustomName("S_Pipelength_" + _noSubseas.ToString(), OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

                    OpexSheet.Cells[++iRow, 1].Value = "Intermittent power";
                    OpexSheet.Cells[iRow, 2].Value = "MW"; //Units;
                    OpexSheet.Cells[iRow, 3].Value = iSubsea.ElectricalHeatingIntermittentPowerDemand_MW;
                    OpexSheet.AddCustomName("S_IntermittentPower_" + _noSubseas.ToString(), OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

                    OpexSheet.Cells[++iRow, 1].Value = "CAPEX";
                    // Cost rows put the "Curr" formula in the units column instead of a literal
                    // unit text.
                    OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
                    OpexSheet.Cells[iRow, 3].Value = subsea.RootCostValue.CostValue;
                    OpexSheet.AddCustomName("S_CAPEX_" + _noSubseas.ToString(), OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

                    OpexSheet.Cells[++iRow, 1].Value = "Equipment";
                    OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
                    var lv = subsea.RootCostValue.LineItems["Equipment"] as QCostValue;
                    OpexSheet.Cells[iRow, 3].Value = lv.CostValue;
                    OpexSheet.AddCustomName("S_Equipment_" + _noSubseas.ToString(), OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

                    OpexSheet.Cells[++iRow, 1].Value = "Materials";
                    OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
                    // When the Materials lookup yields null or an object that is not a QCostValue,
                    // 0.0 is written so the named cell still holds a number.
                    var lv2 = subsea.RootCostValue.LineItems["Materials"] as QCostValue;
                    if(lv2 == null) OpexSheet.Cells[iRow, 3].Value = 0.0;
                    else OpexSheet.Cells[iRow, 3].Value = lv2.CostValue;
                    OpexSheet.AddCustomName("S_Materials_" + _noSubseas.ToString(), OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

                    OpexSheet.Cells[++iRow, 1].Value = "Recondition equipment total";
                    OpexBase.SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
                    OpexSheet.Cells[iRow, 3].Value = iSubsea.OpexTotalCostOfReconditionItems;
                    OpexSheet.AddCustomName("S_ReconditionCost_" + _noSubseas.ToString(), OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

                    OpexSheet.Cells[++iRow, 1].Value = "Annual MPP repair duration";
                    OpexSheet.Cells[iRow, 2].Value = "days";
                   
					// Hours are divided by the DSV/MSV installation factor, then by 24 hours per
					// day and 5 diving days per week. For example, 240 hrs with a factor of 1
					// gives 240 / 1 / 24 / 5 = 2.
					var repairDurationMsvDays = iSubsea.OpexMultiphasePumpingSupportVesselRepairDuration_hrs / _installationFactorDsvMsv / 24 / 5; // Assume 24hrs and 5 days diving per week
                    OpexSheet.Cells[iRow, 3].Value = repairDurationMsvDays;
                    OpexSheet.AddCustomName("S_MppRepairDurationMsvDays_" + _noSubseas.ToString(), OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                    
                    // Collects production wells only from ESP-enabled drilling children on jackup
                    // or fixed-platform rigs, and is added to the summary row once per subsea.
                    int espWellCount = 0;
                    // Only components linked downstream of this subsea are counted; ghosted and
                    // non-drilling children are skipped.
                    foreach (QFieldDevComponent child in subsea.ComponentList(LinkDirection.Downstream))
                    {
                        if (child.ComponentType == ComponentType.Drilling && !child.GhostedOpex)
                        {
                            Drilling drilling = (Drilling)child;
                            if (drilling != null)
                            {
                                QProperties dProps = drilling.Properties;
                                // Check if well is ESP enabled
                                if (dProps["UseESPs"].ToBoolean())
                                {
                                    // The rig type decides ESP eligibility; every other rig type
                                    // contributes nothing to espWellCount even when UseESPs is
                                    // set.
                                    switch (((IComponentOffshoreDrilling)drilling).RigSpecific())
                                    {
                                        case DrillingRigSpecificType.jackup:
                                        case DrillingRigSpecificType.fixedPlatform:
                                        {
                                            espWellCount += dProps["ProductionWells"].ToInt();
                                            break;
                                        }
                                        default: // All other types don't have ESP Wells
                                        {
                                            break;
                                        }
                                    }
                                }

                                if (isMain)
                                {
                                    // The cast unboxes the cell's current value, so each of
                                    // columns 3 to 7 on _rowPS must already hold an int before
                                    // this runs. The totals build up across every subsea and every
                                    // drilling child.
                                    OpexSheet.Cells[_rowPS, 3].Value = (int)OpexSheet.Cells[_rowPS, 3].Value + dProps["ProductionWells"].ToInt();
                                }
                                else
                                {
                                    OpexSheet.Cells[_rowPS, 4].Value = (int)OpexSheet.Cells[_rowPS, 4].Value + dProps["ProductionWells"].ToInt();
                                }
                                
                                // WIWells and GIWells counts are added whatever the isMain
                                // setting.
                                OpexSheet.Cells[_rowPS, 5].Value = (int)OpexSheet.Cells[_rowPS, 5].Value + dProps["WIWells"].ToInt();
                                OpexSheet.Cells[_rowPS, 6].Value = (int)OpexSheet.Cells[_rowPS, 6].Value + dProps["GIWells"].ToInt();
                            }
                        }
                    }

                    // Runs after all of this subsea's drilling children have been visited, so
                    // column 7 gains this subsea's whole ESP well count in one step, including
                    // zero when none qualify.
                    OpexSheet.Cells[_rowPS, 7].Value = (int)OpexSheet.Cells[_rowPS, 7].Value + espWellCount;
                }
            }
        }

        #endregion
    }

}
