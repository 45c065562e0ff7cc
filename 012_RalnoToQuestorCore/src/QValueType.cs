namespace RalnoTo.Questor.Core
{
	/// <summary>
	/// The kind of value a QValue holds; other spellings of a kind are aliases of one value.
	/// </summary>
	public enum QValueType
	{
		Double = 0,
		Numeric = Double,
		eReal = Double,
		Integer = 1,
		eInteger = Integer,
		Boolean = 2,
		eBoolean = Boolean,
		Text = 3,
		eString = Text,
		/// <summary>
		/// A number shown with one decimal place.
		/// </summary>
		OneDecimal = 4
	}
}
