using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// What the OPEX sheets read of a terminal: its station layout (PlotArea_Total), its power
	/// generation, its control and communications (ControlSystem), and the manning and equipment
	/// weight its engineering works out, held here as data.
	/// </summary>
	public partial class Terminal : IQCostEngine
	{
		private readonly QCostValue _rootCostValue = CreateRootCostValue();

		private void CreateOpexSubComponents()
		{
			FacilitySystem layout = new FacilitySystem("Station layout", (int)TerminalSubComponent.StationLayout);
			layout.Properties.CreateProperty("PlotArea_Total", QValueType.Double, QUnitCategoryID.Area).Parse(0.0);
			SubProject.AddComponent(layout);
			SubProject.AddComponent(new TerminalPowerGeneration("Power generation"));
			ControlAndCommunications = new FacilitySystem("Control and communications", 0);
			ControlAndCommunications.Properties.CreateProperty("ControlSystem", QValueType.Integer).Parse(0);
		}

		public QCostValue RootCostValue
		{
			get { return _rootCostValue; }
		}

		public FacilitySystem ControlAndCommunications { get; private set; }

		public double TotalEquipmentWeightForConstruction_te { get; set; }

		public int ManningLevelBySystemTotal { get; set; }

		/// <summary>
		/// The crew that loading the export ships takes.
		/// </summary>
		public double ManningLevelForExportByShip { get; set; }
	}
}
