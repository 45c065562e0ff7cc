using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The roads and power lines of an onshore development. Its adapter derives its inputs from
	/// the rest of the project, which it takes as its values when it calculates; its steel weight
	/// is held as data.
	/// </summary>
	public partial class Infrastructure : QFieldDevComponent, IQCostEngine, IQDecommDefaultCostEngine, IQTechnicalEngine
	{
		private readonly QCostValue _rootCostValue = CreateRootCostValue("MaterialsAndConstruction");

		public Infrastructure(string DisplayName) : base(DisplayName)
		{
			CreateProperties();
		}

		public Infrastructure(string DisplayName, string ID) : base(DisplayName, ID)
		{
			CreateProperties();
		}

		private void CreateProperties()
		{
			_qPropTE.CreateProperty("SteelWeight", QValueType.Double, QUnitCategoryID.Mass);
		}

		public override ComponentType ComponentType
		{
			get { return ComponentType.Infrastructure; }
		}

		public override ComponentLocationType ComponentLocation
		{
			get { return ComponentLocationType.Onshore; }
		}

		public QProperties Properties
		{
			get { return _qPropTE; }
			set { _qPropTE = value; }
		}

		public IInfrastructureAdapter Adapter { get; set; }

		public ICompDecommValuesAdapter DecommAdapter { get; set; }

		public DBReader CostOnshoreDatabase
		{
			get { return JetDBReader.CostOnshore; }
		}

		QCostValue IQCostEngine.RootCostValue
		{
			get { return _rootCostValue; }
		}

		/// <summary>
		/// Holds the inputs its adapter derives from the project's facilities and lines, as they
		/// stand now.
		/// </summary>
		void IQTechnicalEngine.Calculate()
		{
			foreach (QValue input in new[] { Adapter.DistancePFToTF, Adapter.DistancePFToWG, Adapter.PowerFromGridRequired, Adapter.LinesPF,
				Adapter.ProductionFacilityManhours, Adapter.TerminalFacilityManhours, Adapter.RegasificationFacilityManhours, Adapter.WellManhours })
			{
				_qPropTE.AddQValueByRef(input);
			}
		}

		public double ScrapSteelWeightTe()
		{
			return _qPropTE["SteelWeight"].ToDouble(QUnitID.tonne);
		}
	}
}
