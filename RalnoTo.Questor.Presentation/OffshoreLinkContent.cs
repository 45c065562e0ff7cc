using System.Linq;
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// The pipelines and power cables an offshore link carries.
	/// </summary>
	public class OffshoreLinkContent : ILinkContent
	{
		public OffshoreLinkContent()
		{
			Pipeline = new LinkComponentList<Pipeline>();
			PowerCable = new LinkComponentList<PowerCableOffshore>();
		}

		public LinkComponentList<Pipeline> Pipeline { get; }

		public LinkComponentList<PowerCableOffshore> PowerCable { get; }

		/// <summary>
		/// The pipelines, then the power cables.
		/// </summary>
		public LinkComponentList<QFieldDevComponent> All
		{
			get { return new LinkComponentList<QFieldDevComponent>(Pipeline.Components.Concat<QFieldDevComponent>(PowerCable.Components)); }
		}

		/// <summary>
		/// Adds a pipeline to the pipelines, anything else to the power cables.
		/// </summary>
		public void Add(QFieldDevComponent component)
		{
			Pipeline pipeline = component as Pipeline;
			if (pipeline != null)
				Pipeline.Add(pipeline);
			else
				PowerCable.Add((PowerCableOffshore)component);
		}
	}
}
