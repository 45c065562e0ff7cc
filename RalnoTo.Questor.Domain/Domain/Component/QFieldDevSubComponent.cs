/*
 * Abstract base for components that may be linked only to other sub-components and that carry an
 * adapter and an integer subtype. Attaching or detaching a neighbour goes to the base class only
 * when the neighbour is itself a sub-component, and any other neighbour causes a
 * QInvalidLinkException. Reading ComponentLocation or Calculated always throws.
 */
using System;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Core.Exceptions;

namespace RalnoTo.Questor.Domain.Component
{
	public abstract class QFieldDevSubComponent : QFieldDevComponent
	{
		#region variables
		/// <summary>
		/// Set by the constructors that take an adapter or through SubComponentAdapter, and null
		/// until then.
		/// </summary>
		private ICompAdapter _adapter;
		/// <summary>
		/// Derived types can set this directly, and it is 0 until assigned.
		/// </summary>
		protected int _subComponentType;
		#endregion

		#region constructors
		protected QFieldDevSubComponent(string DisplayName, ICompAdapter adapter) :base(DisplayName)
		{
			_adapter = adapter;
		}

		protected QFieldDevSubComponent(string DisplayName) :base(DisplayName)	{}
		protected QFieldDevSubComponent(string DisplayName, string ID) : base(DisplayName, ID) {}
		
		protected QFieldDevSubComponent(string DisplayName, QFieldDevSubProject sub, ICompAdapter adapter) :base(DisplayName,sub)
		{
			_adapter = adapter;
		}
		#endregion

		#region neighbour methods
		/// <summary>
		/// The caller gets back the direction it passed in, not the value returned by the base
		/// call.
		/// </summary>
		public override LinkDirection AttachNeighbourComponent(QFieldDevComponent neighbour, LinkDirection direction )
		{
			if(neighbour is QFieldDevSubComponent)
			{
				base.AttachNeighbourComponent(neighbour, direction);
			}
			else
			{
				throw new QInvalidLinkException("Attempt to link components that were not meant to be linked");
			}
			
			return direction;
		}
		public override void DetachNeighbourComponent(QFieldDevComponent neighbour)
		{
			if(neighbour is QFieldDevSubComponent)
			{
				base.DetachNeighbourComponent(neighbour);
			}
			else
			{
				throw new QInvalidLinkException("Attempt to detach components that were not valid links");
			}
		}

		public override ComponentLocationType ComponentLocation
		{
			// Any read throws, so code that walks all components must not read this on
			// sub-components.
			get
			{ throw new InvalidOperationException("Component location not generally valid for sub-components."); }

		}
		#endregion
	
		/// <summary>
		/// Since this is a process component, there is no reason to do this function.
		/// </summary>
		public CalculatedEvent Calculated
		{
			get
			{throw new QInvalidComponentException("You cannot attach to a subcomponent's calculated event");}
			
		}

		public ICompAdapter SubComponentAdapter
		{
			get{return _adapter;}
			set{_adapter = value;}
		}
		/// <summary>
		/// Get/Set the integer that represents the type of sub-component.  Used as a manual dispatch since
		/// the ICompAdapter pattern is sub-par.
		/// </summary>
		public int SubComponentSubType
		{
			get{return _subComponentType;}
			set{_subComponentType = value;}
		}
	}
}
