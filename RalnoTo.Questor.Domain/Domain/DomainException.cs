using System;

namespace RalnoTo.Questor.Domain
{
	/// <summary>
	/// A job of the domain manager that could not be done.
	/// </summary>
	public class DomainException : ApplicationException
	{
		public DomainException(string message) : base(message) {}

		public DomainException(string message, Exception innerException) : base(message, innerException) {}
	}
}
