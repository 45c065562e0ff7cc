/*
 * Lays out onshore LNG liquefaction facility data on the opex spreadsheet. Each method walks the
 * project's components and keeps only onshore liquefaction ones not ghosted for opex. It writes
 * their values into rows of a SheetView and registers a custom name for each value cell, keyed by
 * facility number, so formulas can refer to it by name. A row counter passed by reference is
 * advanced by each writer, so successive sections stack one below another. GetLNGFacilityData
 * numbers facilities with the shared _noLNG field, while SetComponentPresence numbers them locally
 * from one and passes each to AddComponentPresence to fill a per-year presence row.
 */
using System;
using System.Globalization;
using FarPoint.Win.Spread;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.QuestorShared;

namespace RalnoTo.Questor.Domain.Opex
{
    public sealed partial class OpexLngLiquefactionOnshore : OpexBase
    {
        /// <summary>
        /// Summed send-out rate of the included facilities, in MMscfd.
        /// </summary>
        private double GetCombinedLngSendOutRate_MMscfd()
        {
            double lngRatio = 0;

            // Sums the send-out rate in MMscfd over every non-ghosted onshore LNG component. It
            // returns 0 when there are none.
            foreach (QFieldDevComponent comp in _project.Components)
            {
                if (comp.ComponentType == ComponentType.LngLiquefactionOnshore && comp.GhostedOpex == false)
                {
                    // The component is cast directly to LngRegasOnshore, so a matching component
                    // of any other runtime type throws InvalidCastException instead of being
                    // skipped.
                    double val = ((LngRegasOnshore)comp).Properties[RalnoTo.Questor.QuestorShared.PropertiesLngRegasOnshore.SendOutRate].ToDouble(QUnitID.MMscfd);
                    lngRatio += val;
                }
            }

            return lngRatio;
        }

