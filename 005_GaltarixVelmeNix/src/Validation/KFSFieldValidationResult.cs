/*
 * Carries the outcome of validating one field: validity, an error description, the field's name
 * and value, its read-only and select-only flags, and a list of possible values. Every property is
 * read-write, so a validator can fill the result piece by piece. Strings start empty and flags
 * start false.
 */
using System.Collections.Generic;
using Galtarix.IKFSLib.Validation;

namespace Galtarix.VelmeNix.Validation
{
  /// <summary>
  /// FieldValidation result
  /// </summary>
  public class KFSFieldValidationResult : KFSObject, IKFSFieldValidationResult
  {
    private string errorDescription = "";
    private bool isValid = false;
    private string indexFieldName = "";
    private string indexFieldValue = "";
    private bool isReadOnly = false;
    private bool isSelectOnly = false;
    private List<string> possibleIndexFieldValues;

    #region Members

    public KFSFieldValidationResult()
    {
      // The list starts empty so callers can add possible values straight away. The setter can
      // still replace it, including with null.
      possibleIndexFieldValues = new List<string>();
    }

    public string ErrorDescription
    {
      get { return errorDescription; }
      set { errorDescription = value; }
    }

    public bool IsValid
    {
      get { return isValid; }
      set { isValid = value; }
    }

    public string IndexFieldName
    {
      get { return indexFieldName; }
      set { indexFieldName = value; }
    }

    public string IndexFieldValue
    {
      get { return indexFieldValue; }
      set { indexFieldValue = value; }
    }

    public bool IsReadOnly
    {
      get { return isReadOnly; }
      set { isReadOnly = value; }
    }

    public bool IsSelectOnly
    {
      get { return isSelectOnly; }
      set { isSelectOnly = value; }
    }

    public List<string> PossibleIndexFieldValues
    {
      get { return possibleIndexFieldValues; }
      set { possibleIndexFieldValues = value; }
    }

    #endregion
  }
}
