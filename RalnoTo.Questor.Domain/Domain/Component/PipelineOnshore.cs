/*
 * Computes cost metrics, flow-type classifications, scrap values, link rules, schedule activities
 * and sub-components for an onshore pipeline. Almost every value is read from or written to the
 * technical property set _qPropTE, the pipeline's sections found through SubProject, or the first
 * entries of the incoming and outgoing neighbour lists. Many members hand off to PipeSize,
 * SchedulingTimes and the cost databases and convert units on the way. The schedule activities are
 * built in order, and each later one links back to an activity already in the dictionary. Changing
 * the flow type clears the sub-project, resets properties and puts back any slug catchers.
 */
using System;
using System.Linq;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Onshore;

namespace RalnoTo.Questor.Domain.Component
{
    public partial class PipelineOnshore : QFieldDevComponent, IQTechnicalEngine, IQCostEngine, IContainerComponent, IComponentPipeline, IScheduleComponent, Licensing.ILicensedComponent, IComponentExport, IRecalculable, IQDecommDefaultCostEngine, IVersionCompatibilityMissingQValue, Metrics.IComponentMetricsSectionProvider, ISubComponentCostSheetHost, IGasTurbineCount, ICompressorCount
    {
        /// <summary>
        /// Builds the metrics section under the component alias with two items: cost per
        /// length·diameter summed over the sections, and cost per BOE/day of design throughput.
        /// Each item falls back to 0 when its denominator is zero, so an empty or zero-length
        /// pipeline yields zeros and never throws.
        /// </summary>
        internal Metrics.MetricsSection GetMetrics(Metrics.ComponentMetricsSectionArgs args)
        {
            var metrics = new Metrics.MetricsSection(Alias);
            // Section lengths are read in the default unit of the pipeline-length category, so the
            // metric's label and unit text match the numbers summed below.
            QUnit lengthUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.PipelineLength).DefaultQUnit;
            string lengthUnitName = lengthUnit.Name;
            string lengthUnitAbbr = lengthUnit.Abbr;
            QUnitID lengthUnitID = lengthUnit.ID;
            // This unit comes from the nominal metric pipe diameter category, and its name and
            // abbreviation label the diameter part of the first metric.
            QUnit moneyUnit = CoreUnitDatabase.QUnitDatabase.GetQUnitCategory(QUnitCategoryID.QVT_NominalMetricPipeDiameter).DefaultQUnit;
            string moneyName = moneyUnit.Name;
            string moneyAbbr = moneyUnit.Abbr;

            // The root cost value is the total for the whole pipeline. Both metrics divide this
            // same figure.
            double totalCost = (double)((IQCostEngine)this).RootCostValue.CostValue;
            
            // Example: sections of 10 km × 200 and 5 km × 300 add up to 2000 + 1500 = 3500. A
            // total cost of 7,000,000 then gives 2000 per km·diameter unit.
            double sumLengthTimesDiam = 0;
            foreach (PipelineOnshoreSection sec in GetSections())
            {
                double lengthForUnit = sec.Length(lengthUnitID);
                double diameter = sec.NominalDiameter;
                sumLengthTimesDiam += (lengthForUnit * diameter);
            }

            double costPerLengthDiameter = 0.0;
            // With no sections, or only zero-length or zero-diameter sections, the sum stays 0 and
            // the metric is reported as 0 instead of dividing by zero.
            if(sumLengthTimesDiam != 0) { costPerLengthDiameter = totalCost / sumLengthTimesDiam; }

            var item1 = new Metrics.MetricsItem("CostPerLengthDiameter", $"Cost/{lengthUnitName} length.{moneyName} diameter", costPerLengthDiameter, $"{args.CurrencySymbol}/{lengthUnitAbbr}.{moneyAbbr}", "Total cost / sum of the length times diameter for each section");
            metrics.AddMetricsItem(item1);

            // now Cost/BOE/day
            double liquidBOEpDay = 0.0;
            // Design liquid flow is read in the hydrocarbon-liquid volume-flow unit, and the BOE
            // factors in args are applied to it directly.
            double hydrocarbonLiquidFlowDesign = _qPropTE["HCLiquidFlow"].ToDouble(QUnitID.HydrocarbonLiquidVolumeFlowRate);
            Domain.Component.PipeSize.FlowType flowType = (Domain.Component.PipeSize.FlowType)((IComponentPipeline)this).FlowType();

