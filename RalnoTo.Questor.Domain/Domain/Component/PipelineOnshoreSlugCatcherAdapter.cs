namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// Joins a slug catcher to the onshore pipeline it serves.
	/// </summary>
	internal class PipelineOnshoreSlugCatcherAdapter : ICompAdapter
	{
		public PipelineOnshoreSlugCatcherAdapter(PipelineOnshore pipeline)
		{
			Pipeline = pipeline;
		}

		public PipelineOnshore Pipeline { get; }
	}
}
