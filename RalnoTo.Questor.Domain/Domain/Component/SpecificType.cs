namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The kind of a substructure, loading unit, terminal or LNG plant within its component type,
	/// as the user picks it from the type's drop-down menu. Other spellings of a kind are aliases.
	/// </summary>
	public enum SpecificType
	{
		None = 0,
		JacketLeg3,
		JacketLeg4,
		JacketLeg6,
		JacketLeg8,
		JacketLegs3Or4WithMonoTower,
		JacketLegs3Or4Lightweight,
		JacketLegs3Or4WithCaisson,
		GBSMonotower,
		GBSConventional,
		CylindricalHullCaissonTopped,
		CylindricalHullCellTopped,
		CylindricalHullTrussTopped,
		TensionLegPlatformMiniTLP,
		TensionLegPlatformMini,
		SemisubTopSide,
		TankerFPSOWithInternalTurret,
		TankerFPSOWithExternalTurret,
		Barge,
		SALM,
		CALM,
		SALMWithOilStorage,
		CALMWithOilStorage,
		FloatingManifoldPlatform,
		InlandFacility,
		CoastalFacility,
		LngRegasificationOffshore,
		LngRegasificationOnshoreProcessPlant,
		LngLiquefactionOffshore,
		LngLiquefactionOnshoreProcessPlant,
		// The kind each menu gives when none of its items is checked.
		TruncatedJacket = JacketLeg4,
		PrecastConcrete = GBSConventional,
		Truss = CylindricalHullTrussTopped,
		Monotower = TensionLegPlatformMini,
		SoftYoke = SALM,
		ExportTerminal = CoastalFacility,
		LngRegasOnshore = LngRegasificationOnshoreProcessPlant,
		LNGLiquefaction = LngLiquefactionOnshoreProcessPlant
	}
}
