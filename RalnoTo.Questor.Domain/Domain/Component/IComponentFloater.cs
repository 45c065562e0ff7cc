namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A floating substructure as the OPEX sheets see it.
	/// </summary>
	public interface IComponentFloater
	{
		/// <summary>
		/// The number of the floater's type in the OPEX sheets; 4 and 5 are the tankers.
		/// </summary>
		int OpexID();

		/// <summary>
		/// The factor on the inspection days of a fixed substructure.
		/// </summary>
		double DaysFactor();

		double PowerRequirementMW();
	}
}