            // The flow type picks the BOE factor for the liquid. Types not listed, such as
            // gas-only or water flows, add no liquid BOE.
            switch (flowType)
            {
                case Component.PipeSize.FlowType.OilOnly:
                case Component.PipeSize.FlowType.MultiphaseFlow:
                case Component.PipeSize.FlowType.CondensatePipeline:
                case Component.PipeSize.FlowType.LiquidMixture:
                    // For the four oil-like flow types, the field type in args decides between the
                    // oil factor and the condensate factor.
                    if (args.OilField == true)
                    {
                        liquidBOEpDay = hydrocarbonLiquidFlowDesign * args.BoeOil;
                    }
                    else
                    {
                        liquidBOEpDay = hydrocarbonLiquidFlowDesign * args.BoeCondensate;
                    }
                    break;
                // NGL lines always use the condensate factor, whatever the field type.
                case Component.PipeSize.FlowType.NGLPipeline:
                    liquidBOEpDay = hydrocarbonLiquidFlowDesign * args.BoeCondensate;
                    break;
                default: break;
            }

            // Gas flow in the GasFlowMass unit is scaled by 1000 before the gas BOE factor is
            // applied. Example: a flow of 2 with BoeGas 0.17 gives 2 × 1000 × 0.17 = 340 BOE/day.
            double gasFlowMMscfd = _qPropTE["GasFlow"].ToDouble(QUnitID.GasFlowMass) * 1000 * args.BoeGas;
            double totalBoePerDay = (liquidBOEpDay + gasFlowMMscfd);
            // The variable is reset and reused to hold cost per BOE/day for the second item. A
            // zero total throughput leaves it at 0.
            costPerLengthDiameter = 0;
            if(totalBoePerDay != 0) { costPerLengthDiameter = totalCost / totalBoePerDay; }
            var item2 = new Metrics.MetricsItem("CostPerBoeFlow", "Cost/BOE/day hydrocarbon throughput", costPerLengthDiameter, $"{args.CurrencySymbol}/BOE/day", "Total cost / total design oil and gas throughput in BOE/day");
            metrics.AddMetricsItem(item2);

            return metrics;
        }

        /// <summary>
        /// Turns a 1-based index into a letter label: 1–26 give A–Z, and larger values give two
        /// letters. For example, 27 gives remainder 1 and prefix (27−1)/26 = 1, so "AA". 52 gives
        /// remainder 0, which becomes 26, so "AZ". 53 gives "BA". The valid range is 1 to 702
        /// ("ZZ"). Zero, negative values or values above 702 index outside the array and throw.
        /// </summary>
        public static string GetAlphaID(int index)
        {
            string[] letters = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
            string alphaID = "";
            if (index > 26)
            {
                int remainder = index % 26;
                // A multiple of 26 must end in Z, so a remainder of 0 is mapped to 26 instead of
                // indexing the letter before A.
                if (remainder == 0)
                {
                    remainder = 26;
                }
                // Subtracting 1 before dividing keeps exact multiples of 26 on the same prefix: 52
                // gives 51/26 = 1 ("A"), not 2.
                int prefixIndex = (index - 1) / 26;
                alphaID = letters[prefixIndex - 1];
                alphaID += letters[remainder - 1];
            }
            else
            {
                alphaID = letters[index - 1];
            }
            return alphaID;
        }

        /// <summary>
        /// Upper limit on the section count. AbortCalculationIfNumberOfSectionsInvalid rejects any
        /// count above it.
        /// </summary>
        public static int MaximumNumberOfPipelineSections
        {
            get { return 30; }
        }

        public IPipelineOnshoreAdapter Adapter { get; }

        /// <summary>
        /// A new list is built on each read from the current material property, so it follows
        /// material changes without caching.
        /// </summary>
        public PipeSize.DiameterList DiameterList
        {
            get { return PipeSize.DiameterHandler.CreateDiameterList(_qPropTE["Material"]); }
        }

        /// <summary>
        /// The flow type is stored as an integer property and cast to the enum on every read. Most
        /// classification members below go through this getter.
        /// </summary>
        public PipeSize.FlowType Flow
        {
            get { return (PipeSize.FlowType)_qPropTE["FlowType"].ToInt(); }
        }

        public string FlowDirection
        {
            get { return _qPropTE.Items("FlowDirection").ToString(); }
            set { _qPropTE.Items("FlowDirection").Parse(value); }
        }

        /// <summary>
        /// The pipeline uses only the first incoming neighbour. It returns null when nothing is
        /// linked in.
        /// </summary>
        public QFieldDevComponent InBoundComponent
        {
            get
            {
                if (_inNeighbourComponents.Count > 0)
                {
                    return _inNeighbourComponents[0];
                }
                return null;
            }
        }

        /// <summary>
        /// As with the inbound side, only the first outgoing neighbour counts, and null means no
        /// outgoing link.
        /// </summary>
        public QFieldDevComponent OutBoundComponent
        {
            get
            {
                if (_outNeighbourComponents.Count > 0)
                {
                    return _outNeighbourComponents[0];
                }
                return null;
            }
        }

        /// <summary>
        /// Write-only. The text is parsed into the "From" property.
        /// </summary>
        public string ComponentFrom
        {
            set { _qPropTE["From"].Parse(value); }
        }

        public string ComponentTo
        {
            set { _qPropTE["To"].Parse(value); }
        }

