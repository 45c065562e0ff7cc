using System.Collections.Generic;

namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// The values the user entered over a project's OPEX sheets, each under the key of its sheet
	/// value.
	/// </summary>
	public class OpexStore
	{
		private readonly List<OpexValue> _values = new List<OpexValue>();

		public IEnumerable<OpexValue> Values
		{
			get { return _values; }
		}

		public bool IsEmpty
		{
			get { return _values.Count == 0; }
		}

		public void Add(OpexValue value)
		{
			_values.Add(value);
		}
	}
}
