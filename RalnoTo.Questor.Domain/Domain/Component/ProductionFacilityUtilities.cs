using RalnoTo.Questor.Core;
using RalnoTo.Questor.QuestorShared.ChemicalInjection;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The utilities of a production facility: its heating medium (HeatingMediumDuty), its steam
	/// generation where it has one, and its chemical injection and storage.
	/// </summary>
	public class ProductionFacilityUtilities : QFieldDevSubComponent, IQTechnicalEngine
	{
		public ProductionFacilityUtilities(string DisplayName) : base(DisplayName)
		{
			SubComponentSubType = (int)ProductionFacility.ProductionFacilitySubComponent.Utilities;
			_qPropTE.CreateProperty("HeatingMediumDuty", QValueType.Double, QUnitCategoryID.Power).Parse(0.0);
			ChemicalInjectionAndStorage = new ChemicalInjectionAndStorage();
		}

		public QProperties Properties
		{
			get { return _qPropTE; }
			set { _qPropTE = value; }
		}

		/// <summary>
		/// Null when the facility has no steam generation.
		/// </summary>
		public SteamGeneration SteamGeneration { get; set; }

		public ChemicalInjectionAndStorage ChemicalInjectionAndStorage { get; }

		/// <summary>
		/// The standard chemical injection set, whose groups and chemicals every facility has.
		/// </summary>
		public static ChemicalInjectionAndStorage GetTemplateChemicalInjection()
		{
			return new ChemicalInjectionAndStorage();
		}

		/// <summary>
		/// The values held here are all inputs, so there is nothing to derive.
		/// </summary>
		void IQTechnicalEngine.Calculate()
		{
		}
	}
}
