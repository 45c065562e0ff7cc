using System;
using System.Collections.Generic;
using System.Linq;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Core.Application;
using RalnoTo.Questor.Core.Exceptions;
using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Component.Licensing;
using RalnoTo.Questor.Domain.Component.ProjectCosts;
using RalnoTo.Questor.Domain.Economics;
using RalnoTo.Questor.Domain.Emissions;

namespace RalnoTo.Questor.Domain.Project
{
	/// <summary>
	/// A field development: its components, its field profile and its decommissioning defaults.
	/// </summary>
	public class QFieldDevProject : QProject
	{
		public QFieldDevProject()
		{
			FieldDevProfile = new ProductionProfile();
			DecommissioningDefaultsOnshore = new DecommTypeValues(JetDBReader.CostOnshore);
			DecommissioningDefaultsOffshore = new DecommTypeValues(JetDBReader.Cost);
			DecommissioningDefaultsLngRegas = new DecommTypeValues(LicenceType.DecomLngRegas);
			DecommissioningDefaultsLngLiquefaction = new DecommTypeValues(LicenceType.DecomLngLiquefaction);
			ProjectCost = new ProjectCosts(GetTotalCapexCosts, GetTotalDecommCosts);
			InvestmentProfile = new InvestmentProfile(this);
		}

		/// <summary>
		/// The field profile; a project under creation is given the profile its dialogs edit.
		/// </summary>
		public ProductionProfile FieldDevProfile { get; set; }

		/// <summary>
		/// The folder of the project's file; null or empty until the project is first saved.
		/// </summary>
		public string FilePath { get; set; }

		/// <summary>
		/// The project's name, which its file takes; the field profile holds it.
		/// </summary>
		public string ProjectName
		{
			get { return FieldDevProfile.Properties["ProjectName"].ToString(); }
			set { FieldDevProfile.Properties["ProjectName"].Parse(value); }
		}

		/// <summary>
		/// The user's notes on the project.
		/// </summary>
		public string Notes { get; set; }

		public DecommTypeValues DecommissioningDefaultsOnshore { get; set; }

		public DecommTypeValues DecommissioningDefaultsOffshore { get; set; }

		public DecommTypeValues DecommissioningDefaultsLngRegas { get; set; }

		public DecommTypeValues DecommissioningDefaultsLngLiquefaction { get; set; }

		/// <summary>
		/// The project's costs beyond its components.
		/// </summary>
		public ProjectCosts ProjectCost { get; set; }

		/// <summary>
		/// The contingency on the components' capex.
		/// </summary>
		public Contingency Contingency { get; set; } = new Contingency();

		/// <summary>
		/// The emissions with the values the user locked; none locked until the user edits them.
		/// </summary>
		public GhgEmissions GhgEmissions { get; set; } = new GhgEmissions();

		/// <summary>
		/// The investment profile with the values the user locked; none locked until the user
		/// edits it.
		/// </summary>
		public InvestmentProfile InvestmentProfile { get; set; }

		/// <summary>
		/// The values the user entered over the project's OPEX sheets.
		/// </summary>
		public OpexStore Opex { get; set; } = new OpexStore();

		/// <summary>
		/// The project's schedule; null until one is made.
		/// </summary>
		public object Scheduling { get; set; }

		public bool HasOffshoreComponents
		{
			get { return Components.Any(c => c.ComponentLocation == ComponentLocationType.Offshore); }
		}

		/// <summary>
		/// True when the project has onshore components other than LNG plants, which have OPEX
		/// sheets of their own.
		/// </summary>
		public bool HasOnshoreComponents
		{
			get
			{
				return Components.Any(c => c.ComponentLocation == ComponentLocationType.Onshore
					&& c.ComponentType != ComponentType.LngRegasOnshore && c.ComponentType != ComponentType.LngLiquefactionOnshore);
			}
		}

		public bool HasLngRegasificationComponents
		{
			get { return Components.Any(c => c.ComponentType == ComponentType.LngRegasOnshore); }
		}

		public bool HasLngLiquefactionComponents
		{
			get { return Components.Any(c => c.ComponentType == ComponentType.LngLiquefactionOnshore); }
		}

		/// <summary>
		/// The messages of the project's components, as last gathered.
		/// </summary>
		public QMessageList MessageList { get; set; }

		/// <summary>
		/// True when the project has components in the section the cost summary covers.
		/// </summary>
		public bool CostSummaryReportContainsComponents(CostSummaryReportType type)
		{
			return Components.Any(c => IsInCostSummary(c, type));
		}

