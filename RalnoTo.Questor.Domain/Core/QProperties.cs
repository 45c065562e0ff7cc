using System.Collections;
using System.Collections.Generic;

namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// The named values of a component or project.
	/// </summary>
	public class QProperties : IEnumerable<QValue>
	{
		private readonly Dictionary<string, QValue> _items = new Dictionary<string, QValue>();

		public QValue this[string name]
		{
			get { return Items(name); }
		}

		/// <summary>
		/// The value named as the enum member is.
		/// </summary>
		public QValue this[System.Enum name]
		{
			get { return Items(name.ToString()); }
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

		/// <summary>
		/// True when a value of that name was created.
		/// </summary>
		public bool ItemExists(string name)
		{
			return _items.ContainsKey(name);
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

		/// <summary>
		/// Creates a null integer value that holds one of the options' values.
		/// </summary>
		public QValue CreateProperty(string name, QValueEnumOption[] options)
		{
			QValue value = CreateProperty(name, QValueType.Integer);
			value.EnumOptions = options;
			return value;
		}

		/// <summary>
		/// Holds the value itself under its name, replacing any value of that name, so that this
		/// container and the one the value came from share it.
		/// </summary>
		public void AddQValueByRef(QValue value)
		{
			_items[value.Name] = value;
		}

		/// <summary>
		/// A copy holding copies of the values, which change without changing these.
		/// </summary>
		public object Clone()
		{
			QProperties clone = new QProperties();
			foreach (KeyValuePair<string, QValue> item in _items)
			{
				clone._items[item.Key] = item.Value.Clone();
			}
			return clone;
		}

		/// <summary>
		/// Every value held.
		/// </summary>
		public IEnumerator<QValue> GetEnumerator()
		{
			return _items.Values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
