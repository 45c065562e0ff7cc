/*
 * Writes the production-facility block of the onshore OPEX sheet. It adds a header and units row,
 * then one main row plus fifteen power and heat sub-rows for each production facility whose
 * GhostedOpex is false, then flag, area and total-profile rows. Each value or formula cell is
 * registered as a sheet custom name ending in the facility index _noPF (written _n below). Later
 * formulas, in this block and in the totals, mostly refer to those names rather than to cell
 * addresses. Yearly values start at column 6 and span _fieldLife columns. The method updates the
 * fields _noPF and _PrimePFNumber and advances the caller's row cursor iRow past everything it
 * writes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Onshore;
using RalnoTo.Questor.SharedResources;

namespace RalnoTo.Questor.Domain.Opex
{
	public sealed partial class OpexOnshore : OpexBase
	{
		/// <summary>
		/// iRow is the caller's row cursor, passed by reference. The section title goes two rows
		/// below its entry value, leaving one blank row. On return iRow points at the last row
		/// written, the OTSG power ratio total, so the caller continues from there.
		/// </summary>
		private void GetProductionFacilityData(SheetView OpexSheet, ref int iRow)
		{
			// Added for ProductionFacilities
			iRow += 2;
			OpexSheet.Cells[iRow, 0].Text = "Production Facilities";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
			iRow++;
			// Header labels in columns 2 to 28 line up with the values written in the same columns
			// on each facility's main row; the next row holds their units.
			OpexSheet.Cells[iRow, 2].Value = "ProductionFacilityNumber";
			OpexSheet.Cells[iRow, 3].Value = "Alias";
			OpexSheet.Cells[iRow, 4].Value = "GUID";
			OpexSheet.Cells[iRow, 5].Value = "Type";
			OpexSheet.Cells[iRow, 6].Value = "EquipWt";
			OpexSheet.Cells[iRow, 7].Value = "EquipCost";
			OpexSheet.Cells[iRow, 8].Value = "MatCost";
			OpexSheet.Cells[iRow, 9].Value = "Total CAPEX";

			OpexSheet.Cells[iRow, 10].Value = "Area";
			OpexSheet.Cells[iRow, 11].Value = "ElectPowerRequirement";
			OpexSheet.Cells[iRow, 12].Value = "PowerSource";
			// need this additional info for Asset Cashflow costs
			OpexSheet.Cells[iRow, 13].Value = "CompPowerRequirement";
			OpexSheet.Cells[iRow, 14].Value = "CompPowerSource";
			OpexSheet.Cells[iRow, 15].Value = "WIPowerRequirement";
			OpexSheet.Cells[iRow, 16].Value = "WIPowerSource";
			OpexSheet.Cells[iRow, 17].Value = "ExportPumpPowerRequirement";
			OpexSheet.Cells[iRow, 18].Value = "ExportPumpPowerSource";
			OpexSheet.Cells[iRow, 19].Value = "HeatingMediumRequirement";
			OpexSheet.Cells[iRow, 20].Value = "HeatingMediumSource";
			OpexSheet.Cells[iRow, 21].Value = "SteamGenRequirement";
			OpexSheet.Cells[iRow, 22].Value = "SteamGenSource";
			OpexSheet.Cells[iRow, 23].Value = "TotalOperators";
			OpexSheet.Cells[iRow, 24].Value = "MSS";
            OpexSheet.Cells[iRow, 25].Value = "CO2Emissions";
			OpexSheet.Cells[iRow, 26].Value = "FlareFlowRate";
			OpexSheet.Cells[iRow, 27].Value = "ElecticalPowerDriverType";
            OpexSheet.Cells[iRow, 28].Value = "Multiphase meter count";

			iRow++;
			// Units row: dashes mark codes, counts and flags that have no unit.
			OpexSheet.Cells[iRow, 6].Value = "te";
			OpexSheet.Cells[iRow, 7].Value = "$";
			OpexSheet.Cells[iRow, 8].Value = "$";
			OpexSheet.Cells[iRow, 9].Value = "$";
			OpexSheet.Cells[iRow, 10].Value = "m2";
			OpexSheet.Cells[iRow, 11].Value = "MW";
			OpexSheet.Cells[iRow, 12].Value = "-";
			OpexSheet.Cells[iRow, 13].Value = "MW";
			OpexSheet.Cells[iRow, 14].Value = "-";
			OpexSheet.Cells[iRow, 15].Value = "MW";
			OpexSheet.Cells[iRow, 16].Value = "-";
			OpexSheet.Cells[iRow, 17].Value = "MW";
			OpexSheet.Cells[iRow, 18].Value = "-";
			OpexSheet.Cells[iRow, 19].Value = "MW";
			OpexSheet.Cells[iRow, 20].Value = "-";
			OpexSheet.Cells[iRow, 21].Value = "MW";
			OpexSheet.Cells[iRow, 22].Value = "-";
			OpexSheet.Cells[iRow, 23].Value = "-";
			OpexSheet.Cells[iRow, 24].Value = "-";
			OpexSheet.Cells[iRow, 25].Value = "MMscf/y";
			OpexSheet.Cells[iRow, 26].Value = "MMscf/y";
			OpexSheet.Cells[iRow, 27].Value = "-";
			OpexSheet.Cells[iRow, 28].Value = "-";

			// These three are accumulated across all facilities and written once after the loop as
			// the any-flare, any-test-separator and total-area rows.
			var bFlaresPresent = false;
            var bTestSeparatorsPresent = false;
            double totalPlotArea = 0.0;  // for vent & flare, in m2
            // List out the production facilities by "number"
			foreach (ProductionFacility pf in _project.Components.OfType<ProductionFacility>().Where(p => p.GhostedOpex == false))
			{
				// _noPF is a field and is not reset here. The total-profile loops after this loop
				// reference names 1 through _noPF, so they expect this pass to number facilities
				// from 1.
				_noPF++; // Index on the PF

				// Each facility takes 16 rows: the main row at iRow and sub-rows iRow+1 to
				// iRow+15. With the iRow += 15 at the end of the body plus this increment, a
				// facility whose main row is 30 is followed by one whose main row is 46.
				iRow++;
				OpexSheet.Cells[iRow, 2].Value = _noPF;
				OpexSheet.Cells[iRow, 3].Value = pf.Alias;
				OpexSheet.AddCustomName("PF_Name_" + _noPF, OpexSheet.Cells[iRow, 3].ToString(), 0, 0); // Refers to pf Alias
				OpexSheet.Cells[iRow, 3].StyleName = "EdText";

				// Sub-row layout: column 3 holds the label, column 4 the design value or formula,
				// column 5 the unit, and columns 6 onward the yearly profile.
				OpexSheet.Cells[iRow + 1, 3].Value = "Steam generation";
				OpexSheet.Cells[iRow + 2, 3].Value = "Heating medium";
				OpexSheet.Cells[iRow + 3, 3].Value = "Recovered heat";
				OpexSheet.Cells[iRow + 4, 3].Value = "Compressor Power Reqd (Electric Driven)";
				OpexSheet.Cells[iRow + 5, 3].Value = "Water Injection Power Reqd (Electric Driven)";
				//iRow + 6 is water injection power calculated inside
				OpexSheet.Cells[iRow + 6, 3].Value = "Water injection effective pump power";
				OpexSheet.Cells[iRow + 7, 3].Value = "Water injection VFD power factor";
				//iRow + 8 is "Water Injection Power Reqd (Electric+VFD)" calculated inside
				OpexSheet.Cells[iRow + 8, 3].Value = "Water Injection Power Reqd (Electric+VFD)";
				OpexSheet.Cells[iRow + 9, 3].Value = "Export Pump Power Reqd (Electric Driven)";
				OpexSheet.Cells[iRow + 10, 3].Value = "General demand (-Comp -WI -Pump)";
				OpexSheet.Cells[iRow + 11, 3].Value = "Compressor load (GT Driven)";
				OpexSheet.Cells[iRow + 12, 3].Value = "Water Injection load (GT Driven)";
				OpexSheet.Cells[iRow + 13, 3].Value = "Export pump load (GT Driven)";
				OpexSheet.Cells[iRow + 14, 3].Value = "OTSG power available";
                OpexSheet.Cells[iRow + 15, 3].Value = "OTSG power ratio";

				OpexSheet.Cells[iRow, 4].Value = pf.ID;
				// GetComponentIdDefinedName supplies the name under which this facility's GUID
				// cell is registered for index _noPF.
				var refersToRange_2 = GetComponentIdDefinedName("PF", _noPF);
				OpexSheet.AddCustomName(refersToRange_2, OpexSheet.Cells[iRow, 4].ToString(), 0, 0);
				OpexSheet.Cells[iRow, 4].StyleName = "EdText";
                
				// This is a direct cast, so a null sub-component gives a null pfpg, which the
				// later ?. chains handle. A sub-component of another type would throw
				// InvalidCastException.
				var pfpg = (ProductionFacilityPowerGeneration) pf.GetSubComponent(ProductionFacility.ProductionFacilitySubComponent.PowerGeneration);
				double steamGenDutyMW = 0;
				double heatingMediumDutyMW = 0;
				var pfUtilities = pf.GetSubComponent(ProductionFacility.ProductionFacilitySubComponent.Utilities) as ProductionFacilityUtilities;
				// With no utilities sub-component, both the heating-medium and steam-generation
				// duties stay 0. A utilities block with no steam generation still gives 0 steam
				// duty through the ?? fallback.
				if (pfUtilities != null)
				{
					heatingMediumDutyMW = pfUtilities.Properties["HeatingMediumDuty"].ToDouble(QUnitID.HEAT_LOAD);
					steamGenDutyMW = pfUtilities.SteamGeneration?.DesignPowerHeating_MW ?? 0.0;
				}
				var refersToRange_3 = ("PFSteamGenDuty_" + _noPF) + "*MWHeatConversion";
				// The steam-generation design cell holds a formula, not a value: PFSteamGenDuty_n
				// times MWHeatConversion. Its cell is named _PF_SteamGen_n, which the yearly
				// profile for row +1 later builds on.
				SetSpreadFormula(OpexSheet.Cells[iRow + 1, 4], refersToRange_3);
				OpexSheet.Cells[iRow + 1, 4].StyleName = "LcNo2dp";
				OpexSheet.AddCustomName("_PF_SteamGen_" + _noPF, OpexSheet.Cells[iRow + 1, 4].ToString(), 0, 0);

				var refersToRange_4 = ("PFHeatingMediumPower_" + _noPF) + "*MWHeatConversion";
				// Heating medium follows the same pattern, using PFHeatingMediumPower_n times
				// MWHeatConversion.
				SetSpreadFormula(OpexSheet.Cells[iRow + 2, 4], refersToRange_4);
				OpexSheet.Cells[iRow + 2, 4].StyleName = "LcNo2dp";
				OpexSheet.AddCustomName("_PF_HeatingMedium_" + _noPF, OpexSheet.Cells[iRow + 2, 4].ToString(), 0, 0);
				
				// Recovered heat falls back to 0 when the power-generation sub-component, its
				// distribution block or the heat-recovery unit is absent.
				OpexSheet.Cells[iRow + 3, 4].Value = pfpg?.PowerGenerationAndDistribution?.WasteHeatRecoveryUnit?.OpexHeatRecovery_MW ?? 0;
				OpexSheet.AddCustomName("_PF_HeatRecovd_" + _noPF, OpexSheet.Cells[iRow + 3, 4].ToString(), 0, 0);
				OpexSheet.Cells[iRow + 3, 4].StyleName = "LcNo2dp";
				
				// Rows +4, +5, +8 and +9 take the electric-driven design loads straight from the
				// facility. Their names are the four loads subtracted in the general-demand
				// formula below.
				OpexSheet.Cells[iRow + 4, 4].Value = pf.TotalElectricalCompressorPower_MW();
				OpexSheet.AddCustomName("_PF_Compressorload_" + _noPF, OpexSheet.Cells[iRow + 4, 4].ToString(), 0, 0);
				OpexSheet.Cells[iRow + 4, 4].StyleName = "LcNo2dp";
				
				OpexSheet.Cells[iRow + 5, 4].Value = pf.TotalElectricalWaterInjectionPower_MW();
				OpexSheet.AddCustomName("_PF_WIload_" + _noPF, OpexSheet.Cells[iRow + 5, 4].ToString(), 0, 0);
				OpexSheet.Cells[iRow + 5, 4].StyleName = "LcNo2dp";

				// Row +8 column 4 holds the design VFD water-injection power. The yearly cells of
				// the same row multiply it by that year's VFD power factor from row +7.
				OpexSheet.Cells[iRow + 8, 4].Value = pf.TotalElectricalVFDWaterInjectionPower_MW();
				OpexSheet.AddCustomName("PF_WI_VFD_Power_Reqd_" + _noPF, OpexSheet.Cells[iRow + 8, 4].ToString(), 0, 0);
				OpexSheet.Cells[iRow + 8, 4].StyleName = "LcNo2dp";

				OpexSheet.Cells[iRow + 9, 4].Value = pf.TotalElectricalExportPumpPower_MW();
				OpexSheet.AddCustomName("_PF_Exportload_" + _noPF, OpexSheet.Cells[iRow + 9, 4].ToString(), 0, 0);
				OpexSheet.Cells[iRow + 9, 4].StyleName = "LcNo2dp";
				
				// General demand is PFPower_n converted by MWPowerConversion, minus the four
				// electric loads named above, clamped at zero. For example, converted power 20
				// with loads 5, 4, 3 and 10 gives MAX(-2,0) = 0.
				var refersToRange_5 = $"MAX(PFPower_{_noPF}*MWPowerConversion-_PF_Compressorload_{_noPF}-_PF_WIload_{_noPF}-_PF_Exportload_{_noPF}-PF_WI_VFD_Power_Reqd_{_noPF},0)";
				SetSpreadFormula(OpexSheet.Cells[iRow + 10, 4], refersToRange_5);
				OpexSheet.AddCustomName("_PF_Electrical_" + _noPF, OpexSheet.Cells[iRow + 10, 4].ToString(), 0, 0);
				OpexSheet.Cells[iRow + 10, 4].StyleName = "LcNo2dp";

				var refersToRange_6 = $"PFCompPower_{_noPF}*MWPowerConversion";
				// Rows +11 to +13 are the gas-turbine-driven design loads, each a named power
				// multiplied by MWPowerConversion.
				SetSpreadFormula(OpexSheet.Cells[iRow + 11, 4], refersToRange_6);
				OpexSheet.AddCustomName("PF_Compressor_Power_Reqd_Design_" + _noPF, OpexSheet.Cells[iRow + 11, 4].ToString(), 0, 0);
				OpexSheet.Cells[iRow + 11, 4].StyleName = "LcNo2dp";

				var refersToRange_7 = $"PFWIPower_{_noPF}*MWPowerConversion";
				SetSpreadFormula(OpexSheet.Cells[iRow + 12, 4], refersToRange_7);
				OpexSheet.AddCustomName("PF_WI_Power_Reqd_Design_" + _noPF, OpexSheet.Cells[iRow + 12, 4].ToString(), 0, 0);
				OpexSheet.Cells[iRow + 12, 4].StyleName = "LcNo2dp";

				var refersToRange_8 = $"PFExpPumpsPower_{_noPF}*MWPowerConversion";
				SetSpreadFormula(OpexSheet.Cells[iRow + 13, 4], refersToRange_8);
				OpexSheet.AddCustomName("PF_ExportPump_Power_Reqd_Design_" + _noPF, OpexSheet.Cells[iRow + 13, 4].ToString(), 0, 0);
				OpexSheet.Cells[iRow + 13, 4].StyleName = "LcNo2dp";
				
				OpexSheet.Cells[iRow + 14, 4].Value = pfpg?.PowerGenerationAndDistribution?.OnceThruSteamGen?.TotalRecoverableElectricalPower_MW;
				// PF_OTSGDesignPower_n feeds both the ratio in the next row and the OTSG totals
				// after the loop.
				OpexSheet.AddCustomName("PF_OTSGDesignPower_" + _noPF, OpexSheet.Cells[iRow + 14, 4].ToString(), 0, 0);
				OpexSheet.Cells[iRow + 14, 4].StyleName = "LcNo2dp";
				
				var refersToRange_9 = $"IF(PFPower_{_noPF}=0,0,PF_OTSGDesignPower_{_noPF}/PFPower_{_noPF})";
				// The ratio guards its division. When PFPower_n is 0 the ratio is 0; otherwise an
				// OTSG design power of 6 over a PFPower of 24 gives 0.25.
				SetSpreadFormula(OpexSheet.Cells[iRow + 15, 4], refersToRange_9);
				OpexSheet.AddCustomName("PF_OtsgPower_Ratio_" + _noPF, OpexSheet.Cells[iRow + 15, 4].ToString(), 0, 0);
				OpexSheet.Cells[iRow + 15, 4].StyleName = "LcNo2dp";
				
				int type = 0; // satellite
                // type ends as 1 for manifold stations and 3 for any other facility. The first
                // non-manifold facility met while _PrimePFNumber is still negative becomes the
                // prime facility.
                if (pf.IsManifoldStation())
				{
					type = 1; // Manifold
				}
				else
				{
					type = 3; // asset
					if (_PrimePFNumber < 0) _PrimePFNumber = _noPF;
				}

				// Has any PF got Flare and vent selected
                if (pf.HasFlareAndVentBeenSelected)
                {
                    bFlaresPresent = true;
                }
                // Has any PF got a Test Separator ?
                if (pf.HasTestSeparator)
                {
                    bTestSeparatorsPresent = true;
                }


                OpexSheet.Cells[iRow, 5].Value = type;
				OpexSheet.AddCustomName("PF_Type_" + _noPF, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
				OpexSheet.Cells[iRow, 5].StyleName = "EdNo";

				// Equipment weight in tonnes passes through Maths.RoundUp before it is written.
				var totalEquipmentWeight = pf.GetTotalEquipmentWeight(QUnitID.WEIGHT_TONNE);
				OpexSheet.Cells[iRow, 6].Value = Maths.RoundUp(totalEquipmentWeight);
				OpexSheet.AddCustomName("PF_EquipWt_" + _noPF, OpexSheet.Cells[iRow, 6].ToString(), 0, 0);

				// Equipment cost, material cost and total CAPEX all come from the facility's root
				// cost value. The two line items are looked up by the keys "Equipment" and
				// "Materials".
				var equipmentCost = (double) pf.RootCostValue.LineItems["Equipment"].CostValue;
				OpexSheet.Cells[iRow, 7].Value = equipmentCost;
				OpexSheet.AddCustomName("PF_EquipCost_" + _noPF, OpexSheet.Cells[iRow, 7].ToString(), 0, 0);

				var materialCost = (double) pf.RootCostValue.LineItems["Materials"].CostValue;
				OpexSheet.Cells[iRow, 8].Value = materialCost;
				OpexSheet.AddCustomName("PF_MatCost_" + _noPF, OpexSheet.Cells[iRow, 8].ToString(), 0, 0);

				var totalCAPEX = (double) pf.RootCostValue.CostValue;
				OpexSheet.Cells[iRow, 9].Value = totalCAPEX;
				OpexSheet.AddCustomName("PF_TotalCAPEX_" + _noPF, OpexSheet.Cells[iRow, 9].ToString(), 0, 0);

				// this is an approximation based on the areas: power gen, water inj, separation + utilities
                var area = (pf.GetSubComponent(ProductionFacility.ProductionFacilitySubComponent.Dimensions) as IQTechnicalEngine).Properties["TotalPlotArea"].ToDouble(QUnitID.AREA_SI);
				OpexSheet.Cells[iRow, 10].Value = area;
                // Each facility's plot area is also added to totalPlotArea, which is written after
                // the loop under the name PF_Area.
                totalPlotArea = totalPlotArea + area;
                OpexSheet.AddCustomName("PF_Area_" + _noPF, OpexSheet.Cells[iRow, 10].ToString(), 0, 0);
				OpexSheet.Cells[iRow, 5, iRow, 10].StyleName = "EdNo2dp";

				// With no power-generation sub-component, installed power stays 0 and the driver
				// type stays DerivedFromGas. DeterminePFPowerSource then picks the source code
				// from the driver type, installed power and export-gas capacity, and the code is
				// stored as an int.
				var installedPower = 0.0;
				var exportGas = pf.Properties["CapacityExportGas"].ToDouble(QUnitID.VOLUME_RATE);
				var driverType = PowerGenerationType.DerivedFromGas;
                if (pfpg != null)
				{
					installedPower = ((ProductionFacilityPowerGenerationAndDistribution) pfpg.PowerGenerationAndDistribution).Properties["CapacityDesignPower"].ToDouble(QUnitID.POWER_SI);
					driverType = (PowerGenerationType) pfpg.Properties["Type"].ToInt();
				}

				OpexSheet.Cells[iRow, 11].Value = installedPower;
				OpexSheet.AddCustomName("_PF_Power_" + _noPF, OpexSheet.Cells[iRow, 11].ToString(), 0, 0);
				OpexSheet.Cells[iRow, 11].StyleName = "EdNo2dp";

				OpexSheet.Cells[iRow, 12].Value = (int) DeterminePFPowerSource(driverType, installedPower, exportGas);
				OpexSheet.AddCustomName("PF_PowerSource_" + _noPF, OpexSheet.Cells[iRow, 12].ToString(), 0, 0);
				OpexSheet.Cells[iRow, 12].StyleName = "EdNo";

                // The driver type read from the power-generation-and-distribution block goes to
                // column 27. It is 0 when either that block or the power-generation sub-component
                // is absent.
                var derivedFromType = ((ProductionFacilityPowerGenerationAndDistribution)pfpg?.PowerGenerationAndDistribution)?.Properties["DriverType"].ToInt() ?? 0;
                OpexSheet.Cells[iRow, 27].Value = derivedFromType;
                OpexSheet.AddCustomName("PF_DriverType_" + _noPF, OpexSheet.Cells[iRow, 27].ToString(), 0, 0);
                OpexSheet.Cells[iRow, 27].StyleName = "EdNo";

                var pwrCompReq = pf.CompressorPowerNonElectricRequired_MW();
				OpexSheet.Cells[iRow, 13].Value = pwrCompReq;
				OpexSheet.AddCustomName("_PF_CompPower_" + _noPF, OpexSheet.Cells[iRow, 13].ToString(), 0, 0);
				OpexSheet.Cells[iRow, 13].StyleName = "EdNo2dp";

				// Source columns 14, 16, 18, 20 and 22 are written as the constant 1 for every
				// facility.
				OpexSheet.Cells[iRow, 14].Value = 1;
				OpexSheet.AddCustomName("PF_CompPowerSource_" + _noPF, OpexSheet.Cells[iRow, 14].ToString(), 0, 0);
				OpexSheet.Cells[iRow, 14].StyleName = "EdNo";

				// Non-electric water-injection power counts only the derated power of a
				// gas-derived driver. Any other driver type, or no water-injection sub-component,
				// leaves it at 0.
				var pwrWIReq = 0.0;
				var pfWaterInj = pf.GetSubComponent(ProductionFacility.ProductionFacilitySubComponent.WaterInjection) as ProductionFacilityWaterInjection;
                if (pfWaterInj != null)
                {
                    var pfWaterInjProps = pfWaterInj.Properties;
                    if (pfWaterInjProps["DriverType"].ToInt() == (int)HydraulicDriverType.DerivedFromGas)
                    {
                        var derated = pfWaterInjProps["DeratedPower"].ToDouble(QUnitID.POWER_SI);
                        pwrWIReq += derated;
                    }
				}
				OpexSheet.Cells[iRow, 15].Value = pwrWIReq;
				OpexSheet.AddCustomName("_PF_WIPower_" + _noPF, OpexSheet.Cells[iRow, 15].ToString(), 0, 0);
				OpexSheet.Cells[iRow, 15].StyleName = "EdNo2dp";

				OpexSheet.Cells[iRow, 16].Value = 1;
				OpexSheet.AddCustomName("PF_WIPowerSource_" + _noPF, OpexSheet.Cells[iRow, 16].ToString(), 0, 0);
				OpexSheet.Cells[iRow, 16].StyleName = "EdNo";

				var pwrExportPumpReq = 0.0;
				var pfExport = pf.GetSubComponent(ProductionFacility.ProductionFacilitySubComponent.Export) as ProductExport;
                if (pfExport != null)
				{
					// Export pump power is the sum of ExportPumpPower_MW over six product types,
					// one call per type.
					pwrExportPumpReq += ExportPumpPower_MW(pfExport, ProductType.Gas);
					pwrExportPumpReq += ExportPumpPower_MW(pfExport, ProductType.NGL);
					pwrExportPumpReq += ExportPumpPower_MW(pfExport, ProductType.Oil);
					pwrExportPumpReq += ExportPumpPower_MW(pfExport, ProductType.Condensate);
					pwrExportPumpReq += ExportPumpPower_MW(pfExport, ProductType.Water);
					pwrExportPumpReq += ExportPumpPower_MW(pfExport, ProductType.OilNGL);
				}
				OpexSheet.Cells[iRow, 17].Value = pwrExportPumpReq;
				OpexSheet.AddCustomName("_PF_ExportPower_" + _noPF, OpexSheet.Cells[iRow, 17].ToString(), 0, 0);
				OpexSheet.Cells[iRow, 17].StyleName = "EdNo2dp";

				OpexSheet.Cells[iRow, 18].Value = 1;
				OpexSheet.AddCustomName("_PF_ExportPowerSource_" + _noPF, OpexSheet.Cells[iRow, 18].ToString(), 0, 0);
				OpexSheet.Cells[iRow, 18].StyleName = "EdNo";

				OpexSheet.Cells[iRow, 19].Value = heatingMediumDutyMW;
				OpexSheet.AddCustomName("_PF_HeatingMediumPower_" + _noPF, OpexSheet.Cells[iRow, 19].ToString(), 0, 0);
				OpexSheet.Cells[iRow, 19].StyleName = "EdNo2dp";

				OpexSheet.Cells[iRow, 20].Value = 1;
				OpexSheet.AddCustomName("_PF_HeatingMediumSource_" + _noPF, OpexSheet.Cells[iRow, 20].ToString(), 0, 0);
				OpexSheet.Cells[iRow, 20].StyleName = "EdNo";

				OpexSheet.Cells[iRow, 21].Value = steamGenDutyMW;
				OpexSheet.AddCustomName("_PF_SteamGenDuty_" + _noPF, OpexSheet.Cells[iRow, 21].ToString(), 0, 0);
				OpexSheet.Cells[iRow, 21].StyleName = "EdNo2dp";

				OpexSheet.Cells[iRow, 22].Value = 1;
				OpexSheet.AddCustomName("_PF_SteamGenSource_" + _noPF, OpexSheet.Cells[iRow, 22].ToString(), 0, 0);
				OpexSheet.Cells[iRow, 22].StyleName = "EdNo";

				var baseTotal = pf.ManningLevelBySystemTotal(); // Base full production
                var totalPfOperators = 0; // Not calculated for Satellite
                // Operators scale the base manning total: manifolds use 90% and assets 130%, each
                // passed through Maths.RoundUp. Before rounding, a base of 10 gives 9 for a
                // manifold and 13 for an asset.
                if (type == 1)
				{
                    // this is for Manifold
                    totalPfOperators = Maths.RoundUp(baseTotal * 0.9); //no of operators for PF_Opex sheet	
				}
				else if (type == 3)
				{
					// 30% for Gas gathering and does not match exact economics of field, as the 30% is based on annualised opex
                    totalPfOperators = Maths.RoundUp(baseTotal * 1.3); // this is for Asset	
                }
                OpexSheet.Cells[iRow, 23].Value = totalPfOperators;
				OpexSheet.AddCustomName("PF_TotalOperators_" + _noPF, OpexSheet.Cells[iRow, 23].ToString(), 0, 0);
				OpexSheet.Cells[iRow, 23].StyleName = "EdNo";

				//no of operators for PF equipment list
				var intMSS = 0;
				// MSS stays 0 when there are no operators. Otherwise manifolds get 1. Other
				// facilities are banded on oil/condensate rate in an oil field or gas rate in a
				// gas field, with inclusive limits: a rate of 20 gives 1, 35 gives 2, 50 gives 2,
				// and 51 gives 3.
				if (totalPfOperators != 0)
				{
					if (type == 1)
					{
						intMSS = 1; // Manifolds use remote management
					}
					else if (_OilField)
					{
						var pfOil = pf.Properties["TotalOilCond"].ToDouble(QUnitID.OIL_RATE);
						if (pfOil <= 20.0)
						{
							intMSS = 1; // 1 operator in local control
						}
						else if (pfOil <= 50.0)
						{
							intMSS = 2;
						}
						else
						{
							intMSS = 3; // 3 operators in Centralised control room
						}
					}
					else // Gas field
					{
						var pfGas = pf.Properties["TotalGas"].ToDouble(QUnitID.VOLUME_RATE);
						if (pfGas <= 20.0)
						{
							intMSS = 1; // 1 operator in local control
						}
						else if (pfGas <= 50.0)
						{
							intMSS = 2;
						}
						else
						{
							intMSS = 3; // 3 operators in Centralised control room
						}
					}
				}
				OpexSheet.Cells[iRow, 24].Value = intMSS;
				OpexSheet.AddCustomName("PF_MSS_" + _noPF, OpexSheet.Cells[iRow, 24].ToString(), 0, 0);
				OpexSheet.Cells[iRow, 24].StyleName = "EdNo";

                //PF CO2Emissions
                double inlet = pf.CO2Emission_MMscfy;
		        OpexSheet.Cells[iRow, 25].Value = inlet;
                OpexSheet.Cells[iRow, 25].StyleName = "EdNo2dp";
                OpexSheet.AddCustomName("PF_CO2Emission_" + _noPF, OpexSheet.Cells[iRow, 25].ToString(), 0, 0);

                double flareRate = pf.FlareRate_MMscfd;
                var designFactor = ProductionProfileHelper.DesignFactor(_profile);
                // Flare flow is the flare rate divided by 24 and by the profile's design factor,
                // plus a 10% margin. For example, 48 with a design factor of 0.8 gives
                // 48/24/0.8*1.1 = 2.75.
                double flareFlowRate = (flareRate / 24.0 / designFactor) * 1.1;
		        OpexSheet.Cells[iRow, 26].Value = flareFlowRate;
			    OpexSheet.Cells[iRow, 26].StyleName = "EdNo2dp";
                OpexSheet.AddCustomName("PF_FlareRate_" + _noPF, OpexSheet.Cells[iRow, 26].ToString(), 0, 0);

                OpexSheet.Cells[iRow, 28].Value = pf.MultiphaseMeterCount();
                OpexSheet.Cells[iRow, 28].StyleName = "EdNo";
                OpexSheet.AddCustomName("PF_MultiphaseMeterCount_" + _noPF, OpexSheet.Cells[iRow, 28].ToString(), 0, 0);

                // MW units go only on sub-rows whose column 4 carries a power or heat value. Rows
                // +6, +7 and +15 hold ratios and get none.
                OpexSheet.Cells[iRow + 1, 5].Value = "MW";
				OpexSheet.Cells[iRow + 2, 5].Value = "MW";
				OpexSheet.Cells[iRow + 3, 5].Value = "MW";
				OpexSheet.Cells[iRow + 4, 5].Value = "MW";
				OpexSheet.Cells[iRow + 5, 5].Value = "MW";
				OpexSheet.Cells[iRow + 8, 5].Value = "MW";
				OpexSheet.Cells[iRow + 9, 5].Value = "MW";
				OpexSheet.Cells[iRow + 10, 5].Value = "MW";
				OpexSheet.Cells[iRow + 11, 5].Value = "MW";
				OpexSheet.Cells[iRow + 12, 5].Value = "MW";
				OpexSheet.Cells[iRow + 13, 5].Value = "MW";
				OpexSheet.Cells[iRow + 14, 5].Value = "MW";
				// Each AddComponentProfileBasedOn call builds a sub-row's yearly cells from the
				// design name and the named profile. The name that follows covers columns 6
				// through _fieldLife+5, which is _fieldLife columns; a 20-year life gives columns
				// 6 to 25.
				AddComponentProfileBasedOn("_PF_SteamGen_", _noPF, "Visible_Oil_Production_Profile", iRow + 1);
				OpexSheet.AddCustomName("_PF_SteamGen_Profile_" + _noPF, OpexSheet.Cells[iRow + 1, 6, iRow + 1, _fieldLife + 5].ToString(), 0, 0);

				AddComponentProfileBasedOn("_PF_HeatingMedium_", _noPF, "Visible_Oil_Production_Profile", iRow + 2);
				OpexSheet.AddCustomName("_PF_HeatingMedium_Profile_" + _noPF, OpexSheet.Cells[iRow + 2, 6, iRow + 2, _fieldLife + 5].ToString(), 0, 0);

                AddComponentProfileBasedOn("_PF_HeatRecovd_", _noPF, "Visible_Oil_Production_Profile", iRow + 3);
                OpexSheet.AddCustomName("_PF_HeatRecovd_Profile_" + _noPF, OpexSheet.Cells[iRow + 3, 6, iRow + 3, _fieldLife + 5].ToString(), 0, 0);

                // Compressor rows follow the gas production profile and water-injection rows
                // follow WaterInjProfile. The other profile rows here follow the oil production
                // profile.
                AddComponentProfileBasedOn("_PF_Compressorload_", _noPF, "Visible_Gas_Production_Profile", iRow + 4);
				OpexSheet.AddCustomName("PF_Compressor_Elec_Power_Reqd_" + _noPF, OpexSheet.Cells[iRow + 4, 6, iRow + 4, _fieldLife + 5].ToString(), 0, 0);

				AddComponentProfileBasedOn("_PF_WIload_", _noPF, "WaterInjProfile", iRow + 5);
				OpexSheet.AddCustomName("PF_Water_Injection_Elec_Power_Reqd_" + _noPF, OpexSheet.Cells[iRow + 5, 6, iRow + 5, _fieldLife + 5].ToString(), 0, 0);

				//Water inj effective pmp power																	
				var refersToRange_12 = string.Format("IF(OR(MAX(WaterInjProfile)=0,MAX(Visible_WI_Pressure_Profile)=0),0,\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t(INDEX(Visible_WI_Pressure_Profile,1,{0}${1})/MAX(Visible_WI_Pressure_Profile))*INDEX(WaterInjProfile,1,{0}${1})\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t/MAX(WaterInjProfile))", _dataCol1s, _yearRow);
				// Effective pump power for a year is the year's WI pressure as a fraction of its
				// peak times the year's injection rate as a fraction of its peak, e.g. 0.8 × 0.5 =
				// 0.4. It is 0 when either profile's maximum is 0, which also avoids dividing by
				// zero. The column part of each reference is relative and the year row is
				// absolute, so each filled copy reads its own year.
				SetSpreadFormula(OpexSheet.Cells[iRow + 6, 6], refersToRange_12);
				OpexSheet.Cells[iRow + 6, 6].StyleName = "LcNo2dp";
				// ef and vp hold 0-based row indexes. The formulas add 1 because A1-style row
				// numbers start at 1.
				var ef = iRow + 6;
				// Copies the first-year formula into the next _fieldLife-1 columns, so the row
				// spans the whole field life.
				OpexSheet.FillRange(iRow + 6, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

				var refersToRange_13 = $"MIN(1,5.4692*({_dataCol1s}{ef + 1})^4-9.8458*({_dataCol1s}{ef + 1})^3\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t+7.0541*({_dataCol1s}{ef + 1})^2-1.8513*({_dataCol1s}{ef + 1})+0.18)";
				// The VFD power factor is a quartic in that year's effective pump power from row
				// +6, capped at 1 by MIN. An effective power of 0 gives 0.18, while 1 gives
				// 1.0062, which is capped to 1.
				SetSpreadFormula(OpexSheet.Cells[iRow + 7, 6], refersToRange_13);
				OpexSheet.Cells[iRow + 7, 6].StyleName = "LcNo2dp";
				var vp = iRow + 7;
				OpexSheet.FillRange(iRow + 7, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

				var refersToRange_14 = $"IF(OR(MAX(WaterInjProfile)=0,MAX(Visible_WI_Pressure_Profile)=0),0,PF_WI_VFD_Power_Reqd_{_noPF}*{_dataCol1s}{vp + 1})";
				// Yearly VFD water-injection power is the column-4 design value times that year's
				// factor from row +7. It is 0 when either injection profile has a zero maximum.
				SetSpreadFormula(OpexSheet.Cells[iRow + 8, 6], refersToRange_14);
				OpexSheet.Cells[iRow + 8, 6].StyleName = "LcNo2dp";
				OpexSheet.FillRange(iRow + 8, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
				// Rows +6 to +8 are built directly from formulas and FillRange instead of
				// AddComponentProfileBasedOn, and only row +8 gets a range name.
				OpexSheet.AddCustomName("PF_Water_Injection_ElecVFD_Power_Reqd_" + _noPF, OpexSheet.Cells[iRow + 8, 6, iRow + 8, _fieldLife + 5].ToString(), 0, 0);

				AddComponentProfileBasedOn("_PF_Exportload_", _noPF, "Visible_Oil_Production_Profile", iRow + 9);
				OpexSheet.AddCustomName("PF_Export_Pump_Elec_Power_Reqd_" + _noPF, OpexSheet.Cells[iRow + 9, 6, iRow + 9, _fieldLife + 5].ToString(), 0, 0);

				AddComponentProfileBasedOn("_PF_Electrical_", _noPF, "Visible_Oil_Production_Profile", iRow + 10);
				OpexSheet.AddCustomName("PF_General_Elec_Power_Reqd_" + _noPF, OpexSheet.Cells[iRow + 10, 6, iRow + 10, _fieldLife + 5].ToString(), 0, 0);

				AddComponentProfileBasedOn("PF_Compressor_Power_Reqd_Design_", _noPF, "Visible_Gas_Production_Profile", iRow + 11);
				OpexSheet.AddCustomName("PF_Compressor_GT_Power_Reqd_" + _noPF, OpexSheet.Cells[iRow + 11, 6, iRow + 11, _fieldLife + 5].ToString(), 0, 0);

				AddComponentProfileBasedOn("PF_WI_Power_Reqd_Design_", _noPF, "WaterInjProfile", iRow + 12);
				OpexSheet.AddCustomName("PF_Water_Injection_GT_Power_Reqd_" + _noPF, OpexSheet.Cells[iRow + 12, 6, iRow + 12, _fieldLife + 5].ToString(), 0, 0);

				AddComponentProfileBasedOn("PF_ExportPump_Power_Reqd_Design_", _noPF, "Visible_Oil_Production_Profile", iRow + 13);
				OpexSheet.AddCustomName("PF_Export_Pump_GT_Power_Reqd_" + _noPF, OpexSheet.Cells[iRow + 13, 6, iRow + 13, _fieldLife + 5].ToString(), 0, 0);

				// Moves iRow to the last sub-row; the next iteration's iRow++ then steps onto the
				// following facility's main row.
				iRow += 15;
			}

			// Summary rows follow the last facility directly. With no facilities they follow the
			// units row, and both flags are false and the total area is 0.
			iRow += 1;
			OpexSheet.Cells[iRow, 1].Text = "Has any PF Flare and vent selected";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexSheet.Cells[iRow, 3].Value = bFlaresPresent;
			OpexSheet.AddCustomName("_PF_AnyFlare", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

			iRow += 1;
			OpexSheet.Cells[iRow, 1].Text = "Has any PF a test separator";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexSheet.Cells[iRow, 3].Value = bTestSeparatorsPresent;
			OpexSheet.AddCustomName("_PF_AnyTestSep", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

            iRow += 1;
			OpexSheet.Cells[iRow, 1].Text = "Total area (m2)";
			OpexSheet.Cells[iRow, 2].Text = "";
			OpexSheet.Cells[iRow, 3].Value = totalPlotArea;
			OpexSheet.AddCustomName("PF_Area", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

            iRow += 1;
			OpexSheet.Cells[iRow, 2].Text = "Total Profiles";

			iRow += 1;
			OpexSheet.Cells[iRow, 3].Text = "Steam generation";
			OpexSheet.Cells[iRow, 5].Text = "MW";
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo2dp";
			var refersToRange_18 = "0";
			// Each total-profile formula starts from "0" and appends one INDEX term per facility
			// from 1 to _noPF, so with no facilities it is just 0. With two facilities it reads
			// 0+INDEX(name_1, 1, col$row)+INDEX(name_2, 1, col$row), summing the same year across
			// facilities.
			for (var i = 1; i <= _noPF; i++)
			{
				refersToRange_18 = ((((refersToRange_18 + "+INDEX(_PF_SteamGen_Profile_") + i) + ", 1, ") + _dataCol1s) + "$" + _rowOilProdProfile + ")";
			}
			// The total row's name is the per-facility name without its index. It is registered,
			// then the first-year formula is set and filled across the remaining years.
			OpexSheet.AddCustomName("_PF_SteamGen_Profile_", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], refersToRange_18);
			OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

			iRow += 1;
			OpexSheet.Cells[iRow, 3].Text = "Heating medium";
			OpexSheet.Cells[iRow, 5].Text = "MW";
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo2dp";
			var refersToRange_19 = "0";
			for (var i = 1; i <= _noPF; i++)
			{
				refersToRange_19 = ((((refersToRange_19 + "+INDEX(_PF_HeatingMedium_Profile_") + i) + ", 1, ") + _dataCol1s) + "$" + _rowOilProdProfile + ")";
            }
			OpexSheet.AddCustomName("_PF_HeatingMedium_Profile_", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], refersToRange_19);
			OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

            iRow += 1;
            OpexSheet.Cells[iRow, 3].Text = "Recovered heat";
			OpexSheet.Cells[iRow, 5].Text = "MW";
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo2dp";
			var refersToRange_20 = "0";
			for (var i = 1; i <= _noPF; i++)
			{
				refersToRange_20 = ((((refersToRange_20 + "+INDEX(_PF_HeatRecovd_Profile_") + i) + ", 1, ") + _dataCol1s) + "$" + _rowOilProdProfile + ")";
			}
            OpexSheet.AddCustomName("_PF_HeatRecovd_Profile_", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], refersToRange_20);
            OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

            iRow += 1;
			OpexSheet.Cells[iRow, 3].Text = "Compressor Power Reqd (Electric Driven)";
			OpexSheet.Cells[iRow, 5].Text = "MW";
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo2dp";
			var refersToRange_21 = "0";
			for (var i = 1; i <= _noPF; i++)
			{
				// From here on, the totals take the year column's row from _yearRow instead of
				// _rowOilProdProfile.
				refersToRange_21 += $"+INDEX(PF_Compressor_Elec_Power_Reqd_{i}, 1,{_dataCol1s}${_yearRow})";
			}
			OpexSheet.AddCustomName("PF_Compressor_Elec_Power_Reqd", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], refersToRange_21);
			OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

			iRow += 1;
			OpexSheet.Cells[iRow, 3].Text = "Water Injection Power Reqd (Electric Driven)";
			OpexSheet.Cells[iRow, 5].Text = "MW";
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo2dp";
			var refersToRange_22 = "0";
			for (var i = 1; i <= _noPF; i++)
			{
				refersToRange_22 += $"+INDEX(PF_Water_Injection_Elec_Power_Reqd_{i}, 1,{_dataCol1s}${_yearRow})";
			}
			OpexSheet.AddCustomName("PF_Water_Injection_Elec_Power_Reqd", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], refersToRange_22);
			OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

			iRow += 1;
			OpexSheet.Cells[iRow, 3].Text = "Water Injection Power Reqd (Electric+VFD)";
			OpexSheet.Cells[iRow, 5].Text = "MW";
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo2dp";
			var refersToRange_24 = "0";
			for (var i = 1; i <= _noPF; i++)
			{
				refersToRange_24 += $"+INDEX(PF_Water_Injection_ElecVFD_Power_Reqd_{i}, 1,{_dataCol1s}${_yearRow})";
            }
			OpexSheet.AddCustomName("PF_Water_Injection_ElecVFD_Power_Reqd", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], refersToRange_24);
			OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

			iRow += 1;
			OpexSheet.Cells[iRow, 3].Text = "Export Pump Power Reqd (Electric Driven)";
			OpexSheet.Cells[iRow, 5].Text = "MW";
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo2dp";
			var refersToRange_25 = "0";
			for (var i = 1; i <= _noPF; i++)
			{
				refersToRange_25 += $"+INDEX(PF_Export_Pump_Elec_Power_Reqd_{i}, 1,{_dataCol1s}${_yearRow})";
            }
			OpexSheet.AddCustomName("PF_Export_Pump_Elec_Power_Reqd", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], refersToRange_25);
			OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

			iRow += 1;
			OpexSheet.Cells[iRow, 3].Text = "General demand (-Comp -WI -Pump)";
			OpexSheet.Cells[iRow, 5].Text = "MW";
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo2dp";
			var refersToRange_26 = "0";
			for (var i = 1; i <= _noPF; i++)
			{
				refersToRange_26 += $"+INDEX(PF_General_Elec_Power_Reqd_{i} , 1,{_dataCol1s}${_yearRow})";
            }
			OpexSheet.AddCustomName("PF_General_Elec_Power_Reqd", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], refersToRange_26);
			OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

			iRow += 1;
			OpexSheet.Cells[iRow, 3].Text = "Compressor load (GT Driven)";
			OpexSheet.Cells[iRow, 5].Text = "MW";
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo2dp";
			var refersToRange_27 = "0";
			for (var i = 1; i <= _noPF; i++)
			{
				refersToRange_27 += $"+INDEX(PF_Compressor_GT_Power_Reqd_{i}, 1,{_dataCol1s}${_yearRow})";
			}
			OpexSheet.AddCustomName("PF_Compressor_GT_Power_Reqd", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], refersToRange_27);
			OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

			iRow += 1;
			OpexSheet.Cells[iRow, 3].Text = "Water Injection load (GT Driven)";
			OpexSheet.Cells[iRow, 5].Text = "MW";
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo2dp";
			var refersToRange_28 = "0";
			for (var i = 1; i <= _noPF; i++)
			{
				refersToRange_28 += $"+INDEX(PF_Water_Injection_GT_Power_Reqd_{i}, 1,{_dataCol1s}${_yearRow})";
			}
			OpexSheet.AddCustomName("PF_Water_Injection_GT_Power_Reqd", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], refersToRange_28);
			OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

			iRow += 1;
			OpexSheet.Cells[iRow, 3].Text = "Export Pump load (GT Driven)";
			OpexSheet.Cells[iRow, 5].Text = "MW";
			OpexSheet.Cells[iRow, 6].StyleName = "LcNo2dp";
			var refersToRange_29 = "0";
			for (var i = 1; i <= _noPF; i++)
			{
				refersToRange_29 += $"+INDEX(PF_Export_Pump_GT_Power_Reqd_{i}, 1,{_dataCol1s}${_yearRow})";
			}
			OpexSheet.AddCustomName("PF_Export_Pump_GT_Power_Reqd", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
			SetSpreadFormula(OpexSheet.Cells[iRow, 6], refersToRange_29);
			OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

			iRow += 1;
			OpexSheet.Cells[iRow, 3].Text = "OTSG power available";
			OpexSheet.Cells[iRow, 5].Text = "MW";
			OpexSheet.Cells[iRow, 4].StyleName = "LcNo2dp";
			// Available OTSG power is a single column-4 sum of the facilities' design values, not
			// a yearly row.
			var refersToRange_OtsgPower = "0";
			for (var i = 1; i <= _noPF; i++)
			{
				refersToRange_OtsgPower += $"+PF_OTSGDesignPower_{i}";
			}
			OpexSheet.AddCustomName("PF_OTSGDesignPower", OpexSheet.Cells[iRow, 4].ToString(), 0, 0);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], refersToRange_OtsgPower);

			iRow += 1;
			OpexSheet.Cells[iRow, 3].Text = "OTSG power ratio";
			OpexSheet.Cells[iRow, 4].StyleName = "LcNo2dp";
			var refersToRange_OtsgRatio = "0";
			for (var i = 1; i <= _noPF; i++)
			{
				// The total ratio is the mean of the facility ratios weighted by OTSG design
				// power, and 0 when total design power is not positive. For example, 10 MW at 0.5
				// and 30 MW at 0.2 give (5 + 6) / 40 = 0.275.
				refersToRange_OtsgRatio += $"+(PF_OTSGDesignPower_{i} * PF_OtsgPower_Ratio_{i})";
			}
			refersToRange_OtsgRatio = $"IF(PF_OTSGDesignPower > 0,({refersToRange_OtsgRatio}) / PF_OTSGDesignPower, 0)";
			OpexSheet.AddCustomName("PF_OtsgPower_Ratio", OpexSheet.Cells[iRow, 4].ToString(), 0, 0);
			SetSpreadFormula(OpexSheet.Cells[iRow, 4], refersToRange_OtsgRatio);

			// ensure primary PF is set
			if (_PrimePFNumber < 0 && _noPF > 0)
			{
				// When every facility was a manifold station, the first listed facility becomes
				// the prime one. With no facilities, _PrimePFNumber is left unchanged.
				_PrimePFNumber = 1;
			}
		}
    }
}
