/*
 * Holds a form's index fields as validation context, added one name and value pair at a time
 * through AddNewIndexField.
 */
using System.Collections.Generic;
using Galtarix.IKFSLib.Validation;

namespace Galtarix.VelmeNix.Validation
{
  internal class KFSFormValidationContext : KFSObject, IKFSFormValidationContext
  {
    private List<IKFSIndexField> indexFields = null;

    public KFSFormValidationContext()
    {
      indexFields = new List<IKFSIndexField>();
    }

    public List<IKFSIndexField> IndexFields
    {
      get { return indexFields; }
      set { indexFields = value; }
    }

    public void AddNewIndexField(string name, string value)
    {
      // Only Name and Value are set here; every other KFSIndexField property keeps its default.
      KFSIndexField indexField = new KFSIndexField();

      indexField.Name = name;
      indexField.Value = value;
      indexFields.Add(indexField);
    }
  }
}
