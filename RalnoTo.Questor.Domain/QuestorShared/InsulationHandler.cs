using RalnoTo.Questor.Domain.Component.PipeSize;

namespace RalnoTo.Questor.QuestorShared
{
	/// <summary>
	/// What a pipeline's insulation does to its installation.
	/// </summary>
	public static class InsulationHandler
	{
		/// <summary>
		/// Multiplies the lay duration: coating insulated field joints on the vessel slows laying
		/// the same for every material.
		/// </summary>
		public static double LayRateFactor(Material material, InsulationSpecificType insulationSpecificType)
		{
			return insulationSpecificType == InsulationSpecificType.InsulationUfjcInsertion ? 1.2 : 1.0;
		}
	}
}
