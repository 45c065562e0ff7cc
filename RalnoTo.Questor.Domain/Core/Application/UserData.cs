using System;
using System.IO;

namespace RalnoTo.Questor.Core.Application
{
	/// <summary>
	/// Where the user's files are: the settings file, the folder of projects and the library of
	/// user-defined components.
	/// </summary>
	public static class UserData
	{
		#region variables
		/// <summary>
		/// The settings file, in the user's settings folder.
		/// </summary>
		public const string QuestorSettingsFilename = "QuestorSettings.xml";
		private const string _cPROJECT_DATA_FOLDER_KEY = "ProjectDataFolder";
		private const string _cOTHER_DATA_FOLDER_KEY = "OtherDataFolder";
		private const string _cDEFAULT_PROJECT_FOLDER = "Questor Projects";
		private const string _cUSER_DEFINED_COMPONENT_FOLDER = "UserDefinedComponents";
		#endregion

		/// <summary>
		/// The folder the user last opened or saved a project in, or else a folder for projects in
		/// the user's documents, made when missing.
		/// </summary>
		public static string GetProjectFolder()
		{
			string folder = new QSettings(QSettingType.Custom, QuestorSettingsFilename).GetSetting(_cPROJECT_DATA_FOLDER_KEY, string.Empty);
			if (folder.Length == 0 || !Directory.Exists(folder))
			{
				folder = Path.Combine(Environmental.GetSpecialFolderPath(Environment.SpecialFolder.Personal), _cDEFAULT_PROJECT_FOLDER);
				Directory.CreateDirectory(folder);
			}
			return folder;
		}

		/// <summary>
		/// Keeps the folder of the project just opened or saved, for the next open or save.
		/// </summary>
		public static void SetProjectDataFolder(string folder)
		{
			QSettings settings = new QSettings(QSettingType.Custom, QuestorSettingsFilename);
			settings.SetSetting(_cPROJECT_DATA_FOLDER_KEY, folder);
			settings.WriteSettings();
		}

		/// <summary>
		/// The folder the user last exported a file other than a project to, or else the project
		/// folder.
		/// </summary>
		public static string GetOtherDataFolder()
		{
			string folder = new QSettings(QSettingType.Custom, QuestorSettingsFilename).GetSetting(_cOTHER_DATA_FOLDER_KEY, string.Empty);
			return folder.Length == 0 || !Directory.Exists(folder) ? GetProjectFolder() : folder;
		}

		/// <summary>
		/// Keeps the folder of the file just exported, for the next export.
		/// </summary>
		public static void SetOtherDataFolder(string folder)
		{
			QSettings settings = new QSettings(QSettingType.Custom, QuestorSettingsFilename);
			settings.SetSetting(_cOTHER_DATA_FOLDER_KEY, folder);
			settings.WriteSettings();
		}

		/// <summary>
		/// The library of the user's saved user-defined components; it may not exist yet.
		/// </summary>
		public static string GetUserDefinedComponentFolder()
		{
			return Path.Combine(QSettings.GetUserSettingsFolder(), _cUSER_DEFINED_COMPONENT_FOLDER);
		}

		/// <summary>
		/// Whether the user's ghost options set the option for the kind of component (its class
		/// name); none is set until the user sets it.
		/// </summary>
		public static bool GetGhostSetting(string componentName, GhostedOption option)
		{
			return new QSettings(QSettingType.Custom, QuestorSettingsFilename).GetSetting(GhostSettingKey(componentName, option), 0) != 0;
		}

		/// <summary>
		/// Keeps the ghost option for the kind of component (its class name).
		/// </summary>
		public static void SetGhostSetting(string componentName, GhostedOption option, bool value)
		{
			QSettings settings = new QSettings(QSettingType.Custom, QuestorSettingsFilename);
			settings.SetSetting(GhostSettingKey(componentName, option), value ? 1 : 0);
			settings.WriteSettings();
		}

		private static string GhostSettingKey(string componentName, GhostedOption option)
		{
			return "Ghost." + componentName + "." + option;
		}
	}
}
