/*
 * Form context holding Validation index fields, which can be extended by name and value.
 */
using System.Collections.Generic;

namespace Galtarix.IKFSLib.Validation
{
    public interface IKFSFormValidationContext
    {
        List<IKFSIndexField> IndexFields { get; set; }

        void AddNewIndexField(string name, string value);
    }
}
