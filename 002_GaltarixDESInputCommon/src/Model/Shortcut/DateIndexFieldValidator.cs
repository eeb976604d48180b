/*
 * Accepts a value only if IndexField.GetObjectFromLocalString parses it as a DATE and the result
 * unboxes to DateTime. Any exception, including a wrong type or a null result, gives the
 * InvalidDateValue result.
 */
using System;

namespace Galtarix.DES.Input.Common.Model.Shortcut {

    public class DateIndexFieldValidator : IndexFieldValidator {
        public DateIndexFieldValidator(IndexField indexField) : base(indexField) {
        }

        override public Result DoValidate(string value) {
            try {
                DateTime valAsDateTime = (DateTime)Galtarix.DES.Input.Common.Model.Shortcut.IndexField.GetObjectFromLocalString(value, 
                                IndexField.DataType.DATE, null, null);
                // The parsed date is discarded; the result carries the trimmed input string.
                return Result.ValidResult(value);
            } catch {
                return Result.InvalidResult(value, 
                    IndexFieldFailureReasonKey.InvalidDateValue, IndexFieldDetailedMessageKey.InvalidDateValue);
            }
        }
    }
}
