/*
 * Builds a read-only tree of stored OPEX values shaped like the OPEX structure tree. Create makes
 * a root from the structure root's key and display name. For each stored value,
 * CreateValueHierarchy finds the value's node in the structure tree and walks its path. It adds
 * plain description items for the levels in between. At the target level it calls
 * AddValueToHierarchy, which picks the leaf type from the structure item's kind: a list value
 * shown as its display text, a yearly value, or a plain value. Yearly leaves gather more years
 * through LockedOpexItemYearly.AddYear, and the structure tree is only read.
 */
using System;
using System.Collections.Generic;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Domain.Opex
{
    /// <summary>
    /// A read-only tree that mirrors the OPEX structure tree, holding only the branches that have
    /// stored values.
    /// </summary>
    public class LockedOpexNode : TreeDictionaryNode<string, LockedOpexItem, LockedOpexNode>
    {
        public static LockedOpexNode Create(OpexStore storedValues, OpexNode structureRoot)
        {
            // The root is made even when nothing is stored, so with no matching values Create
            // returns a root with no children.
            LockedOpexNode root = new LockedOpexNode(structureRoot.Value.Key, new LockedOpexItem(structureRoot.Value.DisplayName));
            // Stored values whose key is not in the structure tree are dropped without an error.
            foreach (OpexValue value in storedValues.Values)
            {
                CreateValueHierarchy(root, value, structureRoot);
            }
            return root;
        }

        private static void CreateValueHierarchy(LockedOpexNode root, OpexValue value, OpexNode structureRoot)
        {
            // The stored key string is wrapped as an OpexKey, because the structure tree is looked
            // up by OpexKey here and by path part strings in the walk below.
            OpexKey valueKey = new OpexKey(value.Key);
            if (structureRoot.Contains(valueKey))
            {
                OpexNode targetNode = structureRoot[valueKey];

                LockedOpexNode currentLockedDirectory = root;
                OpexNode currentStructureDirectory = structureRoot;

                // Walks the value's path from the root, creating directory nodes as needed, and
                // places the value at the leaf. When the leaf already exists and is yearly, the
                // value is added as another year.
                foreach (String part in targetNode.Path.Parts)
                {
                    // The structure cursor moves in step with the locked cursor, so on each pass
                    // both stand at the same level of the path.
                    currentStructureDirectory = currentStructureDirectory[part];
                    if (!currentLockedDirectory.Contains(part))
                    {
                        // Add Item
                        if (currentStructureDirectory == targetNode)
                        {
                            AddValueToHierarchy(currentLockedDirectory, currentStructureDirectory, value);
                            // AddValueToHierarchy can add nothing, for example when a list index
                            // is out of range or the item is of none of its three kinds. The walk
                            // then stops here, because the child lookup that follows would find no
                            // node.
                            if (!currentLockedDirectory.Contains(part))
                            {
                                return;
                            }
                        }
                        else
                        {
                            // The child is added under the structure item's key and then fetched
                            // by part, so the lookup only finds it when those two strings match.
                            currentLockedDirectory.Add(currentStructureDirectory.Value.Key, 
                                new LockedOpexItem(currentStructureDirectory.Value.DisplayName));
                        }
                        currentLockedDirectory = currentLockedDirectory[part];
                    }
                    else
                    {
                        currentLockedDirectory = currentLockedDirectory[part];
                        // An existing node at a yearly level takes the value as one more year. At
                        // any other kind of level an existing node is only stepped into, so a
                        // second plain value with the same key is not added.
                        if (currentStructureDirectory.Value is OpexItemYearlyValue)
                        {
                            int year = value.Properties["Year"].ToInt();
                            // The as-cast gives null when the existing node holds some other item
                            // type, and then the year is not added.
                            LockedOpexItemYearly lockedValue = currentLockedDirectory.Value as LockedOpexItemYearly;
                            if (lockedValue != null)
                            {
                                // Adding a year that is already present throws, because SortedList
                                // rejects duplicate keys.
                                lockedValue.AddYear(year, value);
                            }
                        }
                    }
                }
            }
        }

        private static void AddValueToHierarchy(LockedOpexNode lockedNodeParent, OpexNode structureNode, OpexValue value)
        {
            OpexItem structureItem = structureNode.Value;

            // The list and yearly kinds are tested before the plain value kind. A structure item
            // that matches none of the three adds no node.
            if (structureItem is OpexItemListValue)
            {
                OpexItemListValue listItem = structureItem as OpexItemListValue;
                string[] displayedValues = listItem.DisplayedValues;
                // The stored integer is an index into DisplayedValues. An index out of range is
                // skipped, so that value is left out of the tree.
                int storedValue = value.Properties["Value"].ToInt();
                // For example, with three displayed values the bounds are 0 and 2, so a stored 1
                // becomes the second text, while 3 or -1 is skipped.
                if (storedValue >= displayedValues.GetLowerBound(0) && storedValue <= displayedValues.GetUpperBound(0))
                {
                    string itemValue = displayedValues[storedValue];
                    // The new value carries the display text in place of the index. The user
                    // comment is copied over so it is kept after the swap.
                    OpexValue valueItem = new OpexValue(value.Key, itemValue);
                    ((IUserComment)valueItem).UserComment = ((IUserComment)value).UserComment;
                    lockedNodeParent.Add(structureNode.Value.Key,
                        new LockedOpexItemValue(listItem.DisplayName, valueItem, listItem.UnitAbbreviation, listItem.NumberDecimalPlaces));
                }
            }
            else if (structureItem is OpexItemYearlyValue)
            {
                OpexItemYearlyValue yearlyItem = structureItem as OpexItemYearlyValue;
                int year = value.Properties["Year"].ToInt();
                // The first year is added through the constructor, and later years for the same
                // leaf arrive through AddYear in CreateValueHierarchy.
                lockedNodeParent.Add(structureNode.Value.Key,
                    new LockedOpexItemYearly(yearlyItem.DisplayName, value, yearlyItem.UnitAbbreviation, yearlyItem.NumberDecimalPlaces, year));
            }
            else if (structureItem is OpexItemValue)
            {
                OpexItemValue valueItem = structureItem as OpexItemValue;
                lockedNodeParent.Add(structureNode.Value.Key,
                    new LockedOpexItemValue(valueItem.DisplayName, value, valueItem.UnitAbbreviation, valueItem.NumberDecimalPlaces));
            }
        }

        public LockedOpexNode()
        {
        }
        
        /// <summary>
        /// Create uses this to build the root from the structure root's key and display item.
        /// </summary>
        private LockedOpexNode(string key, LockedOpexItem nodeValue)
            : base(key, nodeValue)
        {
        }
    }

    /// <summary>
    /// Path levels in between hold this base item with only a description, and leaves hold one of
    /// the two subclasses.
    /// </summary>
    public class LockedOpexItem 
    {
        public string Description { get; private set; }

        public LockedOpexItem(string description)
        {
            Description = description;
        }
    }

    public class LockedOpexItemValue : LockedOpexItem 
    {
        public OpexValue Value { get; private set; }
        public string Unit { get; private set; }
        public int? NumberDecimalPlaces { get; private set; }

        public LockedOpexItemValue(string description, OpexValue value, string unit, int? numberDecimalPlaces)
            : base(description)
        {
            Value = value;
            Unit = unit;
            NumberDecimalPlaces = numberDecimalPlaces;
        }
    }

    public class LockedOpexItemYearly : LockedOpexItem 
    {
        /// <summary>
        /// Kept sorted by year, so Years is enumerated in ascending year order.
        /// </summary>
        private readonly SortedList<int, OpexValue> _values = new SortedList<int, OpexValue>();

        public IEnumerable<OpexValue> Years
        {
            get { return _values.Values; }
        }

        public string Unit { get; private set; }
        public int? NumberDecimalPlaces { get; private set; }

        /// <summary>
        /// The year is passed apart from the value because the caller reads it from the value's
        /// "Year" property, and it becomes the sort key.
        /// </summary>
        public LockedOpexItemYearly(string description, OpexValue value, string unit, int? numberDecimalPlaces, int year)
            : base(description)
        {
            Unit = unit;
            NumberDecimalPlaces = numberDecimalPlaces;
            AddYear(year, value);
        }

        public void AddYear(int year, OpexValue value)
        {
            _values.Add(year, value);
        }
    }
}
