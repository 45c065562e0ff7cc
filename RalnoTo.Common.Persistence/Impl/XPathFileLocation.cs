using System;
using System.Text;

namespace RalnoTo.Common.Persistence.Impl
{
	/// <summary>
	/// <para>Defines a location within an xml file that is specified by an XPath string.
	/// This allows storage within the same file.</para>
	/// 
	/// <para>This XPath support does not support mutliple attribute-value pair
	/// matching.  For example: <c>/foo/bar[@att1="cat" and @att2="dog"]</c>
	/// would cause a <c>PersistenceException</c> to be thrown when
	/// <see cref="XmlPersister"/> attempts to read in the serialization data.</para>
	/// </summary>
	internal class XPathFileLocation : FileLocation
	{
		private string xpath;

		/// <summary>
		/// Creates a new <c>XPathLocation</c> from the given filename and XPath String.
		/// if <c>XPath</c> is null, the root node is used.
		/// </summary>
		/// <param name="filename">The real name of the file to save the serialized data in</param>
		/// <param name="xpath">The XPath String to save the serialized data in the file</param>
		public XPathFileLocation( string filename, string xpath ) : base( filename )
		{
			this.xpath = xpath;
		}

		/// <summary>
		/// Returns the XPath attribute of this location.
		/// This attribute specifies the location within
		/// the data file to save the serialization data.
		/// </summary>
		/// <returns></returns>
		public string XPath
		{
			get => this.xpath;
		}

		/// <summary>
		/// Lists only XML, since this location has meaning only for the XML persister.
		/// </summary>
		private static readonly EPersistenceMechanism[] supportedMechanisms = new EPersistenceMechanism[] { EPersistenceMechanism.XML };

		public override string ToString()
		{
			return new StringBuilder().Append( this.GetType().FullName ).Append( "[Filename=" ).Append( this.Filename ).Append( "]" )
				.Append( "[XPath=" ).Append( this.XPath ).Append( "]" )
				.ToString();
		}
	}
}
