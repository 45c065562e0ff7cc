namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// A product a facility exports.
	/// </summary>
	public enum ProductType
	{
		Gas,
		NGL,
		Oil,
		Condensate,
		Water,
		OilNGL
	}
}
