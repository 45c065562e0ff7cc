using System.Collections.Generic;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The links of a schematic, each under a key of its ends.
	/// </summary>
	public class SchematicPersisterLinkList
	{
		private readonly Dictionary<string, SchematicPersisterLink> _links = new Dictionary<string, SchematicPersisterLink>();

		public Dictionary<string, SchematicPersisterLink> SchematicLinks
		{
			get { return _links; }
		}

		/// <summary>
		/// Keeps the link under the key, replacing one kept there.
		/// </summary>
		public void Add(string key, SchematicPersisterLink link)
		{
			_links[key] = link;
		}
	}
}
