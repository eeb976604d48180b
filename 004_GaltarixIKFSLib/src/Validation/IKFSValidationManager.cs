/*
 * Contract for field and form validation through a named validation assembly and a session ID.
 * Init takes the assembly, source type, session, user name and locale. GetFieldsToValidate lists
 * fields for a form context, while ValidateField and ValidateForm return result lists. The Create
 * methods supply the input, context and index field objects these calls take.
 */
using System.Collections.Generic;

namespace Galtarix.IKFSLib.Validation
{
    public interface IKFSValidationManager
    {
        IList<IKFSFieldValidationInfo> GetFieldsToValidate(IKFSFormValidationContext input, string validationAssemblyName, string sessionID);
        IList<IKFSFieldValidationResult> ValidateField(IKFSFieldValidationInput input, string validationAssemblyName, string sessionID);
        IList<IKFSFormValidationResult> ValidateForm(IKFSFormValidationInput input, string validationAssemblyName, string sessionID);
        IKFSFieldValidationInput CreateFieldValidationInput();
        IKFSFormValidationInput CreateFormValidationInput();
        IKFSFormValidationContext CreateFormValidationContext();
        IKFSIndexField CreateIndexField();
        void Init(string validationAssemblyName, int sourceType, string sessionID, string userName, string locale);
    }
}
