using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using RalnoTo.Common.Persistence;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Component.ProjectCosts;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Domain.Scheduling;

namespace RalnoTo.Questor.Domain.Persistence
{
	/// <summary>
	/// Reads projects and user-defined components from the files QProjectWriter writes.
	/// </summary>
	public class QProjectReader
	{
		/// <summary>
		/// Reads the project: its profile and notes, its components made again through the domain
		/// manager with their IDs, properties, sub-components and links, what the user set in its
		/// windows, and the layout of its schematic.
		/// </summary>
		internal QFieldDevProject ReadProject(string fileName, DomainManager domainManager, out string viewPort,
			out SchematicPersisterElementList elements, out SchematicPersisterLinkList links, out SchematicPersisterInfoBoxList infoBoxes)
		{
			ProjectFile file = ReadFile(fileName);
			// The project's own databases are in use before anything of it is made.
			JetDBReader.ProjectDatabases.Clear();
			foreach (DatabaseRecord database in file.Databases ?? new DatabaseRecord[0])
			{
				JetDBReader.ProjectDatabases[database.Name] = new DBReader(XElement.Parse(database.Content));
			}
			QFieldDevProject project = new QFieldDevProject();
			Apply(file.Profile, project.FieldDevProfile.Properties);
			project.Notes = file.Notes;

			Dictionary<string, QFieldDevComponent> made = new Dictionary<string, QFieldDevComponent>();
			foreach (ComponentRecord record in file.Components ?? new ComponentRecord[0])
			{
				ComponentType type = (ComponentType)Enum.Parse(typeof(ComponentType), record.Type);
				QFieldDevComponent component = domainManager.CreateComponent(type, record.ID, project, record.Name);
				component.Alias = record.Alias;
				Fill(component, record);
				project.AddComponent(component);
				made[record.ID] = component;
			}
			foreach (ComponentRecord record in file.Components ?? new ComponentRecord[0])
			{
				foreach (string end in record.Outbound ?? new string[0])
				{
					if (!project.CreateLink(made[record.ID], made[end]))
					{
						throw new InvalidProjectFileFormatException(fileName, new InvalidDataException("A link between " + record.ID + " and " + end + " is refused."));
					}
				}
			}
			ReadOptions(file, project);

			viewPort = file.ViewPort ?? string.Empty;
			elements = new SchematicPersisterElementList { HideLabels = file.HideLabels };
			foreach (SchematicPersisterElement element in file.Elements ?? new SchematicPersisterElement[0])
			{
				elements.Add(element.ComponentID, element);
			}
			links = new SchematicPersisterLinkList();
			foreach (SchematicPersisterLink link in file.Links ?? new SchematicPersisterLink[0])
			{
				links.Add(link.StartComponentID + link.EndComponentID, link);
			}
			infoBoxes = new SchematicPersisterInfoBoxList();
			foreach (SchematicPersisterInfoBox infoBox in file.InfoBoxes ?? new SchematicPersisterInfoBox[0])
			{
				infoBoxes.Add(infoBox);
			}
			return project;
		}

