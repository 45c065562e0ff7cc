using System;
using System.Collections;
using System.Reflection;

namespace RalnoTo.Common.Persistence.Version
{
	/// <summary>
	/// A class that describes a previous version of a class for migration
	/// purposes.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class is filled via two mechanisms. You either add these persistable
	/// objects programmatically, or via XML. The programmatic way is very simple.
	/// See the example code below.
	/// </para>
	/// 
	/// <para>
	/// The complete source code to the creation of a <see cref="PreviousPersistable"/>
	/// is provided below:
	/// </para>
	/// 
	/// <code lang="C#">
	/// <![CDATA[
	/// ClassFactory.newPreviousPersistable()
	///   .withType(ClassType)
	///   .andVersion("3.16.0")
	///   .andMigration("3.17.0")
	///     .using("ClassMigrator")
	///     .andMethod("migrateFrom3170To3160")
	///   .andPersistable()
	///   .andPreviousVersion()
	///   .withType(ClassType)
	///   .andVersion("3.17.0")
	///   .andClass(Class2Type)
	///   .andMigration("4.4.1")
	///     .using("ClassMigrator")
	///     .andMethod("migrateFrom441To3170")
	///   .create();
	/// ]]>
	/// </code>
	/// 
	/// </remarks>
	internal class PreviousPersistable
	{
		private string version;
		private Type type;
		Hashtable migrationPaths;
		/// <summary>
		/// Property for Version.
		/// </summary>
		public string Version
		{
			get
			{
				return version;
			}
			set
			{
				version = value;
			}
		}
		/// <summary>
		/// Property for the Type.
		/// </summary>
		public Type Type
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
			}
		}
		/// <summary>
		/// Default constructor.
		/// </summary>
		public PreviousPersistable()
		{
			// Paths are keyed by destination version; adding the same destination twice throws
			// ArgumentException from Hashtable.Add.
			migrationPaths = new Hashtable();
		}
		/// <summary>
		/// Adds a migration "jump" path for a given version.
		/// </summary>
		/// <param name="destinationVersion">Version to jump to.</param>
		/// <param name="method">Jumping method to use.</param>
		public void AddMigrationPath(string destinationVersion, MethodInfo method)
		{
			migrationPaths.Add(destinationVersion,method);
		}
		/// <summary>
		/// Attempts to migrate the previous version of the object
		/// to the destinationVersion.  If no migration path exists
		/// to migrate the object into the desired version, an
		/// exception is thrown.
		/// </summary>
		/// <param name="source">Object to migrate.</param>
		/// <param name="destinationVersion">Version to migrate to.</param>
		/// <returns>Migrated object.</returns>
		/// <exception cref="VersionMigrationException">
		/// If the desired destination version is not found in the object's
		/// migration paths, or the migration method cannot be invoked.
		/// </exception>
		public IPersistable Migrate(IPersistable source, string destinationVersion)
		{
			IPersistable tmp;
			if(migrationPaths.ContainsKey(destinationVersion))
			{
				MethodInfo m = (MethodInfo) migrationPaths[destinationVersion];
				try
				{
					// The method is invoked with a null target, so only static methods taking one
					// argument of the previous version type can succeed.
					tmp = (IPersistable) m.Invoke(null, new object[]{source});
				}
				catch(TargetException e)
				{
					throw new VersionMigrationException("Migration path method for version: " +
						destinationVersion + " isn't static.",e);
				}
				catch(ArgumentException e)
				{
					throw new VersionMigrationException("Argument for migration path method " +
						"doesn't match the required signature of: " +
						"<methodName>( <previous version instance> )",e);
				}
				catch(TargetParameterCountException e)
				{
					throw new VersionMigrationException("Argument for migration path method " +
						"doesn't match the required signature of: " +
						"<methodName>( <previous version instance> )",e);
				}
				catch(MethodAccessException e)
				{
					throw new VersionMigrationException("The persistence framework does not " +
						"have permission to access the migration path method.",e);
				}
			}
			else
			{
				throw new VersionMigrationException("No path exists to migrate to the " +
					"specified version.");
			}
			return tmp;
		}
		/// <summary>
		/// Returns the list of versions that this instance
		/// can be migrated to.  The returned String[] contains
		/// elements that are are the <i>keys</i> to the
		/// <see cref="PreviousPersistable.AddMigrationPath"/> calls.
		/// </summary>
		/// <returns>A list of versions for which this instance can be migrated to.</returns>
		public string[] GetSupportedVersions()
		{
			// Null, not an empty array, is returned when there are no paths, so callers must check
			// before iterating.
			string[] versions = null;
			if(migrationPaths != null && migrationPaths.Count > 0)
			{
				versions = new string[migrationPaths.Count];
				// Hashtable key order is not defined, so the order of the returned versions is not
				// predictable.
				migrationPaths.Keys.CopyTo(versions,0);
			}
			return versions;
		}
	}
}
