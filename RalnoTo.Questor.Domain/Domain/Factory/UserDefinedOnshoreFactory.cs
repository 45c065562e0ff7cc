using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Factory
{
	/// <summary>
	/// Creates an onshore user-defined component with the adapter that gives it its region and
	/// currency.
	/// </summary>
	internal class UserDefinedOnshoreFactory : ComponentFactory
	{
		public override QFieldDevComponent Create(string DisplayName, QFieldDevProject Project, object componentSpecific)
		{
			UserDefinedOnshore udc = new UserDefinedOnshore(DisplayName);
			udc.Adapter = new UserDefinedOnshoreAdapter();
			return udc;
		}

		public override QFieldDevComponent Create(string DisplayName, string ID, QFieldDevProject Project, object componentSpecific)
		{
			UserDefinedOnshore udc = new UserDefinedOnshore(DisplayName, ID);
			udc.Adapter = new UserDefinedOnshoreAdapter();
			return udc;
		}

		/// <summary>
		/// The region and currency are those of the onshore cost database.
		/// </summary>
		private class UserDefinedOnshoreAdapter : IUserDefinedOnshoreAdapter
		{
			public string Region
			{
				get { return JetDBReader.CostOnshore.Region; }
			}

			public string CurrencyAbbreviation
			{
				get { return JetDBReader.CostOnshore.CurrencyAbbreviation; }
			}

			public string CurrencyName
			{
				get { return JetDBReader.CostOnshore.CurrencyName; }
			}

			public double CurrencyExchangeRate
			{
				get { return JetDBReader.CostOnshore.CurrencyExchangeRate; }
			}
		}
	}
}
