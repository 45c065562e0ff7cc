using System;

namespace RalnoTo.Questor.Core.Exceptions
{
	/// <summary>
	/// Thrown when a component is asked for something that does not apply to it.
	/// </summary>
	public class QInvalidComponentException : ApplicationException
	{
		public QInvalidComponentException(string message) : base(message) {}
	}
}
