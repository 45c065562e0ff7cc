/*
 * Internally extends ICompAdapter with one read-only IncludeGhgEmission flag.
 */
namespace RalnoTo.Questor.Domain.Component
{
    internal interface IUserDefinedGhgEmissionAdapter : ICompAdapter
    {
        bool IncludeGhgEmission { get; }
    }
}
