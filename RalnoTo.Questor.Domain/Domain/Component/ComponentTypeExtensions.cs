using System;
using System.Collections.Generic;
using System.Reflection;

namespace RalnoTo.Questor.Domain.Component
{
	/// <summary>
	/// The own name of a component type. The other spellings of a type share its value, so that
	/// ToString may give any of them; the type's own name is the first one declared.
	/// </summary>
	public static class ComponentTypeExtensions
	{
		private static readonly Dictionary<ComponentType, string> _names = CreateNames();

		private static Dictionary<ComponentType, string> CreateNames()
		{
			Dictionary<ComponentType, string> names = new Dictionary<ComponentType, string>();
			foreach (FieldInfo field in typeof(ComponentType).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				ComponentType type = (ComponentType)field.GetValue(null);
				if (!names.ContainsKey(type))
				{
					names.Add(type, field.Name);
				}
			}
			return names;
		}

		/// <summary>
		/// The name the type is declared under first, which is also the key of its defaults.
		/// </summary>
		public static string Name(this ComponentType type)
		{
			string name;
			return _names.TryGetValue(type, out name) ? name : Convert.ToString((int)type);
		}
	}
}
