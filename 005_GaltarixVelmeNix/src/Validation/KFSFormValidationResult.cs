/*
 * Reports the result of validating a whole form: whether it is valid, an error description, and
 * the name and value of the field tied to the result. The constructor sets all four values, and
 * the setters allow later changes.
 */
using Galtarix.IKFSLib.Validation;

namespace Galtarix.VelmeNix.Validation
{
  /// <summary>
  /// FormValidation result
  /// </summary>
  internal class KFSFormValidationResult : KFSObject, IKFSFormValidationResult
  {
    private string errorDescription = "";
    private bool isValid = false; 
    private string indexFieldName = "";
    private string indexFieldValue = "";

    #region Members

    /// <summary>
    /// The arguments are stored as given, so passing null leaves a property null rather than at the
    /// empty default.
    /// </summary>
    public KFSFormValidationResult(string errorDescription, bool isValid, string indexFieldName, string indexFieldValue)
    {
      this.errorDescription = errorDescription;
      this.isValid = isValid;
      this.indexFieldName = indexFieldName;
      this.indexFieldValue = indexFieldValue;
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

    #endregion
  }
}
