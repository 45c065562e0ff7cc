using System;

namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// The text an option list shows for an enum member.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class EnumOptionTextAttribute : Attribute
	{
		public EnumOptionTextAttribute(string text)
		{
			Text = text;
		}

		public string Text { get; }
	}
}
