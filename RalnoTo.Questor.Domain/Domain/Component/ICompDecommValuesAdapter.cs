namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// Hands the decommissioning of a component its capex, the share of each capex item spent on
	/// decommissioning (in %), and its scrap.
	/// </summary>
	public interface ICompDecommValuesAdapter
	{
		bool ComponentTypeDetailedDecommissioning { get; }

		double CapexEquipment { get; }
		double CapexMaterials { get; }
		double CapexPrefabrication { get; }
		double CapexFabrication { get; }
		double CapexConstruction { get; }
		double CapexInstallation { get; }
		double CapexHookupAndCom { get; }
		double CapexDesignAndPm { get; }
		double CapexInsuranceAndCertification { get; }
		double CapexContingency { get; }

		double PercentageEquipment { get; }
		double PercentageMaterials { get; }
		double PercentagePrefabrication { get; }
		double PercentageFabrication { get; }
		double PercentageConstruction { get; }
		double PercentageInstallation { get; }
		double PercentageHookupAndCom { get; }
		double PercentageDesignAndPm { get; }
		double PercentageInsuranceAndCertification { get; }
		double PercentageContingency { get; }

		double ScrapMaterialWeight_te { get; }
		bool IsMaterialScrapped { get; }
		double ScrapMaterialRate_per_te { get; }
	}
}
