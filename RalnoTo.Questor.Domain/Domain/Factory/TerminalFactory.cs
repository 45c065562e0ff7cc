/*
 * Creates Terminal components. Without an ID, the one-argument Terminal constructor generates a
 * GUID string, so both overloads end in the same two-argument constructor.
 */
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Factory
{
	/// <summary>
	/// Creates an onshore terminal facility.
	/// </summary>
	internal class TerminalFactory : ComponentFactory
	{
		public override QFieldDevComponent Create(string DisplayName, QFieldDevProject Project, object componentSpecific)
		{
			return new Terminal(DisplayName);
		}

		public override QFieldDevComponent Create(string DisplayName, string ID, QFieldDevProject Project, object componentSpecific)
		{
			return new Terminal(DisplayName, ID);
		}
	}
}
