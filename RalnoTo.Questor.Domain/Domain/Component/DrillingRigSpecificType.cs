namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The rig that drills and works over a drilling component's wells; other spellings of a rig
	/// are aliases.
	/// </summary>
	public enum DrillingRigSpecificType
	{
		/// <summary>
		/// A rig on a fixed platform.
		/// </summary>
		OffshoreFixed,
		OffshoreMobile,
		OffshoreJackup,
		OffshoreJackupSand,
		Tender,
		ODR,
		FloatingDrillingRig,
		FPSOMountedDR,
		RELSmallPlaform,
		RELUnmannedMonotower,
		RELUnmannedWellheadPletform,
		RELMediumPlaform,
		RELLargePlaform,
		Spar,
		TSVDrillingRig,
		FPSODrillingRig,
		BDR,
		FullDrillingPlatform = OffshoreFixed,
		fixedPlatform = OffshoreFixed,
		jackup = OffshoreJackup
	}
}
