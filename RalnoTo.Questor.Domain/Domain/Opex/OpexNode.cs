using RalnoTo.Questor.Core;
using System;

namespace RalnoTo.Questor.Domain.Opex
{
    /// <summary>
    /// A <see cref="TreeDictionaryNode{TKey,TValue,TNode}"/> with its generic specified to
    /// <see cref="String"/> key and <see cref="OpexItem"/> value type, and itself as the specified node type
    /// </summary>
    public class OpexNode : TreeDictionaryNode<string, OpexItem, OpexNode>
    {
        #region constructors 
        /// <summary>
        /// Default constructor;  constructs a node with no key and no value
        /// </summary>
        public OpexNode()
        {
        }

        /// <summary>
        /// Constructs a node with the key of the specified item and the item as its value
        /// </summary>
        /// <param name="item">The item held by the node</param>
        public OpexNode(OpexItem item)
            : base(item.Key, item)
        {
        }

        // Adds a child node for the item, keyed by the item's key
        public OpexNode Add(OpexItem item)
        {
            // The child takes its key from the item itself, so the node key and the item key
            // cannot diverge.
            return Add(item.Key, item);
        }

        /// <summary>
        /// Creates an <see cref="OpexNode"/> and adds it to its <paramref name="parent">parent</paramref>.
        /// </summary>
        /// <param name="parent">The parent node to which to add the new node created</param>
        /// <param name="key">The unique key of the newly created Node</param>
        /// <param name="displayName">The display name for the node created</param>
        /// <returns>The fully added node created</returns>
        public static OpexNode Create(OpexNode parent, string key, string displayName)
        {
            // The new node is added under the parent before returning; a null parent leaves it as
            // a detached root.
            return Create(new OpexItem(key, displayName), parent);
        }

        /// <summary>
        /// Creates a value <see cref="OpexNode"/> and adds it to its <paramref name="parent">parent</paramref>.
        /// </summary>
        /// <param name="worksheet">The worksheet associated to this tree structure</param>
        /// <param name="parent">The parent node to which to add the new node created</param>
        /// <param name="key">The unique key of the newly created node</param>
        /// <param name="displayName">The display name for the node created</param>
        /// <param name="type">The clarifying type of data this value node represents</param>
        /// <param name="row">Sheet row of data this node represents</param>
        /// <param name="column">Sheet column of data this node represents</param>
        /// <returns>The fully added node created</returns>
        public static OpexNode CreateValue(FarPoint.Win.Spread.SheetView worksheet, OpexNode parent, string key, string displayName, QValueType type, int row, int column)
        {
            // Passes an empty unit abbreviation, so value nodes created this way carry no unit.
            return CreateValue(worksheet, parent, key, displayName, type, row, column, String.Empty);
        }

        /// <summary>
        /// Creates a value <see cref="OpexNode"/> and adds it to its <paramref name="parent">parent</paramref>.
        /// </summary>
        /// <param name="worksheet">The worksheet associated to this tree structure</param>
        /// <param name="parent">The parent node to which to add the new node created</param>
        /// <param name="key">The unique key of the newly created node</param>
        /// <param name="displayName">The display name for the node created</param>
        /// <param name="type">The clarifying type of data this value node represents</param>
        /// <param name="row">Sheet row of data this node represents</param>
        /// <param name="column">Sheet column of data this node represents</param>
        /// <param name="unitAbbreviation">The unit abbreviation associated with this value node</param>
        /// <returns>The fully added node created</returns>
        public static OpexNode CreateValue(FarPoint.Win.Spread.SheetView worksheet, OpexNode parent, string key, string displayName, QValueType type, int row, int column, string unitAbbreviation)
        {
            // The item records the same row and column as the cell it is attached to, so the node
            // and the sheet agree on its location.
            var value = new OpexItemValue(key, displayName, type, new OpexSheetLocation(row, column), unitAbbreviation);
            // This both adds the node to the tree and tags the cell; a worksheet that is null or a
            // row or column outside the sheet fails only after the node has already joined its
            // parent.
            return AddNodeToSheet(worksheet, parent, value, row, column);
        }

