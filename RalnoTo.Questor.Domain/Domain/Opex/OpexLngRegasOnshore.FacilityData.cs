/*
 * Writes the LNG regasification part of the opex spreadsheet: a heading, a row of field names, a
 * row of units, then one row per LngRegasOnshore component not marked GhostedOpex, filled from the
 * component and its subcomponents. Each data cell is registered as a custom name with the facility
 * counter _noLNG as suffix, so spreadsheet formulas can refer to it by name. A second section
 * writes yearly presence flags for the same facilities through AddComponentPresence. Both writers
 * take iRow by ref and leave it on the last row they wrote, so the caller places the next section
 * from there. GetCombinedLngSendOutRate_MMscfd sums send-out rates over the same set of
 * components.
 */
namespace RalnoTo.Questor.Domain.Opex
{
	using System.Globalization;
	using System.Linq;
	using System.Windows.Forms;
	using RalnoTo.Questor.Core;
	using RalnoTo.Questor.Domain.Component;
	using RalnoTo.Questor.QuestorShared;
	using FarPoint.Win.Spread;
	using FarPoint.Win.Spread.CellType;
	using Project;

	public sealed partial class OpexLngRegasOnshore : OpexBase
	{
        #region Spreadsheet related methods


        /// <summary>
        /// Adds up SendOutRate in MMscfd over the non-ghosted LNG facilities and returns 0 when
        /// there are none; for example, rates of 300 and 200 give 500.
        /// </summary>
        private double GetCombinedLngSendOutRate_MMscfd()
        {
            double result = 0;
            foreach (LngRegasOnshore lng in from c in _project.Components.OfType<LngRegasOnshore>() where !c.GhostedOpex select c)
            {
                double sendOutRate = lng.Properties["SendOutRate"].ToDouble(QUnitID.MMscfd);
                result += sendOutRate;
            }
            return result;
        }

