using System;
using System.Text;

namespace RalnoTo.Questor.CoreUI.FaultHandling
{
	/// <summary>
	/// The window shown for an error the program cannot recover from.
	/// </summary>
	public class frmUnhandledException : QuestorForm
	{
		/// <summary>
		/// The message of the exception followed by those of its inner exceptions, one a line.
		/// </summary>
		public static string ExceptionMessageAllLevels(Exception exception)
		{
			StringBuilder messages = new StringBuilder();
			for (Exception level = exception; level != null; level = level.InnerException)
			{
				if (messages.Length > 0)
				{
					messages.Append(Environment.NewLine);
				}
				messages.Append(level.Message);
			}
			return messages.ToString();
		}
	}
}
