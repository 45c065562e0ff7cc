// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
using ClosedXML.Parser;

namespace FarPoint.CalcEngine
{
	/// <summary>
	/// One node of a parsed formula. References keep zero-based coordinates, which axes are
	/// absolute, and where they stand in the formula text, so that a fill can shift them.
	/// </summary>
	internal sealed class FormulaNode
	{
		public enum NodeKind { Constant, Reference, Name, Function, Binary, Unary }

		public NodeKind Kind;
		public object Value;
		public string Name;
		public FormulaNode[] Args;
		public BinaryOperation BinaryOp;
		public UnaryOperation UnaryOp;

		// References: the first and last cell; -1 on an axis that the reference spans whole.
		public int Row1, Column1, Row2, Column2;
		public bool Row1Absolute, Column1Absolute, Row2Absolute, Column2Absolute;
		public int Start, Length;

		/// <summary>
		/// A bare relative single cell such as On1 may also be a custom name of the same spelling.
		/// </summary>
		public bool MayBeName => Row1 == Row2 && Column1 == Column2 && !Row1Absolute && !Column1Absolute && Row1 >= 0 && Column1 >= 0;
	}
}
