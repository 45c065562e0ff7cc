/*
 * Reads a persistable from a location, starting from either a Type or an existing instance, with
 * an optional migrateVersion flag. It writes one back and exposes a version-difference event.
 */
using System;

namespace RalnoTo.Common.Persistence
{
    public interface IPersister
    {
        event PersisterVersionDifferenceEventHandler OnPersisterVersionDifferenceHandler;

		IPersistable Read(ILocation location, Type type);
        IPersistable Read(ILocation location, Type type, bool migrateVersion);
        IPersistable Read(ILocation location, IPersistable persistable);
        IPersistable Read(ILocation location, IPersistable persistable, bool migrateVersion);
        void Write(IPersistable persistable, ILocation location);
    }
}
