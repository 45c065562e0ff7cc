/*
 * Declares three read-only adapter contracts extending ICompAdapter, for regional currency data,
 * an opex switch with personnel cost, and a greenhouse-gas emission switch; only the first is
 * public.
 */
#nullable enable
namespace RalnoTo.Questor.Domain.Component
{
  public interface IUserDefinedOnshoreAdapter : ICompAdapter
  {
    string Region { get; }

    string CurrencyAbbreviation { get; }

    string CurrencyName { get; }

    double CurrencyExchangeRate { get; }
  }

  internal interface IUserDefinedOnshoreOpexAdapter : ICompAdapter
  {
    bool IncludeOpex { get; }

    double PersonnelCost { get; }

    /// <summary>
    /// These currency members repeat those of IUserDefinedOnshoreAdapter, so one public property in
    /// a class implementing both satisfies both.
    /// </summary>
    string CurrencyAbbreviation { get; }

    double CurrencyExchangeRate { get; }
  }

  internal interface IUserDefinedOnshoreGhgEmissionAdapter : ICompAdapter
  {
    bool IncludeGhgEmission { get; }
  }
}
