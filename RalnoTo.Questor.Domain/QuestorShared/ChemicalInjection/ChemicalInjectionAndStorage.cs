using System.Collections.Generic;
using System.Linq;
using RalnoTo.Questor.DataAccess;

namespace RalnoTo.Questor.QuestorShared.ChemicalInjection
{
	/// <summary>
	/// The chemical injection and storage of a facility's utilities: every group and chemical of
	/// the standard set, each with the dosage rate the facility uses. Rates start at typical
	/// values.
	/// </summary>
	public class ChemicalInjectionAndStorage
	{
		private readonly List<ChemicalInjectionGroup> _groups;

		public ChemicalInjectionAndStorage()
		{
			_groups = new List<ChemicalInjectionGroup>
			{
				new ChemicalInjectionGroup("Production chemicals", 1,
					new ChemicalInjectionSystem("Corrosion inhibitor", 1, ChemicalInjectionStream.OilProduction, (ulong)DataItem.ChemicalCorrosionInhibitorCost.ID, 20),
					new ChemicalInjectionSystem("Demulsifier", 2, ChemicalInjectionStream.OilProduction, (ulong)DataItem.ChemicalDemulsifierCost.ID, 15),
					new ChemicalInjectionSystem("Hydrate inhibitor", 3, ChemicalInjectionStream.GasProduction, (ulong)DataItem.ChemicalHydrateInhibitorCost.ID, 5),
					new ChemicalInjectionSystem("Scale inhibitor", 4, ChemicalInjectionStream.ProducedWater, (ulong)DataItem.ChemicalScaleInhibitorCost.ID, 10)),
				new ChemicalInjectionGroup("Water injection chemicals", 2,
					new ChemicalInjectionSystem("Biocide", 5, ChemicalInjectionStream.InjectedWater, (ulong)DataItem.ChemicalBiocideCost.ID, 5),
					new ChemicalInjectionSystem("Oxygen scavenger", 6, ChemicalInjectionStream.InjectedWater, (ulong)DataItem.ChemicalOxygenScavengerCost.ID, 5))
			};
		}

		public IReadOnlyList<ChemicalInjectionGroup> Groups
		{
			get { return _groups; }
		}

		/// <summary>
		/// The group of that id; null when there is none.
		/// </summary>
		public ChemicalInjectionGroup GetGroup(int groupId)
		{
			return _groups.FirstOrDefault(g => g.GroupId == groupId);
		}
	}
}
