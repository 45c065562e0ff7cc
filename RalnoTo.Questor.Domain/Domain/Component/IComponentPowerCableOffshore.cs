namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// An offshore power cable as the OPEX sheets see it.
	/// </summary>
	public interface IComponentPowerCableOffshore
	{
		double CableLength_km { get; }
	}
}
