namespace RalnoTo.Questor.Domain.Component.PipeSize
{
	/// <summary>
	/// The material of a pipeline. The number is what a pipeline's Material property holds.
	/// </summary>
	public enum Material
	{
		APISpec5L_X42 = 0,
		APISpec5L_X52 = 1,
		APISpec5L_X60 = 2,
		APISpec5L_X65 = 3,
		APISpec5L_X70 = 4,
		APISpec5L_X80 = 5,
		APIGrade5L_NACE_X52 = 6,
		APIGrade5L_NACE_X60 = 7,
		Duplex = 8,
		Titanium = 9,
		/// <summary>
		/// DNV seamless grades SML 450, 360 and 415.
		/// </summary>
		DNV_450 = 10,
		DNV_360 = 11,
		DNV_415 = 12,
		SMLS_415 = 13,
		SMLS_360 = 14,

		API5L_X52 = APISpec5L_X52,
		API5L_X60 = APISpec5L_X60,
		API5L_X65 = APISpec5L_X65,
		API5L_X70 = APISpec5L_X70,

		// The material classes the OPEX sheets tell pipelines by: carbon steels, which keep the
		// plain repair and pigging defaults, and the exotic, plastic and composite lines.
		Carbon = 15,
		CS = Carbon,
		ma106 = 16,
		ma312 = 17,
		ma333 = 18,
		ma524 = 19,
		Corroded = 20,
		Multi_Phase = 21,
		Unknown = 22,
		CS_LX = 23,
		Duplex_13CR = 24,
		Duplex_22CR = 25,
		Duplex_25CR = 26,
		SS = 27,
		Exotic = 28,
		FlexPlastic = 29,
		FiberGlass = 30,
		HighDensityPolyEthylene = 31
	}
}
