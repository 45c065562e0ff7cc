using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Core.Application;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Component.PipeSize;
using RalnoTo.Questor.Domain.Concept;
using RalnoTo.Questor.Domain.Factory;
using RalnoTo.Questor.Domain.Persistence;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain
{
	/// <summary>
	/// The one entry to the domain for the window: it creates components through the factory of
	/// their type, creates, opens and saves projects, and keeps a clone of the field profile for
	/// an edit the user may cancel.
	/// </summary>
	public class DomainManager
	{
		private static DomainManager _instance;
		private readonly Dictionary<ComponentType, ComponentFactory> _factories;
		private QFieldDevProject _project;
		private string _projectFilename = string.Empty;
		/// <summary>
		/// The field profile as it was when last cloned; null when no clone is kept.
		/// </summary>
		private PropertyRecord[] _profileClone;
		/// <summary>
		/// The durations of the schedule's activities as they were when last cloned; null when no
		/// clone is kept.
		/// </summary>
		private Dictionary<ScheduleActivity, double> _scheduleClone;
		/// <summary>
		/// The component whose cost sheet is open, and its values, costs and sub-components as
		/// they were when it was cloned; null when no clone is kept.
		/// </summary>
		private QFieldDevComponent _clonedComponent;
		private ComponentRecord _componentClone;

		private DomainManager()
		{
			_factories = new Dictionary<ComponentType, ComponentFactory>
			{
				{ ComponentType.Infrastructure, new InfrastructureFactory() },
				{ ComponentType.OffshoreLoading, new OffshoreLoadingFactory() },
				{ ComponentType.Pipeline, new PipelineFactory() },
				{ ComponentType.UserDefined, new UserDefinedFactory() },
				{ ComponentType.UserDefinedOnshore, new UserDefinedOnshoreFactory() },
				{ ComponentType.PipelineOnshore, new PipelineOnshoreFactory() },
				{ ComponentType.GasProcessing, new GasProcessingFactory() },
				{ ComponentType.Topside, new TopsideFactory() },
				{ ComponentType.Terminal, new TerminalFactory() },
				{ ComponentType.ProductionFacility, new ProductionFacilityFactory() },
				{ ComponentType.WellpadGroup, new WellpadGroupFactory() },
				{ ComponentType.Jacket, new JacketFactory() },
				{ ComponentType.Subsea, new SubseaFactory() },
				{ ComponentType.Drilling, new DrillingFactory() },
				{ ComponentType.LngRegasOnshore, new LngRegasOnshoreFactory() },
				{ ComponentType.LngLiquefactionOnshore, new LngLiquefactionOnshoreFactory() },
				{ ComponentType.GBS, new GBSFactory() },
				{ ComponentType.FPSO, new FloaterFactory(ComponentType.FPSO) },
				{ ComponentType.Semisub, new FloaterFactory(ComponentType.Semisub) },
				{ ComponentType.CylindricalHull, new FloaterFactory(ComponentType.CylindricalHull) },
				{ ComponentType.SparBuoy, new FloaterFactory(ComponentType.SparBuoy) },
				{ ComponentType.TLP, new FloaterFactory(ComponentType.TLP) },
				{ ComponentType.Barge, new FloaterFactory(ComponentType.Barge) },
				{ ComponentType.WindFarmOffshore, new WindFarmOffshoreFactory() },
				{ ComponentType.BridgeLink, new BridgeLinkFactory() },
				{ ComponentType.PowerCableOffshore, new PowerCableOffshoreFactory() },
				{ ComponentType.DrillingOnshore, new DrillingOnshoreFactory() },
				{ ComponentType.SourceOffshore, new FieldBoundaryFactory(ComponentType.SourceOffshore) },
				{ ComponentType.SinkOffshore, new FieldBoundaryFactory(ComponentType.SinkOffshore) },
				{ ComponentType.SourceOnshore, new FieldBoundaryFactory(ComponentType.SourceOnshore) },
				{ ComponentType.SinkOnshore, new FieldBoundaryFactory(ComponentType.SinkOnshore) },
				{ ComponentType.Landfall, new FieldBoundaryFactory(ComponentType.Landfall) }
			};
		}

		public static DomainManager Instance()
		{
			if (_instance == null)
			{
				_instance = new DomainManager();
			}
			return _instance;
		}

		/// <summary>
		/// Creates a component of the type, named after the type, for the project. The caller adds
		/// it to the project.
		/// </summary>
		public QFieldDevComponent CreateComponent(ComponentType type, string id, QFieldDevProject project, object componentSpecific)
		{
			ComponentFactory factory;
			if (!_factories.TryGetValue(type, out factory))
			{
				throw new NotSupportedException("No factory creates components of type " + type.Name() + ".");
			}
			return factory.Create(type.Name(), id, project, componentSpecific);
		}

		/// <summary>
		/// A new component of the type and kind of the original, under a new ID, with its name,
		/// values, ghost flags and sub-components, calculating when the original does; its costs
		/// are given to it by its ApplyDeferredCostValues, once it has been calculated. The caller adds it to the project
		/// and links it. The ID is the next of its type in the domain manager's project where that
		/// holds the original, a new GUID otherwise.
		/// </summary>
		public QFieldDevComponent CreateDuplicateComponent(QFieldDevComponent original)
		{
			ComponentType type = original.ComponentType;
			QFieldDevProject project = _project != null && _project.Components.Contains(original) ? _project : null;
			string id = project != null ? project.NextComponentID(type) : Guid.NewGuid().ToString();
			QFieldDevComponent duplicate = CreateComponent(type, id, project ?? _project, null);
			ComponentRecord record = QProjectWriter.ToRecord(original);
			duplicate.Alias = record.Alias;
			QProjectReader.Fill(duplicate, record);
			if (original.IsCalculationOn)
			{
				duplicate.CalculationOn();
			}
			IQCostEngine costs = original as IQCostEngine;
			if (costs != null)
			{
				duplicate.DeferCostValues(costs.RootCostValue.Clone());
			}
			return duplicate;
		}

		#region project
		/// <summary>
		/// The project last created, opened or saved; null until one is.
		/// </summary>
		public QFieldDevProject Project
		{
			get { return _project; }
		}

		/// <summary>
		/// The file the project was last opened from or saved to; empty for a project never saved.
		/// </summary>
		public string ProjectFilename
		{
			get { return _projectFilename; }
		}

		/// <summary>
		/// A new project of the concept over the field profile: the concept's components, each
		/// with a new ID, linked as the concept links them. A pipeline carries the field's main
		/// product, oil or sales gas.
		/// </summary>
		public QFieldDevProject CreateProjectFromConcept(ConceptDetails concept, ProductionProfile profile)
		{
			QFieldDevProject project = new QFieldDevProject();
			project.FieldDevProfile = profile;
			profile.Properties["ConceptID"].Parse(concept.ConceptID);
			List<QFieldDevComponent> components = new List<QFieldDevComponent>();
			foreach (ComponentType type in concept.Components)
			{
				QFieldDevComponent component = CreateComponent(type, project.NextComponentID(type), project, null);
				IComponentPipeline pipeline = component as IComponentPipeline;
				if (pipeline != null)
				{
					pipeline.SetFlowType((int)(profile.Properties["MainProduct"].ToBoolean() ? FlowType.OilOnly : FlowType.SalesGas));
				}
				project.AddComponent(component);
				components.Add(component);
			}
			foreach (Tuple<int, int> link in concept.Links)
			{
				project.CreateLink(components[link.Item1], components[link.Item2]);
			}
			_project = project;
			_projectFilename = string.Empty;
			return project;
		}

		/// <summary>
		/// Reads the project from its file, with the layout of its schematic and the top left of
		/// its visible area. The project's folder and name become those of the file.
		/// </summary>
		/// <param name="recalculateProfile">Recalculates the production profile from the file's
		/// inputs; an error in it is handed back in profileException rather than thrown, so that the
		/// project still opens.</param>
		/// <exception cref="InvalidProjectFileFormatException">The file is not a project file.</exception>
		/// <exception cref="UnsupportedProjectFileFormatException">A later version wrote the file.</exception>
		/// <exception cref="DomainException">The file cannot be read.</exception>
		public QFieldDevProject OpenProject(string fileName, ref string viewPort, out SchematicPersisterElementList elements,
			out SchematicPersisterLinkList links, out SchematicPersisterInfoBoxList infoBoxes, out ApplicationException profileException,
			bool recalculateProfile)
		{
			QFieldDevProject project;
			try
			{
				project = new QProjectReader().ReadProject(fileName, this, out viewPort, out elements, out links, out infoBoxes);
			}
			catch (DomainException)
			{
				throw;
			}
			catch (IOException e)
			{
				throw new DomainException("The project file " + fileName + " cannot be read: " + e.Message, e);
			}
			catch (Exception e)
			{
				throw new InvalidProjectFileFormatException(fileName, e);
			}

			profileException = null;
			if (recalculateProfile)
			{
				try
				{
					project.FieldDevProfile.Recalculate();
				}
				catch (ApplicationException e)
				{
					profileException = e;
				}
			}
			project.FilePath = Path.GetDirectoryName(Path.GetFullPath(fileName));
			SetProjectNameFromFileName(project, fileName);
			_project = project;
			_projectFilename = fileName;
			return project;
		}

		/// <summary>
		/// Writes the project, with the layout of its schematic and the top left of its visible
		/// area, to the file, as saved by this version of the program. The project's folder and
		/// name become those of the file.
		/// </summary>
		/// <param name="exceptions">What went wrong without stopping the save; none so far.</param>
		/// <exception cref="DomainSaveProjectPermissionsException">The user may not write the file.</exception>
		/// <exception cref="DomainSaveProjectPathTooLongException">The file's path is too long.</exception>
		/// <exception cref="DomainSaveProjectIOException">The file cannot be written.</exception>
		public void SaveProject(QFieldDevProject project, SchematicPersisterElementList elements, SchematicPersisterLinkList links,
			SchematicPersisterInfoBoxList infoBoxes, string fileName, string viewPort, out List<Exception> exceptions)
		{
			exceptions = new List<Exception>();
			project.FieldDevProfile.Properties["QuestorVersionNumber"].Parse(ApplicationInfo.VersionText);
			try
			{
				QProjectWriter.WriteProject(project, elements, links, infoBoxes, viewPort, fileName);
			}
			catch (UnauthorizedAccessException e)
			{
				throw new DomainSaveProjectPermissionsException("The project cannot be saved to " + fileName + ".", e);
			}
			catch (PathTooLongException e)
			{
				throw new DomainSaveProjectPathTooLongException("The path " + fileName + " is too long.", e);
			}
			catch (IOException e)
			{
				throw new DomainSaveProjectIOException(e.Message, e);
			}
			project.FilePath = Path.GetDirectoryName(Path.GetFullPath(fileName));
			SetProjectNameFromFileName(project, fileName);
			_project = project;
			_projectFilename = fileName;
		}

		/// <summary>
		/// Goes back to the shipped reference databases, from those a project carried.
		/// </summary>
		public void ResetDatabases()
		{
			JetDBReader.ProjectDatabases.Clear();
		}

		/// <summary>
		/// Names the project after the file, without its extension, even where the name was locked.
		/// </summary>
		public void SetProjectNameFromFileName(QFieldDevProject project, string fileName)
		{
			QValue name = project.FieldDevProfile.Properties["ProjectName"];
			bool locked = name.IsLocked;
			name.IsLocked = false;
			name.Parse(Path.GetFileNameWithoutExtension(fileName));
			name.IsLocked = locked;
		}
		#endregion

		#region clones
		/// <summary>
		/// Keeps the field profile's values as they are, for UndoProfileClone; a clone kept before
		/// is dropped.
		/// </summary>
		public void CloneProfile(ProductionProfile profile)
		{
			_profileClone = QProjectWriter.ToRecords(profile.Properties);
		}

		/// <summary>
		/// Puts the profile's values back as they were when cloned, and drops the clone. Without a
		/// clone the profile stays as it is.
		/// </summary>
		public void UndoProfileClone(ProductionProfile profile)
		{
			if (_profileClone != null)
			{
				QProjectReader.Apply(_profileClone, profile.Properties);
			}
			_profileClone = null;
		}

		/// <summary>
		/// Keeps the durations of the schedule's activities as they are, for UndoScheduleClone; a
		/// clone kept before is dropped.
		/// </summary>
		public void CloneScheduling(Scheduling.Schedule schedule)
		{
			_scheduleClone = schedule.Activities.SelectMany(a => a.Values).ToDictionary(a => a, a => a.Duration);
		}

		/// <summary>
		/// Puts the durations back as they were when cloned, dates the activities again and drops
		/// the clone. Without a clone the schedule stays as it is.
		/// </summary>
		public void UndoScheduleClone(Scheduling.Schedule schedule)
		{
			if (_scheduleClone != null)
			{
				foreach (KeyValuePair<ScheduleActivity, double> duration in _scheduleClone)
				{
					duration.Key.Duration = duration.Value;
				}
				schedule.Calculate();
			}
			_scheduleClone = null;
		}

		/// <summary>
		/// Keeps the component's values, costs with their locks and comments, and sub-components
		/// as they are, for UndoChanges when its cost sheet is cancelled; a clone kept before is
		/// dropped.
		/// </summary>
		public void CloneComponent(QFieldDevComponent component)
		{
			_clonedComponent = component;
			_componentClone = QProjectWriter.ToRecord(component);
		}

		/// <summary>
		/// Puts the component's values, costs and sub-components back as they were when it was
		/// cloned, and drops the clone. The component stays in the project with its links.
		/// </summary>
		/// <returns>The component, as it was; a component not cloned last is given back as it is.</returns>
		public QFieldDevComponent UndoChanges(QFieldDevComponent component, QFieldDevProject project)
		{
			if (component == _clonedComponent && _componentClone != null)
			{
				component.Alias = _componentClone.Alias;
				QProjectReader.Fill(component, _componentClone);
			}
			_clonedComponent = null;
			_componentClone = null;
			return component;
		}

		/// <summary>
		/// Drops the last clone: the edits made since are kept.
		/// </summary>
		public void ResetLastClone()
		{
			_profileClone = null;
			_scheduleClone = null;
			_clonedComponent = null;
			_componentClone = null;
		}
		#endregion
	}
}
