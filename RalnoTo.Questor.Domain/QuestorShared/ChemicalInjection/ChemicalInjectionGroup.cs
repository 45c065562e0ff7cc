using System.Collections.Generic;
using System.Linq;
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.QuestorShared.ChemicalInjection
{
	/// <summary>
	/// A group of chemical injection systems, such as the production chemicals.
	/// </summary>
	public class ChemicalInjectionGroup : QFieldDevSubComponent
	{
		private readonly List<ChemicalInjectionSystem> _systems;

		public ChemicalInjectionGroup(string name, int groupId, params ChemicalInjectionSystem[] systems)
			: base(name)
		{
			GroupId = groupId;
			_systems = systems.ToList();
		}

		public int GroupId { get; }

		public IEnumerable<ChemicalInjectionSystem> Systems
		{
			get { return _systems; }
		}

		/// <summary>
		/// The system of that chemical; null when the group has none.
		/// </summary>
		public ChemicalInjectionSystem GetSystem(int chemicalId)
		{
			return _systems.FirstOrDefault(s => s.ChemicalId == chemicalId);
		}
	}
}
