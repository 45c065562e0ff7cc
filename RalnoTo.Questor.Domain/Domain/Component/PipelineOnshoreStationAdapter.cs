namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// Joins a station to the onshore pipeline it stands on.
	/// </summary>
	internal class PipelineOnshoreStationAdapter : ICompAdapter
	{
		public PipelineOnshoreStationAdapter(PipelineOnshore pipeline)
		{
			Pipeline = pipeline;
		}

		public PipelineOnshore Pipeline { get; }
	}
}
