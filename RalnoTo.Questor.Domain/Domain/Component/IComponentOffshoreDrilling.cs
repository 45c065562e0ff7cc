namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// An offshore drilling component as the OPEX sheets see it.
	/// </summary>
	public interface IComponentOffshoreDrilling
	{
		DrillingRigSpecificType RigSpecific();

		/// <summary>
		/// The power of the motor of one electric submersible pump.
		/// </summary>
		double PowerPerESP_MW();
	}
}
