using System;

namespace RalnoTo.Questor.Domain
{
	/// <summary>
	/// A project not saved because of an input or output error; the inner exception tells
	/// the system's reason.
	/// </summary>
	public class DomainSaveProjectIOException : DomainException
	{
		public DomainSaveProjectIOException(string message, Exception innerException) : base(message, innerException) {}
	}
}
