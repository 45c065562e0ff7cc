namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// An onshore drilling component as the OPEX sheets see it.
	/// </summary>
	public interface IComponentOnshoreDrilling
	{
		/// <summary>
		/// True when its rigs must be winterised.
		/// </summary>
		bool Winterisation();
	}
}
