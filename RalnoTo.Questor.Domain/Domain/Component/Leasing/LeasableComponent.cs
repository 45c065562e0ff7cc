using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component.Leasing
{
	/// <summary>
	/// A component that may be leased instead of bought: a topside or a floater. Whether it is
	/// leased, what its scrap fetches and whether the lease company pays its operation are held in
	/// its properties (entered on its input sheet, kept in project files); its capex is its cost
	/// tree's total, and its decommissioning cost is the project's, through its LeaseAdapter.
	/// </summary>
	public abstract class LeasableComponent : QFieldDevComponent, ILease
	{
		protected LeasableComponent(string DisplayName, string ID) : base(DisplayName, ID)
		{
			_qPropTE.CreateProperty("IsLeased", QValueType.Boolean).Parse(false);
			_qPropTE.CreateProperty("ScrapCost", QValueType.Double).Parse(0.0);
			_qPropTE.CreateProperty("LeaseCompanyIncursOpex", QValueType.Boolean).Parse(false);
		}

		public ILeaseAdapter LeaseAdapter { get; set; }

		public bool IsLeased => _qPropTE["IsLeased"].ToBoolean();

		public double TotalCapexCost => (double)CapexCostSummary.CostValue;

		public double TotalDecomCost => LeaseAdapter.TotalDecomCost;

		public double ScrapCost => _qPropTE["ScrapCost"].ToDouble();

		public bool LeaseCompanyIncursOpex => _qPropTE["LeaseCompanyIncursOpex"].ToBoolean();
	}
}
