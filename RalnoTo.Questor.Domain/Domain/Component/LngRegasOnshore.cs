/*
 * Models an onshore LNG regasification plant as a field-development component whose settings live
 * in the shared property store _qPropTE. The constructors create every property with its default
 * before anything reads it, and the typed accessors only parse and read those named entries. The
 * power type and construction man-hours reach other code through the explicit
 * IComponentPowerGenAndDist and IOnshoreComponent members.
 */
using System;
using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// An onshore LNG regasification facility. Its power type and construction man-hours are held
	/// as data.
	/// </summary>
	public partial class LngRegasOnshore : QFieldDevComponent, IComponentPowerGenAndDist, IOnshoreComponent, IQDecommDefaultCostEngine
	{
		/// <summary>
		/// Gives the plant a fresh GUID string as its ID and then runs the full constructor, so
		/// both paths create the same properties.
		/// </summary>
		public LngRegasOnshore(string DisplayName) : this(DisplayName, Guid.NewGuid().ToString()) {}

		public LngRegasOnshore(string DisplayName, string ID) : base(DisplayName, ID)
		{
			// The power type is stored as the enum's integer and cast back in
			// PowerGenerationAndDistribution. It defaults to LocalGeneration.
			_qPropTE.CreateProperty("PowerGenerationType", QValueType.Integer).Parse((int)PowerGenerationType.LocalGeneration);
			_qPropTE.CreateProperty("ConstructionManhours", QValueType.Double, QUnitCategoryID.Manhours);
			// Whether the plant has its LNG processing and its marine facilities, as picked from
			// its menu, and how tankers berth there (LngMarineInfrastructureBerthType, 0 the
			// default).
			_qPropTE.CreateProperty("FunctionLngProcessing", QValueType.Boolean).Parse(true);
			_qPropTE.CreateProperty("FunctionMarineInfrastructure", QValueType.Boolean).Parse(true);
			_qPropTE.CreateProperty("MarineInfrastructureBerthType", QValueType.Integer).Parse(0);
			CreateSpecificTypeProperty(SpecificType.LngRegasOnshore);
			CreateOpexProperties();
		}

		public bool FunctionLngProcessing
		{
			get { return _qPropTE["FunctionLngProcessing"].ToBoolean(); }
			set { _qPropTE["FunctionLngProcessing"].Parse(value); }
		}

		public bool FunctionMarineInfrastructure
		{
			get { return _qPropTE["FunctionMarineInfrastructure"].ToBoolean(); }
			set { _qPropTE["FunctionMarineInfrastructure"].Parse(value); }
		}

		/// <summary>
		/// This property is read-only here. The berth type changes only through the property store,
		/// for example via Properties.
		/// </summary>
		public int MarineInfrastructureBerthType
		{
			get { return _qPropTE["MarineInfrastructureBerthType"].ToInt(); }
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
			// Read in QUnitID.man_hours.
			get { return _qPropTE["ConstructionManhours"].ToDouble(QUnitID.man_hours); }
		}
	}
}
