namespace RalnoTo.Questor.Core.Application
{
	/// <summary>
	/// How a program version stands to the version that wrote a project file.
	/// </summary>
	public enum VersionComparison
	{
		Same,
		/// <summary>
		/// The version is newer than the file's: the file was written by an earlier version, and
		/// saving it again upgrades it.
		/// </summary>
		FileIsNewer,
		/// <summary>
		/// The version is older than the file's: the file was written by a later version.
		/// </summary>
		FileIsOlder
	}
}
