using System.Collections.Generic;
using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component.PipeSize
{
	/// <summary>
	/// Pipe sizes.
	/// </summary>
	public static class PipelineSizing
	{
		/// <summary>
		/// Outer diameters (in) of the nominal sizes below 14 in; from 14 in up the outer diameter
		/// is the nominal size.
		/// </summary>
		private static readonly Dictionary<double, double> _smallOuterDiameters = new Dictionary<double, double>
		{
			{ 0.5, 0.84 }, { 0.75, 1.05 }, { 1, 1.315 }, { 1.25, 1.66 }, { 1.5, 1.9 }, { 2, 2.375 }, { 2.5, 2.875 },
			{ 3, 3.5 }, { 3.5, 4.0 }, { 4, 4.5 }, { 5, 5.563 }, { 6, 6.625 }, { 8, 8.625 }, { 10, 10.75 }, { 12, 12.75 }
		};

		/// <summary>
		/// The outer diameter of a nominal size given in inches, in the unit asked for.
		/// </summary>
		public static double GetActualODFromNominal(double nominalInches, QUnitID unit)
		{
			double outerInches;
			if (!_smallOuterDiameters.TryGetValue(nominalInches, out outerInches))
			{
				outerInches = nominalInches;
			}
			return CoreUnitDatabase.Convert(QUnitCategoryID.Length, QUnitID.inch, unit, outerInches);
		}

		/// <summary>
		/// Whether a line of the flow type carries a hydrocarbon liquid (oil, condensate, NGL or a
		/// product).
		/// </summary>
		public static bool IsHCLiquidType(FlowType flowType)
		{
			switch (flowType)
			{
				case FlowType.ProducedWater:
				case FlowType.WaterInjection:
				case FlowType.DryGas:
				case FlowType.SalesGas:
				case FlowType.GasInjection:
					return false;
				default:
					return true;
			}
		}

		/// <summary>
		/// Whether a line of the flow type carries water.
		/// </summary>
		public static bool IsWaterEditable(FlowType flowType)
		{
			switch (flowType)
			{
				case FlowType.MultiphaseFlow:
				case FlowType.LiquidMixture:
				case FlowType.ProducedWater:
				case FlowType.WaterInjection:
				case FlowType.UserDefined:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Whether a line of the flow type carries gas.
		/// </summary>
		public static bool IsGasType(FlowType flowType)
		{
			switch (flowType)
			{
				case FlowType.CondensatePipeline:
				case FlowType.MultiphaseFlow:
				case FlowType.UserDefined:
				case FlowType.DryGas:
				case FlowType.SalesGas:
				case FlowType.GasInjection:
					return true;
				default:
					return false;
			}
		}
	}
}
