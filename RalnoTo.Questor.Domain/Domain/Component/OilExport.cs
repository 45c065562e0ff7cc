/*
 * Models a topside's oil export unit: the constructor tags the sub-component with its topsides
 * sub-type and adds a metering capacity property, which Properties exposes.
 */
using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The oil export unit of a topside.
	/// </summary>
	public class OilExport : QFieldDevSubComponent
	{
		public OilExport(string DisplayName) : base(DisplayName)
		{
			SubComponentSubType = (int)Topside.TopsidesSubComponent.OilExport;
			_qPropTE.CreateProperty("MeteringCapacity", QValueType.Double, QUnitCategoryID.OilFlowRate);
		}

		public QProperties Properties
		{
			get { return _qPropTE; }
		}
	}
}
