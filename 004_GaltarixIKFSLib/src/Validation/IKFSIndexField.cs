/*
 * Validation-side index field, separate from the FormTypes interface of the same name. It holds
 * the constraints a value is checked against: patterns, choice list, length and value bounds, and
 * default and current value. Each optional constraint is paired with an IsSet flag recording
 * whether it was given.
 */
namespace Galtarix.IKFSLib.Validation
{
    public interface IKFSIndexField
    {
        string[] Patterns { get; set; }
        string[] ChoiceList { get; set; }
        string Name { get; set; }
        bool Required { get; set; }
        long MinLength { get; set; }
        long MaxLength { get; set; }
        string MinValue { get; set; }
        string MaxValue { get; set; }
        string DefaultValue { get; set; }
        string Value { get; set; }

        bool IsSetPatterns { get; set; }
        bool IsSetChoiceList { get; set; }
        bool IsSetMinLength { get; set; }
        bool IsSetMaxLength { get; set; }
        bool IsSetMinValue { get; set; }
        bool IsSetMaxValue { get; set; }
        bool IsSetDefaultValue { get; set; }
    }
}
