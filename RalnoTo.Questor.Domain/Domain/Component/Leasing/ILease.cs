namespace RalnoTo.Questor.Domain.Component.Leasing
{
	/// <summary>
	/// A component that may be leased instead of bought: the costs its lease fee must cover.
	/// </summary>
	public interface ILease
	{
		bool IsLeased { get; }

		double TotalCapexCost { get; }

		double TotalDecomCost { get; }

		double ScrapCost { get; }

		/// <summary>
		/// True when the lease company pays the component's operation and maintenance, which it
		/// then charges back.
		/// </summary>
		bool LeaseCompanyIncursOpex { get; }
	}
}
