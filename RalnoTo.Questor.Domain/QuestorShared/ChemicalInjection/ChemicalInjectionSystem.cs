using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.QuestorShared.ChemicalInjection
{
	/// <summary>
	/// The injection system of one chemical: the stream it is dosed into, its dosage rate and
	/// the cost database item of its unit cost.
	/// </summary>
	public class ChemicalInjectionSystem : QFieldDevSubComponent
	{
		public ChemicalInjectionSystem(string name, int chemicalId, ChemicalInjectionStream appliesToStream, ulong opexUnitCostId, double dosageRate_ppm)
			: base(name)
		{
			ChemicalId = chemicalId;
			AppliesToStream = appliesToStream;
			OpexUnitCostId = opexUnitCostId;
			DosageRate_ppm = dosageRate_ppm;
		}

		public int ChemicalId { get; }

		public ChemicalInjectionStream AppliesToStream { get; }

		public ulong OpexUnitCostId { get; }

		public double DosageRate_ppm { get; set; }
	}
}
