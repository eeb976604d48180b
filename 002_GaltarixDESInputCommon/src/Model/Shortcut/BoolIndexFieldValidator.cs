/*
 * Checks a field value against the localized true and false words, ignoring case under the current
 * culture, and returns a valid Result or an InvalidBooleanValue Result. The words are held by the
 * base class; IndexFieldValidatorFactory fills them from its LocalizedTrue and LocalizedFalse.
 */
using System;

namespace Galtarix.DES.Input.Common.Model.Shortcut {

    public class BoolIndexFieldValidator : IndexFieldValidator {

        public BoolIndexFieldValidator(IndexField indexField, string localizedTrue, string localizedFalse) 
            : base(indexField, localizedTrue, localizedFalse) {
        }

        override public Result DoValidate(string value) {
            try {
                // The original spelling is kept in the result, so "TRUE" passes as "TRUE" and is
                // not turned into the localized word.
                if ( string.Equals(localizedTrue, value, StringComparison.CurrentCultureIgnoreCase) ||
                            string.Equals(localizedFalse, value, StringComparison.CurrentCultureIgnoreCase) ) {
                    return Result.ValidResult(value);
                } else {
                    return GetInvalidBooleanResult(value);
                }
            }catch (Exception) {
                return GetInvalidBooleanResult(value);
            }
        }

        static private Result GetInvalidBooleanResult(string value) {
            return Result.InvalidResult(value, 
                IndexFieldFailureReasonKey.InvalidBooleanValue, IndexFieldDetailedMessageKey.InvalidBooleanValue);
        }

    }
}
