/*
 * Sizes the sulphur removal equipment after acid gas removal and reports its weight, plot area,
 * sulphur output and whether a sulphur plant is needed. A calculation first copies the inlet
 * stream from the adapter into the property container. It reads those values back into fields and
 * picks a removal process from the feed composition and the upstream acid gas process. It then
 * sizes the scrubber and the units that process needs, and sums them. Every input and result lives
 * in one property container keyed by the PropertyName constants, so each step reads what the step
 * before it wrote.
 */
using System;

using RalnoTo.Questor.Core;
using RalnoTo.Questor.Core.UnitConversion;
using RalnoTo.Questor.Core.Technical;
using RalnoTo.Questor.Domain.Component.SulphurHandling;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The Process property holds these integers and the code casts them back, so any other integer
	/// that reaches the sizing switches raises an exception.
	/// </summary>
	public enum SulphurRemovalProcess
	{
		None = 0,
		Incineration = 100,
		Claus = 200,
		ClausAndTailGas = 300,
		TailGasUnitOnly = 400,
	}

	/// <summary>
	/// Offered as an option property with a default; this class never reads it during a
	/// calculation.
	/// </summary>
	public enum SulphurSpecification
	{
		Pipeline = 1,
		GasGrid = 2,
		GasReinjection = 3,
		CombinedGasAndCondensate = 4,
		FlareFuel = 5,
		LNG = 6,
		Industrial = 7
	}

	/// <summary>
	/// Sizes the sulphur removal units of a gas processing train.
	/// </summary>
	public class SulphurRemover : QFieldDevSubComponent, IQTechnicalEngine, IRecalculable
	{
		#region static
		/// <summary>
		/// Keys into the property container; lookups match the string values, not the field names,
		/// so changing a string detaches any code that reads that property by it.
		/// </summary>
		public static class PropertyName
		{
			public const string Process = "SulpurRemovalProcess";
			public const string Offshore = "Offshore";
			public const string Spec = "Spec";

			public const string ClausInletScrubberWeight = "ClausInletScrubberWeight";
			public const string ClausInletScrubberArea = "ClausInletScrubberArea";
			public const string ClausUnitWeight = "ClausUnitWeight";
			public const string ClausUnitArea = "ClausUnitArea";
			public const string TailGasUnitWeight = "TailGasUnitWeight";
			public const string TailGasUnitArea = "TailGasUnitArea";
			public const string IncineratorUnitWeight = "IncineratorUnitWeight";
			public const string IncineratorUnitArea = "IncineratorUnitArea";
			public const string SulphurRemovalWeight = "SulphurRemovalWeight";
			public const string SulphurRemovalArea = "SulphurRemovalArea";
			public const string SulphurRemovalTotalPower = "SulphurRemovalTotalPower";
			public const string SulphurProductionQuantity = "SulphurProductionQuantity";
			public const string SulphurPlantSelection = "SulphurPlantSelection";
			public const string SulphurPlantProcessText = "SulphurPlantProcessText";

			public const string Capacity = "Capacity";
			public const string TrainsXCapPerTrain = "TrainsXCapPerTrain";
			public const string SulphurRemovalPercentage = "SulphurRemovalPercentage";
		}
		#endregion

		#region Member Variables
		/// <summary>
		/// Inlet gas flow in MMSCFD; a NaN from the container is stored as 0, so the selection and
		/// sizing formulas see no flow instead of NaN.
		/// </summary>
		private double _flow;
		private double _temperature;
		private double _pressure;

		/// <summary>
		/// CO2 in percent and H2S in ppm, possibly scaled by Normalize so that together they never
		/// exceed the whole gas.
		/// </summary>
		private double _CO2Content;
		private double _H2SContent;
		private double _molWeight;

		/// <summary>
		/// The process the sizing and reporting switches act on; Calculate sets it again after
		/// SetDefaultProcess, so during sizing it matches the selected process.
		/// </summary>
		private SulphurRemovalProcess _process;
		#endregion Member Variables

		#region constructor

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="adap"></param>
		internal SulphurRemover(string Name, ISulphurRemovalAdapter adap) : base(Name, (ICompAdapter)adap)
		{
			// Builds every property, default and zeroed size before an adapter is attached or any
			// calculation looks them up.
			ResetProperties();

			if (adap != null)
			{
				// The adapter keeps a back reference to this component; with a null adapter,
				// Calculate skips copying inlet values and uses whatever the container already
				// holds.
				adap.ChildComponent = this;
				Adapter = adap;
			}
		}
		#endregion constructor

		#region private methods
		/// <summary>
		/// Create the key properties for the technical engine
		/// </summary>
		private void ResetProperties()
		{
			// cache the property container for better running times
			QProperties properties = ((IQTechnicalEngine)this).Properties;

			// Each option pairs an enum integer with its display text; the integer is what Parse
			// stores and ToInt returns later.
			QValueEnumOption[] options1 = new QValueEnumOption[]
			{
				new QValueEnumOption(((int)SulphurRemovalProcess.None), "None"),
				new QValueEnumOption(((int)SulphurRemovalProcess.Incineration), "Incineration"),
				new QValueEnumOption(((int)SulphurRemovalProcess.Claus), "Claus"),
				new QValueEnumOption(((int)SulphurRemovalProcess.ClausAndTailGas), "Claus unit and tail gas clean up"),
				new QValueEnumOption(((int)SulphurRemovalProcess.TailGasUnitOnly), "Tail gas unit only")
			};
			QValue sulphurProcess = properties.CreateProperty(PropertyName.Process, options1);
			sulphurProcess.DisplayName = "Sulphur removal process";

			properties.CreateProperty(PropertyName.Offshore, QValueType.Bool);

			QValueEnumOption[] options2 = new QValueEnumOption[]
			{
				new QValueEnumOption(((int)SulphurSpecification.Pipeline), "Pipeline"),
				new QValueEnumOption(((int)SulphurSpecification.GasGrid), "Gas grid"),
				new QValueEnumOption(((int)SulphurSpecification.GasReinjection), "Gas reinjection"),
				new QValueEnumOption(((int)SulphurSpecification.CombinedGasAndCondensate), "Combined gas and condensate"),
				new QValueEnumOption(((int)SulphurSpecification.FlareFuel), "Flare fuel"),
				new QValueEnumOption(((int)SulphurSpecification.LNG), "LNG"),
				new QValueEnumOption(((int)SulphurSpecification.Industrial), "Industrial")
			};
			properties.CreateProperty(PropertyName.Spec, options2);
			properties[PropertyName.Spec].Description = "Pipeline = 1\r\nGasGrid = 2\r\nGasReinjection = 3\r\nCombinedGasAndCondensate = 4\r\nFlareFuel = 5";

			QUnitCategoryID mass = (QUnitCategoryID)QUnitCategoryIDs.Mass;
			QUnitCategoryID area = (QUnitCategoryID)QUnitCategoryIDs.Area;

			properties.CreateProperty(PropertyName.ClausInletScrubberWeight, QValueType.Double, mass);
			properties.CreateProperty(PropertyName.ClausInletScrubberArea, QValueType.Double, area);
			properties.CreateProperty(PropertyName.ClausUnitWeight, QValueType.Double, mass);
			properties.CreateProperty(PropertyName.ClausUnitArea, QValueType.Double, area);
			properties.CreateProperty(PropertyName.TailGasUnitWeight, QValueType.Double, mass);
			properties.CreateProperty(PropertyName.TailGasUnitArea, QValueType.Double, area);
			properties.CreateProperty(PropertyName.IncineratorUnitWeight, QValueType.Double, mass);
			properties.CreateProperty(PropertyName.IncineratorUnitArea, QValueType.Double, area);
			properties.CreateProperty(PropertyName.SulphurRemovalWeight, QValueType.Double, mass);
			properties.CreateProperty(PropertyName.SulphurRemovalArea, QValueType.Double, area);

			properties.CreateProperty(PropertyName.SulphurRemovalTotalPower, QValueType.Double, (QUnitCategoryID)QUnitCategoryIDs.Power);

			// default values
			properties[PropertyName.Process].Parse((int)SulphurRemovalProcess.None);
			// Calculate replaces the process value with its own selection on every run, so the
			// default of None lasts only until then.
			properties[PropertyName.Spec].Parse((int)SulphurSpecification.Pipeline);
			properties[PropertyName.Offshore].Parse(false);
			
			// add references to adapter properties at the feed
			properties.CreateProperty("Flow", QValueType.Double, 
				(QUnitCategoryID)QUnitCategoryIDs.GasFlow);

			// Like Flow above, these feed properties are filled by CopyAdapterValues and read back
			// in fixed units by RetreiveQValues; their unit categories let the container convert
			// between units.
			properties.CreateProperty("Pressure", QValueType.Double, 
				(QUnitCategoryID)QUnitCategoryIDs.Pressure);

			properties.CreateProperty("Temperature", QValueType.Double, 
				(QUnitCategoryID)QUnitCategoryIDs.Temperature);

            properties.CreateProperty("MolWeight", QValueType.Double,
                (QUnitCategoryID)QUnitCategoryIDs.None);

			properties.CreateProperty("H2S", QValueType.Double, 
				(QUnitCategoryID)QUnitCategoryIDs.PartsPerMillion);

			properties.CreateProperty("CO2", QValueType.Double, 
				(QUnitCategoryID)QUnitCategoryIDs.Concentration);
				
			properties.CreateProperty("SG", QValueType.Double, 
				(QUnitCategoryID)QUnitCategoryIDs.Density);

			QValue sulphurProd = properties.CreateProperty(PropertyName.SulphurProductionQuantity, QValueType.Double, 
				(QUnitCategoryID)QUnitCategoryIDs.MassFlow);
			sulphurProd.DisplayName = "Sulphur quantity";

			StaticRangeQValueValidator sulphurQtyValidator =  new StaticRangeQValueValidator((QUnitID)QUnitIDs.TonnesPerDay);		
			sulphurQtyValidator.AddLimit(StaticRangeQValueValidator.LimitType.AbsoluteLowest, QValueStatusLevel.Alarm, 
				StaticRangeQValueValidator.ComparisonType.LessThanEqualTo, 0.0, "Cannot be negative.");
			sulphurProd.Validator = sulphurQtyValidator;

			properties.CreateProperty(PropertyName.SulphurPlantSelection, QValueType.Bool).DisplayName = "Sulphur plant";
			properties.CreateProperty(PropertyName.SulphurPlantProcessText, QValueType.Str);

			// reporting values
			properties.CreateProperty(PropertyName.Capacity, QValueType.Double, (QUnitCategoryID)QUnitCategoryIDs.GasFlow);
			properties.CreateProperty(PropertyName.TrainsXCapPerTrain, QValueType.Str);
			properties.CreateProperty(PropertyName.SulphurRemovalPercentage, QValueType.Double);

			// Zeroes every size and the power, so the summing step finds zeros for any unit a
			// process does not size.
			ResetSizes();
		}

		/// <summary>
		/// Set the process selected from the controlling input parameters.
		/// </summary>
		private void SetDefaultProcess()
		{
			SulphurRemovalProcess process = SelectSulphurRemovalProcess();

			// For None the property is reset to null and then parsed, so it ends up holding 0
			// rather than an earlier choice.
			if (process == SulphurRemovalProcess.None)
			{
				_qPropTE[PropertyName.Process].ResetToNull();
			}
			_qPropTE[PropertyName.Process].Parse((int)process);
		}

		/// <summary>
		/// Determine the sulphur removal process from the feed composition.
		/// </summary>
		/// <returns></returns>
		private SulphurRemovalProcess SelectSulphurRemovalProcess()
		{
			// Offshore false, the default, counts as onshore.
			bool onShore = !_qPropTE[PropertyName.Offshore].ToBoolean();

			SulphurRemovalProcess process = SulphurRemovalProcess.None;
			// A zinc oxide upstream process means no sulphur unit at all, whatever the
			// composition.
			AcidGasRemovalProcess prevProcess = this.Adapter.AcidGasRemovalProcess;

			// Both flows are in the units of _flow. Example: 10 MMSCFD with 300,000 ppm H2S and 5%
			// CO2 gives 3 and 0.5.
			double sulphurFlow = ((_H2SContent / 1.0e6) * _flow); // scf/d
			double CO2Flow = (_CO2Content / 100.0) * _flow; // scf/d
			
				
			if (prevProcess == AcidGasRemovalProcess.ZincOxide)
			{
				process = SulphurRemovalProcess.None;
			}
			else if (sulphurFlow <= 0.01)
			{
				// At or below 0.01, including zero flow, incineration is chosen; this also keeps
				// zero out of the ratio and concentration divisions below.
				process = SulphurRemovalProcess.Incineration;
			}
			else if (((CO2Flow) / (sulphurFlow)) > 8.0)
			{
				// CO2 more than eight times the H2S flow also picks incineration. In the example
				// 0.5 / 3 ≈ 0.17, so the onshore test decides: ClausAndTailGas onshore, Claus
				// offshore.
				process = SulphurRemovalProcess.Incineration;
			}
			else if (onShore)
			{
				process = SulphurRemovalProcess.ClausAndTailGas;
			}
			else
			{
				process = SulphurRemovalProcess.Claus;
			}

			// Streams with feed H2S Concentration less than 20% , the Tailgas Unit only should be used
			if ((process == SulphurRemovalProcess.Claus) ||
				(process == SulphurRemovalProcess.ClausAndTailGas))
			{
				// Flow cancels, so this is the H2S ppm divided by 10,000: 300,000 ppm gives 30%
				// and keeps Claus, while 100,000 ppm gives 10% and switches to tail gas only. Flow
				// is nonzero here, because zero flow already chose incineration.
				double H2SConcentration = sulphurFlow / _flow * 100d; // percent
				if (H2SConcentration < 20.0)
				{
					process = SulphurRemovalProcess.TailGasUnitOnly;
				}
			}
			return process;
		}

		/// <summary>
		/// Reset the sizes to 0d/NULL.
		/// </summary>
		private void ResetSizes()
		{
			_qPropTE[PropertyName.ClausInletScrubberWeight].Parse(0d, QUnitIDs.TonnesMass);
			_qPropTE[PropertyName.ClausInletScrubberArea].Parse(0d, QUnitIDs.SquareMetres);
			_qPropTE[PropertyName.ClausUnitWeight].Parse(0d, QUnitIDs.TonnesMass);
			_qPropTE[PropertyName.ClausUnitArea].Parse(0d, QUnitIDs.SquareMetres);
			_qPropTE[PropertyName.TailGasUnitWeight].Parse(0d, QUnitIDs.TonnesMass);
			_qPropTE[PropertyName.TailGasUnitArea].Parse(0d, QUnitIDs.SquareMetres);
			_qPropTE[PropertyName.IncineratorUnitWeight].Parse(0d, QUnitIDs.TonnesMass);
			_qPropTE[PropertyName.IncineratorUnitArea].Parse(0d, QUnitIDs.SquareMetres);
			_qPropTE[PropertyName.SulphurRemovalWeight].Parse(0d, QUnitIDs.TonnesMass);
			_qPropTE[PropertyName.SulphurRemovalArea].Parse(0d, QUnitIDs.SquareMetres);
			_qPropTE[PropertyName.SulphurRemovalTotalPower].Parse(0, QUnitIDs.Kilowatts);
		}

		/// <summary>
		/// Copy values from the inlet adapter to the internal calculation property container.
		/// </summary>
		private void CopyAdapterValues()
		{
			QStream inletStream = Adapter.InputStream;

			if (inletStream != null)
			{
				// Values are parsed in the units the stream gives them; RetreiveQValues reads them
				// back in the same units. With a null stream the earlier values stay.
				_qPropTE["Flow"].Parse(inletStream.GasEquivalentFlowMMScfperDay, QUnitIDs.MMSCFD);
				_qPropTE["Pressure"].Parse(inletStream.Pressure, QUnitIDs.BarAbsolute);
				_qPropTE["Temperature"].Parse(inletStream.Temperature, QUnitIDs.Celsius);
				_qPropTE["MolWeight"].Parse(inletStream.TotalMW, QUnitIDs.None);
				_qPropTE["H2S"].Parse(inletStream.H2Sppm, QUnitIDs.PartsPerMillion);
				_qPropTE["CO2"].Parse(inletStream.CO2Percentage, QUnitIDs.PerCent);
				_qPropTE["SG"].Parse(inletStream.LiquidDensity, QUnitIDs.Sg);
			}
			// Runs even when the stream is null, adding the adapter's process value to the
			// container by reference.
			_qPropTE.AddQValueByRef(this.Adapter.Process);
		}

		/// <summary>
		/// Retreive values from the internal calculation property container.
		/// </summary>
		private void RetreiveQValues()
		{
			double flow = _qPropTE["Flow"].ToDouble(QUnitIDs.MMSCFD);
			// A NaN flow becomes 0; the other inputs are taken as they are.
			_flow = double.IsNaN(flow) ? 0 : flow;
			_temperature = _qPropTE["Temperature"].ToDouble(QUnitIDs.Celsius);
			_pressure = _qPropTE["Pressure"].ToDouble(QUnitIDs.BarAbsolute);
			_CO2Content = _qPropTE["CO2"].ToDouble(QUnitIDs.PerCent);
			_H2SContent = _qPropTE["H2S"].ToDouble(QUnitIDs.PartsPerMillion);
			_molWeight = _qPropTE["MolWeight"].ToDouble(QUnitIDs.None);
			// The value read here is replaced in Calculate once SetDefaultProcess has run.
			_process = (SulphurRemovalProcess)_qPropTE[PropertyName.Process].ToInt();
			// Must follow the reads, because it rewrites the two composition fields in place.
			Normalize(ref _CO2Content, ref _H2SContent);
		}

		/// <summary>
		/// Ensure combined CO2 and H2S composition is less than 100%
		/// by normalizing the contents.
		/// </summary>
		/// <param name="CO2Percent"></param>
		/// <param name="H2Sppm"></param>
		private void Normalize(ref double CO2Percent, ref double H2Sppm)
		{
			double rCO2 = CO2Percent / 100d;
			double rH2S = H2Sppm / 1.0e6;
			if (rCO2 + rH2S > 1)
			{
				double rMax = Math.Max(rCO2, rH2S);
				double rMin = Math.Min(rCO2, rH2S);
				// Example: 80% CO2 and 400,000 ppm H2S sum to 1.2, so CO2 becomes 0.8 / 1.2 =
				// 66.7% and H2S becomes 333,333 ppm, keeping their ratio and summing to 1. Equal
				// fractions take the else branch and both become 0.5.
				rMax = rMax / (rMax + rMin);
				rMin = 1d - rMax;

				if (rCO2 > rH2S)
				{
					rCO2 = rMax;
					rH2S = rMin;
				}
				else
				{
					rH2S = rMax;
					rCO2 = rMin;
				}

				CO2Percent = rCO2 * 100d;
				H2Sppm = rH2S * 1.0e6;
			}
		}

		/// <summary>
		/// Calculate sizing for each major selected sulphur removal unit type.
		/// and calculate the total unit size.
		/// </summary>
		private void CalculateSizing()
		{
			// Zeroes everything first, so units the current process does not size, and results
			// left by a previous process, read as zero.
			ResetSizes();

			double design = 4d;
			// The value 4 is both the pressure argument to the gas density and compressibility
			// calls and the input to DesignPressure, whose result goes to the scrubber vessel
			// sizing.
			double outletPressure = GasProcessingDesign.DesignPressure(design);
			// range 20 - 90% / 0.2 - 0.9
			double H2SConcentrationPer = (_H2SContent / 1e6) * 100;
			double H2SConcentration = 0;
			// Clamps the H2S percentage to 20–90 for the sizing formulas only; the sulphur
			// production figure later uses the unclamped value. 10,000 ppm is 1% and is sized as
			// 20%.
			if (H2SConcentrationPer > 90.0)
			{
				H2SConcentration = 90.0;
			}
			else if (H2SConcentrationPer < 20.0)
			{
				H2SConcentration = 20.0;
			}
			else
			{
				H2SConcentration = H2SConcentrationPer;
			}

			H2SConcentration = H2SConcentration / 100.0; // Q decimal format

			//Calculate flow rate of sulphur

			double sulphurTePerDay = SulphurMassFlowrate_teday(_flow, H2SConcentration);

			// use range of 1.0 to max 
			double sulphurConFactor = Math.Sqrt(0.97017 + (1.8388 * Math.Pow(Math.Log(H2SConcentration), 2)));
			// The factor grows as the concentration falls: at 0.2 it is sqrt(0.97017 + 1.8388 ×
			// 2.590) ≈ 2.39, while at 0.9 it comes to about 0.995 and is raised to 1 here.
			if (sulphurConFactor < 1d)
			{
				sulphurConFactor = 1;
			}

			#region Scrubber sizing
			// if the scrubber isn't required, don't calculate or add.
			if (IsScrubberRequired(_process))
			{
				// Only Incineration, Claus and ClausAndTailGas reach here; the density and
				// compressibility calls take CO2 and H2S as fractions.
				double flowMMscfPerDay = (_flow);

				// operating gas density and compressibility at the operating pressure
				double gasDensity = GasHCDensity.Calculate(_molWeight, _temperature, design, _CO2Content / 100d, 0,_H2SContent / 1e6);
				double compressionFactor = GasHCCompressibility.Calculate(_molWeight, _temperature, design, _CO2Content / 100d, 0,_H2SContent / 1e6);

				// standard flow converted to actual flow at operating temperature and pressure
				double actualFlowMscmd = GasVolumetricFlow.ConvertStandardToActual(flowMMscfPerDay,
													_temperature, design, compressionFactor);

				// million ft3/d -> m3/s
				double actualFlowrate = ((actualFlowMscmd * 1e6) / (Math.Pow(3.28, 3) * 24 * 60 * 60));

				// The conversion above divides by 3.28³ ≈ 35.29 ft³ per m³ and by 86,400 s per
				// day, so 1 million ft³/d is about 0.328 m³/s. Water density is passed as the
				// liquid density for the vessel.
				double lLDensity = 998; // water, kg/m3
				double gasDensitykgPerM3 = gasDensity; //kg/m3

				SizeScrubber(actualFlowrate, lLDensity, gasDensitykgPerM3, outletPressure);
			}
			#endregion Scrubber sizing

			// Each branch writes only its own unit sizes; the rest stay at the zeros from
			// ResetSizes, which SumSulphurRemovalItems relies on.
			switch (_process)
			{
				case SulphurRemovalProcess.Incineration:
					SizeIncinerator(sulphurTePerDay, sulphurConFactor);
					break;
				
				case SulphurRemovalProcess.Claus:
					SizeClaus(sulphurTePerDay, sulphurConFactor);
					break;
				
				case SulphurRemovalProcess.ClausAndTailGas:
					SizeClaus(sulphurTePerDay, sulphurConFactor);
					SizeTailGasUnit(sulphurTePerDay, sulphurConFactor);
					break;

				case SulphurRemovalProcess.TailGasUnitOnly:
					SizeTailGasUnit(sulphurTePerDay, sulphurConFactor);
					break;

				case SulphurRemovalProcess.None:
					break;

				default:
					throw new System.ApplicationException("Unknown sulphur recovery unit operation.");
			}

			// Must run after the unit sizing above, because it reads the sizes back from the
			// container.
			SumSulphurRemovalItems();

			// Total power is always reported as zero.
			_qPropTE.Items(PropertyName.SulphurRemovalTotalPower).Parse(0d, (QUnitID)QUnitIDs.Kilowatts);

			double removalPercentage = GetRemovalPercentage(_process);
			// The production fraction is clamped only to 0–1, not to the 20–90% sizing range.
			double H2SpcFrac = Math.Max(0d, Math.Min(100d, H2SConcentrationPer)) / 100d;
			// units equate to tonne / day
			double sulphurProductionQuantityB = SulphurMassFlowrate_teday(_flow, H2SpcFrac) * removalPercentage / 100d;
			// Example: 10 MMSCFD at 20% H2S gives 76.66 t/d of sulphur; Claus at 95% reports 72.8
			// t/d, and incineration reports 0.
			_qPropTE[PropertyName.SulphurProductionQuantity].Parse(sulphurProductionQuantityB, (QUnitID)QUnitIDs.TonnesPerDay);

			double sulphurProductionQuantity = _qPropTE[PropertyName.SulphurProductionQuantity].ToDouble(QUnitIDs.TonnesPerDay);

			// Tests the property rather than _process; after Calculate they hold the same value.
			if (_qPropTE[PropertyName.Process].ToInt() == (int)SulphurRemovalProcess.None)
			{
				_qPropTE[PropertyName.SulphurPlantSelection].ResetToNull();
				_qPropTE[PropertyName.SulphurPlantSelection].Parse(false);
			}
			else
			{
				// A plant is selected only above 5 t/d, so incineration, with a removal percentage
				// of 0, never selects one.
				_qPropTE[PropertyName.SulphurPlantSelection].Parse(sulphurProductionQuantity > 5.0);
			}

			bool plantSelection = _qPropTE[PropertyName.SulphurPlantSelection].ToBoolean();
			QValue sulphurPlantProcess = _qPropTE[PropertyName.SulphurPlantProcessText];
			if (plantSelection)
			{
				sulphurPlantProcess.Parse("Solidification / road export");
			}
			else
			{
				sulphurPlantProcess.ResetToNull();
			}

			switch (_process)
			{
				// With no process the reporting values are nulled rather than zeroed.
				case SulphurRemovalProcess.None:
					_qPropTE[PropertyName.Capacity].ResetToNull();
					_qPropTE[PropertyName.TrainsXCapPerTrain].ResetToNull();
					_qPropTE[PropertyName.SulphurRemovalPercentage].ResetToNull();
					break;

				case SulphurRemovalProcess.Incineration:
				case SulphurRemovalProcess.Claus:  
				case SulphurRemovalProcess.ClausAndTailGas:
				case SulphurRemovalProcess.TailGasUnitOnly:
					_qPropTE[PropertyName.Capacity].Parse(_flow, QUnitIDs.MMSCFD);
					// Every active process is reported as a single train at the full inlet flow.
					_qPropTE[PropertyName.TrainsXCapPerTrain].Parse("1 x 100%");
					_qPropTE[PropertyName.SulphurRemovalPercentage].Parse(removalPercentage, QUnitIDs.None);
					break;

				default:
					throw new System.InvalidOperationException(
						String.Format("Unknown Sulphur removal process {0} in reporting.", _process));

			}
		}

		// h2sMolFraction_frac in a fraction of one (0.0 -> 1.0)
		// returns
		//	tonnes / day
		private double SulphurMassFlowrate_teday(double gasFlow_MMscfday, double h2sMolFraction_frac)
		{
			// Example: 10 MMSCFD at fraction 0.2 is 2,000,000 scf/d; / 379.48 ≈ 5,270 lb-mol/d; ×
			// 32.066 ≈ 169,000 lb/d; / 2204.62 ≈ 76.66 t/d. Zero flow or zero fraction gives 0.
			const double scfPerLbMole = 379.48;
			const double sulphurMolWeight = 32.066;
			const double poundsPerTonne = 2204.62;

			return h2sMolFraction_frac * gasFlow_MMscfday * 1.0e6 / scfPerLbMole * sulphurMolWeight / poundsPerTonne;
		}

		/// <summary>
		/// Throws for any value outside the enum; CalculateSizing calls it before its own switch,
		/// so an undefined process fails here first.
		/// </summary>
		bool IsScrubberRequired(SulphurRemovalProcess process)
		{
			bool result = false;
			switch (process)
			{
				case SulphurRemovalProcess.Incineration:
				case SulphurRemovalProcess.Claus:
				case SulphurRemovalProcess.ClausAndTailGas:
					result = true;
					break;

				case SulphurRemovalProcess.None:
				case SulphurRemovalProcess.TailGasUnitOnly:
					result = false;
					break;

				default:
					throw new System.ApplicationException("Unknown sulphur removal process for determining scrubber.");
			}
			return result;
		}

		/// <summary>
		/// Size the Claus inlet scrubber
		/// </summary>
		/// <param name="actualFlowm3PerS"></param>
		/// <param name="liquidDensitykgPerm3"></param>
		/// <param name="gasDensitykgPerM3"></param>
		/// <param name="designPressureBar"></param>
		private void SizeScrubber(double actualFlowm3PerS, double liquidDensitykgPerm3, 
							double gasDensitykgPerM3, double designPressureBar)
		{
			double area = 0d;
			double weight = 0d;

			// Zero flow leaves weight and area at 0 without calling the vessel routine; otherwise
			// the area comes from its out parameter.
			if (actualFlowm3PerS != 0.0)
			{
				double Length;
				double Diameter;
				weight = GasProcessingDesign.VesselWeight(actualFlowm3PerS, liquidDensitykgPerm3, 
										gasDensitykgPerM3, designPressureBar, out Length, out Diameter, out area);
			}

			_qPropTE.Items(PropertyName.ClausInletScrubberWeight).Parse(weight, (QUnitID)QUnitIDs.TonnesMass);
			_qPropTE.Items(PropertyName.ClausInletScrubberArea).Parse(area, (QUnitID)QUnitIDs.SquareMetres);
		}

		/// <summary>
		/// Size the incinerator
		/// </summary>
		/// <param name="sulphurTePerDay"></param>
		/// <param name="sulphurConcentrationFactor"></param>
		private void SizeIncinerator(double sulphurTePerDay, double sulphurConcentrationFactor)
		{
			double weight = 0d;
			double area = 0d;

			// Zero sulphur leaves both at 0; otherwise the weight has a floor of 5 t and the area
			// has none.
			if (sulphurTePerDay != 0.0)
			{				
				// the incinerator weight is approximated as one fourth of the Claus weight
				weight = CalculateClausWeightTe(sulphurTePerDay, sulphurConcentrationFactor) * 0.25;
				// Example: a Claus weight of 12 t gives 3 t, which is raised to 5.
				weight = Math.Max(weight, 5);

				// the incinerator area is approximated as one fifth of the Claus area
				area = CalculateClausAreaM2(sulphurTePerDay, sulphurConcentrationFactor) * 0.2;
			}
			_qPropTE.Items(PropertyName.IncineratorUnitWeight).Parse(weight, (QUnitID)QUnitIDs.TonnesMass);
			_qPropTE.Items(PropertyName.IncineratorUnitArea).Parse(area, (QUnitID)QUnitIDs.SquareMetres);
		}

		/// <summary>
		/// Size the Claus portion
		/// </summary>
		/// <param name="sulphurTePerDay"></param>
		/// <param name="sulphurConcentrationFactor"></param>
		private void SizeClaus(double sulphurTePerDay, double sulphurConcentrationFactor)
		{
			// There is no zero guard here: at 0 t/d the weight is 0, but the area is still the
			// fixed 57.8 m².
			double weight = CalculateClausWeightTe(sulphurTePerDay, sulphurConcentrationFactor);
			double area = CalculateClausAreaM2(sulphurTePerDay, sulphurConcentrationFactor);

			_qPropTE.Items(PropertyName.ClausUnitWeight).Parse(weight, (QUnitID)QUnitIDs.TonnesMass);
			_qPropTE.Items(PropertyName.ClausUnitArea).Parse(area, (QUnitID)QUnitIDs.SquareMetres);
		}

		/// <summary>
		/// Size the tail gas unit
		/// </summary>
		/// <param name="sulphurTePerDay"></param>
		/// <param name="sulphurConcentrationFactor"></param>
		private void SizeTailGasUnit(double sulphurTePerDay, double sulphurConcentrationFactor)
		{
			// Example: a Claus size of 100 t and 200 m² gives a tail gas unit of 70 t and 120 m².
			double weightClaus = CalculateClausWeightTe(sulphurTePerDay, sulphurConcentrationFactor);
			double areaClaus = CalculateClausAreaM2(sulphurTePerDay, sulphurConcentrationFactor);

			// approximated as 70% of the Claus weight and 60% of the Claus area
			double weight = weightClaus * 0.7;
			double area = areaClaus * 0.6;
			_qPropTE.Items(PropertyName.TailGasUnitWeight).Parse(weight, (QUnitID)QUnitIDs.TonnesMass);
			_qPropTE.Items(PropertyName.TailGasUnitArea).Parse(area, (QUnitID)QUnitIDs.SquareMetres);
		}

		/// <summary>
		/// Calculate the combined size of the Sulphur removal unit
		/// </summary>
		private void SumSulphurRemovalItems()
		{
			double weightScrubber = 0d;
			double areaScrubber = 0d;
			double weightOperating = 0d;
			double areaOperating = 0d;

			// The scrubber counts only for processes that size one; TailGasUnitOnly leaves it out.
			if (IsScrubberRequired(_process))
			{
				weightScrubber = _qPropTE.Items(PropertyName.ClausInletScrubberWeight).ToDouble((QUnitID)QUnitIDs.TonnesMass);
				areaScrubber = _qPropTE.Items(PropertyName.ClausInletScrubberArea).ToDouble((QUnitID)QUnitIDs.SquareMetres);
			}

			// The total weight and area add up the scrubber and each unit the process sizes.
			// The tail gas sizes are 0 for Claus alone, as ResetSizes left them.
			double weightTailGas = _qPropTE.Items(PropertyName.TailGasUnitWeight).ToDouble((QUnitID)QUnitIDs.TonnesMass);
			double areaTailGas = _qPropTE.Items(PropertyName.TailGasUnitArea).ToDouble((QUnitID)QUnitIDs.SquareMetres);
			switch (_process)
			{
				case SulphurRemovalProcess.Incineration:
					weightOperating = weightScrubber + _qPropTE.Items(PropertyName.IncineratorUnitWeight).ToDouble((QUnitID)QUnitIDs.TonnesMass);
					areaOperating = areaScrubber + _qPropTE.Items(PropertyName.IncineratorUnitArea).ToDouble((QUnitID)QUnitIDs.SquareMetres);
					break;

				case SulphurRemovalProcess.Claus:
				case SulphurRemovalProcess.ClausAndTailGas:
					double weightClaus = _qPropTE.Items(PropertyName.ClausUnitWeight).ToDouble((QUnitID)QUnitIDs.TonnesMass);
					double areaClaus = _qPropTE.Items(PropertyName.ClausUnitArea).ToDouble((QUnitID)QUnitIDs.SquareMetres);
					weightOperating = weightClaus + weightScrubber + weightTailGas;
					areaOperating = areaClaus + areaScrubber + areaTailGas;
					break;

				case SulphurRemovalProcess.TailGasUnitOnly:
					// Tail gas only carries no scrubber and no Claus unit, so its sizes are the
					// whole total.
					weightOperating = weightTailGas;
					areaOperating = areaTailGas;
					break;

				case SulphurRemovalProcess.None:
					break;


				default:
					throw new System.ApplicationException("Unknown sulphur removal process for summing weights.");
			}

			_qPropTE.Items(PropertyName.SulphurRemovalWeight).Parse(weightOperating, (QUnitID)QUnitIDs.TonnesMass);
			_qPropTE.Items(PropertyName.SulphurRemovalArea).Parse(areaOperating, (QUnitID)QUnitIDs.SquareMetres);
		}
		#endregion private methods

		#region Conversions

		/// <summary>
		/// Claus unit weight in tonnes.
		/// </summary>
		private double CalculateClausWeightTe(double sulphurTePerDay, double sulphurConcentrationFactor)
		{
			// Example: 76.66 t/d with factor 1 gives 8.33 × 76.66^0.572 ≈ 8.33 × 11.97 ≈ 99.7 t;
			// zero sulphur gives 0.
			return sulphurConcentrationFactor * 8.33 * System.Math.Pow(sulphurTePerDay, 0.572);	// te
		}

		private double CalculateClausAreaM2(double sulphurTePerDay, double sulphurConcentrationFactor)
		{
			// The exponent is 0.5, a square root. Example: 76.66 t/d with factor 1 gives 57.8 +
			// 120.7 × 8.756 ≈ 1,114.6 m².
			return 57.8 + 120.7 * Math.Pow(sulphurTePerDay, 500d / 1000d) * sulphurConcentrationFactor;
		}

		private double GetRemovalPercentage(SulphurRemovalProcess removalProcess)
		{
			// None and any undefined value fall through to 0.
			switch (removalProcess)
			{
				case SulphurRemovalProcess.Incineration:
					return 0.0;
					
				case SulphurRemovalProcess.Claus:
					return 95.0;

				case SulphurRemovalProcess.ClausAndTailGas:
				case SulphurRemovalProcess.TailGasUnitOnly:
					return 99.5;
			}
			return 0d;
		}
		#endregion conversions

		#region IQTechnicalEngine Members

		QProperties IQTechnicalEngine.Properties
		{
			get { return _qPropTE; }
			// The calculation looks up properties in whatever container is set here, by the
			// PropertyName keys and the feed names; ResetProperties is not run again for a
			// replaced container.
			set { _qPropTE = value; }
		}

		void IQTechnicalEngine.Calculate()
		{
			// Order matters: copy inlet values, read them into fields, select the process, then
			// size.
			if (Adapter != null)
			{
				CopyAdapterValues();
			}

			RetreiveQValues();

			// Replaces any process set on the property with the one derived from the composition,
			// then reads _process again so sizing uses it.
			SetDefaultProcess();
			_process = (SulphurRemovalProcess)_qPropTE[PropertyName.Process].ToInt();

			CalculateSizing();
		}

		#endregion

		#region properties
		ISulphurRemovalAdapter Adapter { get; }

		/// <summary>
		/// Null unless a plant is selected; otherwise each read builds a new SulphurPlant from the
		/// stored sulphur quantity in t/d.
		/// </summary>
		public SulphurPlant Plant
		{
			get
			{
				if (false == _qPropTE[SulphurRemover.PropertyName.SulphurPlantSelection].ToBoolean())
				{
					return null;
				}

				return new SulphurPlant(_qPropTE[SulphurRemover.PropertyName.SulphurProductionQuantity].ToDouble(QUnitIDs.TonnesPerDay));
			}
		}

		#endregion properties

		#region IRecalculable Members

		/// <summary>
		/// The argument is not used; the whole calculation runs, and the process, sulphur quantity
		/// and plant selection are returned.
		/// </summary>
		public QValueList Recalculate(QValue ValueToRecalculate)
		{
			((IQTechnicalEngine)this).Calculate();
			return new QValueList(new QValue[]
			{
				_qPropTE[PropertyName.Process],
				_qPropTE[PropertyName.SulphurProductionQuantity],
				_qPropTE[PropertyName.SulphurPlantSelection]
			});
		}

		#endregion
	}
}
