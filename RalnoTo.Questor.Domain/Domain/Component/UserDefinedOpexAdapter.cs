/*
 * Supplies the opex sub-component with values drawn from the owning UserDefined: its IncludeOpex
 * flag, a fixed personnel-cost default, and currency data forwarded from that object's own
 * Adapter.
 */
using RalnoTo.Questor.Domain.Component.Calculation;

namespace RalnoTo.Questor.Domain.Component
{
    internal class UserDefinedOpexAdapter : IUserDefinedOpexAdapter
    {

        private UserDefined UserDefined { get; }

        private IQTechnicalEngine UserDefinedTe => UserDefined;

        public UserDefinedOpexAdapter(UserDefined userDefined)
        {
            UserDefined = userDefined;
        }

        bool IUserDefinedOpexAdapter.IncludeOpex => UserDefinedTe.Properties["IncludeOpex"].ToBoolean();

        /// <summary>
        /// This constant is the personnel-cost default that UserDefinedOpex writes when opex is
        /// included.
        /// </summary>
        double IUserDefinedOpexAdapter.PersonnelCost => 0;

        /// <summary>
        /// Both currency values are forwarded from the owner's Adapter, so they change whenever it
        /// does.
        /// </summary>
        string IUserDefinedOpexAdapter.CurrencyAbbreviation => UserDefined.Adapter.CurrencyAbbreviation;

        double IUserDefinedOpexAdapter.CurrencyExchangeRate => UserDefined.Adapter.CurrencyExchangeRate;
    }
}
