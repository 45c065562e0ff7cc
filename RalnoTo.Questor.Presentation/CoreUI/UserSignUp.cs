// Stand-in for the sign-up, which opens the sign-up page of the maker's web site in the user's
// browser. No page is opened from here: it says where the user would go.
using System.Windows.Forms;

namespace RalnoTo.Questor.CoreUI
{
	/// <summary>
	/// Signs the user up for news of the application.
	/// </summary>
	public static class UserSignUp
	{
		private const string _SIGN_UP_PAGE = "https://www.software-vendor.example/signup";

		/// <summary>
		/// Sends the user to the sign-up page.
		/// </summary>
		public static void LaunchSignUp(IWin32Window owner)
		{
			MessageBox.Show(owner, "Sign up on the web page " + _SIGN_UP_PAGE + " (it is not opened from here).",
				Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
