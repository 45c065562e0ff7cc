using System.Windows.Forms;

namespace RalnoTo.Questor.CoreUI
{
	/// <summary>
	/// A button on an input sheet that opens the dialog of one of the component's
	/// sub-components.
	/// </summary>
	public class SubComponentButton : Button
	{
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
