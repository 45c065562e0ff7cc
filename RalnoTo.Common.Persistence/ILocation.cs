/*
 * Describes a storage target that reports which mechanisms it supports and whether it exists.
 */
namespace RalnoTo.Common.Persistence
{
    public interface ILocation
    {
        #region Methods

        bool IsMechanismSupported(EPersistenceMechanism mechanism);
        bool Exists();

        #endregion//Methods
    }
}