		/// <summary>
		/// True when the component is in the section the cost summary covers: offshore, onshore
		/// but for the LNG plants, or the LNG regasification or liquefaction plants.
		/// </summary>
		public static bool IsInCostSummary(QFieldDevComponent component, CostSummaryReportType type)
		{
			switch (type)
			{
				case CostSummaryReportType.Offshore:
					return component.ComponentLocation == ComponentLocationType.Offshore;
				case CostSummaryReportType.Onshore:
					return component.ComponentLocation == ComponentLocationType.Onshore
						&& component.ComponentType != ComponentType.LngRegasOnshore && component.ComponentType != ComponentType.LngLiquefactionOnshore;
				case CostSummaryReportType.LngRegas:
					return component.ComponentType == ComponentType.LngRegasOnshore;
				default:
					return component.ComponentType == ComponentType.LngLiquefactionOnshore;
			}
		}

		/// <summary>
		/// True when the project has components in more than one section, so that a summary of
		/// them together says more than the summary of each.
		/// </summary>
		public bool CostSummaryCombinedRequired()
		{
			return ((CostSummaryReportType[])Enum.GetValues(typeof(CostSummaryReportType))).Distinct().Count(CostSummaryReportContainsComponents) > 1;
		}

		/// <summary>
		/// How the program version given stands to the version that last wrote the project, its
		/// QuestorVersionNumber. Versions are compared number by number; a project with no version
		/// counts as older than any.
		/// </summary>
		public VersionComparison CompareVersions(string version)
		{
			Version project;
			Version.TryParse(FieldDevProfile.Properties["QuestorVersionNumber"].ToString(), out project);
			int order = new Version(version).CompareTo(project);
			return order > 0 ? VersionComparison.FileIsNewer : order < 0 ? VersionComparison.FileIsOlder : VersionComparison.Same;
		}

		/// <summary>
		/// An ID for a new component of the type that no component of the project has: the type's
		/// name and the next number after the highest one in use with it.
		/// </summary>
		public string NextComponentID(ComponentType type)
		{
			string prefix = type.Name();
			int highest = 0;
			foreach (QFieldDevComponent component in Components)
			{
				int number;
				if (component.ID.StartsWith(prefix) && int.TryParse(component.ID.Substring(prefix.Length), out number) && number > highest)
				{
					highest = number;
				}
			}
			return prefix + (highest + 1);
		}

		#region links
		/// <summary>
		/// The types that offshore pipelines and power cables join out at sea.
		/// </summary>
		private static readonly ComponentType[] _offshoreLineEnds =
		{
			ComponentType.Topside, ComponentType.Subsea, ComponentType.OffshoreLoading, ComponentType.SourceOffshore,
			ComponentType.SinkOffshore, ComponentType.UserDefined, ComponentType.WindFarmOffshore
		};

		/// <summary>
		/// The types on the coast that offshore lines run to.
		/// </summary>
		private static readonly ComponentType[] _shoreLineEnds = { ComponentType.Landfall, ComponentType.Terminal };

		/// <summary>
		/// The types that onshore pipelines join.
		/// </summary>
		private static readonly ComponentType[] _onshoreLineEnds =
		{
			ComponentType.ProductionFacility, ComponentType.Terminal, ComponentType.SourceOnshore, ComponentType.SinkOnshore,
			ComponentType.UserDefinedOnshore, ComponentType.LngRegasOnshore, ComponentType.LngLiquefactionOnshore, ComponentType.Landfall
		};

		/// <summary>
		/// The types that carry a topside.
		/// </summary>
		private static readonly ComponentType[] _substructures =
		{
			ComponentType.Jacket, ComponentType.GBS, ComponentType.FPSO, ComponentType.Semisub, ComponentType.CylindricalHull,
			ComponentType.SparBuoy, ComponentType.TLP, ComponentType.Barge
		};

		/// <summary>
		/// A platform loading a tanker through an offshore loading unit.
		/// </summary>
		public static bool IsOffshoreLoadingLink(ComponentType start, ComponentType end)
		{
			return start == ComponentType.Topside && end == ComponentType.OffshoreLoading;
		}

