/*
 * Builds a topside's property set when it is made: both constructors run CreateProperties, which
 * adds water depth and oil capacity with no value, cable power at zero and the five function flags
 * off, then the OPEX properties from the topside's other part, so every topside reads the same
 * names whichever constructor made it.
 */
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component.Leasing;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The process deck of an offshore platform.
	/// </summary>
	public partial class Topside : LeasableComponent, IQDecommDefaultCostEngine
	{
		/// <summary>
		/// The sub-components a topside may have, by SubComponentSubType.
		/// </summary>
		public enum TopsidesSubComponent
		{
			/// <summary>
			/// OilExport is 0 and PowerRequirements 1 by default; Utilities is 11000, the number
			/// TopsideUtilities sets as its SubComponentSubType.
			/// </summary>
			OilExport,
			PowerRequirements,
			Utilities = 11000
		}

		/// <summary>
		/// A new topside gets a fresh GUID string as its ID; the other constructor takes a given
		/// ID.
		/// </summary>
		public Topside(string DisplayName) : base(DisplayName, System.Guid.NewGuid().ToString())
		{
			CreateProperties();
		}

		public Topside(string DisplayName, string ID) : base(DisplayName, ID)
		{
			CreateProperties();
		}

		private void CreateProperties()
		{
			// WaterDepth and OilProcCapacity get no parsed value, unlike the properties below,
			// which start at zero or false.
			_qPropTE.CreateProperty("WaterDepth", QValueType.Double, QUnitCategoryID.Length);
			_qPropTE.CreateProperty("OilProcCapacity", QValueType.Double, QUnitCategoryID.OilFlowRate);
			// The power brought to the topside by cable, from within the project and from outside.
			_qPropTE.CreateProperty("PowerFromWithinProject", QValueType.Double, QUnitCategoryID.Power).Parse(0.0);
			_qPropTE.CreateProperty("PowerFromOutsideProject", QValueType.Double, QUnitCategoryID.Power).Parse(0.0);
			foreach (string function in new[] { "FunctionProduction", "FunctionQuarters", "FunctionCompression", "FunctionDrilling", "FunctionWellhead" })
			{
				_qPropTE.CreateProperty(function, QValueType.Boolean).Parse(false);
			}
			CreateOpexProperties();
		}

		public override ComponentType ComponentType
		{
			get { return ComponentType.Topside; }
		}

		public override ComponentLocationType ComponentLocation
		{
			get { return ComponentLocationType.Offshore; }
		}

		public QProperties Properties
		{
			get { return _qPropTE; }
		}

		/// <summary>
		/// Casts the enum to its number and looks it up through the int overload.
		/// </summary>
		public QFieldDevSubComponent GetSubComponent(TopsidesSubComponent id)
		{
			return GetSubComponent((int)id);
		}
	}
}
