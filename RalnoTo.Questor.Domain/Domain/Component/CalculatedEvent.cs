namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// Handles a component's notice that it has been calculated.
	/// </summary>
	public delegate void CalculatedEvent(QFieldDevComponent component);
}
