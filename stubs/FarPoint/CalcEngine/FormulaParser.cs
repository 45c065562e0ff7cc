// Replaces FarPoint Spread; written from the calls that the OPEX sheets and the program's windows make to it.
using System;
using System.Collections.Generic;
using System.Text;
using ClosedXML.Parser;

namespace FarPoint.CalcEngine
{
	/// <summary>
	/// Turns A1 formula text into FormulaNode trees with ClosedXML.Parser, and writes the text of
	/// a formula with its relative references shifted.
	/// </summary>
	internal sealed class FormulaParser : IAstFactory<object, FormulaNode, string>
	{
		private static readonly FormulaParser _instance = new FormulaParser();

		/// <summary>
		/// Parses a formula; text the parser refuses gives a node holding #NAME?. Tabs and line
		/// breaks outside string literals count as spaces.
		/// </summary>
		public static FormulaNode Parse(string formula)
		{
			char[] text = formula.ToCharArray();
			bool inString = false;
			for (int i = 0; i < text.Length; i++)
			{
				inString ^= text[i] == '"';
				if (!inString && char.IsWhiteSpace(text[i]))
				{
					text[i] = ' ';
				}
			}
			formula = new string(text);
			try
			{
				return FormulaParser<object, FormulaNode, string>.CellFormulaA1(formula, formula, _instance);
			}
			catch (ParsingException)
			{
				return Constant(CalcError.Name);
			}
		}

		/// <summary>
		/// Returns the formula with every relative column reference moved by columnOffset. Absolute
		/// parts and names stay as written.
		/// </summary>
		public static string ShiftColumns(string formula, FormulaNode root, int columnOffset, Func<string, bool> isName)
		{
			List<FormulaNode> references = new List<FormulaNode>();
			CollectReferences(root, references);
			references.Sort((a, b) => a.Start.CompareTo(b.Start));

			StringBuilder text = new StringBuilder();
			int position = 0;
			foreach (FormulaNode reference in references)
			{
				if (reference.Start < position || (reference.MayBeName && isName(reference.Name)))
				{
					continue;
				}
				text.Append(formula, position, reference.Start - position);
				AppendCell(text, reference.Row1, reference.Row1Absolute, Shift(reference.Column1, reference.Column1Absolute, columnOffset), reference.Column1Absolute);
				if (reference.Row1 != reference.Row2 || reference.Column1 != reference.Column2)
				{
					text.Append(':');
					AppendCell(text, reference.Row2, reference.Row2Absolute, Shift(reference.Column2, reference.Column2Absolute, columnOffset), reference.Column2Absolute);
				}
				position = reference.Start + reference.Length;
			}
			text.Append(formula, position, formula.Length - position);
			return text.ToString();
		}

		/// <summary>
		/// Column letters for a zero-based index: 0 is A, 26 is AA.
		/// </summary>
		public static string ColumnLetters(int column)
		{
			string letters = string.Empty;
			for (int c = column + 1; c > 0; c = (c - 1) / 26)
			{
				letters = (char)('A' + (c - 1) % 26) + letters;
			}
			return letters;
		}

		private static int Shift(int column, bool absolute, int offset) => absolute || column < 0 ? column : column + offset;

		private static void AppendCell(StringBuilder text, int row, bool rowAbsolute, int column, bool columnAbsolute)
		{
			if (column >= 0)
			{
				text.Append(columnAbsolute ? "$" : string.Empty).Append(ColumnLetters(column));
			}
			if (row >= 0)
			{
				text.Append(rowAbsolute ? "$" : string.Empty).Append(row + 1);
			}
		}

		private static void CollectReferences(FormulaNode node, List<FormulaNode> references)
		{
			if (node.Kind == FormulaNode.NodeKind.Reference)
			{
				references.Add(node);
			}
			if (node.Args != null)
			{
				foreach (FormulaNode arg in node.Args)
				{
					CollectReferences(arg, references);
				}
			}
		}

		private static FormulaNode Constant(object value) => new FormulaNode { Kind = FormulaNode.NodeKind.Constant, Value = value };

		private static FormulaNode Unsupported() => Constant(CalcError.Reference);

		private static CalcError Error(ReadOnlySpan<char> text)
		{
			switch (text.ToString().ToUpperInvariant())
			{
				case "#REF!": return CalcError.Reference;
				case "#DIV/0!": return CalcError.DivideByZero;
				case "#NAME?": return CalcError.Name;
				case "#NUM!": return CalcError.Number;
				default: return CalcError.Value;
			}
		}

		#region IAstFactory

		public object LogicalValue(string context, SymbolRange range, bool value) => value;

		public object NumberValue(string context, SymbolRange range, double value) => value;

		public object TextValue(string context, SymbolRange range, string text) => text;

		public object ErrorValue(string context, SymbolRange range, ReadOnlySpan<char> error) => Error(error);

		public FormulaNode ArrayNode(string context, SymbolRange range, int rows, int columns, IReadOnlyList<object> elements) => Unsupported();

		public FormulaNode BlankNode(string context, SymbolRange range) => Constant(null);

		public FormulaNode LogicalNode(string context, SymbolRange range, bool value) => Constant(value);

		public FormulaNode ErrorNode(string context, SymbolRange range, ReadOnlySpan<char> error) => Constant(Error(error));

