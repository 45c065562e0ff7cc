using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Component
{
    /// <summary>
    /// An onshore pipeline between two process units. It is laid in lettered sections (A, B, ...),
    /// may have stations along it, and a multiphase line has a slug catcher at each end.
    /// </summary>
    public partial class PipelineOnshore
    {
        #region constants and variables
        public const string INLET_SLUG_CATCHER = "Inlet slug catcher";
        public const string OUTLET_SLUG_CATCHER = "Outlet slug catcher";

        /// <summary>
        /// A section's alias is this followed by its letter.
        /// </summary>
        public const string PIPELINE_SECTION_ALIAS = "Section ";

        /// <summary>
        /// The number of construction rigs (spreads) for each terrain.
        /// </summary>
        internal static readonly string[] TerrainNumberOfRigs = { "GrasslandDesertUrbanNumberOfRigs", "SwampNumberOfRigs", "JungleNumberOfRigs", "MountainsNumberOfRigs", "ArcticNumberOfRigs" };

        private readonly ProductionProfile _projectProfile;
        private readonly QCostValue _rootCostValue = new QCostValue("Total", "Equipment", "Materials", "Construction", "Design", "ProjMan", "InsCert", "Contingency");
        private ICompDecommValuesAdapter _DecommAdapter;
        private bool _ReturningFromSections;
        private bool _UnlockingFromSectionControl;
        private string _defaultAlias;
        #endregion

        #region constructors
        public PipelineOnshore(string DisplayName, QFieldDevProject project, IPipelineOnshoreAdapter adapter) : base(DisplayName)
        {
            _projectProfile = project.FieldDevProfile;
            Adapter = adapter;
            CreateProperties();
        }

        public PipelineOnshore(string DisplayName, string ID, QFieldDevProject project, IPipelineOnshoreAdapter adapter) : base(DisplayName, ID)
        {
            _projectProfile = project.FieldDevProfile;
            Adapter = adapter;
            CreateProperties();
        }

        /// <summary>
        /// An oil line of one section until set otherwise.
        /// </summary>
        private void CreateProperties()
        {
            _qPropTE.CreateProperty("FlowType", QValueType.Integer).Parse((int)PipeSize.FlowType.OilOnly);
            _qPropTE.CreateProperty("FlowDirection", QValueType.Text);
            _qPropTE.CreateProperty("From", QValueType.Text);
            _qPropTE.CreateProperty("To", QValueType.Text);
            ResetProperties();
            ParseDefaultNumberOfPipelineSections();
            UpdateDefaultAliasFlowType();
            SetHCLiquidFlowNameOnType();
        }
        #endregion

        #region properties
        public override ComponentType ComponentType
        {
            get { return ComponentType.PipelineOnshore; }
        }

        public override ComponentLocationType ComponentLocation
        {
            get { return ComponentLocationType.Onshore; }
        }

        public DBReader CostOnshoreDatabase
        {
            get { return JetDBReader.CostOnshore; }
        }

        private DBReader TechnicalGlobalDatabase
        {
            get { return JetDBReader.TechnicalGlobal; }
        }

        /// <summary>
        /// The stations along the line that boost or reduce its pressure.
        /// </summary>
        public int CountActiveStations
        {
            get { return GetStations().Count(station => station.IsActive); }
        }
        #endregion

        #region sub-components
        /// <summary>
        /// The sections, in order from the inlet.
        /// </summary>
        public PipelineOnshoreSection[] GetSections()
        {
            return SubProject.SubComponents.OfType<PipelineOnshoreSection>().ToArray();
        }

        private PipelineOnshoreSection GetFirstSection()
        {
            return GetSections().First();
        }

        private PipelineOnshoreSection GetLastSection()
        {
            return GetSections().Last();
        }

        public PipelineOnshoreStation[] GetStations()
        {
            return SubProject.SubComponents.OfType<PipelineOnshoreStation>().ToArray();
        }

        /// <summary>
        /// Adds or drops sections at the outlet end until there are as many as PipelineSections;
        /// new sections take the next letters.
        /// </summary>
        private void UpdateSections()
        {
            int count = _qPropTE["PipelineSections"].ToInt();
            PipelineOnshoreSection[] sections = GetSections();
            for (int index = sections.Length; index < count; index++)
            {
                SubProject.AddComponent(CreateSubComponent(PipelineOnshoreSubComponentType.Section, GetAlphaID(index + 1)));
            }
            for (int index = count; index < sections.Length; index++)
            {
                SubProject.RemoveComponent(sections[index]);
            }
        }

        /// <summary>
        /// A multiphase line gets the slug catchers it lacks; they stay if the flow type changes.
        /// </summary>
        private void AddSlugCatchers()
        {
            if (!IsMultiphase)
            {
                return;
            }
            foreach (string name in new[] { INLET_SLUG_CATCHER, OUTLET_SLUG_CATCHER })
            {
                if (SubProject.FindComponentByName(name) == null)
                {
                    SubProject.AddComponent(CreateSubComponent(PipelineOnshoreSubComponentType.SlugCatcher, name));
                }
            }
        }
        #endregion

        #region defaults
        /// <summary>
        /// Creates the technical properties anew for the flow type, with the defaults of the onshore
        /// technical database; the flow type, its direction and the linked components keep theirs.
        /// </summary>
        private void ResetProperties()
        {
            _qPropTE.CreateProperty("HCLiquidFlow", QValueType.Double, QUnitCategoryID.OilFlowRate).Parse(0d);
            _qPropTE.CreateProperty("HCLiquidFlowName", QValueType.Text);
            _qPropTE.CreateProperty("GasFlow", QValueType.Double, QUnitCategoryID.GasFlow).Parse(0d);
            _qPropTE.CreateProperty("WaterFlow", QValueType.Double, QUnitCategoryID.OilFlowRate).Parse(0d);
            _qPropTE.CreateProperty("PipelineSections", QValueType.Integer);
            _qPropTE.CreateProperty("SectionLength", QValueType.Double, QUnitCategoryID.PipelineLength);
            _qPropTE.CreateProperty("Length", QValueType.Double, QUnitCategoryID.PipelineLength);
            _qPropTE.CreateProperty("Material", QValueType.Integer).Parse((int)PipeSize.Material.APISpec5L_X65);
            _qPropTE.CreateProperty("Diameter", QValueType.Double, QUnitCategoryID.QVT_NominalMetricPipeDiameter);
            _qPropTE.CreateProperty("StandardOD", QValueType.Double, QUnitCategoryID.QVT_NominalMetricPipeDiameter);
            _qPropTE.CreateProperty("WallThickness", QValueType.Double, QUnitCategoryID.Length);
            _qPropTE.CreateProperty("CladdingThickness", QValueType.Double, QUnitCategoryID.Length);
            _qPropTE.CreateProperty("CorrosionAllowance", QValueType.Double, QUnitCategoryID.Length);
            _qPropTE.CreateProperty("PressureOut", QValueType.Double, QUnitCategoryID.Pressure);
            _qPropTE.CreateProperty("PipelineTemperature", QValueType.Double, QUnitCategoryID.Temperature);
            _qPropTE.CreateProperty("CathodicProtection", QValueType.Boolean);
            _qPropTE.CreateProperty("ElevatePipeline", QValueType.Boolean);
            _qPropTE.CreateProperty("InsulatePipeline", QValueType.Boolean);
            foreach (string rigs in TerrainNumberOfRigs)
            {
                _qPropTE.CreateProperty(rigs, QValueType.Integer);
            }

            foreach (IDictionary<string, string> row in JetDBReader.TechnicalOnshore.GetRows("PipelineOnshoreDefaults"))
            {
                string unit;
                QUnitID unitID = row.TryGetValue("Unit", out unit) ? (QUnitID)ulong.Parse(unit, CultureInfo.InvariantCulture) : QUnitID.eDisplay;
                _qPropTE[row["Property"]].Parse(double.Parse(row["Value"], CultureInfo.InvariantCulture), unitID);
            }
        }

        /// <summary>
        /// A pipeline starts as one section.
        /// </summary>
        private void ParseDefaultNumberOfPipelineSections()
        {
            _qPropTE["PipelineSections"].Parse(1);
        }

        /// <summary>
        /// The alias names the flow type, and follows it, until the user gives the pipeline an
        /// alias of their own.
        /// </summary>
        private void UpdateDefaultAliasFlowType()
        {
            string defaultAlias = Name + " (" + Flow + ")";
            if (Alias == Name || Alias == _defaultAlias)
            {
                Alias = defaultAlias;
            }
            _defaultAlias = defaultAlias;
        }

        /// <summary>
        /// The name shown for the hydrocarbon liquid flow says which liquid the line carries.
        /// </summary>
        private void SetHCLiquidFlowNameOnType()
        {
            _qPropTE["HCLiquidFlowName"].Parse(HCLiquidFlowName(Flow));
        }

        /// <summary>
        /// The name of the hydrocarbon liquid flow of a line of the flow type, offshore or onshore.
        /// </summary>
        internal static string HCLiquidFlowName(PipeSize.FlowType flow)
        {
            string name;
            switch (flow)
            {
                case PipeSize.FlowType.OilOnly:
                    name = "Oil flowrate";
                    break;
                case PipeSize.FlowType.CondensateOnly:
                case PipeSize.FlowType.CondensatePipeline:
                    name = "Condensate flowrate";
                    break;
                case PipeSize.FlowType.NGLPipeline:
                    name = "NGL flowrate";
                    break;
                case PipeSize.FlowType.LPG:
                    name = "LPG flowrate";
                    break;
                case PipeSize.FlowType.Gasoline:
                    name = "Gasoline flowrate";
                    break;
                case PipeSize.FlowType.RefinedProducts:
                    name = "Refined products flowrate";
                    break;
                default:
                    name = "Liquid flowrate";
                    break;
            }
            return name;
        }

        /// <summary>
        /// A line fed by another onshore pipeline is of that line's material.
        /// </summary>
        private void CalculateMaterial()
        {
            PipelineOnshore upstream = InBoundComponent as PipelineOnshore;
            if (upstream != null)
            {
                _qPropTE["Material"].Parse((int)upstream.PipelineMaterial);
            }
        }

        /// <summary>
        /// The onshore pipelines downstream of this one take its flow type, and its material too
        /// when asked.
        /// </summary>
        private void HarmonizeProductExportPipelineInputs(bool includeMaterial)
        {
            PipelineOnshore downstream = OutBoundComponent as PipelineOnshore;
            if (downstream == null)
            {
                return;
            }
            ((IComponentPipeline)downstream).SetFlowType((int)Flow);
            if (includeMaterial)
            {
                downstream.CalculateMaterial();
            }
            downstream.HarmonizeProductExportPipelineInputs(includeMaterial);
        }
        #endregion

        #region IQTechnicalEngine, IQCostEngine, IRecalculable, metrics
        QProperties IQTechnicalEngine.Properties
        {
            get { return _qPropTE; }
            set { _qPropTE = value; }
        }

        /// <summary>
        /// Lays out and calculates the sections, stations and slug catchers. The length is the sum
        /// of the sections; the outer diameter is that of the nominal steel size. Nothing is
        /// calculated while the section count is out of range.
        /// </summary>
        void IQTechnicalEngine.Calculate()
        {
            if (AbortCalculationIfNumberOfSectionsInvalid)
            {
                return;
            }
            UpdateSections();
            AddSlugCatchers();
            CalculateMaterial();

            double lengthKm = 0d;
            foreach (IQTechnicalEngine subComponent in SubProject.SubComponents.OfType<IQTechnicalEngine>())
            {
                subComponent.Calculate();
            }
            foreach (PipelineOnshoreSection section in GetSections())
            {
                lengthKm += section.Length(QUnitID.km);
            }
            _qPropTE["Length"].Parse(lengthKm, QUnitID.km);
            double outerDiameterInch = PipeSize.PipelineSizing.GetActualODFromNominal(PipeSize.DiameterHandler.GetNominalSteelDiameterInches(_qPropTE["Diameter"]), QUnitID.inch);
            _qPropTE["StandardOD"].Parse(outerDiameterInch, QUnitID.inch);
            _qPropTE["CladdingThickness"].Parse(CladdingThicknessMm, QUnitID.mm);
        }

        QCostValue IQCostEngine.RootCostValue
        {
            get { return _rootCostValue; }
        }

        /// <summary>
        /// Any change recalculates the whole line; the values worked out are returned.
        /// </summary>
        public QValueList Recalculate(QValue ValueToRecalculate)
        {
            ((IQTechnicalEngine)this).Calculate();
            return new QValueList(new QValue[] { _qPropTE["Length"], _qPropTE["Material"], _qPropTE["StandardOD"], _qPropTE["CladdingThickness"] });
        }
        #endregion

        Metrics.MetricsSection Metrics.IComponentMetricsSectionProvider.GetMetricsSection(Metrics.ComponentMetricsSectionArgs args)
        {
            return GetMetrics(args);
        }

        #region export streams
        /// <summary>
        /// Oil, condensate and refined products; NGL, LPG and gasoline have streams of their own.
        /// </summary>
        private QLiquidExportStream GetLiquidExportStreamNonWater()
        {
            switch (Flow)
            {
                case PipeSize.FlowType.NGLPipeline:
                case PipeSize.FlowType.LPG:
                case PipeSize.FlowType.Gasoline:
                    return default(QLiquidExportStream);
            }
            return IsHCLiquidType() ? LiquidStream("HCLiquidFlow") : default(QLiquidExportStream);
        }

        private QLiquidExportStream GetLiquidExportStreamWater()
        {
            return Flow == PipeSize.FlowType.WaterInjection ? default(QLiquidExportStream) : LiquidStream("WaterFlow");
        }

        private QLiquidExportStream GetLiquidExportStreamLPG()
        {
            return Flow == PipeSize.FlowType.LPG ? LiquidStream("HCLiquidFlow") : default(QLiquidExportStream);
        }

        private QLiquidExportStream GetLiquidExportStreamNGL()
        {
            return Flow == PipeSize.FlowType.NGLPipeline ? LiquidStream("HCLiquidFlow") : default(QLiquidExportStream);
        }

        private QLiquidExportStream GetLiquidExportStreamGasoline()
        {
            return Flow == PipeSize.FlowType.Gasoline ? LiquidStream("HCLiquidFlow") : default(QLiquidExportStream);
        }

        private QLiquidExportStream GetLiquidExportStreamWaterInjection()
        {
            return Flow == PipeSize.FlowType.WaterInjection ? LiquidStream("WaterFlow") : default(QLiquidExportStream);
        }

        private QGasExportStream GetGasExportStream()
        {
            return new QGasExportStream(_qPropTE["GasFlow"].ToDouble(QUnitID.MMscfd));
        }

        private QLiquidExportStream LiquidStream(string flow)
        {
            return new QLiquidExportStream(_qPropTE[flow].ToDouble(QUnitID.m3pd));
        }
        #endregion
    }
}
