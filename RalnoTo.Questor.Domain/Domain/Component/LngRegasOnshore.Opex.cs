using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// What the OPEX sheets read of an onshore LNG plant: its rates (SendOutRate, InletCapacityLng),
	/// its systems (power, LNG processing, marine facilities, vapour handling, utilities, civils,
	/// control and communications), and the crews, weights, power, fuel gas and emissions its
	/// engineering works out, held as data in its properties, so that they are entered on its
	/// input sheet and kept in project files.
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
			_qPropTE.CreateProperty("OperatingCrew", QValueType.Integer).Parse(0);
			_qPropTE.CreateProperty("MaintenanceCrew", QValueType.Integer).Parse(0);
			_qPropTE.CreateProperty("TotalEquipmentWeight", QValueType.Double, QUnitCategoryID.Mass).Parse(0.0);
			_qPropTE.CreateProperty("CO2Emission_MMscfy", QValueType.Double).Parse(0.0);
			foreach (string name in new[] { "ExportGasFueledPower", "NonElectricCompressionPower" })
			{
				_qPropTE.CreateProperty(name, QValueType.Double, QUnitCategoryID.Power).Parse(0.0);
			}
			foreach (string name in new[] { "FlareRate", "FuelGasRequirements" })
			{
				_qPropTE.CreateProperty(name, QValueType.Double, QUnitCategoryID.GasFlow).Parse(0.0);
			}
			foreach (string name in new[] { "ExportRateNgl", "ExportRateLpg", "ExportRateGasoline" })
			{
				_qPropTE.CreateProperty(name, QValueType.Double, QUnitCategoryID.OilFlowRate).Parse(0.0);
			}
			Power = new LngRegasOnshorePower("Power");
			SubProject.AddComponent(Power);
			SubProject.AddComponent(new LngProcessing("LNG processing"));
			SubProject.AddComponent(new MarineInfrastructure("Marine infrastructure"));
			LngVapourHandling = new LngVapourHandling(_qPropTE["NonElectricCompressionPower"]);
			Utilities = new LngUtilities(_qPropTE["FuelGasRequirements"]);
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

		public int OperatingCrew => _qPropTE["OperatingCrew"].ToInt();

		public int MaintenanceCrew => _qPropTE["MaintenanceCrew"].ToInt();

		/// <summary>
		/// The weight of the plant's equipment.
		/// </summary>
		public double TotalEquipmentWeight(QUnitID unit)
		{
			return _qPropTE["TotalEquipmentWeight"].ToDouble(unit);
		}

		/// <summary>
		/// The power of the send-out gas compressors fuelled with export gas.
		/// </summary>
		public double ExportGasFueledPower_MW => _qPropTE["ExportGasFueledPower"].ToDouble(QUnitID.MW);

		public double CO2Emission_MMscfy => _qPropTE["CO2Emission_MMscfy"].ToDouble();

		public double FlareRate_MMscfd => _qPropTE["FlareRate"].ToDouble(QUnitID.MMscfd);

		public double ExportRateNgl_Mbbld => _qPropTE["ExportRateNgl"].ToDouble(QUnitID.Mbbl_per_day);

		public double ExportRateLpg_Mbbld => _qPropTE["ExportRateLpg"].ToDouble(QUnitID.Mbbl_per_day);

		public double ExportRateGasoline_Mbbld => _qPropTE["ExportRateGasoline"].ToDouble(QUnitID.Mbbl_per_day);
	}
}
