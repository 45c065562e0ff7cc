using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Factory
{
	/// <summary>
	/// Creates an offshore user-defined component with the adapter that gives it its currency.
	/// </summary>
	internal class UserDefinedFactory : ComponentFactory
	{
		public override QFieldDevComponent Create(string DisplayName, QFieldDevProject Project, object componentSpecific)
		{
			UserDefined udc = new UserDefined(DisplayName);
			udc.Adapter = new UserDefinedAdapter();
			return udc;
		}

		public override QFieldDevComponent Create(string DisplayName, string ID, QFieldDevProject Project, object componentSpecific)
		{
			UserDefined udc = new UserDefined(DisplayName, ID);
			udc.Adapter = new UserDefinedAdapter();
			return udc;
		}

		/// <summary>
		/// The currency is that of the offshore cost database.
		/// </summary>
		private class UserDefinedAdapter : IUserDefinedAdapter
		{
			public string CurrencyAbbreviation
			{
				get { return JetDBReader.Cost.CurrencyAbbreviation; }
			}

			public string CurrencyName
			{
				get { return JetDBReader.Cost.CurrencyName; }
			}

			public double CurrencyExchangeRate
			{
				get { return JetDBReader.Cost.CurrencyExchangeRate; }
			}
		}
	}
}
