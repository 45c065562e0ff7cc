namespace RalnoTo.Questor.Domain.Component.Licensing
{
	/// <summary>
	/// A licence a user must hold to use a kind of component.
	/// </summary>
	public enum LicenceType
	{
		Onshore
	}
}
