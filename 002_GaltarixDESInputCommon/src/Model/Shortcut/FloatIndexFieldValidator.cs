/*
 * Validates a float field in two stages: parse the trimmed string as a FLOAT through
 * IndexField.GetObjectFromLocalString, then compare the number with the field's optional FloatMin
 * and FloatMax. A parse failure, a non-double result, NaN or an infinity all give
 * InvalidFloatValue. A range failure gives OutOfRange when both bounds are set, otherwise
 * MaxExceeded or MinExceeded, with the bound values as message arguments.
 */
using System;

namespace Galtarix.DES.Input.Common.Model.Shortcut {
    public class FloatIndexFieldValidator : IndexFieldValidator {

        public FloatIndexFieldValidator(IndexField indexField)
            : base(indexField) {
        }

        override public Result DoValidate(string value) {
            double x;
            try {
                object obj = Galtarix.DES.Input.Common.Model.Shortcut.IndexField.GetObjectFromLocalString(value,
                    IndexField.DataType.FLOAT, null, null);
                // The unboxing cast needs the parser to return a boxed double; any other type
                // throws InvalidCastException and is reported as an invalid float.
                x = (double)obj;
                if (Double.IsNaN(x) || Double.IsInfinity(x) || Double.IsNegativeInfinity(x) || Double.IsPositiveInfinity(x)) {
                    // Thrown so that NaN and infinities take the same catch path as text that
                    // cannot be parsed.
                    throw new FormatException(value + " is not valid for our purposes");
                }
            } catch {
                // parsing the float raised an exception
                return Result.InvalidResult(value, IndexFieldFailureReasonKey.InvalidFloatValue, IndexFieldDetailedMessageKey.InvalidFloatValue);
            }
            return CheckMinMax(value, x);
        }

        private Result CheckMinMax(string value, double x) {
            // When both bounds exist, the message names the whole range. For example, with
            // FloatMin 0 and FloatMax 10, an input of 12 gives OutOfRange with args {"0","10"}.
            // With only FloatMax 10 set, it gives MaxExceeded with {"10"}.
            bool maxAndMinSpecified = (this.IndexField.FloatMin != null && this.IndexField.FloatMax != null);

            if (!ValidMax(x)) {
                return (maxAndMinSpecified) ? 
                    Result.InvalidResult(value, IndexFieldFailureReasonKey.OutOfRange, 
                        IndexFieldDetailedMessageKey.OutOfRange, new string[] { Convert.ToString(this.IndexField.FloatMin), Convert.ToString(this.IndexField.FloatMax) }) :
                    Result.InvalidResult(value, IndexFieldFailureReasonKey.MaxExceeded, 
                        IndexFieldDetailedMessageKey.MaxExceeded, new string[] { Convert.ToString(this.IndexField.FloatMax) });
            } else if ( !ValidMin(x) ) {
                return maxAndMinSpecified ?
                    Result.InvalidResult(value, IndexFieldFailureReasonKey.OutOfRange,
                IndexFieldDetailedMessageKey.OutOfRange, new string[] { Convert.ToString(this.IndexField.FloatMin),  Convert.ToString(this.IndexField.FloatMax) }) :
                        Result.InvalidResult(value, IndexFieldFailureReasonKey.MinExceeded,
                IndexFieldDetailedMessageKey.MinExceeded, new string[] { Convert.ToString(this.IndexField.FloatMin) });
            } else {
                return Result.ValidResult(value);
            }
        }

        /// <summary>
        /// The bounds are inclusive: a value equal to FloatMax passes, because the lifted
        /// comparison is false on equality. A null bound rejects nothing.
        /// </summary>
        private bool ValidMax(double value) {
            if (this.IndexField.FloatMax != null) {
                if (value > this.IndexField.FloatMax && this.IndexField.FloatMax != null) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The same inclusive rule applies to FloatMin, so with a minimum of 0 the value 0 is
        /// accepted.
        /// </summary>
        private bool ValidMin(double value) {
            if (this.IndexField.FloatMin != null) {
                if (value < this.IndexField.FloatMin && this.IndexField.FloatMin != null) {
                    return false;
                }
            }
            return true;
        }
    }
}
