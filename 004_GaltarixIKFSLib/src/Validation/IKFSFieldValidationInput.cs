/*
 * Input for validating one field: all index fields, the current field's name and the validation
 * assembly name. IKFSIndexField here is the Validation interface, not the FormTypes one.
 */
using System.Collections.Generic;

namespace Galtarix.IKFSLib.Validation
{
    public interface IKFSFieldValidationInput
    {
        List<IKFSIndexField> IndexFields { get; set; }
        string CurrentIndexFieldName { get; set; }
        string ValidationAssemblyName { get; set; }
        void AddNewIndexField(string name, string value);
        IKFSIndexField GetCurrentIndexField();
    }
}
