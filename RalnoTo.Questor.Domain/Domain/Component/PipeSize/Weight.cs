using System;

namespace RalnoTo.Questor.Domain.Component.PipeSize
{
	/// <summary>
	/// The steel weight of a pipeline.
	/// </summary>
	public static class Weight
	{
		private const double SquareMetresPerSquareInch = 0.00064516;

		/// <summary>
		/// Density of the corrosion-resistant cladding, kg/m3.
		/// </summary>
		private const double CladdingDensity = 8000.0;

		/// <summary>
		/// Buckle arrestors add this share to the steel weight.
		/// </summary>
		private const double BuckleArrestorShare = 0.02;

		/// <summary>
		/// The weight in tonnes of a line of that outer diameter, wall and inner cladding
		/// thickness (inches) and length.
		/// </summary>
		public static double Calculate(double outerDiameterInch, double wallThicknessInch, double claddingThicknessInch,
			double lengthKm, bool buckleArrestors, Material material)
		{
			double innerDiameterInch = outerDiameterInch - 2 * wallThicknessInch;
			double steelAreaM2 = Ring(outerDiameterInch, innerDiameterInch);
			double claddingAreaM2 = Ring(innerDiameterInch, innerDiameterInch - 2 * claddingThicknessInch);
			double steelTe = steelAreaM2 * Density(material) * lengthKm;
			if (buckleArrestors)
			{
				steelTe *= 1 + BuckleArrestorShare;
			}
			// kg per metre times km is tonnes.
			return steelTe + claddingAreaM2 * CladdingDensity * lengthKm;
		}

		private static double Ring(double outerInch, double innerInch)
		{
			return Math.PI / 4 * (outerInch * outerInch - innerInch * innerInch) * SquareMetresPerSquareInch;
		}

		/// <summary>
		/// kg/m3.
		/// </summary>
		private static double Density(Material material)
		{
			switch (material)
			{
				case Material.Titanium:
					return 4510.0;
				case Material.Duplex:
					return 7800.0;
				default:
					return 7850.0;
			}
		}
	}
}
