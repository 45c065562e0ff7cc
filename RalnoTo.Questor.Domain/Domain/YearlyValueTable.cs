using System;
using System.Collections.Generic;
using System.Linq;

namespace RalnoTo.Questor.Domain
{
	/// <summary>
	/// A table of yearly values: a row for each named quantity, a column for each year from year 1.
	/// A value the user sets is locked: it stands in place of the calculated one until unlocked,
	/// and a table calculated again can take it over.
	/// </summary>
	public class YearlyValueTable
	{
		#region variables
		private readonly List<string> _rows = new List<string>();
		private readonly Dictionary<string, double[]> _calculated = new Dictionary<string, double[]>();
		private readonly Dictionary<Tuple<string, int>, double> _locked = new Dictionary<Tuple<string, int>, double>();
		#endregion

		public YearlyValueTable(string name, int years)
		{
			Name = name;
			Years = years;
		}

		#region properties
		public string Name { get; }

		public int Years { get; }

		public IList<string> Rows
		{
			get { return _rows.AsReadOnly(); }
		}

		/// <summary>
		/// True when the user locked no value.
		/// </summary>
		public bool IsEmpty
		{
			get { return _locked.Count == 0; }
		}

		/// <summary>
		/// The row's value in the year (from 1): the locked one, or else the calculated one.
		/// </summary>
		public double this[string row, int year]
		{
			get
			{
				double value;
				return _locked.TryGetValue(Tuple.Create(row, year), out value) ? value : _calculated[row][year - 1];
			}
		}
		#endregion

		/// <summary>
		/// Adds the row, or changes its calculated values; each array holds a value for every year.
		/// </summary>
		public void SetCalculated(string row, double[] values)
		{
			if (!_calculated.ContainsKey(row))
			{
				_rows.Add(row);
			}
			_calculated[row] = values;
		}

		/// <summary>
		/// Sets the value the user entered for the row's year, and locks it.
		/// </summary>
		public void SetValue(string row, int year, double value)
		{
			_locked[Tuple.Create(row, year)] = value;
		}

		/// <summary>
		/// The values the user locked, by row and year; a table not calculated yet holds them too.
		/// </summary>
		public IEnumerable<KeyValuePair<Tuple<string, int>, double>> LockedValues
		{
			get { return _locked; }
		}

		public bool IsLocked(string row, int year)
		{
			return _locked.ContainsKey(Tuple.Create(row, year));
		}

		/// <summary>
		/// Puts the calculated value back in place of the locked one.
		/// </summary>
		public void Unlock(string row, int year)
		{
			_locked.Remove(Tuple.Create(row, year));
		}

		/// <summary>
		/// Takes over the values the user locked in the other table, for the rows and years this one
		/// has too.
		/// </summary>
		public void CopyLocks(YearlyValueTable other)
		{
			foreach (KeyValuePair<Tuple<string, int>, double> locked in other._locked.Where(l => _calculated.ContainsKey(l.Key.Item1) && l.Key.Item2 <= Years))
			{
				_locked[locked.Key] = locked.Value;
			}
		}

		/// <summary>
		/// The sum of the row's values over the years.
		/// </summary>
		public double Total(string row)
		{
			return Enumerable.Range(1, Years).Sum(year => this[row, year]);
		}
	}
}
