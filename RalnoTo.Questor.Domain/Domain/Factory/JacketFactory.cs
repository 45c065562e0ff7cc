/*
 * Creates Jacket components, passing the ID through when one is given and otherwise calling the
 * one-argument Jacket constructor; the project and componentSpecific arguments are not used.
 */
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Factory
{
	/// <summary>
	/// Creates a jacket.
	/// </summary>
	internal class JacketFactory : ComponentFactory
	{
		public override QFieldDevComponent Create(string DisplayName, QFieldDevProject Project, object componentSpecific)
		{
			return new Jacket(DisplayName);
		}

		public override QFieldDevComponent Create(string DisplayName, string ID, QFieldDevProject Project, object componentSpecific)
		{
			return new Jacket(DisplayName, ID);
		}
	}
}
