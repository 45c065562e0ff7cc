/*
 * Supplies the helpers every offshore installation test uses, and checks the default lay vessel,
 * lay duration and cost, shore approach vessels, diver and diverless vessels, and the flexible
 * riser limit. Pipe builds a pipeline in a throwaway project. Calculate runs its technical engine
 * while collecting the messages it raises. LayVessel and Days read the results back from the
 * installation sub-component.
 */
using System.Collections.Generic;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Component.PipelineOffshoreInstallationVessels;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Questor.Offshore;
using Xunit;

namespace RalnoTo.Tests.Offshore
{
	/// <summary>
	/// The offshore installation of a pipeline, reached as the program reaches it: a pipeline made by
	/// the domain manager, calculated, and read through its installation sub-component.
	/// </summary>
	public class PipelineOffshoreInstallationTests
	{
		/// <summary>
		/// Makes a pipeline in a new project and sets diameter, depth and length in the units
		/// named. It also sets a 0.5-inch wall and material 3, which tests override when they need
		/// another.
		/// </summary>
		internal static Pipeline Pipe(double diameterInch, double waterDepthM, double lengthKm)
		{
			Pipeline pipe = (Pipeline)DomainManager.Instance().CreateComponent(ComponentType.Pipeline, "P1", new QFieldDevProject(), "");
			pipe.Properties["Diameter"].Parse(diameterInch, QUnitID.inch);
			pipe.Properties["WaterDepth"].Parse(waterDepthM, QUnitID.m);
			pipe.Properties["Length"].Parse(lengthKm, QUnitID.km);
			pipe.Properties["WallThickness"].Parse(0.5, QUnitID.inch);
			pipe.Properties["Material"].Parse(3);
			return pipe;
		}

		/// <summary>
		/// The handler is added before the engine runs, so every message raised during the
		/// calculation lands in the list returned. An empty list means the pipeline calculated
		/// without warnings or errors.
		/// </summary>
		internal static List<QMessageEventArgs> Calculate(Pipeline pipe)
		{
			List<QMessageEventArgs> messages = new List<QMessageEventArgs>();
			pipe.MessageRaised += (sender, message) => messages.Add(message);
			((IQTechnicalEngine)pipe).Calculate();
			return messages;
		}

		internal static LinePipeLayVessel LayVessel(Pipeline pipe)
		{
			return (LinePipeLayVessel)pipe.Installation.Properties["LayVessel"].ToInt();
		}

		/// <summary>
		/// Reads one phase of one vessel's properties in days, such as "Total" or "PipelineLaying".
		/// The tests expect 0 for a vessel that does no work.
		/// </summary>
		internal static double Days(Pipeline pipe, PipelineOffshoreInstallationSubComponent vessel, string phase)
		{
			return pipe.Installation.GetVessel(vessel).Properties[phase].ToDouble(QUnitID.DurationDay);
		}

		[Fact]
		public void DefaultLayVesselFollowsFlexibilityDiameterAndDepth()
		{
			Pipeline flexible = Pipe(6, 100, 10);
			flexible.Properties["Flexible"].Parse(true);
			Pipeline shallow = Pipe(12, 100, 40);
			// A flexible 6-inch line goes to flex-lay, a 12-inch line at 100 m to S-lay, and a
			// 24-inch line at 1500 m to J-lay.
			Pipeline deep = Pipe(24, 1500, 80);

			Calculate(flexible);
			Calculate(shallow);
			Calculate(deep);

			Assert.Equal(LinePipeLayVessel.FlexLay, LayVessel(flexible));
			Assert.Equal(LinePipeLayVessel.SLay, LayVessel(shallow));
			Assert.Equal(LinePipeLayVessel.JLay, LayVessel(deep));
		}

		[Fact]
		public void LayDurationAndCostFollowDiameterDepthAndLength()
		{
			Pipeline pipe = Pipe(12, 100, 40);
			Pipeline tooDeep = Pipe(24, 4000, 80);

			Assert.Empty(Calculate(pipe));
			List<QMessageEventArgs> messages = Calculate(tooDeep);

			// 1/3 day per km, 5 % slower at 100 m, over 40 km; 10 % weather downtime; 180000 USD/day.
			Assert.Equal(14, pipe.Installation.Properties["LayDuration"].ToDouble(QUnitID.DurationDay), 6);
			Assert.Equal(15.4, Days(pipe, PipelineOffshoreInstallationSubComponent.SLayWithoutDP, "Total"), 6);
			Assert.Equal(0, Days(pipe, PipelineOffshoreInstallationSubComponent.SLayWithDP, "Total"));
			Assert.Equal(2772000, (double)pipe.RootCostValue.ReturnQCostValue("Installation").CostValue, 0);
			// At 4000 m a 24-inch line still gets Solitaire, but it raises a single warning that
			// the depth passes 3500 m.
			Assert.Equal(LinePipeLayVessel.Solitaire, LayVessel(tooDeep));
			Assert.Equal(QMessageType.Warning, Assert.Single(messages).MessageType);
			Assert.Equal("Water too deep for vessel Global high-spec. Maximum for this vessel is 3500 m.", messages[0].Message);
		}

