/*
 * Tells the GHG sub-component whether emissions apply, by reading the IncludeGhgEmission boolean
 * from the owning UserDefined's technical properties.
 */
using RalnoTo.Questor.Domain.Component.Calculation;

namespace RalnoTo.Questor.Domain.Component
{
    internal class UserDefinedGhgEmissionAdapter : IUserDefinedGhgEmissionAdapter
    {
        private UserDefined UserDefined { get; }

        private IQTechnicalEngine UserDefinedTe => UserDefined;

        public UserDefinedGhgEmissionAdapter(UserDefined userDefined)
        {
            UserDefined = userDefined;
        }

        bool IUserDefinedGhgEmissionAdapter.IncludeGhgEmission => UserDefinedTe.Properties["IncludeGhgEmission"].ToBoolean();
    }
}
