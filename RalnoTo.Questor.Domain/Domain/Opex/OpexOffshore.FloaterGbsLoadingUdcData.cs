/*
 * Writes the floater, GBS, offshore loading and user defined component sections of the offshore
 * OPEX spreadsheet, with one block of labelled rows for each component that is not ghosted from
 * OPEX. Each method takes the sheet and a row cursor by reference, advances the cursor as it
 * writes, and returns it on the block's last row so the caller's next section continues below.
 * Blocks share a column layout: the label goes in column 1, the unit or currency in column 2, a
 * single value in column 3, and yearly values start at column 6 and run across the field life.
 * Each value cell gets a custom name built from a type prefix and a running counter field, so
 * other formulas can reach it by name. The counters are class fields that these methods only
 * increment.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using FarPoint.Win.Spread;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Component.Leasing;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.SharedResources;
using Drilling = RalnoTo.Questor.Domain.Component.Drilling;

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexOffshore : OpexBase
    {
        /// <summary>
        /// Writes a 13-row block for each qualifying floater, with one blank row before each block.
        /// On return iRow points at the last written row, which is the Power Requirement row of the
        /// last floater.
        /// </summary>
        private void GetFloatersData(SheetView OpexSheet, ref int iRow)
        {
            // GhostedOpex components are left out before any numbering, so floater indices count
            // only the components that are written. Blocks follow the order of
            // _project.Components.
            foreach (var floater in _project.Components.Where(c => (!c.GhostedOpex && c.IsSubstructure())))
            {
                // The IQCostEngine test here is what lets the direct casts to IQCostEngine further
                // down succeed for every floater that reaches them.
                if ((floater as IComponentSubstructure).IsFloater() && floater is IQCostEngine)
                {
                    // The counter is only ever incremented, so numbering continues from whatever
                    // value _noFloaters has when this runs. Adding two to iRow leaves one blank
                    // row between blocks.
                    _noFloaters = _noFloaters + 1;
                    iRow = iRow + 2;
                    OpexSheet.Cells[iRow, 0].Value = "Floater " + _noFloaters;
                    OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
                    OpexSheet.Cells[++iRow, 1].Value = "Name";
                    OpexSheet.Cells[iRow, 2].Value = "";
                    OpexSheet.Cells[iRow, 3].Value = floater.Alias;
                    // The custom name points at the alias cell and uses the cell's ToString text
                    // as the reference. Every name in a block ends in the same index, for example
                    // F_Name_2 and F_Type_2 for the second floater.
                    OpexSheet.AddCustomName("F_Name_" + _noFloaters, OpexSheet.Cells[iRow, 3].ToString());
                    OpexSheet.Cells[iRow, 5].Value = "ID";
                    OpexSheet.Cells[iRow, 6].Value = floater.ID;
                    OpexSheet.Cells[iRow, 6].StyleName = "EdText";
                    // The name for the ID cell comes from a shared helper, so the same call with
                    // "G", "O" or "UDC" keeps the ID names consistent across component types.
                    var cellName = GetComponentIdDefinedName("F", _noFloaters);
                    OpexSheet.AddCustomName(cellName, OpexSheet.Cells[iRow, 6].ToString());

                    OpexSheet.Cells[++iRow, 1].Value = "Present";
                    OpexSheet.Cells[iRow, 6].Value = 1;
                    OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
                    // The named range runs from column 6 to column _fieldLife + 5, which is
                    // exactly _fieldLife columns. With _fieldLife = 20 it covers columns 6 through
                    // 25.
                    OpexSheet.AddCustomName("F_Present_" + _noFloaters, OpexSheet.Cells[iRow, 6, iRow, (_fieldLife + 5)].ToString());
                    // Copies the 1 in column 6 into the next _fieldLife - 1 columns, so every year
                    // of the named range starts out present. With _fieldLife = 20, columns 7
                    // through 25 are filled.
                    OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                    // Runs after the default fill, so the fill cannot overwrite anything this call
                    // writes to the row.
                    SetComponentPresentValues(floater.ComponentType, floater.ID, iRow);

                    OpexSheet.Cells[++iRow, 1].Value = "Type";
                    OpexSheet.Cells[iRow, 2].Value = "";
                    OpexSheet.Cells[iRow, 3].Value = (floater as IComponentFloater).OpexID();
                    OpexSheet.AddCustomName("F_Type_" + _noFloaters, OpexSheet.Cells[iRow, 3].ToString());

                    OpexSheet.Cells[++iRow, 1].Value = "Days Factor";
                    OpexSheet.Cells[iRow, 2].Value = "";
                    OpexSheet.Cells[iRow, 3].Value = (floater as IComponentFloater).DaysFactor();
                    OpexSheet.AddCustomName("F_DaysFactor_" + _noFloaters, OpexSheet.Cells[iRow, 3].ToString());

                    OpexSheet.Cells[++iRow, 1].Value = "Equipment Cost";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
                    // The zero stays as the equipment cost unless the root cost's line items
                    // contain an "Equipment" entry.
                    OpexSheet.Cells[iRow, 3].Value = 0;

                    var iQCostEngine = floater as IQCostEngine;
                    if (iQCostEngine != null)
                    {
                        ListDictionary dic = iQCostEngine.RootCostValue.LineItems;
                        // The Contains check runs before the cast, so a floater without an
                        // "Equipment" line item keeps the zero written above.
                        if (dic.Contains("Equipment"))
                        {
                            var costEquipment = (QCostValue)dic["Equipment"];
                            OpexSheet.Cells[iRow, 3].Value = costEquipment.CostValue;
                        }
                    }
                    OpexSheet.AddCustomName("F_Equipment_Cost_" + _noFloaters, OpexSheet.Cells[iRow, 3].ToString());

                    OpexSheet.Cells[++iRow, 1].Value = "Material Cost";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
                    // For a missing "Materials" key the ListDictionary indexer returns null, and
                    // the null branch below then writes 0.0 instead.
                    var costMaterial = (QCostValue)((IQCostEngine) floater).RootCostValue.LineItems["Materials"];
                    if (costMaterial != null)
                    {
                        OpexSheet.Cells[iRow, 3].Value = costMaterial.CostValue;
                    }
                    else
                    {
                        OpexSheet.Cells[iRow, 3].Value = 0.0;
                    }
                    OpexSheet.AddCustomName("F_Material_Cost_" + _noFloaters, OpexSheet.Cells[iRow, 3].ToString());

                    OpexSheet.Cells[++iRow, 1].Value = "Total Cost";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
                    // The total is the root cost value itself rather than the sum of the equipment
                    // and material rows above. It is cast to double before being stored in the
                    // cell.
                    double floaterCost = (double) (floater as IQCostEngine).RootCostValue.CostValue;
                    OpexSheet.Cells[iRow, 3].Value = floaterCost;
                    OpexSheet.AddCustomName("F_Total_Cost_" + _noFloaters, OpexSheet.Cells[iRow, 3].ToString());

                    // Floaters that do not implement ILease get 0 in each of the three lease rows
                    // below.
                    var lease = floater as ILease;

                    OpexSheet.Cells[++iRow, 1].Value = "Lease total CAPEX";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
                    OpexSheet.Cells[iRow, 3].Value = (lease != null) ? lease.TotalCapexCost : 0;
                    // These three lease names put the index before the suffix, as in
                    // F_2_Lease_Total_Capex, which is a different pattern from the other F_ names.
                    // Formulas must use this exact form.
                    OpexSheet.AddCustomName($"F_{_noFloaters}_Lease_Total_Capex", OpexSheet.Cells[iRow, 3].ToString());

                    OpexSheet.Cells[++iRow, 1].Value = "Lease total decom";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
                    OpexSheet.Cells[iRow, 3].Value = (lease != null) ? lease.TotalDecomCost : 0;
                    OpexSheet.AddCustomName($"F_{_noFloaters}_Lease_Total_Decom", OpexSheet.Cells[iRow, 3].ToString());

                    OpexSheet.Cells[++iRow, 1].Value = "Lease total scrap";
                    SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
                    OpexSheet.Cells[iRow, 3].Value = (lease != null) ? lease.ScrapCost : 0;
                    OpexSheet.AddCustomName($"F_{_noFloaters}_Lease_Total_Scrap", OpexSheet.Cells[iRow, 3].ToString());

                    OpexSheet.Cells[++iRow, 1].Value = "Water Depth";
                    OpexSheet.Cells[iRow, 2].Value = "m";
                    // Water depth is always written in metres, which matches the "m" unit label in
                    // column 2.
                    OpexSheet.Cells[iRow, 3].Value = (floater as IComponentSubstructure).WaterDepthM();
                    OpexSheet.AddCustomName("F_Water_Depth_" + _noFloaters, OpexSheet.Cells[iRow, 3].ToString());

                    OpexSheet.Cells[++iRow, 1].Value = "Power Requirement";
                    OpexSheet.Cells[iRow, 2].Value = "MW";
                    // Power requirement is a yearly row like Present. The value in column 6 is
                    // filled across the same field-life range, and the range is named
                    // F_Power_Requirement_N.
                    OpexSheet.Cells[iRow, 6].Value = (floater as IComponentFloater).PowerRequirementMW();
                    OpexSheet.AddCustomName("F_Power_Requirement_" + _noFloaters, OpexSheet.Cells[iRow, 6, iRow, (_fieldLife + 5)].ToString());
                    OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                }
            }
        }

        /// <summary>
        /// Writes an 8-row block for each GBS that is not ghosted from OPEX, with one blank row
        /// before each block. It uses G_ names and the _noGBSs counter, and leaves iRow on the last
        /// block's Water Depth row.
        /// </summary>
        private void GetGBSsData(SheetView OpexSheet, ref int iRow)
        {
            foreach (var component in _project.Components)
            {
                // Components of any other type, and ghosted GBSs, are skipped before the counter
                // moves, so GBS numbering has no gaps.
                if (component.ComponentType != ComponentType.GBS || component.GhostedOpex)
                {
                    continue;
                }
                _noGBSs = _noGBSs + 1;
                // The direct cast relies on the ComponentType check above.
                var gbs = (GBS) component;
                iRow = iRow + 2;
                OpexSheet.Cells[iRow,0].Value = "GBS " + _noGBSs;
                OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
                OpexSheet.Cells[++iRow,1].Value = "Name";
                OpexSheet.Cells[iRow,2].Value = "";
                OpexSheet.Cells[iRow,3].Value = gbs.Alias;
                OpexSheet.AddCustomName("G_Name_" + _noGBSs, OpexSheet.Cells[iRow, 3].ToString());
                OpexSheet.Cells[iRow,5].Value = "ID";
                OpexSheet.Cells[iRow,6].Value = gbs.ID;
                OpexSheet.Cells[iRow, 6].StyleName = "EdText";
                var cellName = GetComponentIdDefinedName("G", _noGBSs);
                OpexSheet.AddCustomName(cellName, OpexSheet.Cells[iRow, 6].ToString());
                OpexSheet.Cells[++iRow,1].Value = "Present";
                OpexSheet.Cells[iRow,6].Value = 1;
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
                // The Present range and fill work as in the floater block: _fieldLife columns
                // starting at column 6, all set to 1 before SetComponentPresentValues runs.
                OpexSheet.AddCustomName("G_Present_" + _noGBSs, OpexSheet.Cells[iRow, 6, iRow, (_fieldLife + 5)].ToString());
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                SetComponentPresentValues(ComponentType.GBS, gbs.ID, iRow);

                OpexSheet.Cells[++iRow,1].Value = "Material Cost";
                SetSpreadFormula(OpexSheet.Cells[iRow,2], "Curr");
                // Unlike the floater path, this line reads and casts the "Materials" entry with no
                // check for a missing key.
                OpexSheet.Cells[iRow,3].Value = ((QCostValue)gbs.RootCostValue.LineItems["Materials"]).CostValue;
                OpexSheet.AddCustomName("G_Material_Cost_" + _noGBSs, OpexSheet.Cells[iRow,3].ToString());

                OpexSheet.Cells[++iRow,1].Value = "Total Cost";
                SetSpreadFormula(OpexSheet.Cells[iRow,2],"Curr");
                var gbsCost = (double) gbs.RootCostValue.CostValue;
                OpexSheet.Cells[iRow,3].Value = gbsCost;
                OpexSheet.AddCustomName("G_Total_Cost_" + _noGBSs, OpexSheet.Cells[iRow,3].ToString());

                OpexSheet.Cells[++iRow,1].Value = "Water Depth";
                OpexSheet.Cells[iRow,2].Value = "m";
                // Water depth is read from the GBS.QWaterDepth property and converted to metres.
                OpexSheet.Cells[iRow,3].Value = gbs.Properties[GBS.QWaterDepth].ToDouble(QUnitID.Meter);
                OpexSheet.AddCustomName("G_Water_Depth_" + _noGBSs, OpexSheet.Cells[iRow,3].ToString());
            }
        }

        /// <summary>
        /// Writes an 11-row block for each offshore loading that is not ghosted from OPEX, using O_
        /// names and the _noOffshoreLoadings counter. On return iRow sits on the last block's
        /// Personnel row.
        /// </summary>
        private void GetOffshoreLoadingsData(SheetView OpexSheet, ref int iRow)
        {
            foreach (var component in _project.Components)
            {
                if (component.ComponentType != ComponentType.OffshoreLoading || component.GhostedOpex)
                {
                    continue;
                }
                _noOffshoreLoadings = _noOffshoreLoadings + 1;
                var offLoading = (OffshoreLoading) component;
                iRow = iRow + 2;
                OpexSheet.Cells[iRow, 0].Value = "OffshoreLoading " + _noOffshoreLoadings;
                OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
                OpexSheet.Cells[++iRow, 1].Value = "Name";
                OpexSheet.Cells[iRow,2].Value = "";
                OpexSheet.Cells[iRow,3].Value = offLoading.Alias;
                OpexSheet.AddCustomName("O_Name_" + _noOffshoreLoadings, OpexSheet.Cells[iRow, 3].ToString());
                OpexSheet.Cells[iRow,5].Value = "ID";
                OpexSheet.Cells[iRow,6].Value = offLoading.ID;
                OpexSheet.Cells[iRow, 6].StyleName = "EdText";
                var cellName = GetComponentIdDefinedName("O", _noOffshoreLoadings);
                OpexSheet.AddCustomName(cellName, OpexSheet.Cells[iRow, 6].ToString());

                OpexSheet.Cells[++iRow,1].Value = "Present";
                OpexSheet.Cells[iRow,6].Value = 1;
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
                OpexSheet.AddCustomName("O_Present_" + _noOffshoreLoadings, OpexSheet.Cells[iRow, 6, iRow, (_fieldLife + 5)].ToString());
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                SetComponentPresentValues(ComponentType.OffshoreLoading, offLoading.ID, iRow);

                OpexSheet.Cells[++iRow,1].Value = "Equipment Cost";
                SetSpreadFormula(OpexSheet.Cells[iRow,2], "Curr");
                // The "Equipment" and "Materials" line items are read and cast directly, with no
                // check for a missing key.
                OpexSheet.Cells[iRow,3].Value = ((QCostValue)offLoading.RootCostValue.LineItems["Equipment"]).CostValue;
                OpexSheet.AddCustomName("O_Equipment_Cost_" + _noOffshoreLoadings, OpexSheet.Cells[iRow,3].ToString());

                OpexSheet.Cells[++iRow,1].Value = "Material Cost";
                SetSpreadFormula(OpexSheet.Cells[iRow,2], "Curr");
                OpexSheet.Cells[iRow,3].Value = ((QCostValue)offLoading.RootCostValue.LineItems["Materials"]).CostValue;
                OpexSheet.AddCustomName("O_Material_Cost_" + _noOffshoreLoadings, OpexSheet.Cells[iRow,3].ToString());

                OpexSheet.Cells[++iRow,1].Value = "Total Cost";
                SetSpreadFormula(OpexSheet.Cells[iRow,2],"Curr");
                var offLoadingCost = (double) offLoading.RootCostValue.CostValue;
                OpexSheet.Cells[iRow,3].Value = offLoadingCost;
                OpexSheet.AddCustomName("O_Total_Cost_" + _noOffshoreLoadings, OpexSheet.Cells[iRow,3].ToString());

                OpexSheet.Cells[++iRow,1].Value = "Water Depth";
                OpexSheet.Cells[iRow,2].Value = "m";
                // The properties here are looked up by string key. Water depth is converted to
                // metres and storage capacity to tonnes.
                OpexSheet.Cells[iRow,3].Value = offLoading.Properties["WaterDepth"].ToDouble(QUnitID.Meter);
                OpexSheet.AddCustomName("O_Water_Depth_" + _noOffshoreLoadings, OpexSheet.Cells[iRow,3].ToString());

                OpexSheet.Cells[++iRow,1].Value = "Storage";
                OpexSheet.Cells[iRow,2].Value = "";
                OpexSheet.Cells[iRow,3].Value = offLoading.Properties["StorageCapacity"].ToDouble((QUnitID) QMassUnit.Tonne);
                OpexSheet.AddCustomName("O_Storage_" + _noOffshoreLoadings, OpexSheet.Cells[iRow,3].ToString());

                OpexSheet.Cells[++iRow,1].Value = "Personnel";
                OpexSheet.Cells[iRow,2].Value = "";
                // Personnel is a yearly row: the value goes in column 6 and is filled across the
                // field life. Its name starts with an underscore, as in _O_Personnel_N, unlike the
                // other O_ names.
                OpexSheet.Cells[iRow,6].Value = offLoading.OpexNumberOfPersonnel();
                OpexSheet.AddCustomName("_O_Personnel_" + _noOffshoreLoadings, OpexSheet.Cells[iRow,6,iRow,(_fieldLife + 5)].ToString());
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
            }
        }

        /// <summary>
        /// Writes one section header, then an 11-row block for each included user defined
        /// component. Each block starts with its own row of column titles. On return iRow is on the
        /// last written row when the final component was included.
        /// </summary>
        private void GetUserDefinedComponentData(SheetView OpexSheet, ref int iRow)
        {
            // The section header is written even when no user defined components exist. In that
            // case the loop does nothing and the final decrement returns iRow one row above the
            // header.
            iRow = iRow + 2;
            OpexSheet.Cells[iRow, 0].Text = "User defined components";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            // OfType visits only UserDefined components, in project order.
            foreach (UserDefined userdefinedcomponent in _project.Components.OfType<UserDefined>())
            {
                // A component needs both conditions, not ghosted from OPEX and OxIncludeOpex set,
                // to get a block and a UDC number.
                if (!userdefinedcomponent.GhostedOpex && userdefinedcomponent.OxIncludeOpex)
                {
                    // The column titles UDCNumber, Alias, GUID and CAPEX are repeated above every
                    // component's data row, not written once for the section.
                    iRow = iRow + 1;
                    OpexSheet.Cells[iRow, 2].Value = "UDCNumber";
                    OpexSheet.Cells[iRow, 3].Value = "Alias";
                    OpexSheet.Cells[iRow, 4].Value = "GUID";
                    OpexSheet.Cells[iRow, 5].Value = "CAPEX";

                    // The UDC number is written into column 2, so the sheet shows the same index
                    // that the UDC_ names use.
                    _noUserdefinedcomponents = _noUserdefinedcomponents + 1;
                    iRow = iRow + 1;
                    OpexSheet.Cells[iRow, 2].Value = _noUserdefinedcomponents;
                    OpexSheet.Cells[iRow, 3].Value = userdefinedcomponent.Alias;
                    OpexSheet.AddCustomName("UDC_Name_" + _noUserdefinedcomponents, OpexSheet.Cells[iRow, 3].ToString());
                    OpexSheet.Cells[iRow, 3].StyleName = "EdText";
                    OpexSheet.Cells[iRow, 4].Value = userdefinedcomponent.ID;
                    var cellName = GetComponentIdDefinedName("UDC", _noUserdefinedcomponents);
                    OpexSheet.AddCustomName(cellName, OpexSheet.Cells[iRow, 4].ToString());
                    OpexSheet.Cells[iRow, 4].StyleName = "EdText";

                    // CAPEX is the root cost value cast to double, stored in column 5 with
                    // currency styling.
                    var capexcost = (double) userdefinedcomponent.RootCostValue.CostValue;
                    OpexSheet.Cells[iRow, 5].Value = capexcost;
                    OpexSheet.AddCustomName("UDC_TotalCAPEX_" + _noUserdefinedcomponents, OpexSheet.Cells[iRow, 5].ToString());
                    OpexSheet.Cells[iRow, 5].StyleName = "EdCur";

                    iRow = iRow + 1;
                    OpexSheet.Cells[iRow, 2].Text = "Personnel costs per year";
                    OpexSheet.Cells[iRow, 3].Value = userdefinedcomponent.OxPersonnelCost;
                    OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
                    OpexSheet.AddCustomName("_UDC_Personnel_Cost_" + _noUserdefinedcomponents, OpexSheet.Cells[iRow, 3].ToString());

                    iRow = iRow + 1;
                    OpexSheet.Cells[iRow, 2].Text = "Inspection & maintenance costs per year";
                    OpexSheet.Cells[iRow, 3].Value = userdefinedcomponent.OxInspectionAndMaintenanceCost;
                    OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
                    OpexSheet.AddCustomName("_UDC_Inspection_" + _noUserdefinedcomponents, OpexSheet.Cells[iRow, 3].ToString());

                    iRow = iRow + 1;
                    OpexSheet.Cells[iRow, 2].Text = "Consumables costs per year at peak";
                    OpexSheet.Cells[iRow, 3].Value = userdefinedcomponent.OxConsumableCost;
                    OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
                    OpexSheet.AddCustomName("_UDC_Consumables_Cost_" + _noUserdefinedcomponents, OpexSheet.Cells[iRow, 3].ToString());

                    iRow = iRow + 1;
                    OpexSheet.Cells[iRow, 2].Text = "Logistics costs per year";
                    OpexSheet.Cells[iRow, 3].Value = userdefinedcomponent.OxLogisticsCost;
                    OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
                    OpexSheet.AddCustomName("_UDC_Logistics_Cost_" + _noUserdefinedcomponents, OpexSheet.Cells[iRow, 3].ToString());

                    iRow = iRow + 1;
                    OpexSheet.Cells[iRow, 2].Text = "Well workover interval";
                    OpexSheet.Cells[iRow, 3].Value = userdefinedcomponent.OxWorkoverInterval;
                    OpexSheet.Cells[iRow, 3].StyleName = "EdInterval";
                    OpexSheet.AddCustomName("_UDC_Well_Workover_Interval_" + _noUserdefinedcomponents, OpexSheet.Cells[iRow, 3].ToString());

                    iRow = iRow + 1;
                    OpexSheet.Cells[iRow, 2].Text = "Well workover cost";
                    OpexSheet.Cells[iRow, 3].Value = userdefinedcomponent.OxWellWorkoverCost;
                    OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
                    OpexSheet.AddCustomName("_UDC_Well_Workover_Cost_" + _noUserdefinedcomponents, OpexSheet.Cells[iRow, 3].ToString());

                    // The Present row works as in the other blocks: 1 in column 6, filled across
                    // _fieldLife columns and named as one range.
                    OpexSheet.Cells[++iRow, 1].Value = "Present";
                    OpexSheet.Cells[iRow, 6].Value = 1;
                    OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
                    OpexSheet.AddCustomName("UDC_Present_" + _noUserdefinedcomponents, OpexSheet.Cells[iRow, 6, iRow, (_fieldLife + 5)].ToString());
                    OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                    iRow = iRow + 1;
                    OpexSheet.Cells[iRow, 2].Text = "Include insurance cost";
                    OpexSheet.Cells[iRow, 3].Value = userdefinedcomponent.OxIncludeInsuranceCost;
                    OpexSheet.AddCustomName("_UDC_Include_Insurance_Cost_" + _noUserdefinedcomponents, OpexSheet.Cells[iRow, 3].ToString());
                    // _noUDCIncludeInsurance counts only the components whose insurance flag is
                    // true.
                    if (userdefinedcomponent.OxIncludeInsuranceCost)
                    {
                        _noUDCIncludeInsurance = _noUDCIncludeInsurance + 1;
                    }

                    iRow = iRow + 1;
                    OpexSheet.Cells[iRow, 2].Text = "Field/project costs per year";
                    OpexSheet.Cells[iRow, 3].Value = userdefinedcomponent.OxFieldProjectCost;
                    OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
                    OpexSheet.AddCustomName("_UDC_Field_Project_Cost_" + _noUserdefinedcomponents, OpexSheet.Cells[iRow, 3].ToString());
                }
                // This runs for every UserDefined component, including skipped ones. It leaves one
                // blank row between blocks, and each skipped component adds one more blank row.
                iRow = iRow + 1;
            }
            iRow = iRow - 1;
        }
    }
}
