using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A power cable laid on the seabed from the component linked at its inbound end to the one at
	/// its outbound end. Its length and the power it carries are inputs; its cost is held as data.
	/// </summary>
	public class PowerCableOffshore : QFieldDevComponent, IQTechnicalEngine, IQCostEngine, IQDecommDefaultCostEngine, IComponentPowerCableOffshore
	{
		private readonly QCostValue _rootCostValue = CreateRootCostValue();

		public PowerCableOffshore(string DisplayName, string ID) : base(DisplayName, ID)
		{
			_qPropTE.CreateProperty("Length", QValueType.Double, QUnitCategoryID.Length).DisplayName = "Length";
			_qPropTE.CreateProperty("Power", QValueType.Double, QUnitCategoryID.Power).DisplayName = "Power";
		}

		public override ComponentType ComponentType
		{
			get { return ComponentType.PowerCableOffshore; }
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

		public QCostValue RootCostValue
		{
			get { return _rootCostValue; }
		}

		/// <summary>
		/// The values held here are all inputs, so there is nothing to derive.
		/// </summary>
		public void Calculate()
		{
		}

		public double CableLength_km
		{
			get { return _qPropTE["Length"].ToDouble(QUnitID.km); }
		}
	}
}
