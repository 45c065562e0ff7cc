using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Factory
{
	/// <summary>
	/// Creates the components of one type, each with the adapters that join it to its project.
	/// </summary>
	internal abstract class ComponentFactory
	{
		protected ComponentFactory()
		{
		}

		public abstract QFieldDevComponent Create(string DisplayName, QFieldDevProject Project, object componentSpecific);

		public abstract QFieldDevComponent Create(string DisplayName, string ID, QFieldDevProject Project, object componentSpecific);
	}
}
