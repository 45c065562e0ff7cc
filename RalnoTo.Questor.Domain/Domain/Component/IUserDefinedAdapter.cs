/*
 * Extends ICompAdapter with read-only currency abbreviation, name and exchange rate values.
 */
namespace RalnoTo.Questor.Domain.Component
{
    public interface IUserDefinedAdapter : ICompAdapter
    {
        string CurrencyAbbreviation { get; }

        string CurrencyName { get; }

        double CurrencyExchangeRate { get; }
    }
}
