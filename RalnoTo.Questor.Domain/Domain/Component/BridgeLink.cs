using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A bridge between two platforms: the topsides it joins are linked at its inbound end. Its
	/// cost is held as data.
	/// </summary>
	public class BridgeLink : QFieldDevComponent, IQCostEngine, IQDecommDefaultCostEngine, IUiAlternativeImage
	{
		private readonly QCostValue _rootCostValue = CreateRootCostValue();

		public BridgeLink(string DisplayName, string ID) : base(DisplayName, ID)
		{
			// Whether the schematic pictures the bridge turned a quarter round.
			_qPropTE.CreateProperty("Rotated", QValueType.Boolean).Parse(false);
		}

		public override ComponentType ComponentType
		{
			get { return ComponentType.BridgeLink; }
		}

		public override ComponentLocationType ComponentLocation
		{
			get { return ComponentLocationType.Offshore; }
		}

		public QCostValue RootCostValue
		{
			get { return _rootCostValue; }
		}

		public bool IsAlternative
		{
			get { return _qPropTE["Rotated"].ToBoolean(); }
			set { _qPropTE["Rotated"].Parse(value); }
		}

		public string ImageNameRegular
		{
			get { return "BRIDGE_LINK"; }
		}

		public string ImageNameAlternative
		{
			get { return "BRIDGE_LINK_ROTATED"; }
		}
	}
}
