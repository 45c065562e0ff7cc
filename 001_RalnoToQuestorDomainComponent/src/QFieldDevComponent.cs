using System;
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

		#region messages
		/// <summary>
		/// Raised when the component reports an error or a warning to the user.
		/// </summary>
		public event EventHandler<QMessageEventArgs> MessageRaised;

		public void RaiseMessage(QMessageEventArgs message)
		{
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
		/// A cost tree broken down into the capex items every component is costed by.
		/// </summary>
		protected static QCostValue CreateRootCostValue()
		{
			return new QCostValue("Total", "Equipment", "Materials", "Prefabrication", "Fabrication", "Construction",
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
