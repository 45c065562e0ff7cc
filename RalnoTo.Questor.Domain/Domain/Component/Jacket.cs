using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A steel jacket standing on the seabed, which carries a topside. Its cost is held as data.
	/// </summary>
	public class Jacket : QFieldDevComponent, IQCostEngine, IQDecommDefaultCostEngine, IComponentSubstructure
	{
		/// <summary>
		/// The name of the water depth property.
		/// </summary>
		public const string QWaterDepth = "WaterDepth";

		private readonly QCostValue _rootCostValue = CreateRootCostValue();

		public Jacket(string DisplayName) : base(DisplayName)
		{
			CreateProperties();
		}

		public Jacket(string DisplayName, string ID) : base(DisplayName, ID)
		{
			CreateProperties();
		}

		private void CreateProperties()
		{
			_qPropTE.CreateProperty(QWaterDepth, QValueType.Double, QUnitCategoryID.Length);
			CreateSpecificTypeProperty(SpecificType.TruncatedJacket);
		}

		/// <summary>
		/// The kind of jacket, as picked from its menu.
		/// </summary>
		public SpecificType SpecificJacketType
		{
			get { return SpecificType; }
			set { SpecificType = value; }
		}

		/// <summary>
		/// The kind of jacket a menu caption names.
		/// </summary>
		public static SpecificType TypeID(string caption)
		{
			return FindSpecificType(caption, SpecificType.JacketLeg3, SpecificType.JacketLeg4, SpecificType.JacketLeg6, SpecificType.JacketLeg8,
				SpecificType.JacketLegs3Or4WithMonoTower, SpecificType.JacketLegs3Or4Lightweight, SpecificType.JacketLegs3Or4WithCaisson);
		}

		public override ComponentType ComponentType
		{
			get { return ComponentType.Jacket; }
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
