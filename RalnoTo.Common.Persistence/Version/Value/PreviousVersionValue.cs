using System;
using RalnoTo.Common.Persistence.Attribute.Xml;

namespace RalnoTo.Common.Persistence.Version.Value
{
	/// <summary>
	/// A description of a previous stage of an object.  The object is
	/// identified by its fully qualified classname.  The version of the
	/// object is identifiable.  Additionally, the all the various paths
	/// the object can follow on the way to migration are also described.
	/// </summary>
	[XmlRoot("previous-version")]
	internal class PreviousVersionValue
	{
		/// <summary>
		/// The version number is matched exactly against an object's Version when searching for a
		/// migration path.
		/// </summary>
		private string versionNumber;
		private string assemblyName;
		private string className;
		/// <summary>
		/// Serialized as repeated migration elements; none present leaves this null, which
		/// LoadMigrator's foreach does not guard against.
		/// </summary>
		private MigrationValue[] migration;
		/// <summary>
		/// Property for VersionNumber.
		/// </summary>
		[XmlAttribute("versionNumber")]
		public string VersionNumber
		{
			get
			{
				return versionNumber;
			}
			set
			{
				versionNumber = value;
			}
		}
		/// <summary>
		/// Property for AssemblyName.
		/// </summary>
		[XmlAttribute("assemblyName")]
		public string AssemblyName
		{
			get
			{
				return assemblyName;
			}
			set
			{
				assemblyName = value;
			}
		}
		/// <summary>
		/// Property for ClassName.
		/// </summary>
		[XmlAttribute("className")]
		public string ClassName
		{
			get
			{
				return className;
			}
			set
			{
				className = value;
			}
		}
		/// <summary>
		/// Property for Migration.
		/// </summary>
		[XmlElement("migration")]
		public MigrationValue[] Migration
		{
			get
			{
				return migration;
			}
			set
			{
				migration = value;
			}
		}
	}
}
