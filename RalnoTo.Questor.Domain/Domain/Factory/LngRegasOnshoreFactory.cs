/*
 * Creates LngRegasOnshore components, calling the two-argument constructor when an ID is supplied
 * and the one-argument constructor otherwise. Neither overload uses the project or
 * componentSpecific argument.
 */
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Factory
{
	/// <summary>
	/// Creates an onshore LNG regasification plant.
	/// </summary>
	internal class LngRegasOnshoreFactory : ComponentFactory
	{
		public override QFieldDevComponent Create(string DisplayName, QFieldDevProject Project, object componentSpecific)
		{
			return new LngRegasOnshore(DisplayName);
		}

		public override QFieldDevComponent Create(string DisplayName, string ID, QFieldDevProject Project, object componentSpecific)
		{
			return new LngRegasOnshore(DisplayName, ID);
		}
	}
}
