using System.Linq;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Core.Exceptions;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Concept;
using RalnoTo.Questor.Domain.Project;
using RalnoTo.Tests.Projects;
using Xunit;

namespace RalnoTo.Tests.Schematic
{
	/// <summary>
	/// Components placed and linked as the schematic places and links them: made through the
	/// domain manager when a node is dropped, checked by the link rules while a link is drawn,
	/// and linked in the project when it is finished.
	/// </summary>
	public class LinkRulesTests
	{
		private readonly DomainManager _dm = DomainManager.Instance();
		private readonly QFieldDevProject _project;

		public LinkRulesTests()
		{
			ProductionProfile profile = ProjectFileTests.NewProfile(true, true);
			_project = _dm.CreateProjectFromConcept(ConceptDetails.GetDefaultConcept(profile, true), profile);
			foreach (QFieldDevComponent component in _project.Components)
			{
				_project.RemoveComponent(component);
			}
		}

		/// <summary>
		/// What schMain_AddNodeFinished does with a dropped node.
		/// </summary>
		internal static T Drop<T>(QFieldDevProject project, ComponentType type) where T : QFieldDevComponent
		{
			QFieldDevComponent component = DomainManager.Instance().CreateComponent(type, project.NextComponentID(type), project, "");
			component.CalculationOn();
			project.AddComponent(component);
			component.ApplyChanges();
			return (T)component;
		}

		/// <summary>
		/// What the schematic asks while a link is drawn from one node to another.
		/// </summary>
		private static bool LinkIsValid(QFieldDevComponent start, QFieldDevComponent end)
		{
			return start.IsLinkValid(end, LinkDirection.Outbound) && end.IsLinkValid(start, LinkDirection.Inbound);
		}

		[Fact]
		public void ATopsideDockedOnAJacketStandsOnIt()
		{
			Topside topside = Drop<Topside>(_project, ComponentType.Topside);
			Jacket jacket = Drop<Jacket>(_project, ComponentType.Jacket);
			jacket.SpecificJacketType = Jacket.TypeID("Jacket leg 6");

			// ValidateDockedConnection, then PerformDocking with the topside as the fore node.
			Assert.Equal(ComponentType.MetaSubstructure, topside.ComponentType);
			Assert.True(jacket.IsSubstructure());
			Assert.True(topside.IsLinkValid(jacket, LinkDirection.Outbound) || topside.IsLinkValid(jacket, LinkDirection.Inbound));
			Assert.True(_project.CreateLink(topside, jacket));
			_project.CalculateAll();

			Assert.Same(jacket, topside.SubStructure());
			Assert.Same(topside, jacket.InboundLinks.Single());
			Assert.Equal(SpecificType.JacketLeg6, jacket.SpecificType);
		}

		[Fact]
		public void AnExportPipelineRunsFromATopsideToATerminal()
		{
			Topside topside = Drop<Topside>(_project, ComponentType.Topside);
			Terminal terminal = Drop<Terminal>(_project, ComponentType.Terminal);
			Assert.True(LinkIsValid(topside, terminal));
			Assert.True(QFieldDevProject.IsPipelineOffshoreLink(topside.ComponentType, terminal.ComponentType));

			// The pipeline dialog adds a pipeline to the link's content and to the project.
			Pipeline pipeline = Drop<Pipeline>(_project, ComponentType.Pipeline);
			pipeline.Properties["Length"].Parse(40.0, QUnitID.km);
			Assert.True(_project.CreateLink(topside, pipeline));
			Assert.True(_project.CreateLink(pipeline, terminal));
			_project.CalculateAll();

			Assert.Same(topside, pipeline.InBoundComponent);
			Assert.Same(terminal, pipeline.OutBoundComponent);
			Assert.False(_project.LinkExists(topside, terminal));
			Assert.Equal(new[] { topside, (QFieldDevComponent)pipeline, terminal }, _project.NetworkList.Single().ComponentsSorted);
			// The link's tooltip names the liquid the line carries.
			((IComponentPipeline)pipeline).SetFlowType((int)RalnoTo.Questor.Domain.Component.PipeSize.FlowType.CondensateOnly);
			_project.CalculateAll();
			Assert.Equal("Condensate flowrate", pipeline.Properties["HCLiquidFlowName"].ToString());
		}

