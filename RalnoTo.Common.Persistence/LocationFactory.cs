using System;
using System.IO;
using System.Text;
using RalnoTo.Common.Persistence.Attribute.Xml;

namespace RalnoTo.Common.Persistence
{
	/// <summary>
	/// A factory class that creates different types of <see cref="ILocation"/>
	/// instances.
	/// </summary>
	/// <remarks>
	/// <para>
	/// There are several permutations of settings on the <see cref="LocationFactory"/>
	/// to allow multiple options on persistence. One way to classify some options is to
	/// look at three groups:
	/// </para>
	/// 
	/// <para>
	/// <list type="bullet">
	/// <item>
	/// <description>Persistence Mechanism - describes the format the data will be persisted to.</description>
	/// </item>
	/// <item>
	/// <description>Persistence Location - describes where the data is persisted to.</description>
	/// </item>
	/// <item>
	/// <description>XPath - the root node where the data will be located.</description>
	/// </item>
	/// </list>
	/// </para>
	/// 
	/// <para>
	/// Typically, we know what format we want to persist to, usually XML, so that's taken care
	/// of with the <see cref="PersisterFactory"/>. The way in which you want to use the
	/// <see cref="LocationFactory"/> will be a combination of how you want to persist the
	/// information and whether you think the object being persisted might conflict
	/// with another object being persisted.
	/// </para>
	/// 
	/// <para>
	/// I'll begin the discussion with the XPath because it's the easiest to talk about.
	/// The <see cref="XmlRootAttribute"/> is what is assigned to an object that
	/// gives the root name of an object in an XML document. By default, if the root attribute
	/// is not present, the type name is used. I suggest assigning an <see cref="XmlRootAttribute"/> to
	/// every class you use where possible to avoid conflicts.
	/// </para>
	/// 
	/// <para>
	/// So for instance, for each persistable class you should assign a root element
	/// of a unique name. If you don't assign one, and you try to persist objects that
	/// are of the same type, you'll overwrite the original, and cause problems.
	/// </para>
	/// 
	/// <para>
	/// Typically, you won't have to worry about using the XPath unless you have objects
	/// that share the same type. In that case, you will want
	/// the interfaces that do not let you specify an XPath [e.g..
	/// <see cref="LocationFactory.GetXPathFileLocation(string,System.Type)"/>]. 
	/// The reason being, if you do specify an XPath, you would have to have a way
	/// to identify the unique path. Most programmers specify the file, and then assume
	/// the root element of a class will be the class name.
	/// </para> 
	/// 
	/// <para>
	/// The most common persistence location would be a file. That's what most of the methods
	/// on this factory use. They specify a file base persistence location.
	/// </para>
	/// 
	/// <para>
	/// We can combine all three concepts to get different scenarios. Those with a lot
	/// of parameters I typically use, and don't worry about the scenarios with fewer parameters.
	/// </para>
	/// </remarks>
	public class LocationFactory
	{
		/// <summary>
		/// Takes a class type and derives the xpath location for
		/// retrieving it out of an XML file.
		/// </summary>
		/// <param name="type">The class whose xpath to derive.</param>
		/// <returns>The XPath for the location of the class in an XML document.</returns>
		/// <remarks>
		/// <para>
		/// If the <paramref name="type"/> does not implement <see cref="IPersistable"/>,
		/// a <see cref="PersistenceException"/> is thrown.
		/// </para>
		/// 
		/// <para>
		/// This method looks attempts to locate an <see cref="XmlRootAttribute"/> on the
		/// specified <paramref name="type"/>. If one is present, then the <see cref="XmlRootAttribute.ElementName"/>
		/// is retrieved and used to build the XPath hierarchy. If an <see cref="XmlRootAttribute"/>
		/// is not present on the object, the unqualified name of the <paramref name="type"/>
		/// is used.
		/// </para>
		/// 
		/// <para>
		/// The XPath hierarchy created is always absolute from the root element.
		/// </para>
		/// </remarks>
		private static string GetXPath(Type type)
		{
			// Only interfaces the type implements directly or inherits are checked, so a type that
			// merely derives from a class with a matching name, or one marked some other way,
			// fails here with a PersistenceException before any XPath is built.
			if(Array.IndexOf(type.GetInterfaces(),typeof(IPersistable)) < 0)
			{
				throw new PersistenceException("Type is not a persistable root.");
			}
			// The false argument means an XmlRoot declared on a base class is ignored; a derived
			// type without its own XmlRoot falls back to its bare type name.
			object[] attributes = type.GetCustomAttributes(typeof(XmlRootAttribute),false);
			string typeName;
			if(attributes != null && attributes.Length > 0)
			{
				// XmlRootAttribute does not allow multiple use, so this branch guards against a
				// custom attribute source rather than normal compilation.
				if(attributes.Length != 1)
				{
					throw new PersistenceException("More than one XmlRoot attribute found.");
				}
				XmlRootAttribute att = (XmlRootAttribute) attributes[0];
				// ElementName may be empty when XmlRoot is given without a name, in which case the
				// type name is used instead.
				typeName = (att.ElementName != null && att.ElementName.Length > 0) ? att.ElementName : type.Name;
			}
			else
			{
				// Type.Name is unqualified and, for a nested type, omits the enclosing type, so
				// two types with the same short name in different namespaces map to the same
				// XPath.
				typeName = type.Name;
			}
			// The result is always absolute, for example a type marked XmlRoot("foo") gives "/foo"
			// and an unmarked class Bar gives "/Bar".
			return "/" + typeName;
		}
		/// <summary>
		/// Takes a class type and derives the xpath location for
		/// retrieving it out of an XML file.  This version includes
		/// namespace elements in the directory structure built.
		/// </summary>
		/// <param name="type">The class whose xpath to derive.</param>
		/// <returns>The XPath for the location of the class in an XML document.</returns>
		/// <remarks>
		/// <para>
		/// If the <paramref name="type"/> does not implement <see cref="IPersistable"/>,
		/// a <see cref="PersistenceException"/> is thrown.
		/// </para>
		/// 
		/// <para>
		/// This method looks attempts to locate an <see cref="XmlRootAttribute"/> on the
		/// specified <paramref name="type"/>. If one is present, then the <see cref="XmlRootAttribute.ElementName"/>
		/// is retrieved and used to build the XPath hierarchy. If an <see cref="XmlRootAttribute"/>
		/// is not present on the object, the unqualified name of the <paramref name="type"/>
		/// is used.
		/// </para>
		/// 
		/// <para>
		/// Additionally, the location is built based on the namespace style structure in the
		/// dot delimited name. Each square bracketed element below is each part of the dot delimited
		/// name returned from <see cref="Type.Namespace"/>. The general form is 
		/// <c>/[1]/[2]/[3]/.../[typeName]</c>.
		/// </para>
		/// 
		/// <para>
		/// The XPath hierarchy created is always absolute from the root element.
		/// </para>
		/// </remarks>
		private static string GetXPathForNamespace(Type type)
		{
			// This check duplicates the one in GetXPath, which is called later; repeating it here
			// makes the failure happen before any namespace work is done.
			if(Array.IndexOf(type.GetInterfaces(),typeof(IPersistable)) < 0)
			{
				throw new PersistenceException("Type is not a persistable root.");
			}
			string typeNamespace = type.Namespace;
			StringBuilder sb = new StringBuilder();

			// A type in the global namespace has a null Namespace, and the result is then the same
			// as GetXPath alone.
			if(typeNamespace != null)
			{
				// Each dot-separated segment becomes one element, for example namespace A.B with
				// class C gives "/A/B/C".
				string[] namespaces = typeNamespace.Split('.');
				foreach(string nameSpace in namespaces)
				{
					sb.Append('/').Append(nameSpace);
				}
			}
			// GetXPath already starts with "/", so no separator is appended between the namespace
			// path and the type element.
			sb.Append(GetXPath(type));
			return sb.ToString();
		}
		/// <summary>
		/// Gets a file <see cref="ILocation"/> from the string filename.
		/// </summary>
		/// <param name="filename">A string representing the filename.</param>
		/// <returns>A file <see cref="ILocation"/> object.</returns>
		/// <remarks>
		/// <para>
		/// This only builds the <see cref="ILocation"/> object. You can modify the behavior
		/// of the <see cref="ILocation"/> by passing it to the <see cref="IPersister"/>.
		/// </para>
		/// 
		/// <para>
		/// This is the most simplistic method for persisting an object. This method is suitable
		/// when persisting an object that is not within another XML structure. For example,
		/// see this full hierarchy:
		/// </para>
		/// 
		/// <code>
		/// ILocation location = LocationFactory.GetFileLocation("foo.obj");
		/// ILocation location2 = LocationFactory.GetFileLocation("foo.xml");
		/// Foo foo = new Foo();
		/// PersisterFactory.GetPersister().Write(location,foo);
		/// PersisterFactory.GetPersister().Write(location2,foo);
		/// </code>
		/// 
		/// <para>
		/// <example>
		/// Below are the two results from the calls to the <c>Write</c>. The first does not
		/// encapsulate the object in an XML structure, whereas the second does. If you look
		/// at foo.obj, any other <c>Write</c>s to that file will overwrite the previous
		/// write.
		/// </example>
		/// </para>
		/// 
		/// <code lang="XML">
		/// <![CDATA[
		/// <Foo>
		///   <BarField>some value</BarField>
		///   <BarField2>another value</BarField2>
		/// </Foo>
		/// 
		/// <root>
		///   <BarField>some value</BarField>
		///   <BarField2>another value</BarField2>
		/// </root>
		/// ]]>
		/// </code>
		/// </remarks>
		public static ILocation GetFileLocation(string filename)
		{
			return new Impl.FileLocation(filename);
		}
		/// <summary>
		/// Gets a stream <see cref="ILocation"/> for the provided stream.
		/// </summary>
		/// <param name="stream">A <see cref="Stream"/> object to use as the persistence location.</param>
		/// <returns>A stream <see cref="ILocation"/> object.</returns>
		/// <remarks>
		/// <para>
		/// Persisting an object to a stream uses the persister object to write out data.
		/// Consider the following:
		/// </para>
		/// 
		/// <code>
		/// MemoryStream stream = new MemoryStream();
		/// byte[] data;
		/// ILocation location = LocationFactory.GetStreamLocation(stream);
		/// PersisterFactory.GetPersister().Write(location,new Foo());
		/// data = stream.ToArray();
		/// </code>
		/// </remarks>
		public static ILocation GetStreamLocation(Stream stream)
		{
			return new Impl.StreamLocation(stream);
		}
		/// <summary>
		/// Gets a text location based on the specified <see cref="TextReader"/> and
		/// <see cref="TextWriter"/>.
		/// </summary>
		/// <param name="reader">A <see cref="TextReader"/> to use as the source of
		/// the persisted data.</param>
		/// <param name="writer">A <see cref="TextWriter"/> to use as the source
		/// of the persisted data.</param>
		/// <returns>A text <see cref="ILocation"/> object.</returns>
		/// <remarks>
		/// <para>
		/// The <see cref="ILocation"/> returned from this method will not necessarily be
		/// able to do both reads and writes, you need to determine this through
		/// the <see cref="ILocation.IsMechanismSupported(EPersistenceMechanism)"/>.
		/// </para>
		/// 
		/// <para>
		/// This method follows the same basic syntax as the stream location. For
		/// example,
		/// </para>
		/// 
		/// <code>
		/// StringBuilder sb = new StringBuilder();
		/// Foo foo = new Foo();
		/// StringWriter sw = new StringWriter(sb);
		/// ILocation located = LocationFactory.GetTextLocation(null,sw);
		/// PersisterFactory.GetPersister().Write(located,foo);
		/// </code>
		/// </remarks>
		public static ILocation GetTextLocation(TextReader reader, TextWriter writer)
		{
			return new Impl.TextLocation(reader,writer);
		}
		/// <summary>
		/// Represents the location of the specified object in the
		/// provided file.
		/// </summary>
		/// <param name="filename">Name of the file containing a persisted object.</param>
		/// <param name="type">Type of the persisted object to retrieve.</param>
		/// <param name="includeNamespace">True if the element is appended at the end
		/// of the Namespace's name path. This is automatically
		/// done by the framework if the object is serialized
		/// as a type, but is not if the element is 
		/// constructed via strings.</param>
		/// <returns>The location of the specified object in the specified file.</returns>
		/// <remarks>
		/// This method should be used to locate the object only
		/// in arrays when multiple types of the same class are stored
		/// in the array.
		/// <para>
		/// In .NET, every object must extend System.Object. Therefore,
		/// every object has two basic classes - the type of the object and
		/// the inherited class being System.Object.  As such, this method
		/// allows you to specify the root object being stored by using a
		/// concrete <see cref="System.Type"/>.
		/// </para>
		/// <para>
		/// This comes into play when you have objects being serialized
		/// in a collection.  For instance, consider the 
		/// System.Collections.ArrayList that holds two types of objects
		/// - a class named Class1 and another named Class2.  If you specified
		/// xpath to be "/ArrayList/", it would find the first node and
		/// return the objects located there.  This is due to how .NET
		/// serializes the objects - it encapsulates the object in an
		/// element which has the elementName() of the class name.
		/// A sample XML document is listed below:
		/// </para>
		/// 
		/// <code lang="XML">
		/// <![CDATA[
		///	<ArrayList>
		///		<Class1>
		///			<someInitField>1</someInitField>
		///		</Class1>
		///		<Class2>
		///			<anotherInitField>1</anotherInitField>
		///		</Class2>
		///	</ArrayList>
		/// ]]>
		/// </code>
		/// 
		/// <para>
		/// In this document, you only see one element- ArrayList.  The
		/// intermediate elements (Class1 and Class2) are not shown
		/// because the ArrayList items are not encapsulated.  However,
		/// because they are encapsulated by the overall element- 
		/// ArrayList, they can be located by using the
		/// correct xpath.  It looks something like:
		/// </para>
		/// 
		/// <code>
		///	/ArrayList/Class1
		///	/ArrayList/Class2
		/// </code>
		/// 
		/// <para>
		/// Thus, this method takes an XML filename, an xpath string,
		/// and a type.  It creates another xpath with the data
		/// provided for the location.  Therefore, using the
		/// provided example for a file containing that XML, a
		/// call to retrieve Class1 would look like:
		/// </para>
		/// 
		/// 
		/// <code>
		/// 	ILocation location = LocationFactory.getXPathFileLocation("filename.xml","/ArrayList",Class1);
		///		Class1 class1 = (Class1) PersisterFactory.GetPersister().load(location);
		/// </code>
		/// 
		/// <para>
		/// Hope that clears up the answer.
		/// </para>
		/// 
		/// </remarks>
		public static ILocation GetXPathFileLocation(string filename, Type type,
			bool includeNamespace)
		{
			// Both branches validate that the type implements IPersistable and throw
			// PersistenceException otherwise.
			if(includeNamespace)
				return new Impl.XPathFileLocation(filename,GetXPathForNamespace(type));
			else
				return new Impl.XPathFileLocation(filename,GetXPath(type));
		}
		/// <summary>
		/// Represents the location of the specified object in the
		/// provided file.
		/// </summary>
		/// <param name="filename">Name of the file containing a persisted object.</param>
		/// <param name="parentXPath">The xpath of the parent location containing
		///     the object.</param>
		/// <param name="type">Type of the persisted object to retrieve.</param>
		/// <param name="includeNamespace">True if the element is appended at the end
		/// of the Namespace's name path. This is automatically
		/// done by the framework if the object is serialized
		/// as a type, but is not if the element is 
		/// constructed via strings.</param>
		/// <returns>The location of the specified object in the specified file.</returns>
		/// <remarks>
		/// This method should be used to locate the object only
		/// in arrays when multiple types of the same class are stored
		/// in the array.
		/// <para>
		/// In .NET, every object must extend System.Object. Therefore,
		/// every object has two basic classes - the type of the object and
		/// the inherited class being System.Object.  As such, this method
		/// allows you to specify the root object being stored by using a
		/// concrete <see cref="System.Type"/>.
		/// </para>
		/// <para>
		/// This comes into play when you have objects being serialized
		/// in a collection.  For instance, consider the 
		/// System.Collections.ArrayList that holds two types of objects
		/// - a class named Class1 and another named Class2.  If you specified
		/// xpath to be "/ArrayList/", it would find the first node and
		/// return the objects located there.  This is due to how .NET
		/// serializes the objects - it encapsulates the object in an
		/// element which has the elementName() of the class name.
		/// A sample XML document is listed below:
		/// </para>
		/// 
		/// <code lang="XML">
		/// <![CDATA[
		///	<ArrayList>
		///		<Class1>
		///			<someInitField>1</someInitField>
		///		</Class1>
		///		<Class2>
		///			<anotherInitField>1</anotherInitField>
		///		</Class2>
		///	</ArrayList>
		/// ]]>
		/// </code>
		/// 
		/// <para>
		/// In this document, you only see one element- ArrayList.  The
		/// intermediate elements (Class1 and Class2) are not shown
		/// because the ArrayList items are not encapsulated.  However,
		/// because they are encapsulated by the overall element- 
		/// ArrayList, they can be located by using the
		/// correct xpath.  It looks something like:
		/// </para>
		/// 
		/// <code>
		///	/ArrayList/Class1
		///	/ArrayList/Class2
		/// </code>
		/// 
		/// <para>
		/// Thus, this method takes an XML filename, an xpath string,
		/// and a type.  It creates another xpath with the data
		/// provided for the location.  Therefore, using the
		/// provided example for a file containing that XML, a
		/// call to retrieve Class1 would look like:
		/// </para>
		/// 
		/// 
		/// <code>
		/// 	ILocation location = LocationFactory.getXPathFileLocation("filename.xml","/ArrayList",Class1);
		///		Class1 class1 = (Class1) PersisterFactory.GetPersister().load(location);
		/// </code>
		/// 
		/// <para>
		/// Hope that clears up the answer.
		/// </para>
		/// 
		/// </remarks>
		public static ILocation GetXPathFileLocation(string filename,
			string parentXPath, Type type, bool includeNamespace)
		{

			// The type path always begins with "/", so a parentXPath ending in "/" produces a
			// doubled slash, for example "/ArrayList/" plus "/Class1" gives "/ArrayList//Class1".
			string append;
			if(includeNamespace)
				append = GetXPathForNamespace(type);
			else
				append = GetXPath(type);

			// The parent path is not validated or trimmed; a null parentXPath concatenates as an
			// empty string and the result is just the type path.
			string xpath = parentXPath + append;
			return new Impl.XPathFileLocation(filename,xpath);
		}
		/// <summary>
		/// Major convenience method to allow the developer to pass in the
		/// object being persisted, and have method do all
		/// necessary tasks to persist the object to a file.
		/// </summary>
		/// <param name="filename">Name of the file containing a persisted object.</param>
		/// <param name="rootObject">Root object in the XML to persist.</param>
		/// <param name="includeNamespace">True if the element is appended at the end
		/// of the Namespace's name path. This is automatically
		/// done by the framework if the object is serialized
		/// as a type, but is not if the element is 
		/// constructed via strings.</param>
		/// <returns><see cref="ILocation"/> object to represent data.</returns>
		/// <remarks>
		/// This method should be used to locate the object only
		/// in arrays when multiple types of the same class are stored
		/// in the array.
		/// <para>
		/// This method is extremely simple to use.  Consider the following example:
		/// </para>
		/// 
		/// <code lang="C#">
		///		ILocation location = LocationFactory.getXPathFileLocation("filename.xml",persistableObject);
		///		IPersisterPersister persister = PersisterFactory.GetPersister();
		///		persister.persist(location,persistableObject);
		/// </code>
		/// 
		/// <para>
		/// As complicated as all the methods in the framework can be, if you get them boiled down like
		/// this example shows, you see that it's very simple to use the framework.  You create your
		/// location object, and then persist the object with that location.
		/// </para>
		/// 
		/// </remarks>
		public static ILocation GetXPathFileLocation(string filename,
			IPersistable rootObject, bool includeNamespace)
		{
			// The runtime type of the object is used, not the declared type, so a subclass
			// instance resolves to the subclass root element.
			return GetXPathFileLocation(filename,rootObject.GetType(),includeNamespace);
		}
		/// <summary>
		/// Major convenience method to allow the developer to pass in the
		/// object being persisted, and have method do all
		/// necessary tasks to persist the object to a file.
		/// </summary>
		/// <param name="filename">Name of the file containing a persisted object.</param>
		/// <param name="parentXPath">The xpath of the parent location containing
		///     the object.</param>
		/// <param name="rootObject">Root object in the XML to persist.</param>
		/// <param name="includeNamespace">True if the element is appended at the end
		/// of the Namespace's name path. This is automatically
		/// done by the framework if the object is serialized
		/// as a type, but is not if the element is 
		/// constructed via strings.</param>
		/// <returns><see cref="ILocation"/> object to represent data.</returns>
		/// <remarks>
		/// This method should be used to locate the object only
		/// in arrays when multiple types of the same class are stored
		/// in the array.
		/// <para>
		/// This method is extremely simple to use.  Consider the following example:
		/// </para>
		/// 
		/// <code lang="C#">
		///		ILocation location = LocationFactory.getXPathFileLocation("filename.xml",persistableObject);
		///		IPersisterPersister persister = PersisterFactory.GetPersister();
		///		persister.persist(location,persistableObject);
		/// </code>
		/// 
		/// <para>
		/// As complicated as all the methods in the framework can be, if you get them boiled down like
		/// this example shows, you see that it's very simple to use the framework.  You create your
		/// location object, and then persist the object with that location.
		/// </para>
		/// 
		/// </remarks>
		public static ILocation GetXPathFileLocation(string filename,
			string parentXPath, IPersistable rootObject, bool includeNamespace)
		{
			// A null rootObject throws NullReferenceException here before any location is built.
			return GetXPathFileLocation(filename,parentXPath,
				rootObject.GetType(),includeNamespace);
		}
		/// <summary>
		/// Represents the location of the specified object in the
		/// provided file.
		/// </summary>
		/// <param name="filename">Name of the file containing a persisted object.</param>
		/// <param name="type">Type of the persisted object to retrieve.</param>
		/// <returns>The location of the specified object in the specified file.</returns>
		/// <remarks>
		/// This method should be used to locate the object only
		/// in arrays when multiple types of the same class are stored
		/// in the array.
		/// <para>
		/// In .NET, every object must extend System.Object. Therefore,
		/// every object has two basic classes - the type of the object and
		/// the inherited class being System.Object.  As such, this method
		/// allows you to specify the root object being stored by using a
		/// concrete <see cref="System.Type"/>.
		/// </para>
		/// <para>
		/// This comes into play when you have objects being serialized
		/// in a collection.  For instance, consider the 
		/// System.Collections.ArrayList that holds two types of objects
		/// - a class named Class1 and another named Class2.  If you specified
		/// xpath to be "/ArrayList/", it would find the first node and
		/// return the objects located there.  This is due to how .NET
		/// serializes the objects - it encapsulates the object in an
		/// element which has the elementName() of the class name.
		/// A sample XML document is listed below:
		/// </para>
		/// 
		/// <code lang="XML">
		/// <![CDATA[
		///	<ArrayList>
		///		<Class1>
		///			<someInitField>1</someInitField>
		///		</Class1>
		///		<Class2>
		///			<anotherInitField>1</anotherInitField>
		///		</Class2>
		///	</ArrayList>
		/// ]]>
		/// </code>
		/// 
		/// <para>
		/// In this document, you only see one element- ArrayList.  The
		/// intermediate elements (Class1 and Class2) are not shown
		/// because the ArrayList items are not encapsulated.  However,
		/// because they are encapsulated by the overall element- 
		/// ArrayList, they can be located by using the
		/// correct xpath.  It looks something like:
		/// </para>
		/// 
		/// <code>
		///	/ArrayList/Class1
		///	/ArrayList/Class2
		/// </code>
		/// 
		/// <para>
		/// Thus, this method takes an XML filename, an xpath string,
		/// and a type.  It creates another xpath with the data
		/// provided for the location.  Therefore, using the
		/// provided example for a file containing that XML, a
		/// call to retrieve Class1 would look like:
		/// </para>
		/// 
		/// 
		/// <code>
		/// 	ILocation location = LocationFactory.getXPathFileLocation("filename.xml","/ArrayList",Class1);
		///		Class1 class1 = (Class1) PersisterFactory.GetPersister().load(location);
		/// </code>
		/// 
		/// <para>
		/// Hope that clears up the answer.
		/// </para>
		/// 
		/// </remarks>
		public static ILocation GetXPathFileLocation(string filename, Type type)
		{
			// Defaults to no namespace prefix, so the XPath is just the root element of the type.
			return GetXPathFileLocation(filename,type,false);
		}
		/// <summary>
		/// Major convenience method to allow the developer to pass in the
		/// object being persisted, and have this method do all
		/// necessary tasks to persist the object to a file.
		/// </summary>
		/// <param name="filename">Name of the file containing a persisted object.</param>
		/// <param name="rootObject">Root object in the XML to persist.</param>
		/// <returns><see cref="ILocation"/> object to represent data.</returns>
		/// <remarks>
		/// This method should be used to locate the object only
		/// in arrays when multiple types of the same class are stored
		/// in the array.
		/// <para>
		/// This method is extremely simple to use.  Consider the following example:
		/// </para>
		/// 
		/// <code lang="C#">
		///		ILocation location = LocationFactory.getXPathFileLocation("filename.xml",persistableObject);
		///		IPersisterPersister persister = PersisterFactory.GetPersister();
		///		persister.persist(location,persistableObject);
		/// </code>
		/// 
		/// <para>
		/// As complicated as all the methods in the framework can be, if you get them boiled down like
		/// this example shows, you see that it's very simple to use the framework.  You create your
		/// location object, and then persist the object with that location.
		/// </para>
		/// </remarks>
		public static ILocation GetXPathFileLocation(string filename, IPersistable rootObject)
		{
			// Delegates with includeNamespace false, giving the same XPath as the Type overload
			// for the object's runtime type.
			return GetXPathFileLocation(filename,rootObject,false);
		}
		/// <summary>
		/// Represents the location of the specified object in the
		/// provided file.
		/// </summary>
		/// <param name="filename">Name of the file containing a persisted object.</param>
		/// <param name="parentXPath">XPath locating the parent of the object.</param>
		/// <param name="type">Type of the persisted object to retrieve.</param>
		/// <returns>The location of the specified object in the specified file.</returns>
		/// <remarks>
		/// This method should be used to locate the object only
		/// in arrays when multiple types of the same class are stored
		/// in the array.
		/// <para>
		/// In .NET, every object must extend System.Object. Therefore,
		/// every object has two basic classes - the type of the object and
		/// the inherited class being System.Object.  As such, this method
		/// allows you to specify the root object being stored by using a
		/// concrete <see cref="System.Type"/>.
		/// </para>
		/// <para>
		/// This comes into play when you have objects being serialized
		/// in a collection.  For instance, consider the 
		/// System.Collections.ArrayList that holds two types of objects
		/// - a class named Class1 and another named Class2.  If you specified
		/// xpath to be "/ArrayList/", it would find the first node and
		/// return the objects located there.  This is due to how .NET
		/// serializes the objects - it encapsulates the object in an
		/// element which has the elementName() of the class name.
		/// A sample XML document is listed below:
		/// </para>
		/// 
		/// <code lang="XML">
		/// <![CDATA[
		///	<ArrayList>
		///		<Class1>
		///			<someInitField>1</someInitField>
		///		</Class1>
		///		<Class2>
		///			<anotherInitField>1</anotherInitField>
		///		</Class2>
		///	</ArrayList>
		/// ]]>
		/// </code>
		/// 
		/// <para>
		/// In this document, you only see one element- ArrayList.  The
		/// intermediate elements (Class1 and Class2) are not shown
		/// because the ArrayList items are not encapsulated.  However,
		/// because they are encapsulated by the overall element- 
		/// ArrayList, they can be located by using the
		/// correct xpath.  It looks something like:
		/// </para>
		/// 
		/// <code>
		///	/ArrayList/Class1
		///	/ArrayList/Class2
		/// </code>
		/// 
		/// <para>
		/// Thus, this method takes an XML filename, an xpath string,
		/// and a type.  It creates another xpath with the data
		/// provided for the location.  Therefore, using the
		/// provided example for a file containing that XML, a
		/// call to retrieve Class1 would look like:
		/// </para>
		/// 
		/// 
		/// <code>
		/// 	ILocation location = LocationFactory.getXPathFileLocation("filename.xml","/ArrayList",Class1);
		///		Class1 class1 = (Class1) PersisterFactory.GetPersister().load(location);
		/// </code>
		/// 
		/// <para>
		/// Hope that clears up the answer.
		/// </para>
		/// 
		/// </remarks>
		public static ILocation GetXPathFileLocation(string filename, 
			string parentXPath, Type type)
		{
			// Defaults to no namespace prefix between the parent path and the type element.
			return GetXPathFileLocation(filename,parentXPath,type,false);
		}
		/// <summary>
		/// Major convenience method to allow the developer to pass in the
		/// object being persisted, and have method do all
		/// necessary tasks to persist the object to a file.
		/// </summary>
		/// <param name="filename">Name of the file containing a persisted object.</param>
		/// <param name="parentXPath">XPath locating the parent of the object.</param>
		/// <param name="rootObject">Root object in the XML to persist.</param>
		/// <returns><see cref="ILocation"/> object to represent data.</returns>
		/// <remarks>
		/// This method should be used to locate the object only
		/// in arrays when multiple types of the same class are stored
		/// in the array.
		/// <para>
		/// This method is extremely simple to use.  Consider the following example:
		/// </para>
		/// 
		/// <code lang="C#">
		///		ILocation location = LocationFactory.getXPathFileLocation("filename.xml",persistableObject);
		///		IPersisterPersister persister = PersisterFactory.GetPersister();
		///		persister.persist(location,persistableObject);
		/// </code>
		/// 
		/// <para>
		/// As complicated as all the methods in the framework can be, if you get them boiled down like
		/// this example shows, you see that it's very simple to use the framework.  You create your
		/// location object, and then persist the object with that location.
		/// </para>
		/// 
		/// </remarks>
		public static ILocation GetXPathFileLocation(string filename, 
			string parentXPath, IPersistable rootObject)
		{
			// Delegates with includeNamespace false; the same slash rules as the full overload
			// apply to parentXPath.
			return GetXPathFileLocation(filename,parentXPath,rootObject,false);
		}
		/// <summary>
		/// Private constructor to prevent instantiation. Should be used in Singleton
		/// pattern.
		/// </summary>
		private LocationFactory()
		{
			
		}
	}
}
