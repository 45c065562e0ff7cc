using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component.Leasing;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A floating substructure, which carries a topside: a tanker (FPSO), a semi-submersible, a
	/// cylindrical hull or a barge, and the spar buoys and TLPs derived from it. Its cost, and
	/// the power it needs and the factor on its inspection days that its engineering works out,
	/// are held as data; a tanker may be leased.
	/// </summary>
	public class Floater : LeasableComponent, IQCostEngine, IQDecommDefaultCostEngine, IComponentSubstructure, IComponentFloater
	{
		/// <summary>
		/// The names of the properties.
		/// </summary>
		public const string QWaterDepth = "WaterDepth";
		public const string QDaysFactor = "DaysFactor";
		public const string QPowerRequirement = "PowerRequirement";

		private readonly QCostValue _rootCostValue = CreateRootCostValue();
		private readonly ComponentType _type;
		private readonly int _opexID;

		/// <param name="type">The type of floater.</param>
		/// <param name="opexID">The number of the type in the OPEX sheets.</param>
		/// <param name="kind">The kind it starts as, for a type with kinds; None for the others.</param>
		public Floater(string DisplayName, string ID, ComponentType type, int opexID, SpecificType kind) : base(DisplayName, ID)
		{
			if (kind != SpecificType.None)
			{
				CreateSpecificTypeProperty(kind);
			}
			_type = type;
			_opexID = opexID;
			_qPropTE.CreateProperty(QWaterDepth, QValueType.Double, QUnitCategoryID.Length);
			_qPropTE.CreateProperty(QDaysFactor, QValueType.Double).Parse(1.0);
			_qPropTE.CreateProperty(QPowerRequirement, QValueType.Double, QUnitCategoryID.Power).Parse(0.0);
		}

		public override ComponentType ComponentType
		{
			get { return _type; }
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
			return true;
		}

		public double WaterDepthM()
		{
			return _qPropTE[QWaterDepth].ToDouble(QUnitID.m);
		}

		public int OpexID()
		{
			return _opexID;
		}

		public double DaysFactor()
		{
			return _qPropTE[QDaysFactor].ToDouble();
		}

		public double PowerRequirementMW()
		{
			return _qPropTE[QPowerRequirement].ToDouble(QUnitID.MW);
		}
	}
}
