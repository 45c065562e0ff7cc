/*
 * Builds display-text arrays for enums whose values carry EnumOptionTextAttribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Opex
{
	internal static class OpexEnumUiHelper
	{
		private static string Description(Enum value)
		{
			if (value == null)
			{
				throw new ArgumentNullException(nameof(value));
			}

			var name = value.ToString();

			// Any value without the attribute throws rather than falling back to its name.
			var attribute = value.GetType().GetField(name).GetCustomAttribute<EnumOptionTextAttribute>();

			if (attribute == null)
			{
				throw new InvalidOperationException(string.Format("Enumeration value {0} does not have {1} set.", value, typeof(EnumOptionTextAttribute)));
			}

			name = attribute.Text;

			return name;
		}

		/// <summary>
		/// Creates a string array based on enum element descriptions. Array index of the element corresponds to element index in the enum.
		/// </summary>
		public static string[] ToOptionStrings<T>()
			where T : Enum
		{
			var enumType = typeof(T);
			var sortedMap = new SortedDictionary<int, Enum>();

			foreach (var enumValue in Enum.GetValues(enumType).OfType<Enum>())
			{
				// Add throws on duplicate numeric values, so aliased enum members are rejected.
				sortedMap.Add(Convert.ToInt32(enumValue), enumValue);
			}

			var result = new string[sortedMap.Count];

			// Values must be exactly 0 through count minus 1. A gap, such as values 0, 1 and 3,
			// throws when i reaches 2, so each array index equals the enum value.
			for (int i = 0; i < sortedMap.Count; i++)
			{
				if (!sortedMap.TryGetValue(i, out Enum enumValue))
				{
					throw new InvalidOperationException(string.Format("Enum {0} value {1} does not exist.", enumType, i));
				}

				result[i] = Description(enumValue);
			}


			return result;
		}
	}
}
