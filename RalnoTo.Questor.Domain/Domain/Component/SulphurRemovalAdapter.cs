/*
 * Exposes a gas processing train's property bag to a sulphur remover: the acid gas removal process
 * as an enum, the feed conditions as a QStream, and the raw Process value. Every getter reads the
 * shared GasProcessing properties at the moment it is called, so later edits to those properties
 * show on the next read; nothing is cached here.
 */
using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// Hands a sulphur remover the feed gas and the acid gas removal process of its gas
	/// processing train.
	/// </summary>
	internal class SulphurRemovalAdapter : ISulphurRemovalAdapter
	{
		private readonly GasProcessing _gasProcessing;

		public SulphurRemovalAdapter(GasProcessing gasProcessing)
		{
			_gasProcessing = gasProcessing;
		}

		public SulphurRemover ChildComponent { get; set; }

		public AcidGasRemovalProcess AcidGasRemovalProcess
		{
			get { return (AcidGasRemovalProcess)Properties["AcidGasRemovalProcess"].ToInt(); }
		}

		public QStream InputStream
		{
			get
			{
				// A new QStream is built on every read from the current property values, so each
				// call sees the feed conditions as they stand at that moment.
				return new QStream
				{
					GasEquivalentFlowMMScfperDay = Properties["FeedGasFlow"].ToDouble(QUnitID.MMscfd),
					Pressure = Properties["FeedPressure"].ToDouble(QUnitID.bara),
					Temperature = Properties["FeedTemperature"].ToDouble(QUnitID.degC),
					TotalMW = Properties["FeedMolWeight"].ToDouble(),
					H2Sppm = Properties["FeedH2S"].ToDouble(QUnitID.ppm),
					CO2Percentage = Properties["FeedCO2"].ToDouble(QUnitID.percent),
					LiquidDensity = Properties["FeedLiquidDensity"].ToDouble(QUnitID.Sg)
				};
			}
		}

		public QValue Process
		{
			get { return Properties[SulphurRemover.PropertyName.Process]; }
		}

		private QProperties Properties
		{
			get { return _gasProcessing.Properties; }
		}
	}
}
