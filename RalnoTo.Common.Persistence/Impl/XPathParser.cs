using System;
using System.Collections;
using System.Xml;

namespace RalnoTo.Common.Persistence.Impl
{
	/// <summary>
	/// Internally parses XPaths, and creates XmlElements.
	/// 
	/// <p>To do multiple-attribute-value matching in the creation of
	/// XmlElements from XPaths, just put each attribute-value pair
	/// onto the attribute-value pair list separated by " and ".
	/// For example:
	/// createElement( xmlDocument, "element[@att1=\"value\" and @att2=\"value\"]" );
	/// would create an xml element single level of xml document that looks like &lt;element att1="value" att2="value" />.
	/// Although the XPathParser is capable of mutli-attribute-value pair matching, the
	/// XPathFileLocation class is not.  Thus, the multiple attribute-value pair matching
	/// XPaths cannot be used to specify document locations for serialization output.</p>
	/// </summary>
	internal class XPathParser
	{
		private const string ATTRIBUTE_SEPARATOR = " and ";

		private XPathParser()
		{
		}

		private static string GetAttributeName( string attribute )
		{
			// 1 is the size of the '@' symbol.
			return attribute.Substring( attribute.IndexOf( "@" ) + 1, attribute.IndexOf( "=" ) - 1 );
		}

		private static string GetAttributeValue( string attribute )
		{
			// Takes everything between the first and last double quote, so values must be
			// double-quoted.
			return attribute.Substring( attribute.IndexOf( "\"" ) + 1, attribute.LastIndexOf( "\"" ) - attribute.IndexOf( "\"" ) - 1 );
		}

		/// <summary>
		/// Gets the last attribute from a list of attributes.
		/// It assumes that the attributes are separated by
		/// " and ".
		/// </summary>
		/// <param name="attributes"></param>
		/// <returns></returns>
		private static string GetLastAttribute( string attributes )
		{
			// The pairs are taken from the end, so "a and b and c" yields c, then b, then a.
			return attributes.Substring( attributes.LastIndexOf( ATTRIBUTE_SEPARATOR ) + ATTRIBUTE_SEPARATOR.Length );
		}

		/// <summary>
		/// Trims the last attribut from a list of attributes.
		/// It assumes that the attributes are separated by
		/// " and ".
		/// </summary>
		/// <param name="attributes"></param>
		/// <returns></returns>
		private static string TrimLastAttribute( string attributes )
		{
			return attributes.Substring( 0, attributes.LastIndexOf( ATTRIBUTE_SEPARATOR ) );
		}

		/// <summary>
		/// Gets the last XPath piece from the XPath.
		/// </summary>
		/// <param name="xpath"></param>
		/// <returns></returns>
		private static string GetLastXPathPiece( string xpath )
		{
			return xpath.Substring( xpath.LastIndexOf( "/" ) + 1 );
		}

		/// <summary>
		/// Removes the last XPath piece from the XPath.
		/// 
		/// <p>Note:  This method returns "/" if passed an XPath of
		/// "/elementName".  So, you must test for the single forward slash
		/// to determine if a check against the document level is enough.</p>
		/// </summary>
		/// <param name="xpath"></param>
		/// <returns></returns>
		private static string TrimLastXPathPiece( string xpath )
		{
			// "/root/child" trims to "/root"; "/root" trims to "" and is turned into "/" so the
			// document node can be selected.
			string chomped = xpath.Substring( 0, xpath.LastIndexOf( "/" ) );

			if ( chomped.Length == 0 )
			{
				chomped = "/"; // Document element applies
			}

			return chomped;
		}