		private void GetLNGFacilityData(SheetView OpexSheet, ref int iRow)
		{
			// Columns are consecutive from 2, so iID is 2, iAlias 3 and so on up to iPowerDriver
			// at 24; inserting a column here moves every column after it.
			int iID = 2;
			int iAlias = iID + 1;
			int iGUID = iAlias + 1;
			int iControl = iGUID + 1;
			int iEquipWt = iControl + 1;
			int iEquipCost = iEquipWt + 1;
			int iMatCost = iEquipCost + 1;
			int iCapex = iMatCost + 1;
			int iArea = iCapex + 1;
			int iPowerRequirement = iArea + 1;
			int iPowerSource = iPowerRequirement + 1;
			int iCompPwrReq = iPowerSource + 1;
			int iCompPwrSource = iCompPwrReq + 1;
			int iExportPwrReq = iCompPwrSource + 1;
			int iExportPwrSource = iExportPwrReq + 1;
			int iFuelGasUsage = iExportPwrSource + 1;
			int iOperators = iFuelGasUsage + 1;
			int iMaintenance = iOperators + 1;
			int iNitrogen = iMaintenance + 1;
			int iTankers = iNitrogen + 1;
			int iCO2Emissions = iTankers + 1;
			int iFlareFlowRate = iCO2Emissions + 1;
			int iPowerDriver = iFlareFlowRate + 1;

			// Skips one row so the heading sits below a blank row after the previous section.
			iRow = iRow + 2;
			OpexSheet.Cells[iRow, 0].Text = "LNG regasification facilities";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

			iRow++;
			// Field-name header row; each name sits in the same column as the values written for
			// each facility below.
			OpexSheet.Cells[iRow, iID].Value = "LNGNumber";
			OpexSheet.Cells[iRow, iAlias].Value = "Alias";
			OpexSheet.Cells[iRow, iGUID].Value = "GUID";
			OpexSheet.Cells[iRow, iControl].Value = "Control";
			OpexSheet.Cells[iRow, iEquipWt].Value = "EquipWt";
			OpexSheet.Cells[iRow, iEquipCost].Value = "EquipCost";
			OpexSheet.Cells[iRow, iMatCost].Value = "MatCost";
			OpexSheet.Cells[iRow, iCapex].Value = "CAPEX";
			OpexSheet.Cells[iRow, iArea].Value = "Area";
			OpexSheet.Cells[iRow, iPowerRequirement].Value = "PowerRequirement";
			OpexSheet.Cells[iRow, iPowerSource].Value = "PowerSource";
			OpexSheet.Cells[iRow, iCompPwrReq].Value = "CompressionPowerRequirement";
			OpexSheet.Cells[iRow, iCompPwrSource].Value = "CompressionPowerSource";
			OpexSheet.Cells[iRow, iExportPwrReq].Value = "ExportsRequirement";
			OpexSheet.Cells[iRow, iExportPwrSource].Value = "ExportsPowerSource";
			OpexSheet.Cells[iRow, iFuelGasUsage].Value = "FuelGasRequirement";
			OpexSheet.Cells[iRow, iOperators].Value = "TotalOperators";
			OpexSheet.Cells[iRow, iMaintenance].Value = "TotalMaint";
			OpexSheet.Cells[iRow, iNitrogen].Value = "Nitrogen";
			OpexSheet.Cells[iRow, iTankers].Value = "Tankers";
			OpexSheet.Cells[iRow, iCO2Emissions].Value = "CO2Emissions";
			OpexSheet.Cells[iRow, iFlareFlowRate].Value = "FlareFlowRate";
			OpexSheet.Cells[iRow, iPowerDriver].Value = "PowerDriverType";

			iRow++;
			// Units row, one row below the names; columns with no unit, such as alias and GUID,
			// stay empty.
			OpexSheet.Cells[iRow, iControl].Value = "Control";
			OpexSheet.Cells[iRow, iEquipWt].Value = "te";
			OpexSheet.Cells[iRow, iEquipCost].Value = "$";
			OpexSheet.Cells[iRow, iMatCost].Value = "$";
			OpexSheet.Cells[iRow, iCapex].Value = "$";
			OpexSheet.Cells[iRow, iArea].Value = "m2";
			OpexSheet.Cells[iRow, iPowerRequirement].Value = "MW";
			OpexSheet.Cells[iRow, iCompPwrReq].Value = "MW";
			OpexSheet.Cells[iRow, iExportPwrReq].Value = "MW";
			OpexSheet.Cells[iRow, iFuelGasUsage].Value = "MMscf/d";
			OpexSheet.Cells[iRow, iOperators].Value = "-";
			OpexSheet.Cells[iRow, iMaintenance].Value = "-";
			OpexSheet.Cells[iRow, iNitrogen].Value = "MMscfd";
			OpexSheet.Cells[iRow, iTankers].Value = "Tankers/Year";
			OpexSheet.Cells[iRow, iCO2Emissions].Value = "MMscf/y";
			OpexSheet.Cells[iRow, iFlareFlowRate].Value = "MMscf/y";
			OpexSheet.Cells[iRow, iPowerDriver].Value = "-";

			// loop through each LNG facility
			foreach (LngRegasOnshore lng in from c in _project.Components.OfType<LngRegasOnshore>() where !c.GhostedOpex select c)
			{
				// The counter is a field and is not reset in this method, so the name suffixes and
				// the LNG_Area range below follow from the value it holds on entry.
				_noLNG++;

				iRow = iRow + 1;
				OpexSheet.Cells[iRow, iID].Value = _noLNG;
				OpexSheet.Cells[iRow, iAlias].Value = lng.Alias;
				// Binds the name to the cell reference text that ToString gives for the cell; the
				// sheet name and position arguments are passed as 0, 0 for every name in this
				// document.
				OpexSheet.AddCustomName("LNG_Name_" + _noLNG, OpexSheet.Cells[iRow, iAlias].ToString(), 0, 0);
				OpexSheet.Cells[iRow, iAlias].StyleName = "EdText";
				OpexSheet.Cells[iRow, iGUID].Value = lng.ID;
				string definedname = GetComponentIdDefinedName("LNG", _noLNG);
				OpexSheet.AddCustomName(definedname, OpexSheet.Cells[iRow, iGUID].ToString(), 0, 0);
				OpexSheet.Cells[iRow, iGUID].StyleName = "EdText";
				int control = lng.ControlAndCommunications.Properties["ControlSystem"].ToInt();
				OpexSheet.Cells[iRow, iControl].Value = control;
				OpexSheet.AddCustomName("LNG_Control_" + _noLNG, OpexSheet.Cells[iRow, iControl].ToString(), 0, 0);
				OpexSheet.Cells[iRow, iControl].StyleName = "EdNo";

				// Read Mass, CAPEX, Area, 
				double equipm = lng.TotalEquipmentWeight(QUnitID.Te); // te
				OpexSheet.Cells[iRow, iEquipWt].Value = equipm;
				OpexSheet.AddCustomName("LNG_EquipWt_" + _noLNG, OpexSheet.Cells[iRow, iEquipWt].ToString(), 0, 0);

				double equipCost = (double)lng.RootCostValue.LineItems["Equipment"].CostValue;
				OpexSheet.Cells[iRow, iEquipCost].Value = equipCost;
				OpexSheet.AddCustomName("LNG_EquipCost_" + _noLNG, OpexSheet.Cells[iRow, iEquipCost].ToString(), 0, 0);

				double matCost = (double)lng.RootCostValue.LineItems["Materials"].CostValue;
				OpexSheet.Cells[iRow, iMatCost].Value = matCost;
				OpexSheet.AddCustomName("LNG_MatCost_" + _noLNG, OpexSheet.Cells[iRow, iMatCost].ToString(), 0, 0);

				double capex = (double)lng.RootCostValue.CostValue;
				OpexSheet.Cells[iRow, iCapex].Value = capex;
				OpexSheet.AddCustomName("LNG_TotalCAPEX_" + _noLNG, OpexSheet.Cells[iRow, iCapex].ToString(), 0, 0);
				// Applies the currency style to the whole span from the Control column through
				// CAPEX, which overwrites the EdNo style set on Control just above.
				OpexSheet.Cells[iRow, iControl, iRow, iCapex].StyleName = "EdCur";

				double area = lng.Civils.Properties["TotalPlotArea"].ToDouble(QUnitID.M2);
				OpexSheet.Cells[iRow, iArea].Value = area;
				OpexSheet.AddCustomName("LNG_Area_" + _noLNG, OpexSheet.Cells[iRow, iArea].ToString(), 0, 0);

				// Redefined on each pass so that after the last facility it spans every facility
				// row in the Area column; with three facilities and _noLNG starting at 0, the
				// third pass gives iRow - 3 + 1, which is the first facility row.
				OpexSheet.AddCustomName("LNG_Area", OpexSheet.Cells[iRow - _noLNG + 1, iArea, iRow, iArea].ToString(), 0, 0);
				OpexSheet.Cells[iRow, iArea].StyleName = "EdNo2dp";

				// Defaults kept when the facility has no Power subcomponent: 0 MW, gas turbine
				// driver and local generation.
				double bopPowRequirement_MW = 0;
				PowerDriverType powerDriverType = PowerDriverType.GasTurbine;
				PowerGenerationType powerSource = PowerGenerationType.LocalGeneration;
				// A direct cast, so a subcomponent of another type throws InvalidCastException,
				// while a null result goes on to the null check.
				LngRegasOnshorePower lngpower = (LngRegasOnshorePower)lng.GetSubcomponentFromType(
					LngRegasOnshore.LngRegasOnshoreSubcomponent.Power);
				if (lngpower != null)
				{
					bopPowRequirement_MW = lngpower.PowerGenerationAndDistribution.Properties["CapacityDesignPower"].ToDouble(QUnitID.MW);
					powerSource = (PowerGenerationType)lngpower.Properties["PowerGenerationType"].ToInt();
					powerDriverType = (PowerDriverType)lngpower.PowerGenerationAndDistribution.Properties["DriverType"].ToInt();
				}

				OpexSheet.Cells[iRow, iPowerRequirement].Value = bopPowRequirement_MW;
				OpexSheet.AddCustomName("_LNG_Power_" + _noLNG, OpexSheet.Cells[iRow, iPowerRequirement].ToString(), 0, 0);
				OpexSheet.Cells[iRow, iPowerRequirement].StyleName = "EdNo2dp";

				// Writes a flag rather than the enum: 0 for external import and 1 for every other
				// generation type.
				if (powerSource == PowerGenerationType.ExternalImport)
				{
					OpexSheet.Cells[iRow, iPowerSource].Value = 0;
				}
				else
				{
					OpexSheet.Cells[iRow, iPowerSource].Value = 1;
				}

				OpexSheet.AddCustomName("_LNG_PowerSource_" + _noLNG, OpexSheet.Cells[iRow, iPowerSource].ToString(), 0, 0);
				OpexSheet.Cells[iRow, iPowerSource].StyleName = "EdNo";

				OpexSheet.Cells[iRow, iPowerDriver].Value = (int)powerDriverType;
				OpexSheet.AddCustomName("_LNG_PowerDriverType_" + _noLNG, OpexSheet.Cells[iRow, iPowerDriver].ToString(), 0, 0);
				OpexSheet.Cells[iRow, iPowerDriver].StyleName = "EdNo";

				// Compression
				double compPwrRequirement = 0;
				// Compression power stays 0 when either vapour handling or its gas compression is
				// absent.
				if (lng.LngVapourHandling != null && lng.LngVapourHandling.GasCompression != null)
				{
					compPwrRequirement = lng.LngVapourHandling.GasCompression.GetNonElectricCompressionPower_MW();
				}
				OpexSheet.Cells[iRow, iCompPwrReq].Value = compPwrRequirement;
				OpexSheet.AddCustomName("_LNG_CompPower_" + _noLNG, OpexSheet.Cells[iRow, iCompPwrReq].ToString(), 0, 0);
				OpexSheet.Cells[iRow, iCompPwrReq].StyleName = "EdNo2dp";
				OpexSheet.Cells[iRow, iCompPwrSource].Value = 0; // Compression power is always electrical power
				OpexSheet.AddCustomName("_LNG_CompPowerSource_" + _noLNG, OpexSheet.Cells[iRow, iCompPwrSource].ToString(), 0, 0);
				OpexSheet.Cells[iRow, iCompPwrSource].StyleName = "EdNo";

				//Exported Electrical Power
				OpexSheet.Cells[iRow, iExportPwrReq].Value = lng.ExportGasFueledPower_MW;
				OpexSheet.AddCustomName("_LNG_ExpPower_" + _noLNG, OpexSheet.Cells[iRow, iExportPwrReq].ToString(), 0, 0);
				OpexSheet.Cells[iRow, iExportPwrReq].StyleName = "EdNo";
				//ExportPower
				OpexSheet.Cells[iRow, iExportPwrSource].Value = 0;
				OpexSheet.AddCustomName("_LNG_ExportPowerSource_" + _noLNG, OpexSheet.Cells[iRow, iExportPwrSource].ToString(), 0, 0);
				OpexSheet.Cells[iRow, iExportPwrSource].StyleName = "EdNo";

				// Fuel Gas Usage
				double fuelGasUsage = 0;
				var utils = lng.Utilities;
				// Fuel gas usage stays 0 when the facility has no utilities subcomponent.
				if (utils != null)
				{
					fuelGasUsage = utils.FuelGasRequirements_MMscfd;
				}
				OpexSheet.Cells[iRow, iFuelGasUsage].Value = fuelGasUsage;
				OpexSheet.AddCustomName("_LNG_FuelGas_" + _noLNG, OpexSheet.Cells[iRow, iFuelGasUsage].ToString(), 0, 0);
				OpexSheet.Cells[iRow, iFuelGasUsage].StyleName = "EdNo2dp";


				// Operators and maintenance crews
				int operators = lng.OperatingCrew;
				OpexSheet.Cells[iRow, iOperators].Value = operators;
				OpexSheet.AddCustomName("LNG_TotalOperators_" + _noLNG, OpexSheet.Cells[iRow, iOperators].ToString(), 0, 0);
				OpexSheet.Cells[iRow, iOperators].StyleName = "EdNo";

				int maintainers = lng.MaintenanceCrew;
				OpexSheet.Cells[iRow, iMaintenance].Value = maintainers;
				OpexSheet.AddCustomName("LNG_TotalMaint_" + _noLNG, OpexSheet.Cells[iRow, iMaintenance].ToString(), 0, 0);
				OpexSheet.Cells[iRow, iMaintenance].StyleName = "EdNo";

				// Read Nitrogen fuel gas requirement and calculate tankers required per annum

				// Nitrogen
				double nitrogenReq = 0;
				var lngProcessing = lng.GetSubcomponentFromType(LngRegasOnshore.LngRegasOnshoreSubcomponent.LngProcessing) as LngProcessing;
				// Nitrogen is taken only when LNG processing exists and no air separation unit is
				// selected; in every other case 0 is written.
				if (lngProcessing != null && lngProcessing.AirSeparationUnitSelected == false)
				{
					nitrogenReq = lngProcessing.NitrogenInjectionFlowMMscfd;
				}

				OpexSheet.Cells[iRow, iNitrogen].Value = nitrogenReq;
				OpexSheet.AddCustomName("_LNG_NitrogenFlowrate_" + _noLNG, OpexSheet.Cells[iRow, iNitrogen].ToString(), 0, 0);
				OpexSheet.Cells[iRow, iNitrogen].StyleName = "EdNo2dp";

				// Inlet capacity in barrels per day, written into the tanker formula as a literal
				// number.
				double inletCap_BBL_D = lng.Properties["InletCapacityLng"].ToDouble(QUnitID.BblPerDay);

				double tankerVolume = 0;
				var marineInfrastructure = lng.GetSubcomponentFromType(LngRegasOnshore.LngRegasOnshoreSubcomponent.MarineInfrastructure)
				    as MarineInfrastructure;
				if (marineInfrastructure != null)
				{
				    tankerVolume = marineInfrastructure.Properties["LngTankerSize"].ToDouble(QUnitID.Bbl);
				}

				// Guards the formula against dividing by a zero tanker size, which is also what
				// happens when there is no marine infrastructure.
				if (tankerVolume > 0)
				{
					// Written as a spreadsheet formula so it follows the _OnstreamDays named cell,
					// and invariant culture keeps a dot as the decimal mark; 100000 bbl/d over 350
					// days with 1000000 bbl tankers gives 35 before SpreadHelper.RoundUp is
					// applied with zero digits.
					SetSpreadFormula(OpexSheet.Cells[iRow, iTankers],
                        SpreadHelper.RoundUp("(" + inletCap_BBL_D.ToString(CultureInfo.InvariantCulture) + "*_OnstreamDays)/" + tankerVolume.ToString(CultureInfo.InvariantCulture), 0));
				}
				else
				{
					OpexSheet.Cells[iRow, iTankers].Value = 0;
				}

				OpexSheet.AddCustomName("_LNG_Tankers_" + _noLNG, OpexSheet.Cells[iRow, iTankers].ToString(), 0, 0);
				OpexSheet.Cells[iRow, iTankers].StyleName = "EdNo2dp";

			    double CO2Emission_MMscfy = lng.CO2Emission_MMscfy;
			    OpexSheet.Cells[iRow, iCO2Emissions].Value = CO2Emission_MMscfy;
				OpexSheet.Cells[iRow, iCO2Emissions].StyleName = "EdNo2dp";
				OpexSheet.AddCustomName("LNG_CO2Emission_" + _noLNG, OpexSheet.Cells[iRow, iCO2Emissions].ToString(), 0, 0);

                double flareRate_MMscfd = lng.FlareRate_MMscfd;
                double designFactor = ProductionProfileHelper.DesignFactor(this._profile);
                // For example, a flare rate of 12 MMscfd with a design factor of 1.0 gives 12 / 24
                // / 1.0 * 1.1 = 0.55.
                double flareRate_MMscfpy = (flareRate_MMscfd / 24) / designFactor * 1.1;
                OpexSheet.Cells[iRow, iFlareFlowRate].Value = flareRate_MMscfpy;
                OpexSheet.Cells[iRow, iFlareFlowRate].StyleName = "EdNo2dp";
                OpexSheet.AddCustomName("LNG_FlareRate_" + _noLNG, OpexSheet.Cells[iRow, iFlareFlowRate].ToString(), 0, 0);
			}
		}

