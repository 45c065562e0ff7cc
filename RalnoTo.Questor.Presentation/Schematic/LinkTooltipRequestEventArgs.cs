using System;

namespace RalnoTo.Questor.Presentation
{
	public delegate void LinkTooltipRequestEventHandler(object sender, LinkTooltipRequestEventArgs e);

	/// <summary>
	/// Asks for the tooltip of the custom arrow under the mouse.
	/// </summary>
	public class LinkTooltipRequestEventArgs : EventArgs
	{
		internal LinkTooltipRequestEventArgs(LinkCustomArrow arrow)
		{
			Arrow = arrow;
		}

		public LinkCustomArrow Arrow { get; }

		/// <summary>
		/// The tooltip; none is shown while it is empty.
		/// </summary>
		public string Text { get; set; }
	}
}
