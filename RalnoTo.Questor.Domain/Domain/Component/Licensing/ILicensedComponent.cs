namespace RalnoTo.Questor.Domain.Component.Licensing
{
	/// <summary>
	/// A component that may be used only under licence.
	/// </summary>
	public interface ILicensedComponent
	{
		/// <summary>
		/// The licences a user must hold to use the component.
		/// </summary>
		LicenceType[] LicencesRequired { get; }
	}
}
