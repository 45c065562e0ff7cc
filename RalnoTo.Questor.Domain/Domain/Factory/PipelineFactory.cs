/*
 * Creates Pipeline components by passing the display name, and the ID when supplied, straight to
 * the Pipeline constructors. The project and componentSpecific arguments are not read.
 */
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Factory
{
	/// <summary>
	/// Creates an offshore pipeline, with its installation sub-component.
	/// </summary>
	internal class PipelineFactory : ComponentFactory
	{
		public override QFieldDevComponent Create(string DisplayName, QFieldDevProject Project, object componentSpecific)
		{
			return new Pipeline(DisplayName);
		}

		public override QFieldDevComponent Create(string DisplayName, string ID, QFieldDevProject Project, object componentSpecific)
		{
			return new Pipeline(DisplayName, ID);
		}
	}
}
