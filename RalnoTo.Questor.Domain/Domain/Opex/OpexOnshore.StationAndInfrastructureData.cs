/*
 * Fills parts of the onshore OPEX worksheet: a station table under each pipeline row, an
 * infrastructure block with fuel-gas and microturbine fraction formulas, a user-defined component
 * block, and year-by-year profile formulas derived from another profile. Each writer takes the
 * current row index by ref and advances it past the rows it writes. Each writer also registers
 * defined names on its cells, so later formulas can refer to them by name rather than by address.
 * Counters held on the class (_noStations, _noInfrastructure, _noUserdefinedcomponents,
 * _noUDCIncludeInsurance) are incremented here and not reset, so the numbering in names carries on
 * across calls.
 */
namespace RalnoTo.Questor.Domain.Opex
{
    using System;
    using System.Linq;

    using Component;
    using Core;
    using Project;

    using FarPoint.Win.Spread;


    /// <summary>
    /// Opex spreadsheet creation
    /// </summary>
    public sealed partial class OpexOnshore : OpexBase
    {
        /// <summary>
        /// Writes a header row and then one row per active station of the pipeline, starting one
        /// row below the row iRow pointed at on entry. iRow is left on the last station row, or
        /// unchanged if there are none. Values go into columns 2 to 12, and each cell gets a name
        /// such as StationPowerMW_2_3 for pipeline 2, station 3. Afterwards the area, operator and
        /// maintainer columns are summed into the pipeline's own row.
        /// </summary>
        private void GetOnshorePipelineStationData(SheetView opexSheet, ref int iRow, PipelineOnshore pipeline, int pipelineNumber)
        {
            // Captured before iRow moves, so the totals land on the pipeline's row rather than on
            // the last station row.
            int pipelineRow = iRow;

            int stationRow_First = 0;
            int stationRow_Last = 0;
            int noOfPipelineStations = 0;
            double noPower_MW_Pipeline = 0.0;
            int noDriverType_Pipeline;
            double noCompPower_Pipeline;

            StationPowerSource pipelineStationPowerSource;
            BoosterCompressorPowerSource pipelineBoosterCompressorPowerSource;

            // Only active stations are counted and written; inactive ones leave no row and no
            // name.
            var stations = pipeline.GetStations().Where(s => s.IsActive);
            var noOfStations = stations.Count();
            // With no active stations no header is written, and the totals below fall back to a
            // constant 0 formula.
            if (noOfStations > 0)
            {
                iRow++;
                // j starts at 1 and every cell pre-increments it, so the first header is in column
                // 2; station rows reset j to 1 the same way, so headers and values line up.
                int j = 1;
               
                opexSheet.Cells[iRow, j = j + 1].Value = "StationNumber";
                opexSheet.Cells[iRow, j = j + 1].Value = "Alias";
                opexSheet.Cells[iRow, j = j + 1].Value = "GUID";
                opexSheet.Cells[iRow, j = j + 1].Value = "Pumping power (MW)";
                opexSheet.Cells[iRow, j = j + 1].Value = "Compressor power (MW)";
                opexSheet.Cells[iRow, j = j + 1].Value = "StationPowerSource";
                opexSheet.Cells[iRow, j = j + 1].Value = "CompressorPowerSource";
                this.OpexSheet.Cells[iRow, j = j + 1].Value = "StationArea";
				this.OpexSheet.Cells[iRow, j = j + 1].Value = "Operators";
				this.OpexSheet.Cells[iRow, j = j + 1].Value = "Maintainers";
				opexSheet.Cells[iRow, j = j + 1].Value = "Station power driver type";

				// First data row index; it only matters for the SUM range when at least one
				// station exists.
				stationRow_First = iRow + 1;
                foreach (var station in stations)
                {
                    var properties = station.Properties;
                    // A null compression fuel supply is written as NotApplicable. Any present
                    // value must be ExternalGas or OwnGas, or
                    // DetermineBoosterCompressorPowerSource throws.
                    var fuelSupplyValue_CompressionPower = properties["FuelSupplyGasCompression"];
                    if (!fuelSupplyValue_CompressionPower.IsNull)
                    {
                        var fuelSupply_CompressionPower = (StationGasCompressionFuelSupplyType)fuelSupplyValue_CompressionPower.ToInt();
                        pipelineBoosterCompressorPowerSource = DetermineBoosterCompressorPowerSource(fuelSupply_CompressionPower);
                    }
                    else
                    {
                        pipelineBoosterCompressorPowerSource = BoosterCompressorPowerSource.NotApplicable;
                    }

                    var stationPower = station.Power;
                    // Both values are converted directly to enums; an unexpected generation option
                    // or fuel value makes DetermineStationPowerSource throw.
                    var powerValueGenerationAndDistribution = (PowerGenerationType)stationPower.Properties["GenerationAndDistribution"].ToInt();
                    var fuelSupplyValue_Power = (StationFuelSupplyType)properties["FuelSupplyPower"].ToInt();

                    pipelineStationPowerSource = DetermineStationPowerSource(fuelSupplyValue_Power, powerValueGenerationAndDistribution);

                    var gadProperties = stationPower.GenerationAndDistribution.Properties;
                    // The design capacity of the station's generation and distribution, in MW,
                    // fills the pumping power column; compressor power comes separately from
                    // GasCompressionPower_MW.
                    noPower_MW_Pipeline = gadProperties["CapacityDesignPower"].ToDouble(QUnitID.MW);
                    noDriverType_Pipeline = gadProperties["DriverType"].ToInt();
                    noCompPower_Pipeline = station.GasCompressionPower_MW;
                    // A station without civils contributes an area of 0.
                    var stationArea = station.Civils?.TotalPlotArea() ?? 0.0;
                    var operators = station.ManningLevelBySystemTotal();
                    // Maintainers are written as the same manning total as operators; the pipeline
                    // maintainer total later adds 2 on top of the sum.
                    var maintainers = operators;

                    // noOfPipelineStations numbers stations within this pipeline (1, 2, ...) and
                    // feeds the names, while _noStations counts stations over all pipelines.
                    noOfPipelineStations++;
                    this._noStations++;
                    iRow++;
                    j = 1;
					
                    opexSheet.Cells[iRow, j = j + 1].Value = noOfPipelineStations;

                    opexSheet.Cells[iRow, j = j + 1].Text = station.Alias;
                    opexSheet.Cells[iRow, j].StyleName = "EdText";
                    // Names combine pipeline and station number; for example, the third station of
                    // pipeline 2 gives StationName_2_3, so names differ between pipelines whenever
                    // their numbers differ.
                    opexSheet.AddCustomName("StationName_" + pipelineNumber.ToString() + "_" + noOfPipelineStations.ToString(), opexSheet.Cells[iRow, j].ToString());

                    opexSheet.Cells[iRow, j = j + 1].Text = station.ID;
                    opexSheet.Cells[iRow, j].StyleName = "EdText";
                    opexSheet.AddCustomName("StationGUID_" + pipelineNumber.ToString() + "_" + noOfPipelineStations.ToString(), opexSheet.Cells[iRow, j].ToString());

                    opexSheet.Cells[iRow, j = j + 1].Value = noPower_MW_Pipeline;
                    opexSheet.Cells[iRow, j].StyleName = "EdNo4dp";
                    opexSheet.AddCustomName("StationPowerMW_" + pipelineNumber.ToString() + "_" + noOfPipelineStations.ToString(), opexSheet.Cells[iRow, j].ToString());

                    opexSheet.Cells[iRow, j = j + 1].Value = noCompPower_Pipeline;
                    opexSheet.Cells[iRow, j].StyleName = "EdNo4dp";
                    opexSheet.AddCustomName("StationCompressorPowerMW_" + pipelineNumber.ToString() + "_" + noOfPipelineStations.ToString(), opexSheet.Cells[iRow, j].ToString());

                    // Enum values are written as integers so that sheet formulas can compare them
                    // as numbers.
                    opexSheet.Cells[iRow, j = j + 1].Value = (int)pipelineStationPowerSource;
                    opexSheet.Cells[iRow, j].StyleName = "EdNo";
                    opexSheet.AddCustomName("StationPowerSource_" + pipelineNumber.ToString() + "_" + noOfPipelineStations.ToString(), opexSheet.Cells[iRow, j].ToString());

                    opexSheet.Cells[iRow, j = j + 1].Value = (int)pipelineBoosterCompressorPowerSource;
                    opexSheet.Cells[iRow, j].StyleName = "EdNo";
                    opexSheet.AddCustomName("StationCompressorPowerSource_" + pipelineNumber.ToString() + "_" + noOfPipelineStations.ToString(), opexSheet.Cells[iRow, j].ToString());

                    this.OpexSheet.Cells[iRow, j = j + 1].Value = stationArea;
                    this.OpexSheet.Cells[iRow, j].StyleName = "EdNo";
                    this.OpexSheet.AddCustomName("StationArea_" + pipelineNumber.ToString() + "_" + noOfPipelineStations.ToString(), this.OpexSheet.Cells[iRow, j].ToString());

                    this.OpexSheet.Cells[iRow, j = j + 1].Value = operators;
                    this.OpexSheet.Cells[iRow, j].StyleName = "EdNo";
                    this.OpexSheet.AddCustomName("StationOperators_" + pipelineNumber.ToString() + "_" + noOfPipelineStations.ToString(), this.OpexSheet.Cells[iRow, j].ToString());

                    this.OpexSheet.Cells[iRow, j = j + 1].Value = maintainers;
                    this.OpexSheet.Cells[iRow, j].StyleName = "EdNo";
                    this.OpexSheet.AddCustomName("StationMaintainers_" + pipelineNumber.ToString() + "_" + noOfPipelineStations.ToString(), this.OpexSheet.Cells[iRow, j].ToString());

                    opexSheet.Cells[iRow, j = j + 1].Value = noDriverType_Pipeline;
                    opexSheet.Cells[iRow, j].StyleName = "EdNo";
                    opexSheet.AddCustomName("StationPowerDriver_" + pipelineNumber.ToString() + "_" + noOfPipelineStations.ToString(), opexSheet.Cells[iRow, j].ToString());
                }
            }
            // With stations this is the last station row; without, it is still the pipeline row,
            // and the totals ignore it because noOfStations is 0.
            stationRow_Last = iRow;

            // Column pairs: station area (column 9) totals into pipeline column 8, operators (10)
            // into 9, and maintainers (11) into 10. Reordering the station columns above means
            // changing these numbers too.
            CreatePipelineStationTotals(noOfStations: noOfStations, customNamePrefix: "PLO_TotalStationArea_", pipelineNumber: pipelineNumber, pipelineRow: pipelineRow,
                pipelineColumn: 8, stationRowFirst: stationRow_First, stationRowLast: stationRow_Last, stationColumn: 9);
            CreatePipelineStationTotals(noOfStations: noOfStations, customNamePrefix: "PLO_TotalOperators_", pipelineNumber: pipelineNumber, pipelineRow: pipelineRow,
                pipelineColumn: 9, stationRowFirst: stationRow_First, stationRowLast: stationRow_Last, stationColumn: 10);
            CreatePipelineStationTotals(noOfStations: noOfStations, customNamePrefix: "PLO_TotalMaint_", pipelineNumber: pipelineNumber, pipelineRow: pipelineRow,
                pipelineColumn: 10, stationRowFirst: stationRow_First, stationRowLast: stationRow_Last, stationColumn: 11);
        }

