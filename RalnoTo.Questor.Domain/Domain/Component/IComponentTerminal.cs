namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A terminal facility.
	/// </summary>
	public interface IComponentTerminal
	{
		bool RailExport { get; }
	}
}
