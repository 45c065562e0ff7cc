using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The power generation and distribution of a facility: its design power (CapacityDesignPower),
	/// the driver of its generators (DriverType) and its power factor (PowerFactor).
	/// </summary>
	public class PowerGenerationAndDistribution : QFieldDevSubComponent, IQTechnicalEngine
	{
		public PowerGenerationAndDistribution(string DisplayName) : base(DisplayName)
		{
			_qPropTE.CreateProperty("CapacityDesignPower", QValueType.Double, QUnitCategoryID.Power).Parse(0.0);
			_qPropTE.CreateProperty("DriverType", QValueType.Integer).Parse(0);
			_qPropTE.CreateProperty("PowerFactor", QValueType.Double).Parse(0.9);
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
	}
}
