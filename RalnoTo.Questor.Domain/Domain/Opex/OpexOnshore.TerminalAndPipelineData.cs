/*
 * Writes onshore terminal-facility and onshore-pipeline blocks into the OPEX spreadsheet and gives
 * each written cell a custom name, so that sheet formulas can refer to values such as
 * TF_EquipCost_2 by component number. The two sheet-writing methods take the current row by
 * reference and advance it, so each block starts below whatever was written before. They also
 * increment the shared counters _noTF and _noPipelines, which number the components and suffix
 * every name. Each terminal gets two per-year power-profile rows, and summary rows add these
 * across terminal numbers 1 to _noTF. Helper methods convert export pump power to MW and map a
 * power-generation option to a power-source enum.
 */
using System;
using System.ComponentModel;
using System.Linq;

using FarPoint.CalcEngine;
using FarPoint.Win.Spread;

using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Opex;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Onshore;

namespace RalnoTo.Questor.Domain.Opex
{
    using PipelineOnshore = RalnoTo.Questor.Domain.Component.PipelineOnshore;
    using Terminal = RalnoTo.Questor.Domain.Component.Terminal;

    public sealed partial class OpexOnshore : OpexBase
    {
		#region private methods
        /// <summary>
        /// For export pumps, if variable speed drive is included, set the power to total power;
        /// otherwise if the drive type is gas engine, set to derated power.
        /// OPEX power unit is MW: the power is read in kW (unit code 7010) and converted.
        /// </summary>
        private double ExportPumpPower_MW(ProductExport productExport, ProductType productType)
        {
            // Starts at zero, so a driver type other than variable speed or gas engine returns 0
            // MW.
            var powerMW = 0.0;
            var qValueManager = productExport.QValueManager;
            // The driver type is held as an integer quantity value and cast to the enum for
            // comparison.
            var driverType = (ProductExport.DriverType)qValueManager.DriverTypeQValue(productType).ToInt();

            if (driverType == ProductExport.DriverType.VariableSpeedDriver)
            {
                powerMW = qValueManager.TotalPumpPowerQValue(productType).ToDouble(QUnitID.kW_7010);
            }
            else if (driverType == ProductExport.DriverType.GasEngineDriver)
            {
                powerMW = qValueManager.DeratedPowerQValue(productType).ToDouble(QUnitID.kW_7010);
            }
            // The kW reading is scaled to MW. For example, 2500 kW returns 2.5.
            return powerMW / 1000.0;
        }

        /// <summary>
        /// Writes a title row, a header row and a units row. Each included terminal then takes
        /// three rows: its data row and two power-profile rows. The method ends with a total-area
        /// row and two rows that sum the profiles across terminals.
        /// </summary>
        private void GetTerminalFacilityData(SheetView OpexSheet, ref int iRow)
        {
            // Skipping two rows leaves a gap between this block and the content above it.
            iRow = iRow + 2;
            OpexSheet.Cells[iRow, 0].Text = "Terminal Facilities";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 2].Value = "TerminalFacilityNumber";
            OpexSheet.Cells[iRow, 3].Value = "Alias";
            OpexSheet.Cells[iRow, 4].Value = "GUID";
            OpexSheet.Cells[iRow, 5].Value = "Control";
            OpexSheet.Cells[iRow, 6].Value = "EquipWt";
            OpexSheet.Cells[iRow, 7].Value = "EquipCost";
            OpexSheet.Cells[iRow, 8].Value = "MatCost";
            OpexSheet.Cells[iRow, 9].Value = "CAPEX";
            OpexSheet.Cells[iRow, 10].Value = "Area";
            OpexSheet.Cells[iRow, 11].Value = "PowerRequirement";
            OpexSheet.Cells[iRow, 12].Value = "PowerSource";
            OpexSheet.Cells[iRow, 13].Value = "TotalOperators";
            OpexSheet.Cells[iRow, 14].Value = "TotalMaint";
            OpexSheet.Cells[iRow, 15].Value = "PowerDriverType";
            iRow = iRow + 1;
            // The units row lines up column by column with the header row above it.
            OpexSheet.Cells[iRow, 6].Value = "te";
            OpexSheet.Cells[iRow, 7].Value = "$";
            OpexSheet.Cells[iRow, 8].Value = "$";
            OpexSheet.Cells[iRow, 9].Value = "$";
            OpexSheet.Cells[iRow, 10].Value = "m2";
            OpexSheet.Cells[iRow, 11].Value = "MW";
            OpexSheet.Cells[iRow, 12].Value = ""; // No units
            OpexSheet.Cells[iRow, 13].Value = "-"; // No units (int value)
            OpexSheet.Cells[iRow, 14].Value = "-"; // No units (int value)
            OpexSheet.Cells[iRow, 15].Value = "-"; // No units (int value)

