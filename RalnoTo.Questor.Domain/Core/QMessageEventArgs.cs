using System;

namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// A message that a component raises to the user.
	/// </summary>
	public class QMessageEventArgs : EventArgs
	{
		public QMessageEventArgs(QMessageType messageType, string message)
		{
			MessageType = messageType;
			Message = message;
		}

		public QMessageType MessageType { get; }

		public string Message { get; }
	}
}
