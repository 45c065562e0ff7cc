using System;

namespace RalnoTo.Questor.Presentation
{
	public delegate void AddCanvasInfoBoxFinishedEventHandler(object sender, AddCanvasInfoBoxFinishedEventArgs e);

	/// <summary>
	/// Raised when the user has placed an annotation, or gave up.
	/// </summary>
	public class AddCanvasInfoBoxFinishedEventArgs : EventArgs
	{
	}
}
