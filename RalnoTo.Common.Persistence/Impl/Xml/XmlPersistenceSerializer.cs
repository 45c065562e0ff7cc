/*
 * Converts objects to XML and back by reflecting over their public fields and properties, steered
 * by XML mapping attributes found on each member or on same-named members of the interfaces its
 * declaring type implements. Serialize writes a root element and recurses through
 * SerializeElement, which picks a writer for simple values, enums, arrays, lists, dictionaries or
 * nested objects; Deserialize mirrors this with DeserializeElement dispatching on the declared or
 * recorded type. When a value's runtime type cannot be inferred from its member, a persistableType
 * attribute records it, either as a simple type name or as class@assembly file. Types carrying
 * EncryptedAttribute are stored as an encrypted, optionally hashed envelope, and IPersistable
 * types carry a version that is migrated to the current one on load. The encrypting and decrypting
 * flags are instance state toggled during a call, so concurrent calls on one instance would see
 * each other's flags.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using RalnoTo.Common.Persistence.Attribute.Xml;
using RalnoTo.Common.Persistence.Version;
using XmlAttributeAttribute = RalnoTo.Common.Persistence.Attribute.Xml.XmlAttributeAttribute;
using XmlElementAttribute = RalnoTo.Common.Persistence.Attribute.Xml.XmlElementAttribute;
using EncryptedAttribute=RalnoTo.Common.Persistence.Attribute.EncryptedAttribute;
using log4net;

namespace RalnoTo.Common.Persistence.Impl.Xml {
	/// <summary>
	/// Provides utility methods for serializing and deserializing objects to and from XML.
	/// </summary>
	internal class XmlPersistenceSerializer
	{
		/// <summary>
		/// Used only when writing DateTime values: seven fractional digits (one tick) and no time
		/// zone suffix, formatted with the invariant culture so separators and digits do not depend
		/// on the machine.
		/// </summary>
		private const string DATE_FORMAT = "yyyy-MM-ddTHH:mm:ss.fffffff";
		private const string VERSION_ATTRIBUTE = "version";
		/// <summary>
		/// Names the concrete type when it differs from what the member declares; written wherever
		/// includeType is true and read back by GetTypeFromAttribute.
		/// </summary>
		private const string TYPE_ATTRIBUTE = "persistableType";
		/// <summary>
		/// Each dictionary entry is an element of this name wrapping one key child and one value
		/// child; list items without an alias share the same name.
		/// </summary>
		private const string DICTIONARY_ITEM = "item";
		private const string DICTIONARY_KEY = "key";
		private const string DICTIONARY_VALUE = "value";
		private const string LIST_ITEM = "item";
		/// <summary>
		/// "G" writes the enum's name, or comma-separated names for a flags combination, which
		/// Enum.Parse reads back.
		/// </summary>
		private const string ENUM_FORMAT = "G";
		private static readonly ILog log=LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Maps each supported primitive-like type to the name used in persistableType attributes;
		/// lookups in both directions go through this one table.
		/// </summary>
		private static readonly Hashtable simpleTypes;

		/// <summary>
		/// Null when built with the parameterless constructor; encrypted types are then skipped
		/// with a warning on both write and read.
		/// </summary>
		private SymmetricAlgorithm symmetricAlgorithm;
		/// <summary>
		/// Only used when a type's EncryptedAttribute asks for a hash.
		/// </summary>
		private HashAlgorithm hashAlgorithm;
		/// <summary>
		/// Set while the plaintext of an encrypted value is being written, so the nested
		/// SerializeComplexElement writes fields instead of starting another envelope.
		/// </summary>
		private bool encrypting;
		/// <summary>
		/// Set while the decrypted XML is being read, so the nested DeserializeComplexElement reads
		/// fields instead of treating the content as another envelope.
		/// </summary>
		private bool decrypting;



		/// <summary>
		/// Names follow XML Schema: "byte" is the signed SByte and "unsignedByte" is Byte. Types
		/// and names must stay one-to-one, since GetSimpleType(string) returns the first type whose
		/// name matches.
		/// </summary>
		static XmlPersistenceSerializer() {
			simpleTypes=new Hashtable();
			simpleTypes.Add(typeof(Boolean),"boolean");
			simpleTypes.Add(typeof(Byte),"unsignedByte");
			simpleTypes.Add(typeof(Char),"char");
			simpleTypes.Add(typeof(DateTime),"dateTime");
			simpleTypes.Add(typeof(Decimal),"decimal");
			simpleTypes.Add(typeof(Double),"double");
			simpleTypes.Add(typeof(Guid),"guid");
			simpleTypes.Add(typeof(Int16),"short");
			simpleTypes.Add(typeof(Int32),"int");
			simpleTypes.Add(typeof(Int64),"long");
			simpleTypes.Add(typeof(SByte),"byte");
			simpleTypes.Add(typeof(Single),"float");
			simpleTypes.Add(typeof(String),"string");
			simpleTypes.Add(typeof(TimeSpan),"timespan");
			simpleTypes.Add(typeof(UInt16),"unsignedShort");
			simpleTypes.Add(typeof(UInt32),"unsignedInt");
			simpleTypes.Add(typeof(UInt64),"unsignedLong");
		}

		/// <summary>
		/// Returns null for a type not in the table.
		/// </summary>
		private static string GetSimpleType(Type type) {
			return (string)simpleTypes[type];
		}

		/// <summary>
		/// Reverse lookup by scanning every entry; returns null when no entry has this name, so
		/// callers test IsSimpleType first.
		/// </summary>
		private static Type GetSimpleType(string simpleType) {
			IDictionaryEnumerator enumerator=simpleTypes.GetEnumerator();
			while (enumerator.MoveNext()) {
				if (((string)enumerator.Value)==simpleType) {
					return (Type)enumerator.Key;
				}
			}
			return null;
		}

		private static bool IsSimpleType(string type) {
			if (simpleTypes.ContainsValue(type)) {
				return true;
			}
			return false;
		}


		private static bool IsSimpleType(Type type) {
			if (simpleTypes.ContainsKey(type)) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Resolves a persistableType value to a type. Simple names map through the table; anything
		/// else must have the form &lt;class&gt;@&lt;assembly&gt;. Whatever type results must be
		/// assignable to requestedType or this throws, so a file cannot put an unrelated type into
		/// a member.
		/// </summary>
		private static Type GetTypeFromAttribute(string typeName, Type requestedType) {
			Type retrievedType;
			if (IsSimpleType(typeName)) {
				retrievedType=GetSimpleType(typeName);
			} else {
				// A limit of 2 keeps everything after the first '@' as the assembly part; a value
				// with no '@' gives one part and throws below.
				string[] parts=typeName.Split(new char[]{'@'},2);
				if (parts.Length!=2) {
					throw new PersistenceException("Malformed type name: "+typeName+".  Format must be <class>@<assembly>.");
				} else if (parts[1]==null || parts[1].Length==0) {
					throw new PersistenceException("Assembly name not specified in type name: "+typeName);
				} else if (parts[0]==null || parts[0].Length==0) {
					throw new PersistenceException("Type not specified in type name: "+typeName);
				}
				// Only the assembly's file name counts: it is looked for in the program's own folder.
				retrievedType=PersistenceUtil.GetType(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileName(parts[1].Replace('\\', '/'))), parts[0]);
				// Only the core library's types and the program's own are made from what a file names.
				if (retrievedType.Assembly!=typeof(Object).Assembly && !retrievedType.Assembly.Location.StartsWith(AppDomain.CurrentDomain.BaseDirectory, StringComparison.OrdinalIgnoreCase)) {
					throw new PersistenceException("The type attribute ("+retrievedType.FullName+") names a type from outside the program.");
				}
			}
			// Example: requestedType Object accepts any type found; requestedType IList rejects a
			// Hashtable.
			if (!requestedType.IsAssignableFrom(retrievedType)) {
				throw new PersistenceException("The type attribute ("+retrievedType.FullName+") is not compatible with the requested type("+requestedType.FullName+").");
			}
			if (log.IsDebugEnabled) {
				log.Debug("Retrieved "+requestedType.FullName+" from type attribute value "+typeName);
			}
			return retrievedType;
		}

		private static string GetAttributeForType(Type type) {
			if (IsSimpleType(type)) {
				return GetSimpleType(type);
			} else {
				// Index just past the last directory separator; with no separator LastIndexOf
				// gives -1 and idx becomes 0. A location ending in a separator, or an empty one as
				// for an assembly loaded from bytes, makes idx reach the length and throws.
				int idx=type.Assembly.Location.LastIndexOf(System.IO.Path.DirectorySeparatorChar)+1;
				if (idx>=type.Assembly.Location.Length) {
					throw new PersistenceException("Invalid assembly path: "+type.Assembly.Location);
				}
				string assemblyName=((idx>-1)?type.Assembly.Location.Substring(idx):type.Assembly.Location);
				return new StringBuilder(type.FullName).Append('@').Append(assemblyName).ToString();
			}
		}

		/// <summary>
		/// Construct an instance of the XmlPersistenceSerializer.
		/// Objects will not be serialized using encryption or data integrity checks.
		/// </summary>
		public XmlPersistenceSerializer()
		{
			// No algorithms, so encrypted types are skipped; decrypting keeps its default false.
			this.symmetricAlgorithm=null;
			this.hashAlgorithm=null;
			this.encrypting=false;
		}
		/// <summary>
		/// Construct and instance of the XMLPersistenceSerializer.
		/// </summary>
		public XmlPersistenceSerializer(SymmetricAlgorithm symmetricAlgorithm, HashAlgorithm hashAlgorithm) : this() 
		{
			// Either argument may be null: a null symmetric algorithm makes encrypted types be
			// skipped, and the hash algorithm is only used for types whose EncryptedAttribute asks
			// for a hash.
			this.symmetricAlgorithm=symmetricAlgorithm;
			this.hashAlgorithm=hashAlgorithm;
		}

		/// <summary>
		/// Collects every attribute of the current element into a StringDictionary, whose keys
		/// compare case-insensitively, then returns the reader to the element so callers can still
		/// test IsEmptyElement and read its content.
		/// </summary>
		private StringDictionary ReadAttributes(XmlReader reader) {
			if (log.IsDebugEnabled) {
				log.Debug("Reading attributes for: "+reader.Name);
			}
			StringDictionary attributes=new StringDictionary();
			if (reader.NodeType!=XmlNodeType.Element) {
				throw new PersistenceException("Reader location does not match an XML element.");
			}
			if (reader.HasAttributes) {
				while (reader.MoveToNextAttribute()) {
					attributes.Add(reader.Name, reader.Value);
				}
			}
			// Without this the reader would stay on the last attribute node and the element-level
			// checks that follow would fail.
			reader.MoveToElement();
			return attributes;
		}

		/// <summary>
		/// Reads an element holding only text and leaves the reader on the node after its end tag.
		/// Only the first Text node counts; nodes before it are passed over and anything after it
		/// up to the first EndElement is discarded. An empty element, or one with no text node,
		/// returns null.
		/// </summary>
		private string ReadSimpleElement(XmlReader reader) {
			if (reader.NodeType!=XmlNodeType.Element) {
				throw new PersistenceException("Reader must be positioned at an element.");
			}
			string elementName=reader.Name;
			string value=null;
			if (!reader.IsEmptyElement) {
				if (log.IsDebugEnabled) {
					log.Debug("Entering simple data element advancement loop");
				}
				while ((reader.NodeType!=XmlNodeType.Text) && (reader.NodeType!=XmlNodeType.EndElement)) reader.Read();
				if (reader.NodeType==XmlNodeType.Text) {
					value=reader.Value;
				}
				if (log.IsDebugEnabled) {
					log.Debug("Read simple element string of: "+value+" from: "+elementName);
				}
				while (reader.NodeType!=XmlNodeType.EndElement) reader.Read();
			} else {
				if (log.IsDebugEnabled) {
					log.Debug("Simple element was empty: "+elementName);
				}
				value=null;
			}
			// Steps past the end tag, or past the empty element itself, so the caller sees the
			// next sibling.
			reader.Read();
			return value;
		}

		/// <summary>
		/// Reads a run of consecutive sibling elements sharing the first one's name, the way simple
		/// arrays are written. Example: &lt;n&gt;1&lt;/n&gt;&lt;n&gt;2&lt;/n&gt;&lt;m/&gt; returns
		/// {"1","2"} and leaves the reader on &lt;m/&gt;. An empty element in the run contributes
		/// null.
		/// </summary>
		private string[] ReadSimpleElementArray(XmlReader reader) {
			if (reader.NodeType!=XmlNodeType.Element) {
				throw new PersistenceException("Reader must be positioned at an element.");
			}
			string elementName=reader.Name;
			ArrayList values=new ArrayList();
			while ((reader.NodeType==XmlNodeType.Element) && (reader.Name==elementName)) {
				if (log.IsDebugEnabled) {
					log.Debug("Reading simple array element for: "+elementName);
				}
				values.Add(ReadSimpleElement(reader));
				// Skips whitespace and comments between siblings so the name test sees the next
				// element.
				reader.MoveToContent();
			}
			return (string[])values.ToArray(typeof(string));
		}

		/// <summary>
		/// Sets each attribute-mapped member from attributes already read by ReadAttributes; an
		/// attribute absent from the element leaves its member at whatever the constructor set.
		/// Enums parse by name, simple types and simple arrays go through ConvertStringToType
		/// (arrays from a space-separated list), and any other member type marked as an attribute
		/// throws.
		/// </summary>
		private void DeserializeAttributes(StringDictionary attributes, Object instance) {
			MemberInfo[] members = GetAttributeMembers(instance.GetType());
			foreach (MemberInfo member in members) {
				if (log.IsDebugEnabled) {
					log.Debug("Deserializing attribute for member: "+member.Name);
				}
				string propertyName=GetXmlAttributeName(member);
				if (propertyName!=null) {
					if (log.IsDebugEnabled) {
						log.Debug("Deserializing "+propertyName+" with value of: "+attributes[propertyName]);
					}
					if (attributes[propertyName]==null) {
						log.Debug("Attribute not found: "+propertyName);
						continue;
					}
					Type memberType=GetMemberType(member);
					if (memberType.IsEnum) {  	
						this.SetMemberValue(instance,Enum.Parse(memberType,attributes[propertyName]),member);
					} else if (IsSimpleType(memberType) || IsSimpleDataTypeArray(memberType)) {
						this.SetMemberValue(instance, this.ConvertStringToType(attributes[propertyName], GetMemberType(member)), member);
					} else {
						throw new PersistenceException("Type: "+memberType.FullName+" cannot be deserialized from an XML attribute.");
					}
				}
			}
		}

		private Object DeserializeElement(XmlReader reader, Type memberType, MemberInfo elementMember) {
			return DeserializeElement(reader, memberType, elementMember, false);
		}

		/// <summary>
		/// Reads one element into a value of memberType or a more specific type and leaves the
		/// reader after it. For non-array types an alias matching the element name replaces the
		/// declared type, then a persistableType attribute replaces it again, checked against the
		/// type chosen so far. Dispatch then follows a fixed order: simple, enum, simple array,
		/// dictionary, other array, list, object, so a type implementing both IDictionary and IList
		/// is read as a dictionary. Arrays skip the alias and attribute step because the reader
		/// sits on the first item of a run.
		/// </summary>
		private Object DeserializeElement(XmlReader reader, Type memberType, MemberInfo elementMember, bool ignoreMember) {
			if (reader.NodeType!=XmlNodeType.Element) {
				throw new PersistenceException("Reader location does not match an XML element.");
			}
			if (log.IsDebugEnabled) {
				if (memberType!=null) {
					log.Debug("Deserializing element: "+reader.Name+" with member type of: "+memberType.FullName);
				} else {
					log.Debug("Deserializing element: "+reader.Name+" with member type of null.");
				}
			}
			Object value=null;
			if (!memberType.IsArray) {
				if (elementMember!=null) {
					Hashtable aliasTypeTable=GetAliasTypeTable(elementMember);
					if (aliasTypeTable.ContainsKey(reader.Name)) {
						memberType=(Type)aliasTypeTable[reader.Name];
					}
				}
				// ReadAttributes puts the reader back on the element, so the branches below still
				// start at the element.
				StringDictionary aliasElementAttributes=ReadAttributes(reader);
				if (aliasElementAttributes.ContainsKey(TYPE_ATTRIBUTE)) {
					memberType=GetTypeFromAttribute(aliasElementAttributes[TYPE_ATTRIBUTE], memberType);
				}
				if (memberType==null) {
					throw new PersistenceException("Cannot deserialize null type when no type attribute is available.");
				}
			}
			if (log.IsDebugEnabled) {
				log.Debug("Member type for element: "+reader.Name+" is : "+memberType.FullName);
			}
			if (IsSimpleType(memberType)) {
				if (log.IsDebugEnabled) {
					log.Debug("Deserializing simple data type element.");
				}
				string retrievedValue=ReadSimpleElement(reader);
				if (retrievedValue!=null) {
					value=ConvertStringToType(retrievedValue, memberType);
				}
			} else if (memberType.IsEnum) {
				if (log.IsDebugEnabled) {
					log.Debug("Deserializing enum data type element.");
				}
				string retrievedValue=ReadSimpleElement(reader);
				if (retrievedValue!=null) {
					value=Enum.Parse(memberType,retrievedValue);
				}
			} else if (IsSimpleDataTypeArray(memberType)) {
				if (log.IsDebugEnabled) {
					log.Debug("Deserializing simple data type element array.");
				}
				// Consumes the whole run of same-named siblings; each string is converted to the
				// element type, e.g. int[] from <v>4</v><v>5</v> gives {4,5}.
				string[] valueStrings=ReadSimpleElementArray(reader);
				Type elementType=memberType.GetElementType();
				if ((valueStrings!=null) && (valueStrings.Length>0)) {
					Array valueArray=Array.CreateInstance(elementType, valueStrings.Length);
					for (int i=0;i<valueStrings.Length;i++) {
						valueArray.SetValue(ConvertStringToType(valueStrings[i],elementType),i);
					}
					value=valueArray;
				}
			} else if ((memberType.GetInterface("IDictionary")!=null) || (memberType.Equals(typeof(IDictionary)))) {
				if (log.IsDebugEnabled) {
					log.Debug("Deserializing dictionary.");
				}
				value=DeserializeDictionary(reader, memberType, elementMember);
			} else if (memberType.IsArray) {
				if (log.IsDebugEnabled) {
					log.Debug("Deserializing complex element array.");
				}
				// Object arrays are written as repeated siblings with no wrapper, so this consumes
				// every consecutive sibling with an expected name.
				value=DeserializeComplexElementArray(reader, memberType.GetElementType(), elementMember);
			} else if ((memberType.GetInterface("IList")!=null) || (memberType.Equals(typeof(IList)))) {
				if (log.IsDebugEnabled) {
					log.Debug("Deserializing list.");
				}
				value=DeserializeList(reader, memberType, elementMember);
			} else {
				if (log.IsDebugEnabled) {
					log.Debug("Deserializing complex element");
				}
				value=DeserializeComplexElement(reader, memberType, elementMember);
			}			
			return value;
		}

		/// <summary>
		/// Fills instance from the children of the current element and leaves the reader after its
		/// end tag. Child elements are matched to members by GetMemberForElement and read by
		/// DeserializeElement, which advances the reader itself; text nodes are trimmed,
		/// concatenated and applied to the text member only once the end tag is reached. An
		/// unmatched child element throws, as does reaching end of file before the end tag.
		/// </summary>
		private void DeserializeElements(XmlReader reader, Object instance) {
			if (log.IsDebugEnabled) {
				log.Debug("Entering element deserialization: "+reader.Name);
			}
			if (reader.NodeType!=XmlNodeType.Element) {
				throw new PersistenceException("Reader location does not match an XML element: "+reader.NodeType.ToString());
			}
			if (!reader.IsEmptyElement) {
				StringBuilder textBuilder=new StringBuilder();
				MemberInfo[] members=GetElementMembers(instance.GetType());
				string parentElementName=reader.Name;
				// Moves from the start tag to its first child node.
				reader.Read();
				while (true) {
					if (reader.NodeType==XmlNodeType.EndElement) {
						if (log.IsDebugEnabled) {
							log.Debug("Exiting element deserialization, EndElement encountered: "+reader.Name);
						}
						// Consumes the end tag so the caller resumes at the next sibling.
						reader.Read();
						MemberInfo textMember=GetTextMember(instance.GetType());
		
						if ((textMember!=null) && (textBuilder.Length>0)) {
							if (log.IsDebugEnabled) {
								log.Debug("Deserializing text member: "+textMember.Name);
							}
							SetMemberValue(instance, ConvertStringToType(textBuilder.ToString(), GetMemberType(textMember)), textMember);
						} else if ((textMember==null) && (textBuilder.Length>0)) {
							log.Info("Text data retrieved from: "+reader.Name+" but no text member found in: "+instance.GetType().FullName);
						}
						break;
					} else if (reader.NodeType==XmlNodeType.Text) {
						if (log.IsDebugEnabled) {
							log.Debug("Deserializing text");
						}
						// Example: text "  ab " before a child and " c" after it give "abc";
						// whitespace at the edges of each text node is dropped.
						textBuilder.Append(reader.Value.Trim());
						reader.Read();
					} else if (reader.NodeType==XmlNodeType.Element) {
						if (log.IsDebugEnabled) {
							log.Debug("Deserializing nested element");
						}
						MemberInfo member=GetMemberForElement(members, reader);
						if (member==null) {
							throw new PersistenceException("Could not locate a member in: "+instance.GetType().FullName+" to match the encountered element: "+reader.Name);
						}
						// For an array member this single call consumes the whole run of
						// same-named siblings.
						Object memberValue=DeserializeElement(reader, GetMemberType(member), member);
						SetMemberValue(instance, memberValue, member);
					} else if (reader.EOF) {
						throw new PersistenceException("Reader at end of file, appropriate EndElement not found.");
					} else {
						if (log.IsDebugEnabled) {
							log.Debug("Unrecognized reader node type of: "+reader.NodeType+" ... moving along.");
						}
						// Comments, whitespace and other node kinds are stepped over.
						reader.Read();
					}
				}
			} else {
				if (log.IsDebugEnabled) {
					log.Debug("Element is empty: "+reader.Name+" ... moving along.");
				}
				// An empty element has no children; stepping past it keeps the same reader
				// position contract as the loop above.
				reader.Read();
			}
		}

		/// <summary>
		/// Reads an encrypted envelope and returns the object it holds. The envelope is read as an
		/// EncryptedValue, which consumes it from the outer reader; its data is decrypted into
		/// memory, checked against the stored hash when the type's EncryptedAttribute asks for one,
		/// then parsed as a separate XML document with decrypting set. With no algorithm configured
		/// the element is skipped and null returned.
		/// </summary>
		private Object DeserializeEncryptedElement(XmlReader reader, Type type, MemberInfo member) {
			string name=reader.Name;
			if (log.IsDebugEnabled) {
				log.Debug("Decrypting element: "+name);
			}
			if (symmetricAlgorithm==null) {
				log.Warn("Encrypted element encountered: "+name+" but no encyption algorithm specified.  Skipping element.");
				reader.Skip();
				return null;
			}
			this.decrypting=true;
			// The caller only comes here for types carrying EncryptedAttribute, so index 0 exists.
			EncryptedAttribute encryptedAttribute=(EncryptedAttribute)type.GetCustomAttributes(typeof(EncryptedAttribute), true)[0];
			bool hash=encryptedAttribute.Hash;
			if (hash && log.IsDebugEnabled) {
				log.Debug("Value is hashed: "+name);
			}
			EncryptedValue encryptedValue=(EncryptedValue)this.DeserializeComplexElement(reader, typeof(EncryptedValue), null);
			byte[] iv=encryptedValue.IVAsBytes;
			MemoryStream memoryStream=new MemoryStream();
			// An envelope with an IV is decrypted with the configured key and that IV; one without
			// falls back to the algorithm's own key and IV.
			CryptoStream cryptoStream=new CryptoStream(memoryStream, (iv!=null)?symmetricAlgorithm.CreateDecryptor(symmetricAlgorithm.Key, iv):symmetricAlgorithm.CreateDecryptor(), CryptoStreamMode.Write);
			cryptoStream.Write(encryptedValue.DataAsBytes, 0, encryptedValue.DataAsBytes.Length);
			// Completes the final block and removes padding, so memoryStream now holds the whole
			// plaintext.
			cryptoStream.FlushFinalBlock();
			memoryStream.Position=0;
			Object retrievedValue;
			if (hash) {
				// With an IV the hash covers the IV followed by the ciphertext, matching what
				// SerializeEncryptedElement computes; without one it covers the decrypted bytes.
				byte[] hashValue=(iv!=null)?this.hashAlgorithm.ComputeHash(Concat(iv, encryptedValue.DataAsBytes)):this.hashAlgorithm.ComputeHash(memoryStream);
				// Comparing lengths first keeps the byte loop below from indexing past
				// HashAsBytes.
				if (hashValue.Length!=encryptedValue.HashAsBytes.Length) {
					throw new PersistenceException("Hash values aren't the same length, data integrity failed for element: "+name);
				}
				for (int i=0;i<hashValue.Length;i++) {
					if (hashValue[i]!=encryptedValue.HashAsBytes[i]) {
						throw new PersistenceException("Hash values don't match for element: "+name);
					}
				}
				if (log.IsDebugEnabled) {
					log.Debug("Hash values match.");
				}
				// Hashing the stream moved it to the end; rewind before parsing.
				memoryStream.Position=0;
			}
			XmlTextReader decryptedReader=new XmlTextReader(memoryStream);
			// No resolver, so external entities or DTDs named in the decrypted text are not
			// fetched.
			decryptedReader.XmlResolver=null;
			// Rebinding the parameter only affects this method; the caller's reader already sits
			// past the envelope.
			reader=decryptedReader;
			// Moves past any XML declaration onto the root element of the decrypted document.
			reader.Read();
			reader.MoveToContent();
			retrievedValue=this.DeserializeComplexElement(reader,type,member);
			this.decrypting=false;
			// Closes the reader made for the decrypted bytes, not the caller's reader.
			reader.Close();
			return retrievedValue;

		}

		/// <summary>
		/// Example: {1,2} and {3} give {1,2,3}.
		/// </summary>
		private static byte[] Concat(byte[] first, byte[] second) {
			byte[] both=new byte[first.Length+second.Length];
			first.CopyTo(both, 0);
			second.CopyTo(both, first.Length);
			return both;
		}

		/// <summary>
		/// Reads one object element and returns it, migrated to the current version if needed.
		/// retrievedValue and typeInstance both start as new instances of type; typeInstance is
		/// kept only to know the current Version, so type needs a public parameterless constructor.
		/// An element with no attributes and no content returns null, which is how null list and
		/// array items read back.
		/// </summary>
		private Object DeserializeComplexElement(XmlReader reader, Type type, MemberInfo member) {
			Type actualType=type;
			Object retrievedValue=Activator.CreateInstance(actualType);
			Object typeInstance=Activator.CreateInstance(type);
			StringDictionary attributes=ReadAttributes(reader);
			// Only an empty tag with no attributes counts as null; <x></x> is read as an object
			// with nothing set.
			if (attributes.Count==0 && reader.IsEmptyElement) {
				reader.Read();
				reader.MoveToContent();
				return null;
			}
			
			if (IsPersistable(type)) {
				if (log.IsDebugEnabled) {
					log.Debug("Persistable type encountered: "+type.FullName);
				}
				// A persistable element without a version throws, even when its versions would
				// match.
				if (!attributes.ContainsKey(VERSION_ATTRIBUTE)) {
					throw new PersistenceException("Persistable types require a version attribute.");
				}
				if (log.IsDebugEnabled) {
					log.Debug("Persistable type has version of: "+attributes[VERSION_ATTRIBUTE]);
				}
				// An encrypted element carries its wrapper's version; the real one is checked once decrypted.
				if (attributes[VERSION_ATTRIBUTE]!=((IPersistable)retrievedValue).Version && (this.decrypting || type.GetCustomAttributes(typeof(EncryptedAttribute), true).Length==0)) {
					actualType=MigratorFactory.GetMigrator().GetPreviousVersionType(type, attributes[VERSION_ATTRIBUTE]);
					if (actualType==null) {
						throw new PersistenceException("Matching previous version could not be found");
					}
					if (log.IsDebugEnabled) {
						log.Debug("Retrieved version type from migration engine: "+actualType.FullName);
					}
					retrievedValue=(IPersistable)Activator.CreateInstance(actualType);
				} else {
					if (log.IsDebugEnabled) {
						log.Debug("Versions match.");
					}
				}
			} else {
				if (log.IsDebugEnabled) {
					log.Debug("Type is not persistable: "+type.FullName);
				}
			}
			// Outside decryption, an encrypted type's element is the envelope, not the object's
			// own fields.
			if (actualType.GetCustomAttributes(typeof(EncryptedAttribute), true).Length>0 && !this.decrypting) {
				retrievedValue=DeserializeEncryptedElement(reader, actualType, member);
			} else {
				DeserializeAttributes(attributes, retrievedValue);
				DeserializeElements(reader, retrievedValue);
			}
			// Equal versions return the value as read; otherwise, e.g. a version 1 object read
			// above is passed to Migrate with "2" and the migrated object is returned.
			if (typeInstance is IPersistable && ((IPersistable)retrievedValue).Version!=((IPersistable)typeInstance).Version) {
				if (log.IsDebugEnabled) {
					log.Debug("Attempting to migrate "+typeInstance.GetType()+" from version "+((IPersistable)retrievedValue).Version+" to version "+((IPersistable)typeInstance).Version);
				}
				return MigratorFactory.GetMigrator().Migrate((IPersistable)retrievedValue, ((IPersistable)typeInstance).Version);
			}
			return retrievedValue;
		}

		/// <summary>
		/// Collects consecutive siblings whose names are an alias of member or the member's element
		/// name, reading each with its alias type when its name is an alias, else with the array's
		/// element type, and returns an array of that element type. member supplies the names, so
		/// it must not be null.
		/// </summary>
		private Object[] DeserializeComplexElementArray(XmlReader reader, Type type, MemberInfo member) {
			if (log.IsDebugEnabled) {
				log.Debug("Deserializing complex element array for: "+member.Name);
			}
			if (reader.NodeType!=XmlNodeType.Element) {
				throw new PersistenceException("Reader must be positioned at an element.");
			}
			Hashtable aliasTypeTable=GetAliasTypeTable(member);
			ArrayList elementNames=new ArrayList();
			elementNames.AddRange(aliasTypeTable.Keys);
			// With the declared array type this is normally the XmlElement name or the member's
			// name, the same name SerializeElement gives items whose type has no alias.
			elementNames.Add(GetMemberElementName(member, GetMemberType(member)));
			ArrayList valueList=new ArrayList();
			while ((reader.NodeType==XmlNodeType.Element) && elementNames.Contains(reader.Name)) {
				if (log.IsDebugEnabled) {
					log.Debug("Deserializing complex array element for: "+member.Name+"("+reader.Name+")");
				}
				Type elementType=(Type)aliasTypeTable[reader.Name];
				if (elementType==null) {
					elementType=type;
				}
				valueList.Add(DeserializeElement(reader, elementType, member, true));
				reader.MoveToContent();
			}
			return (Object[])valueList.ToArray(type);
		}

		/// <summary>
		/// Reads a wrapped list: the wrapper names the list and its children are the items. Items
		/// are recognised by alias name, the member's element name or "item"; the first
		/// unrecognised element or the wrapper's end tag stops the loop. Items without an alias are
		/// read as Object, so their persistableType attribute decides their real type.
		/// </summary>
		private IList DeserializeList(XmlReader reader, Type type, MemberInfo member) 
		{
			if (reader.NodeType!=XmlNodeType.Element) {
				throw new PersistenceException("Reader must be positioned at an element.");
			}
			if (!typeof(IList).IsAssignableFrom(type)) {
				throw new PersistenceException("Cannot deserialize dictionaries for types that do not implement IList.");
			}
			string parentElementName=reader.Name;
			Hashtable aliasTypeTable=GetAliasTypeTable(member);
			ArrayList expectedSubElementNames=new ArrayList();
			expectedSubElementNames.AddRange(aliasTypeTable.Keys);
			expectedSubElementNames.Add(GetMemberElementName(member, GetMemberType(member)));
			expectedSubElementNames.Add(LIST_ITEM);

			// An alias naming a list type on the wrapper itself selects that concrete list class.
			if (member!=null && aliasTypeTable.ContainsKey(reader.Name) && ((Type)aliasTypeTable[reader.Name]).GetInterface("IList")!=null) {
				type=(Type)aliasTypeTable[reader.Name];
			}
			StringDictionary aliasElementAttributes=ReadAttributes(reader);
			if (aliasElementAttributes.ContainsKey(TYPE_ATTRIBUTE)) {
				type=GetTypeFromAttribute(aliasElementAttributes[TYPE_ATTRIBUTE], type);
			}
			// Created after the type attribute is applied, so a recorded subclass of the declared
			// list type is what gets built; it needs a public parameterless constructor.
			IList valueList=(IList)Activator.CreateInstance(type);
			// An empty wrapper gives an empty list, not null.
			if (reader.IsEmptyElement) {
				reader.Read();
				reader.MoveToContent();
				return valueList;
			}
			reader.Read();
			reader.MoveToContent();
			while (reader.NodeType==XmlNodeType.Element && expectedSubElementNames.Contains(reader.Name)) {				
				if (log.IsDebugEnabled) {
					log.Debug("Deserializing list item element: "+reader.Name+" for: "+member.Name);
				}
				Type elementType=(Type)aliasTypeTable[reader.Name];
				if (elementType==null) {
					elementType=typeof(Object);
				}
				valueList.Add(DeserializeElement(reader, elementType, member));
				reader.MoveToContent();
			}
			// The end tag must be the wrapper's own; any other end tag here throws.
			if (reader.NodeType==XmlNodeType.EndElement) {
				if (reader.Name.CompareTo(parentElementName)!=0) {
					throw new PersistenceException("Malformed XML list, expected end element for: "+parentElementName+" and found: "+reader.Name);
				}
				reader.Read();
				reader.MoveToContent();
			}
			return valueList;
		}

		/// <summary>
		/// Reads
		/// &lt;wrapper&gt;&lt;item&gt;&lt;key/&gt;&lt;value/&gt;&lt;/item&gt;...&lt;/wrapper&gt;.
		/// Each pass starts on the wrapper (first pass) or on the previous item's end tag, steps
		/// forward one node, then either reads the next item or stops at the wrapper's end tag.
		/// Keys and values without an alias are read as Object and rely on their persistableType
		/// attribute; entries go in with IDictionary.Add, which for Hashtable throws on a duplicate
		/// key.
		/// </summary>
		private Object DeserializeDictionary(XmlReader reader, Type type, MemberInfo member) {
			if (reader.NodeType!=XmlNodeType.Element) {
				throw new PersistenceException("Reader must be positioned at an element.");
			}
			if (!typeof(IDictionary).IsAssignableFrom(type)) {
				throw new PersistenceException("Cannot deserialize dictionaries for types that do not implement IDictionary.");
			}
			string parentElementName=reader.Name;
			Hashtable aliasTypeTable=GetAliasTypeTable(member);
			ArrayList expectedSubElementNames=new ArrayList();
			expectedSubElementNames.AddRange(aliasTypeTable.Keys);
			expectedSubElementNames.Add(GetMemberElementName(member, GetMemberType(member)));
			expectedSubElementNames.Add(DICTIONARY_KEY);
			expectedSubElementNames.Add(DICTIONARY_VALUE);


			if (member!=null && aliasTypeTable.ContainsKey(reader.Name) && ((Type)aliasTypeTable[reader.Name]).GetInterface("IDictionary")!=null) {
				type=(Type)aliasTypeTable[reader.Name];
			}
			StringDictionary aliasElementAttributes=ReadAttributes(reader);
			if (aliasElementAttributes.ContainsKey(TYPE_ATTRIBUTE)) {
				type=GetTypeFromAttribute(aliasElementAttributes[TYPE_ATTRIBUTE], type);
			}
			IDictionary valueDictionary=(IDictionary)Activator.CreateInstance(type);
			do {
				if (log.IsDebugEnabled) {
					log.Debug("Deserializing dictionary for: "+parentElementName);
				}
				// On the first pass this catches an empty wrapper; later passes start on an item
				// end tag, which is never empty.
				if (reader.IsEmptyElement) {
					log.Debug("Dictionary is empty.");
					reader.Read();
					reader.MoveToContent();
					return valueDictionary;
				}
				reader.Read();
				reader.MoveToContent();
				if (reader.NodeType==XmlNodeType.Element) {
					if (reader.Name!=DICTIONARY_ITEM) {
						throw new PersistenceException("Malformed XML dictionary, expected: item and found: "+reader.Name);
					}
					reader.Read();
					reader.MoveToContent();
					if (reader.NodeType!=XmlNodeType.Element || !expectedSubElementNames.Contains(reader.Name)) {
						throw new PersistenceException("Malformed XML dictionary, expected: key and found: "+reader.Name);
					}
					Type elementType=(Type)aliasTypeTable[reader.Name];
					if (elementType==null) {
						elementType=typeof(Object);
					}
					Object key=DeserializeElement(reader, elementType, member);
					if (reader.NodeType!=XmlNodeType.Element || !expectedSubElementNames.Contains(reader.Name)) {
						throw new PersistenceException("Malformed XML dictionary, expected: value and found: "+reader.Name);
					}
					elementType=(Type)aliasTypeTable[reader.Name];
					if (elementType==null) {
						elementType=typeof(Object);
					}
					Object value=DeserializeElement(reader, elementType, member);
					if (reader.NodeType!=XmlNodeType.EndElement || reader.Name.CompareTo(DICTIONARY_ITEM)!=0) {
						throw new PersistenceException("Malformed XML dictionary, expected end  element for: item and found: "+reader.Name+" of type: "+reader.NodeType.ToString());
					}
					// Leaves the reader on the item's end tag; the Read at the top of the next
					// pass steps past it.
					reader.MoveToContent();
					valueDictionary.Add(key,value);
				} else if (reader.NodeType==XmlNodeType.EndElement) {
					break;
				}
			} while (true);
			// Reached only through the break on an EndElement, which must be the wrapper's own.
			if (reader.Name.CompareTo(parentElementName)!=0) {
				throw new PersistenceException("Malformed XML dictionary, expected end element for: "+parentElementName+" and found: "+reader.Name);
			}
			reader.Read();
			reader.MoveToContent();
			return valueDictionary;
		}

		/// <summary>
		/// Read Xml data from an xml reader and deserialize.
		/// </summary>
		public IPersistable Deserialize(XmlReader reader, Type type) {
			// The root must be IPersistable, since the result is cast to it and versions are
			// checked.
			if (!IsPersistable(type)) {
				throw new PersistenceException("Type does not implement IPersistable: "+type.FullName);
			}
			// A fresh reader has not read any node yet.
			if (reader.NodeType==XmlNodeType.None) {
				if (log.IsDebugEnabled) {
					log.Debug("Doing initial read.");
				}
				reader.Read();
			}
			// Skips the declaration, comments and whitespace to reach the root element; the root's
			// name is not compared with the type.
			while ((reader.NodeType!=XmlNodeType.Element) && !reader.EOF) {
				if (log.IsDebugEnabled) {
					log.Debug("Moving ahead to node of type: "+reader.NodeType);
				}
				reader.Read();
			}
			if (reader.NodeType!=XmlNodeType.Element) {
				throw new PersistenceException("Reader location does not match an XML element.");
			}
			return (IPersistable)DeserializeComplexElement(reader,type,null);
		}

		/// <summary>
		/// Serialize an object to an xml writer.
		/// </summary>
		public void Serialize(XmlWriter writer, IPersistable persistable)
		{
			// A null root would otherwise write nothing at all.
			if (persistable==null) {
				throw new PersistenceException("Persistable is null.");
			}
			// The root never carries persistableType, since the caller supplies the type when
			// reading it back.
			this.SerializeComplexElement(writer, GetRootName(persistable.GetType()), persistable, null);
		}

		private void SerializeComplexElement(XmlWriter writer, string elementName, Object value, MemberInfo member) {
			this.SerializeComplexElement(writer, elementName, value, member, false);
		}
		
		/// <summary>
		/// Writes value as an envelope under elementName. The value is first written as ordinary
		/// XML into memory with encrypting set, encrypted with a fresh random IV, hashed if asked,
		/// and the resulting EncryptedValue object is written through the normal object path. With
		/// no algorithm the value is left out of the output, so reading back leaves the member at
		/// its constructed default.
		/// </summary>
		private void SerializeEncryptedElement(XmlWriter writer, string elementName, Object value, MemberInfo member, bool includeType) {
			MemoryStream memoryStream=null;
			bool hashValue=false;
			if (log.IsDebugEnabled) {
				log.Debug("Encrypting element: "+elementName);
			}
			// Read before the algorithm check; value's type carries EncryptedAttribute since only
			// such values are sent here.
			EncryptedAttribute encryptedAttribute=(EncryptedAttribute)value.GetType().GetCustomAttributes(typeof(EncryptedAttribute), true)[0];
			hashValue=encryptedAttribute.Hash;
			if (this.symmetricAlgorithm==null) {
				log.Warn("Encrypted element encountered: "+elementName+" but no encryption "+
					" algorithm specified.  Skipping element.");
				return;
			}
			this.encrypting=true;
			memoryStream=new MemoryStream();

			// Written as UTF-8, which the reader of the decrypted bytes takes them for.
			XmlWriter respondingWriter=new XmlTextWriter(memoryStream, new UTF8Encoding(false));
			// includeType passes through, so any persistableType attribute ends up inside the
			// encrypted text.
			this.SerializeComplexElement(respondingWriter, elementName, value, member, includeType);
			respondingWriter.Flush();
			// ToArray copies every written byte regardless of the stream's position.
			byte[] unencryptedBytes=memoryStream.ToArray();
			EncryptedValue encryptedValue=new EncryptedValue();
			// Each value gets a vector of its own, so equal values are not stored alike.
			encryptedValue.IVAsBytes=new byte[symmetricAlgorithm.BlockSize/8];
			new RNGCryptoServiceProvider().GetBytes(encryptedValue.IVAsBytes);
			MemoryStream cipherStream=new MemoryStream();
			CryptoStream cryptoStream=new CryptoStream(cipherStream, symmetricAlgorithm.CreateEncryptor(symmetricAlgorithm.Key, encryptedValue.IVAsBytes), CryptoStreamMode.Write);
			cryptoStream.Write(unencryptedBytes, 0, unencryptedBytes.Length);
			cryptoStream.FlushFinalBlock();
			encryptedValue.DataAsBytes=cipherStream.ToArray();
			if (hashValue) {
				// The hash is of what is stored, so it tells nothing of the value.
				encryptedValue.HashAsBytes=this.hashAlgorithm.ComputeHash(Concat(encryptedValue.IVAsBytes, encryptedValue.DataAsBytes));
			}
			// The envelope element carries no type attribute of its own, only EncryptedValue's
			// members.
			SerializeComplexElement(writer, elementName, encryptedValue, member);
			this.encrypting=false;
			respondingWriter.Close();
			memoryStream.Close();			
		}

		/// <summary>
		/// Writes one object element: start tag, mapped attributes, persistableType when asked,
		/// text member, child elements, end tag. Attributes must come before any content for
		/// XmlWriter to accept them. A null value writes nothing, so on read the member keeps its
		/// constructed default.
		/// </summary>
		private void SerializeComplexElement(XmlWriter writer, string elementName, Object value, MemberInfo member, bool includeType) {
			if (value!=null) {
				if (log.IsDebugEnabled) {
					log.Debug("Serializing element: "+elementName);
				}
				// Encrypted types take the envelope path unless this call is already writing an
				// envelope's plaintext.
				if (value.GetType().GetCustomAttributes(typeof(EncryptedAttribute), true).Length>0 && !this.encrypting) {
					this.SerializeEncryptedElement(writer, elementName, value, member, includeType);
					return;
				} 
				writer.WriteStartElement(elementName);
				SerializeAttributes(writer, value);
				if (includeType) {
					SerializeAttribute(writer, TYPE_ATTRIBUTE, GetAttributeForType(value.GetType()));
				}
				SerializeText(writer, value);
				SerializeElements(writer, value);
				writer.WriteEndElement();
			} else {
				if (log.IsDebugEnabled) {
					log.Debug("Element value is null: "+elementName);
				}
			}
		}

		private void SerializeEnumElement(XmlWriter writer, string elementName, Object value) {
			this.SerializeEnumElement(writer, elementName, value, false);
		}

		/// <summary>
		/// Writes an enum as element text by name, with persistableType when asked; a null value
		/// writes nothing.
		/// </summary>
		private void SerializeEnumElement(XmlWriter writer, string elementName, Object value, bool includeType) {
			if (value!=null) {
				if (log.IsDebugEnabled) {
					log.Debug("Serializing enum element: "+elementName+" with value: "+value.ToString());
				}
				if (!value.GetType().IsEnum) {
					throw new PersistenceException("Element is not an enum type.");
				}
				writer.WriteStartElement(elementName);
				if (includeType) {
					SerializeAttribute(writer, TYPE_ATTRIBUTE, GetAttributeForType(value.GetType()));
				}
				writer.WriteString(Enum.Format(value.GetType(), value, ENUM_FORMAT));
				writer.WriteEndElement();
			} else {
				if (log.IsDebugEnabled) {
					log.Debug("Enum element value is null: "+elementName);
				}
			}
		}

		/// <summary>
		/// Writes attribute-mapped members, leaving out null values so they read back as absent.
		/// Enums go by name, simple values in XmlConvert form, and simple arrays as space-separated
		/// text, e.g. int[] {1,2} as "1 2"; any other type throws.
		/// </summary>
		private void SerializeAttributes(XmlWriter writer, Object instance) {
			MemberInfo[] members=GetAttributeMembers(instance.GetType());
			if (log.IsDebugEnabled) {
				log.Debug("Writing attributes");
			}
			foreach (MemberInfo member in members) {
				string propertyName=GetXmlAttributeName(member);
				Object memberValue=GetMemberValue(instance, member);
				if (memberValue==null) {
					if (log.IsDebugEnabled) {
						log.Debug("Attribute member value is null: "+propertyName);
					}
					continue;
				}
				if (log.IsDebugEnabled) {
					log.Debug("Writing attribute: "+propertyName);
				}
				Type memberType=GetMemberType(member);
				if (memberType.IsEnum) {
					SerializeAttribute(writer, propertyName, Enum.Format(memberType, memberValue, ENUM_FORMAT));
				} else if (IsSimpleType(memberType) || IsSimpleDataTypeArray(memberType)) {
					SerializeAttribute(writer, propertyName, GetSimpleMemberValue(instance, member));
				} else {
					throw new PersistenceException("Cannot serialize type: "+memberType.FullName+" as an XML attribute.");
				}
			}
			if (log.IsDebugEnabled) {
				log.Debug("Attribute writing complete.");
			}
		}

		/// <summary>
		/// Writes one attribute with no namespace; WriteString escapes the value.
		/// </summary>
		private void SerializeAttribute(XmlWriter writer, string name, string value) {
			if (log.IsDebugEnabled) {
				log.Debug("Writing attribute: "+name+" with value of: "+value);
			}
			writer.WriteStartAttribute(name,null);
			writer.WriteString(value);
			writer.WriteEndAttribute();
		}

		/// <summary>
		/// GetTextMember allows at most one text member. Its text is written before child elements,
		/// and DeserializeElements gathers text nodes from anywhere in the element.
		/// </summary>
		private void SerializeText(XmlWriter writer, Object instance) {
			MemberInfo member=GetTextMember(instance.GetType());
			if (member!=null) {
				string value=GetSimpleMemberValue(instance, member);
				writer.WriteString(value);
			}
		}

		private void SerializeElement(XmlWriter writer, string memberElementName, Object memberValue, MemberInfo member, bool includeType) {
			this.SerializeElement(writer, memberElementName, memberValue, member, includeType, false);
		}

		/// <summary>
		/// Writes one member value by its runtime type; null writes nothing. ignoreMember is set by
		/// the list and dictionary writers so the item name and type flag they chose are kept,
		/// instead of being recomputed from member for nested lists and dictionaries.
		/// </summary>
		private void SerializeElement(XmlWriter writer, string memberElementName, Object memberValue, MemberInfo member, bool includeType, bool ignoreMember) {
			
			if (memberValue==null) {
				return;
			}
			Type memberValueType=memberValue.GetType();
			if (IsSimpleType(memberValueType)) {
				if (log.IsDebugEnabled) {
					log.Debug("Serializing simple data type element: "+memberElementName);
				}
				SerializeSimpleElement(writer, memberElementName, memberValue, includeType);
			} else if (memberValueType.IsEnum) {
				if (log.IsDebugEnabled) {
					log.Debug("Serializing enum: "+memberElementName);
				}
				SerializeEnumElement(writer, memberElementName, memberValue, includeType);
			} else if (memberValueType.IsArray) {
				if (log.IsDebugEnabled) {
					log.Debug("Serializing data type element array: "+memberElementName);
				}
				Array value=(Array)memberValue;
				string elementName=memberElementName;
				foreach (Object arrayMemberValue in value) {
					if (arrayMemberValue!=null) {
						Type arrayMemberValueType=arrayMemberValue.GetType();
						includeType=IncludeType(member, arrayMemberValueType);
						elementName=GetMemberElementName(member, arrayMemberValueType);
						SerializeElement(writer, elementName, arrayMemberValue, member, includeType);
					} else {
						// A null item keeps its slot as an empty element, which reads back as
						// null.
						SerializeNullElement(writer, memberElementName);
					}
				}
			} else if (memberValue is IDictionary) {
				if (log.IsDebugEnabled) {
					log.Debug("Serializing nested dictionary: "+memberElementName);
				}
				// For a member value the name and type flag are recomputed from the member; for a
				// list or dictionary item they stay as the caller chose.
				if (!ignoreMember) {
					includeType=IncludeType(member, memberValue);
					memberElementName=GetMemberElementName(member, memberValue.GetType());
				}
				SerializeDictionary(writer, memberElementName, (IDictionary)memberValue, member, includeType);
			} else if (memberValue is IList) {
				if (log.IsDebugEnabled) {
					log.Debug("Serializing nested list: "+memberElementName);
				}
				if (!ignoreMember) {
					includeType=IncludeType(member, memberValue);
					memberElementName=GetMemberElementName(member, memberValue.GetType());
				}
				SerializeList(writer, memberElementName, (IList)memberValue, member, includeType);
			} else {
				if (log.IsDebugEnabled) {
					log.Debug("Serializing nested element: "+memberElementName);
				}
				SerializeComplexElement(writer, memberElementName, memberValue, member, includeType);
			}

		}

		/// <summary>
		/// Writes every element-mapped member with a non-null value, in the order GetMembers
		/// returns them; the element name and type flag come from the member and the value's
		/// runtime type.
		/// </summary>
		private void SerializeElements(XmlWriter writer, Object instance) {
			MemberInfo[] members=GetElementMembers(instance.GetType());
			if (log.IsDebugEnabled) {
				if (members.Length>0) {
					log.Debug("Serializing elements");
				} else {
					log.Debug("No elements to serialize");
				}
			}
			foreach (MemberInfo member in members) {
				Object memberValue=GetMemberValue(instance, member);
				if (memberValue==null) {
					if (log.IsDebugEnabled) {
						log.Debug("Element member value is null: "+member.Name);
					}
					continue;
				}		
				Type memberValueType=memberValue.GetType();
				string memberElementName=GetMemberElementName(member, memberValueType);
				bool includeType=IncludeType(member, memberValueType);
				SerializeElement(writer, memberElementName, memberValue, member, includeType);
			}
		}

		/// <summary>
		/// An empty element stands for null in lists and arrays.
		/// </summary>
		private void SerializeNullElement(XmlWriter writer, string memberElementName) {
			writer.WriteStartElement(memberElementName);
			writer.WriteEndElement();
		}

		private void SerializeSimpleElement(XmlWriter writer, string memberElementName, Object value) {
			SerializeSimpleElement(writer, memberElementName, value, false);
		}

		/// <summary>
		/// Writes a simple value as element text in XmlConvert form; with includeType the table
		/// name such as "int" is written, which GetTypeFromAttribute maps back.
		/// </summary>
		private void SerializeSimpleElement(XmlWriter writer, string memberElementName, Object value, bool includeType) {
			if (value!=null) {
				if (log.IsDebugEnabled) {
					log.Debug("Serializing simple element: "+memberElementName);
				}
				writer.WriteStartElement(memberElementName);
				if (includeType) {
					SerializeAttribute(writer, TYPE_ATTRIBUTE, GetAttributeForType(value.GetType()));
				}
				writer.WriteString(ConvertSimpleTypeToString(value));
				writer.WriteEndElement();
			} else {
				if (log.IsDebugEnabled) {
					log.Debug("Simple element value is null: "+memberElementName);
				}
			}
		}

		/// <summary>
		/// Writes a wrapper element named memberElementName with one child per item. Items whose
		/// exact type has an alias are named by it without a type attribute; others are named
		/// "item" with persistableType, because on read such items start as Object. Null items are
		/// written as an empty "item" and read back as null.
		/// </summary>
		private void SerializeList(XmlWriter writer, string memberElementName, IList value, MemberInfo member, bool includeType) 
		{
			if (value!=null) {
				Hashtable aliasTypeTable=GetTypeAliasTable(member);
				if (log.IsDebugEnabled) {
					log.Debug("Serializing list: "+memberElementName);
				}
				writer.WriteStartElement(memberElementName);
				if (includeType) {
					SerializeAttribute(writer, TYPE_ATTRIBUTE, GetAttributeForType(value.GetType()));
				}
				foreach (Object listItem in value) {
					if (listItem!=null) {
						string listItemName;
						bool includeListItemType;
						// Lookup is by exact runtime type, so a subclass of an aliased type gets
						// "item" and a type attribute.
						if (aliasTypeTable[listItem.GetType()]!=null) {
							listItemName=(string)aliasTypeTable[listItem.GetType()];
							includeListItemType=false;
						} else {
							listItemName=LIST_ITEM;
							includeListItemType=true;
						}
						SerializeElement(writer, listItemName, listItem, member, includeListItemType, true);
					} else {
						SerializeNullElement(writer, LIST_ITEM);
					}
				}
				writer.WriteEndElement();
			} else {
				if (log.IsDebugEnabled) {
					log.Debug("List element value is null: "+memberElementName);
				}
			}
		}

		/// <summary>
		/// Writes each entry as an item element holding a key child and a value child, in the
		/// dictionary's enumeration order. Example: a Hashtable {"a":1} with no aliases gives
		/// &lt;item&gt;&lt;key persistableType="string"&gt;a&lt;/key&gt;&lt;value
		/// persistableType="int"&gt;1&lt;/value&gt;&lt;/item&gt;.
		/// </summary>
		private void SerializeDictionary(XmlWriter writer, string memberElementName, IDictionary value, MemberInfo member, bool includeType) {
			if (value!=null) {
				if (log.IsDebugEnabled) {
					log.Debug("Serializing dictionary: "+memberElementName);
				}
				Hashtable aliasTypeTable=GetTypeAliasTable(member);
				writer.WriteStartElement(memberElementName);
				if (includeType) {
					SerializeAttribute(writer, TYPE_ATTRIBUTE, GetAttributeForType(value.GetType()));
				}
				foreach (Object key in value.Keys) {
					writer.WriteStartElement(DICTIONARY_ITEM);
					if (key!=null) {
						string keyName;
						bool includeKeyType;
						if (aliasTypeTable[key.GetType()]!=null) {
							keyName=(string)aliasTypeTable[key.GetType()];
							includeKeyType=false;
						} else {
							keyName=DICTIONARY_KEY;
							includeKeyType=true;
						}
						SerializeElement(writer, keyName, key, member, includeKeyType, true);
					} else {
						// An empty key or value element stands for null.
						writer.WriteStartElement(DICTIONARY_KEY);
						writer.WriteEndElement();
					}
					Object dictionaryValue=value[key];
					if (dictionaryValue!=null) {
						string dicValueName;
						bool includeValueType;
						if (aliasTypeTable[dictionaryValue.GetType()]!=null) {
							dicValueName=(string)aliasTypeTable[dictionaryValue.GetType()];
							includeValueType=false;
						} else {
							dicValueName=DICTIONARY_VALUE;
							includeValueType=true;
						}
						SerializeElement(writer, dicValueName, dictionaryValue, member, includeValueType, true);
					} else {
						writer.WriteStartElement(DICTIONARY_VALUE);
						writer.WriteEndElement();
					}
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			} else {
				if (log.IsDebugEnabled) {
					log.Debug("Dictionary element value is null: "+memberElementName);
				}
			}
		}

		/// <summary>
		/// Chooses an element name: an alias for the exact type first, then the XmlElement name,
		/// then the member's own name. Example: member Shape with alias "circle" for Circle names a
		/// Circle value "circle" and a Square value "Shape".
		/// </summary>
		private string GetMemberElementName(MemberInfo member, Type type) 
		{
			string elementName=null;
			XmlElementAttribute[] elementAttributes=null;
			XmlTypeAliasAttribute[] aliasAttributes=null;
			aliasAttributes=(XmlTypeAliasAttribute[])GetInheritedMemberAttributes(member, typeof(XmlTypeAliasAttribute));
			elementAttributes=(XmlElementAttribute[])GetInheritedMemberAttributes(member, typeof(XmlElementAttribute));
			foreach (XmlTypeAliasAttribute aliasAttribute in aliasAttributes) {
				if (type.Equals(aliasAttribute.Type)) {
					elementName=aliasAttribute.Alias;
					break;
				}
			}
			if (elementName==null) {
				// Only the first XmlElement attribute counts; the member's own attributes come
				// before interface ones, so its own wins.
				elementName=((elementAttributes.Length>0 && elementAttributes[0].ElementName!=null)?elementAttributes[0].ElementName:member.Name);
			}
			return elementName;
		}

		/// <summary>
		/// An XmlRoot attribute with a non-empty name wins; otherwise the class's short name,
		/// without namespace.
		/// </summary>
		private string GetRootName(Type type) {
			if (type.GetCustomAttributes(typeof(XmlRootAttribute), true).Length>0) {
				XmlRootAttribute rootAttribute=(XmlRootAttribute)type.GetCustomAttributes(typeof(XmlRootAttribute), true)[0];
				if (rootAttribute.ElementName!=null && rootAttribute.ElementName.Length>0) {
					return rootAttribute.ElementName;
				}
			}
			return type.Name;
		}

		/// <summary>
		/// Declared type of a field or property; used for both type checks and conversions.
		/// </summary>
		private Type GetMemberType(MemberInfo member)
		{
			if (member.MemberType == MemberTypes.Property) {
				return ((PropertyInfo)member).PropertyType;
			} else if (member.MemberType == MemberTypes.Field) {
				return ((FieldInfo)member).FieldType;
			} else {
				throw new PersistenceException("Only Property and Field members are supported.");
			}
		}

		/// <summary>
		/// Finds the member an element belongs to, checking members in GetMembers order with the
		/// first match winning. A member with an XmlElement attribute matches by its element name,
		/// by its own name when the attribute gives none, or by one of its aliases; other members
		/// match by alias or by their own name, skipping ignored and attribute members. Returns
		/// null when nothing matches.
		/// </summary>
		private MemberInfo GetMemberForElement(MemberInfo[] members, XmlReader reader) {
			if (reader.NodeType!=XmlNodeType.Element) {
				throw new PersistenceException("Reader is not on an element.");
			}
			MemberInfo matchingMember=null;
			foreach (MemberInfo member in members) {
				if (GetInheritedMemberAttributes(member, typeof(XmlElementAttribute)).Length>0) {
					XmlElementAttribute elementAttribute=(XmlElementAttribute)GetInheritedMemberAttributes(member, typeof(XmlElementAttribute))[0];
					// Example: [XmlElement] with no name on Total matches element "Total";
					// [XmlElement("sum")] matches only "sum" or an alias.
					if (elementAttribute.ElementName==null && member.Name==reader.Name) {
						matchingMember=member;
						break;
					} else if (elementAttribute.ElementName==reader.Name) {
						matchingMember=member;
						break;
					} else {
						XmlTypeAliasAttribute[] aliasAttributes=(XmlTypeAliasAttribute[])GetInheritedMemberAttributes(member, typeof(XmlTypeAliasAttribute));
						foreach (XmlTypeAliasAttribute alias in aliasAttributes) {
							if (alias.Alias!=null && alias.Alias.Equals(reader.Name)) {
								matchingMember=member;
								break;
							}
						}
						if (matchingMember!=null) {
							break;
						}
					}
				} else if (GetInheritedMemberAttributes(member, typeof(XmlIgnoreAttribute)).Length==0 &&
					GetInheritedMemberAttributes(member, typeof(XmlAttributeAttribute)).Length==0) {
					foreach (XmlTypeAliasAttribute alias in (XmlTypeAliasAttribute[])GetInheritedMemberAttributes(member, typeof(XmlTypeAliasAttribute))) {
						if (alias.Alias!=null && alias.Alias.Equals(reader.Name)) {
							matchingMember=member;
						}
					}
					if (matchingMember!=null) {
						break;
					}
					if (member.MemberType==MemberTypes.Property) {
						if (((PropertyInfo)member).Name==reader.Name) {
							matchingMember=member;
							break;
						}
					} else if (member.MemberType==MemberTypes.Field) {
						if (((FieldInfo)member).Name==reader.Name) {
							matchingMember=member;
							break;
						}
					} else {
						throw new PersistenceException("Only fields and properties support serialization.");
					}
				}
			}
			return matchingMember;
		}

		/// <summary>
		/// Public instance fields and properties with an XmlAttribute mapping of their own or from
		/// a same-named interface member.
		/// </summary>
		private MemberInfo[] GetAttributeMembers(Type type) {
			ArrayList members=new ArrayList();
			MemberInfo[] foundMembers=type.GetMembers(BindingFlags.Public|BindingFlags.Instance);
			foreach (MemberInfo member in foundMembers) {
				if (member.MemberType==MemberTypes.Field || member.MemberType==MemberTypes.Property) {
					if (GetInheritedMemberAttributes(member, typeof(XmlAttributeAttribute)).Length>0) {
						members.Add(member);
					}
				}
			}
			return (MemberInfo[])members.ToArray(typeof(MemberInfo));
		}

		/// <summary>
		/// Element members are opt-out by default: every public field and property not marked
		/// ignore, attribute or text is included. A type with XmlDefault whose Ignore is true makes
		/// it opt-in, keeping only explicit XmlElement members; XmlDefault is looked up on the type
		/// itself, not its base classes.
		/// </summary>
		private MemberInfo[] GetElementMembers(Type type) {
			ArrayList members=new ArrayList();
			MemberInfo[] foundMembers=type.GetMembers(BindingFlags.Public|BindingFlags.Instance);
			foreach (MemberInfo member in foundMembers) {
				if (member.MemberType==MemberTypes.Property || member.MemberType==MemberTypes.Field) {
					if (GetInheritedMemberAttributes(member, typeof(XmlElementAttribute)).Length>0) {
						members.Add(member);
					} else if (GetInheritedMemberAttributes(member, typeof(XmlIgnoreAttribute)).Length==0 &&
						GetInheritedMemberAttributes(member, typeof(XmlAttributeAttribute)).Length==0 &&
						GetInheritedMemberAttributes(member, typeof(XmlTextAttribute)).Length==0) {
						if (type.GetCustomAttributes(typeof(XmlDefaultAttribute), false).Length>0) {
							XmlDefaultAttribute defaultAttribute=(XmlDefaultAttribute)type.GetCustomAttributes(typeof(XmlDefaultAttribute), false)[0];
							if (!defaultAttribute.Ignore) {
								members.Add(member);
							}
						} else {
							members.Add(member);
						}
					}
				}
			}
			return (MemberInfo[])members.ToArray(typeof(MemberInfo));
		}

		/// <summary>
		/// Throws when two members are marked as text, so callers can rely on a single one.
		/// </summary>
		private MemberInfo GetTextMember(Type type) {
			MemberInfo textMember=null;
			MemberInfo[] members=type.GetMembers(BindingFlags.Instance | BindingFlags.Public);
			foreach (MemberInfo member in members) {
				if (member.MemberType==MemberTypes.Field || member.MemberType==MemberTypes.Property) {
					if (GetInheritedMemberAttributes(member, typeof(XmlTextAttribute)).Length>0) {
						if (textMember!=null) {
							throw new PersistenceException("There can only be one xml text attribute for a given object.");
						}
						textMember=member;
					}
				}
			}
			return textMember;
		}

		/// <summary>
		/// Returns null when the member has no attribute mapping; a mapping with an empty name
		/// falls back to the member's name.
		/// </summary>
		private string GetXmlAttributeName(MemberInfo member) {
			string attributeName=null;
			if (GetInheritedMemberAttributes(member, typeof(XmlAttributeAttribute)).Length>0) {
				attributeName=((XmlAttributeAttribute)GetInheritedMemberAttributes(member, typeof(XmlAttributeAttribute))[0]).AttributeName;
				if (attributeName==null || attributeName.Length<=0) {
					attributeName=member.Name;
				}
			}
			return attributeName;
		}

		private Object[] GetInheritedMemberAttributes(MemberInfo member) {
			return this.GetInheritedMemberAttributes(member,null);
		}

		/// <summary>
		/// Returns the member's own attributes of attributeType, followed by those on a same-named
		/// public field or property of each interface the declaring type implements. The first
		/// interface attribute of a type is always added; for single-use attribute types a later
		/// one is dropped if the member has its own of that type or if it equals the first, and
		/// throws otherwise. The array is typed as attributeType so callers can cast it, e.g. to
		/// XmlTypeAliasAttribute[].
		/// </summary>
		private Object[] GetInheritedMemberAttributes(MemberInfo member, Type attributeType) {
			if (member.MemberType!=MemberTypes.Field && member.MemberType!=MemberTypes.Property) {
				throw new PersistenceException("Only field and property members are supported, not: "+member.MemberType.ToString());
			}
			ArrayList attributes=new ArrayList();
			if (attributeType==null) {
				attributes.AddRange(member.GetCustomAttributes(false));
			} else {
				// inherit is false, so attributes on a base class's declaration of an overridden
				// member are not seen.
				attributes.AddRange(member.GetCustomAttributes(attributeType, false));
			}
			Type[] interfaces=member.DeclaringType.GetInterfaces();
			ArrayList validAttributes=new ArrayList();
			foreach (Type inter in interfaces) {
				MemberInfo interfaceMember=inter.GetMember(member.Name, MemberTypes.Field | MemberTypes.Property, BindingFlags.Instance | BindingFlags.Public).Length>0?inter.GetMember(member.Name, MemberTypes.Field | MemberTypes.Property, BindingFlags.Instance | BindingFlags.Public)[0]:null;
				if (interfaceMember!=null) {
					Object[] inheritedAttributes=(attributeType!=null?interfaceMember.GetCustomAttributes(attributeType, false):interfaceMember.GetCustomAttributes(false));
					if (inheritedAttributes.Length>0) {
						foreach (Object inheritedAttribute in inheritedAttributes) {
							bool foundAttributeOfType=false;
							bool foundDuplicateAttribute=false;
							foreach (Object validAttribute in validAttributes) {
								bool allowMultiple=false;
								if (inheritedAttribute.GetType()==validAttribute.GetType()) {
									// AllowMultiple comes from the attribute class's own
									// AttributeUsage; without one declared directly it stays
									// false.
									if (inheritedAttribute.GetType().GetCustomAttributes(typeof(AttributeUsageAttribute), false).Length>0) {
										allowMultiple=((AttributeUsageAttribute)inheritedAttribute.GetType().GetCustomAttributes(typeof(AttributeUsageAttribute), false)[0]).AllowMultiple;
									}
									if (!allowMultiple) {
										if (attributes!=null) {
											foreach (Object attribute in attributes) {
												if (attribute.GetType().Equals(validAttribute.GetType())) {
													foundAttributeOfType=true;
													break;
												}
											}
										}
										if (!foundAttributeOfType) {
											if (!inheritedAttribute.Equals(validAttribute)) {
												throw new PersistenceException("Implemented interfaces have identical attribute types with different attribute values for the same member, and multiple attributes are not supported.");
											}
											foundDuplicateAttribute=true;
										}
									}
								}
							}
							if (!foundDuplicateAttribute && !foundAttributeOfType) {
								validAttributes.Add(inheritedAttribute);
							}
						}
					}
				}
			}
			if (validAttributes!=null && validAttributes.Count>0) {
				attributes.AddRange(validAttributes);
			}
			return (attributeType==null?(Object[])attributes.ToArray(typeof(object)):(Object[])attributes.ToArray(attributeType));
		}

		/// <summary>
		/// True when persistableType must be written: the runtime type is neither an alias type of
		/// member nor its declared type. For array members a non-array item is compared with the
		/// element type. Example: declared Object[] with an Int32 item gives true; declared Int32[]
		/// with an Int32 item gives false.
		/// </summary>
		private bool IncludeType(MemberInfo member, Type type) {
			bool included=true;
			XmlTypeAliasAttribute[] aliasAttributes=(XmlTypeAliasAttribute[])GetInheritedMemberAttributes(member, typeof(XmlTypeAliasAttribute));
			if (aliasAttributes.Length>0) {
				foreach (XmlTypeAliasAttribute alias in aliasAttributes) {
					if (alias.Type.Equals(type)) {
						included=false;
						break;
					}
				}
			}
			Type memberType=this.GetMemberType(member);
			if (memberType.IsArray && !type.IsArray) {
				memberType=memberType.GetElementType();
			}
			if (type.Equals(memberType)) {
				included=false;
			}
			return included;
		}

		/// <summary>
		/// Value overload; a null value has no type to compare and throws.
		/// </summary>
		private bool IncludeType(MemberInfo member, Object value) {
			if (value!=null) {
				return this.IncludeType(member, value.GetType());
			} else {
				throw new PersistenceException("Cannot derive type attribute presence from null value.");
			}
		}

		/// <summary>
		/// Alias name to type, used when reading; Hashtable.Add throws if a member declares the
		/// same alias twice.
		/// </summary>
		private Hashtable GetAliasTypeTable(MemberInfo member) {
			Hashtable aliasTable=new Hashtable();
			XmlTypeAliasAttribute[] aliasAttributes=(XmlTypeAliasAttribute[])GetInheritedMemberAttributes(member, typeof(XmlTypeAliasAttribute));
			foreach (XmlTypeAliasAttribute aliasAttribute in aliasAttributes) {
				aliasTable.Add(aliasAttribute.Alias, aliasAttribute.Type);
			}
			return aliasTable;
		}

		/// <summary>
		/// Type to alias name, used when writing; Hashtable.Add throws if two aliases name the same
		/// type.
		/// </summary>
		private Hashtable GetTypeAliasTable(MemberInfo member) {
			Hashtable aliasTable=new Hashtable();
			XmlTypeAliasAttribute[] aliasAttributes=(XmlTypeAliasAttribute[])GetInheritedMemberAttributes(member, typeof(XmlTypeAliasAttribute));
			foreach (XmlTypeAliasAttribute aliasAttribute in aliasAttributes) {
				aliasTable.Add(aliasAttribute.Type, aliasAttribute.Alias);
			}
			return aliasTable;
		}

		/// <summary>
		/// String form of a simple or simple-array member, null for a null value; array items are
		/// joined by single spaces with null items left out.
		/// </summary>
		private string GetSimpleMemberValue(Object instance, MemberInfo member) {
			Type valueType=GetMemberType(member);
			Object value=GetMemberValue(instance, member);
			if (value!=null) {
				if (IsSimpleType(valueType)) {
					return ConvertSimpleTypeToString(value);
				} else if (IsSimpleDataTypeArray(valueType)) {
					StringBuilder elementBuilder=new StringBuilder();
					foreach (Object simpleValue in (ICollection)value) {
						if (simpleValue!=null) {
							if (elementBuilder.Length>0) {
								elementBuilder.Append(' ');
							}
							elementBuilder.Append(ConvertSimpleTypeToString(simpleValue));
						}
					}
					return elementBuilder.ToString();
				} else {
					throw new PersistenceException("Member type isn't simple: "+valueType);
				}
			} else {
				return null;
			}
		}

		/// <summary>
		/// Reads a property through its getter or a field directly; other member kinds throw.
		/// </summary>
		private Object GetMemberValue(Object instance, MemberInfo member) {
			if (log.IsDebugEnabled) {
				log.Debug("Retrieving value for member: "+member.Name);
			}
			if (member.MemberType==MemberTypes.Property) {
				return ((PropertyInfo)member).GetValue(instance, null);
			} else if (member.MemberType==MemberTypes.Field) {
				return ((FieldInfo)member).GetValue(instance);
			} else {
				throw new PersistenceException("Only Property and Field members are supported.");
			}						
		}

		/// <summary>
		/// Writes a property through its setter or a field directly; other member kinds throw.
		/// </summary>
		private void SetMemberValue(Object instance, Object value, MemberInfo member) {
			if (member.MemberType==MemberTypes.Property) {
				((PropertyInfo)member).SetValue(instance, value, null);
			} else if (member.MemberType==MemberTypes.Field) {
				((FieldInfo)member).SetValue(instance, value);
			} else {
				throw new PersistenceException("Only Property and Field members are supported.");
			}		
		}

		private bool CheckElementConsistency(Object[] value) {
			bool consitent=true;
			Type elementType=value.GetType().GetElementType();
			foreach (Object obj in value) {
				if (obj.GetType()!=elementType) {
					consitent=false;
					break;
				}
			}
			return consitent;
		}

		/// <summary>
		/// True when type implements IPersistable directly or through a base class or another
		/// interface.
		/// </summary>
		private bool IsPersistable(Type type) {
			Type[] interfaces=type.GetInterfaces();
			foreach (Type type2 in interfaces) {
				if (type2==typeof(IPersistable)) {
					return true;
				}
			}
			return false;
		}

		private bool IsSimpleDataTypeArray(Type type) {
			if (type.IsArray && IsSimpleType(type.GetElementType())) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Inverse of ConvertStringToType. Arrays join their items' strings with single spaces,
		/// e.g. {1,2,3} gives "1 2 3"; DateTime uses DATE_FORMAT; strings pass through unchanged;
		/// the rest use XmlConvert's schema forms, e.g. true gives "true" and 1.5 gives "1.5".
		/// </summary>
		private string ConvertSimpleTypeToString(Object value) {
			if (value.GetType().IsArray) {
				StringBuilder builder=new StringBuilder();
				foreach (Object obj in (ICollection)value) {
					if (builder.Length>0) {
						builder.Append(' ');
					}
					builder.Append(ConvertSimpleTypeToString(obj));
				}
				return builder.ToString();
			} else if (value==null) {
				return "";
			} else if (value.GetType()==typeof(Boolean)) {
				return XmlConvert.ToString((bool)value);
			} else if (value.GetType()==typeof(Byte)) {
				return XmlConvert.ToString((byte)value);
			} else if (value.GetType()==typeof(Char)) {
				return XmlConvert.ToString((char)value);
			} else if (value.GetType()==typeof(DateTime)) {
				return ((DateTime)value).ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
			} else if (value.GetType()==typeof(Decimal)) {
				return XmlConvert.ToString((decimal)value);
			} else if (value.GetType()==typeof(Double)) {
				return XmlConvert.ToString((double)value);
			} else if (value.GetType()==typeof(Guid)) {
				return XmlConvert.ToString((Guid)value);
			} else if (value.GetType()==typeof(Int16)) {
				return XmlConvert.ToString((short)value);
			} else if (value.GetType()==typeof(Int32)) {
				return XmlConvert.ToString((int)value);
			} else if (value.GetType()==typeof(Int64)) {
				return XmlConvert.ToString((long)value);
			} else if (value.GetType()==typeof(SByte)) {
				return XmlConvert.ToString((sbyte)value);
			} else if (value.GetType()==typeof(Single)) {
				return XmlConvert.ToString((float)value);
			} else if (value.GetType()==typeof(String)) {
				return (string)value;
			} else if (value.GetType()==typeof(TimeSpan)) {
				return XmlConvert.ToString((TimeSpan)value);
			} else if (value.GetType()==typeof(UInt16)) {
				return XmlConvert.ToString((UInt16)value);
			} else if (value.GetType()==typeof(UInt32)) {
				return XmlConvert.ToString((UInt32)value);
			} else if (value.GetType()==typeof(UInt64)) {
				return XmlConvert.ToString((UInt64)value);
			} else {
				throw new PersistenceException("Invalid object type: "+value.GetType().Name);
			}
	
		}

		/// <summary>
		/// Parses text from attributes or element content into type; null stays null. Array types
		/// split on single spaces and convert each part, returning an array typed to the element
		/// type, e.g. "1 2 3" for Int32[] gives {1,2,3}. XmlConvert throws FormatException on
		/// malformed text such as "yes" for Boolean, and unsupported types throw
		/// PersistenceException.
		/// </summary>
		private Object ConvertStringToType(string value, Type type) {
			if (value==null) {
				return null;
			} else if (type.IsArray) {
				ArrayList simpleValues=new ArrayList();
				string[] elementStrings=value.Split(' ');
				foreach (string simpleValue in elementStrings) {
					simpleValues.Add(ConvertStringToType(simpleValue, type.GetElementType()));
				}
				return simpleValues.ToArray(type.GetElementType());
			} else if (type==typeof(Boolean)) {
				return XmlConvert.ToBoolean(value);
			} else if (type==typeof(Byte)) {
				return XmlConvert.ToByte(value);
			} else if (type==typeof(Char)) {
				return XmlConvert.ToChar(value);
			} else if (type==typeof(DateTime)) {
				// Accepts the DATE_FORMAT text written by ConvertSimpleTypeToString.
				return XmlConvert.ToDateTime(value);
			} else if (type==typeof(Decimal)) {
				return XmlConvert.ToDecimal(value);
			} else if (type==typeof(Double)) {
				return XmlConvert.ToDouble(value);
			} else if (type==typeof(Guid)) {
				return XmlConvert.ToGuid(value);
			} else if (type==typeof(Int16)) {
				return XmlConvert.ToInt16(value);
			} else if (type==typeof(Int32)) {
				return XmlConvert.ToInt32(value);
			} else if (type==typeof(Int64)) {
				return XmlConvert.ToInt64(value);
			} else if (type==typeof(SByte)) {
				return XmlConvert.ToSByte(value);
			} else if (type==typeof(Single)) {
				return XmlConvert.ToSingle(value);
			} else if (type==typeof(String)) {
				return value;
			} else if (type==typeof(TimeSpan)) {
				return XmlConvert.ToTimeSpan(value);
			} else if (type==typeof(UInt16)) {
				return XmlConvert.ToUInt16(value);
			} else if (type==typeof(UInt32)) {
				return XmlConvert.ToUInt32(value);
			} else if (type==typeof(UInt64)) {
				return XmlConvert.ToUInt64(value);
			} else {
				throw new PersistenceException("Invalid attribute type: "+type.FullName);
			}
		}
	}
}
