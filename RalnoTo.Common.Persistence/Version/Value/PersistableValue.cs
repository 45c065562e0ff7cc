using System;
using RalnoTo.Common.Persistence.Attribute.Xml;

namespace RalnoTo.Common.Persistence.Version.Value
{
	/// <summary>
	/// A version specification for a class. Basically, this
	/// is the class name, assembly name. You then have
	/// its current version and several previous versions
	/// to specify the order in which the object is
	/// upgradable.
	/// </summary>
	[XmlRoot("persistable")]
	internal class PersistableValue
	{
		/// <summary>
		/// The assembly and class name identify the current type; the assembly name is only used
		/// when the class name cannot be resolved on its own.
		/// </summary>
		private string assemblyName;
		private string className;
		private string currentVersion;
		/// <summary>
		/// Each previous-version element becomes one PreviousPersistable whose migrations lead
		/// toward the current version.
		/// </summary>
		private PreviousVersionValue[] previousVersion;
		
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
		/// Property for CurrentVersion.
		/// </summary>
		[XmlAttribute("currentVersion")]
		public string CurrentVersion
		{
			get
			{
				return currentVersion;
			}
			set
			{
				currentVersion = value;
			}
		}
		/// <summary>
		/// Property for PreviousVersion.
		/// </summary>
		[XmlElement("previous-version")]
		public PreviousVersionValue[] PreviousVersion
		{
			get
			{
				return previousVersion;
			}
			set
			{
				previousVersion = value;
			}
		}
	}
}