		// For presence calcs
		private void SetComponentPresence(ref int iRow)
		{
			// Writes the presence section: a heading after one blank row, the year row from
			// InsertYears, column labels, then one flag row per non-ghosted LNG facility.
			iRow = iRow + 2;
			OpexSheet.Cells[iRow, 0].Text = "Component presence";
			OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

			iRow = iRow + 1;
			// The labels below go on the row iRow holds after InsertYears returns.
			this.InsertYears(ref iRow);

			OpexSheet.Cells[iRow, 1].Text = "Component";
			OpexSheet.Cells[iRow, 2].Text = "Install";
			OpexSheet.Cells[iRow, 2].StyleName = "LcTxt";
			OpexSheet.Cells[iRow, 3].Text = "Abandonded";
			OpexSheet.Cells[iRow, 3].StyleName = "LcTxt";

			#region  LNG facilities

			int nnType = 0;
			foreach (LngRegasOnshore lng in from c in _project.Components.OfType<LngRegasOnshore>()
											where !c.GhostedOpex
											select c)
			{
				// Numbering starts at 1 on every call, independent of _noLNG, so these names match
				// the facility-data names only when _noLNG was 0 before that section was written.
				nnType++;

				// Every facility is installed in year 1 and abandoned in the final field-life
				// year, so each is present in all years.
				int nInstall = 1; // At first year production
				//LNG Life being transfered to Opex
				// therefore, not need to determine abandon from schedule
				int nAbandon = _fieldLife ;

				this.AddComponentPresence(ref iRow, "LNG", nnType, nInstall, nAbandon);
			}
			#endregion
		}