		/// <summary>
		/// A link that carries offshore pipelines and power cables: between components out at sea,
		/// or from one of them to the coast. A subsea template is only ever a line's far end: what
		/// it links out to are the platforms its subsea links run to, each drawn node to node
		/// (frmSchematic.CreateSubseaLinks).
		/// </summary>
		public static bool IsPipelineOffshoreLink(ComponentType start, ComponentType end)
		{
			bool startAtSea = _offshoreLineEnds.Contains(start);
			bool endAtSea = _offshoreLineEnds.Contains(end);
			return (startAtSea || _shoreLineEnds.Contains(start)) && (endAtSea || _shoreLineEnds.Contains(end)) && (startAtSea || endAtSea)
				&& start != ComponentType.Subsea;
		}

		/// <summary>
		/// A link that carries onshore pipelines, between onshore facilities, sources, sinks and
		/// landfalls.
		/// </summary>
		public static bool IsPipelineOnshoreLink(ComponentType start, ComponentType end)
		{
			return _onshoreLineEnds.Contains(start) && _onshoreLineEnds.Contains(end);
		}

		/// <summary>
		/// A wellpad group feeding a production facility.
		/// </summary>
		public static bool IsWellpadLink(ComponentType start, ComponentType end)
		{
			return start == ComponentType.WellpadGroup && end == ComponentType.ProductionFacility;
		}

		/// <summary>
		/// Subsea wells tied back to a platform.
		/// </summary>
		public static bool IsSubseaLink(ComponentType start, ComponentType end)
		{
			return start == ComponentType.Subsea && end == ComponentType.Topside;
		}

		/// <summary>
		/// The wells a rig drills for a platform or a subsea template.
		/// </summary>
		public static bool IsOffshoreDrillingLink(ComponentType start, ComponentType end)
		{
			return start == ComponentType.Drilling && (end == ComponentType.Topside || end == ComponentType.Subsea);
		}

		/// <summary>
		/// A platform joined by a bridge link, whichever end the link was drawn from.
		/// </summary>
		public static bool IsBridgeLinkLink(ComponentType start, ComponentType end)
		{
			return (start == ComponentType.Topside && end == ComponentType.BridgeLink) || (start == ComponentType.BridgeLink && end == ComponentType.Topside);
		}

		/// <summary>
		/// The wells an onshore rig drills for a wellpad group.
		/// </summary>
		public static bool IsOnshoreDrillingLink(ComponentType start, ComponentType end)
		{
			return start == ComponentType.DrillingOnshore && end == ComponentType.WellpadGroup;
		}

		/// <summary>
		/// The schematic's rules for linking the end component at the outbound end of the start
		/// one. A topside stands on one substructure, which carries one topside, whichever way they
		/// are docked; a bridge joins two platforms; a pipeline or power cable runs from one
		/// component to one other, each out at sea or on the coast, with a subsea template only at
		/// its far end (see IsPipelineOffshoreLink). Other links are allowed by
		/// the Is...Link rules of their types.
		/// </summary>
		internal static bool IsLinkAllowed(QFieldDevComponent start, QFieldDevComponent end)
		{
			ComponentType startType = start.ComponentType;
			ComponentType endType = end.ComponentType;
			if ((startType == ComponentType.Topside && _substructures.Contains(endType)) || (_substructures.Contains(startType) && endType == ComponentType.Topside))
			{
				QFieldDevComponent topside = startType == ComponentType.Topside ? start : end;
				QFieldDevComponent substructure = topside == start ? end : start;
				return !topside.InboundLinks.Concat(topside.OutboundLinks).Any(c => _substructures.Contains(c.ComponentType))
					&& !substructure.InboundLinks.Concat(substructure.OutboundLinks).Any(c => c.ComponentType == ComponentType.Topside);
			}
			if (IsBridgeLinkLink(startType, endType))
			{
				QFieldDevComponent bridge = startType == ComponentType.BridgeLink ? start : end;
				return bridge.InboundLinks.Count + bridge.OutboundLinks.Count < 2;
			}
			if (startType == ComponentType.Pipeline || startType == ComponentType.PowerCableOffshore)
			{
				return start.OutboundLinks.Count == 0 && (_offshoreLineEnds.Contains(endType) || _shoreLineEnds.Contains(endType));
			}
			if (endType == ComponentType.Pipeline || endType == ComponentType.PowerCableOffshore)
			{
				return end.InboundLinks.Count == 0 && startType != ComponentType.Subsea && (_offshoreLineEnds.Contains(startType) || _shoreLineEnds.Contains(startType));
			}
			return startType == ComponentType.PipelineOnshore || endType == ComponentType.PipelineOnshore
				|| IsOffshoreLoadingLink(startType, endType) || IsPipelineOffshoreLink(startType, endType) || IsPipelineOnshoreLink(startType, endType)
				|| IsWellpadLink(startType, endType) || IsSubseaLink(startType, endType) || IsOffshoreDrillingLink(startType, endType)
				|| IsOnshoreDrillingLink(startType, endType);
		}