		/// <summary>
		/// Puts back what the user set in the project's windows: the OPEX values, the contingency,
		/// the project costs, the decommissioning defaults, the locked yearly values and the
		/// schedule's durations. What the file lacks, as an older file does, or the project no
		/// longer has, keeps the project's own.
		/// </summary>
		private static void ReadOptions(ProjectFile file, QFieldDevProject project)
		{
			foreach (OpexRecord record in file.Opex ?? new OpexRecord[0])
			{
				OpexValue value = new OpexValue(record.Key, record.Value) { UserComment = record.Comment == null ? null : new UserComment(record.Comment) };
				if (record.Year > 0)
				{
					value.Properties.CreateProperty("Year", QValueType.Integer).Parse(record.Year);
				}
				project.Opex.Add(value);
			}
			Apply(file.Contingency, project.Contingency.Properties);
			project.ProjectCost.IsEnabled = file.ProjectCostsEnabled;
			Dictionary<string, SanctionProjectCosts> sanctions = QProjectWriter.Sanctions(project.ProjectCost);
			foreach (ProjectCostRecord record in file.ProjectCosts ?? new ProjectCostRecord[0])
			{
				string[] path = record.Name.Split(new[] { '/' }, 2);
				if (path.Length == 1)
				{
					sanctions[path[0]].IsEnabled = record.Enabled;
					continue;
				}
				ProjectCostItem item = sanctions[path[0]].FirstOrDefault(i => i.Name == path[1]);
				if (item != null)
				{
					item.Enabled = record.Enabled;
					item.Percentage = record.Percentage;
				}
			}
			Dictionary<string, DecommTypeValues> decommissioning = QProjectWriter.DecommissioningDefaults(project);
			foreach (PropertyRecord record in file.Decommissioning ?? new PropertyRecord[0])
			{
				string[] path = record.Name.Split('/');
				IDictionary<string, string> row;
				if (decommissioning[path[0]].Rows.TryGetValue(path[1], out row))
				{
					row[path[2]] = record.Text;
				}
			}
			foreach (LockRecord record in file.Locks ?? new LockRecord[0])
			{
				YearlyValueTable table = record.Table == project.GhgEmissions.Table.Name ? project.GhgEmissions.Table : project.InvestmentProfile.Section(record.Table);
				table.SetValue(record.Row, record.Year, record.Value);
			}
			if (file.ScheduleDurations != null)
			{
				Schedule schedule = new Schedule(project);
				schedule.Calculate();
				foreach (ScheduleActivity activity in schedule.Activities.SelectMany(activities => activities.Values))
				{
					PropertyRecord record = file.ScheduleDurations.FirstOrDefault(r => r.Name == activity.Component.ID() + "/" + activity.ThisActivity);
					if (record != null)
					{
						activity.Duration = record.Number;
					}
				}
				schedule.Calculate();
				project.Scheduling = schedule;
			}
		}

		/// <summary>
		/// Puts the properties and sub-components of a library file's component into the
		/// component, which keeps its own ID and name. A file of another kind of component is
		/// refused.
		/// </summary>
		public void ReadUserDefinedComponent(string fileName, QFieldDevComponent component)
		{
			ComponentRecord record = (ReadFile(fileName).Components ?? new ComponentRecord[0]).FirstOrDefault();
			if (record == null || record.ClassName != component.GetType().FullName)
			{
				throw new InvalidProjectFileFormatException(fileName, new InvalidDataException("The file holds no " + component.GetType().Name + "."));
			}
			Fill(component, record);
		}

		/// <summary>
		/// Sets the values from the file; values the file does not hold keep theirs.
		/// </summary>
		internal static void Apply(PropertyRecord[] records, QProperties properties)
		{
			foreach (PropertyRecord record in records ?? new PropertyRecord[0])
			{
				if (!properties.ItemExists(record.Name))
				{
					continue;
				}
				QValue value = properties[record.Name];
				value.ResetToNull();
				if (!record.IsNull)
				{
					if (value.Type == QValueType.Text)
					{
						value.Parse(record.Text ?? string.Empty);
					}
					else
					{
						value.Parse(record.Number, QUnitID.eDisplay);
						if (record.Yearly != null)
						{
							value.Parse(record.Yearly, QUnitID.eDisplay);
						}
					}
				}
				value.IsLocked = record.IsLocked;
			}
		}