		/// <summary>
		/// Adds the xpathPiece to the supplied document.  The piece is a singe node in the
		/// chain, not an XPath.  For example, xpathPiece = "element[@att1=\"value\"]" is
		/// the correct format.
		/// </summary>
		/// <param name="document"></param>
		/// <param name="xpathPiece"></param>
		/// <returns></returns>
		public static XmlElement CreateElement( XmlDocument document, string xpathPiece )
		{
			string attributes, element;

			// Parse out attributes and element
			if ( xpathPiece.IndexOf( "[" ) != -1 )
			{
				// Only the first bracketed predicate is read; anything after the first "]" is
				// ignored.
				attributes = xpathPiece.Substring( xpathPiece.IndexOf( "[" ) + 1, xpathPiece.IndexOf( "]" ) - xpathPiece.IndexOf( "[" ) - 1 );
				element = xpathPiece.Substring( 0, xpathPiece.IndexOf( "[" ) );
			}
			else
			{
				attributes = null;
				element = xpathPiece;
			}

			// Add element to document
			// Also, supports multiple attribute matching
			XmlElement actual = document.CreateElement( element );
			if ( attributes != null )
			{
				String eatenAttributes = attributes;
				Queue attributeQueue = new Queue();
				while ( eatenAttributes.IndexOf( ATTRIBUTE_SEPARATOR ) != -1 )
				{
					attributeQueue.Enqueue( GetLastAttribute( eatenAttributes ) );
					eatenAttributes = TrimLastAttribute( eatenAttributes );
				}
				// The remaining leftmost pair is added last, after all the pairs split off on "
				// and ".
				attributeQueue.Enqueue( eatenAttributes );

				while ( attributeQueue.Count > 0 )
				{
					actual.SetAttribute( GetAttributeName( (string) attributeQueue.Peek() ), GetAttributeValue( (string) attributeQueue.Dequeue() ) );
				}
			}
			return actual;
		}

		public static XmlNode AddXPathToDocument( XmlDocument document, string xpath )
		{
			Stack xpathStack = new Stack();
			XmlNode target = null;

			// Pop the hierarchy stack until we find a piece that matches (or not).
			string chomping = xpath;
			// Walks up the path until a prefix matches, pushing the unmatched steps so they are
			// created top-down; this relies on some prefix, at worst "/", matching.
			while ( document.SelectNodes( chomping ).Count == 0 )
			{
				xpathStack.Push( GetLastXPathPiece( chomping ) );
				chomping = TrimLastXPathPiece( chomping );
			}

			// Add elements
			if ( xpathStack.Count > 0 )
			{
				XmlNodeList nodes = document.SelectNodes( chomping );
				// Besides several matches, this also rejects a prefix that selects nothing.
				if ( nodes.Count != 1 )
				{
					throw new PersistenceException( "XPath segment \"" + chomping + "\" resolves to more than one node." );
				}
				else if ( nodes[0].NodeType != XmlNodeType.Document && nodes[0].NodeType != XmlNodeType.Element )
				{
					throw new PersistenceException( "XPath segment \"" + chomping + "\" does not resolve to a suitable node type." );
				}

				XmlNode parent = nodes[0];
				XmlNode node = parent;

				while ( xpathStack.Count > 0 )
				{
					// Appending a new element directly under the document node would create a
					// second root element, so it is refused once the document has one.
					if ( node.NodeType == XmlNodeType.Document && ( (XmlDocument) node ).DocumentElement != null )
					{
						throw new PersistenceException( "XPath document element does not match existing document element." +
							"  Documents can only have one document (base) element." );
					}

					node.AppendChild( CreateElement( document, (string) xpathStack.Pop() ) );
					// Each newly created element becomes the parent of the next step from the
					// stack.
					node = node.LastChild;
				}
			}

			// Fetch/Verify the target node
			target = document.SelectSingleNode( xpath );

			if ( target == null )
			{
				throw new PersistenceException( "XPath does not re-resolve to created elements." );
			}
			else if ( target.NodeType != XmlNodeType.Element && target.NodeType != XmlNodeType.Document )
			{
				throw new PersistenceException( "Resulting node is not of the appropriate type." );
			}

			return target;
		}

		/// <summary>
		/// The path's last step names the serialized element itself, so only its parents are
		/// created here; "/a/b" ensures "/a" exists.
		/// </summary>
		public static XmlNode AddParentToDocument( XmlDocument document, string xpath )
		{
			// xpath is ensured to have a parent, set by the XmlPersister
			return AddXPathToDocument( document, TrimLastXPathPiece( xpath ) );
		}
	}
}
