// Part of the stand-in for the licensing library, whose engine asks a licence server that these
// machines lack (see LicenceEngine). The features are the program's own licence types.
using System;
using System.Collections.Generic;
using RalnoTo.Questor.Domain.Component.Licensing;

namespace RalnoTo.Questor.Licensing
{
	/// <summary>
	/// What the licensing library knows of the program's features.
	/// </summary>
	public static class UtilOblatraCommon
	{
		/// <summary>
		/// Every feature the program can be licensed for, one for each licence type, none of them
		/// marked as held.
		/// </summary>
		public static List<Feature> GetAllPossibleFeatures()
		{
			string version = typeof(UtilOblatraCommon).Assembly.GetName().Version.ToString(2);
			var features = new List<Feature>();
			foreach (LicenceType type in Enum.GetValues(typeof(LicenceType)))
			{
				features.Add(new Feature
				{
					Type = type,
					DisplayName = DisplayName(type),
					Name = type.ToString(),
					Version = version
				});
			}
			return features;
		}

		private static string DisplayName(LicenceType type)
		{
			switch (type)
			{
				case LicenceType.Offshore: return "Offshore";
				case LicenceType.Onshore: return "Onshore";
				case LicenceType.LngRegas: return "LNG regas onshore";
				case LicenceType.LngLiquefaction: return "LNG liquefaction onshore";
				case LicenceType.DecomOffshore: return "Offshore decommissioning";
				case LicenceType.DecomOnshore: return "Onshore decommissioning";
				case LicenceType.DecomLngRegas: return "LNG regas onshore decommissioning";
				default: return "LNG liquefaction onshore decommissioning";
			}
		}
	}
}
