// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
using System.Collections;
using System.Collections.Generic;

namespace FarPoint.Win.Spread
{
	/// <summary>
	/// The named styles of a sheet or workbook. A style added under a name already present
	/// replaces the earlier one, so each name stands once.
	/// </summary>
	public class NamedStyleCollection : IEnumerable<NamedStyle>
	{
		private readonly List<NamedStyle> _styles = new List<NamedStyle>();

		public int Count => _styles.Count;

		public NamedStyle this[int index] => _styles[index];

		public int Add(NamedStyle style)
		{
			int index = _styles.FindIndex(s => s.Name == style.Name);
			if (index >= 0)
			{
				_styles[index] = style;
				return index;
			}
			_styles.Add(style);
			return _styles.Count - 1;
		}

		public void AddRange(IEnumerable<NamedStyle> styles)
		{
			foreach (NamedStyle style in styles)
			{
				Add(style);
			}
		}

		public void Clear() => _styles.Clear();

		internal NamedStyle Find(string name) => _styles.Find(s => s.Name == name);

		public IEnumerator<NamedStyle> GetEnumerator() => _styles.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