        public bool IsMultiphase
        {
            get { return Flow == PipeSize.FlowType.MultiphaseFlow; }
        }

        /// <summary>
        /// True only for the gas injection and water injection flow types.
        /// </summary>
        public bool IsInjection
        {
            get
            {
                PipeSize.FlowType flowType = Flow;
                return flowType == PipeSize.FlowType.GasInjection || flowType == PipeSize.FlowType.WaterInjection;
            }
        }

        /// <summary>
        /// Fixed liquid flow types return true. A user-defined flow counts as all-liquid only when
        /// its design gas flow is exactly zero. Every other type, including multiphase, returns
        /// false.
        /// </summary>
        public bool IsAllLiquid
        {
            get
            {
                PipeSize.FlowType flowType = Flow;
                switch (flowType)
                {
                    case PipeSize.FlowType.OilOnly:
                    case PipeSize.FlowType.CondensateOnly:
                    case PipeSize.FlowType.NGLPipeline:
                    case PipeSize.FlowType.RefinedProducts:
                    case PipeSize.FlowType.LiquidMixture:
                    case PipeSize.FlowType.ProducedWater:
                    case PipeSize.FlowType.WaterInjection:
                    case PipeSize.FlowType.Gasoline:
                    case PipeSize.FlowType.LPG:
                        return true;
                    case PipeSize.FlowType.UserDefined:
                        return _qPropTE["GasFlow"].ToDouble(QUnitID.GasFlowMass) == 0d;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Dry, sales and injection gas return true. A user-defined flow counts only when
        /// hydrocarbon liquid plus water flow, both in m3/d, add up to exactly zero.
        /// </summary>
        public bool IsAllGas
        {
            get
            {
                PipeSize.FlowType flowType = Flow;
                switch (flowType)
                {
                    case PipeSize.FlowType.DryGas:
                    case PipeSize.FlowType.SalesGas:
                    case PipeSize.FlowType.GasInjection:
                        return true;
                    case PipeSize.FlowType.UserDefined:
                        return _qPropTE["HCLiquidFlow"].ToDouble(QUnitID.m3pd) + _qPropTE["WaterFlow"].ToDouble(QUnitID.m3pd) == 0d;
                    default:
                        return false;
                }
            }
        }

        public bool IsHCLiquidType()
        {
            return PipeSize.PipelineSizing.IsHCLiquidType(Flow);
        }

        /// <summary>
        /// True for liquid mixture, water injection and produced water. IsInsulationRequired uses
        /// it for its freezing check.
        /// </summary>
        private bool IsNonMultiphaseWaterContent
        {
            get
            {
                bool hasWaterContent = false;
                PipeSize.FlowType flowType = Flow;
                if (flowType == PipeSize.FlowType.LiquidMixture || flowType == PipeSize.FlowType.WaterInjection || flowType == PipeSize.FlowType.ProducedWater)
                {
                    hasWaterContent = true;
                }
                return hasWaterContent;
            }
        }

        public bool IsWaterEditable()
        {
            return PipeSize.PipelineSizing.IsWaterEditable(Flow);
        }

        public bool IsGasType()
        {
            return PipeSize.PipelineSizing.IsGasType(Flow);
        }

        /// <summary>
        /// Write-only flag stored in a field for use elsewhere in the class.
        /// </summary>
        public bool ReturningFromSections
        {
            set { _ReturningFromSections = value; }
        }

        public bool UnlockingFromSectionControl
        {
            set { _UnlockingFromSectionControl = value; }
        }

        /// <summary>
        /// True when the section count is zero, negative or above MaximumNumberOfPipelineSections.
        /// For example, 31 sections abort and 30 are accepted.
        /// </summary>
        private bool AbortCalculationIfNumberOfSectionsInvalid
        {
            get
            {
                int numberOfSections = _qPropTE["PipelineSections"].ToInt();
                if (numberOfSections <= 0 || numberOfSections > MaximumNumberOfPipelineSections)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Reads the terrain at the start of the first section. LastTerrain reads the end of the
        /// last section.
        /// </summary>
        private TerrainType FirstTerrain
        {
            get { return GetFirstSection().FirstTerrainType; }
        }

        private TerrainType LastTerrain
        {
            get { return GetLastSection().LastTerrainType; }
        }

        public ICompDecommValuesAdapter DecommAdapter
        {
            get { return _DecommAdapter; }
            set { _DecommAdapter = value; }
        }

        /// <summary>
        /// Converts the nominal steel diameter to its actual outer diameter in inches. It then
        /// passes that, the wall and cladding thickness in inches, the length in km and the
        /// material to the weight calculation, giving the steel weight for scrap.
        /// </summary>
        public double ScrapSteelWeightTe()
        {
            double outerDiameterInch = PipeSize.PipelineSizing.GetActualODFromNominal(PipeSize.DiameterHandler.GetNominalSteelDiameterInches(_qPropTE["Diameter"]), QUnitID.inch);
            double wallThicknessInch = _qPropTE.Items("WallThickness").ToDouble(QUnitID.inch);
            double claddingThicknessInch = _qPropTE.Items("CladdingThickness").ToDouble(QUnitID.inch);
            double lengthKm = _qPropTE.Items("Length").ToDouble(QUnitID.km);
            PipeSize.Material material = (PipeSize.Material)_qPropTE["Material"].ToInt();
            return PipeSize.Weight.Calculate(outerDiameterInch, wallThicknessInch, claddingThicknessInch, lengthKm, false, material);
        }

        /// <summary>
        /// Maps the pipeline material to a scrap rate item and reads it from the onshore cost
        /// database in dollars per tonne. All listed API 5L grades and any unlisted material use
        /// the carbon-steel rate. Duplex uses the stainless rate, and titanium has its own rate.
        /// </summary>
        public double ScrapMaterialUnitRate_te
        {
            get
            {
                PipeSize.Material material = PipelineMaterial;
                DataItem scrapRateItem;
                switch (material)
                {
                    case PipeSize.Material.APISpec5L_X42:
                    case PipeSize.Material.APISpec5L_X52:
                    case PipeSize.Material.APISpec5L_X60:
                    case PipeSize.Material.APISpec5L_X65:
                    case PipeSize.Material.APISpec5L_X70:
                    case PipeSize.Material.APISpec5L_X80:
                    case PipeSize.Material.APIGrade5L_NACE_X52:
                    case PipeSize.Material.APIGrade5L_NACE_X60:
                        scrapRateItem = DataItem.ScrapValueCarbonSteel;
                        break;
                    case PipeSize.Material.Duplex:
                        scrapRateItem = DataItem.ScrapValueStainlessSteel;
                        break;
                    case PipeSize.Material.Titanium:
                        scrapRateItem = DataItem.ScrapValueTitanium;
                        break;
                    default:
                        scrapRateItem = DataItem.ScrapValueCarbonSteel;
                        break;
                }
                return CostOnshoreDatabase.GetItem(scrapRateItem, QUnitID.dolperte);
            }
        }

        public PipeSize.Material PipelineMaterial
        {
            get { return (PipeSize.Material)_qPropTE["Material"].ToInt(); }
        }

        internal double CladdingThicknessMm
        {
            get { return PipeSize.MaterialProperties.GetCladdingThicknessMm(PipelineMaterial); }
        }

        internal double CorrosionAllowanceMm
        {
            get { return _qPropTE["CorrosionAllowance"].ToDouble(QUnitID.mm); }
        }

        internal bool IsCathodicProtectionRequired
        {
            get { return _qPropTE["CathodicProtection"].ToBoolean(); }
        }

        internal bool IsPipelineElevated
        {
            get { return _qPropTE["ElevatePipeline"].ToBoolean(); }
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so the result is true when insulation is requested
        /// explicitly, or when the flow carries water and the minimum ambient air temperature is
        /// below 2 °C. For example, produced water at 0 °C needs insulation even with the flag off.
        /// </summary>
        internal bool IsInsulationRequired
        {
            get
            {
                double minAmbientAirTemperature = Adapter.MinAmbientAirTemperature_degC;
                if (_qPropTE["InsulatePipeline"].ToBoolean() || IsNonMultiphaseWaterContent && minAmbientAirTemperature < 2d)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Read from the project profile rather than the component, so it is shared by all
        /// components of the project.
        /// </summary>
        internal double FlowDesignFactor { get { return _projectProfile.Properties["FlowFactor"].ToDouble(QUnitID.Dimensionless); } }

        /// <summary>
        /// True when at least one section has some length below ground. It is false for an empty
        /// section list.
        /// </summary>
        private bool IsAnySectionBuried
        {
            get { return GetSections().Any(s => s.BelowGroundLengthKm > 0d); }
        }

        /// <summary>
        /// numberOfSpreads starts at 1 and is passed by reference to the pipeline duration
        /// calculation. The result is true when booster station construction takes longer than that
        /// pipeline duration.
        /// </summary>
        private bool IsOneSpreadSufficient
        {
            get
            {
                double numberOfSpreads = 1d;
                double pipelineDurationDays = SchedulingTimes.ConstructionDurationDaysPipeline(this, true, ref numberOfSpreads);
                return SchedulingTimes.ConstructionDurationDaysBoosterStations(this) > pipelineDurationDays;
            }
        }

        /// <summary>
        /// True when any of the five terrain types is set to more than one rig.
        /// </summary>
        private bool IsAnyTerrainMultipleSpread
        {
            get
            {
                int grasslandRigs = _qPropTE["GrasslandDesertUrbanNumberOfRigs"].ToInt();
                int swampRigs = _qPropTE["SwampNumberOfRigs"].ToInt();
                int jungleRigs = _qPropTE["JungleNumberOfRigs"].ToInt();
                int mountainsRigs = _qPropTE["MountainsNumberOfRigs"].ToInt();
                int arcticRigs = _qPropTE["ArcticNumberOfRigs"].ToInt();
                return grasslandRigs > 1 || swampRigs > 1 || jungleRigs > 1 || mountainsRigs > 1 || arcticRigs > 1;
            }
        }

        /// <summary>
        /// A proxy name that resolves to a station with a function reducer is mapped to the
        /// parent's cost value named "EQ_Station_" plus the station name, so station "S1" gives
        /// "EQ_Station_S1". Any other name, or one that is not a station, falls through to the base
        /// lookup.
        /// </summary>
        protected override QCostValue ReturnQCostValueByProxyName(QCostValue parentCostValue, string proxyName)
        {
            PipelineOnshoreStation station = SubProject.FindComponentByName(proxyName) as PipelineOnshoreStation;
            if (station != null && station.HasFunctionReducer)
            {
                string costValueName = "EQ_Station_" + station.Name;
                return parentCostValue.ReturnQCostValue(costValueName);
            }
            return base.ReturnQCostValueByProxyName(parentCostValue, proxyName);
        }

        #region template stuff

        #region Overrides

        /// <summary>
        /// Checks/Fixes special cases, this is called before All Calculations are performed.
        /// </summary>
        /// <returns>True if any calculation should be redone</returns>
        public override bool CheckSpecialCases()
        {
            //No special cases for Pipeline Onshore.
            return false;
        }

        /// <summary>
        /// This function should be implemented in all implementing component models
        /// as it will be called from all places where components link to each other.
        /// It is up to the implementing component model to verify the validity of the link
        /// using the passed component and the LinkDirection.
        /// </summary>
        /// <param name="component">The component that links to this</param>
        /// <param name="direction">The direction of the link</param>
        /// <returns>True if the link is valid</returns>
        protected override bool ValidateLink(QFieldDevComponent component, LinkDirection direction)
        {

            // Links are rejected by default. Only the two guarded blocks below can accept one.
            bool acceptLink = false;

            // An outgoing link is accepted only while no outgoing neighbour exists yet, so the
            // pipeline accepts at most one downstream component. Types not listed are refused.
            if (_outNeighbourComponents.Count == 0 && direction == LinkDirection.Outgoing)
            {
                switch (component.ComponentType)
                {
                    case ComponentType.GasProcessing:
                    case ComponentType.GasTreating:
                    case ComponentType.OilProcessing:
                    case ComponentType.LNG:
                    case ComponentType.NaturalGasLiquids:
                    case ComponentType.OilRefining:
                    case ComponentType.OilExport:
                    case ComponentType.ProductExport:
                    case ComponentType.WaterInjection:
                    case ComponentType.PipelineOnshore:
                    case ComponentType.ProductionFacility:
                    case ComponentType.Terminal:
                    case ComponentType.SourceOnshore:
                    case ComponentType.SinkOnshore:
                    case ComponentType.UserDefinedOnshore:
                    case ComponentType.LngRegasOnshore:
                    case ComponentType.LngLiquefactionOnshore:
                    case ComponentType.Landfall:
                        acceptLink = true;
                        break;
                }
            }

            // The incoming side allows the same component types and the same one-neighbour rule as
            // the outgoing side.
            if (_inNeighbourComponents.Count == 0 && direction == LinkDirection.Incoming)
            {
                switch (component.ComponentType)
                {
                    case ComponentType.GasProcessing:
                    case ComponentType.GasTreating:
                    case ComponentType.OilProcessing:
                    case ComponentType.LNG:
                    case ComponentType.NaturalGasLiquids:
                    case ComponentType.OilRefining:
                    case ComponentType.OilExport:
                    case ComponentType.ProductExport:
                    case ComponentType.WaterInjection:
                    case ComponentType.PipelineOnshore:
                    case ComponentType.ProductionFacility:
                    case ComponentType.Terminal:
                    case ComponentType.SourceOnshore:
                    case ComponentType.SinkOnshore:
                    case ComponentType.UserDefinedOnshore:
                    case ComponentType.LngRegasOnshore:
                    case ComponentType.LngLiquefactionOnshore:
                    case ComponentType.Landfall:
                        acceptLink = true;
                        break;
                }
            }

            return acceptLink;
        }

        #endregion

        #endregion

        /// <summary>
        /// Exposes the flow enum as an integer through the interface. GetMetrics casts it back.
        /// </summary>
        int IComponentPipeline.FlowType()
        {
            return (int)Flow;
        }

        double IComponentPipeline.FlowHCLiquidm3pers()
        {
            return ((IQTechnicalEngine)this).Properties.Items("HCLiquidFlow").ToDouble(QUnitID.m3pers);
        }

        double IComponentPipeline.FlowWaterm3pers()
        {
            return ((IQTechnicalEngine)this).Properties.Items("WaterFlow").ToDouble(QUnitID.m3pers);
        }

        double IComponentPipeline.FlowGasMMscfd()
        {
            return ((IQTechnicalEngine)this).Properties.Items("GasFlow").ToDouble(QUnitID.GasFlowMass);
        }

        double IComponentPipeline.DiameterOuterInch()
        {
            return ((IQTechnicalEngine)this).Properties.Items("StandardOD").ToDouble(QUnitID.inch);
        }

        /// <summary>
        /// Starts from the component's own diameter in the default unit and keeps the largest
        /// section nominal diameter. For example, own 12 with sections 10 and 16 gives 16. With no
        /// sections the component value is returned.
        /// </summary>
        double IComponentPipeline.DiameterNominal()
        {
            double nominalDiameter = PipeSize.DiameterHandler.GetDiameterInDefaultUnit(_qPropTE["Diameter"], _qPropTE["Material"]);
            return SubProject.SubComponents.OfType<PipelineOnshoreSection>()
                .Aggregate(nominalDiameter, (current, pipelineOnshoreSection) => Math.Max(pipelineOnshoreSection.NominalDiameter, current));
        }

        double IComponentPipeline.PressureOutBara()
        {
            return ((IQTechnicalEngine)this).Properties.Items("PressureOut").ToDouble(QUnitID.bara);
        }

        double IComponentPipeline.TemperatureOut_degC
        {
            get { return _qPropTE["PipelineTemperature"].ToDouble(QUnitID.degC); }
        }

        double IComponentPipeline.LengthKm()
        {
            return ((IQTechnicalEngine)this).Properties.Items("Length").ToDouble(QUnitID.km);
        }

        /// <summary>
        /// CalculateMaterial runs first, so the returned material reflects the current inputs
        /// rather than a stale property value.
        /// </summary>
        int IComponentPipeline.Material()
        {
            CalculateMaterial();
            return ((IQTechnicalEngine)this).Properties.Items("Material").ToInt();
        }

        void IComponentPipeline.HarmonizeProductExportPipelineAndDownstreamPipelineMaterial()
        {
            HarmonizeProductExportPipelineInputs(true);
        }

        /// <summary>
        /// Same result as InBoundComponent: the first incoming neighbour, or null when none is
        /// linked.
        /// </summary>
        QFieldDevComponent IComponentPipeline.ComponentIn()
        {
            if (_inNeighbourComponents.Count == 0)
            {
                return null;
            }
            return _inNeighbourComponents[0];
        }

        QFieldDevComponent IComponentPipeline.ComponentOut()
        {
            if (_outNeighbourComponents.Count == 0)
            {
                return null;
            }
            return _outNeighbourComponents[0];
        }

        /// <summary>
        /// Only a real change of flow type resets the pipeline. Flow locks are released so new
        /// defaults can be applied. Slug catchers are looked up before the sub-project is cleared,
        /// then added back, so they outlive the reset while sections and stations are dropped.
        /// </summary>
        void IComponentPipeline.SetFlowType(int newFlowType)
        {
            if (newFlowType != (int)Flow)
            {
                _qPropTE["HCLiquidFlow"].IsLocked = false;
                _qPropTE["GasFlow"].IsLocked = false;
                _qPropTE["WaterFlow"].IsLocked = false;
                QFieldDevComponent inletSlugCatcher = SubProject.FindComponentByName(INLET_SLUG_CATCHER);
                QFieldDevComponent outletSlugCatcher = SubProject.FindComponentByName(OUTLET_SLUG_CATCHER);
                ((QProject)SubProject).Clear();
                // The new type is stored before ResetProperties runs, so the reset runs with the
                // new flow type already in place.
                _qPropTE.Items("FlowType").Parse(newFlowType);
                ResetProperties();
                if (inletSlugCatcher != null)
                {
                    ((QProject)SubProject).AddComponent(inletSlugCatcher);
                }
                if (outletSlugCatcher != null)
                {
                    ((QProject)SubProject).AddComponent(outletSlugCatcher);
                }
                // These default-pressure items may not exist for every configuration, so each one
                // is checked before it is unlocked.
                if (_qPropTE.ItemExists("DefaultPressureLocked"))
                {
                    _qPropTE["DefaultPressureLocked"].IsLocked = false;
                }
                if (_qPropTE.ItemExists("DefaultInletPressure"))
                {
                    _qPropTE["DefaultInletPressure"].IsLocked = false;
                }
                if (_qPropTE.ItemExists("DefaultOutletPressure"))
                {
                    _qPropTE["DefaultOutletPressure"].IsLocked = false;
                }
                // The section count is unlocked before the default is parsed, so the new default
                // can be written.
                _qPropTE["PipelineSections"].IsLocked = false;
                ParseDefaultNumberOfPipelineSections();
            }
            // Alias and liquid-flow naming are refreshed on every call, even when the flow type is
            // unchanged.
            UpdateDefaultAliasFlowType();
            SetHCLiquidFlowNameOnType();
        }

        /// <summary>
        /// Project management is added first with start day 0, and each later activity links to one
        /// already in the dictionary. The order design, procurement, construction therefore
        /// matters. An activity can only link to entries added before it, and a failed lookup falls
        /// back to project management.
        /// </summary>
        ScheduleActivitiesDictionary IScheduleComponent.ScheduleActivities()
        {
            var activities = new ScheduleActivitiesDictionary();
            var projectManagement = new ScheduleActivity(this, SchedulingActivityCode.ProjectManagement);
            projectManagement.StartDay = 0d;
            activities.Add(SchedulingActivityCode.ProjectManagement, projectManagement);
            ScheduleActivity design = CreateNewActivity(SchedulingActivityCode.Design, activities);
            activities.Add(SchedulingActivityCode.Design, design);
            ScheduleActivity procurement = CreateNewActivity(SchedulingActivityCode.Procurement, activities);
            activities.Add(SchedulingActivityCode.Procurement, procurement);
            ScheduleActivity construction = CreateNewActivity(SchedulingActivityCode.Construction, activities);
            activities.Add(SchedulingActivityCode.Construction, construction);
            return activities;
        }

        private ScheduleActivity CreateNewActivity(SchedulingActivityCode activityCode, ScheduleActivitiesDictionary activities)
        {
            return new ScheduleActivity(this, activityCode)
            {
                Duration = SchedulingGetDuration(activityCode),
                LinkedToActivity = CreateNewScheduleActivityLink(activityCode, activities)
            };
        }

        /// <summary>
        /// Duration comes from SchedulingTimes, and the link's lag, type and target activity are
        /// looked up separately for the given activity code.
        /// </summary>
        private ScheduleActivityLink CreateNewScheduleActivityLink(SchedulingActivityCode activityCode, ScheduleActivitiesDictionary activities)
        {
            double lag = SchedulingGetLag(activityCode);
            ScheduleActivityLinkType linkType = GetScheduleActivityLinkType(activityCode);
            ScheduleActivity linkedActivity = GetScheduleActivityToLinkTo(activityCode, activities);
            return new ScheduleActivityLink(linkedActivity, linkedActivity.ThisActivity, linkType, lag);
        }

        /// <summary>
        /// The schedule link table gives a boolean per activity name. True keeps finish-to-start,
        /// and false switches to start-to-start.
        /// </summary>
        private ScheduleActivityLinkType GetScheduleActivityLinkType(SchedulingActivityCode activityCode)
        {
            ScheduleActivityLinkType linkType = ScheduleActivityLinkType.FinishToStart;
            string activityName = SchedulingActivityCodeDatabase.Match(activityCode);
            if (TechnicalGlobalDatabase.GetItemAsBooleanFromTable<int>(DataItem.ScheduleActivityLinks, activityName, 503000, 503020))
            {
                linkType = ScheduleActivityLinkType.FinishToStart;
            }
            else
            {
                linkType = ScheduleActivityLinkType.StartToStart;
            }
            return linkType;
        }

        /// <summary>
        /// The name of the activity to link to is read from the schedule link table and matched
        /// back to a code. If the lookup or the match throws, or the target is not yet in the
        /// dictionary, the link goes to project management instead.
        /// </summary>
        private ScheduleActivity GetScheduleActivityToLinkTo(SchedulingActivityCode activityCode, ScheduleActivitiesDictionary activities)
        {
            SchedulingActivityCode linkedActivityCode;
            string activityName = SchedulingActivityCodeDatabase.Match(activityCode);
            try
            {
                linkedActivityCode = SchedulingActivityCodeDatabase.Match(TechnicalGlobalDatabase.GetItemTextFromTable<int>(DataItem.ScheduleActivityLinks, activityName, 503000, 503010));
                return activities.GetItem(linkedActivityCode);
            }
            catch (Exception)
            {
                return activities.GetItem(SchedulingActivityCode.ProjectManagement);
            }
        }

        private double SchedulingGetDuration(SchedulingActivityCode activityCode)
        {
            return SchedulingTimes.GetDuration(this, activityCode);
        }

        private double SchedulingGetLag(SchedulingActivityCode activityCode)
        {
            return SchedulingTimes.GetLag(this, activityCode);
        }

        ComponentType IScheduleComponent.ComponentType()
        {
            return ComponentType;
        }

        string IScheduleComponent.ComponentName()
        {
            return Alias;
        }

        PhaseTypes IScheduleComponent.SchedulePhaseType()
        {
            return PhaseTypes.Pipeline;
        }

        /// <summary>
        /// Design, project management and construction each read their matching named cost.
        /// Procurement is the sum of the Equipment and Materials costs. Any other code leaves
        /// costName empty and returns 0.
        /// </summary>
        double IScheduleComponent.ActivityBareCost(SchedulingActivityCode activityCode)
        {
            double cost = 0d;
            string costName = "";
            switch (activityCode)
            {
                case SchedulingActivityCode.Design:
                    costName = "Design";
                    break;
                case SchedulingActivityCode.ProjectManagement:
                    costName = "ProjMan";
                    break;
                case SchedulingActivityCode.Procurement:
                    double equipmentCost = ((IQCostEngine)this).RootCostValue.ExtractCost("Equipment");
                    double materialsCost = ((IQCostEngine)this).RootCostValue.ExtractCost("Materials");
                    cost = equipmentCost + materialsCost;
                    break;
                case SchedulingActivityCode.Construction:
                    costName = "Construction";
                    break;
                default:
                    costName = "";
                    break;
            }
            if (costName != "")
            {
                cost = ((IQCostEngine)this).RootCostValue.ExtractCost(costName);
            }
            return cost;
        }

        /// <summary>
        /// Insurance/certification and contingency are not tied to a single activity, so they are
        /// returned together here.
        /// </summary>
        double IScheduleComponent.UnassociatedCosts()
        {
            double insuranceCost = ((IQCostEngine)this).RootCostValue.ExtractCost("InsCert");
            double contingencyCost = ((IQCostEngine)this).RootCostValue.ExtractCost("Contingency");
            return insuranceCost + contingencyCost;
        }

        double IScheduleComponent.ComponentCost()
        {
            return (double)((IQCostEngine)this).RootCostValue.CostValue;
        }

        string IScheduleComponent.ID()
        {
            return ID;
        }

        /// <summary>
        /// A new one-element array is returned on each read. Only the onshore licence is required.
        /// </summary>
        public Licensing.LicenceType[] LicencesRequired
        {
            get { return new Licensing.LicenceType[] { Licensing.LicenceType.Onshore }; }
        }

        /// <summary>
        /// The interface passes an integer type, and it is cast to the pipeline's sub-component
        /// enum.
        /// </summary>
        QFieldDevSubComponent IContainerComponent.CreateSubComponent(int subComponentType, string name)
        {
            return CreateSubComponent((PipelineOnshoreSubComponentType)subComponentType, name);
        }

        /// <summary>
        /// Sections get their own adapter, the project profile and an alias made of the section
        /// prefix plus the name. Stations and slug catchers get only a name and an adapter. Any
        /// other type returns null.
        /// </summary>
        private QFieldDevSubComponent CreateSubComponent(PipelineOnshoreSubComponentType subComponentType, string name)
        {
            QFieldDevSubComponent subComponent = null;
            if (subComponentType == PipelineOnshoreSubComponentType.Section)
            {
                var sectionAdapter = new PipelineOnshoreSectionAdapter(this);
                subComponent = new PipelineOnshoreSection(name, _projectProfile, sectionAdapter);
                subComponent.Alias = PIPELINE_SECTION_ALIAS + name;
            }
            else if (subComponentType == PipelineOnshoreSubComponentType.Station)
            {
                var stationAdapter = new PipelineOnshoreStationAdapter(this);
                subComponent = new PipelineOnshoreStation(name, stationAdapter);
            }
            else if (subComponentType == PipelineOnshoreSubComponentType.SlugCatcher)
            {
                var slugCatcherAdapter = new PipelineOnshoreSlugCatcherAdapter(this);
                subComponent = new PipelineOnshoreSlugCatcher(name, slugCatcherAdapter);
            }
            return subComponent;
        }

        void IContainerComponent.RemoveInvalidSubComponentProxies()
        {
        }

        QLiquidExportStream IComponentExport.LiquidExportStreamHCLiquid()
        {
            return GetLiquidExportStreamNonWater();
        }

        QLiquidExportStream IComponentExport.LiquidExportStreamWater()
        {
            return GetLiquidExportStreamWater();
        }

        QLiquidExportStream IComponentExport.LiquidExportStreamLPG()
        {
            return GetLiquidExportStreamLPG();
        }

        QLiquidExportStream IComponentExport.LiquidExportStreamNGL()
        {
            return GetLiquidExportStreamNGL();
        }

        QLiquidExportStream IComponentExport.LiquidExportStreamGasoline()
        {
            return GetLiquidExportStreamGasoline();
        }

        QLiquidExportStream IComponentExport.LiquidExportStreamWaterInjection()
        {
            return GetLiquidExportStreamWaterInjection();
        }

        /// <summary>
        /// Gas export, gas lift and gas injection all return the same GetGasExportStream result.
        /// </summary>
        QGasExportStream IComponentExport.GasExportStream()
        {
            return GetGasExportStream();
        }

        QGasExportStream IComponentExport.GasLiftExportStream()
        {
            return GetGasExportStream();
        }

        QGasExportStream IComponentExport.GasInjectionExportStream()
        {
            return GetGasExportStream();
        }

        /// <summary>
        /// Returns the default value of QLiquidExportStream rather than a computed stream.
        /// </summary>
        QLiquidExportStream IComponentExport.LiquidImportWater()
        {
            return default(QLiquidExportStream);
        }
    }
}
