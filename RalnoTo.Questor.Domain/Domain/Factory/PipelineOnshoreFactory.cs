using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Factory
{
	/// <summary>
	/// Creates an onshore pipeline of the project with the adapter that gives it the site's
	/// climate.
	/// </summary>
	internal class PipelineOnshoreFactory : ComponentFactory
	{
		public override QFieldDevComponent Create(string DisplayName, QFieldDevProject Project, object componentSpecific)
		{
			return new PipelineOnshore(DisplayName, Project, new PipelineOnshoreAdapter());
		}

		public override QFieldDevComponent Create(string DisplayName, string ID, QFieldDevProject Project, object componentSpecific)
		{
			return new PipelineOnshore(DisplayName, ID, Project, new PipelineOnshoreAdapter());
		}

		/// <summary>
		/// The climate is that of the onshore technical database.
		/// </summary>
		private class PipelineOnshoreAdapter : IPipelineOnshoreAdapter
		{
			public double MinAmbientAirTemperature_degC
			{
				get { return JetDBReader.TechnicalOnshore.GetItem(DataItem.MinAmbientAirTemperature, QUnitID.degC); }
			}
		}
	}
}
