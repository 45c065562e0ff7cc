// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
namespace FarPoint.CalcEngine
{
	/// <summary>
	/// An error value, as a formula or a function returns it.
	/// </summary>
	public sealed class CalcError
	{
		public static readonly CalcError Reference = new CalcError("#REF!");
		public static readonly CalcError Value = new CalcError("#VALUE!");
		public static readonly CalcError DivideByZero = new CalcError("#DIV/0!");
		public static readonly CalcError Name = new CalcError("#NAME?");
		public static readonly CalcError Number = new CalcError("#NUM!");

		private readonly string _text;

		private CalcError(string text)
		{
			_text = text;
		}

		public override string ToString() => _text;
	}
}
