using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// An onshore LNG regasification facility. Its power type and construction man-hours are held
	/// as data.
	/// </summary>
	public class LngRegasOnshore : QFieldDevComponent, IComponentPowerGenAndDist, IOnshoreComponent
	{
		public LngRegasOnshore(string DisplayName) : base(DisplayName)
		{
			_qPropTE.CreateProperty("PowerGenerationType", QValueType.Integer).Parse((int)PowerGenerationType.LocalGeneration);
			_qPropTE.CreateProperty("ConstructionManhours", QValueType.Double, QUnitCategoryID.Manhours);
		}

		public override ComponentType ComponentType
		{
			get { return ComponentType.LngRegasOnshore; }
		}

		public override ComponentLocationType ComponentLocation
		{
			get { return ComponentLocationType.Onshore; }
		}

		public QProperties Properties
		{
			get { return _qPropTE; }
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