		// For presence calcs
		private void AddComponentPresence(ref int iRow, string sTypeName, int nNoType, int nInstall, int nAbandon)
		{
			// Writes one presence row: the label, the install and abandon years as named cells,
			// then a flag for each year from 1 to _fieldLife.
			iRow = iRow + 1;

			OpexSheet.Cells[iRow, 1].Text = sTypeName + ": " + nNoType;
			OpexSheet.Cells[iRow, 2].Value = nInstall;
			OpexSheet.Cells[iRow, 2].StyleName = "EdNo";
			OpexSheet.AddCustomName(sTypeName + "_" + nNoType + "_Install", OpexSheet.Cells[iRow, 2].ToString(), 0, 0);
			OpexSheet.Cells[iRow, 3].Value = nAbandon;
			OpexSheet.Cells[iRow, 3].StyleName = "EdNo";
			OpexSheet.AddCustomName(sTypeName + "_" + nNoType + "_Abandon", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

			// Iteratively produce the flags for the whole years
			for (int i = 1; i < nInstall; i++)
			{
				// Year n goes in column 6 + n - 1, so year 1 is column 6; this loop writes 0 for
				// the years before installation.
				OpexSheet.Cells[iRow, 6 + i - 1].Value = 0;
			}
			// Years from install through abandon, both included, are flagged 1; with nInstall 1
			// and nAbandon 20 this fills columns 6 to 25, and the loops before and after write
			// nothing.
			for (int j = nInstall; j <= nAbandon; j++)
			{
				OpexSheet.Cells[iRow, 6 + j - 1].Value = 1;
			}
			// Years after abandonment up to _fieldLife get 0; no flag is written past the field
			// life.
			for (int k = nAbandon + 1; k <= _fieldLife; k++)
			{
				OpexSheet.Cells[iRow, 6 + k - 1].Value = 0;
			}

			OpexSheet.Cells[iRow, 6, iRow, 6 + _fieldLife - 1].StyleName = "EdNo";
			// The named range runs from column 6 to _fieldLife + 5, the same span as the styled
			// range, which is one cell per year.
			OpexSheet.AddCustomName(sTypeName + "_Presence_" + nNoType, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
		}
		#endregion

	}
}
