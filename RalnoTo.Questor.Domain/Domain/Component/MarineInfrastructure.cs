using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The jetty and tankers of an LNG plant: the size of a tanker (LngTankerSize).
	/// </summary>
	public class MarineInfrastructure : QFieldDevSubComponent
	{
		public MarineInfrastructure(string DisplayName) : base(DisplayName)
		{
			SubComponentSubType = (int)LngRegasOnshore.LngRegasOnshoreSubcomponent.MarineInfrastructure;
			_qPropTE.CreateProperty("LngTankerSize", QValueType.Double, QUnitCategoryID.Volume).Parse(0.0);
		}

		public QProperties Properties
		{
			get { return _qPropTE; }
		}
	}
}
