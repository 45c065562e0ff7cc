using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using RalnoTo.Questor.DataAccess.DataObjects;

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

		/// <summary>
		/// The latest format of database this version of the program reads.
		/// </summary>
		public const int FormatVersion = 1;

		private static XElement _root;

		/// <summary>
		/// The databases the open project carries in place of the shipped ones, by name.
		/// </summary>
		private static readonly Dictionary<string, DBReader> _projectDatabases = new Dictionary<string, DBReader>();

		/// <summary>
		/// The onshore technical database: the open project's own where it carries one, else the
		/// shipped one. Set to null, the shipped one is read again.
		/// </summary>
		public static DBReader TechnicalOnshore
		{
			get { return Get("TechnicalOnshore"); }
			set { Set("TechnicalOnshore", value); }
		}

		public static DBReader CostOnshore
		{
			get { return Get("CostOnshore"); }
			set { Set("CostOnshore", value); }
		}

		public static DBReader Cost
		{
			get { return Get("Cost"); }
			set { Set("Cost", value); }
		}

		/// <summary>
		/// The offshore technical database of the region.
		/// </summary>
		public static DBReader Technical
		{
			get { return Get("Technical"); }
			set { Set("Technical", value); }
		}

		/// <summary>
		/// The technical data that holds everywhere.
		/// </summary>
		public static DBReader TechnicalGlobal
		{
			get { return Open("TechnicalGlobal"); }
		}

		/// <summary>
		/// The name of the database of the kind.
		/// </summary>
		public static string DatabaseName(DatabaseType type)
		{
			switch (type)
			{
				case DatabaseType.OffshoreProcurement:
					return "Cost";
				case DatabaseType.OnshoreProcurement:
					return "CostOnshore";
				case DatabaseType.OffshoreTechnical:
					return "Technical";
				default:
					return "TechnicalOnshore";
			}
		}

		/// <summary>
		/// The database of the name in a reference data file laid out as the program's own.
		/// </summary>
		/// <exception cref="InvalidDataException">The file lacks the database.</exception>
		public static DBReader Read(string fileName, string name)
		{
			XElement database = XElement.Load(fileName).Elements("Database").FirstOrDefault(e => (string)e.Attribute("name") == name);
			if (database == null)
			{
				throw new InvalidDataException("Database " + name + " is not in " + fileName + ".");
			}
			return new DBReader(database);
		}

		/// <summary>
		/// The databases the open project carries, by name, as its file keeps them.
		/// </summary>
		internal static IDictionary<string, DBReader> ProjectDatabases
		{
			get { return _projectDatabases; }
		}

		private static DBReader Get(string name)
		{
			DBReader database;
			return _projectDatabases.TryGetValue(name, out database) ? database : Open(name);
		}

		private static void Set(string name, DBReader database)
		{
			if (database == null)
			{
				_projectDatabases.Remove(name);
			}
			else
			{
				_projectDatabases[name] = database;
			}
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
