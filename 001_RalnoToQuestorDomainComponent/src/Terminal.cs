using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// An onshore terminal facility. Its rail export and construction man-hours are held as data.
	/// </summary>
	public class Terminal : QFieldDevComponent, IComponentTerminal, IOnshoreComponent
	{
		/// <summary>
		/// The sub-components a terminal may have, by SubComponentSubType.
		/// </summary>
		public enum TerminalSubComponent
		{
			ProcessMachinery
		}

		public Terminal(string DisplayName) : base(DisplayName)
		{
			_qPropTE.CreateProperty("RailExport", QValueType.Boolean).Parse(false);
			_qPropTE.CreateProperty("ConstructionManhours", QValueType.Double, QUnitCategoryID.Manhours);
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
