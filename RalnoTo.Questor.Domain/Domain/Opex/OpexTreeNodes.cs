/*
 * Describes named OPEX items held in a tree and addressed by slash-separated keys. OpexItem pairs
 * a key with the name shown to users, and OpexKey turns a path string into the key segments its
 * tree base class takes. OpexItemValue adds a value type, a sheet location, a unit and optional
 * decimal places. The yearly and list variants derive from it, and the list variant fixes the type
 * to Int and carries the texts to display.
 */
using System;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component;

namespace RalnoTo.Questor.Domain.Opex
{
    public class OpexItem
    {
        public string Key { get; private set; }
        public string DisplayName { get; private set; }

        public OpexItem(string key, string displayName)
        {
            Key = key;
            DisplayName = displayName;
        }

        /// <summary>
        /// Returns the display name, so controls that show items through ToString list the readable
        /// name.
        /// </summary>
        public override string ToString()
        {
            return DisplayName;
        }
    }
}

namespace RalnoTo.Questor.Domain.Opex
{
    public class OpexKey : TreeDictionaryKeyPath<string>
    {
        /// <summary>
        /// Splits on '/' with empty parts kept, so "a/b/c" gives three segments and "a//b" gives an
        /// empty middle one; a null path throws before the base constructor runs.
        /// </summary>
        public OpexKey(string path)
            : base(path.Split("/".ToCharArray()))
        {
        }
    }
}

namespace RalnoTo.Questor.Domain.Opex
{
    public class OpexItemValue : OpexItem
    {
        public QValueType Type { get; private set; }
        public OpexSheetLocation Location { get; private set; }
        public string UnitAbbreviation { get; private set; }
        /// <summary>
        /// Stays null unless given to the six-argument constructor or set later.
        /// </summary>
        public int? NumberDecimalPlaces { get; set; }

        public OpexItemValue(string key, string displayName, QValueType type, OpexSheetLocation location)
            : this(key, displayName, type, location, string.Empty)
        {
        }

        public OpexItemValue(string key, string displayName, QValueType type, OpexSheetLocation location, string unitAbbreviation)
            : base(key, displayName)
        {
            // Only Bool, Double, Int and String are accepted; any other QValueType throws before
            // the type, location and unit are assigned.
            if (type != QValueType.Bool &&
                type != QValueType.Double &&
                type != QValueType.Int &&
                type != QValueType.String)
            {
                throw new ArgumentOutOfRangeException("type", type, "Unsupported type for an OPEX value.");
            }

            Type = type;
            Location = location;
            UnitAbbreviation = unitAbbreviation;
        }

        public OpexItemValue(string key, string displayName, QValueType type, OpexSheetLocation location, string unitAbbreviation, int numberDecimalPlaces)
            : this(key, displayName, type, location, unitAbbreviation)
        {
            NumberDecimalPlaces = numberDecimalPlaces;
        }
    }
}

namespace RalnoTo.Questor.Domain.Opex
{
    /// <summary>
    /// Adds no members; only its type sets it apart from OpexItemValue.
    /// </summary>
    public class OpexItemYearlyValue : OpexItemValue
    {
        public OpexItemYearlyValue(string key, string displayName, QValueType type, OpexSheetLocation location)
            : this(key, displayName, type, location, string.Empty)
        {
        }

        public OpexItemYearlyValue(string key, string displayName, QValueType type, OpexSheetLocation location, string unitAbbreviation)
            : base(key, displayName, type, location, unitAbbreviation)
        {
        }
    }
}

namespace RalnoTo.Questor.Domain.Opex
{
    public class OpexItemListValue : OpexItemValue
    {
        public string[] DisplayedValues { get; private set; }

        /// <summary>
        /// The value type is fixed to Int, and the array reference is stored as given, not copied.
        /// </summary>
        public OpexItemListValue(string key, string displayName, OpexSheetLocation location, string[] displayedValues)
            : base(key, displayName, QValueType.Int, location)
        {
            DisplayedValues = displayedValues;
        }
    }
}
