using RalnoTo.Questor.QuestorShared.ChemicalInjection;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The utilities of a topside, among them its chemical injection and storage.
	/// </summary>
	public class TopsideUtilities : QFieldDevSubComponent
	{
		public TopsideUtilities(string DisplayName) : base(DisplayName)
		{
			SubComponentSubType = (int)Topside.TopsidesSubComponent.Utilities;
			ChemicalInjectionAndStorage = new ChemicalInjectionAndStorage();
		}

		public ChemicalInjectionAndStorage ChemicalInjectionAndStorage { get; }

		/// <summary>
		/// The standard chemical injection set, whose groups and chemicals every topside has.
		/// </summary>
		public static ChemicalInjectionAndStorage GetTemplateChemicalInjection()
		{
			return new ChemicalInjectionAndStorage();
		}
	}
}
