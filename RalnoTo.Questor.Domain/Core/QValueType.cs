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
		OneDecimal = 4,

		// The spellings the OPEX sheets use for the four kinds of an OPEX value.
		Float = Double,
		Number = Double,
		NumberPlain = Double,
		Value = Double,
		Rate1 = Double,
		RateDurationPerUnit = Double,
		Input = Double,
		UserInput = Double,
		Original = Double,
		Fixed = Double,
		Constant = Double,
		Dynamic = Double,
		Formula = Double,
		Interval = Double,
		T = Double,
		gdbCurrn = Double,
		NewCost = Double,
		Unknown = Double,
		Int = Integer,
		Bool = Boolean,
		TLl = Boolean,
		YesNo = Boolean,
		TrueFalse = Boolean,
		String = Text,
		Str = Text,
		Literal = Text
	}
}
