using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The wells of an onshore field drilled by one rig, by kind (ProductionWells, GIWells,
	/// WIWells). Whether its rigs are winterised and its region has high-pressure,
	/// high-temperature wells are held as data.
	/// </summary>
	public class DrillingOnshore : QFieldDevComponent, IComponentOnshoreDrilling
	{
		public DrillingOnshore(string DisplayName) : base(DisplayName)
		{
			CreateProperties();
		}

		public DrillingOnshore(string DisplayName, string ID) : base(DisplayName, ID)
		{
			CreateProperties();
		}

		private void CreateProperties()
		{
			_qPropTE.CreateProperty("ProductionWells", QValueType.Integer).Parse(0);
			_qPropTE.CreateProperty("GIWells", QValueType.Integer).Parse(0);
			_qPropTE.CreateProperty("WIWells", QValueType.Integer).Parse(0);
		}

		public override ComponentType ComponentType
		{
			get { return ComponentType.DrillingOnshore; }
		}

		public override ComponentLocationType ComponentLocation
		{
			get { return ComponentLocationType.Onshore; }
		}

		public QProperties Properties
		{
			get { return _qPropTE; }
		}

		public bool Winterised { get; set; }

		public bool HpHtRegion { get; set; }

		public bool Winterisation()
		{
			return Winterised;
		}

		public bool InHphtRegion()
		{
			return HpHtRegion;
		}
	}
}
