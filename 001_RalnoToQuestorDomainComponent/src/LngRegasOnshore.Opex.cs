using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// What the OPEX sheets read of an onshore LNG plant: its rates (SendOutRate, InletCapacityLng),
	/// its systems (power, LNG processing, marine facilities, vapour handling, utilities, civils,
	/// control and communications), and the crews, weights, power and emissions its engineering
	/// works out, held here as data.
	/// </summary>
	public partial class LngRegasOnshore : IQCostEngine, IComponentLngRegasOnshore
	{
		/// <summary>
		/// The sub-components of an LNG plant, by SubComponentSubType.
		/// </summary>
		public enum LngRegasOnshoreSubcomponent
		{
			Power = 1,
			LngProcess,
			Marine,
			LngProcessing = LngProcess,
			MarineInfrastructure = Marine
		}

		private readonly QCostValue _rootCostValue = CreateRootCostValue();

		private void CreateOpexProperties()
		{
			_qPropTE.CreateProperty("SendOutRate", QValueType.Double, QUnitCategoryID.GasFlow).Parse(0.0);
			_qPropTE.CreateProperty("InletCapacityLng", QValueType.Double, QUnitCategoryID.OilFlowRate).Parse(0.0);
			Power = new LngRegasOnshorePower("Power");
			SubProject.AddComponent(Power);
			SubProject.AddComponent(new LngProcessing("LNG processing"));
			SubProject.AddComponent(new MarineInfrastructure("Marine infrastructure"));
			LngVapourHandling = new LngVapourHandling();
			Utilities = new LngUtilities();
			Civils = new Civils("Civils", 0);
			ControlAndCommunications = new FacilitySystem("Control and communications", 0);
			ControlAndCommunications.Properties.CreateProperty("ControlSystem", QValueType.Integer).Parse(0);
		}

		public QCostValue RootCostValue
		{
			get { return _rootCostValue; }
		}

		/// <summary>
		/// The sub-component of that type; null when the plant has none.
		/// </summary>
		public QFieldDevSubComponent GetSubcomponentFromType(LngRegasOnshoreSubcomponent type)
		{
			return GetSubComponent((int)type);
		}

		public LngRegasOnshorePower Power { get; private set; }

		public LngVapourHandling LngVapourHandling { get; private set; }

		public LngUtilities Utilities { get; private set; }

		public Civils Civils { get; private set; }

		public FacilitySystem ControlAndCommunications { get; private set; }

		public int OperatingCrew { get; set; }

		public int MaintenanceCrew { get; set; }

		/// <summary>
		/// The weight of the plant's equipment, in tonnes.
		/// </summary>
		public double TotalEquipmentWeight_te { get; set; }

		public double TotalEquipmentWeight(QUnitID unit)
		{
			return CoreUnitDatabase.Convert(QUnitCategoryID.Mass, QUnitID.tonne, unit, TotalEquipmentWeight_te);
		}

		/// <summary>
		/// The power of the send-out gas compressors fuelled with export gas.
		/// </summary>
		public double ExportGasFueledPower_MW { get; set; }

		public double CO2Emission_MMscfy { get; set; }

		public double FlareRate_MMscfd { get; set; }

		public double ExportRateNgl_Mbbld { get; set; }

		public double ExportRateLpg_Mbbld { get; set; }

		public double ExportRateGasoline_Mbbld { get; set; }
	}
}
