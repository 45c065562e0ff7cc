using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Factory
{
	/// <summary>
	/// Creates the wells of an offshore field drilled by one rig.
	/// </summary>
	internal class DrillingFactory : ComponentFactory
	{
		public override QFieldDevComponent Create(string DisplayName, QFieldDevProject Project, object componentSpecific)
		{
			return new Drilling(DisplayName);
		}

		public override QFieldDevComponent Create(string DisplayName, string ID, QFieldDevProject Project, object componentSpecific)
		{
			return new Drilling(DisplayName, ID);
		}
	}
}
