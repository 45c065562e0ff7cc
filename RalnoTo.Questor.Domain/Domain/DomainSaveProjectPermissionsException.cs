using System;

namespace RalnoTo.Questor.Domain
{
	/// <summary>
	/// A project not saved because of the user not being allowed to write there; the inner exception tells
	/// the system's reason.
	/// </summary>
	public class DomainSaveProjectPermissionsException : DomainException
	{
		public DomainSaveProjectPermissionsException(string message, Exception innerException) : base(message, innerException) {}
	}
}
