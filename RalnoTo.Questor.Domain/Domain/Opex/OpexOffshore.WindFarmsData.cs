/*
 * Builds the wind farm block of an OPEX spreadsheet: one section per offshore wind farm that is
 * not ghosted for OPEX, then project-wide totals, cost rates and technical rates. Each value is
 * written to a cell and registered as a defined name so sheet formulas can refer to it by name.
 * The per-farm loop also gathers aggregates: turbine count, greatest distance to base, total array
 * cable length, largest turbine size and which substructure types occur. Those aggregates then
 * drive the cost and interval rows that follow: per-turbine costs are looked up at the largest
 * turbine size, and inspection/maintenance windows are chosen by substructure.
 */
using System;
using System.Linq;
using FarPoint.Win.Spread;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;
namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexOffshore : OpexBase
    {
        /// <summary>
        /// Writes the block starting two rows below the caller's iRow and leaves iRow on the last
        /// row written, so the caller continues from there. It reads _project, _fieldLife,
        /// _dbCostReader and _dbTechReader, and increments the shared _noWindFarms field once per
        /// farm without resetting it, so the farm numbers in row labels and names continue from
        /// whatever value that field has on entry.
        /// </summary>
        private void GetWindFarmsData(SheetView OpexSheet, ref int iRow)
        {
           
            // Each of these three local lookups reads one cost column from its own table, keyed by
            // turbine size in MW, through the given reader, and casts the result to double. Every
            // call below passes maxTurbineSizeMW, so the whole project is priced at the largest
            // turbine found in the loop.
            double PreventiveInspectionCost(DBReader costDbReader, double turbineSize_MW, tabOXWFPrevInspection returnCostColumn)
            {
                return (double)costDbReader.GetItemFromTable(DataItem.OXWFTurbineSize, turbineSize_MW, tabOXWFPrevInspection.TurbineSizeMW, QUnitID.XWFTurbineSize, returnCostColumn);
            }

            double PreventiveMaintenanceCost(DBReader costDbReader, double turbineSize_MW, tabOXWFPrevMaintenance returnCostColumn)
            {
                return (double)costDbReader.GetItemFromTable(DataItem.OXWFMaintTurbineSize, turbineSize_MW, tabOXWFPrevMaintenance.TurbineSizeMW, QUnitID.XWFTurbineSize, returnCostColumn);
            }

            double CorrectiveCost(DBReader costDbReader, double turbineSize_MW, tabOXWFCorrective returnCostColumn)
            {
                return (double)costDbReader.GetItemFromTable(DataItem.OXWFCorrectiveTurbineSize, turbineSize_MW, tabOXWFCorrective.TurbineSizeMW, QUnitID.XWFTurbineSize, returnCostColumn);
            }

            // Running aggregates across all included farms; each starts at zero, so with no farms
            // the totals, distance and turbine size written below are all 0.
            int totalTurbineCount = 0;
            double maxDistanceToOperationsBase = 0.0d;
            double totalArrayCableLengthKm = 0.0d;
            double maxTurbineSizeMW = 0.0d;
            // Window 1 becomes true if any farm has a Jacket substructure and window 2 if any has
            // a Monopile; once set they stay true. Farms of any other substructure type set
            // neither flag.
            bool IrmWindow1Used = false;
            bool IrmWindow2Used = false;
            iRow = iRow + 2;
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            OpexSheet.Cells[iRow, 0].Text = "WIND FARM DATA";

            // Picks the shorter interval when both windows apply, because the more frequent visit
            // governs. Example: window 1 used with 5 years and window 2 used with 3 years gives 3;
            // only window 1 used gives 5; neither used gives 0.
            double ChooseWorstCaseInterval(bool isInterval1Used, double interval1, bool isInterval2Used, double interval2)
            {
                if (isInterval1Used & isInterval2Used)
                    return Math.Min(interval1, interval2);
                if (isInterval1Used)
                    return interval1;
                if (isInterval2Used)
                    return interval2;
                return 0.0d;
            }

            // Picks the longer duration when both windows apply, the opposite direction from the
            // interval choice. Example: 4 days and 6 days both used gives 6; only window 2 used
            // with 6 gives 6; neither used gives 0.
            double ChooseWorstCaseDuration(bool isDuration1Used, double duration1, bool isDuration2Used, double duration2)
            {
                if (isDuration1Used & isDuration2Used)
                    return Math.Max(duration1, duration2);
                if (isDuration1Used)
                    return duration1;
                if (isDuration2Used)
                    return duration2;
                return 0.0d;
            }

            // Only components of type WindFarmOffshore whose GhostedOpex is false are written or
            // counted; ghosted farms add nothing to the totals or the flags.
            foreach (WindFarmOffshore wf_Object in ((QProject)_project).Components.OfType<WindFarmOffshore>().Where(c => c.GhostedOpex==false))
            {
                {
                    // The index is incremented before use, so on a first call with _noWindFarms at
                    // 0 the first farm becomes "Wind farm 1" and its names end in _1.
                    _noWindFarms = _noWindFarms + 1;
                    iRow = iRow + 2;

                    OpexSheet.Cells[iRow, 0].Value = "Wind farm " + _noWindFarms;
                    OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

                    iRow = iRow + 1;
                    OpexSheet.Cells[iRow, 1].Value = "Name";
                    OpexSheet.Cells[iRow, 2].Value = "";
                    OpexSheet.Cells[iRow, 3].Value = wf_Object.Alias;
                    // The cell's ToString() result is passed as the reference for the name, so
                    // formulas can use WF_Name_n instead of a fixed cell address.
                    OpexSheet.AddCustomName("WF_Name_" + _noWindFarms, OpexSheet.Cells[iRow, 3].ToString());
                    
                    OpexSheet.Cells[iRow, 5].Value = "ID";
                    OpexSheet.Cells[iRow, 6].Value = wf_Object.ID;
                    OpexSheet.Cells[iRow, 6].StyleName = "EdText";
                    // The ID name comes from GetComponentIdDefinedName with the "WF" prefix and
                    // this farm's index, rather than being built inline like the other per-farm
                    // names.
                    string defName = GetComponentIdDefinedName("WF", _noWindFarms);
                    OpexSheet.AddCustomName(defName, OpexSheet.Cells[iRow, 6].ToString());

                    iRow = iRow + 1;
                    OpexSheet.Cells[iRow, 1].Value = "Present";
                    OpexSheet.Cells[iRow, 6].Value = 1;
                    OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
                    // The named range covers columns 6 through _fieldLife + 5, that is _fieldLife
                    // cells. Example: _fieldLife 20 gives columns 6 to 25.
                    OpexSheet.AddCustomName("WF_Present_" + _noWindFarms, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString());
                    // Copies the 1 in column 6 into the next _fieldLife - 1 cells to the right, so
                    // the filled span matches the named range exactly. SetComponentPresentValues
                    // is called afterwards with the same row.
                    OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                    SetComponentPresentValues(ComponentType.ctWindFarmOffshore, wf_Object.ID, iRow);

                    iRow = iRow + 1;
                    OpexSheet.Cells[iRow, 1].Value = "CAPEX";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
                    // Column 2 holds a formula based on the Curr name as the unit label. The value
                    // is the root cost of the farm, reached through its IQCostEngine interface.
                    OpexSheet.Cells[iRow, 3].Value = ((IQCostEngine)wf_Object).RootCostValue.CostValue;
                    OpexSheet.AddCustomName("WF_CAPEX_" + _noWindFarms, OpexSheet.Cells[iRow, 3].ToString());
                   
                    iRow = iRow + 1;
                    OpexSheet.Cells[iRow, 1].Value = "Turbine count";
                    OpexSheet.Cells[iRow, 2].Value = "";
                    // Kept in a local so the same count is both written to this farm's row and
                    // added to the project total.
                    int localTurbineCount = wf_Object.NumberOfTurbines;
                    OpexSheet.Cells[iRow, 3].Value = localTurbineCount;
                    OpexSheet.AddCustomName("WF_Turbines_" + _noWindFarms, OpexSheet.Cells[iRow, 3].ToString());

                    // The total is summed over farms, while distance and turbine size below keep
                    // only the largest value seen.
                    totalTurbineCount = totalTurbineCount + localTurbineCount;

                    maxDistanceToOperationsBase = Math.Max(wf_Object.DistanceToOperationsBaseKm, maxDistanceToOperationsBase);

                    double localArrayCableLengthKm = wf_Object.ArrayCableLengthKm;
                    // Cable lengths add up across farms, unlike distance, which is a maximum.
                    totalArrayCableLengthKm = totalArrayCableLengthKm + localArrayCableLengthKm;

                    // The largest turbine size feeds all nine per-turbine cost lookups after the
                    // loop.
                    maxTurbineSizeMW = Math.Max(wf_Object.TurbineSizeMW, maxTurbineSizeMW);

                    WindFarmSubstructureType localSeabedSubstructureType = wf_Object.SubstructureType;
                    // Both checks run for every farm, so a project with one monopile farm and one
                    // jacket farm ends with both windows in use.
                    IrmWindow2Used = IrmWindow2Used || localSeabedSubstructureType == WindFarmSubstructureType.Monopile;
                    IrmWindow1Used = IrmWindow1Used || localSeabedSubstructureType == WindFarmSubstructureType.Jacket;

                }
            }

            // The summary rows come after the loop because they need the final aggregate values.
            iRow = iRow + 2;
            OpexSheet.Cells[iRow, 1].Text = "Total turbine count";
            OpexSheet.Cells[iRow, 3].Value = totalTurbineCount;
            OpexSheet.AddCustomName("WF_TotalTurbines", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 2;
            OpexSheet.Cells[iRow, 1].Text = "Max distance to operations base";
            OpexSheet.Cells[iRow, 2].Text = "km";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], maxDistanceToOperationsBase);
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            // Names in the shared section carry no farm index, since one value applies to the
            // whole project.
            OpexSheet.AddCustomName("_WF_Distance_To_Base", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Array cable length";
            OpexSheet.Cells[iRow, 2].Text = "km";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], totalArrayCableLengthKm);
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_WF_Array_Cable_Length", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 2;
            // Each rate row follows the same pattern: label, currency unit formula, a value read
            // through _dbCostReader, a currency style and a defined name.
            OpexSheet.Cells[iRow, 1].Value = "Wind farm OPEX cost data";
            OpexSheet.Cells[iRow, 1].StyleName = "LcTxtBold";

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Service operation vessel";
            // The unit label is a spreadsheet formula that joins the Curr name with the literal
            // "/day"; the same pattern produces "/week" and "/hr" below.
            SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr & \"/day\"");
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.OXWFSovRateDay, QUnitID.XDAY));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_SovDayRate", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Nacelle preventive inspection / turbine";
            SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
            // Three components (nacelle, rotor, tower) times three cost types (preventive
            // inspection, preventive maintenance, corrective) give nine rows. Within each
            // component, the three rows use the three lookup helpers with that component's column.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], PreventiveInspectionCost(_dbCostReader, maxTurbineSizeMW, tabOXWFPrevInspection.NacelleCostPerUnit));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_WF_Nacelle_PrevInspPer", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Nacelle preventive maintenance / turbine";
            SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], PreventiveMaintenanceCost(_dbCostReader, maxTurbineSizeMW, tabOXWFPrevMaintenance.NacelleCostPerUnit));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_WF_Nacelle_PrevMaintPer", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Nacelle corrective repair / turbine";
            SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], CorrectiveCost(_dbCostReader, maxTurbineSizeMW, tabOXWFCorrective.NacelleCostPerUnit));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_WF_Nacelle_CorrRepPer", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Rotor preventive inspection / turbine";
            SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], PreventiveInspectionCost(_dbCostReader, maxTurbineSizeMW, tabOXWFPrevInspection.RotorCostPerUnit));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_WF_Rotor_PrevInspPer", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Rotor preventive maintenance / turbine";
            SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], PreventiveMaintenanceCost(_dbCostReader, maxTurbineSizeMW, tabOXWFPrevMaintenance.RotorCostPerUnit));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_WF_Rotor_PrevMaintPer", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Rotor corrective repair / turbine";
            SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], CorrectiveCost(_dbCostReader, maxTurbineSizeMW, tabOXWFCorrective.RotorCostPerUnit));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_WF_Rotor_CorrRepPer", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Tower preventive inspection / turbine";
            SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], PreventiveInspectionCost(_dbCostReader, maxTurbineSizeMW, tabOXWFPrevInspection.TowerCostPerUnit));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_WF_Tower_PrevInspPer", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Tower preventive maintenance / turbine";
            SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], PreventiveMaintenanceCost(_dbCostReader, maxTurbineSizeMW, tabOXWFPrevMaintenance.TowerCostPerUnit));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_WF_Tower_PrevMaintPer", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Tower corrective repair / turbine";
            SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], CorrectiveCost(_dbCostReader, maxTurbineSizeMW, tabOXWFCorrective.TowerCostPerUnit));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_WF_Tower_CorrRepPer", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Helicopter small standing charge";
            SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr & \"/week\"");
            // The daily item is multiplied by 7 to give a weekly figure that matches the /week
            // label, then passed through Maths.Round with -1. Example: a day rate of 1234 gives
            // 8638 before rounding.
            double heliSmallStandingChargeCurrency = Maths.Round(_dbCostReader.GetItem(DataItem.OXWFHeliSmall, QUnitID.XDAY) * 7, -1);
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], heliSmallStandingChargeCurrency);
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_WF_HeliSmall_StandingCharge", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Helicopter small rate per hour";
            SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr & \"/hr\"");
            // This hourly rate is read directly, with the unit conversion done by the reader
            // through QUnitID.XHOUR.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.OXWFHeliSmallExtra, QUnitID.XHOUR));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_WF_HeliSmall_Rate", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Crew transfer vessel rate per day";
            SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr & \"/day\"");
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbCostReader.GetItem(DataItem.OXWFCtv, QUnitID.XDAY));
            OpexSheet.Cells[iRow, 3].StyleName = "EdCur";
            OpexSheet.AddCustomName("_WF_Ctv_Rate", OpexSheet.Cells[iRow, 3].ToString());


            iRow = iRow + 2;
            // Technical rows read from _dbTechReader and have either a literal unit label in
            // column 2 or none at all.
            OpexSheet.Cells[iRow, 1].Value = "Wind farm OPEX tech data";
            OpexSheet.Cells[iRow, 1].StyleName = "LcTxtBold";

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Preventive SOV trips / turbine / year";
            // Counts use default(QUnitID) because they carry no unit.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(DataItem.OXWFSovTripsPerTurbinePerYr, default(QUnitID)));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_WF_PrevTripsPer", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Preventive SOV trips duration";
            OpexSheet.Cells[iRow, 2].Text = "day";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(DataItem.OXWFSovActDurPrev, QUnitID.XDAY));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_WF_PrevTripsDur", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Corrective SOV trips / turbine / year";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(DataItem.OXWFSovTripsPerTurbinePerYrCorr, default(QUnitID)));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_WF_CorrTripsPer", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Corrective SOV trips duration";
            OpexSheet.Cells[iRow, 2].Text = "day";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(DataItem.OXWFSovActDurCorr, QUnitID.XDAY));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_WF_CorrTripsDur", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "SOV mob / demob duration";
            OpexSheet.Cells[iRow, 2].Text = "day";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(DataItem.OXWFSovDurMobDemob, QUnitID.XDAY));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_WF_SovMobDemob", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "SOV activity duration";
            OpexSheet.Cells[iRow, 2].Text = "day";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(DataItem.OXWFSovDurActivity, QUnitID.XDAY));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_WF_SovActivityDur", OpexSheet.Cells[iRow, 3].ToString());

            // All eight window values are read whatever the flags say; the choice functions below
            // keep only those for windows in use.
            double inspIntervalWindow1 = _dbTechReader.GetItem(DataItem.OXWFSovPrevInspIntervalWindow1, QUnitID.XSOVPreventiveMaintenanceIntervalWindow);
            double inspDurationWindow1 = _dbTechReader.GetItem(DataItem.OXWFSovPrevInspDurWindow1, QUnitID.XDAY);
            double maintIntervalWindow1 = _dbTechReader.GetItem(DataItem.OXWFSovPrevMaintIntervalWindow1, QUnitID.XSOVPreventiveMaintenanceIntervalWindow);
            double maintDurationWindow1 = _dbTechReader.GetItem(DataItem.OXWFSovPrevMaintDurWindow1, QUnitID.XDAY);
            double inspIntervalWindow2 = _dbTechReader.GetItem(DataItem.OXWFSovPrevInspIntervalWindow2, QUnitID.XSOVPreventiveMaintenanceIntervalWindow);
            double inspDurationWindow2 = _dbTechReader.GetItem(DataItem.OXWFSovPrevInspDurWindow2, QUnitID.XDAY);
            double maintIntervalWindow2 = _dbTechReader.GetItem(DataItem.OXWFSovPrevMaintIntervalWindow2, QUnitID.XSOVPreventiveMaintenanceIntervalWindow);
            double maintDurationWindow2 = _dbTechReader.GetItem(DataItem.OXWFSovPrevMaintDurWindow2, QUnitID.XDAY);

            // The preventive pair uses the inspection items and the corrective pair uses the
            // maintenance items. Each pair combines a shortest interval with a longest duration,
            // so both lean toward the more demanding case.
            double irmPrevIntervalYr = ChooseWorstCaseInterval(IrmWindow1Used, inspIntervalWindow1, IrmWindow2Used, inspIntervalWindow2);
            double irmPrevDurDays = ChooseWorstCaseDuration(IrmWindow1Used, inspDurationWindow1, IrmWindow2Used, inspDurationWindow2);
            double irmCorrIntervalYr = ChooseWorstCaseInterval(IrmWindow1Used, maintIntervalWindow1, IrmWindow2Used, maintIntervalWindow2);
            double irmCorrDurDays = ChooseWorstCaseDuration(IrmWindow1Used, maintDurationWindow1, IrmWindow2Used, maintDurationWindow2);

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Preventive interval";
            OpexSheet.Cells[iRow, 2].Text = "years";
            // If no farm has a Jacket or Monopile substructure, this and the next three rows are
            // written as 0.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], irmPrevIntervalYr);
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_WF_IrmPrevInt", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Preventive duration";
            OpexSheet.Cells[iRow, 2].Text = "days";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], irmPrevDurDays);
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_WF_IrmPrevDur", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Corrective interval";
            OpexSheet.Cells[iRow, 2].Text = "years";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], irmCorrIntervalYr);
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_WF_IrmCorrInt", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Corrective duration";
            OpexSheet.Cells[iRow, 2].Text = "days";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], irmCorrDurDays);
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_WF_IrmCorrDur", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Array cable inspection interval";
            OpexSheet.Cells[iRow, 2].Text = "years";
            // This interval and the inspection rate on the next row are read through dedicated
            // unit IDs, not a generic unit.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(DataItem.OXWFArrayCablesInspectionFrequency, QUnitID.XSOVArrayCableInspectionInterval));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_WF_Array_Cable_Interval", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Array cable inspection rate";
            OpexSheet.Cells[iRow, 2].Text = "km/day";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(DataItem.OXWFArrayCablesInspectionRate, QUnitID.XSOVArrayCableInspectionRate));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("_WF_Array_Cable_InspRate", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Helicopter small speed";
            OpexSheet.Cells[iRow, 2].Text = "km/hr";
            // The helicopter speed item (the main helicopter's), in km/hr as the row shows.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(804111uL, QUnitID.kph));
            // The defined name uses the HeliSmall prefix, so formulas that reference the
            // small-helicopter speed receive this value.
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_WF_HeliSmall_Speed", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Helicopter trips / turbine / year";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(DataItem.OXWFTechHeliSmallTripsPerTurbinePerYr, default(QUnitID)));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_WF_HeliSmall_TripsPerTurbinePerYr", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Helicopter small usage";
            OpexSheet.Cells[iRow, 2].Text = "weeks/yr";
            // This read passes no unit argument, unlike most items here, so the reader's
            // one-argument form decides the unit.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(DataItem.OXWFTechHeliSmallWeeksPerYr));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_WF_HeliSmall_Usage", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Crew transfer vessel speed";
            OpexSheet.Cells[iRow, 2].Text = "knot";
            // The unit label says knot, and the reader is asked for the value in the unit that
            // QUnitID.XCtvSpeed identifies.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(DataItem.OXWFCtvSpeed, QUnitID.XCtvSpeed));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_WF_Ctv_Speed", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Crew transfer vessel diesel consumption";
            OpexSheet.Cells[iRow, 2].Text = "te/day";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(DataItem.OXWFCtvDieselConsumption, QUnitID.XCtvDieselOilPerDay));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_WF_Ctv_DieselConsumption", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Crew transfer vessel preventive trips per year";
            // The row label and the defined name both say per year; the value is the tech item
            // read here with no unit argument.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(DataItem.OXWFCtvNumberOfPreventiveTripPerWeek));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_WF_Ctv_PrevTripsPerYr", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Crew transfer vessel corrective trips per year";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(DataItem.OXWFCtvNumberOfCorrectiveTripPerWeek));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName("_WF_Ctv_CorrTripsPerYr", OpexSheet.Cells[iRow, 3].ToString());

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Crew transfer vessel corrective duration in field";
            OpexSheet.Cells[iRow, 2].Text = "hr";
            // This duration is read in hours through QUnitID.XHOUR to match the "hr" label.
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], _dbTechReader.GetItem(DataItem.OXWFCtvDurationInFieldPerTrip, QUnitID.XHOUR));
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            // This is the last row written, so the caller's iRow is left pointing at it when the
            // method returns.
            OpexSheet.AddCustomName("_WF_Ctv_DurInField", OpexSheet.Cells[iRow, 3].ToString());
        }
    }
}
