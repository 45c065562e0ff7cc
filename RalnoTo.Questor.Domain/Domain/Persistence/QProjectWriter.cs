using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
	/// Writes projects and user-defined components to their files. A component is written from
	/// what every component has, its type, ghost flags, properties, links and sub-components, so
	/// that each kind of component is kept without code of its own.
	/// </summary>
	public static class QProjectWriter
	{
		/// <summary>
		/// Writes the project with the layout of its schematic and what the user set in its windows.
		/// The file is replaced whole, or left as it was when the project cannot be written.
		/// </summary>
		internal static void WriteProject(QFieldDevProject project, SchematicPersisterElementList elements,
			SchematicPersisterLinkList links, SchematicPersisterInfoBoxList infoBoxes, string viewPort, string fileName)
		{
			ProjectFile file = new ProjectFile
			{
				ViewPort = viewPort,
				Notes = project.Notes,
				Profile = ToRecords(project.FieldDevProfile.Properties),
				Components = project.Components.Select(ToRecord).ToArray(),
				Databases = JetDBReader.ProjectDatabases.Select(d => new DatabaseRecord { Name = d.Key, Content = d.Value.Database.ToString() }).ToArray(),
				Opex = project.Opex.Values.Select(value => new OpexRecord
				{
					Key = value.Key,
					Value = value.Properties["Value"].ToString(),
					Year = value.Properties.ItemExists("Year") ? value.Properties["Year"].ToInt() : 0,
					Comment = value.UserComment == null ? null : value.UserComment.Text
				}).ToArray(),
				Contingency = ToRecords(project.Contingency.Properties),
				ProjectCostsEnabled = project.ProjectCost.IsEnabled,
				ProjectCosts = Sanctions(project.ProjectCost).SelectMany(sanction => new[] { new ProjectCostRecord { Name = sanction.Key, Enabled = sanction.Value.IsEnabled } }
					.Concat(sanction.Value.Select(item => new ProjectCostRecord { Name = sanction.Key + "/" + item.Name, Enabled = item.Enabled, Percentage = item.Percentage }))).ToArray(),
				Decommissioning = (from section in DecommissioningDefaults(project) from row in section.Value.Rows from value in row.Value
					select new PropertyRecord { Name = section.Key + "/" + row.Key + "/" + value.Key, Text = value.Value }).ToArray(),
				Locks = (from table in project.InvestmentProfile.Sections.Concat(new[] { project.GhgEmissions.Table }) from locked in table.LockedValues
					select new LockRecord { Table = table.Name, Row = locked.Key.Item1, Year = locked.Key.Item2, Value = locked.Value }).ToArray()
			};
			Schedule schedule = project.Scheduling as Schedule;
			if (schedule != null)
			{
				file.ScheduleDurations = schedule.Activities.SelectMany(activities => activities.Values)
					.Select(activity => new PropertyRecord { Name = activity.Component.ID() + "/" + activity.ThisActivity, Number = activity.Duration }).ToArray();
			}
			if (elements != null)
			{
				file.HideLabels = elements.HideLabels;
				file.Elements = elements.SchematicElements.Values.ToArray();
			}
			if (links != null)
			{
				file.Links = links.SchematicLinks.Values.ToArray();
			}
			if (infoBoxes != null)
			{
				file.InfoBoxes = infoBoxes.SchematicInfoBoxes.ToArray();
			}
			Write(file, fileName);
		}

		/// <summary>
		/// Writes the component to a library file of its own, under the name given. The folder is
		/// made when missing.
		/// </summary>
		public static void WriteUserDefinedComponent(QFieldDevComponent component, string fileName, string name)
		{
			ComponentRecord record = ToRecord(component);
			record.Alias = name;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
			Write(new ProjectFile { Components = new[] { record } }, fileName);
		}

		/// <summary>
		/// The values as the file keeps them.
		/// </summary>
		internal static PropertyRecord[] ToRecords(QProperties properties)
		{
			return properties.Select(value => new PropertyRecord
			{
				Name = value.Name,
				IsNull = value.IsNull,
				IsLocked = value.IsLocked,
				Number = value.ToDouble(),
				Text = value.Type == QValueType.Text ? value.ToString() : null,
				Yearly = value.ToArray(QUnitID.eDisplay).Length > 0 ? value.ToArray(QUnitID.eDisplay) : null
			}).ToArray();
		}

		/// <summary>
		/// The project costs before and after sanction, by their names in the project file.
		/// </summary>
		internal static Dictionary<string, SanctionProjectCosts> Sanctions(ProjectCosts costs)
		{
			return new Dictionary<string, SanctionProjectCosts> { { "Pre", costs.PreSanctionCosts }, { "Post", costs.PostSanctionCosts } };
		}

		/// <summary>
		/// The project's decommissioning defaults of each section, by their names in the project file.
		/// </summary>
		internal static Dictionary<string, DecommTypeValues> DecommissioningDefaults(QFieldDevProject project)
		{
			return new Dictionary<string, DecommTypeValues>
			{
				{ "Offshore", project.DecommissioningDefaultsOffshore },
				{ "Onshore", project.DecommissioningDefaultsOnshore },
				{ "LngRegas", project.DecommissioningDefaultsLngRegas },
				{ "LngLiquefaction", project.DecommissioningDefaultsLngLiquefaction }
			};
		}

		/// <summary>
		/// The sub-components the component holds in properties of its own, not in its
		/// sub-project, by the names of those properties.
		/// </summary>
		public static IEnumerable<KeyValuePair<string, QFieldDevComponent>> PartsInProperties(QFieldDevComponent component)
		{
			foreach (PropertyInfo property in component.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (typeof(QFieldDevSubComponent).IsAssignableFrom(property.PropertyType) && property.GetIndexParameters().Length == 0)
				{
					QFieldDevComponent part = (QFieldDevComponent)property.GetValue(component);
					if (part != null && !component.SubProject.Components.Contains(part))
					{
						yield return new KeyValuePair<string, QFieldDevComponent>(property.Name, part);
					}
				}
			}
		}

		/// <summary>
		/// The component's sub-components: those of its sub-project, in order, then those it holds
		/// in properties of its own.
		/// </summary>
		public static IEnumerable<QFieldDevComponent> Parts(QFieldDevComponent component)
		{
			return component.SubProject.Components.Concat(PartsInProperties(component).Select(part => part.Value));
		}

		/// <summary>
		/// The component with its sub-components: those of its sub-project, in order, then those
		/// it holds in properties of its own.
		/// </summary>
		internal static ComponentRecord ToRecord(QFieldDevComponent component)
		{
			List<ComponentRecord> parts = component.SubProject.Components.Select(ToRecord).ToList();
			foreach (KeyValuePair<string, QFieldDevComponent> part in PartsInProperties(component))
			{
				ComponentRecord record = ToRecord(part.Value);
				record.Part = part.Key;
				parts.Add(record);
			}
			return new ComponentRecord
			{
				Type = component.ComponentType.Name(),
				ClassName = component.GetType().FullName,
				SubType = component is QFieldDevSubComponent ? ((QFieldDevSubComponent)component).SubComponentSubType : 0,
				ID = component.ID,
				Name = component.Name,
				Alias = component.Alias,
				GhostedCapex = component.GhostedCapex,
				GhostedOpex = component.GhostedOpex,
				GhostedDecomm = component.GhostedDecomm,
				Outbound = component.OutboundLinks.Select(c => c.ID).ToArray(),
				Properties = ToRecords(component.TechnicalProperties),
				Costs = component is IQCostEngine ? ToRecords(((IQCostEngine)component).RootCostValue, string.Empty).ToArray() : null,
				SubComponents = parts.ToArray()
			};
		}

		/// <summary>
		/// The cost and the costs under it, with their values, locks and comments.
		/// </summary>
		private static IEnumerable<CostRecord> ToRecords(QCostValue cost, string path)
		{
			string name = path + cost.Name;
			yield return new CostRecord
			{
				Name = name,
				Cost = cost.CostValue,
				IsLocked = cost.IsLocked,
				Comment = cost.UserComment == null ? null : cost.UserComment.Text
			};
			foreach (System.Collections.DictionaryEntry lineItem in cost.LineItems)
			{
				foreach (CostRecord record in ToRecords((QCostValue)lineItem.Value, name + "/"))
				{
					yield return record;
				}
			}
		}

		/// <summary>
		/// The file is made in memory first, so that a failure to make it leaves the old file.
		/// </summary>
		internal static void Write(ProjectFile file, string fileName)
		{
			MemoryStream stream = new MemoryStream();
			PersisterFactory.GetPersister(EPersistenceMechanism.XML).Write(file, LocationFactory.GetStreamLocation(stream));
			File.WriteAllBytes(fileName, stream.ToArray());
		}
	}
}
