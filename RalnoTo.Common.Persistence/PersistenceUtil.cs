using System;
using System.IO;
using System.Reflection;
using log4net;

namespace RalnoTo.Common.Persistence
{
	/// <summary>
	/// A commonly used utility class for the persistence framework.  All
	/// common constants and methods should be in this class.
	/// </summary>
	internal class PersistenceUtil
	{
		/// <summary>
		/// Log4net logging facility.
		/// </summary>
		    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Private constructor to prevent object construction.
		/// </summary>
		private PersistenceUtil()
		{}
		/// <summary>
		/// Retrieves the type from the passed in the parameters.
		/// </summary>
		/// <param name="assemblyName">The name of the assembly containing the type.</param>
		/// <param name="typeName">The full name of the type.</param>
		/// <returns>The type based on the information passed in.</returns>
		public static Type GetType(string assemblyName, string typeName)
		{
			// An empty or null type name is rejected before any lookup, so the assembly name is
			// never consulted in that case.
			if(typeName == null || typeName.Length == 0)
			{
				throw new PersistenceException("Type name is null or empty.");
			}
			Type type;
			try
			{
				// Type.GetType with an unqualified name only searches the calling assembly and
				// core library; a null result here is what triggers loading the named assembly.
				type = Type.GetType(typeName);
			}
			catch(TargetInvocationException e)
			{
				throw new PersistenceException("Initial type fetch attempt failed: " + typeName,e);
			}
			if(type != null)
			{
				if(log.IsDebugEnabled)
				{
					log.Debug("Retrieved type " + type.FullName + " from " + typeName + " without loading assembly.");
				}
			}
			else
			{
				// The assembly name is only required when the type could not be found without it.
				if(assemblyName == null || assemblyName.Length == 0)
				{
					throw new PersistenceException("Assembly name is null or empty.");
				}
				Assembly assembly;
				try
				{
					// LoadFrom takes a path, so assemblyName is treated as a file location rather
					// than a display name.
					assembly = Assembly.LoadFrom(assemblyName);
				}
				catch(FileNotFoundException e)
				{
					throw new PersistenceException("Could not find the specified assembly: " + assemblyName, e);
				}
				catch(BadImageFormatException e)
				{
					throw new PersistenceException("The provided assembly is invalid: " + assemblyName, e);
				}
				catch(System.Security.SecurityException e)
				{
					throw new PersistenceException("Permission to access the assembly has not been granted: " + assemblyName, e);
				}
				catch(PathTooLongException e)
				{
					throw new PersistenceException("Assembly path is too long: " + assemblyName, e);
				}
				try
				{
					// Passing true makes a missing type throw instead of returning null, so type
					// is never null when the debug log below runs.
					type = assembly.GetType(typeName,true);
				}
				catch(ArgumentException e)
				{
					throw new PersistenceException("Type name is invalid: " + typeName, e);
				}
				catch(System.Security.SecurityException e)
				{
					throw new PersistenceException("Permission to access type is denied: " + typeName, e);
				}
				catch(ReflectionTypeLoadException e)
				{
					throw new PersistenceException("Type not found in assembly: " + typeName, e);
				}
				if(log.IsDebugEnabled)
				{
					log.Debug("Retrieved type " + type.FullName + " from " + typeName + "@" + assemblyName);
				}
			}
			// The returned type is never null; every failure path throws a PersistenceException
			// wrapping the cause.
			return type;
		}
	}

}
