using System.Linq;

namespace RalnoTo.Questor.Domain.Economics
{
	/// <summary>
	/// The investment and production profile of a project, a table of each of its sections by
	/// year. A profile not yet created is created for the report.
	/// </summary>
	public class InvestmentProfileReportSection : YearlyValueTableReportSection
	{
		public InvestmentProfileReportSection(InvestmentProfile investmentProfile)
			: base("Investment and production profiles", true, CreatedSections(investmentProfile))
		{
			InvestmentProfile = investmentProfile;
		}

		public InvestmentProfile InvestmentProfile { get; }

		private static YearlyValueTable[] CreatedSections(InvestmentProfile investmentProfile)
		{
			if (investmentProfile.Sections.Count == 0 && investmentProfile.SectionCount > 0)
			{
				investmentProfile.Create();
			}
			return investmentProfile.Sections.ToArray();
		}
	}
}
