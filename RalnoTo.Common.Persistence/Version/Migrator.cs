using System;
using System.Reflection;
using log4net;


namespace RalnoTo.Common.Persistence.Version
{
	/// <summary>
	/// A class that knows how to do migration of persistable objects.
	/// </summary>
	internal class Migrator
	{
		/// <summary>
		/// Log4net logging facility.
		/// </summary>
		    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private Persistable[] persistables;
		/// <summary>
		/// Property for Persistables.
		/// </summary>
		public Persistable[] Persistables
		{
			get
			{
				return persistables;
			}
			set
			{
				persistables = value;
			}
		}
		/// <summary>
		/// Default constructor for a <see cref="Migrator"/> object.
		/// </summary>
		public Migrator()
		{
		}
		/// <summary>
		/// A constructor for a <see cref="Migrator"/> object to specify
		/// the <paramref name="persistables"/> to be used in determining
		/// how to do migration.
		/// </summary>
		/// <param name="persistables">The persistables to be used for determining
		/// migration paths.</param>
		public Migrator(Persistable[] persistables)
		{
			this.persistables = persistables;
		}
		/// <summary>
		/// Adds the persistables of a <see cref="Migrator"/> object to the end of the points to examine.
		/// </summary>
		/// <param name="migrator">The <see cref="Migrator"/> object to add.</param>
		public void AddMigrator(Migrator migrator)
		{
			// A migrator with no persistables leaves this one unchanged.
			if(migrator.persistables == null)
			{
				return;
			}
			if(persistables != null)
			{
				// A new array is built so that existing entries keep their order and the added
				// ones follow, which matters because lookups take the first match.
				Persistable[] tmp = new Persistable[persistables.Length + migrator.persistables.Length];

				for(int k=0;k<persistables.Length;k++)
				{
					tmp[k] = persistables[k];
				}

				int i = persistables.Length;
				int j = 0;
				while(i < tmp.Length)
				{
					tmp[i] = migrator.persistables[j];
					i++;
					j++;
				}
				persistables = tmp;
			}
			else
			{
				// When this migrator is empty the other array is shared by reference, not copied.
				persistables = migrator.persistables;
			}
		}
		/// <summary>
		/// Migrates the supplied object to <paramref name="toVersion"/> using the
		/// first persistable that supports its type and has a migration path.
		/// </summary>
		/// <param name="source">The object to migrate</param>
		/// <param name="toVersion">The version to migrate to</param>
		public IPersistable Migrate(IPersistable source, string toVersion)
		{
			IPersistable output = null;
			if(log.IsDebugEnabled)
			{
				log.Debug("Attempting to migrate: " + source.GetType().FullName + " to version: " + toVersion);
			}
			// Persistables are tried in the order they were added; the first one that returns a
			// non-null result wins.
			for(int k=0;k<persistables.Length;k++)
			{
				if(persistables[k].IsTypeSupported(source.GetType()))
				{
					output = persistables[k].Migrate(source,toVersion);
					if(output != null)
					{
						break;
					}
				}
			}
			// A null result covers both no supporting persistable and no migration path in any of
			// them.
			if(output == null)
			{
				throw new VersionMigrationException("No persistable information to migrate the provided type.");
			}
			if(log.IsDebugEnabled)
			{
				log.Debug("Migration complete");
			}
			return output;
		}
		/// <summary>
		/// Migrates the supplied object to its current version.
		/// </summary>
		/// <param name="source">Object to migrate.</param>
		/// <returns>The migrated object.</returns>
		public IPersistable Migrate(IPersistable source)
		{
			// The target version is the current version of the first persistable that supports the
			// type, even if a later one could also handle it.
			for(int k=0;k<persistables.Length;k++)
			{
				if(persistables[k].IsTypeSupported(source.GetType()))
				{
					return Migrate(source,persistables[k].Version);
				}
			}
			throw new VersionMigrationException("No persistable information to migrate the provided type.");
		}
		/// <summary>
		/// Retrieves the previous version type for the version type passed
		/// in.
		/// </summary>
		/// <param name="currentVersion">Current version to use when initially
		/// looking to find the CVs.</param>
		/// <param name="previousVersion">The Previous version we searching for.</param>
		/// <returns>The <see cref="Type"/> object for the version requested.</returns>
		public Type GetPreviousVersionType(Type currentVersion, string previousVersion)
		{
			Type t = null;
			if(log.IsDebugEnabled)
			{
				log.Debug("Retrieving previous version: " + previousVersion + " for " + currentVersion.FullName);
			}
			// Unlike Migrate, matching is on the current type itself rather than on the
			// previous-version types.
			for(int k=0;k<persistables.Length;k++)
			{
				if(persistables[k].Type == currentVersion)
				{
					t = persistables[k].GetTypeForVersion(previousVersion);
					if(t != null)
						break;
				}
			}
			if(log.IsDebugEnabled)
			{
				if(t == null)
				{
					log.Debug("Could not retrieve previous version.");
				}
				else
				{
					log.Debug("Previous version retrieved: " + t.FullName);
				}
			}
			// Null is returned when no previous version matches; callers must handle it.
			return t;
		}
	}
}
