using System.Drawing;
using System.Windows.Forms;

namespace RalnoTo.Questor.CoreUI
{
	/// <summary>
	/// A button on an input sheet that opens the dialog of one of the component's
	/// sub-components.
	/// </summary>
	public class SubComponentButton : Button
	{
		public SubComponentButton()
		{
			// Mono draws no text on a button lower than this.
			MinimumSize = new Size(0, 23);
		}

		/// <summary>
		/// The text on the button.
		/// </summary>
		public string Caption
		{
			get { return Text; }
			set { Text = value; }
		}
	}
}