            // Adds up the plot area of every included terminal for the TF_Area total that follows
            // the loop.
            double dblTotalArea = 0;
            foreach (QFieldDevComponent comp in _project.Components)
            {
                // Terminals ghosted for OPEX are skipped and do not use up a number.
                if (comp.ComponentType == ComponentType.Terminal && !comp.GhostedOpex)
                {
                    // The counter is incremented before it is used, so the first included terminal
                    // in a run that starts at zero is number 1 and its names end in _1.
                    _noTF = _noTF + 1;
                    var tf = (Terminal)comp;
                    iRow = iRow + 1;
                    OpexSheet.Cells[iRow, 2].Value = _noTF;
                    OpexSheet.Cells[iRow, 3].Value = tf.Alias;
                    // The custom name points at the cell's address string, so formulas refer to
                    // TF_Name_n rather than to a fixed cell.
                    OpexSheet.AddCustomName("TF_Name_" + _noTF, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                    OpexSheet.Cells[iRow, 3].StyleName = "EdText";
                    OpexSheet.Cells[iRow, 4].Value = tf.ID;
                    string sTFid = GetComponentIdDefinedName("TF", _noTF);
                    OpexSheet.AddCustomName(sTFid, OpexSheet.Cells[iRow, 4].ToString(), 0, 0);
                    OpexSheet.Cells[iRow, 4].StyleName = "EdText";
                    // The ControlSystem integer is written out here and also chooses the operator
                    // multiplier in the switch below.
                    var diControl = ((IQTechnicalEngine)tf.ControlAndCommunications).Properties["ControlSystem"].ToInt();
                    OpexSheet.Cells[iRow, 5].Value = diControl;
                    OpexSheet.AddCustomName("TF_Control_" + _noTF, OpexSheet.Cells[iRow, 5].ToString(), 0, 0);
                    OpexSheet.Cells[iRow, 5].StyleName = "EdNo";
                    // Equipment weight is rounded up before it is written.
                    OpexSheet.Cells[iRow, 6].Value = Maths.RoundUp(tf.TotalEquipmentWeightForConstruction_te);
                    OpexSheet.AddCustomName("TF_EquipWt_" + _noTF, OpexSheet.Cells[iRow, 6].ToString(), 0, 0);
                    OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
                    // Expects the root cost to contain "Equipment" and "Materials" line items that
                    // cast to QCostValue.
                    double dblEquipCost = (double)((QCostValue)tf.RootCostValue.LineItems["Equipment"]).CostValue;
                    OpexSheet.Cells[iRow, 7].Value = dblEquipCost;
                    OpexSheet.AddCustomName("TF_EquipCost_" + _noTF, OpexSheet.Cells[iRow, 7].ToString(), 0, 0);
                    OpexSheet.Cells[iRow, 7].StyleName = "EdNo2dp";
                    double dblMatCost = (double)((QCostValue)tf.RootCostValue.LineItems["Materials"]).CostValue;
                    OpexSheet.Cells[iRow, 8].Value = dblMatCost;
                    OpexSheet.AddCustomName("TF_MatCost_" + _noTF, OpexSheet.Cells[iRow, 8].ToString(), 0, 0);
                    OpexSheet.Cells[iRow, 8].StyleName = "EdCur";
                    double dblCAPEX = (double)tf.RootCostValue.CostValue;
                    OpexSheet.Cells[iRow, 9].Value = dblCAPEX;
                    OpexSheet.AddCustomName("TF_TotalCAPEX_" + _noTF, OpexSheet.Cells[iRow, 9].ToString(), 0, 0);
                    OpexSheet.Cells[iRow, 9, iRow, 9].StyleName = "EdCur";
                    // Plot area is read from the StationLayout sub-component in square metres
                    // (unit code 2000).
                    double dblArea =
                        (tf.GetSubComponent(Terminal.TerminalSubComponent.StationLayout) as IQTechnicalEngine)
                            .Properties["PlotArea_Total"].ToDouble(QUnitID.m2_2000);
                    OpexSheet.Cells[iRow, 10].Value = dblArea;
                    dblTotalArea = dblTotalArea + dblArea;
                    OpexSheet.AddCustomName("TF_Area_" + _noTF, OpexSheet.Cells[iRow, 10].ToString(), 0, 0);
                    OpexSheet.Cells[iRow, 10].StyleName = "EdNo2dp";
                    // These defaults apply when the terminal has no Power sub-component: power 0,
                    // driver type 0 and Grid generation, which DetermineTFPowerSource maps to
                    // FromGrid.
                    double dblPower = 0;
                    int iDriverType = 0;
                    var aGenOption = PowerGenerationType.Grid;
                    var pwrGenSubComp = (TerminalPowerGeneration)tf.GetSubComponent(Terminal.TerminalSubComponent.Power);

                    if (pwrGenSubComp != null)
                    {
                        var powrShared = pwrGenSubComp.PowerGenerationAndDistribution;
                        // Design power is read from the shared generation-and-distribution object
                        // in unit code 7020.
                        dblPower = ((IQTechnicalEngine)powrShared).Properties["CapacityDesignPower"].ToDouble(QUnitID.kW_7020);
                        aGenOption = (PowerGenerationType)((IQTechnicalEngine)pwrGenSubComp).Properties["Type"].ToInt();
                        iDriverType = ((IQTechnicalEngine)powrShared).Properties["DriverType"].ToInt();
                    }
                    OpexSheet.Cells[iRow, 11].Value = dblPower;
                    OpexSheet.AddCustomName("_TF_Power_" + _noTF, OpexSheet.Cells[iRow, 11].ToString(), 0, 0);
                    OpexSheet.Cells[iRow, 11].StyleName = "EdNo2dp";
                    // Any generation type other than PowerGridVoltage or Grid makes
                    // DetermineTFPowerSource throw, which stops the whole sheet build.
                    OpexSheet.Cells[iRow, 12].Value = (int)DetermineTFPowerSource(aGenOption);
                    OpexSheet.AddCustomName("_TF_PowerSource_" + _noTF, OpexSheet.Cells[iRow, 12].ToString(), 0, 0);
                    OpexSheet.Cells[iRow, 12].StyleName = "EdNo";
                    OpexSheet.Cells[iRow, 15].Value = iDriverType;
                    OpexSheet.AddCustomName("TF_DriverType_" + _noTF, OpexSheet.Cells[iRow, 15].ToString(), 0, 0);
                    OpexSheet.Cells[iRow, 15].StyleName = "EdNo";

                    // Manning is scaled by the control-system value. Control 1 gives 90% rounded
                    // up, 2 gives the same number and 3 gives 130% rounded up; any other value
                    // leaves zero operators. For example, manning 11 gives 10 for control 1 and 15
                    // for control 3.
                    int iManning = tf.ManningLevelBySystemTotal;
                    int iOpers = 0;
                    switch (diControl)
                    {
                        case 1:
                            iOpers = Maths.RoundUp(iManning * 0.9);
                            break;

                        case 2:
                            iOpers = iManning;
                            break;
                        case 3:
                            iOpers = Maths.RoundUp(iManning * 1.3);
                            break;
                    }
                    // Maintainers are operators minus half the export-by-ship manning rounded
                    // down. For example, 10 operators and 5 ship manning give 10 - 2 = 8.
                    int iMaint = iOpers - Maths.RoundDown(tf.ManningLevelForExportByShip / 2.0);
                    OpexSheet.Cells[iRow, 13].Value = iOpers;
                    OpexSheet.AddCustomName("TF_TotalOperators_" + _noTF, OpexSheet.Cells[iRow, 13].ToString(), 0, 0);
                    OpexSheet.Cells[iRow, 13].StyleName = "EdNo";
                    OpexSheet.Cells[iRow, 14].Value = iMaint;
                    OpexSheet.AddCustomName("TF_TotalMaint_" + _noTF, OpexSheet.Cells[iRow, 14].ToString(), 0, 0);
                    OpexSheet.Cells[iRow, 14].StyleName = "EdNo";
                    // The two rows below the data row are the terminal's power profiles. Each
                    // one's column-4 formula gives the terminal power times MWPowerConversion only
                    // when the named generation source equals the given code, and 0 otherwise.
                    OpexSheet.Cells[(iRow + 1), 3].Value = "General demand (Electric Driven)";
                    // For terminal 1 this produces "IF(TFPowerGenSource_1 = 2,
                    // TFPower_1*MWPowerConversion, 0)".
                    string sGeneralFormula = string.Format(
                        "IF(TFPowerGenSource_{0} = {1}, TFPower_{2}*MWPowerConversion, 0)",
                        _noTF,
                        2,
                        _noTF);
                    SetSpreadFormula(OpexSheet.Cells[(iRow + 1), 4], sGeneralFormula);
                    OpexSheet.AddCustomName("_TF_Electrical_" + _noTF, OpexSheet.Cells[(iRow + 1), 4].ToString(), 0, 0);
                    OpexSheet.Cells[(iRow + 1), 4].StyleName = "LcNo2dp";
                    OpexSheet.Cells[(iRow + 1), 5].Value = "MW";
                    // Passes the name prefix, terminal number, profile name and this row, so the
                    // row's year values are built from _TF_Electrical_n together with the named
                    // oil production profile.
                    this.AddComponentProfileBasedOn(
                        "_TF_Electrical_",
                        _noTF,
                        "Visible_Oil_Production_Profile",
                        iRow + 1);
                    // The per-year span runs from column 6 to column _fieldLife + 5, which is
                    // _fieldLife columns. A 20-year field life gives columns 6 to 25.
                    OpexSheet.AddCustomName(
                        "TF_General_Elec_Power_Reqd_" + _noTF,
                        OpexSheet.Cells[(iRow + 1), 6, (iRow + 1), _fieldLife + 5].ToString(),
                        0,
                        0);
                    OpexSheet.Cells[(iRow + 2), 3].Value = "Electrical load (GT Driven)";
                    // Same as the row above, but the load counts only when the source code is 0.
                    sGeneralFormula = string.Format(
                        "IF(TFPowerGenSource_{0} = {1}, TFPower_{2}*MWPowerConversion, 0)",
                        _noTF,
                        0,
                        _noTF);
                    SetSpreadFormula(OpexSheet.Cells[(iRow + 2), 4], sGeneralFormula);
                    OpexSheet.AddCustomName("_TF_Electrical_GT_" + _noTF, OpexSheet.Cells[(iRow + 2), 4].ToString(), 0, 0);
                    OpexSheet.Cells[(iRow + 2), 4].StyleName = "LcNo2dp";
                    OpexSheet.Cells[(iRow + 2), 5].Value = "MW";
                    this.AddComponentProfileBasedOn(
                        "_TF_Electrical_GT_",
                        _noTF,
                        "Visible_Oil_Production_Profile",
                        iRow + 2);
                    OpexSheet.AddCustomName(
                        "TF_General_Elec_GT_Power_Reqd_" + _noTF,
                        OpexSheet.Cells[(iRow + 2), 6, (iRow + 2), _fieldLife + 5].ToString(),
                        0,
                        0);
                    // Moves past the two profile rows, so with the increment at the top of the
                    // loop each terminal uses three rows.
                    iRow = iRow + 2;
                }
            }
            // Written after the loop. With no included terminals, TF_Area is 0 and both summary
            // formulas below are just "0".
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 1].Text = "Total area (m2)";
            OpexSheet.Cells[iRow, 2].Text = "";
            OpexSheet.Cells[iRow, 3].Value = dblTotalArea;
            OpexSheet.AddCustomName("TF_Area", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 2].Text = "Total Profiles";
            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 3].Text = "General demand (Electric Driven)";
            OpexSheet.Cells[iRow, 5].Text = "MW";
            OpexSheet.Cells[iRow, 6].StyleName = "LcNo2dp";
            // Seeding the formula with "0" keeps it valid when _noTF is zero and lets each term be
            // appended with a leading "+".
            string sFormula = "0";
            for (int i = 1; i <= _noTF; i++)
            {
                // Each term picks one year from a terminal's profile range. The column part of the
                // reference is relative and the row part is absolute ($), so when the formula is
                // filled right the column moves and the year row stays fixed.
                sFormula = sFormula + string.Format("+INDEX(TF_General_Elec_Power_Reqd_{0}, 1,{1}${2})", i, _dataCol1s, _yearRow);
            }
            OpexSheet.AddCustomName("TF_General_Elec_Power_Reqd", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], sFormula);
            // Copies the column-6 formula into the next _fieldLife - 1 cells, so the row covers
            // the same _fieldLife columns as the named range.
            OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);

            iRow = iRow + 1;
            OpexSheet.Cells[iRow, 3].Text = "Electrical load (GT Driven)";
            OpexSheet.Cells[iRow, 5].Text = "MW";
            OpexSheet.Cells[iRow, 6].StyleName = "LcNo2dp";
            // Reset so the GT-driven total does not carry over the terms of the electric-driven
            // total.
            sFormula = "0";
            for (int i = 1; i <= _noTF; i++)
            {
                sFormula = sFormula + string.Format("+INDEX(TF_General_Elec_GT_Power_Reqd_{0}, 1,{1}${2})", i, _dataCol1s, _yearRow);
            }
            OpexSheet.AddCustomName("TF_General_Elec_GT_Power_Reqd", OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
            SetSpreadFormula(OpexSheet.Cells[iRow, 6], sFormula);
            OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
        }

        /// <summary>
        /// Determine the power requirement Plant Forward source option.
        /// </summary>
        private PFPowerSource DeterminePFPowerSource(
            PowerGenerationType generationAndDistributionOption,
            double designPower_MW,
            double exportFlaredGasRate_MMscfd)
        {
            // Grid maps straight to FromGrid. PowerGridVoltage compares the flared export gas
            // against the gas needed for the design power. Any other option throws.
            PFPowerSource powerSource;

            switch (generationAndDistributionOption)
            {
                case PowerGenerationType.PowerGridVoltage:
                    double poweroffset = System.Math.Pow(10, 6);
                    // 234240 / 10^6 gives 0.23424 MMscfd of export gas per MW.
                    double equivalentExportGasVolumeToPower = 234240 / poweroffset; // MMscfd per MW
                    double requiredExportGasVolumeForPower = designPower_MW * equivalentExportGasVolumeToPower;

                    // For example, 10 MW needs 2.3424 MMscfd. A flared rate of 2.0 gives
                    // ExternalGas, while 3.0, or exactly 2.3424, gives OwnGas.
                    if (exportFlaredGasRate_MMscfd < requiredExportGasVolumeForPower)
                    {
                        powerSource = PFPowerSource.ExternalGas;
                    }
                    else
                    {
                        powerSource = PFPowerSource.OwnGas;
                    }

                    break;
                case PowerGenerationType.Grid:
                    powerSource = PFPowerSource.FromGrid;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(
                        "generationAndDistributionOption",
                        generationAndDistributionOption,
                        "Unexpected production facility power generation and distribution option in OPEX.");
            }

            return powerSource;
        }

        /// <summary>
        /// Determine the terminal facility power requirement source option.
        /// </summary>
        private TFPowerSource DetermineTFPowerSource(PowerGenerationType generationAndDistributionOption)
        {
            // Unlike the production-facility version, this does no gas-volume check:
            // PowerGridVoltage always maps to ExternalGas, and any option other than the two
            // listed throws.
            TFPowerSource powerSource;
            switch (generationAndDistributionOption)
            {
                case PowerGenerationType.PowerGridVoltage:
                    powerSource = TFPowerSource.ExternalGas;
                    break;
                case PowerGenerationType.Grid:
                    powerSource = TFPowerSource.FromGrid;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(
                        "generationAndDistributionOption",
                        generationAndDistributionOption,
                        "Unexpected terminal facility power generation and distribution option in OPEX.");
            }

            return powerSource;
        }

        /// <summary>
        /// Each included onshore pipeline gets its own header row, a data row, a
        /// gas-injection-length row and then its station rows. The method also builds
        /// _stationAreaTotalExpression as a sum of the per-pipeline station-area names.
        /// </summary>
        private void GetOnshorePipelineData(SheetView opexSheet, ref int iRow)
        {
            // Cleared on each call, so the expression lists only the pipelines written by this
            // call.
            _stationAreaTotalExpression = string.Empty;
            string sEqn = string.Empty;
            iRow = iRow + 2;
            opexSheet.Cells[iRow, 0].Text = "Onshore pipelines";
            opexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            // OfType keeps only the PipelineOnshore components, so no separate component-type
            // check is needed.
            foreach (PipelineOnshore pipeline in _project.Components.OfType<PipelineOnshore>())
            {
                if (!pipeline.GhostedOpex)
                {
                    // The header row is repeated for every pipeline, so each pipeline block reads
                    // on its own.
                    iRow = iRow + 1;
                    opexSheet.Cells[iRow, 2].Value = "PipelineNumber";
                    opexSheet.Cells[iRow, 3].Value = "Alias";
                    opexSheet.Cells[iRow, 4].Value = "GUID";
                    opexSheet.Cells[iRow, 5].Value = "Length (km)";
                    opexSheet.Cells[iRow, 6].Value = "Diameter (ins)";
                    opexSheet.Cells[iRow, 7].Value = "CAPEX";
                    opexSheet.Cells[iRow, 8].Value = "StationArea";
                    opexSheet.Cells[iRow, 9].Value = "Operators";
                    opexSheet.Cells[iRow, 10].Value = "Maintainers";
                    opexSheet.Cells[iRow, 11].Value = "Material";
                    opexSheet.Cells[iRow, 12].Value = "FlowType";
                    // As with terminals, the counter is incremented before use, and its value
                    // suffixes every name in this block and is passed on to the station data.
                    _noPipelines = _noPipelines + 1;
                    iRow = iRow + 1;
                    opexSheet.Cells[iRow, 2].Value = _noPipelines;
                    opexSheet.Cells[iRow, 3].Value = pipeline.Alias;
                    opexSheet.AddCustomName("PLO_Name_" + _noPipelines, opexSheet.Cells[iRow, 3].ToString(), 0, 0);
                    opexSheet.Cells[iRow, 3].StyleName = "EdText";
                    opexSheet.Cells[iRow, 4].Value = pipeline.ID;
                    string sName = GetComponentIdDefinedName("PLO", _noPipelines);
                    opexSheet.AddCustomName(sName, opexSheet.Cells[iRow, 4].ToString(), 0, 0);
                    opexSheet.Cells[iRow, 4].StyleName = "EdText";
                    // The pipeline is read through IQTechnicalEngine to get its Length, Diameter
                    // and Material properties in km and inches.
                    IQTechnicalEngine te = pipeline;
                    opexSheet.Cells[iRow, 5].Value = te.Properties["Length"].ToDouble(QUnitID.km_1010);
                    opexSheet.Cells[iRow, 5].StyleName = "EdNo2dp";
                    opexSheet.AddCustomName("_PLO_Length_" + _noPipelines, opexSheet.Cells[iRow, 5].ToString(), 0, 0);
                    opexSheet.Cells[iRow, 6].Value = te.Properties["Diameter"].ToDouble(QUnitID.Inches_1070);
                    opexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
                    opexSheet.AddCustomName("_PLO_Diameter_" + _noPipelines, opexSheet.Cells[iRow, 6].ToString(), 0, 0);
                    double dblCAPEX = (double)pipeline.RootCostValue.CostValue;
                    opexSheet.Cells[iRow, 7].StyleName = "EdCur";
                    opexSheet.Cells[iRow, 7].Value = dblCAPEX;
                    opexSheet.AddCustomName("PLO_TotalCAPEX_" + _noPipelines, opexSheet.Cells[iRow, 7].ToString(), 0, 0);
                    opexSheet.Cells[iRow, 11].Value = te.Properties["Material"].ToInt();
                    opexSheet.Cells[iRow, 11].StyleName = "EdNo";
                    opexSheet.AddCustomName("_PLO_Material_" + _noPipelines, opexSheet.Cells[iRow, 11].ToString(), 0, 0);
                    // The flow type is cast to the enum and written to the sheet as its integer
                    // value.
                    var fType = (RalnoTo.Questor.Domain.Component.PipeSize.FlowType)(pipeline).FlowType();
                    opexSheet.Cells[iRow, 12].Value = (int)fType;
                    opexSheet.Cells[iRow, 12].StyleName = "EdNo";
                    opexSheet.AddCustomName("P_FlowType_" + _noPipelines, opexSheet.Cells[iRow, 12].ToString(), 0, 0);
                    iRow = iRow + 1;
                    // Together with the increment above, the pre-increment leaves one blank row.
                    // This row writes a fixed length of 0 on the OpexSheet member and names that
                    // cell gasgasinjlength_km.
                    OpexSheet.Cells[++iRow, 1].Value = "Gas/Gas injection length";
                    OpexSheet.Cells[iRow, 2].Value = "km";
                    OpexSheet.Cells[iRow, 3].Value = 0;
                    OpexSheet.AddCustomName("gasgasinjlength_km", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                    iRow = iRow + 1;

                    // sEqn is empty for the first pipeline and "+" afterwards. Two pipelines give
                    // "PLO_TotalStationArea_1+PLO_TotalStationArea_2".
                    _stationAreaTotalExpression = _stationAreaTotalExpression + sEqn + "PLO_TotalStationArea_" + _noPipelines;
                    sEqn = "+";
                    // Station rows start at the current row and use the same pipeline number, so
                    // their PLO_TotalStationArea_n name matches the term just added to the
                    // expression.
                    GetOnshorePipelineStationData(opexSheet, ref iRow, pipeline, _noPipelines);
                }
            }
        }
		#endregion private methods
    }
}
