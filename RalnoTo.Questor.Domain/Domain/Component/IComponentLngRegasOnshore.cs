namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// An onshore LNG plant as the tariff sheets see it: the liquids it exports.
	/// </summary>
	public interface IComponentLngRegasOnshore
	{
		double ExportRateNgl_Mbbld { get; }

		double ExportRateLpg_Mbbld { get; }

		double ExportRateGasoline_Mbbld { get; }
	}
}
