/*
 * Describes a field's data type: its name, data type string, allowed values, width and scale, and
 * which FieldLookupType applies to it.
 */
using System.Collections.Generic;

namespace Galtarix.IKFSLib.FormTypes
{
    public enum FieldLookupType
    {
        None = 0,
        EmailAddress = 1,
        FaxNumber = 2
    }

    public interface IKFSFieldType
    {
        string Name { get; }
        string DataType { get; }
        IList<string> ValuesChoices { get; }
        bool ForceMatch { get; }
        int Width { get; }
        int Scale { get; }
        FieldLookupType LookupType { get; }
    }
}
