using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// What the OPEX sheets read of a production facility: its capacities (CapacityExportGas,
	/// TotalOilCond, TotalGas and the liquid flows of NGL, LPG and gasoline), its systems with its
	/// gas processing train (GProc, whose sulphur remover sizes the sulphur plant), and the
	/// power, manning, weights and emissions its engineering works out, held here as data.
	/// </summary>
	public partial class ProductionFacility : IQCostEngine
	{
		private readonly QCostValue _rootCostValue = CreateRootCostValue();

		private void CreateOpexProperties()
		{
			_qPropTE.CreateProperty("CapacityExportGas", QValueType.Double, QUnitCategoryID.GasFlow).Parse(0.0);
			_qPropTE.CreateProperty("TotalOilCond", QValueType.Double, QUnitCategoryID.OilFlowRate).Parse(0.0);
			_qPropTE.CreateProperty("TotalGas", QValueType.Double, QUnitCategoryID.GasFlow).Parse(0.0);
			_qPropTE.CreateProperty("LiquidNGLFlow", QValueType.Double, QUnitCategoryID.OilFlowRate).Parse(0.0);
			_qPropTE.CreateProperty("LiquidLPGFlow", QValueType.Double, QUnitCategoryID.OilFlowRate).Parse(0.0);
			_qPropTE.CreateProperty("LiquidGasolineFlow", QValueType.Double, QUnitCategoryID.OilFlowRate).Parse(0.0);
			SubProject.AddComponent(new ProductionFacilityPowerGeneration("Power generation"));
			SubProject.AddComponent(new ProductionFacilityUtilities("Utilities"));
			SubProject.AddComponent(new Civils("Dimensions", (int)ProductionFacilitySubComponent.Dimensions));
			SubProject.AddComponent(new ProductionFacilityWaterInjection("Water injection"));
			SubProject.AddComponent(new ProductExport("Export"));
			SubProject.AddComponent(new GasProcessing("Gas processing") { SubComponentSubType = (int)ProductionFacilitySubComponent.GProc });
		}

		public QCostValue RootCostValue
		{
			get { return _rootCostValue; }
		}

		#region power
		public double ElectricalCompressorPower_MW { get; set; }

		public double ElectricalWaterInjectionPower_MW { get; set; }

		public double ElectricalVFDWaterInjectionPower_MW { get; set; }

		public double ElectricalExportPumpPower_MW { get; set; }

		public double NonElectricCompressorPower_MW { get; set; }

		public double TotalElectricalCompressorPower_MW()
		{
			return ElectricalCompressorPower_MW;
		}

		public double TotalElectricalWaterInjectionPower_MW()
		{
			return ElectricalWaterInjectionPower_MW;
		}

		public double TotalElectricalVFDWaterInjectionPower_MW()
		{
			return ElectricalVFDWaterInjectionPower_MW;
		}

		public double TotalElectricalExportPumpPower_MW()
		{
			return ElectricalExportPumpPower_MW;
		}

		public double CompressorPowerNonElectricRequired_MW()
		{
			return NonElectricCompressorPower_MW;
		}
		#endregion

		#region layout, manning and emissions
		/// <summary>
		/// True for a facility that only gathers the wells' flow for another to process.
		/// </summary>
		public bool ManifoldStation { get; set; }

		public bool IsManifoldStation()
		{
			return ManifoldStation;
		}

		public bool HasFlareAndVentBeenSelected { get; set; }

		public bool HasTestSeparator { get; set; }

		public int Manning { get; set; }

		public int ManningLevelBySystemTotal()
		{
			return Manning;
		}

		public int MultiphaseMeters { get; set; }

		public int MultiphaseMeterCount()
		{
			return MultiphaseMeters;
		}

		/// <summary>
		/// The weight of the facility's equipment, in tonnes.
		/// </summary>
		public double TotalEquipmentWeight_te { get; set; }

		public double GetTotalEquipmentWeight(QUnitID unit)
		{
			return CoreUnitDatabase.Convert(QUnitCategoryID.Mass, QUnitID.tonne, unit, TotalEquipmentWeight_te);
		}

		public double CO2Emission_MMscfy { get; set; }

		public double FlareRate_MMscfd { get; set; }
		#endregion
	}
}