		[Fact]
		public void ALinkTheRulesRefuseIsNotMade()
		{
			Drilling rig = Drop<Drilling>(_project, ComponentType.Drilling);
			Terminal terminal = Drop<Terminal>(_project, ComponentType.Terminal);

			Assert.False(LinkIsValid(rig, terminal));
			Assert.False(_project.CreateLink(rig, terminal));
			Assert.Equal(0, rig.OutboundLinks.Count);
			Assert.Equal(0, terminal.InboundLinks.Count);
		}

		[Fact]
		public void EachEndIsLinkedAsOftenAndAsTheRulesSay()
		{
			Topside topside = Drop<Topside>(_project, ComponentType.Topside);
			Topside other = Drop<Topside>(_project, ComponentType.Topside);
			Jacket jacket = Drop<Jacket>(_project, ComponentType.Jacket);
			Floater tanker = Drop<Floater>(_project, ComponentType.FPSO);
			Drilling rig = Drop<Drilling>(_project, ComponentType.Drilling);
			BridgeLink bridge = Drop<BridgeLink>(_project, ComponentType.BridgeLink);
			Pipeline pipeline = Drop<Pipeline>(_project, ComponentType.Pipeline);

			// A topside stands on one substructure, which carries one topside.
			Assert.True(_project.CreateLink(topside, jacket));
			Assert.False(_project.CreateLink(topside, tanker));
			Assert.False(_project.CreateLink(other, jacket));
			Assert.False(_project.CreateLink(topside, jacket));
			// A rig drills for the platform, not the other way round.
			Assert.False(_project.CreateLink(topside, rig));
			Assert.True(_project.CreateLink(rig, topside));
			// A bridge joins two platforms.
			Assert.True(_project.CreateLink(topside, bridge));
			Assert.True(_project.CreateLink(other, bridge));
			Assert.False(_project.CreateLink(Drop<Topside>(_project, ComponentType.Topside), bridge));
			// A pipeline runs from one component to one other.
			Assert.True(_project.CreateLink(pipeline, other));
			Assert.False(_project.CreateLink(pipeline, topside));
			Assert.False(_project.CreateLink(jacket, Drop<Pipeline>(_project, ComponentType.Pipeline)));
		}

		[Fact]
		public void ALinkIsOfTheKindItsEndsMakeIt()
		{
			Assert.True(QFieldDevProject.IsSubseaLink(ComponentType.Subsea, ComponentType.Topside));
			Assert.False(QFieldDevProject.IsPipelineOffshoreLink(ComponentType.Subsea, ComponentType.Topside));
			Assert.True(QFieldDevProject.IsOffshoreLoadingLink(ComponentType.Topside, ComponentType.OffshoreLoading));
			Assert.True(QFieldDevProject.IsPipelineOffshoreLink(ComponentType.Topside, ComponentType.OffshoreLoading));
			Assert.True(QFieldDevProject.IsPipelineOffshoreLink(ComponentType.Topside, ComponentType.Landfall));
			Assert.False(QFieldDevProject.IsPipelineOffshoreLink(ComponentType.Landfall, ComponentType.Terminal));
			Assert.True(QFieldDevProject.IsPipelineOnshoreLink(ComponentType.Landfall, ComponentType.Terminal));
			Assert.True(QFieldDevProject.IsWellpadLink(ComponentType.WellpadGroup, ComponentType.ProductionFacility));
			Assert.True(QFieldDevProject.IsOnshoreDrillingLink(ComponentType.DrillingOnshore, ComponentType.WellpadGroup));
			Assert.True(QFieldDevProject.IsBridgeLinkLink(ComponentType.BridgeLink, ComponentType.Topside));
			Assert.False(QFieldDevProject.IsPipelineOnshoreLink(ComponentType.WellpadGroup, ComponentType.ProductionFacility));
		}

		[Fact]
		public void LinksThatRunRoundInACircleAreRefusedByTheCalculation()
		{
			Topside topside = Drop<Topside>(_project, ComponentType.Topside);
			Topside other = Drop<Topside>(_project, ComponentType.Topside);
			Pipeline there = Drop<Pipeline>(_project, ComponentType.Pipeline);
			Pipeline back = Drop<Pipeline>(_project, ComponentType.Pipeline);
			_project.CreateLink(topside, there);
			_project.CreateLink(there, other);
			_project.CreateLink(other, back);
			_project.CreateLink(back, topside);

			Assert.Throws<QInvalidNetworkException>(() => _project.CalculateAll());

			// Moving the end of the return line back undoes the circle.
			_project.RemoveLink(back, topside);
			_project.CalculateAll();
		}
	}
}
