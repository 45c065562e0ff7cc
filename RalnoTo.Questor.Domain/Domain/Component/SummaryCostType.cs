namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The kinds of capital cost a component's cost summary shows; None for its total.
	/// </summary>
	public enum SummaryCostType
	{
		None,
		Equipment,
		Materials,
		Prefabrication,
		Fabrication,
		Construction,
		Installation,
		HookUpAndCommissioning,
		DesignAndProjectManagement,
		InsuranceAndCertification,
		Contingency
	}
}
