/*
 * Result of validating a form: validity, error text, and the name and value of an index field.
 */
namespace Galtarix.IKFSLib.Validation
{
    public interface IKFSFormValidationResult
    {
        string ErrorDescription { get; set; }
        bool IsValid { get; set; }
        string IndexFieldName { get; set; }
        string IndexFieldValue { get; set; }
    }
}
