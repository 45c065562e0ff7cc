using System;
using System.Collections;

namespace RalnoTo.Common.Persistence.Version
{
	/// <summary>
	/// A class describing a persistable object.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class is filled via two mechanisms. The general contract
	/// is the same for both mechanisms though. You must provide the current
	/// version of the class, as well as the class type. Additionally, you
	/// must list all the previous versions of the object path
	/// through the use of <see cref="PreviousPersistable"/> instances. See
	/// that class for more information.
	/// </para>
	/// 
	/// <para>
	/// To fill this class via programmatic means you basically create normal
	/// classes describing all your previous versions, assigning the needed methods
	/// to <see cref="PreviousPersistable"/> instances. See that class for details.
	/// </para>
	/// 
	/// <para>
	/// Example code:
	/// </para>
	/// 
	/// <code lang="C#">
	/// <![CDATA[
	///	PreviousPersistable[] previous = new PreviousPersistable[1];
	///	previous[0] = new PreviousPersistable();
	/// try
	/// {
	///	 Type type1 = Type.GetType("ClassToMigrate");
	///	 MethodInfo method = type.GetMethod("Migrate",ClassFromLastVersion);
	///	 previous[0].AddMigrationPath("2.0",method);
	///	}
	///	catch(TargetInvocationException e)
	///	{
	///		// clean exceptions here
	///	}
	///	persistable.Previous = previous;
	/// ]]>
	/// </code>
	/// </remarks>
	internal class Persistable
	{
		private Type type;
		private string version;
		private PreviousPersistable[] previous;
		/// <summary>
		/// Property for Type.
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
		/// Property for Previous.
		/// </summary>
		public PreviousPersistable[] Previous
		{
			get
			{
				return previous;
			}
			set
			{
				previous = value;
			}
		}
		/// <summary>
		/// Determines if the requested type can be upgraded to the current
		/// version.
		/// </summary>
		/// <param name="type">The type to test upgrade ability on.</param>
		/// <returns>A <c>bool</c> value specifying if the function determined
		/// that the specified type can be upgraded.</returns>
		public bool IsTypeSupported(Type type)
		{
			bool isSupported = false;
			// Previous must be set before this is called; a null array throws
			// NullReferenceException.
			for(int i=0;i<previous.Length;i++)
			{
				// Support means the type matches one of the previous-version types, not the
				// current type.
				if(previous[i].Type == type)
				{
					isSupported = true;
					break;
				}
			}
			return isSupported;
		}
		/// <summary>
		/// Gets the type for the specified <paramref name="version"/>.
		/// </summary>
		/// <param name="version">Version to retrieve the type for.</param>
		/// <returns>The type of the persistable object from the version passed in.</returns>
		public Type GetTypeForVersion(string version)
		{
			Type type = null;
			if(previous != null)
			{
				for(int k=0;k<previous.Length;k++)
				{
					// Version strings are compared exactly, so "2.0" and "2.0.0" are different
					// versions.
					if(previous[k].Version.CompareTo(version) == 0)
					{
						type = previous[k].Type;
						break;
					}
				}
			}
			return type;
		}
		/// <summary>
		/// Migrates the supplied object to toVersion.
		/// </summary>
		/// <param name="source">Object to migrate.</param>
		/// <param name="toVersion">Version to migrate to.</param>
		/// <returns>The migrated object or null if no path found.</returns>
		public IPersistable Migrate(IPersistable source, string toVersion)
		{
			string fromVersion = source.Version;
			ArrayList path;
			// The source's own version string decides the starting point of the path.
			path = BuildMigrationPath(fromVersion,toVersion,null);
			if(path != null)
			{
				for(int k=0;k<path.Count;k++)
				{
					// Each step migrates to the version of the next step on the path, and the last
					// step migrates to toVersion, for example path 1.0 then 1.5 with toVersion 2.0
					// runs 1.0 to 1.5 and then 1.5 to 2.0.
					source = ((PreviousPersistable) path[k]).
						Migrate(source,k<path.Count-1?((PreviousPersistable)path[k+1]).Version:toVersion);
				}
				return source;
			}
			// Null means no path and lets Migrator try the next persistable.
			return null;
		}
		/// <summary>
		/// Finds the migration path between fromVersion and toVersion. The
		/// returned ArrayList contains elements of
		/// <see cref="PreviousPersistable"/> in the order in which the migration
		/// needs to occur.
		/// </summary>
		/// <param name="fromVersion">Version we're migrating from.</param>
		/// <param name="toVersion">Version we're migrating to.</param>
		/// <param name="existingPath">Migration path to continue with.</param>
		/// <returns>The ArrayList or null if no path found.</returns>
		public ArrayList BuildMigrationPath(string fromVersion, string toVersion,
			ArrayList existingPath)
		{
			PreviousPersistable candidate = null;
			bool migratorFound = false;
			ArrayList returnPath = null;

			// Only the first previous version with a matching version string is used as the start
			// point.
			foreach(PreviousPersistable p in previous)
			{
				if(p.Version == fromVersion)
				{
					if(existingPath == null)
					{
						existingPath = new ArrayList();
					}

					// Are we in a cyclic situation? If so, break out.
					if(existingPath.Contains(p))
					{
						break;
					}
					existingPath.Add(p);
					candidate = p;
					break;
				}
			}
			// got the start point, see if it can go where we need it to go.
			// A previous version with no migration paths has no versions, so no path leads from it.
			string[] versions = candidate != null ? candidate.GetSupportedVersions() : null;
			if(versions != null)
			{
				// first check to see if the current object can be migrated
				// directly to the requested schema.
				foreach(string w in versions)
				{
					if(w == toVersion)
					{
						migratorFound = true;
						returnPath = existingPath;
						break;
					}
				}
				// if we can't migrate directly, we have to explore the path.
				// we recursively searh until we get something can will migrate
				// from here.
				if(!migratorFound)
				{
					versions = candidate.GetSupportedVersions();
					foreach(string w in versions)
					{
						foreach(PreviousPersistable p in previous)
						{
							if(p.Version == w)
							{
								// Each branch gets its own copy of existingPath, so entries added
								// while exploring one branch do not remain when the next branch is
								// explored.
								ArrayList list = BuildMigrationPath(w,toVersion,new ArrayList(existingPath));
								if(list != null)
								{
									if(returnPath == null)
									{
										returnPath = list;
									}
									else if(returnPath.Count > list.Count)
									{
										returnPath = list;
									}
								}
							}
						}
					}
				}
			}
			return returnPath;
		}
	}
}
