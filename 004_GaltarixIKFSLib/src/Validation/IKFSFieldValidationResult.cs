/*
 * Result of validating one field: validity and error text, the field's name and value, its
 * read-only and select-only flags, and the possible values.
 */
using System.Collections.Generic;

namespace Galtarix.IKFSLib.Validation
{
    public interface IKFSFieldValidationResult
    {
        string ErrorDescription { get; set; }
        bool IsValid { get; set; }
        string IndexFieldName { get; set; }
        string IndexFieldValue { get; set; }
        bool IsReadOnly { get; set; }
        bool IsSelectOnly { get; set; }
        List<string> PossibleIndexFieldValues { get; set; }
    }
}
