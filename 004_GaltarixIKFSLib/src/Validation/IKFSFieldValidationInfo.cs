/*
 * Describes one field to validate: its name and value, read-only, validated and select-only flags,
 * and a list of suggested values that grows through AddSuggestedValue.
 */
using System.Collections.Generic;

namespace Galtarix.IKFSLib.Validation
{
    public interface IKFSFieldValidationInfo
    {
        string Name { get; }
        string Value { get; }
        bool IsReadOnly { get; }
        bool IsValidated { get; }
        bool IsSelectOnly { get; }
        List<string> SuggestedValues { get; }
        void AddSuggestedValue(string suggestedValue);
    }
}