		/// <summary>
		/// Links the end component at the outbound end of the start component, where the
		/// schematic's rules and both components allow it.
		/// </summary>
		/// <returns>false when the link is refused, or the two are linked already.</returns>
		public bool CreateLink(QFieldDevComponent start, QFieldDevComponent end)
		{
			if (!start.IsLinkValid(end, LinkDirection.Outgoing) || !end.IsLinkValid(start, LinkDirection.Incoming))
			{
				return false;
			}
			try
			{
				start.AttachNeighbourComponent(end, LinkDirection.Outgoing);
				return true;
			}
			catch (QInvalidLinkException)
			{
				return false;
			}
		}

		/// <summary>
		/// Removes the link between the two components, whichever end it runs from.
		/// </summary>
		public void RemoveLink(QFieldDevComponent start, QFieldDevComponent end)
		{
			Unlink(start, end);
		}

		/// <summary>
		/// True when the end component is linked at the outbound end of the start component.
		/// </summary>
		public bool LinkExists(QFieldDevComponent start, QFieldDevComponent end)
		{
			return start.OutboundLinks.Contains(end);
		}

		/// <summary>
		/// The groups of the project's components that are linked to one another, each group once,
		/// in the order of their first component.
		/// </summary>
		public FieldDevelopmentNetwork[] NetworkList
		{
			get
			{
				List<FieldDevelopmentNetwork> networks = new List<FieldDevelopmentNetwork>();
				HashSet<QFieldDevComponent> placed = new HashSet<QFieldDevComponent>();
				QFieldDevComponent[] components = Components;
				foreach (QFieldDevComponent first in components.Where(c => !placed.Contains(c)))
				{
					List<QFieldDevComponent> network = new List<QFieldDevComponent> { first };
					placed.Add(first);
					for (int i = 0; i < network.Count; i++)
					{
						foreach (QFieldDevComponent linked in network[i].InboundLinks.Concat(network[i].OutboundLinks))
						{
							if (components.Contains(linked) && placed.Add(linked))
							{
								network.Add(linked);
							}
						}
					}
					networks.Add(new FieldDevelopmentNetwork(network));
				}
				return networks.ToArray();
			}
		}
		#endregion

		#region calculation
		/// <summary>
		/// Adds the component; each time it is calculated, as after an edit, it is given its
		/// contingency.
		/// </summary>
		public override void AddComponent(QFieldDevComponent component)
		{
			base.AddComponent(component);
			component.Calculated += c => Contingency.Apply(c);
		}

		/// <summary>
		/// Lets every component of the project calculate.
		/// </summary>
		public void CalculationOn()
		{
			foreach (QFieldDevComponent component in Components)
			{
				component.CalculationOn();
			}
		}

		/// <summary>
		/// Calculates every component, each network from its inbound end to its outbound end, and
		/// gives each its contingency.
		/// </summary>
		/// <exception cref="QInvalidNetworkException">The links of a network run round in a circle;
		/// nothing is calculated.</exception>
		public void CalculateAll()
		{
			QFieldDevComponent[][] networks = NetworkList.Select(network => network.ComponentsSorted).ToArray();
			foreach (QFieldDevComponent component in networks.SelectMany(network => network))
			{
				component.CalculateMeOnly();
				if (!component.IsCalculationOn)
				{
					// Not calculated, it is still given its contingency (AddComponent) and told.
					component.OnCalculated();
				}
			}
		}
		#endregion

		/// <summary>
		/// The capex of the components, in millions of the project's currency; a component whose
		/// capex is ghosted adds nothing.
		/// </summary>
		public double GetTotalCapexCosts()
		{
			return Components.Where(c => !c.GhostedCapex).OfType<IQCostEngine>().Sum(c => (double)c.RootCostValue.CostValue) / 1e6;
		}

		/// <summary>
		/// The decommissioning cost of the components, in millions of the project's currency: each
		/// capex item times the share of it its type's decommissioning defaults give, in the
		/// section the component is in. A type without defaults, or a component whose
		/// decommissioning is ghosted, adds nothing.
		/// </summary>
		public double GetTotalDecommCosts()
		{
			return Components.Sum(c => GetDecommCosts(c).Values.Sum()) / 1e6;
		}

