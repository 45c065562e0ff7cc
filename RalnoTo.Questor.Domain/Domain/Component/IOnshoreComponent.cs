namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// An onshore component built on site.
	/// </summary>
	public interface IOnshoreComponent
	{
		double Construction_Manhours { get; }
	}
}
