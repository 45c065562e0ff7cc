using RalnoTo.Questor.Core;
using RalnoTo.Questor.Offshore;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A pipeline from the component linked at its inbound end to the one at its outbound end.
	/// FlowType 0 is an oil line.
	/// </summary>
	public class Pipeline : QFieldDevComponent, IQTechnicalEngine, IComponentPipeline, IQCostEngine, IQDecommDefaultCostEngine
	{
		private readonly QCostValue _rootCostValue = CreateRootCostValue();

		public Pipeline(string DisplayName) : base(DisplayName)
		{
			CreateProperties();
		}

		public Pipeline(string DisplayName, string ID) : base(DisplayName, ID)
		{
			CreateProperties();
		}

		private void CreateProperties()
		{
			_qPropTE.CreateProperty("Length", QValueType.Double, QUnitCategoryID.Length);
			_qPropTE.CreateProperty("FlowType", QValueType.Integer);
			_qPropTE.CreateProperty("HCLiquidFlow", QValueType.Double, QUnitCategoryID.OilFlowRate);
			_qPropTE.CreateProperty("HCLiquidFlowName", QValueType.Text);
			_qPropTE.CreateProperty("GasFlow", QValueType.Double, QUnitCategoryID.GasFlow);
			_qPropTE.CreateProperty("WaterFlow", QValueType.Double, QUnitCategoryID.OilFlowRate);
			_qPropTE.CreateProperty("Diameter", QValueType.Double, QUnitCategoryID.QVT_NominalMetricPipeDiameter);
			_qPropTE.CreateProperty("StandardOD", QValueType.Double, QUnitCategoryID.QVT_NominalMetricPipeDiameter);
			_qPropTE.CreateProperty("Material", QValueType.Integer);
			_qPropTE.CreateProperty("PressureOut", QValueType.Double, QUnitCategoryID.Pressure);
			_qPropTE.CreateProperty("TemperatureOut", QValueType.Double, QUnitCategoryID.Temperature);
			_qPropTE.CreateProperty("ReceivingEndRiserWaterDepth", QValueType.Double, QUnitCategoryID.Length);
			// The inputs of the offshore installation: the line's deepest water, its wall, whether it
			// is flexible, its coatings and insulation (QuestorShared.InsulationSpecificType), a
			// hot-tap tie-in, and its landfall (ShoreApproachType).
			_qPropTE.CreateProperty("WaterDepth", QValueType.Double, QUnitCategoryID.Length);
			_qPropTE.CreateProperty("WallThickness", QValueType.Double, QUnitCategoryID.Length);
			_qPropTE.CreateProperty("Flexible", QValueType.Boolean);
			_qPropTE.CreateProperty("BuckleArrestors", QValueType.Boolean);
			_qPropTE.CreateProperty("FbeCoat", QValueType.Boolean);
			_qPropTE.CreateProperty("WeightCoat", QValueType.Boolean);
			_qPropTE.CreateProperty("Insulation", QValueType.Integer);
			_qPropTE.CreateProperty("HotTap", QValueType.Boolean);
			_qPropTE.CreateProperty("ShoreApproach", QValueType.Integer);
			// How the line ends at the receiving end (TerminationTypeSpecific).
			_qPropTE.CreateProperty("ReceivingEndTermination", QValueType.Integer);
			Installation = new PipelineOffshoreInstallation("Installation", this);
			SubProject.AddComponent(Installation);
		}

		public override ComponentType ComponentType
		{
			get { return ComponentType.Pipeline; }
		}

		public override ComponentLocationType ComponentLocation
		{
			get { return ComponentLocationType.Offshore; }
		}

		public QProperties Properties
		{
			get { return _qPropTE; }
			set { _qPropTE = value; }
		}

		/// <summary>
		/// The sub-component that installs the line offshore.
		/// </summary>
		public PipelineOffshoreInstallation Installation { get; private set; }

		public QCostValue RootCostValue
		{
			get { return _rootCostValue; }
		}

		/// <summary>
		/// Names the liquid the line carries, calculates the installation, whose cost is the
		/// installation cost of the line, and checks a flexible riser at the receiving end against
		/// the largest flexible made.
		/// </summary>
		void IQTechnicalEngine.Calculate()
		{
			_qPropTE["HCLiquidFlowName"].Parse(PipelineOnshore.HCLiquidFlowName((PipeSize.FlowType)_qPropTE["FlowType"].ToInt()));
			Installation.Calculate();
			_rootCostValue.ReturnQCostValue("Installation").CostValue = (decimal)Installation.InstallationCost;
			RiserWarningHandler.CheckRiserDimensions(this, (TerminationTypeSpecific)_qPropTE["ReceivingEndTermination"].ToInt(),
				_qPropTE["Diameter"].ToDouble(QUnitID.inch), "receiving end");
		}

		int IComponentPipeline.FlowType()
		{
			return _qPropTE["FlowType"].ToInt();
		}

		double IComponentPipeline.FlowHCLiquidm3pers()
		{
			return _qPropTE["HCLiquidFlow"].ToDouble(QUnitID.m3pers);
		}

		double IComponentPipeline.FlowWaterm3pers()
		{
			return _qPropTE["WaterFlow"].ToDouble(QUnitID.m3pers);
		}

		double IComponentPipeline.FlowGasMMscfd()
		{
			return _qPropTE["GasFlow"].ToDouble(QUnitID.MMscfd);
		}

		double IComponentPipeline.DiameterOuterInch()
		{
			return _qPropTE["StandardOD"].ToDouble(QUnitID.inch);
		}

		double IComponentPipeline.DiameterNominal()
		{
			return _qPropTE["Diameter"].ToDouble();
		}

		double IComponentPipeline.PressureOutBara()
		{
			return _qPropTE["PressureOut"].ToDouble(QUnitID.bara);
		}

		double IComponentPipeline.TemperatureOut_degC
		{
			get { return _qPropTE["TemperatureOut"].ToDouble(QUnitID.degC); }
		}

		double IComponentPipeline.LengthKm()
		{
			return _qPropTE["Length"].ToDouble(QUnitID.km);
		}

		int IComponentPipeline.Material()
		{
			return _qPropTE["Material"].ToInt();
		}

		/// <summary>
		/// Only onshore product export lines pass their material downstream.
		/// </summary>
		void IComponentPipeline.HarmonizeProductExportPipelineAndDownstreamPipelineMaterial()
		{
		}

		/// <summary>
		/// The component the line runs from, or null when it has none.
		/// </summary>
		public QFieldDevComponent InBoundComponent
		{
			get { return _inNeighbourComponents[0]; }
		}

		/// <summary>
		/// The component the line runs to, or null when it has none.
		/// </summary>
		public QFieldDevComponent OutBoundComponent
		{
			get { return _outNeighbourComponents[0]; }
		}

		QFieldDevComponent IComponentPipeline.ComponentIn()
		{
			return _inNeighbourComponents[0];
		}

		QFieldDevComponent IComponentPipeline.ComponentOut()
		{
			return _outNeighbourComponents[0];
		}

		void IComponentPipeline.SetFlowType(int flowType)
		{
			_qPropTE["FlowType"].Parse(flowType);
		}
	}
}
