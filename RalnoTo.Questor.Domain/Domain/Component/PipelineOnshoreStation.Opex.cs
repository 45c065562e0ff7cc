using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// What the OPEX sheets read of a pipeline station: the fuel of its generators
	/// (FuelSupplyPower, a StationFuelSupplyType) and of its gas compressors
	/// (FuelSupplyGasCompression, a StationGasCompressionFuelSupplyType, null where it has none),
	/// its power and civils, and the compression power and manning its engineering works out,
	/// held here as data.
	/// </summary>
	public partial class PipelineOnshoreStation
	{
		private void CreateOpexProperties()
		{
			_qPropTE.CreateProperty("FuelSupplyPower", QValueType.Integer).Parse((int)StationFuelSupplyType.ExternalGas);
			_qPropTE.CreateProperty("FuelSupplyGasCompression", QValueType.Integer);
			Power = new PipelineOnshoreStationPower("Power");
			Civils = new Civils("Civils", 0);
		}

		public QProperties Properties
		{
			get { return _qPropTE; }
		}

		public PipelineOnshoreStationPower Power { get; private set; }

		public Civils Civils { get; private set; }

		public double GasCompressionPower_MW { get; set; }

		public int Manning { get; set; }

		public int ManningLevelBySystemTotal()
		{
			return Manning;
		}
	}
}
