using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace RalnoTo.Questor.Core.Application
{
	/// <summary>
	/// The user's settings of one kind, read from a settings file in the user's settings folder.
	/// Changes are kept in memory until WriteSettings; a setting never written reads as the
	/// default its caller gives.
	/// </summary>
	public class QSettings
	{
		#region variables
		private const string _cSETTINGS_FOLDER = "Questor";
		private readonly string _fileName;
		private readonly XElement _section;
		#endregion

		/// <summary>
		/// Reads the settings of that kind from the named file in the user's settings folder; a
		/// file not there yet holds none.
		/// </summary>
		public QSettings(QSettingType type, string fileName)
		{
			_fileName = Path.Combine(GetUserSettingsFolder(), fileName);
			XElement root = File.Exists(_fileName) ? XElement.Load(_fileName) : new XElement("Settings");
			_section = root.Element(type.ToString()) ?? new XElement(type.ToString());
		}

		/// <summary>
		/// The folder of the user's settings files.
		/// </summary>
		public static string GetUserSettingsFolder()
		{
			return Path.Combine(Environmental.GetSpecialFolderPath(Environment.SpecialFolder.ApplicationData), _cSETTINGS_FOLDER);
		}

		#region settings
		public string GetSetting(string key, string defaultValue)
		{
			XElement setting = Find(key);
			return setting == null ? defaultValue : (string)setting.Attribute("value");
		}

		/// <summary>
		/// A setting that is not a whole number reads as the default.
		/// </summary>
		public int GetSetting(string key, int defaultValue)
		{
			int value;
			return int.TryParse(GetSetting(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public void SetSetting(string key, string value)
		{
			XElement setting = Find(key);
			if (setting == null)
			{
				_section.Add(new XElement("Setting", new XAttribute("key", key), new XAttribute("value", value)));
			}
			else
			{
				setting.SetAttributeValue("value", value);
			}
		}

		public void SetSetting(string key, int value)
		{
			SetSetting(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public void RemoveSetting(string key)
		{
			XElement setting = Find(key);
			if (setting != null)
			{
				setting.Remove();
			}
		}

		/// <summary>
		/// Writes this kind's settings to the file. The other kinds' sections are read again first,
		/// so that what another QSettings wrote meanwhile stays.
		/// </summary>
		public void WriteSettings()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(_fileName));
			XElement root = File.Exists(_fileName) ? XElement.Load(_fileName) : new XElement("Settings");
			XElement old = root.Element(_section.Name);
			if (old != null)
			{
				old.Remove();
			}
			root.Add(new XElement(_section));
			root.Save(_fileName);
		}
		#endregion

		private XElement Find(string key)
		{
			return _section.Elements("Setting").FirstOrDefault(s => (string)s.Attribute("key") == key);
		}
	}
}
