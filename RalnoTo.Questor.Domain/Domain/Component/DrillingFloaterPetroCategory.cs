namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The class of floating rig a drilling component needs, from the least to the most demanding.
	/// </summary>
	public enum DrillingFloaterPetroCategory
	{
		NotSet,
		Standard,
		Deepwater,
		UltraDeepwater,
		HighSpecUltraDeepwater,
		HarshStandard,
		HarshDeepwater,
		HarshHighSpec
	}
}