        /// <summary>
        /// Creates a yearly value <see cref="OpexNode"/> and adds it to its <paramref name="parent">parent</paramref>
        /// </summary>
        /// <param name="worksheet">The worksheet associated to this tree structure</param>
        /// <param name="parent">The parent node to which to add the new node created</param>
        /// <param name="key">The unique key of the newly created node</param>
        /// <param name="displayName">The display name for the node created</param>
        /// <param name="type">The clarifying type of data this value node represents</param>
        /// <param name="row">Sheet row of data this node represents</param>
        /// <param name="column">Sheet column of data this node represents</param>
        /// <param name="numYears">The number of years over which the data of this value node are measured</param>
        /// <returns>The fully added node created</returns>
        public static OpexNode CreateYearlyValue(FarPoint.Win.Spread.SheetView worksheet, OpexNode parent, string key, string displayName, QValueType type, int row, int column, int numYears)
        {
            // Passes an empty unit abbreviation; otherwise identical to the overload that takes
            // one.
            return CreateYearlyValue(worksheet, parent, key, displayName, type, row, column, numYears, String.Empty);                
        }

        /// <summary>
        /// Creates a yearly value <see cref="OpexNode"/> and adds it to its <paramref name="parent">parent</paramref>
        /// </summary>
        /// <param name="worksheet">The worksheet associated to this tree structure</param>
        /// <param name="parent">The parent node to which to add the new node created</param>
        /// <param name="key">The unique key of the newly created node</param>
        /// <param name="displayName">The display name for the node created</param>
        /// <param name="type">The clarifying type of data this value node represents</param>
        /// <param name="row">Sheet row of data this node represents</param>
        /// <param name="column">Sheet column of data this node represents</param>
        /// <param name="numYears">The number of years over which the data of this value node are measured</param>
        /// <param name="unitAbbreviation">The unit abbreviation associated with this value node</param>
        /// <returns>The fully added node created</returns>
        public static OpexNode CreateYearlyValue(FarPoint.Win.Spread.SheetView worksheet, OpexNode parent, string key, string displayName, QValueType type, int row, int column, int numYears, string unitAbbreviation)
        {
            // Only one node is created for all years; every yearly cell points back to this same
            // node rather than to a child per year.
            var yearlyValueNode = Create(new OpexItemYearlyValue(key, displayName, type, new OpexSheetLocation(row, column), unitAbbreviation), parent);
            
            // Years run across the columns starting at the given column, e.g. column 3 with
            // numYears 4 tags columns 3 to 6 on the same row; numYears of zero or less tags no
            // cell but still adds the node.
            for (int i = 0; i < numYears; i++)
            {
                // Any existing tag on each of these cells is overwritten, so a later node placed
                // on the same cells replaces this link.
                AddNodeToSheet(worksheet, yearlyValueNode, row, column + i);
            }

            return yearlyValueNode;
        }

        /// <summary>
        /// Creates a yearly value <see cref="OpexNode"/>, with its years laid out down the rows, and adds it to its <paramref name="parent">parent</paramref>
        /// </summary>
        /// <param name="worksheet">The worksheet associated to this tree structure</param>
        /// <param name="parent">The parent node to which to add the new node created</param>
        /// <param name="key">The unique key of the newly created node</param>
        /// <param name="displayName">The display name for the node created</param>
        /// <param name="type">The clarifying type of data this value node represents</param>
        /// <param name="row">Sheet row of data this node represents</param>
        /// <param name="column">Sheet column of data this node represents</param>
        /// <param name="numYears">The number of years over which the data of this value node are measured</param>
        /// <param name="unitAbbreviation">The unit abbreviation associated with this value node</param>
        /// <returns>The fully added node created</returns>
        public static OpexNode CreateYearlyValueVertical(FarPoint.Win.Spread.SheetView worksheet, OpexNode parent, string key, string displayName, QValueType type, int row, int column, int numYears, string unitAbbreviation)
        {
            // As with the horizontal form, a single node stands for every year and each year's
            // cell refers to it.
            var yearlyValueNode = Create(new OpexItemYearlyValue(key, displayName, type, new OpexSheetLocation(row, column), unitAbbreviation), parent);

            // Years run down the rows from the given row, e.g. row 10 with numYears 3 tags rows 10
            // to 12 in one column; numYears of zero or less tags nothing.
            for (int i = 0; i < numYears; i++)
            {
                AddNodeToSheet(worksheet, yearlyValueNode, row + i, column);
            }

            return yearlyValueNode;
        }

