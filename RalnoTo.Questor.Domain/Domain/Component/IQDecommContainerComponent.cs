namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A component that holds the components of its decommissioning in its DecommSubProject.
	/// </summary>
	public interface IQDecommContainerComponent
	{
	}
}
