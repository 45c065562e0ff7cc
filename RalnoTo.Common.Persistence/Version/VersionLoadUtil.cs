using System;
using System.Reflection;
using RalnoTo.Common.Persistence.Version.Value;

namespace RalnoTo.Common.Persistence.Version
{
	/// <summary>
	/// A simple utility for building <see cref="Persistable"/> and
	/// <see cref="PersistableValue"/> hierarchies.
	/// </summary>
	internal class VersionLoadUtil
	{
		/// <summary>
		/// Private constructor for preventing instantiation.
		/// </summary>
		private VersionLoadUtil()
		{
		}
		/// <summary>
		/// Loads the <see cref="PersistableValue"/> object hierarchy and
		/// creates a <see cref="Migrator"/> object.
		/// </summary>
		/// <param name="persistenceValue"><see cref="PersistableValue"/> to load.</param>
		/// <returns><see cref="Migrator"/> containing the <see cref="PersistableValue"/> information.</returns>
		public static Migrator LoadMigrator(PersistenceValue persistenceValue)
		{
			Migrator migrator = new Migrator();

			// A configuration with no persistable elements leaves Persistable null, and this line
			// then throws NullReferenceException.
			Persistable[] persistables = new Persistable[persistenceValue.Persistable.Length];

			for(int k=0;k<persistenceValue.Persistable.Length;k++)
			{
				persistables[k] = new Persistable();
				// set the type
				persistables[k].Type = PersistenceUtil.GetType(
					persistenceValue.Persistable[k].AssemblyName,
					persistenceValue.Persistable[k].ClassName);
				// set the current version
				persistables[k].Version = persistenceValue.Persistable[k].CurrentVersion;

				PreviousPersistable[] previous = new PreviousPersistable[persistenceValue.Persistable[k].PreviousVersion.Length];

				for(int j=0;j<persistenceValue.Persistable[k].PreviousVersion.Length;j++)
				{
					previous[j] = new PreviousPersistable();
					// set the type
					previous[j].Type = PersistenceUtil.GetType(
						persistenceValue.Persistable[k].PreviousVersion[j].AssemblyName,
						persistenceValue.Persistable[k].PreviousVersion[j].ClassName);
					// set the version number
					previous[j].Version = persistenceValue.Persistable[k].PreviousVersion[j].VersionNumber;
					// set the little migration packages
					if(persistenceValue.Persistable[k].PreviousVersion[j].Migration != null)
					foreach(MigrationValue mv in persistenceValue.Persistable[k].PreviousVersion[j].Migration)
					{
						Type type = PersistenceUtil.GetType(mv.AssemblyName,mv.ClassName);
						// The method is looked up by name with one parameter of the previous
						// version's type; a missing method yields null, which is stored and only
						// fails when the migration is invoked.
						MethodInfo method = type.GetMethod(mv.MethodName,
							new Type[]{previous[j].Type});
						previous[j].AddMigrationPath(mv.DestinationVersion,method);
					}
				}
				persistables[k].Previous = previous;
			}
			// The migrator is built completely before being returned, so a failure on any entry
			// leaves no partial migrator behind.
			migrator.Persistables = persistables;
			return migrator;
		}
		
	}
}
