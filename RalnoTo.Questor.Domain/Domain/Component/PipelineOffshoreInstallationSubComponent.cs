namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The vessels of a pipeline's offshore installation; the number is the vessel's
	/// SubComponentSubType.
	/// </summary>
	public enum PipelineOffshoreInstallationSubComponent
	{
		FlexLay,
		ReelLay,
		SLayWithoutDP,
		SLayWithDP,
		JLayDeep,
		JLayUltraDeep,
		DSV,
		CSV,
		Trench,
		SupportSurvey,
		SupportDredger,
		SupportRockInstall,
		SupplyBoat,
		SupplyBarge,
		MediumAhts
	}
}
