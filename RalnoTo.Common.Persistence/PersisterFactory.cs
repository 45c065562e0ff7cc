using System;
using System.Reflection;
using System.Security.Cryptography;
using RalnoTo.Common.Persistence.Impl;
using RalnoTo.Common.Persistence.Version;
using log4net;

namespace RalnoTo.Common.Persistence
{
	/// <summary>
	/// A factory class for creating <see cref="IPersister"/> instances.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This is one of the two main classes in the framework. You'll
	/// use this class for retrieving a <see cref="IPersister"/>
	/// instance and for registering version migration configurations.
	/// </para>
	/// 
	/// <para>
	/// You should know that the persistence framework is thread
	/// safe. This means that you can use one instance of this
	/// class for all your persistence calls throughout the life
	/// of the program. I typically just assign the resulting object
	/// to a static variable in the class I'm working in.
	/// </para>
	/// 
	/// <para>
	/// The complete source code to the different methods
	/// is provided below:
	/// </para>
	/// 
	/// <code lang="C#">
	/// IPersister persister = PersisterFactory.GetPersister(EPersistenceMechanism.XML);
	/// </code>
	/// </remarks>
	public class PersisterFactory
	{
		/// <summary>
		/// Log4net logging facility.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Adds a version migration path to the
		/// end of the list of migration paths.
		/// </summary>
		/// <param name="migrationConfiguration">Migration mapping to add.</param>
		/// <remarks>
		/// This method should be called before Persistance.  This is *not* thread safe.  You should
		/// call this from within a synchronized code block if you've determined
		/// that this should only be called by one thread at a time.
		/// </remarks>
		public static void AddMigrationConfiguration(ILocation migrationConfiguration)
		{
			// A null location is refused here so that the failure is reported before the migration
			// configuration is read.
			if(migrationConfiguration != null)
			{
				MigratorFactory.AddMigrationConfiguration(migrationConfiguration);
			}
			else
			{
				throw new PersistenceException("Migration configuration location is null.");
			}
		}
		/// <summary>
		/// Retrieve an instance of the <see cref="IPersister"/> for the specified
		/// persistence mechanism.
		/// </summary>
		/// <param name="persistenceMechanism">The persistence mechanism to get
		/// the <see cref="IPersister"/> for.</param>
		/// <returns>An instance of the <see cref="IPersister"/> interface.</returns>
		/// <exception cref="PersistenceException">
		/// If the specified <paramref name="persistenceMechanism"/> does not have a
		/// persister, this exception is thrown.
		/// </exception>
		/// <remarks>
		/// <para>
		/// <example>
		/// <c>IPersister persister = PersisterFactory.GetPersister(EPersistenceMechanism.XML);</c>
		/// </example>
		/// </para>
		/// <para>
		/// The <see cref="IPersister"/> will insure that the object passed to it is persistable.
		/// If it is not, a <see cref="PersistenceException"/> will be thrown. The <see cref="IPersister"/>
		/// interface doesn't just describe methods for writing an object to a stream. It also describes
		/// methods for writing and reading objects to files, xpath locations inside of files, etc.
		/// It's a very simple interface with many methods. In the end, the goal of the <see cref="IPersister"/>
		/// is to remove any details about persistence locations, xml structure, etc. away from your code.
		/// </para>
		/// </remarks>
		public static IPersister GetPersister(EPersistenceMechanism persistenceMechanism)
		{
			// XML is the only supported mechanism; a new persister instance is created on each
			// call.
			if(persistenceMechanism == EPersistenceMechanism.XML)
			{
				return new XmlPersister();
			}
			throw new PersistenceException("Persistence mechanism " + persistenceMechanism +
				" does not exist.");
		}
		/// <summary>
		/// Gets a crypto enabled persister to secure your data persisted as an <see cref="IPersister"/>.
		/// </summary>
		/// <param name="persistenceMechanism">The mechanism you wish to use.</param>
		/// <param name="algorithm">The <see cref="SymmetricAlgorithm"/> to use.</param>
		/// <param name="hash">The <see cref="HashAlgorithm"/> to use.</param>
		/// <returns>A crpyto enabled persister.</returns>
		/// <remarks>
		/// <para>
		/// This method will throw an exception if the <see cref="SymmetricAlgorithm"/> or the
		/// <see cref="HashAlgorithm"/> are null. This is allowed, although ill-advised. Since
		/// you are gaining the encryption and hash already through the type of persister
		/// and the algorithm chosen, this method requires that both of these be specified.
		/// </para>
		/// 
		/// <para>
		/// There are two ways that you can use a crypto enabled persister. One way is
		/// to do all your persister work through the persister object returned here. The
		/// other way is to do your crypto enabled persistence at the persister layer you
		/// commonly use. For example,
		/// </para>
		/// 
		/// <code lang="C#">
		/// private static byte[] keyBytes = {};
		/// private static byte[] vectorBytes = {};
		/// 
		/// static SymmetricPersister()
		/// {
		///		SymmetricAlgorithm algorithm = new TripleDESCryptoServiceProvider();
		///		algorithm.Key = keyBytes;
		///		algorithm.IV = vectorBytes;
		///		persister = PersisterFactory.GetSymmetricCryptoPersister(
		///			EPersistenceMechanism.XML,algorithm);
		/// }
		/// 
		/// public byte[] Write(IPersistable persistable)
		///	{
		///		ILocation location = LocationFactory.GetStreamLocation(new MemoryStream());
		///		persister.Write(location,persistable);
		///		byte[] bytes = IOUtil.ReadStream(location.GetStream());
		///		return bytes;
		///	}
		/// </code>
		/// 
		/// <para>
		/// Also, keep in mind that the following statement is <i>always</i> true:
		/// </para>
		/// 
		/// <code>
		/// GetSymmetricCryptoPersister(EPersistenceMechanism.XML,algorithm) ⇒ GetPersister(EPersistenceMechanism.XML)()
		/// </code>
		/// </remarks>
		public static IPersister GetSymmetricCryptoPersister(EPersistenceMechanism persistenceMechanism,
			SymmetricAlgorithm algorithm, HashAlgorithm hash)
		{
			// Null arguments raise NullReferenceException rather than ArgumentNullException, so
			// callers catching PersistenceException will not see these.
			if(algorithm == null)
			{
				throw new NullReferenceException("Symmetric algorithm is null.");
			}
			if(hash == null)
			{
				throw new NullReferenceException("Hash algorithm is null.");
			}
			// The null checks run before the mechanism check, so null arguments are reported even
			// for an unsupported mechanism.
			if(persistenceMechanism == EPersistenceMechanism.XML)
			{
				return new XmlPersister(algorithm,hash);
			}
			throw new PersistenceException("Persistence mechanism " + persistenceMechanism +
				" does not support symmetric encryption.");
		}
		/// <summary>
		/// Gets a crypto enabled persister to secure your data persisted as an <see cref="IPersister"/>.
		/// </summary>
		/// <param name="persistenceMechanism">The mechanism you wish to use.</param>
		/// <param name="algorithm">The <see cref="SymmetricAlgorithm"/> to use.</param>
		/// <returns>A crpyto enabled persister.</returns>
		/// <remarks>
		/// <para>
		/// This method will use the key in the symmetric algorithm to build an Hmac hash.
		/// This method will throw an exception if the <see cref="SymmetricAlgorithm"/> or the
		/// <see cref="HashAlgorithm"/> are null. This is allowed, although ill-advised. Since
		/// you are gaining the encryption and hash already through the type of persister
		/// and the algorithm chosen, this method requires that both of these be specified.
		/// </para>
		/// 
		/// <para>
		/// There are two ways that you can use a crypto enabled persister. One way is
		/// to do all your persister work through the persister object returned here. The
		/// other way is to do your crypto enabled persistence at the persister layer you
		/// commonly use. For example,
		/// </para>
		/// 
		/// <code lang="C#">
		/// private static byte[] keyBytes = {};
		/// private static byte[] vectorBytes = {};
		/// 
		/// static SymmetricPersister()
		/// {
		///		SymmetricAlgorithm algorithm = new TripleDESCryptoServiceProvider();
		///		algorithm.Key = keyBytes;
		///		algorithm.IV = vectorBytes;
		///		persister = PersisterFactory.GetSymmetricCryptoPersister(
		///			EPersistenceMechanism.XML,algorithm);
		/// }
		/// 
		/// public byte[] Write(IPersistable persistable)
		///	{
		///		ILocation location = LocationFactory.GetStreamLocation(new MemoryStream());
		///		persister.Write(location,persistable);
		///		byte[] bytes = IOUtil.ReadStream(location.GetStream());
		///		return bytes;
		///	}
		/// </code>
		/// 
		/// <para>
		/// Also, keep in mind that the following statement is <i>always</i> true, given the
		/// HMac explaination above.
		/// </para>
		/// 
		/// <code>
		/// GetSymmetricCryptoPersister(EPersistenceMechanism.XML,algorithm) ⇒ GetPersister(EPersistenceMechanism.XML)()
		/// </code>
		/// </remarks>
		public static IPersister GetSymmetricCryptoPersister(EPersistenceMechanism persistenceMechanism,
			SymmetricAlgorithm algorithm)
		{
			// The HMAC key is the algorithm's current key, so the key must be set before this
			// call; a null algorithm throws here before the mechanism is checked.
			HashAlgorithm hash = new HMACSHA1(algorithm.Key);
			if(persistenceMechanism == EPersistenceMechanism.XML)
			{
				return new XmlPersister(algorithm,hash);
			}
			throw new PersistenceException("Persistence mechanism " + persistenceMechanism +
				" does not support symmetric encryption.");
		}
		/// <summary>
		/// Private constructor to prevent instantiation. Should be used in Singleton
		/// pattern.
		/// </summary>
		private PersisterFactory()
		{}
	}
}
