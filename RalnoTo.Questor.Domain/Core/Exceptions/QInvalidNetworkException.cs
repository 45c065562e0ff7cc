using System;

namespace RalnoTo.Questor.Core.Exceptions
{
	/// <summary>
	/// Thrown when the links of a network of components run round in a circle, so that no
	/// component can be calculated before the others.
	/// </summary>
	public class QInvalidNetworkException : ApplicationException
	{
		public QInvalidNetworkException(string message) : base(message) {}
	}
}
