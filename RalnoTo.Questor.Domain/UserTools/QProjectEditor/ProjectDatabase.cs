using RalnoTo.Questor.DataAccess;
using RalnoTo.Questor.DataAccess.DataObjects;
using RalnoTo.Questor.Domain.Persistence;

namespace RalnoTo.Questor.UserTools.QProjectEditor
{
	/// <summary>
	/// One of the reference databases of the project file that a QProjEditor edits.
	/// </summary>
	public class ProjectDatabase
	{
		private readonly QProjEditor _editor;
		private readonly DatabaseType _type;

		internal ProjectDatabase(QProjEditor editor, DatabaseType type)
		{
			_editor = editor;
			_type = type;
		}

		/// <summary>
		/// Makes the project carry the database of this kind that the reference data file holds.
		/// A database of a later format than the program's own warns first.
		/// </summary>
		public void Replace(string fileName)
		{
			string name = JetDBReader.DatabaseName(_type);
			DBReader database = JetDBReader.Read(fileName, name);
			if (database.FormatVersion > JetDBReader.FormatVersion && !_editor.Warn())
			{
				return;
			}
			_editor.SetDatabase(new DatabaseRecord { Name = name, Content = database.Database.ToString() });
		}
	}
}
