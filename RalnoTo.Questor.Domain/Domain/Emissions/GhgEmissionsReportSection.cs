namespace RalnoTo.Questor.Domain.Emissions
{
	/// <summary>
	/// The project's greenhouse gas emissions by year and source, in tonnes CO2 equivalent, as
	/// calculated now with the values the user locked.
	/// </summary>
	public class GhgEmissionsReportSection : YearlyValueTableReportSection
	{
		/// <param name="opex">The project's OPEX; the emissions are calculated from the OPEX sheets
		/// of the project as it is.</param>
		public GhgEmissionsReportSection(Project.QFieldDevProject project, Opex.Opex opex, bool monochrome)
			: base("GHG emissions (tonnes CO2 equivalent)", monochrome, new GhgEmissions(project).Table)
		{
		}
	}
}
