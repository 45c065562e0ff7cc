using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Core.Exceptions;
using RalnoTo.Questor.Domain.Component.Calculation;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// Abstract base of every component of a field development: its id, its links to neighbouring
	/// components, its sub-project of sub-components and its technical properties.
	/// </summary>
	public abstract class QFieldDevComponent
	{
		#region variables
		/// <summary>
		/// The technical properties.
		/// </summary>
		protected QProperties _qPropTE = new QProperties();
		protected ComponentLinkList _inNeighbourComponents = new ComponentLinkList();
		protected ComponentLinkList _outNeighbourComponents = new ComponentLinkList();
		private readonly string _id;
		private readonly QFieldDevSubProject _subProject;
		private TechnicalCalculationManager _technicalCalculationManager;
		#endregion

		#region constructors
		/// <summary>
		/// A component made without an ID gets a new GUID.
		/// </summary>
		protected QFieldDevComponent(string DisplayName) : this(DisplayName, Guid.NewGuid().ToString()) {}

		protected QFieldDevComponent(string DisplayName, string ID)
		{
			Name = DisplayName;
			Alias = DisplayName;
			_id = ID;
			_subProject = new QFieldDevSubProject();
		}

		protected QFieldDevComponent(string DisplayName, QFieldDevSubProject sub) : this(DisplayName)
		{
			_subProject = sub;
		}
		#endregion

		#region properties
		public string Name { get; }

		/// <summary>
		/// The name the user gives the component; it starts as its display name.
		/// </summary>
		public string Alias { get; set; }

		public string ID
		{
			get { return _id; }
		}

		/// <summary>
		/// Components that are not one of the listed types, such as sub-components, report None.
		/// </summary>
		public virtual ComponentType ComponentType
		{
			get { return ComponentType.None; }
		}

		public abstract ComponentLocationType ComponentLocation { get; }

		public ComponentLinkList InboundLinks
		{
			get { return _inNeighbourComponents; }
		}

		public ComponentLinkList OutboundLinks
		{
			get { return _outNeighbourComponents; }
		}

		/// <summary>
		/// True when the user keeps the component on the schematic but out of the OPEX sheets.
		/// </summary>
		public bool GhostedOpex { get; set; }

		/// <summary>
		/// True when the user keeps the component on the schematic but out of the capital costs.
		/// </summary>
		public bool GhostedCapex { get; set; }

		/// <summary>
		/// True when the user keeps the component on the schematic but out of the decommissioning
		/// costs.
		/// </summary>
		public bool GhostedDecomm { get; set; }

		/// <summary>
		/// True for a component whose decommissioning is costed in detail by its own cost engine,
		/// not from the default shares of its capex.
		/// </summary>
		public bool UseDetailedDecommissioning
		{
			get { return this is IQDecommCostEngine; }
		}

		/// <summary>
		/// The components of the component's decommissioning; set only by a component that holds
		/// them (IQDecommContainerComponent), null otherwise.
		/// </summary>
		public QFieldDevSubProject DecommSubProject { get; protected set; }

		/// <summary>
		/// The capital cost tree that the component's cost summary is made from; null for a
		/// component without costs.
		/// </summary>
		public QCostValue CapexCostSummary
		{
			get
			{
				IQCostEngine costs = this as IQCostEngine;
				return costs == null ? null : costs.RootCostValue;
			}
		}

		/// <summary>
		/// The neighbours linked at that end.
		/// </summary>
		public ComponentLinkList ComponentList(LinkDirection direction)
		{
			return direction == LinkDirection.Incoming ? _inNeighbourComponents : _outNeighbourComponents;
		}

		/// <summary>
		/// True for a component that carries a topside: a jacket, a gravity base or a floater.
		/// </summary>
		public bool IsSubstructure()
		{
			return this is IComponentSubstructure;
		}

		/// <summary>
		/// The sub-components of this component.
		/// </summary>
		public QFieldDevSubProject SubProject
		{
			get { return _subProject; }
		}

		/// <summary>
		/// The technical properties, whatever name the component's own class gives them; the
		/// project file keeps them, and a component's input report lists them.
		/// </summary>
		public QProperties TechnicalProperties
		{
			get { return _qPropTE; }
		}

		/// <summary>
		/// Runs the calculations registered by InitTechnicalCalculations.
		/// </summary>
		protected TechnicalCalculationManager TechnicalCalculationManager
		{
			get { return _technicalCalculationManager; }
		}
		#endregion

		#region neighbour methods
		/// <summary>
		/// Links a neighbour at one end of this component. Both ends record the link: an incoming
		/// neighbour has this component among its outbound links, and the other way round.
		/// </summary>
		public virtual LinkDirection AttachNeighbourComponent(QFieldDevComponent neighbour, LinkDirection direction)
		{
			LinkDirection opposite = direction == LinkDirection.Incoming ? LinkDirection.Outgoing : LinkDirection.Incoming;
			if (!ValidateLink(neighbour, direction) || !neighbour.ValidateLink(this, opposite))
			{
				throw new QInvalidLinkException("Attempt to link components that were not meant to be linked");
			}
			if (direction == LinkDirection.Incoming)
			{
				_inNeighbourComponents.Add(neighbour);
				neighbour._outNeighbourComponents.Add(this);
			}
			else
			{
				_outNeighbourComponents.Add(neighbour);
				neighbour._inNeighbourComponents.Add(this);
			}
			return direction;
		}

		/// <summary>
		/// Whether the component may be linked at that end of this one; both ends of a link are
		/// asked before it is made. Every link is valid unless a component model says otherwise.
		/// </summary>
		protected virtual bool ValidateLink(QFieldDevComponent component, LinkDirection direction)
		{
			return true;
		}

		/// <summary>
		/// Removes every link between this component and the neighbour, from both ends.
		/// </summary>
		public virtual void DetachNeighbourComponent(QFieldDevComponent neighbour)
		{
			_inNeighbourComponents.Remove(neighbour);
			_outNeighbourComponents.Remove(neighbour);
			neighbour._inNeighbourComponents.Remove(this);
			neighbour._outNeighbourComponents.Remove(this);
		}
		#endregion

		#region schematic
		/// <summary>
		/// The name of the property that holds the component's SpecificType.
		/// </summary>
		private const string QSpecificType = "SpecificType";

		/// <summary>
		/// What the window keeps with the component: its row in the cost summary.
		/// </summary>
		public object Tag { get; set; }

		/// <summary>
		/// True for a component the window made to stand in for a missing one, which it removes
		/// again.
		/// </summary>
		public bool Dummy { get; set; }

		/// <summary>
		/// The kind of the component within its type, for the types that have kinds; None for the
		/// others, which refuse a kind.
		/// </summary>
		public SpecificType SpecificType
		{
			get { return _qPropTE.ItemExists(QSpecificType) ? (SpecificType)_qPropTE[QSpecificType].ToInt() : SpecificType.None; }
			set { _qPropTE[QSpecificType].Parse((int)value); }
		}

		/// <summary>
		/// Gives the component kinds, of which it starts as the one given; the project file keeps
		/// the kind with the other properties.
		/// </summary>
		protected void CreateSpecificTypeProperty(SpecificType kind)
		{
			_qPropTE.CreateProperty(QSpecificType, QValueType.Integer).Parse((int)kind);
		}

		/// <summary>
		/// The kind, among those given, that a menu caption names: the caption is matched with the
		/// kind's name, letters and digits only and in any case, whole or as the end or the start
		/// of the name ("Caisson topped" is CylindricalHullCaissonTopped).
		/// </summary>
		/// <exception cref="ArgumentException">No kind given has that name.</exception>
		protected static SpecificType FindSpecificType(string caption, params SpecificType[] kinds)
		{
			string text = Letters(caption);
			string[] names = Enum.GetNames(typeof(SpecificType)).Where(n => kinds.Contains((SpecificType)Enum.Parse(typeof(SpecificType), n))).ToArray();
			string name = names.FirstOrDefault(n => Letters(n) == text) ?? names.FirstOrDefault(n => text.Length > 0 && Letters(n).EndsWith(text))
				?? names.FirstOrDefault(n => text.Length > 0 && Letters(n).StartsWith(text));
			if (name == null)
			{
				throw new ArgumentException("No kind of this component is called " + caption + ".", "caption");
			}
			return (SpecificType)Enum.Parse(typeof(SpecificType), name);
		}

		private static string Letters(string text)
		{
			return new string(text.Where(char.IsLetterOrDigit).ToArray()).ToLowerInvariant();
		}

		/// <summary>
		/// Whether the component may be linked at that end of this one on the schematic: the
		/// project's link rules must allow the pair, and this component's model must accept it.
		/// A component already linked to this one, or this one itself, may not be linked again.
		/// </summary>
		public bool IsLinkValid(QFieldDevComponent component, LinkDirection direction)
		{
			if (component == null || component == this || _inNeighbourComponents.Contains(component) || _outNeighbourComponents.Contains(component))
			{
				return false;
			}
			bool outgoing = direction == LinkDirection.Outgoing;
			return QFieldDevProject.IsLinkAllowed(outgoing ? this : component, outgoing ? component : this) && ValidateLink(component, direction);
		}
		#endregion

		#region ghosting
		/// <summary>
		/// True when the component is kept out of any of the costs.
		/// </summary>
		public bool IsGhosted
		{
			get { return GhostedCapex || GhostedOpex || GhostedDecomm; }
		}

		/// <summary>
		/// A component with a cost tree can be kept out of the capital costs.
		/// </summary>
		public virtual bool IsCapexGhostable
		{
			get { return this is IQCostEngine; }
		}

		/// <summary>
		/// A component that the OPEX sheets count can be kept out of them.
		/// </summary>
		public virtual bool IsOpexGhostable
		{
			get { return true; }
		}

		/// <summary>
		/// A component with decommissioning costs, its own or a share of its capital costs, can be
		/// kept out of them.
		/// </summary>
		public virtual bool IsDecommGhostable
		{
			get { return IsCapexGhostable || this is IQDecommCostEngine || this is IQDecommDefaultCostEngine; }
		}
		#endregion

		#region calculation
		private bool _calculationOn;
		/// <summary>
		/// The costs a duplicate takes from its original once it has been calculated.
		/// </summary>
		private QCostValue _deferredCosts;

		private readonly List<QMessageEventArgs> _messages = new List<QMessageEventArgs>();

		/// <summary>
		/// Lets the component calculate; until then its calculations are put off, so that values
		/// set while it is made are not calculated over.
		/// </summary>
		public void CalculationOn()
		{
			_calculationOn = true;
		}

		/// <summary>
		/// True once the component may calculate.
		/// </summary>
		internal bool IsCalculationOn
		{
			get { return _calculationOn; }
		}

		/// <summary>
		/// Calculates this component alone, not the components linked to it. A locked value or
		/// cost keeps what it holds.
		/// </summary>
		public void CalculateMeOnly()
		{
			if (_calculationOn)
			{
				_messages.Clear();
				IQTechnicalEngine technical = this as IQTechnicalEngine;
				if (technical != null)
				{
					technical.Calculate();
				}
				OnCalculated();
			}
		}

		/// <summary>
		/// Raised when the component has been calculated, so that what shows its costs shows them
		/// afresh.
		/// </summary>
		public event CalculatedEvent Calculated;

		internal void OnCalculated()
		{
			Calculated?.Invoke(this);
		}

		/// <summary>
		/// Takes an edit of the component, or a change of its links, into the network: the
		/// component and those linked to it are calculated again.
		/// </summary>
		public void ApplyChanges()
		{
			CalculateMeOnly();
			foreach (QFieldDevComponent neighbour in _inNeighbourComponents.Union(_outNeighbourComponents).ToArray())
			{
				neighbour.CalculateMeOnly();
			}
		}

		/// <summary>
		/// True when any technical value or cost of the component is locked.
		/// </summary>
		public bool IsLocked()
		{
			IQCostEngine costs = this as IQCostEngine;
			return _qPropTE.Any(value => value.IsLocked) || (costs != null && costs.RootCostValue.AnyLocked);
		}

		/// <summary>
		/// Keeps the costs to be given to this component by ApplyDeferredCostValues.
		/// </summary>
		internal void DeferCostValues(QCostValue costs)
		{
			_deferredCosts = costs;
		}

		/// <summary>
		/// Gives the component the costs put off for it, with their locks and comments, over
		/// what its calculation gave; a duplicate so costs what its original did.
		/// </summary>
		public void ApplyDeferredCostValues()
		{
			IQCostEngine costs = this as IQCostEngine;
			if (_deferredCosts != null && costs != null)
			{
				costs.RootCostValue.CopyFrom(_deferredCosts);
			}
			_deferredCosts = null;
		}
		#endregion

		#region messages
		/// <summary>
		/// Raised when the component reports an error or a warning to the user.
		/// </summary>
		public event EventHandler<QMessageEventArgs> MessageRaised;

		/// <summary>
		/// The messages the component raised since it last began to calculate.
		/// </summary>
		public IList<QMessageEventArgs> Messages
		{
			get { return _messages.AsReadOnly(); }
		}

		public void RaiseMessage(QMessageEventArgs message)
		{
			_messages.Add(message);
			MessageRaised?.Invoke(this, message);
		}
		#endregion

		#region properties and calculations from attributes
		/// <summary>
		/// Creates a technical property for each constant of the type that carries a
		/// QValueDefinition, with the validator its QValueStaticRangeValidator describes.
		/// </summary>
		protected void InitCapexPropertiesFromAttributes(Type propertyNames)
		{
			foreach (FieldInfo field in propertyNames.GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				QValueDefinitionAttribute definition = field.GetCustomAttribute<QValueDefinitionAttribute>();
				if (definition == null)
				{
					continue;
				}
				QValue value = _qPropTE.CreateProperty(definition.Name, definition.Type, definition.Category);
				value.DisplayName = definition.DisplayName;
				QValueStaticRangeValidatorAttribute range = field.GetCustomAttribute<QValueStaticRangeValidatorAttribute>();
				if (range != null)
				{
					StaticRangeQValueValidator validator = new StaticRangeQValueValidator(range.Unit);
					validator.AddLimit(StaticRangeQValueValidator.LimitType.AbsoluteLowest, QValueStatusLevel.Alarm,
						StaticRangeQValueValidator.ComparisonType.LessThanEqualTo, range.Limit, range.Message);
					value.Validator = validator;
				}
			}
		}

		/// <summary>
		/// Registers this component's QValueCalculation methods; each gets the adapter the
		/// function returns when it runs.
		/// </summary>
		protected void InitTechnicalCalculations<TAdapter>(Func<TAdapter> adapter)
		{
			_technicalCalculationManager = new TechnicalCalculationManager(this, () => _qPropTE,
				result => new QValueCalculationArgs<TAdapter>(adapter(), result));
		}
		#endregion

		/// <summary>
		/// Checks/fixes special cases before all calculations are performed.
		/// </summary>
		/// <returns>True if any calculation should be redone</returns>
		public virtual bool CheckSpecialCases()
		{
			return false;
		}

		/// <summary>
		/// The cost of the parent cost tree that stands for the named proxy.
		/// </summary>
		protected virtual QCostValue ReturnQCostValueByProxyName(QCostValue parentCostValue, string proxyName)
		{
			return parentCostValue.ReturnQCostValue(proxyName);
		}

		/// <summary>
		/// A cost tree broken down into the capex items every component is costed by; a component
		/// whose readers take its materials under another name gives that name.
		/// </summary>
		protected static QCostValue CreateRootCostValue(string materials = "Materials")
		{
			return new QCostValue("Total", "Equipment", materials, "Prefabrication", "Fabrication", "Construction",
				"Installation", "HUC", "DesignProjMan", "InsCert", "ContingTot");
		}

		/// <summary>
		/// The sub-component whose SubComponentSubType is the given type, or null.
		/// </summary>
		protected QFieldDevSubComponent GetSubComponent(int subType)
		{
			return _subProject.SubComponents.FirstOrDefault(s => s.SubComponentSubType == subType);
		}
	}
}
