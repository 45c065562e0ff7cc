using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// An offshore loading unit. Its adapter derives its inputs from the topside or pipeline that
	/// feeds it; its steel weight, water depth and storage are held as data.
	/// </summary>
	public partial class OffshoreLoading : QFieldDevComponent, IQCostEngine, IQDecommDefaultCostEngine
	{
		private readonly QCostValue _rootCostValue = CreateRootCostValue();

		public OffshoreLoading(string DisplayName) : base(DisplayName)
		{
			CreateProperties();
		}

		public OffshoreLoading(string DisplayName, string ID) : base(DisplayName, ID)
		{
			CreateProperties();
		}

		private void CreateProperties()
		{
			_qPropTE.CreateProperty("SteelWeight", QValueType.Double, QUnitCategoryID.Mass);
			// What the OPEX sheet reads of the unit: the water it stands in and its oil storage.
			_qPropTE.CreateProperty("WaterDepth", QValueType.Double, QUnitCategoryID.Length);
			_qPropTE.CreateProperty("StorageCapacity", QValueType.Double, QUnitCategoryID.Mass);
			CreateSpecificTypeProperty(SpecificType.SoftYoke);
		}

		/// <summary>
		/// The kind of loading unit a menu caption names.
		/// </summary>
		public static SpecificType TypeID(string caption)
		{
			return FindSpecificType(caption, SpecificType.SALM, SpecificType.CALM, SpecificType.SALMWithOilStorage,
				SpecificType.CALMWithOilStorage, SpecificType.FloatingManifoldPlatform);
		}

		public override ComponentType ComponentType
		{
			get { return ComponentType.OffshoreLoading; }
		}

		public override ComponentLocationType ComponentLocation
		{
			get { return ComponentLocationType.Offshore; }
		}

		public QProperties Properties
		{
			get { return _qPropTE; }
		}

		public IOffshoreLoadingAdapter Adapter { get; set; }

		public ICompDecommValuesAdapter DecommAdapter { get; set; }

		public QCostValue RootCostValue
		{
			get { return _rootCostValue; }
		}

		public DBReader CostDatabase
		{
			get { return JetDBReader.Cost; }
		}

		public double ScrapSteelWeightTe()
		{
			return _qPropTE["SteelWeight"].ToDouble(QUnitID.tonne);
		}
	}
}
