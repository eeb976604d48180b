/*
 * Checks only the length of a string field, using the field's IntMax as the maximum number of
 * characters. A length equal to IntMax passes, and a null IntMax means no limit. A longer value
 * gives MaxLengthExceeded with the limit as its one argument.
 */
using System;

namespace Galtarix.DES.Input.Common.Model.Shortcut {

    public class StringIndexFieldValidator : IndexFieldValidator {

        public StringIndexFieldValidator(IndexField indexField)
            : base(indexField) {
        }

        override public Result DoValidate(string value) {
            if (!ValidLength(value)) {
                return Result.InvalidResult(value, IndexFieldFailureReasonKey.MaxLengthExceeded, 
                    IndexFieldDetailedMessageKey.MaxLengthExceeded, new string[] { Convert.ToString( this.IndexField.IntMax ) });
            } else {
                return Result.ValidResult(value);
            }
        }

        private bool ValidLength(string value) {
            if (this.IndexField.IntMax != null) {
                // Length counts UTF-16 chars, so a character outside the basic plane counts as
                // two.
                if (value.Length > this.IndexField.IntMax && this.IndexField.IntMax != null) {
                    return false;
                }
            }
            return true;
        }
    }
}
