using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The power generation of a terminal: where its power comes from (Type, a
	/// PowerGenerationType), its emergency power (EmergencyPower) and its generation and
	/// distribution.
	/// </summary>
	public class TerminalPowerGeneration : QFieldDevSubComponent, IQTechnicalEngine
	{
		public TerminalPowerGeneration(string DisplayName) : base(DisplayName)
		{
			SubComponentSubType = (int)Terminal.TerminalSubComponent.Power;
			_qPropTE.CreateProperty("Type", QValueType.Integer).Parse((int)PowerGenerationType.DistributionOnly);
			_qPropTE.CreateProperty("EmergencyPower", QValueType.Double, QUnitCategoryID.Power).Parse(0.0);
			PowerGenerationAndDistribution = new PowerGenerationAndDistribution(DisplayName);
		}

		public QProperties Properties
		{
			get { return _qPropTE; }
			set { _qPropTE = value; }
		}

		public PowerGenerationAndDistribution PowerGenerationAndDistribution { get; }

		/// <summary>
		/// The values held here are all inputs, so there is nothing to derive.
		/// </summary>
		void IQTechnicalEngine.Calculate()
		{
		}
	}
}
