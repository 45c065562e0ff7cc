using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The gas processing train of an onshore facility. Its sulphur remover takes the feed gas
	/// and the acid gas removal process from it, and selects the sulphur removal process in the
	/// train's own value of that name.
	/// </summary>
	public partial class GasProcessing : QFieldDevSubComponent, IQTechnicalEngine
	{
		private SulphurRemovalAdapter _sulphurRemovalAdapter;

		public GasProcessing(string DisplayName) : base(DisplayName)
		{
			CreateProperties();
		}

		public GasProcessing(string DisplayName, string ID) : base(DisplayName, ID)
		{
			CreateProperties();
		}

		private void CreateProperties()
		{
			_qPropTE.CreateProperty("FeedGasFlow", QValueType.Double, QUnitCategoryID.GasFlow);
			_qPropTE.CreateProperty("FeedPressure", QValueType.Double, QUnitCategoryID.Pressure);
			_qPropTE.CreateProperty("FeedTemperature", QValueType.Double, QUnitCategoryID.Temperature);
			_qPropTE.CreateProperty("FeedMolWeight", QValueType.Double);
			_qPropTE.CreateProperty("FeedH2S", QValueType.Double, QUnitCategoryID.Concentration);
			_qPropTE.CreateProperty("FeedCO2", QValueType.Double, QUnitCategoryID.Concentration);
			_qPropTE.CreateProperty("FeedLiquidDensity", QValueType.Double, QUnitCategoryID.Density);
			_qPropTE.CreateProperty("AcidGasRemovalProcess", QValueType.Integer).Parse((int)AcidGasRemovalProcess.Amine);
			_qPropTE.CreateProperty(SulphurRemover.PropertyName.Process, QValueType.Integer);

			_sulphurRemovalAdapter = new SulphurRemovalAdapter(this);
			SubProject.AddComponent(new SulphurRemover("Sulphur removal", _sulphurRemovalAdapter));
		}

		public override ComponentType ComponentType
		{
			get { return ComponentType.GasProcessing; }
		}

		public QProperties Properties
		{
			get { return _qPropTE; }
			set { _qPropTE = value; }
		}

		public SulphurRemover SulphurRemoverUnit()
		{
			return _sulphurRemovalAdapter.ChildComponent;
		}

		/// <summary>
		/// Sizes the train's sulphur remover for the feed.
		/// </summary>
		public void Calculate()
		{
			((IQTechnicalEngine)SulphurRemoverUnit()).Calculate();
		}
	}
}
