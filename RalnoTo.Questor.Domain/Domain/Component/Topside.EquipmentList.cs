/*
 * Builds the topside's equipment list afresh on every call from its own flags, counts and weights.
 * An item is added only when its flag is set or its count or weight is above zero, always in the
 * same order, so an empty list means none of the conditions holds.
 */
using System.Collections.Generic;
using RalnoTo.Questor.Domain.Component.EquipmentList;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The topside's equipment list: the equipment and facilities it carries, from the weights
	/// and equipment held on it.
	/// </summary>
	public partial class Topside : IEquipmentList
	{
		public IEnumerable<EquipmentItem> EquipmentItems()
		{
			List<EquipmentItem> items = new List<EquipmentItem>();
			if (HasTestSeparator)
			{
				// The test separator, multiphase meter and flare structure items carry a weight of
				// 0; only the helideck and the two weight-driven items pass a weight.
				items.Add(new EquipmentItem("Test separator", 1, 0d));
			}
			if (MultiphaseMeterCountValue > 0)
			{
				items.Add(new EquipmentItem("Multiphase meter", MultiphaseMeterCountValue, 0d));
			}
			if (HasFlareStructure)
			{
				items.Add(new EquipmentItem("Flare structure", 1, 0d));
			}
			if (HasHelideck)
			{
				items.Add(new EquipmentItem("Helideck", 1, HelideckWeight_te));
			}
			if (DrillingFacilitiesWeight > 0d)
			{
				items.Add(new EquipmentItem("Drilling facilities", 1, DrillingFacilitiesWeight));
			}
			if (UtilitiesMechanicalHandlingWeight_te > 0d)
			{
				items.Add(new EquipmentItem("Utilities and mechanical handling", 1, UtilitiesMechanicalHandlingWeight_te));
			}
			return items;
		}
	}
}
