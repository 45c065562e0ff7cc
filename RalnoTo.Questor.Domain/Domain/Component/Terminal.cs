/*
 * Models an onshore terminal component. The constructor adds a RailExport flag, set to false, and
 * a construction man-hours value to the _qPropTE property store, marks the specific type as an
 * export terminal and creates the opex sub-components. The explicit interface members read those
 * same properties back, with man-hours converted to the man_hours unit. GetSubComponent casts the
 * enum to int for the base class lookup.
 */
using System;
using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// An onshore terminal facility. Its rail export and construction man-hours are held as data.
	/// </summary>
	public partial class Terminal : QFieldDevComponent, IComponentTerminal, IOnshoreComponent, IQDecommDefaultCostEngine
	{
		/// <summary>
		/// The sub-components a terminal may have, by SubComponentSubType.
		/// </summary>
		public enum TerminalSubComponent
		{
			ProcessMachinery,
			StationLayout,
			Power,
			/// <summary>
			/// TPowerGeneration has the same value as Power, so both names cast to the same integer
			/// and reach the same sub-component.
			/// </summary>
			TPowerGeneration = Power
		}

		public Terminal(string DisplayName) : this(DisplayName, Guid.NewGuid().ToString()) {}

		public Terminal(string DisplayName, string ID) : base(DisplayName, ID)
		{
			_qPropTE.CreateProperty("RailExport", QValueType.Boolean).Parse(false);
			// ConstructionManhours is created with its unit category but is not given a value
			// here, unlike RailExport above.
			_qPropTE.CreateProperty("ConstructionManhours", QValueType.Double, QUnitCategoryID.Manhours);
			CreateSpecificTypeProperty(SpecificType.ExportTerminal);
			CreateOpexSubComponents();
		}

		/// <summary>
		/// The kind of terminal a menu caption names.
		/// </summary>
		public static SpecificType TypeID(string caption)
		{
			// Only these six types are candidates for a caption match; what a caption with no
			// match returns is left to FindSpecificType.
			return FindSpecificType(caption, SpecificType.InlandFacility, SpecificType.CoastalFacility,
				SpecificType.LngRegasificationOffshore, SpecificType.LngRegasificationOnshoreProcessPlant,
				SpecificType.LngLiquefactionOffshore, SpecificType.LngLiquefactionOnshoreProcessPlant);
		}

		public override ComponentType ComponentType
		{
			get { return ComponentType.Terminal; }
		}

		public override ComponentLocationType ComponentLocation
		{
			get { return ComponentLocationType.Onshore; }
		}

		public QProperties Properties
		{
			get { return _qPropTE; }
		}

		public QFieldDevSubComponent GetSubComponent(TerminalSubComponent id)
		{
			return GetSubComponent((int)id);
		}

		bool IComponentTerminal.RailExport
		{
			get { return _qPropTE["RailExport"].ToBoolean(); }
		}

		double IOnshoreComponent.Construction_Manhours
		{
			get { return _qPropTE["ConstructionManhours"].ToDouble(QUnitID.man_hours); }
		}
	}
}
