/*
 * Checks how the offshore installation picks a lay vessel and works out lay days, using the
 * helpers of PipelineOffshoreInstallationTests imported statically. Each test builds pipelines
 * with Pipe, changes a property or locks the lay vessel, runs Calculate, and then reads the chosen
 * vessel, a vessel's phase days or the messages raised.
 */
using System;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Offshore;
using Xunit;
using static RalnoTo.Tests.Offshore.PipelineOffshoreInstallationTests;

namespace RalnoTo.Tests.Offshore
{
	public class OffshoreInstallationRulesTests
	{
		[Fact]
		public void LayVesselRegionsReelThresholdsAndTheUsersChoice()
		{
			// An 8-inch line at 100 m goes to the steel reel ship, while the same line with a
			// weight coat goes to S-lay, so the coat rules out reeling.
			Pipeline reeled = Pipe(8, 100, 15);
			Pipeline weightCoated = Pipe(8, 100, 15);
			weightCoated.Properties["WeightCoat"].Parse(true);
			// The J-lay region ends at 2000 m for a 24-inch line, halfway between its turning points.
			Pipeline jLayEdge = Pipe(24, 2000, 80);
			Pipeline pastJLay = Pipe(24, 2001, 80);
			Pipeline chosen = Pipe(12, 100, 40);
			chosen.Installation.Properties["LayVessel"].Parse((int)LinePipeLayVessel.JLay);
			// Locking the property keeps the user's J-lay, although a 12-inch line at 100 m
			// defaults to S-lay. The laying days then land on the deep J-lay vessel and none fall
			// on S-lay without DP.
			chosen.Installation.Properties["LayVessel"].IsLocked = true;

			foreach (Pipeline pipe in new[] { reeled, weightCoated, jLayEdge, pastJLay, chosen })
			{
				Calculate(pipe);
			}

			Assert.Equal(LinePipeLayVessel.ReelShipSteel, LayVessel(reeled));
			Assert.Equal(LinePipeLayVessel.SLay, LayVessel(weightCoated));
			Assert.Equal(LinePipeLayVessel.JLay, LayVessel(jLayEdge));
			Assert.Equal(LinePipeLayVessel.Solitaire, LayVessel(pastJLay));
			Assert.Equal(LinePipeLayVessel.JLay, LayVessel(chosen));
			Assert.True(Days(chosen, PipelineOffshoreInstallationSubComponent.JLayDeep, "PipelineLaying") > 0);
			Assert.Equal(0, Days(chosen, PipelineOffshoreInstallationSubComponent.SLayWithoutDP, "PipelineLaying"));
		}

		[Fact]
		public void LayDurationFactorsAndTheDepthLimitReadFromTheDatabase()
		{
			Pipeline thickWall = Pipe(12, 100, 40);
			thickWall.Properties["WallThickness"].Parse(0.6, QUnitID.inch);
			Pipeline thickestWall = Pipe(12, 100, 40);
			thickestWall.Properties["WallThickness"].Parse(2, QUnitID.inch);
			Pipeline insulated = Pipe(12, 100, 40);
			insulated.Properties["Insulation"].Parse(1);
			insulated.Properties["BuckleArrestors"].Parse(true);
			Pipeline duplex = Pipe(12, 100, 40);
			duplex.Properties["Insulation"].Parse(1);
			duplex.Properties["Material"].Parse(8);
			// S-lay is locked at both depths so the vessel's 300 m limit is tested. 300 m raises
			// nothing and 400 m raises one warning, so the limit itself is allowed.
			Pipeline sLayAt300 = Pipe(12, 300, 40);
			Pipeline sLayAt400 = Pipe(12, 400, 40);
			foreach (Pipeline pipe in new[] { sLayAt300, sLayAt400 })
			{
				pipe.Installation.Properties["LayVessel"].Parse((int)LinePipeLayVessel.SLay);
				pipe.Installation.Properties["LayVessel"].IsLocked = true;
			}

			Calculate(thickWall);
			Calculate(thickestWall);
			Calculate(insulated);

			// A wall between rows of the chart takes the next row up (0.75 in: 1.1), one past them all the last (1.4).
			Assert.Equal(15.4, thickWall.Installation.Properties["LayDuration"].ToDouble(), 6);
			Assert.Equal(19.6, thickestWall.Installation.Properties["LayDuration"].ToDouble(), 6);
			// X65 with insulated field joints 1.1, the insulation 1.2, buckle arrestors 1.1.
			Assert.Equal(14 * 1.1 * 1.2 * 1.1, insulated.Installation.Properties["LayDuration"].ToDouble(), 6);
			// Material 8 with insulation makes Calculate throw rather than raise a message.
			Assert.Throws<ArgumentOutOfRangeException>(() => Calculate(duplex));
			Assert.Empty(Calculate(sLayAt300));
			Assert.Equal("Water too deep for vessel S-lay without DP. Maximum for this vessel is 300 m.",
				Assert.Single(Calculate(sLayAt400)).Message);
		}

		[Fact]
		public void DiversWorkDownToTheirDepthAndSmallerRisersPass()
		{
			// A 16-inch single-leg hybrid riser at 180 m raises no message. All diver work stays
			// on the DSV and the CSV gets no days.
			Pipeline atDiverLimit = Pipe(16, 180, 40);
			atDiverLimit.Properties["ReceivingEndTermination"].Parse((int)TerminationTypeSpecific.RiserSingleLegHybrid);

			Assert.Empty(Calculate(atDiverLimit));
			Assert.Equal(0, Days(atDiverLimit, PipelineOffshoreInstallationSubComponent.CSV, "Total"));
			Assert.True(Days(atDiverLimit, PipelineOffshoreInstallationSubComponent.DSV, "Total") > 0);
		}
	}
}
