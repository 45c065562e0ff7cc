using System.IO;
using System.Linq;

namespace RalnoTo.Questor.Core.Application
{
	/// <summary>
	/// Checks a name the user gives before it becomes the name of a file.
	/// </summary>
	public static class FileNameValidator
	{
		/// <summary>
		/// What the file holds. A component's name is kept in the name of its library file.
		/// </summary>
		public enum FileNameValidationType
		{
			Component
		}

		/// <summary>
		/// Characters no file name may hold, whatever the system: those Windows refuses.
		/// </summary>
		private static readonly char[] _invalidCharacters =
			Path.GetInvalidFileNameChars().Union(new[] { '<', '>', ':', '"', '/', '\\', '|', '?', '*' }).ToArray();

		/// <summary>
		/// False for an empty name, a name with a character a file name may not hold, or a name
		/// with spaces or dots at its ends.
		/// </summary>
		public static bool IsFileNameValid(string name)
		{
			return !string.IsNullOrEmpty(name) && name.IndexOfAny(_invalidCharacters) < 0 && name.Trim(' ', '.') == name;
		}

		public static bool IsFileNameValid(string name, FileNameValidationType type)
		{
			return IsFileNameValid(name);
		}

		/// <summary>
		/// The characters a file name may not hold that a user can type, with the separator between
		/// them.
		/// </summary>
		public static string InvalidFileCharacterString(string separator)
		{
			return string.Join(separator, _invalidCharacters.Where(c => !char.IsControl(c)));
		}

		/// <summary>
		/// As InvalidFileCharacterString(separator); with spaced true a space follows each
		/// separator.
		/// </summary>
		public static string InvalidFileCharacterString(string separator, bool spaced, FileNameValidationType type)
		{
			return InvalidFileCharacterString(spaced ? separator + " " : separator);
		}
	}
}
