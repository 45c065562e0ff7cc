/*
 * Internally extends ICompAdapter with read-only Opex flag, personnel cost, currency abbreviation
 * and exchange rate.
 */
namespace RalnoTo.Questor.Domain.Component
{
    internal interface IUserDefinedOpexAdapter : ICompAdapter
    {
        bool IncludeOpex { get; }

        double PersonnelCost { get; }

        string CurrencyAbbreviation { get; }

        double CurrencyExchangeRate { get; }
    }
}
