/*
 * Models an onshore production facility whose settings live in the property store and whose
 * systems are sub-components keyed by ProductionFacilitySubComponent. The constructors create the
 * power, man-hour, function and OPEX properties before any accessor reads them. Calculate passes
 * control to every sub-component that is a technical engine. The explicit interface members give
 * other code the power type and the construction man-hours.
 */
using System;
using System.Linq;
using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// An onshore production facility. Its power type and construction man-hours are held as data.
	/// </summary>
	public partial class ProductionFacility : QFieldDevComponent, IQTechnicalEngine, IComponentPowerGenAndDist, IOnshoreComponent, IQDecommDefaultCostEngine
	{
		/// <summary>
		/// The sub-components a production facility may have, by SubComponentSubType.
		/// </summary>
		public enum ProductionFacilitySubComponent
		{
			/// <summary>
			/// The values run from 0 (ProcessMachinery) to 6 (GProc). PFPowerGeneration and
			/// PFUtilities are aliases equal to 1 and 2, so they find the same sub-components as
			/// PowerGeneration and Utilities. Because the aliases are assigned explicitly and
			/// placed after GProc, they shift no other value.
			/// </summary>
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

		/// <summary>
		/// Gives the facility a fresh GUID string as its ID and then runs the full constructor.
		/// </summary>
		public ProductionFacility(string DisplayName) : this(DisplayName, Guid.NewGuid().ToString()) {}

		public ProductionFacility(string DisplayName, string ID) : base(DisplayName, ID)
		{
			_qPropTE.CreateProperty("PowerGenerationType", QValueType.Integer).Parse((int)PowerGenerationType.LocalGeneration);
			_qPropTE.CreateProperty("ConstructionManhours", QValueType.Double, QUnitCategoryID.Manhours);
			// What the facility is for, as picked from its menu.
			_qPropTE.CreateProperty("FunctionManifold", QValueType.Boolean).Parse(true);
			_qPropTE.CreateProperty("FunctionProduction", QValueType.Boolean).Parse(true);
			_qPropTE.CreateProperty("FunctionCompression", QValueType.Boolean).Parse(true);
			CreateOpexProperties();
		}

		public bool FunctionManifold
		{
			get { return _qPropTE["FunctionManifold"].ToBoolean(); }
			set { _qPropTE["FunctionManifold"].Parse(value); }
		}

		public bool FunctionProduction
		{
			get { return _qPropTE["FunctionProduction"].ToBoolean(); }
			set { _qPropTE["FunctionProduction"].Parse(value); }
		}

		public bool FunctionCompression
		{
			get { return _qPropTE["FunctionCompression"].ToBoolean(); }
			set { _qPropTE["FunctionCompression"].Parse(value); }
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
			set { _qPropTE = value; }
		}

		/// <summary>
		/// Calculates the facility's systems.
		/// </summary>
		public void Calculate()
		{
			// Only sub-components that implement IQTechnicalEngine are calculated, and in
			// SubComponents order. Any other sub-component is skipped, and with no engines the
			// call does nothing.
			foreach (IQTechnicalEngine system in SubProject.SubComponents.OfType<IQTechnicalEngine>())
			{
				system.Calculate();
			}
		}

		public QFieldDevSubComponent GetSubComponent(ProductionFacilitySubComponent id)
		{
			// The enum is cast to the integer the sub-component is stored under, so an alias such
			// as PFUtilities returns the Utilities sub-component.
			return GetSubComponent((int)id);
		}

		PowerGenerationType IComponentPowerGenAndDist.PowerGenerationAndDistribution()
		{
			// The power type is stored as the enum's integer and defaults to LocalGeneration.
			return (PowerGenerationType)_qPropTE["PowerGenerationType"].ToInt();
		}

		double IOnshoreComponent.Construction_Manhours
		{
			get { return _qPropTE["ConstructionManhours"].ToDouble(QUnitID.man_hours); }
		}
	}
}
