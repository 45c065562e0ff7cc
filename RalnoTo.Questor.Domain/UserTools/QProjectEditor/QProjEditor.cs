using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using RalnoTo.Questor.DataAccess.DataObjects;
using RalnoTo.Questor.Domain.Persistence;

namespace RalnoTo.Questor.UserTools.QProjectEditor
{
	/// <summary>
	/// Edits a project file without opening the project: replaces the reference databases it
	/// carries. The file is kept as it was, with the extension .bak, when the edits are saved.
	/// </summary>
	public class QProjEditor
	{
		#region variables
		private string _fileName;
		private ProjectFile _file;
		#endregion

		/// <summary>
		/// Raised before an edit that may not do, such as a database newer than this version of
		/// the program reads; a handler that sets Cancel stops the edit.
		/// </summary>
		public event EventHandler<CancelEventArgs> WarningEvent;

		public QProjEditor()
		{
			OffshoreProcurement = new ProjectDatabase(this, DatabaseType.OffshoreProcurement);
			OnshoreProcurement = new ProjectDatabase(this, DatabaseType.OnshoreProcurement);
			OffshoreTechnical = new ProjectDatabase(this, DatabaseType.OffshoreTechnical);
			OnshoreTechnical = new ProjectDatabase(this, DatabaseType.OnshoreTechnical);
		}

		#region databases
		public ProjectDatabase OffshoreProcurement { get; }

		public ProjectDatabase OnshoreProcurement { get; }

		public ProjectDatabase OffshoreTechnical { get; }

		public ProjectDatabase OnshoreTechnical { get; }
		#endregion

		#region file
		/// <summary>
		/// Reads the project file to edit.
		/// </summary>
		public void Open(string fileName)
		{
			_file = QProjectReader.ReadFile(fileName);
			_fileName = fileName;
		}

		/// <summary>
		/// Writes the edits to the project file, keeping the file as it was beside it as .bak.
		/// </summary>
		public void Save()
		{
			File.Copy(_fileName, Path.ChangeExtension(_fileName, ".bak"), true);
			QProjectWriter.Write(_file, _fileName);
		}

		/// <summary>
		/// Ends the editing; edits not saved are dropped.
		/// </summary>
		public void Close()
		{
			_file = null;
			_fileName = null;
		}
		#endregion

		/// <summary>
		/// Carries the database in the project file, in place of any it carried under that name.
		/// </summary>
		internal void SetDatabase(DatabaseRecord database)
		{
			_file.Databases = (_file.Databases ?? new DatabaseRecord[0]).Where(d => d.Name != database.Name)
				.Concat(new[] { database }).ToArray();
		}

		/// <returns>false when a handler of the warning stopped the edit.</returns>
		internal bool Warn()
		{
			CancelEventArgs args = new CancelEventArgs();
			WarningEvent?.Invoke(this, args);
			return !args.Cancel;
		}
	}
}
