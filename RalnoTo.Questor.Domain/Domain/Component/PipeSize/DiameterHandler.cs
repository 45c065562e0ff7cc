using System.Collections.Generic;
using System.Linq;
using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component.PipeSize
{
	/// <summary>
	/// The nominal sizes of pipe and the nominal size of a pipeline's diameter.
	/// </summary>
	public static class DiameterHandler
	{
		private static readonly double[] _steelSizes = { 2, 3, 4, 6, 8, 10, 12, 14, 16, 18, 20, 22, 24, 26, 28, 30, 32, 34, 36, 40, 42, 48 };

		/// <summary>
		/// Duplex and titanium line pipe is seamless and is not made above this size (in).
		/// </summary>
		private const double LargestSeamlessSize = 24;

		/// <summary>
		/// The nominal sizes of pipe of the material (a Material value).
		/// </summary>
		public static DiameterList CreateDiameterList(QValue material)
		{
			Material pipeMaterial = (Material)material.ToInt();
			bool seamless = pipeMaterial == Material.Duplex || pipeMaterial == Material.Titanium;
			return new DiameterList(_steelSizes.Where(size => !seamless || size <= LargestSeamlessSize));
		}

		/// <summary>
		/// The smallest nominal steel pipe size, in inches, that is not below the diameter.
		/// </summary>
		public static double GetNominalSteelDiameterInches(QValue diameter)
		{
			return Nominal(diameter.ToDouble(QUnitID.inch), _steelSizes);
		}

		/// <summary>
		/// The smallest nominal size of pipe of the material that is not below the diameter, in the
		/// default unit of pipe diameters.
		/// </summary>
		public static double GetDiameterInDefaultUnit(QValue diameter, QValue material)
		{
			double inches = Nominal(diameter.ToDouble(QUnitID.inch), CreateDiameterList(material));
			QUnitID defaultUnit = CoreUnitDatabase.GetQUnitCategory(QUnitCategoryID.QVT_NominalMetricPipeDiameter).DefaultQUnit.ID;
			return CoreUnitDatabase.Convert(QUnitCategoryID.QVT_NominalMetricPipeDiameter, QUnitID.inch, defaultUnit, inches);
		}

		/// <summary>
		/// A diameter above every size keeps its own value.
		/// </summary>
		private static double Nominal(double inches, IList<double> sizes)
		{
			foreach (double size in sizes)
			{
				if (size >= inches)
				{
					return size;
				}
			}
			return inches;
		}
	}
}
