/*
 * Holds the pipelines an onshore link carries and shows them as generic components. All builds a
 * new list on each call, and Add casts its argument, so only a PipelineOnshore can be added.
 */
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// The pipelines an onshore link carries.
	/// </summary>
	public class OnshoreLinkContent : ILinkContent
	{
		public OnshoreLinkContent()
		{
			Pipeline = new LinkComponentList<PipelineOnshore>();
		}

		public LinkComponentList<PipelineOnshore> Pipeline { get; }

		public LinkComponentList<QFieldDevComponent> All
		{
			get { return new LinkComponentList<QFieldDevComponent>(Pipeline.Components); }
		}

		public void Add(QFieldDevComponent component)
		{
			Pipeline.Add((PipelineOnshore)component);
		}
	}
}