		/// <summary>
		/// The decommissioning cost of each capex item of the component, by the item's name: the
		/// item times the share of it its type's decommissioning defaults give, in the section the
		/// component is in (Design and ProjMan take the DesignProjMan share, Contingency the
		/// ContingTot one), with a Scrap credit for an onshore pipeline whose type scraps its
		/// material, as an adapter gives; a component with a decommissioning adapter is costed
		/// through it. None for a component without costs, a type without defaults, or a component
		/// whose decommissioning is ghosted.
		/// </summary>
		public Dictionary<string, double> GetDecommCosts(QFieldDevComponent component)
		{
			Dictionary<string, double> costs = new Dictionary<string, double>();
			if (!(component is IQCostEngine) || component.GhostedDecomm)
			{
				return costs;
			}
			ICompDecommValuesAdapter adapter = component is Infrastructure infrastructure ? infrastructure.DecommAdapter
				: component is OffshoreLoading loading ? loading.DecommAdapter : null;
			if (adapter != null)
			{
				return GetDecommCosts(adapter);
			}
			DecommTypeValues defaults = component.ComponentLocation == ComponentLocationType.Offshore ? DecommissioningDefaultsOffshore
				: component.ComponentType == ComponentType.LngRegasOnshore ? DecommissioningDefaultsLngRegas
				: component.ComponentType == ComponentType.LngLiquefactionOnshore ? DecommissioningDefaultsLngLiquefaction
				: DecommissioningDefaultsOnshore;
			string type = component.ComponentType.Name();
			if (!defaults.ComponentTypes.Contains(type))
			{
				return costs;
			}
			foreach (QCostValue item in ((IQCostEngine)component).RootCostValue.LineItems.Values)
			{
				string key = item.Name == "Design" || item.Name == "ProjMan" ? "DesignProjMan" : item.Name == "Contingency" ? "ContingTot" : item.Name;
				if (defaults.Keys(type).Contains(key))
				{
					costs[item.Name] = (double)item.CostValue * defaults.GetValue(type, key) / 100d;
				}
			}
			if (component is PipelineOnshore pipeline && defaults.GetValue(type, "Scrap") == 1)
			{
				costs["Scrap"] = -pipeline.ScrapSteelWeightTe() * pipeline.ScrapMaterialUnitRate_te;
			}
			return costs;
		}

		/// <summary>
		/// The decommissioning cost of each capex item the adapter hands, by the item's name in the
		/// decommissioning defaults: the capex times its share; and, where the material is
		/// scrapped, Scrap, less the value of the scrap weight at the scrap rate.
		/// </summary>
		private static Dictionary<string, double> GetDecommCosts(ICompDecommValuesAdapter adapter)
		{
			Dictionary<string, double> costs = new Dictionary<string, double>
			{
				{ "Equipment", adapter.CapexEquipment * adapter.PercentageEquipment / 100d },
				{ "Materials", adapter.CapexMaterials * adapter.PercentageMaterials / 100d },
				{ "Prefabrication", adapter.CapexPrefabrication * adapter.PercentagePrefabrication / 100d },
				{ "Fabrication", adapter.CapexFabrication * adapter.PercentageFabrication / 100d },
				{ "Construction", adapter.CapexConstruction * adapter.PercentageConstruction / 100d },
				{ "Installation", adapter.CapexInstallation * adapter.PercentageInstallation / 100d },
				{ "HUC", adapter.CapexHookupAndCom * adapter.PercentageHookupAndCom / 100d },
				{ "DesignProjMan", adapter.CapexDesignAndPm * adapter.PercentageDesignAndPm / 100d },
				{ "InsCert", adapter.CapexInsuranceAndCertification * adapter.PercentageInsuranceAndCertification / 100d },
				{ "ContingTot", adapter.CapexContingency * adapter.PercentageContingency / 100d }
			};
			if (adapter.IsMaterialScrapped)
			{
				costs["Scrap"] = -adapter.ScrapMaterialWeight_te * adapter.ScrapMaterialRate_per_te;
			}
			return costs;
		}

		/// <summary>
		/// The component of that ID; null when the project has none.
		/// </summary>
		public QFieldDevComponent FindComponent(string id)
		{
			return Components.FirstOrDefault(c => c.ID == id);
		}
	}
}
