using System;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Factory
{
	/// <summary>
	/// Creates the floaters of one type: tankers, semi-submersibles, cylindrical hulls, barges,
	/// spar buoys or TLPs.
	/// </summary>
	internal class FloaterFactory : ComponentFactory
	{
		private readonly ComponentType _type;

		public FloaterFactory(ComponentType type)
		{
			_type = type;
		}

		public override QFieldDevComponent Create(string DisplayName, QFieldDevProject Project, object componentSpecific)
		{
			return Create(DisplayName, Guid.NewGuid().ToString(), Project, componentSpecific);
		}

		public override QFieldDevComponent Create(string DisplayName, string ID, QFieldDevProject Project, object componentSpecific)
		{
			Floater floater = NewFloater(DisplayName, ID);
			floater.LeaseAdapter = new LeaseAdapter(floater, Project);
			return floater;
		}

		/// <summary>
		/// A tanker starts with an internal turret, a barge is of the barge kind; the OPEX sheets
		/// number new tankers 4, new semi-submersibles 1, barges 8 and cylindrical hulls 9.
		/// </summary>
		private Floater NewFloater(string DisplayName, string ID)
		{
			switch (_type)
			{
				case ComponentType.SparBuoy:
					return new SparBuoy(DisplayName, ID);
				case ComponentType.TLP:
					return new TLP(DisplayName, ID);
				case ComponentType.FPSO:
					return new Floater(DisplayName, ID, _type, 4, SpecificType.TankerFPSOWithInternalTurret);
				case ComponentType.Semisub:
					return new Floater(DisplayName, ID, _type, 1, SpecificType.SemisubTopSide);
				case ComponentType.Barge:
					return new Floater(DisplayName, ID, _type, 8, SpecificType.Barge);
				default:
					return new Floater(DisplayName, ID, _type, 9, SpecificType.None);
			}
		}
	}
}
