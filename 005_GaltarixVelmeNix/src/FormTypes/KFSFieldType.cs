using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galtarix.IKFSLib.FormTypes;

namespace Galtarix.VelmeNix.FormTypes
{
    /// <summary>
    /// Equality compares every property, and value choices compare as a multiset regardless of
    /// order.
    /// </summary>
    public class KFSFieldType : KFSObject, IKFSFieldType
    {
        public KFSFieldType(string name, string dataType)
        {
            Name = name;
            DataType = dataType;
            // Starts with no choices, which ToString shows as "[EMPTY]".
            ValuesChoices = new List<string>();
            ForceMatch = false;
            LookupType = FieldLookupType.None;
            Width = 0;
            Scale = 0;
        }

        /// <summary>
        /// The name of the field type.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The data type used to store the field's value.
        /// </summary>
        public string DataType { get; private set; }

        /// <summary>
        /// The list of choices for this field, set by the Form Type Creator.
        /// </summary>
        public IList<string> ValuesChoices { get; private set; }

        public bool ForceMatch { get; set; }

        public int Width { get; set; }

        public int Scale { get; set; }

        public FieldLookupType LookupType { get; set; }

        /// <summary>
        /// Adds value to ValuesChoices.
        /// </summary>
        /// <param name="value">The item to add.</param>
        public void AddValueChoice(string value)
        {
            // Duplicates are kept, and they count in equality.
            ValuesChoices.Add(value);
        }

        /// <summary>
        /// Adds all of the items in values to ValuesChoices.
        /// </summary>
        /// <param name="values">The items to add.</param>
        public void AddValueChoices(IList<string> values)
        {
            if (values != null)
            {
                foreach (var v in values)
                {
                    AddValueChoice(v);
                }
            }
        }

        public override string ToString()
        {
            var result = new StringBuilder();
            if (ValuesChoices.Count == 0)
            {
                result.Append("[EMPTY]"); // #1421
            }
            else
            {
                foreach (string choice in ValuesChoices)
                {
                    // Each choice is followed by "|", so choices A and B give "A|B|".
                    result.Append(choice).Append("|");
                }
            }
            return string.Format("Name: {0}, DataType: {1}, ValuesChoices: {2}, ForceMatch: {3}, Width: {4}, Scale: {5}, LookupType: {6}",
                Name, DataType, result, ForceMatch, Width, Scale, LookupType);
        }

        public override bool Equals(object obj)
        {
            // Anything that is not a KFSFieldType, including null, is unequal.
            if (obj is KFSFieldType)
            {
                KFSFieldType that = obj as KFSFieldType;
                return this.Name.Equals(that.Name)
                    && this.DataType.Equals(that.DataType)
                    && this.ForceMatch == that.ForceMatch
                    && this.LookupType == that.LookupType
                    && this.Width == that.Width
                    && this.Scale == that.Scale
                    && UnorderedEqual(this.ValuesChoices, that.ValuesChoices);
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Built from the name and data type, which Equals compares and which are set only
            // by the constructor, so equal field types give equal hash codes.
            return this.Name.GetHashCode() ^ this.DataType.GetHashCode();
        }

        /// <summary>
        /// True when both collections hold the same items with the same counts. For example,
        /// {a,a,b} equals {b,a,a} but not {a,b,b}.
        /// </summary>
        static bool UnorderedEqual<T>(ICollection<T> a, ICollection<T> b)
        {
            if (a.Count != b.Count)
            {
                return false;
            }

            // Create a map
            var map = new Dictionary<T, int>();

            // Map current array
            foreach (T item in a)
            {
                int count;
                if (map.TryGetValue(item, out count))
                {
                    map[item] = count + 1;
                }
                else
                {
                    map.Add(item, 1);
                }
            }

            // Check array against map
            foreach (T item in b)
            {
                int count;
                if (map.TryGetValue(item, out count))
                {
                    // A count already at zero means b holds this item more often than a.
                    if (count == 0)
                    {
                        return false;
                    }
                    map[item] = count - 1;
                }
                else
                {
                    return false;
                }
            }

            // Make sure there are no empty mappings left.
            foreach (int count in map.Values)
            {
                if (count != 0)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
