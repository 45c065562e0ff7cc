using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using File=System.IO.File;
using RalnoTo.Common.Persistence.Impl.Xml;

namespace RalnoTo.Common.Persistence.Impl
{
	/// <summary>
	/// Reads and writes XML serialization of <see cref="IPersistable"/> objects using the
	/// Xml mechanism based on <see cref="XmlPersistenceSerializer"/>.
	/// </summary>
	internal class XmlPersister : IPersister
	{
		/// <summary>
		/// Raised by Read when the stored version differs from the type's version and migration is
		/// allowed; with no subscriber the mismatch is ignored and deserialization proceeds.
		/// </summary>
		public event PersisterVersionDifferenceEventHandler OnPersisterVersionDifferenceHandler;
		private SymmetricAlgorithm symmetricAlgorithm;
		private HashAlgorithm hashAlgorithm;

		public XmlPersister()
		{
		}

		/// <summary>
		/// Both algorithms are handed to every serializer this persister creates; the parameterless
		/// constructor leaves them null.
		/// </summary>
		public XmlPersister( SymmetricAlgorithm symmetricAlgorithm, HashAlgorithm hashAlgorithm )
		{
			this.symmetricAlgorithm = symmetricAlgorithm;
			this.hashAlgorithm = hashAlgorithm;
		}

		public IPersistable Read( ILocation location, Type type )
		{
			return this.Read( location, type, true );
		}

		/// <summary>
		/// The type must implement IPersistable and have a public parameterless constructor, since
		/// an instance is created only to learn its current Version.
		/// </summary>
		public IPersistable Read( ILocation location, Type type, bool migrateVersion )
		{
			if ( !typeof( IPersistable ).IsAssignableFrom( type ) )
			{
				throw new PersistenceException( "Type is not the base of a persistable tree." );
			}

			object obj = null;
			string serialVersion = null;

			XmlElement element = this.GetSerialElement( location );

			if ( element == null )
			{
				throw new PersistenceException( "Could not find the requested element at location." );
			}

			IPersistable realPersistable = (IPersistable) Activator.CreateInstance( type );

			// Only the first attribute named exactly "version" on the located element counts; the
			// comparison is ordinal and case-sensitive.
			foreach ( XmlAttribute attribute in element.Attributes )
			{
				if ( attribute.Name.CompareTo( "version" ) == 0 )
				{
					serialVersion = attribute.Value;
					break;
				}
			}

			if ( serialVersion == null )
			{
				throw new PersistenceException( "No version is available in the XML document." );
			}

			// Versions are compared as strings, so "1.0" and "1.00" count as different.
			// An encrypted element carries its wrapper's version; the serializer checks the real one once decrypted.
			if ( realPersistable.Version.CompareTo( serialVersion ) != 0 && type.GetCustomAttributes( typeof( Attribute.EncryptedAttribute ), true ).Length == 0 )
			{
				// Not equal, try to migrate
				if ( !migrateVersion )
				{
					throw new PersistenceException( "Version difference encountered while migration was disabled." );
				}

				// The event fires before deserialization, so handlers see the versions but not the
				// object.
				PersisterVersionDifferenceEventArgs args = new PersisterVersionDifferenceEventArgs( serialVersion, realPersistable.Version );
				if ( this.OnPersisterVersionDifferenceHandler != null )
				{
					this.OnPersisterVersionDifferenceHandler( this, args );
				}
			}

			XmlPersistenceSerializer serializer = new XmlPersistenceSerializer( symmetricAlgorithm, hashAlgorithm );
			obj = serializer.Deserialize( new XmlNodeReader( element ), type );

			return (IPersistable) obj;
		}

		public IPersistable Read( ILocation location, IPersistable persistable )
		{
			return this.Read( location, persistable, true );
		}

		/// <summary>
		/// Only the runtime type of the instance is used; the returned object is a new instance and
		/// the argument is left untouched.
		/// </summary>
		public IPersistable Read( ILocation location, IPersistable persistable, bool migrateVersion )
		{
			if ( persistable == null )
			{
				throw new NullReferenceException( "Persistable instance cannot be null." );
			}

			return this.Read( location, persistable.GetType(), migrateVersion );
		}