        /// <summary>
        /// Writes a bold section title, a row of field labels, a row of units, then one row per
        /// included facility in columns 2 to 17. On return iRow points at the last row written, or
        /// at the units row when there are no facilities.
        /// </summary>
        private void GetLNGFacilityData(SheetView OpexSheet, ref int iRow)
        {
            // The two-row step leaves one blank row between this section and whatever was written
            // above.
            iRow += 2;
            OpexSheet.Cells[iRow, 0].Text = "LNG liquefaction facilities";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            iRow += 1;
            OpexSheet.Cells[iRow, 2].Value = "LNGNumber";
            OpexSheet.Cells[iRow, 3].Value = "Alias";
            OpexSheet.Cells[iRow, 4].Value = "Control";
            OpexSheet.Cells[iRow, 5].Value = "EquipWt";
            OpexSheet.Cells[iRow, 6].Value = "EquipCost";
            OpexSheet.Cells[iRow, 7].Value = "MatCost";
            OpexSheet.Cells[iRow, 8].Value = "CAPEX";
            OpexSheet.Cells[iRow, 9].Value = "Area";
            OpexSheet.Cells[iRow, 10].Value = "PowerRequirement";
            OpexSheet.Cells[iRow, 11].Value = "PowerSource";
            OpexSheet.Cells[iRow, 12].Value = "TotalOperators";
            OpexSheet.Cells[iRow, 13].Value = "TotalMaint";
            OpexSheet.Cells[iRow, 14].Value = "Nitrogen";
            OpexSheet.Cells[iRow, 15].Value = "Tankers";
            OpexSheet.Cells[iRow, 16].Value = "CO2Emissions";
            OpexSheet.Cells[iRow, 17].Value = "FlareFlowRate";
            iRow += 1;
            OpexSheet.Cells[iRow, 4].Value = "Control";
            OpexSheet.Cells[iRow, 5].Value = "te";
            OpexSheet.Cells[iRow, 6].Value = "$";
            OpexSheet.Cells[iRow, 7].Value = "$";
            OpexSheet.Cells[iRow, 8].Value = "$";
            OpexSheet.Cells[iRow, 9].Value = "m2";
            OpexSheet.Cells[iRow, 10].Value = "MW";
            OpexSheet.Cells[iRow, 11].Value = "";
            OpexSheet.Cells[iRow, 12].Value = "-";
            OpexSheet.Cells[iRow, 13].Value = "-";
            OpexSheet.Cells[iRow, 14].Value = "MMscfd";
            OpexSheet.Cells[iRow, 15].Value = "Tankers/Year";
            OpexSheet.Cells[iRow, 16].Value = "MMscf/y";
            OpexSheet.Cells[iRow, 17].Value = "MMscf/y";

            foreach (QFieldDevComponent comp in _project.Components)
            {
                if (comp.ComponentType == ComponentType.LngLiquefactionOnshore && comp.GhostedOpex == false)
                {
                    // _noLNG is incremented before use, so it serves as both the facility's
                    // displayed number and the suffix of every name registered for this row.
                    _noLNG++;
                    LngRegasOnshore LNG = (LngRegasOnshore)comp;

                    iRow += 1;
                    OpexSheet.Cells[iRow, 2].Value = _noLNG;
                    OpexSheet.Cells[iRow, 2].StyleName = "EdNo";

                    OpexSheet.Cells[iRow, 3].Value = LNG.Alias;
                    OpexSheet.AddCustomName("LNG_Name_" + _noLNG.ToString(), OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                    OpexSheet.Cells[iRow, 3].StyleName = "EdText";


                    int Control = LNG.ControlAndCommunications.Properties[PropertiesLngRegasOnshore_ControlAndCommunications.ControlSystem].ToInt();

                    OpexSheet.Cells[iRow, 4].Value = Control;
                    OpexSheet.AddCustomName("LNG_Control_" + _noLNG.ToString(), OpexSheet.Cells[iRow, 4].ToString(), 0, 0);
                    OpexSheet.Cells[iRow, 4].StyleName = "EdNo";

                    OpexSheet.Cells[iRow, 5].Value = LNG.TotalEquipmentWeight(QUnitID.Te);
                    OpexSheet.AddCustomName("LNG_EquipWt_" + _noLNG.ToString(), OpexSheet.Cells[iRow, 5].ToString(), 0, 0);

                    // Equipment and material costs come from the named line items of the root cost
                    // tree, while the CAPEX column takes the root's own total.
                    double EqCost = (double)((QCostValue)LNG.RootCostValue.LineItems["Equipment"]).CostValue;
                    OpexSheet.Cells[iRow, 6].Value = EqCost;
                    OpexSheet.AddCustomName("LNG_EquipCost_" + _noLNG.ToString(), OpexSheet.Cells[iRow, 6].ToString(), 0, 0);

                    double MatCost = (double)((QCostValue)LNG.RootCostValue.LineItems["Materials"]).CostValue;
                    OpexSheet.Cells[iRow, 7].Value = MatCost;
                    OpexSheet.AddCustomName("LNG_MatCost_" + _noLNG.ToString(), OpexSheet.Cells[iRow, 7].ToString(), 0, 0);

                    double TotalCapex = (double)LNG.RootCostValue.CostValue;
                    OpexSheet.Cells[iRow, 8].Value = TotalCapex;
                    OpexSheet.AddCustomName("LNG_TotalCAPEX_" + _noLNG.ToString(), OpexSheet.Cells[iRow, 8].ToString(), 0, 0);
                    // Applying this style to columns 4 to 8 replaces the EdNo style set on column
                    // 4 above, so the control value shows with two decimals.
                    OpexSheet.Cells[iRow, 4, iRow, 8].StyleName = "EdNo2dp";

                    double Area = LNG.Civils.Properties[PropertiesLngRegasOnshore_Civils.TotalPlotArea].ToDouble(QUnitID.Area_m2);
                    OpexSheet.Cells[iRow, 9].Value = Area;
                    OpexSheet.AddCustomName("LNG_Area_" + _noLNG.ToString(), OpexSheet.Cells[iRow, 9].ToString(), 0, 0);
                    // Redefined on every pass to span the last _noLNG rows ending at the current
                    // one, so after the loop it covers the whole area column. For example, the
                    // third facility written at row 20 gives rows 18 to 20.
                    OpexSheet.AddCustomName("LNG_Area", OpexSheet.Cells[iRow - _noLNG + 1, 9, iRow, 9].ToString(), 0, 0);
                    OpexSheet.Cells[iRow, 9].StyleName = "EdNo2dp";

                    double Power = 0.0;
                    PowerGenerationType powerSource = PowerGenerationType.Other;
                    // A direct cast: a missing power subcomponent leaves power at 0 with source
                    // Other, but one of another type throws.
                    LngRegasOnshorePower powerModule = (LngRegasOnshorePower)LNG.GetSubcomponentFromType(LngRegasOnshore.LngRegasOnshoreSubcomponent.Power);
                    if (powerModule != null)
                    {
                        Power = powerModule.PowerGenerationAndDistribution.Properties[PropertiesLngRegasOnshore_Power_PowerGenerationAndDistribution.CapacityDesignPower].ToDouble(QUnitID.Power_MW);
                        powerSource = (PowerGenerationType)powerModule.Properties[PropertiesLngRegasOnshore_Power_PowerGenerationAndDistribution.PowerGenerationType].ToInt();
                    }
                    OpexSheet.Cells[iRow, 10].Value = Power;
                    OpexSheet.AddCustomName("_LNG_Power_" + _noLNG.ToString(), OpexSheet.Cells[iRow, 10].ToString(), 0, 0);
                    OpexSheet.Cells[iRow, 10].StyleName = "EdNo2dp";

                    // Source flag is 0 only for offshore generation and 1 otherwise, including
                    // when there is no power module.
                    if (powerSource == PowerGenerationType.OffShore)
                        OpexSheet.Cells[iRow, 11].Value = 0;
                    else
                        OpexSheet.Cells[iRow, 11].Value = 1;

                    OpexSheet.AddCustomName("_LNG_PowerSource_" + _noLNG.ToString(), OpexSheet.Cells[iRow, 11].ToString(), 0, 0);
                    OpexSheet.Cells[iRow, 11].StyleName = "EdNo";

                    int OperatingCrew = LNG.OperatingCrew;
                    OpexSheet.Cells[iRow, 12].Value = OperatingCrew;
                    OpexSheet.AddCustomName("LNG_TotalOperators_" + _noLNG.ToString(), OpexSheet.Cells[iRow, 12].ToString(), 0, 0);
                    OpexSheet.Cells[iRow, 12].StyleName = "EdNo";

                    int MaintenanceCrew = LNG.MaintenanceCrew;
                    OpexSheet.Cells[iRow, 13].Value = MaintenanceCrew;
                    OpexSheet.AddCustomName("LNG_TotalMaint_" + _noLNG.ToString(), OpexSheet.Cells[iRow, 13].ToString(), 0, 0);
                    OpexSheet.Cells[iRow, 13].StyleName = "EdNo";

                    double nitrogenRequired = 0;
                    LngProcessing lngProcessingSubComponent = LNG.GetSubcomponentFromType(LngRegasOnshore.LngRegasOnshoreSubcomponent.LngProcess) as LngProcessing;
                    if (lngProcessingSubComponent != null)
                    {
                        // Nitrogen flow is reported only when no air separation unit is selected.
                        // It stays 0 in that case and when there is no processing subcomponent.
                        if (lngProcessingSubComponent.AirSeparationUnitSelected == false)
                            nitrogenRequired = lngProcessingSubComponent.NitrogenInjectionFlowMMscfd;
                    }
                    OpexSheet.Cells[iRow, 14].Value = nitrogenRequired;
                    OpexSheet.AddCustomName("_LNG_NitrogenFlowrate_" + _noLNG.ToString(), OpexSheet.Cells[iRow, 14].ToString(), 0, 0);
                    OpexSheet.Cells[iRow, 14].StyleName = "EdNo2dp";

                    double inletCapacityLng = LNG.Properties[PropertiesLngRegasOnshore.InletCapacityLng].ToDouble(QUnitID.BblPerDay);

                    double refTankerSize = 0;
                    MarineInfrastructure marineInfrastructureSubComponent = (MarineInfrastructure)LNG.GetSubcomponentFromType(LngRegasOnshore.LngRegasOnshoreSubcomponent.Marine);
                    if (marineInfrastructureSubComponent != null)
                    {
                        refTankerSize = marineInfrastructureSubComponent.Properties[PropertiesLngRegasOnshore_Marine.LngTankerSize].ToDouble(QUnitID.Volume_bbl);
                    }
                    // Tankers per year are written as a spreadsheet formula, because the onstream
                    // days come from the sheet's _OnstreamDays name. For example, 100000 bbl/d
                    // over 350 days with 1000000 bbl tankers gives 35, and 35.2 rounds up to 36.
                    // The numbers are formatted with the invariant culture so the formula always
                    // uses a decimal point.
                    if (refTankerSize > 0)
                    {
                        // 0 Decimal Places rounded Up
                        SetSpreadFormula(OpexSheet.Cells[iRow, 15], SpreadHelper.RoundUp("(" + inletCapacityLng.ToString(CultureInfo.InvariantCulture) + "*_OnstreamDays)/"
                                        + refTankerSize.ToString(CultureInfo.InvariantCulture), 0));
                    }
                    else
                    {
                        // With no marine subcomponent or a zero tanker size, a plain 0 is written
                        // so the formula never divides by zero.
                        OpexSheet.Cells[iRow, 15].Value = 0;
                    }

                    OpexSheet.AddCustomName("_LNG_Tankers_" + _noLNG.ToString(), OpexSheet.Cells[iRow, 15].ToString(), 0, 0);
                    OpexSheet.Cells[iRow, 15].StyleName = "EdNo2dp";

                    double emissions = LNG.CO2Emission_MMscfy;
                    OpexSheet.Cells[iRow, 16].Value = emissions;
                    OpexSheet.Cells[iRow, 16].StyleName = "EdNo2dp";
                    OpexSheet.AddCustomName("LNG_CO2Emission_" + _noLNG.ToString(), OpexSheet.Cells[iRow, 16].ToString(), 0, 0);

                    double flareRate = LNG.FlareRate_MMscfd;
                    double designFacility = ProductionProfileHelper.DesignFactor(_profile);
                    // Daily flare rate is turned into an hourly figure, divided by the profile's
                    // design factor and given a 10% margin. For example, 2.4 MMscfd with a design
                    // factor of 1.0 gives 2.4 / 24 / 1.0 * 1.1 = 0.11. A zero design factor yields
                    // infinity in double arithmetic rather than an exception.
                    double facilityFlareRate = flareRate / 24 / designFacility * 1.1;
                    OpexSheet.Cells[iRow, 17].Value = facilityFlareRate;
                    OpexSheet.Cells[iRow, 17].StyleName = "EdNo2dp";
                    OpexSheet.AddCustomName("LNG_FlareRate_" + _noLNG.ToString(), OpexSheet.Cells[iRow, 17].ToString(), 0, 0);

                }
            }
        }

        /// <summary>
        /// Uses the OpexSheet member rather than a parameter. InsertYears runs before the header
        /// labels and receives the row by reference, so the labels land on whatever row it leaves.
        /// </summary>
        private void SetComponentPresence(ref int iRow)
        {

            iRow += 2;
            OpexSheet.Cells[iRow, 0].Text = "Component presence";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            iRow += 1;

            InsertYears(ref iRow);

            OpexSheet.Cells[iRow, 1].Text = "Component";
            OpexSheet.Cells[iRow, 2].Text = "Install";
            OpexSheet.Cells[iRow, 2].StyleName = "LcTxt";
            OpexSheet.Cells[iRow, 3].Text = "Abandonded";
            OpexSheet.Cells[iRow, 3].StyleName = "LcTxt";

            int noNumber = 0;
            foreach (QFieldDevComponent comp in _project.Components)
            {
                if (comp.ComponentType == ComponentType.LngLiquefactionOnshore && comp.GhostedOpex == false)
                {
                    // This counter restarts at one for each call, independent of _noLNG, so
                    // presence names run LNG_1, LNG_2 and so on in component order.
                    noNumber++;
                    // Currently ALL Lng Liquefaction modules are present for ALL of the Field Life (Jira TOOLS-857).
                    int installYear = 1;
                    // Every included facility therefore gets a presence row of all ones; with a
                    // field life of 20, columns 6 to 25 are set to 1.
                    int abandonYear = _fieldLife;
                    AddComponentPresence(ref iRow, "LNG", noNumber, installYear, abandonYear);
                }
            }
        }

        /// <summary>
        /// Writes one presence row: a label, install and abandon years with their own names, and a
        /// 0/1 flag per year. Year i goes in column 5 + i, so year 1 sits in column 6.
        /// </summary>
        private void AddComponentPresence(ref int iRow, string sTypeName, int nNoType, int nInstall, int nAbandon)
        {
            iRow += 1;
            OpexSheet.Cells[iRow, 1].Text = sTypeName + ": " + nNoType.ToString();
            OpexSheet.Cells[iRow, 2].Value = nInstall;
            OpexSheet.Cells[iRow, 2].StyleName = "EdNo";
            OpexSheet.AddCustomName(sTypeName + "_" + nNoType.ToString() + "_Install", OpexSheet.Cells[iRow, 2].ToString(), 0, 0);
            OpexSheet.Cells[iRow, 3].Value = nAbandon;
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
            OpexSheet.AddCustomName(sTypeName + "_" + nNoType.ToString() + "_Abandon", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

            // Years before installation get 0, years from install to abandon inclusive get 1, and
            // later years up to _fieldLife get 0. For install 3, abandon 5 and field life 7,
            // columns 6–7 hold 0, columns 8–10 hold 1 and columns 11–12 hold 0.
            for (int i = 1; i < nInstall; i++)
            {
                OpexSheet.Cells[iRow, 6 + i - 1].Value = 0;
            }
            for (int i = nInstall; i <= nAbandon; i++)
            {
                OpexSheet.Cells[iRow, 6 + i - 1].Value = 1;
            }
            for (int i = nAbandon + 1; i <= _fieldLife; i++)
            {
                OpexSheet.Cells[iRow, 6 + i - 1].Value = 0;
            }
            OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].StyleName = "EdNo";
            // The named range spans columns 6 to _fieldLife + 5, matching the styled block above.
            OpexSheet.AddCustomName(sTypeName + "_Presence_" + nNoType.ToString(), OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
        }

    }
}
