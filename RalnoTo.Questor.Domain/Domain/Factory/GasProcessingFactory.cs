using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Factory
{
	/// <summary>
	/// Creates a gas processing train, which makes its own sulphur remover.
	/// </summary>
	internal class GasProcessingFactory : ComponentFactory
	{
		public override QFieldDevComponent Create(string DisplayName, QFieldDevProject Project, object componentSpecific)
		{
			return new GasProcessing(DisplayName);
		}

		public override QFieldDevComponent Create(string DisplayName, string ID, QFieldDevProject Project, object componentSpecific)
		{
			return new GasProcessing(DisplayName, ID);
		}
	}
}
