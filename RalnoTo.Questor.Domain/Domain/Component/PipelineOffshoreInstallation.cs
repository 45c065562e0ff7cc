/*
 * Sizes and prices the offshore lay of one pipeline. The constructor builds the property store,
 * loads its defaults from the technical table PipelineOffshoreInstallationDefaults, and registers
 * one sub-component per lay vessel type and per support vessel under its
 * PipelineOffshoreInstallationSubComponent number. Calculate reads the owning pipeline's
 * properties, stores the default lay vessel and the lay duration, and then calculates each vessel.
 * Each vessel reads back what it needs through the IPipelineOffshoreInstallationVesselAdapter
 * members. InstallationCost is meaningful only after Calculate, since it prices the Total days
 * held by the chosen LayVessel sub-component.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Component.PipeSize;
using RalnoTo.Questor.Domain.Component.PipelineOffshoreInstallationVessels;
using RalnoTo.Questor.Offshore;
using RalnoTo.Questor.QuestorShared;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The offshore installation of a pipeline: the lay vessel chosen for the line, how long laying
	/// takes and what it costs, and the days each installation vessel works. The vessels are its
	/// sub-components; it hands them what they need from the pipeline.
	/// </summary>
	public class PipelineOffshoreInstallation : QFieldDevSubComponent, IQTechnicalEngine, IPipelineOffshoreInstallationVesselAdapter
	{
		/// <summary>
		/// The owning pipeline. Calculate and the adapter members read its properties at the time
		/// of each call, so a change to the pipeline shows up at the next call.
		/// </summary>
		private readonly Pipeline _pipeline;

		internal PipelineOffshoreInstallation(string DisplayName, Pipeline pipeline) : base(DisplayName)
		{
			_pipeline = pipeline;
			_qPropTE.CreateProperty("DistanceToSupplyBase", QValueType.Double, QUnitCategoryID.Length);
			_qPropTE.CreateProperty("DistanceToSpoolbase", QValueType.Double, QUnitCategoryID.Length);
			_qPropTE.CreateProperty("WeatherDowntimePercentageSmallVessel", QValueType.Double);
			_qPropTE.CreateProperty("WeatherDowntimePercentageLargeVessel", QValueType.Double);
			// The lay vessel a user locks is kept; the default replaces any other.
			_qPropTE.CreateProperty("LayVessel", QValueType.Integer);
			_qPropTE.CreateProperty("LayDuration", QValueType.Double, QUnitCategoryID.Time);
			// This loop runs after the properties are created because each row indexes _qPropTE by
			// its Property column, so every name in the table must already exist. A row needs
			// Property and Value; a missing Unit leaves the value in eDisplay. Numbers are parsed
			// with the invariant culture, so 2.5 reads the same under any machine locale.
			foreach (IDictionary<string, string> row in JetDBReader.Technical.GetRows("PipelineOffshoreInstallationDefaults"))
			{
				string unit;
				QUnitID unitID = row.TryGetValue("Unit", out unit) ? (QUnitID)ulong.Parse(unit, CultureInfo.InvariantCulture) : QUnitID.eDisplay;
				_qPropTE[row["Property"]].Parse(double.Parse(row["Value"], CultureInfo.InvariantCulture), unitID);
			}

			// Each vessel's SubComponentSubType is set to its enum number before it is added, and
			// GetVessel looks it up by that number. For example, the flex-lay vessel is found
			// again with GetVessel(PipelineOffshoreInstallationSubComponent.FlexLay). These six
			// LayVessel sub-components are the only ones InstallationCost can price.
			AddLayVessel(PipelineOffshoreInstallationSubComponent.FlexLay, LinePipeLayVessel.FlexLay);
			AddLayVessel(PipelineOffshoreInstallationSubComponent.ReelLay, LinePipeLayVessel.ReelShipSteel);
			AddLayVessel(PipelineOffshoreInstallationSubComponent.SLayWithoutDP, LinePipeLayVessel.SLay);
			AddLayVessel(PipelineOffshoreInstallationSubComponent.SLayWithDP, LinePipeLayVessel.SLayDP);
			AddLayVessel(PipelineOffshoreInstallationSubComponent.JLayDeep, LinePipeLayVessel.JLay);
			AddLayVessel(PipelineOffshoreInstallationSubComponent.JLayUltraDeep, LinePipeLayVessel.Solitaire);
			AddVessel(PipelineOffshoreInstallationSubComponent.DSV, new DSV("DSV", this));
			AddVessel(PipelineOffshoreInstallationSubComponent.CSV, new CSV("CSV", this));
			AddVessel(PipelineOffshoreInstallationSubComponent.Trench, new PipelineOffshoreInstallationVessel("Trenching", this));
			AddVessel(PipelineOffshoreInstallationSubComponent.SupportSurvey, new PipelineOffshoreInstallationVessel("Survey", this));
			AddVessel(PipelineOffshoreInstallationSubComponent.SupportDredger, new Dredge("Dredger", this));
			AddVessel(PipelineOffshoreInstallationSubComponent.SupportRockInstall, new PipelineOffshoreInstallationVessel("Rock installation", this));
			AddVessel(PipelineOffshoreInstallationSubComponent.SupplyBoat, new PipelineOffshoreInstallationVessel("Supply boat", this));
			AddVessel(PipelineOffshoreInstallationSubComponent.SupplyBarge, new Barge("Barge", this));
			AddVessel(PipelineOffshoreInstallationSubComponent.MediumAhts, new PipelineOffshoreInstallationVessel("Medium AHTS", this));
		}

		private void AddLayVessel(PipelineOffshoreInstallationSubComponent subComponent, LinePipeLayVessel layVessel)
		{
			AddVessel(subComponent, new LayVessel(OffshoreInstallation.LayVesselTypeStringEn(layVessel), layVessel, this));
		}

		private void AddVessel(PipelineOffshoreInstallationSubComponent subComponent, PipelineOffshoreInstallationVessel vessel)
		{
			vessel.SubComponentSubType = (int)subComponent;
			SubProject.AddComponent(vessel);
		}

		public QProperties Properties
		{
			get { return _qPropTE; }
			set { _qPropTE = value; }
		}

		public PipelineOffshoreInstallationVessel GetVessel(PipelineOffshoreInstallationSubComponent subComponent)
		{
			// Finds the vessel by the number AddVessel stored in SubComponentSubType.
			return (PipelineOffshoreInstallationVessel)GetSubComponent((int)subComponent);
		}

		private IEnumerable<PipelineOffshoreInstallationVessel> Vessels
		{
			// Cast throws on any sub-component that is not a PipelineOffshoreInstallationVessel.
			// The constructor adds only vessels.
			get { return SubProject.SubComponents.Cast<PipelineOffshoreInstallationVessel>(); }
		}

		private LinePipeLayVessel LayVessel
		{
			// Stored as the integer of LinePipeLayVessel. Calculate writes it before the time
			// calculation and the vessels read it.
			get { return (LinePipeLayVessel)_qPropTE["LayVessel"].ToInt(); }
		}

		/// <summary>
		/// Chooses the lay vessel for the pipeline's outer diameter, water depth and length, works
		/// out how long it takes to lay the line, and then the days of every vessel. Water too deep
		/// for the lay vessel raises a warning on the pipeline.
		/// </summary>
		public void Calculate()
		{
			QProperties pipe = _pipeline.Properties;
			double nominalDiameterInch = pipe["Diameter"].ToDouble(QUnitID.inch);
			// The lay-vessel choice and the time calculation take the actual outer diameter in
			// inches, which PipelineSizing derives from the nominal one. The time calculation also
			// receives the nominal diameter.
			double outerDiameterInch = PipelineSizing.GetActualODFromNominal(nominalDiameterInch, QUnitID.inch);
			double waterDepthM = pipe["WaterDepth"].ToDouble(QUnitID.m);
			double lengthKm = pipe["Length"].ToDouble(QUnitID.km);
			bool weightCoat = pipe["WeightCoat"].ToBoolean();

			// The choice is written to LayVessel before the time calculation because that
			// calculation, the vessels and InstallationCost all read the lay vessel from this
			// property.
			LinePipeLayVessel defaultLayVessel = new OffshoreInstallation.Tech(JetDBReader.Cost).DefaultLayVessel(outerDiameterInch,
				waterDepthM, lengthKm, weightCoat, false, !pipe["Flexible"].ToBoolean());
			_qPropTE["LayVessel"].Parse((int)defaultLayVessel);

			// The lines laid here have no cladding.
			OffshoreInstallation.OffshoreInstallMessage warning;
			double layDays = new OffshoreInstallation.Time(JetDBReader.Technical, JetDBReader.TechnicalGlobal).Calculate(LayVessel,
				nominalDiameterInch, outerDiameterInch, pipe["WallThickness"].ToDouble(QUnitID.inch), 0, lengthKm, waterDepthM,
				(Material)pipe["Material"].ToInt(), pipe["BuckleArrestors"].ToBoolean(), pipe["FbeCoat"].ToBoolean(), weightCoat,
				(InsulationSpecificType)pipe["Insulation"].ToInt(), out warning);
			// Stored in days, the unit in which LayDurationDays reads it back for the vessels.
			_qPropTE["LayDuration"].Parse(layDays, QUnitID.DurationDay);
			// Only a warning other than OffshoreInstallNoWarning reaches the pipeline. The lay
			// duration is stored either way.
			if (warning.WarningType != OffshoreInstallation.OffshoreInstallMessage.OffshoreInstallWarningType.OffshoreInstallNoWarning)
			{
				_pipeline.RaiseMessage(new QMessageEventArgs(QMessageType.Warning, warning.Message));
			}

			// The shore-approach vessels go first: the support vessels attend the approach for as
			// long as it takes.
			foreach (PipelineOffshoreInstallationVessel vessel in Vessels.OrderBy(v => v is PipelineOffshoreShoreApproachVessel ? 0 : 1))
			{
				vessel.Calculate();
			}
		}

		/// <summary>
		/// The lay vessel's days, weather downtime included, at its day rate; nothing when no
		/// vessel has a day rate and the user has not chosen one.
		/// </summary>
		internal double InstallationCost
		{
			get
			{
				LinePipeLayVessel layVessel = LayVessel;
				// A stored None gives no cost, and the day rate is not looked up.
				if (layVessel == LinePipeLayVessel.None)
				{
					return 0;
				}
				double dayRate = new OffshoreInstallation.Cost(JetDBReader.Cost).LayVesselEvenWhenInvalid(layVessel);
				// First throws InvalidOperationException if no LayVessel sub-component has this
				// type. A stored type outside the six the constructor adds therefore cannot be
				// priced.
				LayVessel vessel = Vessels.OfType<LayVessel>().First(v => v.LayVesselType == layVessel);
				// For example, 40 Total days at a day rate of 150000 give 6000000.
				return vessel.Properties["Total"].ToDouble(QUnitID.DurationDay) * dayRate;
			}
		}

		#region IPipelineOffshoreInstallationVesselAdapter
		DBReader IPipelineOffshoreInstallationVesselAdapter.TechnicalDatabase
		{
			get { return JetDBReader.Technical; }
		}

		double IPipelineOffshoreInstallationVesselAdapter.WeatherDowntimePercentage(PipelineOffshoreInstallationVessel.VesselSize size)
		{
			// Only Small reads the small-vessel percentage; every other size takes the
			// large-vessel one.
			return size == PipelineOffshoreInstallationVessel.VesselSize.Small
				? _qPropTE["WeatherDowntimePercentageSmallVessel"].ToDouble()
				: _qPropTE["WeatherDowntimePercentageLargeVessel"].ToDouble();
		}

		LinePipeLayVessel IPipelineOffshoreInstallationVesselAdapter.LayVessel
		{
			get { return LayVessel; }
		}

		double IPipelineOffshoreInstallationVesselAdapter.LayDurationDays
		{
			get { return _qPropTE["LayDuration"].ToDouble(QUnitID.DurationDay); }
		}

		bool IPipelineOffshoreInstallationVesselAdapter.IsDiverless
		{
			get
			{
				// Decided by the pipeline's water depth in metres alone.
				return new OffshoreInstallation.DiverConnections(JetDBReader.Technical)
					.IsDiverlessConnectionNecessaryDueToWaterDepth(_pipeline.Properties["WaterDepth"].ToDouble(QUnitID.m));
			}
		}

		bool IPipelineOffshoreInstallationVesselAdapter.HotTap
		{
			get { return _pipeline.Properties["HotTap"].ToBoolean(); }
		}

		double IPipelineOffshoreInstallationVesselAdapter.DistanceToSupplyBaseKm
		{
			get { return _qPropTE["DistanceToSupplyBase"].ToDouble(QUnitID.km); }
		}

		ShoreApproachType IPipelineOffshoreInstallationVesselAdapter.ShoreApproach
		{
			get { return (ShoreApproachType)_pipeline.Properties["ShoreApproach"].ToInt(); }
		}

		double IPipelineOffshoreInstallationVesselAdapter.NominalDiameterInch
		{
			// Returns the nominal diameter, not the outer diameter; the shore-approach tables are
			// looked up by it.
			get { return _pipeline.Properties["Diameter"].ToDouble(QUnitID.inch); }
		}

		double IPipelineOffshoreInstallationVesselAdapter.ShoreApproachDays
		{
			get
			{
				// Takes the largest ShoreApproach value among the shore-approach vessels; for
				// example, 12 and 20 days give 20. Enumerable.Max throws InvalidOperationException
				// when there is no such vessel. The values are current only once those vessels
				// have been calculated, hence the order used in Calculate.
				return Vessels.OfType<PipelineOffshoreShoreApproachVessel>()
					.Max(v => v.Properties["ShoreApproach"].ToDouble(QUnitID.DurationDay));
			}
		}
		#endregion
	}
}