		public void Write( IPersistable persistable, ILocation location )
		{
			// The whole existing document is loaded first so that writing to a shared file keeps
			// every other element in it.
			XmlDocument document = this.GetDocumentNode( location );

			// Write serialized data as a string:
			StringWriter stringWriter = new StringWriter();
			// Serializing to text and reparsing gives a standalone element that can be imported
			// into the target document.
			XmlWriter xmlWriter = new XmlTextWriter( stringWriter );
			XmlPersistenceSerializer serializer = new XmlPersistenceSerializer( symmetricAlgorithm, hashAlgorithm );
			serializer.Serialize( xmlWriter, persistable );

			// Create a new XmlDocument, load it with the serialzied xml:
			XmlDocument serialDocument = new XmlDocument();
			serialDocument.LoadXml( stringWriter.ToString() );

			// This line is so the added element will be the same as the existing elements in the document
			XmlNode serialElement = document.ImportNode( serialDocument.DocumentElement, true );

			// An element already at the location is replaced in place, so repeated writes never
			// pile up duplicates.
			XmlElement oldSerialElement = this.GetSerialElement( location, document );
			if ( oldSerialElement != null )
			{
				oldSerialElement.ParentNode.ReplaceChild( serialElement, oldSerialElement );
			}
			else
			{
				// With no existing element, missing parent elements along the XPath are created;
				// for a plain location the document itself is the parent, which fails if it
				// already has a root element.
				XmlNode parentNode = this.CreateSerialParent( document, location );
				parentNode.AppendChild( serialElement );
			}

			// For a FileLocation the file is rewritten from scratch with the merged document.
			XmlWriter writer = this.GetXmlWriter( location );
			document.WriteTo( writer );
			writer.Close();
		}

		/// <summary>
		/// Returns a <tt>XMLWriter</tt> for the given <tt>Location</tt>.
		/// Throws a <tt>Persistence</tt> exception if <tt>location</tt> is not a <tt>FileLocation</tt>
		/// or is unsupported by this Persister.
		/// </summary>
		/// <param name="location"> </param>
		/// <returns></returns>
		private XmlWriter GetXmlWriter( ILocation location )
		{
			if ( location is FileLocation )
			{
				// File and stream output is UTF-8 without a byte order mark; text output uses the
				// writer's own encoding.
				return new XmlTextWriter( ( (FileLocation) location ).Filename, new UTF8Encoding() );
			}

			if ( location is StreamLocation )
			{
				Stream stream = ( (StreamLocation) location ).Stream;
				if ( stream.CanSeek && stream.CanWrite )
				{
					stream.SetLength( stream.Position );
				}
				return new XmlTextWriter( stream, new UTF8Encoding() );
			}

			if ( location is TextLocation )
			{
				return new XmlTextWriter( ( (TextLocation) location ).Writer );
			}

			throw new PersistenceException( "Location not supported by XmlPersister." );
		}

		/// <summary>
		/// Returns an <tt>XmlDocument</tt> of the document contained at the given <tt>ILocation</tt>.
		/// If the location contains no existing document element, a new one is created and returned.
		/// Throws a <tt>Persistence</tt> exception if <tt>Location</tt> is not a valid <tt>FileLocation</tt>
		/// or is unsupported by this Persister.
		/// </summary>
		/// <param name="location"></param>
		/// <returns></returns>
		private XmlDocument GetDocumentNode( ILocation location )
		{
			XmlDocument document = new XmlDocument();

			if ( location is FileLocation )
			{
				string filename = ( (FileLocation) location ).Filename;
				// A location that does not exist yields an empty document rather than an error, so
				// a first Write can create the file.
				if ( location.Exists() )
				{
					try
					{
						document.Load( filename );
					}
					catch ( XmlException e )
					{
						throw new PersistenceException( "Error loading XML document from location: " + location.ToString(), e );
					}
				}
			}
			else if ( location is StreamLocation )
			{
				Stream stream = ( (StreamLocation) location ).Stream;
				if ( location.Exists() )
				{
					try
					{
						// For a stream location the same stream is read here and written later, so
						// its position after loading decides where the output lands.
						long start = stream.CanSeek ? stream.Position : 0;
						document.Load( stream );
						if ( stream.CanSeek )
						{
							stream.Position = start;
						}
					}
					catch ( XmlException e )
					{
						throw new PersistenceException( "Error loading XML document from location: " + location.ToString(), e );
					}
				}
			}
			else if ( location is TextLocation )
			{
				TextReader reader = ( (TextLocation) location ).Reader;
				if ( location.Exists() )
				{
					try
					{
						document.Load( reader );
					}
					catch ( XmlException e )
					{
						throw new PersistenceException( "Error loading XML document from location: " + location.ToString(), e );
					}
				}
			}
			else
			{
				throw new PersistenceException( "Location not supported by XmlPersister." );
			}
			return document;
		}

