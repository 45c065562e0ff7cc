using System;

namespace RalnoTo.Questor.Core.Exceptions
{
	/// <summary>
	/// Thrown when two components are linked, or unlinked, that may not be.
	/// </summary>
	public class QInvalidLinkException : ApplicationException
	{
		public QInvalidLinkException(string message) : base(message) {}
	}
}
