using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// What the OPEX sheets read of a topside: its functions, weights, power and emissions, which
	/// the topside's engineering works out and are held as data in its properties (entered on its
	/// input sheet, kept in project files), its cost and its lease.
	/// </summary>
	public partial class Topside : IQCostEngine, IComponentSuperstructure
	{
		private readonly QCostValue _rootCostValue = CreateRootCostValue();

		public QCostValue RootCostValue
		{
			get { return _rootCostValue; }
		}

		/// <summary>
		/// Gives the power brought to the topside by cable.
		/// </summary>
		public ITopsideAdapter Adapter { get; set; }

		#region functions
		/// <summary>
		/// What the topside is for, as picked from its menu when it is placed; the project file
		/// keeps them with the other properties.
		/// </summary>
		public bool FunctionProduction
		{
			get { return _qPropTE["FunctionProduction"].ToBoolean(); }
			set { _qPropTE["FunctionProduction"].Parse(value); }
		}

		public bool FunctionQuarters
		{
			get { return _qPropTE["FunctionQuarters"].ToBoolean(); }
			set { _qPropTE["FunctionQuarters"].Parse(value); }
		}

		public bool FunctionCompression
		{
			get { return _qPropTE["FunctionCompression"].ToBoolean(); }
			set { _qPropTE["FunctionCompression"].Parse(value); }
		}

		public bool FunctionDrilling
		{
			get { return _qPropTE["FunctionDrilling"].ToBoolean(); }
			set { _qPropTE["FunctionDrilling"].Parse(value); }
		}

		public bool FunctionWellhead
		{
			get { return _qPropTE["FunctionWellhead"].ToBoolean(); }
			set { _qPropTE["FunctionWellhead"].Parse(value); }
		}

		public bool functionProduction()
		{
			return FunctionProduction;
		}

		public bool functionQuarters()
		{
			return FunctionQuarters;
		}

		public bool functionCompression()
		{
			return FunctionCompression;
		}

		public bool functionDrilling()
		{
			return FunctionDrilling;
		}

		public bool functionWellhead()
		{
			return FunctionWellhead;
		}
		#endregion

		/// <summary>
		/// The jacket, gravity base or floater the topside stands on: the first such neighbour
		/// linked at either end; null when it has none.
		/// </summary>
		public QFieldDevComponent SubStructure()
		{
			foreach (QFieldDevComponent neighbour in InboundLinks)
			{
				if (neighbour.IsSubstructure())
				{
					return neighbour;
				}
			}
			foreach (QFieldDevComponent neighbour in OutboundLinks)
			{
				if (neighbour.IsSubstructure())
				{
					return neighbour;
				}
			}
			return null;
		}

		/// <summary>
		/// The sub-component whose SubComponentSubType is the given number, or null.
		/// </summary>
		public new QFieldDevSubComponent GetSubComponent(int subType)
		{
			return base.GetSubComponent(subType);
		}

		#region weights, equipment and emissions
		/// <summary>
		/// Creates the values the topside's engineering works out, which the OPEX sheets read, as
		/// its properties: weights, counts and flags, powers and emissions.
		/// </summary>
		private void CreateOpexProperties()
		{
			foreach (string name in new[] { "DryWeight", "DrillingFacilitiesWeight", "UtilitiesMechanicalHandlingWeight", "HelideckWeight" })
			{
				_qPropTE.CreateProperty(name, QValueType.Double, QUnitCategoryID.Mass).Parse(0.0);
			}
			foreach (string name in new[] { "MultiphaseMeterCount", "NumberOfPersonnel" })
			{
				_qPropTE.CreateProperty(name, QValueType.Integer).Parse(0);
			}
			foreach (string name in new[] { "HasFlareStructure", "HasTestSeparator", "HasHelideck", "IsWaterInjectionElectricallyVFDDriven" })
			{
				_qPropTE.CreateProperty(name, QValueType.Boolean).Parse(false);
			}
			foreach (string name in new[] { "EmergencyPowerRequired", "TotalWIPowerRequirement_ElectricVFD", "OilExportFuelGasPowerRequirement",
				"TotalOilExportFuelGasPowerRequirement", "UtilitiesHeatingMediumPowerRequirement", "TotalDesignWasteHeatRecovered",
				"TotalOtsgPowerAvailable", "ElectricalPowerAllLoads", "ElectricalPowerGasTurbineLoads", "CompressorPowerNonElectric",
				"WaterInjectionPower", "TotalElectricalCompression", "TotalElectricalWaterInjection", "OffshoreWindPowerFuelGasOffset" })
			{
				_qPropTE.CreateProperty(name, QValueType.Double, QUnitCategoryID.Power).Parse(0.0);
			}
			_qPropTE.CreateProperty("CO2Emission_MMscfy", QValueType.Double).Parse(0.0);
		}

		public double DryWeight => _qPropTE["DryWeight"].ToDouble(QUnitID.tonne);

		public double DrillingFacilitiesWeight => _qPropTE["DrillingFacilitiesWeight"].ToDouble(QUnitID.tonne);

		public double UtilitiesMechanicalHandlingWeight_te => _qPropTE["UtilitiesMechanicalHandlingWeight"].ToDouble(QUnitID.tonne);

		public int MultiphaseMeterCountValue => _qPropTE["MultiphaseMeterCount"].ToInt();

		public int MultiphaseMeterCount()
		{
			return MultiphaseMeterCountValue;
		}

		public double CO2Emission_MMscfy => _qPropTE["CO2Emission_MMscfy"].ToDouble();

		public bool HasFlareStructure => _qPropTE["HasFlareStructure"].ToBoolean();

		public bool HasTestSeparator => _qPropTE["HasTestSeparator"].ToBoolean();
		#endregion

		#region power
		public double EmergencyPowerRequired_MW => Power("EmergencyPowerRequired");

		public bool IsWaterInjectionElectricallyVFDDriven => _qPropTE["IsWaterInjectionElectricallyVFDDriven"].ToBoolean();

		public double TotalWIPowerRequirement_ElectricVFD_MW => Power("TotalWIPowerRequirement_ElectricVFD");

		public double OilExportFuelGasPowerRequirement_MW => Power("OilExportFuelGasPowerRequirement");

		public double TotalOilExportFuelGasPowerRequirement_MW => Power("TotalOilExportFuelGasPowerRequirement");

		public double UtilitiesHeatingMediumPowerRequirement_MW => Power("UtilitiesHeatingMediumPowerRequirement");

		public double TotalDesignWasteHeatRecovered_MW => Power("TotalDesignWasteHeatRecovered");

		public double TotalOtsgPowerAvailable_MW => Power("TotalOtsgPowerAvailable");

		/// <summary>
		/// The power of that name, in MW.
		/// </summary>
		private double Power(string name)
		{
			return _qPropTE[name].ToDouble(QUnitID.MW);
		}
		#endregion

		#region IComponentSuperstructure
		public int OpexNumberOfPersonnel()
		{
			return _qPropTE["NumberOfPersonnel"].ToInt();
		}

		/// <summary>
		/// Electric power generated on the topside with fuel gas; with includeAllLoads every load,
		/// else only the loads driven by gas turbines.
		/// </summary>
		public double ElectricalPowerGenerationRequiringFuelGas_MW(bool includeAllLoads)
		{
			return Power(includeAllLoads ? "ElectricalPowerAllLoads" : "ElectricalPowerGasTurbineLoads");
		}

		public double CompressorPowerNonElectricRequiredMW()
		{
			return Power("CompressorPowerNonElectric");
		}

		public double WaterInjectionPowerRequiredMW()
		{
			return Power("WaterInjectionPower");
		}

		public double TotalElectricalCompressionPowerMW()
		{
			return Power("TotalElectricalCompression");
		}

		public double TotalElectricalWaterInjectionPowerMW()
		{
			return Power("TotalElectricalWaterInjection");
		}

		/// <summary>
		/// The fuel gas power that the power from a linked wind farm saves.
		/// </summary>
		public double OffshoreWindPowerFuelGasOffset_MW()
		{
			return Power("OffshoreWindPowerFuelGasOffset");
		}

		public bool HasHelideck => _qPropTE["HasHelideck"].ToBoolean();

		public double HelideckWeight_te => _qPropTE["HelideckWeight"].ToDouble(QUnitID.tonne);
		#endregion
	}
}
