/*
 * Checks the sulphur removal stage of a gas processing train. CreateTrain fills a production
 * facility's gas processing subcomponent with fixed feed conditions and the chosen acid gases and
 * acid gas removal process. Each test then either runs the train's Calculate or calls the sulphur
 * remover's Recalculate directly, and reads the selected process, the sulphur plant and the unit
 * sizes from the remover. CreateTrain is internal so the OPEX tests can reuse it to make an
 * onshore facility sour.
 */
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;
using Xunit;

namespace RalnoTo.Tests.Domain
{
	public class GasProcessingTests
	{
		/// <summary>
		/// The gas processing train of a new production facility, 100 MMscfd at 70 bara and 40 degC
		/// with the given acid gases.
		/// </summary>
		internal static GasProcessing CreateTrain(double h2sPpm, double co2Percent, AcidGasRemovalProcess acidGasRemoval,
			ProductionFacility plant = null)
		{
			// A passed-in plant gets its own GProc train filled, so a later Calculate on that
			// plant sees these feeds; with no plant, a fresh facility is made in a new, empty
			// project.
			plant = plant ?? (ProductionFacility)DomainManager.Instance().CreateComponent(ComponentType.ProductionFacility, "PF1", new QFieldDevProject(), "");
			GasProcessing train = (GasProcessing)plant.GetSubComponent(ProductionFacility.ProductionFacilitySubComponent.GProc);
			train.Properties["FeedGasFlow"].Parse(100.0, QUnitID.MMscfd);
			train.Properties["FeedPressure"].Parse(70.0, QUnitID.bara);
			train.Properties["FeedTemperature"].Parse(40.0, QUnitID.degC);
			// Molecular weight is parsed without a unit, unlike the other feeds.
			train.Properties["FeedMolWeight"].Parse(20.0);
			train.Properties["FeedH2S"].Parse(h2sPpm, QUnitID.ppm);
			train.Properties["FeedCO2"].Parse(co2Percent, QUnitID.percent);
			train.Properties["FeedLiquidDensity"].Parse(0.8, QUnitID.Sg);
			// The enum is stored as its int value, and the tests cast the process results back the
			// same way.
			train.Properties["AcidGasRemovalProcess"].Parse((int)acidGasRemoval);
			return train;
		}

		[Fact]
		public void SourFeedGasGetsATailGasUnitAndASulphurPlant()
		{
			// At 5000 ppm H2S, 3 % CO2 and amine removal, this test expects the tail gas unit
			// alone to be chosen, with a sulphur plant.
			GasProcessing train = CreateTrain(5000, 3, AcidGasRemovalProcess.Amine);

			train.Calculate();

			SulphurRemover remover = train.SulphurRemoverUnit();
			// The unit sizes are read through the remover's IQTechnicalEngine properties, not from
			// the train's properties.
			QProperties sizes = ((IQTechnicalEngine)remover).Properties;
			// The train's own value holds the process the remover selected.
			Assert.Equal(SulphurRemovalProcess.TailGasUnitOnly, (SulphurRemovalProcess)train.Properties[SulphurRemover.PropertyName.Process].ToInt());
			// 0.5 % H2S of 100 MMscfd is 19.16 t/d of sulphur, 99.5 % of it recovered.
			Assert.Equal(19.07, remover.Plant.Quantity_teday, 2);
			// The tail gas unit must actually be sized. This stops the equality check below from
			// passing with both weights at zero.
			Assert.True(sizes[SulphurRemover.PropertyName.TailGasUnitWeight].ToDouble(QUnitID.tonne) > 0);
			// With the tail gas unit as the only unit, the combined sulphur removal weight must
			// equal its weight to six decimals.
			Assert.Equal(sizes[SulphurRemover.PropertyName.TailGasUnitWeight].ToDouble(QUnitID.tonne),
				sizes[SulphurRemover.PropertyName.SulphurRemovalWeight].ToDouble(QUnitID.tonne), 6);
		}

		/// <summary>
		/// The three amine cases cover three different processes, so the same sum is checked
		/// against each mix of units.
		/// </summary>
		[Theory]
		[InlineData(250000, 5)]
		[InlineData(1000, 3)]
		[InlineData(1000, 0.5)]
		public void TheCombinedSizeHoldsEveryUnitSizedForTheProcess(double h2sPpm, double co2Percent)
		{
			GasProcessing train = CreateTrain(h2sPpm, co2Percent, AcidGasRemovalProcess.Amine);

			train.Calculate();

			QProperties sizes = ((IQTechnicalEngine)train.SulphurRemoverUnit()).Properties;
			double weight = 0, area = 0;
			// All four units are summed whatever the process, so a unit outside the chosen process
			// must add nothing for the totals to match. The names must match the remover's
			// property names with "Weight" and "Area" appended.
			foreach (string unit in new[] { "ClausInletScrubber", "ClausUnit", "TailGasUnit", "IncineratorUnit" })
			{
				weight += sizes[unit + "Weight"].ToDouble(QUnitID.tonne);
				area += sizes[unit + "Area"].ToDouble(QUnitID.m2);
			}
			Assert.True(weight > 0);
			Assert.Equal(weight, sizes[SulphurRemover.PropertyName.SulphurRemovalWeight].ToDouble(QUnitID.tonne), 6);
			Assert.Equal(area, sizes[SulphurRemover.PropertyName.SulphurRemovalArea].ToDouble(QUnitID.m2), 6);
		}

		/// <summary>
		/// 1000 ppm is a fifth of the 5000 ppm case, so about 3.8 t/d of sulphur, which is under
		/// five tonnes and gets no plant. Zinc oxide removal gives no sulphur process even for sour
		/// gas.
		/// </summary>
		[Theory]
		[InlineData(250000, 5, AcidGasRemovalProcess.Amine, SulphurRemovalProcess.ClausAndTailGas, true)]
		[InlineData(1000, 3, AcidGasRemovalProcess.Amine, SulphurRemovalProcess.Incineration, false)]
		[InlineData(1000, 0.5, AcidGasRemovalProcess.Amine, SulphurRemovalProcess.TailGasUnitOnly, false)]
		[InlineData(5000, 3, AcidGasRemovalProcess.ZincOxide, SulphurRemovalProcess.None, false)]
		public void TheProcessFollowsTheAcidGasesAndAPlantOnlyAboveFiveTonnesADay(double h2sPpm, double co2Percent,
			AcidGasRemovalProcess acidGasRemoval, SulphurRemovalProcess process, bool plant)
		{
			GasProcessing train = CreateTrain(h2sPpm, co2Percent, acidGasRemoval);

			// Recalculate is called without running the train first. Result 0 is the process and
			// result 2 is whether a plant is needed, and the call also sets the remover's Plant,
			// as the last assert shows.
			QValueList results = ((IRecalculable)train.SulphurRemoverUnit()).Recalculate(null);

			Assert.Equal(process, (SulphurRemovalProcess)results[0].ToInt());
			Assert.Equal(plant, results[2].ToBoolean());
			Assert.Equal(plant, train.SulphurRemoverUnit().Plant != null);
		}
	}
}
