namespace RalnoTo.Questor.Domain.Component.Leasing
{
	/// <summary>
	/// Joins a component that may be leased to its project: the decommissioning cost that the
	/// lease fee covers.
	/// </summary>
	public interface ILeaseAdapter
	{
		double TotalDecomCost { get; }
	}
}