		public FormulaNode NumberNode(string context, SymbolRange range, double value) => Constant(value);

		public FormulaNode TextNode(string context, SymbolRange range, string text) => Constant(text);

		public FormulaNode Reference(string context, SymbolRange range, ReferenceArea area)
		{
			// A whole column (G:G) has no row, a whole row (5:5) no column; both are kept as -1.
			RowCol first = area.First;
			RowCol second = area.Second;
			return new FormulaNode
			{
				Kind = FormulaNode.NodeKind.Reference,
				Row1 = first.RowType == ReferenceAxisType.None ? -1 : first.RowValue - 1,
				Column1 = first.ColumnType == ReferenceAxisType.None ? -1 : first.ColumnValue - 1,
				Row2 = second.RowType == ReferenceAxisType.None ? -1 : second.RowValue - 1,
				Column2 = second.ColumnType == ReferenceAxisType.None ? -1 : second.ColumnValue - 1,
				Row1Absolute = first.RowType == ReferenceAxisType.Absolute,
				Column1Absolute = first.ColumnType == ReferenceAxisType.Absolute,
				Row2Absolute = second.RowType == ReferenceAxisType.Absolute,
				Column2Absolute = second.ColumnType == ReferenceAxisType.Absolute,
				Start = range.Start,
				Length = range.Length,
				Name = context.Substring(range.Start, range.Length),
			};
		}

		/// <summary>
		/// Sheet-qualified, bang, 3D and external references all become a #REF! constant in this
		/// stub, unlike FarPoint Spread, which evaluates formulas that refer to cells on other
		/// sheets. Array constants, structured references, sheet or external names and
		/// sheet-qualified functions are handled the same way.
		/// </summary>
		public FormulaNode SheetReference(string context, SymbolRange range, string sheet, ReferenceArea area) => Unsupported();

		public FormulaNode BangReference(string context, SymbolRange range, ReferenceArea area) => Unsupported();

		public FormulaNode Reference3D(string context, SymbolRange range, string firstSheet, string lastSheet, ReferenceArea area) => Unsupported();

		public FormulaNode ExternalSheetReference(string context, SymbolRange range, int workbookIndex, string sheet, ReferenceArea area) => Unsupported();

		public FormulaNode ExternalReference3D(string context, SymbolRange range, int workbookIndex, string firstSheet, string lastSheet, ReferenceArea area) => Unsupported();

		public FormulaNode Function(string context, SymbolRange range, ReadOnlySpan<char> functionName, IReadOnlyList<FormulaNode> arguments)
		{
			FormulaNode[] args = new FormulaNode[arguments.Count];
			for (int i = 0; i < args.Length; i++)
			{
				args[i] = arguments[i];
			}
			return new FormulaNode { Kind = FormulaNode.NodeKind.Function, Name = functionName.ToString(), Args = args };
		}

		public FormulaNode Function(string context, SymbolRange range, string sheetName, ReadOnlySpan<char> name, IReadOnlyList<FormulaNode> args) => Unsupported();

		public FormulaNode ExternalFunction(string context, SymbolRange range, int workbookIndex, string sheetName, ReadOnlySpan<char> name, IReadOnlyList<FormulaNode> args) => Unsupported();

		public FormulaNode ExternalFunction(string context, SymbolRange range, int workbookIndex, ReadOnlySpan<char> name, IReadOnlyList<FormulaNode> args) => Unsupported();

		public FormulaNode CellFunction(string context, SymbolRange range, RowCol cell, IReadOnlyList<FormulaNode> args) => Unsupported();

		public FormulaNode StructureReference(string context, SymbolRange range, StructuredReferenceArea area, string firstColumn, string lastColumn) => Unsupported();

		public FormulaNode StructureReference(string context, SymbolRange range, string table, StructuredReferenceArea area, string firstColumn, string lastColumn) => Unsupported();

		public FormulaNode ExternalStructureReference(string context, SymbolRange range, int workbookIndex, string table, StructuredReferenceArea area, string firstColumn, string lastColumn) => Unsupported();

		public FormulaNode Name(string context, SymbolRange range, string name) => new FormulaNode { Kind = FormulaNode.NodeKind.Name, Name = name };

		public FormulaNode SheetName(string context, SymbolRange range, string sheet, string name) => Unsupported();

		public FormulaNode BangName(string context, SymbolRange range, string name) => Unsupported();

		public FormulaNode ExternalName(string context, SymbolRange range, int workbookIndex, string name) => Unsupported();

		public FormulaNode ExternalSheetName(string context, SymbolRange range, int workbookIndex, string sheet, string name) => Unsupported();

		public FormulaNode BinaryNode(string context, SymbolRange range, BinaryOperation operation, FormulaNode leftNode, FormulaNode rightNode)
			=> new FormulaNode { Kind = FormulaNode.NodeKind.Binary, BinaryOp = operation, Args = new[] { leftNode, rightNode } };

		public FormulaNode Unary(string context, SymbolRange range, UnaryOperation operation, FormulaNode node)
			=> new FormulaNode { Kind = FormulaNode.NodeKind.Unary, UnaryOp = operation, Args = new[] { node } };

		public FormulaNode Nested(string context, SymbolRange range, FormulaNode node) => node;

		#endregion
	}
}
