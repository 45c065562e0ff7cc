using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// An offshore wind farm: its turbines, their substructure and the cables between them. Its
	/// cost is held as data.
	/// </summary>
	public class WindFarmOffshore : QFieldDevComponent, IQCostEngine, IQDecommDefaultCostEngine
	{
		private readonly QCostValue _rootCostValue = CreateRootCostValue();

		public WindFarmOffshore(string DisplayName) : base(DisplayName) {}

		public WindFarmOffshore(string DisplayName, string ID) : base(DisplayName, ID) {}

		public override ComponentType ComponentType
		{
			get { return ComponentType.WindFarmOffshore; }
		}

		public override ComponentLocationType ComponentLocation
		{
			get { return ComponentLocationType.Offshore; }
		}

		public QCostValue RootCostValue
		{
			get { return _rootCostValue; }
		}

		public int NumberOfTurbines { get; set; }

		public double TurbineSizeMW { get; set; }

		public double DistanceToOperationsBaseKm { get; set; }

		public double ArrayCableLengthKm { get; set; }

		public WindFarmSubstructureType SubstructureType { get; set; }
	}
}