        /// <summary>
        /// Creates a list value <see cref="OpexNode"/> and adds it to its <paramref name="parent"/>
        /// </summary>
        /// <param name="worksheet">The worksheet associated to this tree structure</param>
        /// <param name="parent">The parent node to which to add the new node created</param>
        /// <param name="key">The unique key of the newly created node</param>
        /// <param name="displayName">The display name for the node created</param>
        /// <param name="row">Sheet row of data this node represents</param>
        /// <param name="column">Sheet column of data this node represents</param>
        /// <param name="displayedOptions">Options for the drop-down list with which connected</param>
        /// <returns>The fully added node created</returns>
        public static OpexNode CreateListValue(FarPoint.Win.Spread.SheetView worksheet, OpexNode parent, string key, string displayName, int row, int column, string[] displayedOptions)
        {
            // List values carry no value type or unit; the displayed options are passed to the
            // item as given.
            var listValue = new OpexItemListValue(key, displayName, new OpexSheetLocation(row, column), displayedOptions);
            // The drop-down item is added to the tree and linked to its cell in the same way as a
            // plain value.
            return AddNodeToSheet(worksheet, parent, listValue, row, column);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Creates an <see cref="OpexNode"/> and adds it to its <paramref name="parent">parent</paramref>.
        /// </summary>
        /// <param name="opexItem">Item with which to associate the node</param>
        /// <param name="parent">Node parent</param>
        private static OpexNode Create(OpexItem opexItem, OpexNode parent)
        {
            // The node is keyed by the item's own key.
            var newOpexNode = new OpexNode(opexItem);
            // Without a parent the node stays unattached, which is how a root node can be built.
            if (parent != null)
            {
                parent.Add(newOpexNode);
            }

            return newOpexNode;
        }

        /// <summary>
        /// Creates an <see cref="OpexNode"/> and add it to its <paramref name="parent">parent</paramref>,
        /// attaching the node to the sheet cell.
        /// </summary>
        /// <param name="worksheet">The worksheet with which the new node is associated</param>
        /// <param name="parent">Parent node to which to add the new node to</param>
        /// <param name="opexItem">Item to put with the new node associated</param>
        /// <param name="row">The row in the worksheet to attach the node to</param>
        /// <param name="column">The column in the worksheet to attach the node to</param>
        private static OpexNode AddNodeToSheet(FarPoint.Win.Spread.SheetView worksheet, OpexNode parent, OpexItem opexItem, int row, int column)
        {            
            var node = Create(opexItem, parent);
            return AddNodeToSheet(worksheet, node, row, column);
        }

        /// <summary>
        /// Attaches an existing <see cref="OpexNode"/> to a cell of its sheet.
        /// </summary>
        /// <param name="worksheet">The worksheet with which the node is associated</param>
        /// <param name="node">Node to attach to the cell</param>
        /// <param name="row">The row in the worksheet to attach the node to</param>
        /// <param name="column">The column in the worksheet to attach the node to</param>
        private static OpexNode AddNodeToSheet(FarPoint.Win.Spread.SheetView worksheet, OpexNode node, int row, int column)
        {
            // Each tagged cell gets its own cell-data wrapper, even when several cells share one
            // node.
            var opexCellData = new OpexCellData(node);
            // The link from sheet to tree lives only in the cell tag, so anything else stored in
            // the tag is replaced.
            worksheet.Cells[row, column].Tag = opexCellData;

            return node;
        }

        #endregion
    }
}