        /// <summary>
        /// Maps the generation option and fuel supply to a station power source. FromGrid wins
        /// regardless of fuel supply, and OnSite takes the source from the fuel supply. Any other
        /// option or fuel value throws ArgumentOutOfRangeException. Example: OnSite with Diesel
        /// gives Diesel, and FromGrid with Diesel gives FromGrid.
        /// </summary>
        private StationPowerSource DetermineStationPowerSource(StationFuelSupplyType fuelSupply, PowerGenerationType generationAndDistributionOption)
        {
            // Every path that returns assigns this again, so the initial value is never the
            // result.
            var powerSource = StationPowerSource.ExternalGas;
            // Cleared by FromGrid, so the fuel supply is not consulted and an unexpected fuel
            // value cannot throw in that case.
            var goOn = true;

            switch (generationAndDistributionOption)
            {
                case PowerGenerationType.OnSite:
                    break;
                case PowerGenerationType.FromGrid:
                    powerSource = StationPowerSource.FromGrid;
                    goOn = false;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(generationAndDistributionOption), generationAndDistributionOption, "Unexpected station power generation and distribution option in OPEX.");
            }

            if (goOn)
            {
                switch (fuelSupply)
                {
                    case StationFuelSupplyType.ExternalGas:
                        powerSource = StationPowerSource.ExternalGas;
                        break;
                    case StationFuelSupplyType.OwnGas:
                        powerSource = StationPowerSource.OwnGas;
                        break;
                    case StationFuelSupplyType.Diesel:
                        powerSource = StationPowerSource.Diesel;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(fuelSupply), fuelSupply, "Unexpected station fuel supply in OPEX.");
                }
            }
            return powerSource;
        }

        /// <summary>
        /// One-to-one mapping of the compression fuel supply; any other value throws. A null
        /// property never reaches here, because the caller substitutes NotApplicable.
        /// </summary>
        private BoosterCompressorPowerSource DetermineBoosterCompressorPowerSource(StationGasCompressionFuelSupplyType fuelSupply)
        {
            switch (fuelSupply)
            {
                case StationGasCompressionFuelSupplyType.ExternalGas:
                    return BoosterCompressorPowerSource.ExternalGas;
                case StationGasCompressionFuelSupplyType.OwnGas:
                    return BoosterCompressorPowerSource.OwnGas;
                default:
                    throw new ArgumentOutOfRangeException(nameof(fuelSupply), fuelSupply, "Unexpected booster compressor fuel supply in OPEX.");
            }
        }

        /// <summary>
        /// Writes one total into the pipeline row as a SUM over one column of the station rows,
        /// styled with two decimals. The total is named with the prefix plus the pipeline number,
        /// e.g. PLO_TotalOperators_2. Row indexes are zero-based, so one is added to build A1
        /// references. For example, stations in rows 10 to 12 give SUM(X11:X13), where X is the
        /// letter GetColLetter returns for the station column.
        /// </summary>
        private void CreatePipelineStationTotals(int noOfStations, string customNamePrefix, int pipelineNumber, int pipelineRow, int pipelineColumn, 
            int stationRowFirst, int stationRowLast, int stationColumn)
        {
            string cellFormula = string.Empty;
            if (noOfStations > 0)
            {
                string stationColumnLetter = this.GetColLetter(stationColumn);
                cellFormula = "SUM(" + stationColumnLetter + (stationRowFirst + 1).ToString() + ":" + stationColumnLetter + (stationRowLast + 1).ToString() + ")";
            }
            else
            {
                // With no stations the total is the constant 0, and the name is still created
                // below for formulas that refer to it.
                cellFormula = "0";
            }

            if (customNamePrefix == "PLO_TotalMaint_")    // Add 2 additional maintenance man to account for one day shift of infrastructure
            {
                // The prefix comparison is exact, so only the maintainer total becomes, for
                // example, SUM(...)+2, or 0+2 when there are no stations.
                cellFormula += "+2";
            }

            SetSpreadFormula(_opexSheet.Cells[pipelineRow, pipelineColumn], cellFormula);
            _opexSheet.Cells[pipelineRow, pipelineColumn].StyleName = "EdNo2dp";
            _opexSheet.AddCustomName(customNamePrefix + pipelineNumber.ToString(), OpexSheet.Cells[pipelineRow, pipelineColumn].ToString());
        }

        /// <summary>
        /// Writes a formula into column 6 of the row that scales a component's named base value by
        /// the mirror profile, normalised to its peak. It then fills the formula right across
        /// _fieldLife - 1 further cells. The INDEX reference has an absolute row ($ before
        /// _yearRow) and a relative column, so each copy reads the mirror profile for its own
        /// column. If the mirror profile's maximum is 0, the cell is 0 instead of dividing by zero.
        /// </summary>
        private void AddComponentProfileBasedOn(string basePrefixName, int noComponent, string mirrorProfileName, int row)
        {
            string cellFormula;
            switch (basePrefixName)
            {
                case "_PF_SteamGen_":
                case "_PF_HeatingMedium_":
                case "_PF_HeatRecovd_":
                    // Example: prefix _PF_HeatRecovd_, component 2 and mirror name m give
                    // IF(MAX(m)=0,0,_PF_HeatRecovd_2*INDEX(m,1,<col>$<yearRow>)/MAX(m)), so the
                    // cell equals the base value wherever the mirror profile is at its peak.
                    cellFormula = string.Format("IF(MAX({0})=0,0,{1}{2}*INDEX({3},1,{4}${5})", mirrorProfileName, basePrefixName, noComponent, mirrorProfileName, _dataCol1s, _yearRow) + "/MAX(" + mirrorProfileName + "))";
                    break;
                // calculate with GT load fraction
                case "_TF_Electrical_GT_":
                case "_PF_Exportload_":
                case "_PF_Electrical_":
                case "_TF_Electrical_":
                case "_PF_Compressorload_":
                case "_PF_WIload_":
                case "PF_Compressor_Power_Reqd_Design_":
                case "PF_ExportPump_Power_Reqd_Design_":
                case "PF_WI_Power_Reqd_Design_":
                    // Blends a constant share and a profile-scaled share, weighted by the name
                    // _f_600: _f_600*b + (1-_f_600)*b*mirror/MAX(mirror). For instance, with
                    // _f_600 = 0.4 and the mirror at half its peak, the cell is 0.4b + 0.6b*0.5 =
                    // 0.7b.
                    cellFormula = string.Format("IF(MAX({0})=0,0,_f_600*{1}{2}+(1-_f_600)*{3}{4}*INDEX({5},1,{6}${7})", mirrorProfileName, basePrefixName, noComponent, basePrefixName, noComponent, mirrorProfileName, _dataCol1s, _yearRow) + "/MAX(" + mirrorProfileName + "))";
                    break;
                default:
                    // Any prefix not listed above throws, so no cell is written for it.
                    throw new InvalidOperationException("Unknown OPEX base profile : " + basePrefixName);
            }
            SetSpreadFormula(OpexSheet.Cells[row, 6], cellFormula);
            this.OpexSheet.Cells[row, 6].StyleName = "LcNo2dp";
            // FillRange copies the single-cell formula to the right, so its relative column
            // references shift by one column per cell.
            OpexSheet.FillRange(row, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
        }

        /// <summary>
        /// Lists each infrastructure component not ghosted from OPEX with its alias, GUID, CAPEX
        /// and airstrip flag. It then writes a summary row named IN_Airstrip and a block of
        /// microturbine and fuel-gas formulas built from PF and TF names. Inside this method, the
        /// parameter OpexSheet hides the class property of the same name.
        /// </summary>
        private void GetInfrastructureData(SheetView OpexSheet, ref int iRow)
        {
            iRow += 2;
            OpexSheet.Cells[iRow, 0].Text = "Infrastructure";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            iRow++;

            OpexSheet.Cells[iRow, 2].Value = "Number";
            OpexSheet.Cells[iRow, 3].Value = "Alias";
            OpexSheet.Cells[iRow, 4].Value = "GUID";
            OpexSheet.Cells[iRow, 5].Value = "CAPEX";
            OpexSheet.Cells[iRow, 6].Value = "Have Airstrip";

            // Set to true as soon as any listed infrastructure has an airstrip selected, and never
            // set back to false.
            bool bAirstrip = false;

            foreach (QFieldDevComponent comp in _project.Components)
            {
                if (comp.ComponentType == ComponentType.Infrastructure && comp.GhostedOpex == false)
                {
                    // _noInfrastructure is a class field that is not reset here, so names such as
                    // IN_Name_1 follow on from whatever count it already holds.
                    _noInfrastructure++;
                    Infrastructure infrastructure = (Infrastructure)comp;
                    iRow++;
                    OpexSheet.Cells[iRow, 2].Value = _noInfrastructure;
                    OpexSheet.Cells[iRow, 3].Value = infrastructure.Alias;
                    OpexSheet.AddCustomName("IN_Name_" + _noInfrastructure.ToString(), OpexSheet.Cells[iRow, 3].ToString());
                    OpexSheet.Cells[iRow, 3].StyleName = "EdText";
                    OpexSheet.Cells[iRow, 4].Value = infrastructure.ID;
                    string GUIDName = this.GetComponentIdDefinedName("IN", _noInfrastructure);
                    OpexSheet.AddCustomName(GUIDName, OpexSheet.Cells[iRow, 4].ToString());
                    OpexSheet.Cells[iRow, 4].StyleName = "EdText";
                    // The root cost value is cast to double for the cell, and the EdCur style
                    // formats it.
                    double capex = (double)infrastructure.RootCostValue.CostValue;
                    OpexSheet.Cells[iRow, 5].Value = capex;
                    OpexSheet.AddCustomName("IN_TotalCAPEX_" + _noInfrastructure.ToString(), OpexSheet.Cells[iRow, 5].ToString());
                    OpexSheet.Cells[iRow, 5].StyleName = "EdCur";

                    if (!infrastructure.Airstrip.Properties["AirstripSelected"].ToBoolean())
                    {
                        OpexSheet.Cells[iRow, 6].Value = false;
                    }
                    else
                    {
                        OpexSheet.Cells[iRow, 6].Value = true;
                        bAirstrip = true;
                    }
                    OpexSheet.Cells[iRow, 6].StyleName = "EdNo";
                }
            }

            // Summary row with number 0 that carries the airstrip flag for all listed components;
            // with none listed it writes false.
            iRow++;
            OpexSheet.Cells[iRow, 2].Value = 0;
            OpexSheet.Cells[iRow, 3].Value = "Airstrip present";
            OpexSheet.Cells[iRow, 6].Value = bAirstrip;
            OpexSheet.AddCustomName("IN_Airstrip", OpexSheet.Cells[iRow, 6].ToString());
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo";

            //PF & TF loop ... needed to enable calculation of microturbine fraction and fuel gas fraction
            //TF and PF powers
            string PFPowerSum = (_noPF > 0) ? string.Join("+", Enumerable.Range(1, _noPF).Select(i => string.Format("PFPower_{0}", i))) : "0";
            string TFPowerSum = (_noTF > 0) ? string.Join("+", Enumerable.Range(1, _noTF).Select(i => string.Format("TFPower_{0}", i))) : "0";
            //When both drivertype of the PF/TF are microturbines
            string microturbinePFPowerSum = (_noPF > 0) ? string.Join("+", Enumerable.Range(1, _noPF).Select(i => string.Format("IF(PF_DriverType_{0}={1},PFPower_{2},0)", i, 3, i))) : "0";
            string microturbineTFPowerSum = (_noTF > 0) ? string.Join("+", Enumerable.Range(1, _noTF).Select(i => string.Format("IF(TF_DriverType_{0}={1},TFPower_{2},0)", i, 3, i))) : "0";

            //Ralculation of microturbine fraction
            string microtubineFractionFormula =
                @"IF((" + PFPowerSum + "+" + TFPowerSum +
                 @")=0,0,(" + microturbinePFPowerSum + "+" + microturbineTFPowerSum +
                 @")/(" + PFPowerSum + "+" + TFPowerSum + "))";

            // The fraction is driver-type-3 power over all PF and TF power, or 0 when that total
            // is 0. For example, PF powers 4 and 6 with only the first matching give 4/10 = 0.4.
            // The cell is named Microturbine_power_fraction.
            iRow++;
            OpexSheet.Cells[iRow, 2].Text = "Microturbine power fraction";
            OpexSheet.Cells[iRow, 3].StyleName = "LcNo2dp";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], microtubineFractionFormula);
            OpexSheet.AddCustomName("Microturbine_power_fraction", OpexSheet.Cells[iRow, 3].ToString());


            //Calculation of own fuel gas total
            string ownFuelGasTotal = (_noPF > 0) ?
                string.Join("+", Enumerable.Range(1, _noPF).Select(i =>
                string.Format(@"IF(PFPowerGenSource_{0}=1,PFPower_{1},0)
									+IF(PFPowerGenCompSource_{2}=1,PFCompPower_{3},0)
									+IF(PFPowerGenWISource_{4}=1,PFWIPower_{5},0)
									+IF(PFExpPumpsSource_{6}=1,PFExpPumpsPower_{7},0)
									+IF(PFHeatingMediumSource_{8}=1,PFHeatingMediumPower_{9},0)
									+IF(PFSteamGenSource_{10}=1,PFSteamGenDuty_{11},0)", i, i, i, i, i, i, i, i, i, i, i, i)))
                : "0";
            // The own total sums, per PF, each power or duty whose source flag equals 1. The
            // external total below uses flag 0, so a flag with any other value counts in neither.
            iRow++;
            OpexSheet.Cells[iRow, 2].Text = "Own fuel gas total";
            // Stored as a one-based row number for the A1 references in the fraction formulas; the
            // totals get no defined name and are reached only by address.
            int ownFuelGasTotalRow = iRow + 1;
            OpexSheet.Cells[iRow, 3].StyleName = "LcNo2dp";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], ownFuelGasTotal);

            //Calculation of external fuel gas total
            string externalFuelGasTotal = (_noPF > 0) ?
                string.Join("+", Enumerable.Range(1, _noPF).Select(i =>
                string.Format(@"IF(PFPowerGenSource_{0}=0,PFPower_{1},0)
									+IF(PFPowerGenCompSource_{2}=0,PFCompPower_{3},0)
									+IF(PFPowerGenWISource_{4}=0,PFWIPower_{5},0)
									+IF(PFExpPumpsSource_{6}=0,PFExpPumpsPower_{7},0)
									+IF(PFHeatingMediumSource_{8}=0,PFHeatingMediumPower_{9},0)
									+IF(PFSteamGenSource_{10}=0,PFSteamGenDuty_{11},0)", i, i, i, i, i, i, i, i, i, i, i, i)))
                : "0";
            iRow++;
            OpexSheet.Cells[iRow, 2].Text = "External fuel gas total";
            int externalFuelGasTotalRow = iRow + 1;
            OpexSheet.Cells[iRow, 3].StyleName = "LcNo2dp";
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], externalFuelGasTotal);

            // Both totals sit in column 3, so one column letter serves every reference in the two
            // fraction formulas.
            int spreadColumn = 3;
            string fuelGasTotalColumnName = GetColLetter(spreadColumn);

            //Calculation of own fuel gas fraction
            iRow++;
            OpexSheet.Cells[iRow, 2].Text = "Own fuel gas fraction";
            OpexSheet.Cells[iRow, 3].StyleName = "LcNo2dp";
            // Own fraction = own/(own+external), or 0 when both are 0. For example, totals 30 and
            // 10 give 0.75 here and 0.25 in the external fraction below. The two fractions add to
            // 1 whenever the denominator is non-zero.
            string ownFuelGasFraction =
                string.Format(@"IF({0}{1}+{2}{3}=0,0,{4}{5}/({6}{7}+{8}{9}))", fuelGasTotalColumnName, ownFuelGasTotalRow,
                fuelGasTotalColumnName, externalFuelGasTotalRow,
                fuelGasTotalColumnName, ownFuelGasTotalRow,
                fuelGasTotalColumnName, ownFuelGasTotalRow,
                fuelGasTotalColumnName, externalFuelGasTotalRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], ownFuelGasFraction);
            OpexSheet.AddCustomName("Own_fuel_gas_fraction", OpexSheet.Cells[iRow, 3].ToString());

            //Calculation of external fuel gas fraction
            iRow++;
            OpexSheet.Cells[iRow, 2].Text = "External fuel gas fraction";
            OpexSheet.Cells[iRow, 3].StyleName = "LcNo2dp";
            // Same shape as the own fraction, with the external total as the numerator.
            string externalFuelGasFraction =
                string.Format(@"IF({0}{1}+{2}{3}=0,0,{4}{5}/({6}{7}+{8}{9}))", fuelGasTotalColumnName, ownFuelGasTotalRow,
                fuelGasTotalColumnName, externalFuelGasTotalRow,
                fuelGasTotalColumnName, externalFuelGasTotalRow,
                fuelGasTotalColumnName, ownFuelGasTotalRow,
                fuelGasTotalColumnName, externalFuelGasTotalRow);
            SetSpreadFormula(OpexSheet.Cells[iRow, 3], externalFuelGasFraction);
            OpexSheet.AddCustomName("External_fuel_gas_fraction", OpexSheet.Cells[iRow, 3].ToString());
        }

        /// <summary>
        /// Writes a header row, an identity row and eight named parameter rows for each
        /// UserDefinedOnshore that is not ghosted and has OxIncludeOpex set. It then writes a
        /// spacer row and the summed land area, named Udc_Area. Names use the running
        /// _noUserdefinedcomponents index; for example, _UDC_Consumable_Cost_2 belongs to the
        /// second included component.
        /// </summary>
        private void GetUserDefinedComponentData(SheetView OpexSheet, ref int iRow)
        {
            iRow += 2;
            OpexSheet.Cells[iRow, 0].Text = "User defined components";
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";

            double udcTotalLandArea = 0;

            foreach (UserDefinedOnshore userDefinedOnshore in _project.Components.OfType<UserDefinedOnshore>())
            {
                if (userDefinedOnshore.GhostedOpex == false && userDefinedOnshore.OxIncludeOpex)
                {
                    // The header row is repeated above every included component rather than
                    // written once for the block.
                    iRow++;
                    OpexSheet.Cells[iRow, 2].Value = "UDCNumber";
                    OpexSheet.Cells[iRow, 3].Value = "Alias";
                    OpexSheet.Cells[iRow, 4].Value = "GUID";
                    OpexSheet.Cells[iRow, 5].Value = "CAPEX";

                    _noUserdefinedcomponents++;

                    iRow++;
                    OpexSheet.Cells[iRow, 2].Value = _noUserdefinedcomponents;
                    OpexSheet.Cells[iRow, 3].Value = userDefinedOnshore.Alias;
                    OpexSheet.AddCustomName("UDC_Name_" + _noUserdefinedcomponents.ToString(), OpexSheet.Cells[iRow, 3].ToString());
                    OpexSheet.Cells[iRow, 3].StyleName = "EdText";
                    OpexSheet.Cells[iRow, 4].Value = userDefinedOnshore.ID;
                    string GUIDName = this.GetComponentIdDefinedName("UDC", _noUserdefinedcomponents);
                    OpexSheet.AddCustomName(GUIDName, OpexSheet.Cells[iRow, 4].ToString());
                    OpexSheet.Cells[iRow, 4].StyleName = "EdText";
                    double capex = (double)userDefinedOnshore.RootCostValue.CostValue;
                    OpexSheet.Cells[iRow, 5].Value = capex;
                    OpexSheet.AddCustomName("UDC_TotalCAPEX_" + _noUserdefinedcomponents.ToString(), OpexSheet.Cells[iRow, 5].ToString());
                    OpexSheet.Cells[iRow, 5].StyleName = "EdCur";

                    iRow++;
                    OpexSheet.Cells[iRow, 2].Text = "Opex personnel cost";
                    OpexSheet.Cells[iRow, 3].Value = userDefinedOnshore.OxPersonnelCost;
                    OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
                    OpexSheet.AddCustomName("_UDC_Personnel_Cost_" + _noUserdefinedcomponents.ToString(), OpexSheet.Cells[iRow, 3].ToString());

                    iRow++;
                    OpexSheet.Cells[iRow, 2].Text = "Opex inspection and maintainance cost";
                    OpexSheet.Cells[iRow, 3].Value = userDefinedOnshore.OxInspectionAndMaintainanceCost;
                    OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
                    OpexSheet.AddCustomName("_UDC_Inspection_" + _noUserdefinedcomponents.ToString(), OpexSheet.Cells[iRow, 3].ToString());

                    iRow++;
                    OpexSheet.Cells[iRow, 2].Text = "Opex consumable cost";
                    OpexSheet.Cells[iRow, 3].Value = userDefinedOnshore.OxConsumableCost;
                    OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
                    OpexSheet.AddCustomName("_UDC_Consumable_Cost_" + _noUserdefinedcomponents.ToString(), OpexSheet.Cells[iRow, 3].ToString());

                    iRow++;
                    OpexSheet.Cells[iRow, 2].Text = "Opex logistics and vehicles cost";
                    OpexSheet.Cells[iRow, 3].Value = userDefinedOnshore.OxLogisticsAndVehiclesCost;
                    OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
                    OpexSheet.AddCustomName("_UDC_Logistics_Vehicles_Cost_" + _noUserdefinedcomponents.ToString(), OpexSheet.Cells[iRow, 3].ToString());

                    iRow++;
                    OpexSheet.Cells[iRow, 2].Text = "Field/project cost";
                    OpexSheet.Cells[iRow, 3].Value = userDefinedOnshore.OxFieldProjectCost;
                    OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
                    OpexSheet.AddCustomName("_UDC_Field_Project_Cost_" + _noUserdefinedcomponents.ToString(), OpexSheet.Cells[iRow, 3].ToString());

                    iRow++;
                    OpexSheet.Cells[iRow, 2].Text = "Opex include insurance cost";
                    OpexSheet.Cells[iRow, 3].Value = userDefinedOnshore.OxIncludeInsuranceCost;
                    OpexSheet.Cells[iRow, 3].StyleName = "EYesNoCheck";
                    OpexSheet.AddCustomName("_UDC_Include_Insurance_Cost_" + _noUserdefinedcomponents.ToString(), OpexSheet.Cells[iRow, 3].ToString());
                    // _noUDCIncludeInsurance counts only the components with insurance included;
                    // like the component index, it is a class field that is not reset here.
                    if (userDefinedOnshore.OxIncludeInsuranceCost)
                    {
                        _noUDCIncludeInsurance++;
                    }

                    // Land area is added up but not written per component; only the total appears
                    // after the loop.
                    udcTotalLandArea += userDefinedOnshore.OxLandArea_m2;

                    iRow++;
                    OpexSheet.Cells[iRow, 2].Text = "Wellpad workover interval";
                    OpexSheet.Cells[iRow, 3].Value = userDefinedOnshore.OxWorkoverInterval;
                    OpexSheet.Cells[iRow, 3].StyleName = "EdInterval";
                    OpexSheet.AddCustomName("_UDC_Well_Workover_Interval_" + _noUserdefinedcomponents.ToString(), OpexSheet.Cells[iRow, 3].ToString());

                    iRow++;
                    OpexSheet.Cells[iRow, 2].Text = "Well Maintainance cost";
                    OpexSheet.Cells[iRow, 3].Value = userDefinedOnshore.OxWellWorkoverCost;
                    OpexSheet.Cells[iRow, 3].StyleName = "EdNo2dp";
                    OpexSheet.AddCustomName("_UDC_Well_Workover_Cost_" + _noUserdefinedcomponents.ToString(), OpexSheet.Cells[iRow, 3].ToString());
                }
            }

            // A row 7 high separates the component rows from the total; with no included
            // components, the total is still written as 0.
            iRow++;
            OpexSheet.Rows[iRow].Height = 7;
            iRow++;
            OpexSheet.Cells[iRow, 2].Text = "Total land area";
            OpexSheet.Cells[iRow, 3].Value = udcTotalLandArea;
            OpexSheet.Cells[iRow, 3].StyleName = "EdNo0dp";
            OpexSheet.Cells[iRow, 4].Text = "m2";
            OpexSheet.AddCustomName("Udc_Area", OpexSheet.Cells[iRow, 3].ToString());
        }

    }
}
