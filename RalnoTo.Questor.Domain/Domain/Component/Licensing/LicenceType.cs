namespace RalnoTo.Questor.Domain.Component.Licensing
{
	/// <summary>
	/// A licence a user must hold to use a kind of component, or to cost its decommissioning.
	/// </summary>
	public enum LicenceType
	{
		Onshore,
		Offshore,
		LngRegas,
		LngLiquefaction,
		DecomOffshore,
		DecomOnshore,
		DecomLngRegas,
		DecomLngLiquefaction
	}
}
