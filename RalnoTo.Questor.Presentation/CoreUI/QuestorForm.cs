using System.Windows.Forms;

namespace RalnoTo.Questor.CoreUI
{
	/// <summary>
	/// Base of the program's windows.
	/// </summary>
	public class QuestorForm : Form
	{
	}
}
