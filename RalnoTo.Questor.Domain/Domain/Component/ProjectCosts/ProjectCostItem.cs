namespace RalnoTo.Questor.Domain.Component.ProjectCosts
{
	/// <summary>
	/// One cost of the project beyond its components: a share of the project's capex, or of its
	/// decommissioning cost, counted while enabled.
	/// </summary>
	public class ProjectCostItem
	{
		public ProjectCostItem(string name, double percentage, bool ofDecommissioning, bool enabled)
		{
			Name = name;
			Percentage = percentage;
			OfDecommissioning = ofDecommissioning;
			Enabled = enabled;
		}

		public string Name { get; }

		public bool Enabled { get; set; }

		/// <summary>
		/// The share, in %.
		/// </summary>
		public double Percentage { get; set; }

		/// <summary>
		/// True for a share of the decommissioning cost, false for a share of the capex.
		/// </summary>
		public bool OfDecommissioning { get; }

		/// <summary>
		/// The cost in millions of the project's currency, as last calculated.
		/// </summary>
		public double Cost { get; internal set; }

		internal ProjectCostItem Clone()
		{
			return (ProjectCostItem)MemberwiseClone();
		}
	}
}
