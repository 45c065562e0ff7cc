namespace RalnoTo.Questor.Domain.Concept.OnshoreSelector
{
	/// <summary>
	/// The development concept of an onshore field; the profile's ConceptID holds its number.
	/// </summary>
	public enum OnshoreConcept
	{
		GasSurfaceLandfall,
		HubOilTransShipment,
		HubOilAndGasLandfall
	}
}
