/*
 * Input for validating a whole form: its Validation index fields, which can be extended by name
 * and value.
 */
using System.Collections.Generic;

namespace Galtarix.IKFSLib.Validation
{
    public interface IKFSFormValidationInput
    {
        List<IKFSIndexField> IndexFields { get; set; }
        void AddNewIndexField(string name, string value);
    }
}
