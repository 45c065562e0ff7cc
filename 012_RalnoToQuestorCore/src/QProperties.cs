using System.Collections.Generic;

namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// The named values of a component or project.
	/// </summary>
	public class QProperties
	{
		private readonly Dictionary<string, QValue> _items = new Dictionary<string, QValue>();

		public QValue this[string name]
		{
			get { return Items(name); }
		}

		/// <summary>
		/// The value of that name; a name never created is refused.
		/// </summary>
		public QValue Items(string name)
		{
			QValue value;
			if (!_items.TryGetValue(name, out value))
			{
				throw new KeyNotFoundException("No property named '" + name + "'.");
			}
			return value;
		}

		public QValue CreateProperty(string name, QValueType type)
		{
			return CreateProperty(name, type, QUnitCategoryID.eNone);
		}

		/// <summary>
		/// Creates a null value of that name, replacing any value of the same name.
		/// </summary>
		public QValue CreateProperty(string name, QValueType type, QUnitCategoryID category)
		{
			QValue value = new QValue(name, type, category);
			_items[name] = value;
			return value;
		}
	}
}
