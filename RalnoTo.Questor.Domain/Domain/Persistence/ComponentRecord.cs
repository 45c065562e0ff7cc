namespace RalnoTo.Questor.Domain.Persistence
{
	/// <summary>
	/// A component as a project file keeps it: what it is, its properties, the components linked
	/// at its outbound end and its sub-components, each kept the same way.
	/// </summary>
	public class ComponentRecord
	{
		/// <summary>
		/// The component type, by which the domain manager makes the component again.
		/// </summary>
		public string Type;

		/// <summary>
		/// The full name of the component's class, by which a sub-component that its component
		/// does not make itself is made again.
		/// </summary>
		public string ClassName;

		/// <summary>
		/// For a sub-component that its component holds in a property rather than in its
		/// sub-project: the name of that property.
		/// </summary>
		public string Part;

		/// <summary>
		/// For a sub-component, its sub-component type, by which a container component makes it again.
		/// </summary>
		public int SubType;

		public string ID;
		public string Name;
		public string Alias;

		/// <summary>
		/// Whether the component is left out of the capital, operating and decommissioning costs.
		/// </summary>
		public bool GhostedCapex;
		public bool GhostedOpex;
		public bool GhostedDecomm;

		/// <summary>
		/// The IDs of the components linked at the outbound end, among the components of the
		/// same sub-project.
		/// </summary>
		public string[] Outbound;
		public PropertyRecord[] Properties;

		/// <summary>
		/// The costs of the component's cost tree, for a component that has one.
		/// </summary>
		public CostRecord[] Costs;
		public ComponentRecord[] SubComponents;
	}
}
