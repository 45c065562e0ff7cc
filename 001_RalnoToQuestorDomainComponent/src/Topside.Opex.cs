using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component.Leasing;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// What the OPEX sheets read of a topside: its functions, weights, power and emissions, which
	/// the topside's engineering works out and are held here as data, its cost and its lease.
	/// </summary>
	public partial class Topside : IQCostEngine, IComponentSuperstructure, ILease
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
		public double DryWeight { get; set; }

		public double DrillingFacilitiesWeight { get; set; }

		public double UtilitiesMechanicalHandlingWeight_te { get; set; }

		public int MultiphaseMeterCountValue { get; set; }

		public int MultiphaseMeterCount()
		{
			return MultiphaseMeterCountValue;
		}

		public double CO2Emission_MMscfy { get; set; }

		public bool HasFlareStructure { get; set; }

		public bool HasTestSeparator { get; set; }
		#endregion

		#region power
		public double EmergencyPowerRequired_MW { get; set; }

		public bool IsWaterInjectionElectricallyVFDDriven { get; set; }

		public double TotalWIPowerRequirement_ElectricVFD_MW { get; set; }

		public double OilExportFuelGasPowerRequirement_MW { get; set; }

		public double TotalOilExportFuelGasPowerRequirement_MW { get; set; }

		public double UtilitiesHeatingMediumPowerRequirement_MW { get; set; }

		public double TotalDesignWasteHeatRecovered_MW { get; set; }

		public double TotalOtsgPowerAvailable_MW { get; set; }

		/// <summary>
		/// Electric power generated on the topside with fuel gas; the larger figure counts every
		/// load, the smaller only the loads driven by gas turbines.
		/// </summary>
		public double ElectricalPowerAllLoads_MW { get; set; }

		public double ElectricalPowerGasTurbineLoads_MW { get; set; }

		public double CompressorPowerNonElectric_MW { get; set; }

		public double WaterInjectionPower_MW { get; set; }

		public double TotalElectricalCompression_MW { get; set; }

		public double TotalElectricalWaterInjection_MW { get; set; }

		/// <summary>
		/// The fuel gas power that the power from a linked wind farm saves.
		/// </summary>
		public double OffshoreWindPowerFuelGasOffset { get; set; }
		#endregion

		#region IComponentSuperstructure
		public int NumberOfPersonnel { get; set; }

		public int OpexNumberOfPersonnel()
		{
			return NumberOfPersonnel;
		}

		public double ElectricalPowerGenerationRequiringFuelGas_MW(bool includeAllLoads)
		{
			return includeAllLoads ? ElectricalPowerAllLoads_MW : ElectricalPowerGasTurbineLoads_MW;
		}

		public double CompressorPowerNonElectricRequiredMW()
		{
			return CompressorPowerNonElectric_MW;
		}

		public double WaterInjectionPowerRequiredMW()
		{
			return WaterInjectionPower_MW;
		}

		public double TotalElectricalCompressionPowerMW()
		{
			return TotalElectricalCompression_MW;
		}

		public double TotalElectricalWaterInjectionPowerMW()
		{
			return TotalElectricalWaterInjection_MW;
		}

		public double OffshoreWindPowerFuelGasOffset_MW()
		{
			return OffshoreWindPowerFuelGasOffset;
		}

		public bool HasHelideck { get; set; }

		public double HelideckWeight_te { get; set; }
		#endregion

		#region ILease
		public bool IsLeased { get; set; }

		public double TotalCapexCost { get; set; }

		public double TotalDecomCost { get; set; }

		public double ScrapCost { get; set; }

		public bool LeaseCompanyIncursOpex { get; set; }
		#endregion
	}
}
