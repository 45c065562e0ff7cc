using RalnoTo.Common.Persistence;
using RalnoTo.Common.Persistence.Attribute.Xml;
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Domain.Persistence
{
	/// <summary>
	/// What a project file holds: the project's field profile, notes and components, and the
	/// layout of its schematic. A user-defined component file holds one component and nothing
	/// else.
	/// </summary>
	[XmlRoot(RootElement)]
	public class ProjectFile : IPersistable
	{
		/// <summary>
		/// The name of the file's root element.
		/// </summary>
		public const string RootElement = "QuestorProject";

		/// <summary>
		/// The format this version of the program writes and reads.
		/// </summary>
		public const string FileFormat = "1.0";

		public string Version
		{
			get { return FileFormat; }
			set { }
		}

		/// <summary>
		/// The top left corner of the schematic's visible area, as the window gives it.
		/// </summary>
		public string ViewPort;
		public string Notes;
		public PropertyRecord[] Profile;
		public ComponentRecord[] Components;
		public bool HideLabels;
		public SchematicPersisterElement[] Elements;
		public SchematicPersisterLink[] Links;
		public SchematicPersisterInfoBox[] InfoBoxes;
		/// <summary>
		/// The reference databases the project carries in place of the shipped ones.
		/// </summary>
		public DatabaseRecord[] Databases;
	}
}
