// Part of the stand-in for the licensing library, whose engine asks a licence server that these
// machines lack (see LicenceEngine).
using RalnoTo.Questor.Domain.Component.Licensing;

namespace RalnoTo.Questor.Licensing
{
	/// <summary>
	/// A licensed feature as the borrowing dialog lists it: which licence it is, its names and
	/// version, and whether this machine holds it and until when.
	/// </summary>
	public class Feature
	{
		/// <summary>
		/// The licence the feature stands for.
		/// </summary>
		public LicenceType Type { get; set; }

		/// <summary>
		/// The name shown to the user.
		/// </summary>
		public string DisplayName { get; set; }

		/// <summary>
		/// The name the licence server knows the feature by.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// The version of the feature licensed.
		/// </summary>
		public string Version { get; set; }

		/// <summary>
		/// True when this machine holds a licence for the feature.
		/// </summary>
		public bool LicenceHeld { get; set; }

		/// <summary>
		/// When the licence held runs out; empty when none is held.
		/// </summary>
		public string Expiry { get; set; } = string.Empty;
	}
}
