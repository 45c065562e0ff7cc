using RalnoTo.Common.Persistence;
using RalnoTo.Common.Persistence.Attribute.Xml;
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Domain.Persistence
{
	/// <summary>
	/// What a project file holds: the project's field profile, notes and components, the layout of
	/// its schematic, and what the user set in the project's windows. A user-defined component file
	/// holds one component and nothing else.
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
		/// <summary>
		/// The values the user entered over the OPEX sheets.
		/// </summary>
		public OpexRecord[] Opex;
		public PropertyRecord[] Contingency;
		/// <summary>
		/// Whether the project costs count towards the project's total, and what the user set of them.
		/// </summary>
		public bool ProjectCostsEnabled;
		public ProjectCostRecord[] ProjectCosts;
		/// <summary>
		/// The decommissioning defaults of each section, by their paths ("Onshore/PipelineOnshore/Scrap").
		/// </summary>
		public PropertyRecord[] Decommissioning;
		/// <summary>
		/// The yearly values the user locked in the GHG emissions and the investment profile.
		/// </summary>
		public LockRecord[] Locks;
		/// <summary>
		/// The days of each activity of the project's schedule, by their paths ("PipelineOnshore1/Design");
		/// null for a project without a schedule.
		/// </summary>
		public PropertyRecord[] ScheduleDurations;
	}
}
