/*
 * Holds the validation state of one index field. Its name, current value and the read-only,
 * validated and select-only flags are fixed at construction. Only the list of suggested values can
 * change afterwards, growing through AddSuggestedValue.
 */
using System.Collections.Generic;
using Galtarix.IKFSLib.Validation;

namespace Galtarix.VelmeNix.Validation
{
  public class KFSFieldValidationInfo : KFSObject, IKFSFieldValidationInfo
  {
    private string indexFieldName = "";
    private string indexFieldValue = "";
    private bool isReadOnly = false;
    private bool isValidated = false;
    private bool isSelectOnly = false;
    private List<string> suggestedValues;

    public KFSFieldValidationInfo(string indexFieldName, string indexFieldValue, bool isReadOnly, bool isValidated, bool isSelectOnly)
    {
      this.indexFieldName = indexFieldName;
      this.indexFieldValue = indexFieldValue;
      this.isReadOnly = isReadOnly;
      this.isValidated = isValidated;
      // The list is created here, so AddSuggestedValue and SuggestedValues never see null.
      this.suggestedValues = new List<string>();
      this.isSelectOnly = isSelectOnly;
    }

    public string Name
    {
      get { return indexFieldName; }
    }

    public string Value
    {
      get { return indexFieldValue; }
    }

    public bool IsReadOnly
    {
      get { return isReadOnly; }
    }

    public bool IsValidated
    {
      get { return isValidated; }
    }

    public bool IsSelectOnly
    {
      get { return isSelectOnly; }
    }

    /// <summary>
    /// This returns the list itself, so a caller that edits it changes this object's suggestions.
    /// </summary>
    public List<string> SuggestedValues
    {
      get { return suggestedValues; }
    }

    public void AddSuggestedValue(string suggestedValue)
    {
      suggestedValues.Add(suggestedValue);
    }
  }
}
