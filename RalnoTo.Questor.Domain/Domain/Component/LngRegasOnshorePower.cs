using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The power of an LNG plant: where it comes from (PowerGenerationType), its emergency power and
	/// its generation and distribution.
	/// </summary>
	public class LngRegasOnshorePower : QFieldDevSubComponent
	{
		public LngRegasOnshorePower(string DisplayName) : base(DisplayName)
		{
			SubComponentSubType = (int)LngRegasOnshore.LngRegasOnshoreSubcomponent.Power;
			_qPropTE.CreateProperty("PowerGenerationType", QValueType.Integer).Parse((int)PowerGenerationType.LocalGeneration);
			_qPropTE.CreateProperty("EmergencyPower", QValueType.Double, QUnitCategoryID.Power).Parse(0.0);
			PowerGenerationAndDistribution = new PowerGenerationAndDistribution(DisplayName);
		}

		public QProperties Properties
		{
			get { return _qPropTE; }
		}

		public PowerGenerationAndDistribution PowerGenerationAndDistribution { get; }
	}
}
