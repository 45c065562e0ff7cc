using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace RalnoTo.Questor.DataAccess
{
	/// <summary>
	/// Opens the program's reference databases. They ship together as one data file in the
	/// program's folder.
	/// </summary>
	public static class JetDBReader
	{
		/// <summary>
		/// The data file, found in the folder the program runs from.
		/// </summary>
		public const string FileName = "ReferenceData.xml";

		private static XElement _root;

		public static DBReader TechnicalOnshore
		{
			get { return Open("TechnicalOnshore"); }
		}

		public static DBReader CostOnshore
		{
			get { return Open("CostOnshore"); }
		}

		public static DBReader Cost
		{
			get { return Open("Cost"); }
		}

		/// <summary>
		/// The offshore technical database of the region.
		/// </summary>
		public static DBReader Technical
		{
			get { return Open("Technical"); }
		}

		/// <summary>
		/// The technical data that holds everywhere.
		/// </summary>
		public static DBReader TechnicalGlobal
		{
			get { return Open("TechnicalGlobal"); }
		}

		private static DBReader Open(string name)
		{
			if (_root == null)
			{
				_root = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileName));
			}
			XElement database = _root.Elements("Database").FirstOrDefault(e => (string)e.Attribute("name") == name);
			if (database == null)
			{
				throw new InvalidDataException("Database " + name + " is not in " + FileName + ".");
			}
			return new DBReader(database);
		}
	}
}
