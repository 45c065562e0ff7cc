using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A pipeline from the component linked at its inbound end to the one at its outbound end.
	/// FlowType 0 is an oil line.
	/// </summary>
	public class Pipeline : QFieldDevComponent, IQTechnicalEngine, IComponentPipeline
	{
		public Pipeline(string DisplayName) : base(DisplayName)
		{
			_qPropTE.CreateProperty("Length", QValueType.Double, QUnitCategoryID.Length);
			_qPropTE.CreateProperty("FlowType", QValueType.Integer);
			_qPropTE.CreateProperty("HCLiquidFlow", QValueType.Double, QUnitCategoryID.OilFlowRate);
			_qPropTE.CreateProperty("ReceivingEndRiserWaterDepth", QValueType.Double, QUnitCategoryID.Length);
		}

		public override ComponentType ComponentType
		{
			get { return ComponentType.Pipeline; }
		}

		public override ComponentLocationType ComponentLocation
		{
			get { return ComponentLocationType.Offshore; }
		}

		public QProperties Properties
		{
			get { return _qPropTE; }
			set { _qPropTE = value; }
		}

		/// <summary>
		/// The values held here are all inputs, so there is nothing to derive.
		/// </summary>
		void IQTechnicalEngine.Calculate()
		{
		}

		double IComponentPipeline.LengthKm()
		{
			return _qPropTE["Length"].ToDouble(QUnitID.km);
		}
	}
}
