namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The end of a component a neighbour is linked at.
	/// </summary>
	public enum LinkDirection
	{
		Incoming,
		Outgoing,
		/// <summary>
		/// The components linked below a component on the schematic, that is at its incoming end.
		/// </summary>
		Down = Incoming,
		AllInboundLinks = Incoming,
		Downstream = Incoming,
		/// <summary>
		/// The ends as the schematic names them when it asks whether a link is valid.
		/// </summary>
		Inbound = Incoming,
		Outbound = Outgoing
	}
}
