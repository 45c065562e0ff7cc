using System;
using System.Globalization;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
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

		/// <summary>
		/// A setting that is not True or False reads as the default.
		/// </summary>
		public bool GetSetting(string key, bool defaultValue)
		{
			bool value;
			return bool.TryParse(GetSetting(key, null), out value) ? value : defaultValue;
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

		/// <summary>
		/// Sets one setting and writes it to the file at once.
		/// </summary>
		public static void WriteSingleSetting(QSettingType type, string fileName, string key, bool value)
		{
			QSettings settings = new QSettings(type, fileName);
			settings.SetSetting(key, value.ToString());
			settings.WriteSettings();
		}
		#endregion

		#region window settings
		/// <summary>
		/// Keeps where the window is and its size, as it is when not maximised or minimised,
		/// under the window's settings id.
		/// </summary>
		public void SetFormLocationAndSizeSettings(Form form, string formId)
		{
			Rectangle bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
			SetSetting(formId + ".Left", bounds.Left);
			SetSetting(formId + ".Top", bounds.Top);
			SetSetting(formId + ".Width", bounds.Width);
			SetSetting(formId + ".Height", bounds.Height);
			SetSetting(formId + ".Maximized", (form.WindowState == FormWindowState.Maximized).ToString());
		}

		/// <summary>
		/// Keeps the layout of the window's quick access toolbar, as the toolbar wrote it to the
		/// stream.
		/// </summary>
		public void SetFormQatSetting(string formId, Stream qatStream)
		{
			SetSetting(formId + ".Qat", Convert.ToBase64String(((MemoryStream)qatStream).ToArray()));
		}

		public void SetFormQatPositionSetting(string formId, int qatPosition)
		{
			SetSetting(formId + ".QatPosition", qatPosition);
		}

		public void SetFormRibbonMinimizedSetting(string formId, bool minimized)
		{
			SetSetting(formId + ".RibbonMinimized", minimized.ToString());
		}

		/// <summary>
		/// Keeps whether the ribbon shows its commands in the classic layout.
		/// </summary>
		public void SetFormRibbonLayoutSetting(string formId, bool classic)
		{
			SetSetting(formId + ".RibbonClassicLayout", classic.ToString());
		}

		/// <summary>
		/// Puts the window where it was kept under its settings id, at its size, and maximises it
		/// if it was; a window never kept stays as it is.
		/// </summary>
		public void GetFormLocationAndSizeSettings(Form form, string formId)
		{
			if (Find(formId + ".Width") == null)
			{
				return;
			}
			form.StartPosition = FormStartPosition.Manual;
			form.Bounds = new Rectangle(GetSetting(formId + ".Left", form.Left), GetSetting(formId + ".Top", form.Top),
				GetSetting(formId + ".Width", form.Width), GetSetting(formId + ".Height", form.Height));
			if (GetSetting(formId + ".Maximized", false))
			{
				form.WindowState = FormWindowState.Maximized;
			}
		}

		/// <summary>
		/// The layout of the window's quick access toolbar as it was kept, for the toolbar to read;
		/// null when none was.
		/// </summary>
		public Stream GetFormQatSetting(string formId)
		{
			string qat = GetSetting(formId + ".Qat", null);
			return qat == null ? null : new MemoryStream(Convert.FromBase64String(qat));
		}

		public int GetFormQatPositionSetting(string formId, int defaultPosition)
		{
			return GetSetting(formId + ".QatPosition", defaultPosition);
		}

		public bool GetFormRibbonMinimizedSetting(string formId, bool defaultMinimized)
		{
			return GetSetting(formId + ".RibbonMinimized", defaultMinimized);
		}

		/// <summary>
		/// Whether the ribbon showed its commands in the classic layout.
		/// </summary>
		public bool GetFormRibbonLayoutSetting(string formId, bool defaultClassic)
		{
			return GetSetting(formId + ".RibbonClassicLayout", defaultClassic);
		}
		#endregion

		private XElement Find(string key)
		{
			return _section.Elements("Setting").FirstOrDefault(s => (string)s.Attribute("key") == key);
		}
	}
}