		/// <summary>
		/// An internal convenience method that returns an <tt>Element</tt> for the given <tt>Location</tt>
		/// and document (<tt>Document</tt>) provided. If the document contains no element
		/// or the location does not contain an element, then a null element is returned.
		/// </summary>
		/// <param name="location">The location to get the element of</param>
		/// <param name="document">The document in which location is a part of</param>
		/// <returns></returns>
		private XmlElement GetSerialElement( ILocation location, XmlDocument document )
		{
			if ( location != null )
			{
				// An XPathFileLocation with a null XPath falls through to the plain-file branch
				// and uses the document element.
				if ( location is XPathFileLocation &&
					( (XPathFileLocation) location ).XPath != null )
				{
					XmlNodeList nodes;
					try
					{
						nodes = document.SelectNodes( ( (XPathFileLocation) location ).XPath );
					}
					catch ( System.Xml.XPath.XPathException e )
					{
						throw new PersistenceException( "Malformed XPath.", e );
					}

					// The path must pick out exactly one node; zero means "not written yet" and
					// lets Write create it.
					if ( nodes.Count > 1 )
					{
						throw new PersistenceException( "XPath location resolves to more than one node." );
					}
					else if ( nodes.Count == 0 )
					{
						return null;
					}
					else if ( nodes[0].NodeType == XmlNodeType.Element )
					{
						return (XmlElement) nodes[0];
					}
					else if ( nodes[0].NodeType == XmlNodeType.Document )
					{
						return ( (XmlDocument) nodes[0] ).DocumentElement;
					}
					else
					{
						throw new PersistenceException( "XPath location resolves to a location that is not an element." );
					}
				}
				else if ( location is FileLocation ||
					location is StreamLocation ||
					location is TextLocation )
				{
					return document.DocumentElement;
				}
				else
				{
					throw new PersistenceException( "Location not supported by XmlPersister." );
				}
			}
			else
			{
				throw new PersistenceException( "Location is null." );
			}
		}

		private XmlElement GetSerialElement( ILocation location )
		{
			if ( location != null )
			{
				// Checked here because GetDocumentNode must know how to load the location before
				// any element lookup.
				if ( location is FileLocation ||
					location is StreamLocation ||
					location is TextLocation )
				{
					XmlDocument document = this.GetDocumentNode( location );
					return this.GetSerialElement( location, document );
				}
				else
				{
					throw new PersistenceException( "Location: " + location.GetType().Name + " not supported by XmlPersister." );
				}
			}
			else
			{
				throw new PersistenceException( "Location is null." );
			}
		}

		private XmlNode CreateSerialParent( XmlDocument document, ILocation location )
		{
			if ( location is XPathFileLocation )
			{
				// It is an XPath location
				string xpath = ( (XPathFileLocation) location ).XPath;
				// An empty XPath or "/" means the serialized element becomes the document's root.
				if ( xpath == null || xpath.Length == 0 || xpath.CompareTo( "/" ) == 0 )
				{
					return document; // The document is the true parent
				}
				else
				{
					// The XPath specifies a location in the Document
					return XPathParser.AddParentToDocument( document, xpath );
				}
			}
			else if ( location is FileLocation ||
				location is StreamLocation ||
				location is TextLocation )
			{
				return document;
			}
			else
			{
				throw new PersistenceException( "Location not supported by XmlPersister." );
			}
		}
	}
}
