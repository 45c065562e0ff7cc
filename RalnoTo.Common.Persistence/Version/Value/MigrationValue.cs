using System;
using RalnoTo.Common.Persistence.Attribute.Xml;

namespace RalnoTo.Common.Persistence.Version.Value
{
	/// <summary>
	/// Describes a migratation "jump" between version to another version. In
	/// version 1.0.0 and 1.5.0, maybe the migration was a subtraction of a
	/// variable, in 2.0.39 and 2.0.41 maybe there is an addition of a variable,
	/// whatever.
	/// </summary>
	[XmlRoot("migration")]
	internal class MigrationValue
	{
		/// <summary>
		/// All four values come from XML attributes and are resolved to a static migration method
		/// when the configuration is loaded.
		/// </summary>
		private string destinationVersion;
		private string assemblyName;
		private string className;
		private string methodName;
		/// <summary>
		/// Property for DestinationVersion.
		/// </summary>
		[XmlAttribute("destinationVersion")]
		public string DestinationVersion
		{
			get
			{
				return destinationVersion;
			}
			set
			{
				destinationVersion = value;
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
		/// Property for MethodName.
		/// </summary>
		[XmlAttribute("methodName")]
		public string MethodName
		{
			get
			{
				return methodName;
			}
			set
			{
				methodName = value;
			}
		}
	}
}
