using System;
using RalnoTo.Questor.Core;

namespace RalnoTo.Questor.Domain.Component.Calculation
{
	/// <summary>
	/// Declares a technical property on the constant that holds its name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class QValueDefinitionAttribute : Attribute
	{
		public QValueDefinitionAttribute(string name, string displayName, QValueType type,
			QUnitCategoryID category = QUnitCategoryID.eNone)
		{
			Name = name;
			DisplayName = displayName;
			Type = type;
			Category = category;
		}

		public string Name { get; }

		public string DisplayName { get; }

		public QValueType Type { get; }

		public QUnitCategoryID Category { get; }
	}
}
