using System;
using RalnoTo.Common.Persistence.Attribute.Xml;

namespace RalnoTo.Common.Persistence.Version.Value
{
	/// <summary>
	/// A simple value object container for persistence configuration information.
	/// </summary>
	[XmlRoot("persistence")]
	internal class PersistenceValue : IPersistable
	{
		/// <summary>
		/// This value is assigned in the constructor and overwritten by any version read from the
		/// configuration.
		/// </summary>
		private const string VERSION = "1.0";
		private string version;
		/// <summary>
		/// Serialized as repeated persistable elements directly under the root rather than inside a
		/// wrapper element.
		/// </summary>
		private PersistableValue[] persistable;
		
		/// <summary>
		/// Property for Persistable.
		/// </summary>
		[XmlElement("persistable")]
		public PersistableValue[] Persistable
		{
			get
			{
				return persistable;
			}
			set
			{
				persistable = value;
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
		/// Default constructor for the class.
		/// </summary>
		public PersistenceValue()
		{
			version = VERSION;
		}
	}
}
