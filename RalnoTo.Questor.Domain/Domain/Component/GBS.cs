using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A gravity base structure, which carries a topside. Its cost is held as data.
	/// </summary>
	public class GBS : QFieldDevComponent, IQCostEngine, IQDecommDefaultCostEngine, IComponentSubstructure
	{
		/// <summary>
		/// The name of the water depth property.
		/// </summary>
		public const string QWaterDepth = "WaterDepth";

		private readonly QCostValue _rootCostValue = CreateRootCostValue();

		public GBS(string DisplayName) : base(DisplayName)
		{
			CreateProperties();
		}

		public GBS(string DisplayName, string ID) : base(DisplayName, ID)
		{
			CreateProperties();
		}

		private void CreateProperties()
		{
			_qPropTE.CreateProperty(QWaterDepth, QValueType.Double, QUnitCategoryID.Length);
			CreateSpecificTypeProperty(SpecificType.PrecastConcrete);
		}

		/// <summary>
		/// The kind of gravity base, as picked from its menu.
		/// </summary>
		public SpecificType SpecificGBSType
		{
			get { return SpecificType; }
			set { SpecificType = value; }
		}

		/// <summary>
		/// The kind of gravity base a menu caption names.
		/// </summary>
		public static SpecificType TypeID(string caption)
		{
			return FindSpecificType(caption, SpecificType.GBSMonotower, SpecificType.GBSConventional);
		}

		public override ComponentType ComponentType
		{
			get { return ComponentType.GBS; }
		}

		public override ComponentLocationType ComponentLocation
		{
			get { return ComponentLocationType.Offshore; }
		}

		public QProperties Properties
		{
			get { return _qPropTE; }
		}

		public QCostValue RootCostValue
		{
			get { return _rootCostValue; }
		}

		public bool IsFloater()
		{
			return false;
		}

		public double WaterDepthM()
		{
			return _qPropTE[QWaterDepth].ToDouble(QUnitID.m);
		}
	}
}
