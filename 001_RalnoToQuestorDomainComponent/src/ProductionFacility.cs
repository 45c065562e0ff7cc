using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// An onshore production facility. Its power type and construction man-hours are held as data.
	/// </summary>
	public partial class ProductionFacility : QFieldDevComponent, IComponentPowerGenAndDist, IOnshoreComponent
	{
		/// <summary>
		/// The sub-components a production facility may have, by SubComponentSubType.
		/// </summary>
		public enum ProductionFacilitySubComponent
		{
			ProcessMachinery,
			PowerGeneration,
			Utilities,
			Dimensions,
			WaterInjection,
			Export,
			GProc,
			PFPowerGeneration = PowerGeneration,
			PFUtilities = Utilities
		}

		public ProductionFacility(string DisplayName) : base(DisplayName)
		{
			_qPropTE.CreateProperty("PowerGenerationType", QValueType.Integer).Parse((int)PowerGenerationType.LocalGeneration);
			_qPropTE.CreateProperty("ConstructionManhours", QValueType.Double, QUnitCategoryID.Manhours);
		}

		public override ComponentType ComponentType
		{
			get { return ComponentType.ProductionFacility; }
		}

		public override ComponentLocationType ComponentLocation
		{
			get { return ComponentLocationType.Onshore; }
		}

		public QProperties Properties
		{
			get { return _qPropTE; }
		}

		public QFieldDevSubComponent GetSubComponent(ProductionFacilitySubComponent id)
		{
			return GetSubComponent((int)id);
		}

		PowerGenerationType IComponentPowerGenAndDist.PowerGenerationAndDistribution()
		{
			return (PowerGenerationType)_qPropTE["PowerGenerationType"].ToInt();
		}

		double IOnshoreComponent.Construction_Manhours
		{
			get { return _qPropTE["ConstructionManhours"].ToDouble(QUnitID.man_hours); }
		}
	}
}
