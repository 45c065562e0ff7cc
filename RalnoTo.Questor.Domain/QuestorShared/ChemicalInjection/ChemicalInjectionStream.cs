namespace RalnoTo.Questor.QuestorShared.ChemicalInjection
{
	/// <summary>
	/// The stream a chemical is dosed into; its dosage rate is in parts per million of that
	/// stream.
	/// </summary>
	public enum ChemicalInjectionStream
	{
		OilProduction,
		Oil = OilProduction,
		GasProduction,
		Gas = GasProduction,
		InjectedWater,
		WaterInjection = InjectedWater,
		ProducedWater,
		WaterProduced = ProducedWater,
		PowerConsumption
	}
}
