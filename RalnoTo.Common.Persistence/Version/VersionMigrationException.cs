using System;

namespace RalnoTo.Common.Persistence.Version
{
	/// <summary>
	/// The exception thrown when migrating a persisted object between versions fails.
	/// </summary>
	public class VersionMigrationException : PersistenceException
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public VersionMigrationException():base()
		{}
		/// <summary>
		/// Constructor for when a message is given.
		/// </summary>
		/// <param name="message">The message to use.</param>
		public VersionMigrationException(string message):base(message)
		{}
		/// <summary>
		/// Constructor for when a message and an inner exception is given.
		/// </summary>
		/// <param name="message">The message to use.</param>
		/// <param name="innerException">The inner exception to use.</param>
		public VersionMigrationException(string message, Exception innerException):
			base(message,innerException)
		{}
	}
}
