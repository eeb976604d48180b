/*
 * Collects a form's index fields as name and value pairs to pass into form validation.
 */
using System.Collections.Generic;
using Galtarix.IKFSLib.Validation;

namespace Galtarix.VelmeNix.Validation
{
  internal class KFSFormValidationInput : KFSObject, IKFSFormValidationInput
  {
    private List<IKFSIndexField> indexFields = null;

    public KFSFormValidationInput()
    {
      // The list is created here so AddNewIndexField works on a new instance; setting IndexFields
      // to null stops it working.
      indexFields = new List<IKFSIndexField>();
    }

    public List<IKFSIndexField> IndexFields
    {
      get { return indexFields; }
      set { indexFields = value; }
    }

    public void AddNewIndexField(string name, string value)
    {
      KFSIndexField indexField = new KFSIndexField();

      indexField.Name = name;
      indexField.Value = value;
      indexFields.Add(indexField);
    }
  }
}
