namespace RalnoTo.Questor.Core.Application
{
	/// <summary>
	/// Opens the file a user picked, for instance from a recent files list.
	/// </summary>
	public delegate void FileOpenMethod(string fileSpec);
}
