using System;
using System.Collections;
using System.Reflection;

namespace RalnoTo.Common.Persistence.Version
{
	/// <summary>
	/// A simple utility for version persistence and version migration.
	/// </summary>
	internal class VersionUtil
	{
		/// <summary>
		/// Private constructor to prevent instantiation.
		/// </summary>
		private VersionUtil()
		{
		}
		/// <summary>
		/// Takes a <paramref name="member"/> and attempts to retrieve the type
		/// of the member via reflection.
		/// </summary>
		/// <param name="member">The member to get the type of.</param>
		/// <remarks>
		/// <para>
		/// If the specified <paramref name="member"/> is a methodInfo, the returned
		/// value is equal to what
		/// </para>
		/// 
		/// <code lang="C#">
		/// ((System.Reflection.MethodInfo) method).ReturnType
		/// </code>
		/// 
		/// <para>
		/// returns. If it is a fieldInfo, the returned value is
		/// equal to 
		/// </para>
		/// 
		/// <code lang="C#">
		/// ((System.Reflection.FieldInfo) member).FieldType
		/// </code>
		/// 
		/// <para>
		/// If it is a propertyInfo, the returned value is 
		/// equal to
		/// </para>
		/// 
		/// <code lang="C#">
		/// ((System.Reflection.PropertyInfo) member).PropertyType
		/// </code>
		/// 
		/// <para>
		/// If the method can't get the type, the method throws an exception.
		/// </para>
		/// </remarks>
		public static Type GetTypeFromMember(MemberInfo member)
		{
			Type type;
			// Only methods, fields and properties are supported; constructors, events and nested
			// types throw.
			switch(member.MemberType)
			{
				case MemberTypes.Method:
				type  = ((MethodInfo) member).ReturnType;
					break;
				case MemberTypes.Field:
					type = ((FieldInfo) member).FieldType;
					break;
				case MemberTypes.Property:
					type = ((PropertyInfo) member).PropertyType;
					break;
				default:
					throw new PersistenceException("Type cannot be retrieved from given member.");
			}
			return type;
		}
		/// <summary>
		/// A method that extracts all the persistable properties, fields,
		/// and methods that might be overridden.  The reason this method is provided
		/// is to make this process easier when consumers don't implement
		/// all the versioning methods.
		/// </summary>
		/// <param name="persistable">Type to extract fields from.</param>
		/// <returns>A <see cref="MemberInfo"/> array containing the methods/fields/properties.</returns>
		public static MemberInfo[] GetPersistableRoots(Type persistable)
		{
			if(persistable == null)
			{
				throw new NullReferenceException("Persistable type is null.");
			}
			ArrayList list = new ArrayList();
			// Only public instance members are examined, so static and non-public persistable
			// members are never returned.
			MemberInfo[] info = persistable.GetMembers(BindingFlags.Public | BindingFlags.Instance);
			foreach(MemberInfo i in info)
			{
				if(i.MemberType == MemberTypes.Property)
				{
					PropertyInfo info1 = (PropertyInfo) i;
					Type infc = info1.PropertyType;
					// A property whose type is IPersistable itself is not matched, because
					// GetInterfaces on an interface does not include that interface.
					if(info1.CanRead &&
						Array.IndexOf(infc.GetInterfaces(),
						typeof(IPersistable)) >= 0)
					{
						list.Add(i);
					}
				}
				else if(i.MemberType == MemberTypes.Method)
				{
					MethodInfo info1 = (MethodInfo) i;
					// Void methods and methods with parameters are included as long as the return
					// type implements IPersistable.
					if(Array.IndexOf(info1.ReturnType.GetInterfaces(),
						typeof(IPersistable)) >= 0)
					{
						list.Add(i);
					}
				}
				else if(i.MemberType == MemberTypes.Field)
				{
					FieldInfo info1 = (FieldInfo) i;
					if(Array.IndexOf(info1.FieldType.GetInterfaces(),
						typeof(IPersistable)) >= 0)
					{
						list.Add(i);
					}
				}
			}
			if(list.Count > 0)
			{
				return (MemberInfo[]) list.ToArray(typeof(MemberInfo));
			}
			// Null rather than an empty array is returned when nothing matches.
			return null;
		}
	}
}
