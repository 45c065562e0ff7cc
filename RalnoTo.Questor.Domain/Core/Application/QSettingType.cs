namespace RalnoTo.Questor.Core.Application
{
	/// <summary>
	/// The kind of settings a QSettings reads and writes. Each kind keeps its own section of the
	/// settings file, so keys of different kinds never meet.
	/// </summary>
	public enum QSettingType
	{
		/// <summary>
		/// Settings of the program's own parts, such as the recent projects list and the folders.
		/// </summary>
		Custom,
		/// <summary>
		/// The layout of the main window.
		/// </summary>
		AppData,
		/// <summary>
		/// The user's program options.
		/// </summary>
		QuestorSettings
	}
}
