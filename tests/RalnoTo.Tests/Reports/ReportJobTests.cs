using System.Drawing;
using System.Drawing.Printing;
using RalnoTo.Questor.Core.Reporting;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Concept;
using RalnoTo.Questor.Domain.Opex;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Presentation;
using Xunit;
using OpexModel = RalnoTo.Questor.Domain.Opex.Opex;

namespace RalnoTo.Tests.Reports
{
	/// <summary>
	/// What the reports rest on as a project made in the window meets them: the OPEX that the OPEX
	/// summary, GHG and investment reports are made from, and pages that Mono's print preview turns.
	/// </summary>
	public class ReportJobTests
	{
		[Fact]
		public void TheOpexOfAnOilFieldMadeFromTheDefaultConceptTotalsEveryYear()
		{
			foreach (bool offshore in new[] { true, false })
			{
				// As the project properties and "skip detailed configuration" make it.
				ProductionProfile profile = new ProductionProfile();
				profile.Properties["OffOn"].Parse(offshore);
				profile.Properties[offshore ? "OffshoreSection" : "OnshoreSection"].Parse(true);
				profile.Properties["MainProduct"].Parse(true);
				profile.RefreshFieldLevelDefaults();
				profile.Recalculate();
				QFieldDevProject project = DomainManager.Instance().CreateProjectFromConcept(ConceptDetails.GetDefaultConcept(profile, true), profile);

				OpexModel opex = new OpexModel(project);
				opex.Create();

				IOpexSummary segment = offshore ? opex.Offshore : opex.Onshore;
				Assert.IsType<double>(segment.OpexSheet.Cells[0, 5].Value);
				Assert.All(segment.OpexVariable(), value => Assert.False(double.IsNaN(value)));
				Assert.True((double)segment.OpexSheet.Cells[0, 5].Value > 0);
			}
		}

		private class ClipSection : ReportDocumentSection
		{
			public RectangleF Clip;

			public override bool PrintPage(Graphics gfx)
			{
				Clip = gfx.ClipBounds;
				return true;
			}
		}

		private class Report : OverallReport
		{
			public Report(ReportItem[] items) : base(items)
			{
			}

			/// <summary>
			/// Prints the first page as Mono's preview does a landscape one: the margins turned,
			/// the paper not.
			/// </summary>
			public void PrintOnUnturnedPaper(Graphics gfx)
			{
				OnBeginPrint(new PrintEventArgs());
				OnPrintPage(new PrintPageEventArgs(gfx, new Rectangle(100, 100, 969, 627), new Rectangle(0, 0, 827, 1169), null));
			}
		}

		[Fact]
		public void ASectionPrintsWithinThePaperThatThePreviewGivesIt()
		{
			ClipSection section = new ClipSection();
			using (Bitmap page = new Bitmap(827, 1169))
			using (Graphics gfx = Graphics.FromImage(page))
			using (Report report = new Report(new ReportItem[] { new OverallReportItem("Wide", section) }))
			{
				report.PrintOnUnturnedPaper(gfx);
			}
			Assert.Equal(new RectangleF(100, 100, 627, 969), section.Clip);
		}
	}
}
