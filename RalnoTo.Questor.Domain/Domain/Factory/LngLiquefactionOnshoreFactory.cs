/*
 * Creates LngLiquefactionOnshore components through the matching constructor, with the caller's ID
 * when given and without one otherwise. The project and componentSpecific arguments are ignored by
 * both overloads.
 */
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Factory
{
	/// <summary>
	/// Creates an onshore LNG liquefaction plant.
	/// </summary>
	internal class LngLiquefactionOnshoreFactory : ComponentFactory
	{
		public override QFieldDevComponent Create(string DisplayName, QFieldDevProject Project, object componentSpecific)
		{
			return new LngLiquefactionOnshore(DisplayName);
		}

		public override QFieldDevComponent Create(string DisplayName, string ID, QFieldDevProject Project, object componentSpecific)
		{
			return new LngLiquefactionOnshore(DisplayName, ID);
		}
	}
}
