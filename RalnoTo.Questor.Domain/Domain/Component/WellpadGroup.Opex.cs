using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// What the OPEX sheets read of a wellpad group: its wells by kind (WellCount_...), the plot
	/// of its facilities (Civils_TotalFacilitiesPlotArea), how its wells are controlled, and the
	/// equipment weight, power and meters its engineering works out, held here as data.
	/// </summary>
	public partial class WellpadGroup : IQCostEngine
	{
		private readonly QCostValue _rootCostValue = CreateRootCostValue();

		private void CreateOpexProperties()
		{
			foreach (string kind in new[] { "GasInjection", "ProductionGasLift", "ProductionNatural", "ProductionPumped", "WaterInjection" })
			{
				_qPropTE.CreateProperty("WellCount_" + kind, QValueType.Integer).Parse(0);
			}
			_qPropTE.CreateProperty("Civils_TotalFacilitiesPlotArea", QValueType.Double, QUnitCategoryID.Area).Parse(0.0);
		}

		public QProperties Properties
		{
			get { return _qPropTE; }
		}

		public QCostValue RootCostValue
		{
			get { return _rootCostValue; }
		}

		public ControlType ControlMethod { get; set; }

		public double TotalEquipmentWeightForOpex_te { get; set; }

		public double PowerGeneratedLocally_MW { get; set; }

		public int MultiphaseMeters { get; set; }

		public double PowerGeneratedLocaly_MW()
		{
			return PowerGeneratedLocally_MW;
		}

		public int MultiphaseMeterCount()
		{
			return MultiphaseMeters;
		}
	}
}
