/*
 * Defines an onshore wellpad group component whose constructor creates its opex properties. Its
 * wellpads are not stored on it: they are filtered by type from its sub-project's sub-components
 * on each read, and any sub-component that is not a Wellpad is skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A group of onshore wellpads, held in its sub-project.
	/// </summary>
	public partial class WellpadGroup : QFieldDevComponent, IComponentWellpadGroup, IQDecommDefaultCostEngine
	{
		public WellpadGroup(string DisplayName) : this(DisplayName, Guid.NewGuid().ToString()) {}

		public WellpadGroup(string DisplayName, string ID) : base(DisplayName, ID)
		{
			CreateOpexProperties();
		}

		public override ComponentType ComponentType
		{
			get { return ComponentType.WellpadGroup; }
		}

		public override ComponentLocationType ComponentLocation
		{
			get { return ComponentLocationType.Onshore; }
		}

		public IEnumerable<Wellpad> Wellpads
		{
			get { return SubProject.SubComponents.OfType<Wellpad>(); }
		}
	}
}
