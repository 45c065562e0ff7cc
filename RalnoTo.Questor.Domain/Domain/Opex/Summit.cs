using System;
using System.Text;

namespace RalnoTo.Questor.Domain.Opex
{
	/// <summary>
	/// Miscellaneous class of helper functions
	/// </summary>
	public class Summit
	{
		/// <summary>
		/// Presumes include = Include.Inner.
		/// </summary>
		/// <returns>A nested sum sheet formula</returns>
		public static string Wrap(string existing)
		{			
			return Wrap(existing, Include.Inner);
		}

		/// <summary>
		/// Controls the insertion of an outer <c>SUM()</c> in addition to the remaining summations.
		/// </summary>
		/// <param name="include">How to handle the outer <c>SUM()</c>.</param>
		/// <returns>A nested sum formula for a spread sheet</returns>
		public static string Wrap(string existing, Include include)
		{
            // Splitting on commas assumes no single term contains a comma of its own, such as a
            // function call with several arguments.
            return (Pack(existing.Split(','), include));
		}

        /// <summary>
		/// Controls the outer <c>SUM()</c> semantics and splits the terms into further <c>SUM()</c>'s of at most 25 terms each.
		/// </summary>
		/// <param name="include">How to handle the outer <c>SUM()</c>.</param>
		/// <returns>A nested sum formula for a spread sheet</returns>
		public static string Pack(string[] terms, Include include)
		{
			string sep = string.Empty;
			int i = 1;
			int k = 0;
			StringBuilder result = new StringBuilder();

			// An empty array yields an empty string, even with Outer, so no bare "SUM()" is
			// produced.
			if (terms.Length > 0)
			{
				if (include == Include.Outer)
					result.Append("SUM(");

				while (k < terms.Length)
				{
					// Every 25 terms the current group is closed and a new SUM begins, e.g. 60
					// terms give groups of 25, 25 and 10 joined by " + ".
					if (i > 25)
					{						
						// This closing parenthesis assumes an open SUM exists, either the Outer
						// one or one written by the caller when Inner is used.
						result.Append(") + SUM(");
						sep = string.Empty;						
						i = 1;
					}

					// Terms are trimmed, so spaces left after splitting on commas do not reach the
					// formula.
					result.Append(sep + terms[k].ToString().Trim());
					sep = ",";
					i++;
					k++;
				}

				if (include == Include.Outer)
					result.Append(")");
			}
			return result.ToString();
		}

		#region Nested types

		/// <summary>
		/// Selects appropriate handling of an outermost <c>SUM()</c>.
		/// </summary>
		public enum Include
		{
			/// <summary>
			/// Treat as continuation of <c>SUM()</c> from previous level.
			/// </summary>
			Inner,
			/// <summary>
			/// Presume no previous <c>SUM()</c> exists thus one is appended.
			/// </summary>
			Outer
		}

		#endregion
	}
}
