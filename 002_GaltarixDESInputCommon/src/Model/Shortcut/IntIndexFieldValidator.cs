/*
 * Validates an integer field: it parses the trimmed string as an INT through
 * IndexField.GetObjectFromLocalString, requires the result to be a boxed long, then checks it
 * against the field's optional IntMin and IntMax. Parse or cast failures are logged at debug level
 * and give InvalidIntValue. Range failures give OutOfRange when both bounds exist, otherwise
 * MaxExceeded or MinExceeded, with the bound values as arguments.
 */
using System;

namespace Galtarix.DES.Input.Common.Model.Shortcut {
    class IntIndexFieldValidator : IndexFieldValidator {

        public IntIndexFieldValidator(IndexField indexField)
            : base(indexField) {
        }

        override public Result DoValidate(string value) {
            long x;

            try {
                object parsedValue = Galtarix.DES.Input.Common.Model.Shortcut.IndexField.GetObjectFromLocalString(value,
                    IndexField.DataType.INT, null, null);

                // If the parser returns null, this GetType call throws NullReferenceException, and
                // the catch turns it into an invalid result.
                logger.Debug(parsedValue.GetType());
                // Unboxing needs an exact long; a boxed int would throw InvalidCastException and
                // be reported as an invalid integer.
                x = (long)parsedValue;
            } catch (Exception ex) {
                // parsing the string raised an exception
                logger.Debug("Invalid integer value: '" + value + "'.", ex);
                return Result.InvalidResult(value, IndexFieldFailureReasonKey.InvalidIntValue, IndexFieldDetailedMessageKey.InvalidIntValue);
            }

            return CheckMinMax(value, x);
        }

        private Result CheckMinMax(string value, long x) {
            // With IntMin 1 and IntMax 100, "150" gives OutOfRange with args {"1","100"}. With
            // only IntMax 100, it gives MaxExceeded with {"100"}. With only IntMin 1, "0" gives
            // MinExceeded with {"1"}.
            bool maxAndMinSpecified = (this.IndexField.IntMin != null && this.IndexField.IntMax != null);

            if (!ValidMax(x)) {
                return (maxAndMinSpecified) ?
                        Result.InvalidResult(value, IndexFieldFailureReasonKey.OutOfRange,
                            IndexFieldDetailedMessageKey.OutOfRange, new string[] { Convert.ToString(this.IndexField.IntMin), Convert.ToString(this.IndexField.IntMax) }) :
                        Result.InvalidResult(value, IndexFieldFailureReasonKey.MaxExceeded,
                            IndexFieldDetailedMessageKey.MaxExceeded, new string[] { Convert.ToString(this.IndexField.IntMax) });
            } else if (!ValidMin(x)) {
                return (maxAndMinSpecified) ?
                     Result.InvalidResult(value, IndexFieldFailureReasonKey.OutOfRange,
                        IndexFieldDetailedMessageKey.OutOfRange, new string[] { Convert.ToString(this.IndexField.IntMin), Convert.ToString(this.IndexField.IntMax) }) :
                     Result.InvalidResult(value, IndexFieldFailureReasonKey.MinExceeded, 
                                            IndexFieldDetailedMessageKey.MinExceeded, new string[] { Convert.ToString(this.IndexField.IntMin) });
            } else {
                return Result.ValidResult(value);
            }
        }

        /// <summary>
        /// The bound is inclusive, so a value equal to IntMax passes, and a null bound rejects
        /// nothing.
        /// </summary>
        private bool ValidMax(long value) {
            if (this.IndexField.IntMax != null) {
                if (value > this.IndexField.IntMax && this.IndexField.IntMax != null) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The same holds for IntMin: with a minimum of 1, the value 1 is accepted.
        /// </summary>
        private bool ValidMin(long value) {
            if (this.IndexField.IntMin != null) {
                if (value < this.IndexField.IntMin && this.IndexField.IntMin != null) {
                    return false;
                }
            }
            return true;
        }
    }
}
