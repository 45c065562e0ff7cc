/*
 * Checks how an offshore loading component's adapter takes its water depth, oil rate and distance
 * from whatever feeds it, and what its decommissioning adapter reads. Pipe builds a pipeline from
 * a flow type, a liquid flow, a receiving-end riser depth and a length. Create makes the loading
 * component in a project and attaches each feed as an incoming neighbour, in the order given. The
 * tests link a gas line ahead of the real source to show that the first link is not simply taken.
 */
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;
using Xunit;

namespace RalnoTo.Tests.Domain
{
	public class OffshoreLoadingTests
	{
		private static Pipeline Pipe(int flowType, double flow, double riserDepth, double lengthKm)
		{
			Pipeline pipe = new Pipeline("P");
			// In these tests flow type 0 is the oil line carrying liquid and 1 is the gas line
			// with no liquid flow.
			pipe.Properties["FlowType"].Parse(flowType);
			pipe.Properties["HCLiquidFlow"].Parse(flow, QUnitID.Mbbl_per_day);
			pipe.Properties["ReceivingEndRiserWaterDepth"].Parse(riserDepth, QUnitID.m);
			pipe.Properties["Length"].Parse(lengthKm, QUnitID.km);
			return pipe;
		}

		private static OffshoreLoading Create(QFieldDevProject project, params QFieldDevComponent[] feeds)
		{
			OffshoreLoading ol = (OffshoreLoading)DomainManager.Instance().CreateComponent(ComponentType.OffshoreLoading, "OL1", project, "");
			foreach (QFieldDevComponent feed in feeds)
			{
				// The attach order follows the params order, which the tests use to put a gas line
				// first.
				ol.AttachNeighbourComponent(feed, LinkDirection.Incoming);
			}
			return ol;
		}

		[Fact]
		public void AdapterFollowsTheTopsideOrPipelineThatFeedsIt()
		{
			QFieldDevProject project = new QFieldDevProject();
			project.FieldDevProfile.Properties["MainProduct"].Parse(true);
			project.FieldDevProfile.Properties["WaterDepth"].Parse(100.0, QUnitID.m);
			project.FieldDevProfile.Properties["PrimaryDistanceToDP"].Parse(5.0, QUnitID.km);
			Topside topside = new Topside("TS");
			topside.Properties["WaterDepth"].Parse(120.0, QUnitID.m);
			topside.Properties["OilProcCapacity"].Parse(80.0, QUnitID.Mbbl_per_day);

			// A gas line linked first does not hide the topside behind it.
			IOffshoreLoadingAdapter fromTopside = Create(project, Pipe(1, 0, 90, 3), topside).Adapter;
			IOffshoreLoadingAdapter fromPipeline = Create(project, Pipe(0, 40, 95, 12.5)).Adapter;

			// From a topside, the depth is the topside's 120 m rather than the project's 100 m,
			// and the rate is its 80 Mbbl/d oil capacity. The distance is the project's 5 km to
			// the platform, giving 5000 m.
			Assert.Equal(120, fromTopside.WaterDepth_m, 6);
			Assert.Equal(80, fromTopside.OilProdDesignRate_Mbbl_per_day, 6);
			Assert.Equal(5000, fromTopside.DistanceToPlatform_metres, 6);
			Assert.True(fromTopside.HasFlexiblePipeline);
			// From an oil pipeline, the depth is the riser's 95 m and the platform depth is the
			// project's 100 m. The rate is the line's 40 Mbbl/d, and its 12.5 km length gives
			// 12500 m.
			Assert.Equal(95, fromPipeline.WaterDepth_m, 6);
			Assert.Equal(100, fromPipeline.WaterDepthAtPlatform_m, 6);
			Assert.Equal(40, fromPipeline.OilProdDesignRate_Mbbl_per_day, 6);
			Assert.Equal(12500, fromPipeline.DistanceToPlatform_metres, 6);
			Assert.False(fromPipeline.HasFlexiblePipeline);
		}

		[Fact]
		public void TheDistanceComesFromTheOilPipelineNotAGasLineLinkedBeforeIt()
		{
			// The project here has no profile values set, so the 95 m and 12.5 km can only come
			// from the oil pipeline linked second.
			IOffshoreLoadingAdapter adapter = Create(new QFieldDevProject(), Pipe(1, 0, 90, 3), Pipe(0, 40, 95, 12.5)).Adapter;

			Assert.Equal(95, adapter.WaterDepth_m, 6);
			Assert.Equal(12500, adapter.DistanceToPlatform_metres, 6);
		}

		[Fact]
		public void DecommissioningReadsTheOffshoreDefaultsOfItsType()
		{
			OffshoreLoading ol = Create(new QFieldDevProject());
			// The 3 million of installation cost comes back as CapexInstallation. The 60 %, no
			// scrapping and 200 per tonne come from the offshore loading type's defaults.
			ol.RootCostValue.ReturnQCostValue("Installation").CostValue = 3000000m;

			ICompDecommValuesAdapter decomm = ol.DecommAdapter;

			Assert.Equal(3000000, decomm.CapexInstallation);
			Assert.Equal(60, decomm.PercentageInstallation);
			Assert.False(decomm.IsMaterialScrapped);
			Assert.Equal(200, decomm.ScrapMaterialRate_per_te);
		}
	}
}
