using System;

namespace RalnoTo.Common.Persistence
{
	/// <summary>
	/// The exception thrown when persisting or loading an object fails.
	/// </summary>
	public class PersistenceException : ApplicationException
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public PersistenceException()
		{
		}

		/// <summary>
		/// Constructor to init the class with a message.
		/// </summary>
		/// <param name="message">The message for the exception.
		///     The message provides the cause of the exception.</param>
		public PersistenceException(string message):base(message)
		{
		}

		/// <summary>
		/// Constructor to properly initialize and populate the 
		/// exception.
		/// </summary>
		/// <param name="message">The message for the exception.
		///		The message provides the cause of the exception.</param>
		/// <param name="innerException">The inner exception that started
		///		this exception running.</param>
		public PersistenceException(string message, Exception innerException):
			base(message, innerException)
		{
		}
	}
}
