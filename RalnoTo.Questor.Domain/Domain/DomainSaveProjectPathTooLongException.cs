using System;

namespace RalnoTo.Questor.Domain
{
	/// <summary>
	/// A project not saved because of a path longer than the system allows; the inner exception tells
	/// the system's reason.
	/// </summary>
	public class DomainSaveProjectPathTooLongException : DomainException
	{
		public DomainSaveProjectPathTooLongException(string message, Exception innerException) : base(message, innerException) {}
	}
}