		[Fact]
		public void ShoreApproachVesselsWorkTheirColumnOfTheLandfallTableAfterMobilising()
		{
			Pipeline pipe = Pipe(12, 100, 40);
			pipe.Properties["ShoreApproach"].Parse((int)ShoreApproachType.Beach);

			// A beach approach gives each shore approach vessel its own approach and mobilisation
			// days. The supply barge's total of 22 is 2 days more than those two phases together.
			Calculate(pipe);

			Assert.Equal(10, Days(pipe, PipelineOffshoreInstallationSubComponent.SupplyBarge, "ShoreApproach"), 6);
			Assert.Equal(10, Days(pipe, PipelineOffshoreInstallationSubComponent.SupplyBarge, "MobDemob"), 6);
			Assert.Equal(22, Days(pipe, PipelineOffshoreInstallationSubComponent.SupplyBarge, "Total"), 6);
			Assert.Equal(14, Days(pipe, PipelineOffshoreInstallationSubComponent.SupportDredger, "ShoreApproach"), 6);
			Assert.Equal(12, Days(pipe, PipelineOffshoreInstallationSubComponent.SupportDredger, "MobDemob"), 6);
		}

		[Fact]
		public void DiverlessWorkGoesToTheCsvAndWorkWithDiversToTheDsv()
		{
			// At 100 m the DSV carries the tie-ins, PLETs and testing. Transit of 300 km at 480
			// km/day is 0.625 days, so 6 + 4 + 7 + 0.625 = 17.625 days, plus 4 days of
			// mobilisation.
			Pipeline withDivers = Pipe(12, 100, 40);
			// At 300 m with a hot tap the work goes diverless. The CSV takes two 3-day tie-ins and
			// 4.5 days of mobilisation, and the DSV gets none.
			Pipeline diverless = Pipe(12, 300, 40);
			diverless.Properties["HotTap"].Parse(true);

			Calculate(withDivers);
			Calculate(diverless);

			// Two tie-ins of 3 days, two PLETs of 2 days, 7 days testing, 150 km each way at 480 km/day.
			Assert.Equal(17.625, Days(withDivers, PipelineOffshoreInstallationSubComponent.DSV, "TransitLoadout")
				+ Days(withDivers, PipelineOffshoreInstallationSubComponent.DSV, "PipelineTieIns")
				+ Days(withDivers, PipelineOffshoreInstallationSubComponent.DSV, "PLETs")
				+ Days(withDivers, PipelineOffshoreInstallationSubComponent.DSV, "TestingCommissioning"), 6);
			Assert.Equal(4, Days(withDivers, PipelineOffshoreInstallationSubComponent.DSV, "MobDemob"), 6);
			Assert.Equal(0, Days(withDivers, PipelineOffshoreInstallationSubComponent.CSV, "Total"));
			Assert.Equal(6, Days(diverless, PipelineOffshoreInstallationSubComponent.CSV, "PipelineTieIns"), 6);
			Assert.Equal(4.5, Days(diverless, PipelineOffshoreInstallationSubComponent.CSV, "MobDemob"), 6);
			Assert.Equal(0, Days(diverless, PipelineOffshoreInstallationSubComponent.DSV, "Total"));
		}

		[Fact]
		public void AFlexibleLazySRiserOver16InchesRaisesAnErrorOnItsPipeline()
		{
			Pipeline pipe = Pipe(18, 100, 40);
			pipe.Properties["ReceivingEndTermination"].Parse((int)TerminationTypeSpecific.RiserFlexibleLazyS);

			// An 18-inch lazy-S flexible riser at the receiving end raises exactly one message, an
			// error, during the pipeline's own calculation.
			QMessageEventArgs message = Assert.Single(Calculate(pipe));

			Assert.Equal(QMessageType.Error, message.MessageType);
			Assert.Equal("Flexible receiving end riser diameter exceeds the largest flexible diameter currently available (16 in)", message.Message);
		}
	}
}
