/*
 * Collects the inputs for validating one field: a validation assembly name, the form's index
 * fields and the name of the field being validated. Callers fill the list with AddNewIndexField
 * and set CurrentIndexFieldName, then GetCurrentIndexField finds the matching entry.
 */
using System.Collections.Generic;
using System;
using Galtarix.IKFSLib.Validation;

namespace Galtarix.VelmeNix.Validation
{
  public class KFSFieldValidationInput : KFSObject,IKFSFieldValidationInput
  {
    private string validationAssemblyName = "";
    private string currentIndexFieldName = "";
    private List<IKFSIndexField> indexFields = null;

    public KFSFieldValidationInput()
    {
      indexFields = new List<IKFSIndexField>();
    }

    public string ValidationAssemblyName
    {
      get { return validationAssemblyName; }
      set { validationAssemblyName = value; }
    }

    public string CurrentIndexFieldName
    {
      get { return currentIndexFieldName; }
      set { currentIndexFieldName = value; }
    }

    public List<IKFSIndexField> IndexFields
    {
      get { return indexFields; }
      // Replacing the list with null makes AddNewIndexField and GetCurrentIndexField throw.
      set { indexFields = value; }
    }

    public void AddNewIndexField(string name, string value)
    {
      KFSIndexField indexField = new KFSIndexField();
      indexField.Name = name;
      indexField.Value = value;
      indexFields.Add(indexField);
    }

    /// <summary>
    /// Returns the first field whose Name equals CurrentIndexFieldName with a case-sensitive
    /// comparison, or null if none matches or the list is empty. Every field's Name must be
    /// non-null.
    /// </summary>
    public IKFSIndexField GetCurrentIndexField()
    {
      foreach (IKFSIndexField indexField in indexFields)
      {
        if (indexField.Name.Equals(currentIndexFieldName))
        {
          return indexField;
        }
      }
      return null;
    }
  }
}
