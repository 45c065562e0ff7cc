using System;
using FarPoint.Win.Spread;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Opex;
using RalnoTo.Questor.Domain.Project;
using Xunit;
using OpexModel = RalnoTo.Questor.Domain.Opex.Opex;

namespace RalnoTo.Tests.Opex
{
	/// <summary>
	/// The rules the OPEX jobs rest on: which segments a project needs, how stored edits of each
	/// kind reach their cells, and the lease fee that pays back the lessor.
	/// </summary>
	public class OpexRuleTests
	{
		[Fact]
		public void SegmentsFollowTheProfileFlagAndTheComponents()
		{
			QFieldDevProject offshore = OpexProjects.NewProject(true);
			OpexProjects.Add<Topside>(offshore, ComponentType.Topside);
			OpexModel opex = new OpexModel(offshore);
			Assert.True(opex.IncludesOffshore);
			Assert.False(opex.IncludesOnshore || opex.IncludesSummary);
			Assert.Null(opex.CombinedSummary);

			// An offshore component in an onshore field adds the offshore segment and a summary.
			QFieldDevProject onshore = OpexProjects.NewProject(false);
			OpexProjects.Add<Topside>(onshore, ComponentType.Topside);
			opex = new OpexModel(onshore);
			Assert.True(opex.IncludesOffshore && opex.IncludesOnshore && opex.IncludesSummary);

			QFieldDevProject lng = OpexProjects.NewProject(false);
			OpexProjects.Add<LngRegasOnshore>(lng, ComponentType.LngRegasOnshore);
			opex = new OpexModel(lng);
			Assert.True(opex.IncludesLngRegasification && opex.IncludesOnshore && opex.IncludesSummary);
			Assert.False(opex.IncludesLngLiquefaction || opex.IncludesOffshore);
			Assert.Null(opex.LngLiquefactionOnshore);
		}

		[Fact]
		public void StoredEditsOfEachKindReachTheirCellsAndTheRestAreSkipped()
		{
			QFieldDevProject project = OpexProjects.NewProject(true);
			OpexProjects.Add<Topside>(project, ComponentType.Topside).RootCostValue.ReturnQCostValue("Equipment").CostValue = 100000000m;
			project.Opex.Add(new OpexValue("Offshore/Tar/Paid/Gas/TransEnabled", "True"));
			project.Opex.Add(new OpexValue("Offshore/Leases/Lease1Name", "Rig hire"));
			project.Opex.Add(new OpexValue("Offshore/DirectCosts/OperPersExclDrilCr/ShiftRotPat/DaysOnsite1", "21"));
			project.Opex.Add(new OpexValue("Offshore/No/Such/Value", "1"));
			OpexValue pastFieldLife = new OpexValue("Offshore/DirectCosts/Insurance/Topsides/InsRate", "5");
			pastFieldLife.Properties.CreateProperty("Year", QValueType.Integer).Parse(OpexProjects.FieldLife + 1);
			project.Opex.Add(pastFieldLife);
			OpexModel opex = new OpexModel(project);
			opex.Create();

			Assert.Equal(true, Cell(opex, "Offshore/Tar/Paid/Gas/TransEnabled", 0).Value);
			Cell name = Cell(opex, "Offshore/Leases/Lease1Name", 0);
			Assert.Equal("Rig hire", name.Text);
			Assert.True(OpexModel.IsCellLocked(name));
			Assert.Equal(21, Cell(opex, "Offshore/DirectCosts/OperPersExclDrilCr/ShiftRotPat/DaysOnsite1", 0).Value);
			for (int year = 0; year < OpexProjects.FieldLife; year++)
			{
				Assert.False(OpexModel.IsCellLocked(Cell(opex, "Offshore/DirectCosts/Insurance/Topsides/InsRate", year)));
			}
		}

		private static Cell Cell(OpexModel opex, string key, int offset)
		{
			OpexItemValue item = (OpexItemValue)opex.Offshore.Structure.Root[new OpexKey(key)].Value;
			return opex.Offshore.OpexSheet.Cells[item.Location.Row, item.Location.Column + offset];
		}

		[Fact]
		public void LeaseFeeRepaysTheLessorAtItsDiscountRate()
		{
			const double rate = 0.03;
			const int periods = 40;
			// No tax, costs or residue: the fee is the annuity that repays the capex.
			double annuity = 1000000 * rate / (1 - Math.Pow(1 + rate, -periods));
			Assert.Equal(annuity, Fee(0, LeaseDepreciationMethod.StraightLine, periods, 0), 2);

			// Faster write-off brings the lessor's tax relief forward, so it asks less; an upfront
			// payment lowers the fee too; with no depreciation life there is nothing to repay.
			double straightLine = Fee(0.3, LeaseDepreciationMethod.StraightLine, periods, 0);
			Assert.True(Fee(0.3, LeaseDepreciationMethod.DecliningBalance, periods, 0) < straightLine);
			Assert.True(Fee(0.3, LeaseDepreciationMethod.StraightLine, periods, 100000) < straightLine);
			Assert.Equal(0.0, Fee(0.3, LeaseDepreciationMethod.StraightLine, 0, 0));
		}

		private static double Fee(double tax, LeaseDepreciationMethod method, int depreciationPeriods, double upfront)
		{
			return LeaseCashFlow.CalculateIncomePerPeriod(0.03, 0, tax, 1000000, 0, 0, depreciationPeriods, 40, upfront, method);
		}
	}
}