		/// <summary>
		/// Sets the component's ghost flags and properties, then its sub-components: one its component holds in a
		/// property is found by that property's name; those of its sub-project are matched in
		/// order with the ones the component made itself, and made again where it has none: by the
		/// component where it is a container, else by their class. Then the sub-components are
		/// linked as they were.
		/// </summary>
		internal static void Fill(QFieldDevComponent component, ComponentRecord record)
		{
			component.GhostedCapex = record.GhostedCapex;
			component.GhostedOpex = record.GhostedOpex;
			component.GhostedDecomm = record.GhostedDecomm;
			Apply(record.Properties, component.TechnicalProperties);
			IQCostEngine costs = component as IQCostEngine;
			if (costs != null && record.Costs != null)
			{
				Apply(record.Costs, costs.RootCostValue, string.Empty);
			}

			List<QFieldDevComponent> own = component.SubProject.Components.ToList();
			int next = 0;
			Dictionary<string, QFieldDevComponent> parts = new Dictionary<string, QFieldDevComponent>();
			foreach (ComponentRecord partRecord in record.SubComponents ?? new ComponentRecord[0])
			{
				QFieldDevComponent part;
				if (partRecord.Part != null)
				{
					part = (QFieldDevComponent)component.GetType().GetProperty(partRecord.Part).GetValue(component);
				}
				else if (next < own.Count && own[next].GetType().FullName == partRecord.ClassName)
				{
					part = own[next++];
				}
				else
				{
					part = component is IContainerComponent ? ((IContainerComponent)component).CreateSubComponent(partRecord.SubType, partRecord.Name) : MakePart(partRecord);
					component.SubProject.AddComponent(part);
				}
				part.Alias = partRecord.Alias;
				Fill(part, partRecord);
				parts[partRecord.ID] = part;
			}
			foreach (ComponentRecord partRecord in record.SubComponents ?? new ComponentRecord[0])
			{
				QFieldDevComponent start = parts[partRecord.ID];
				foreach (string endID in partRecord.Outbound ?? new string[0])
				{
					QFieldDevComponent end;
					if (parts.TryGetValue(endID, out end) && !start.OutboundLinks.Contains(end))
					{
						start.AttachNeighbourComponent(end, LinkDirection.Outgoing);
					}
				}
			}
		}

		/// <summary>
		/// Sets the cost, and the costs under it, from the records of their paths; a cost the
		/// records lack keeps its own.
		/// </summary>
		private static void Apply(CostRecord[] records, QCostValue cost, string path)
		{
			string name = path + cost.Name;
			CostRecord record = records.FirstOrDefault(r => r.Name == name);
			if (record != null)
			{
				cost.IsLocked = false;
				cost.CostValue = record.Cost;
				cost.IsLocked = record.IsLocked;
				cost.UserComment = record.Comment == null ? null : new UserComment(record.Comment);
			}
			foreach (System.Collections.DictionaryEntry lineItem in cost.LineItems)
			{
				Apply(records, (QCostValue)lineItem.Value, name + "/");
			}
		}

		/// <summary>
		/// A sub-component made by its class, with its ID where the class takes one.
		/// </summary>
		private static QFieldDevComponent MakePart(ComponentRecord record)
		{
			Type type = typeof(QFieldDevComponent).Assembly.GetType(record.ClassName, true);
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			ConstructorInfo withID = type.GetConstructor(flags, null, new[] { typeof(string), typeof(string) }, null);
			if (withID != null)
			{
				return (QFieldDevComponent)withID.Invoke(new object[] { record.Name, record.ID });
			}
			return (QFieldDevComponent)Activator.CreateInstance(type, flags, null, new object[] { record.Name }, null);
		}

		/// <summary>
		/// The file's content. A file of a later format is refused as unsupported; one that is not
		/// a project file, or cannot be read, as invalid.
		/// </summary>
		internal static ProjectFile ReadFile(string fileName)
		{
			string format;
			try
			{
				using (XmlReader reader = XmlReader.Create(fileName))
				{
					reader.MoveToContent();
					if (reader.Name != ProjectFile.RootElement)
					{
						throw new InvalidDataException("The file's root element is " + reader.Name + ".");
					}
					format = reader.GetAttribute("version");
				}
			}
			catch (Exception e) when (e is XmlException || e is InvalidDataException)
			{
				throw new InvalidProjectFileFormatException(fileName, e);
			}
			if (format != ProjectFile.FileFormat)
			{
				throw new UnsupportedProjectFileFormatException(fileName, format);
			}
			try
			{
				return (ProjectFile)PersisterFactory.GetPersister(EPersistenceMechanism.XML).Read(LocationFactory.GetFileLocation(fileName), typeof(ProjectFile), false);
			}
			catch (PersistenceException e)
			{
				throw new InvalidProjectFileFormatException(fileName, e);
			}
		}
	}
}
