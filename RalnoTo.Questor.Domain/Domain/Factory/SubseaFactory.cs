/*
 * Creates Subsea components, forwarding the display name and, when given, the ID to the Subsea
 * constructors. The project and componentSpecific arguments are unused.
 */
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Factory
{
	/// <summary>
	/// Creates a subsea development.
	/// </summary>
	internal class SubseaFactory : ComponentFactory
	{
		public override QFieldDevComponent Create(string DisplayName, QFieldDevProject Project, object componentSpecific)
		{
			return new Subsea(DisplayName);
		}

		public override QFieldDevComponent Create(string DisplayName, string ID, QFieldDevProject Project, object componentSpecific)
		{
			return new Subsea(DisplayName, ID);
		}
	}
}
