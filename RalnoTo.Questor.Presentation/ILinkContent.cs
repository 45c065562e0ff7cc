using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Presentation
{
	/// <summary>
	/// What a link of the schematic carries (in its Tag): the linking components, such as
	/// pipelines and power cables, that run between the components of its two nodes.
	/// </summary>
	public interface ILinkContent
	{
		/// <summary>
		/// All linking components of the link.
		/// </summary>
		LinkComponentList<QFieldDevComponent> All { get; }

		/// <summary>
		/// Adds a linking component to the list of its kind.
		/// </summary>
		void Add(QFieldDevComponent component);
	}
}
