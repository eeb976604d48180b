/*
 * Turns a raw field value into a Result. Validate maps null to empty and trims, decides empty
 * input from the field's Required flag, then calls the subclass DoValidate for type parsing and
 * range or length checks. A value DoValidate accepts must also be among the field's ValueChoices
 * when MustMatchValueChoice is set. A Result holds message keys and arguments rather than text,
 * and the nested Result class can only be built through its static ValidResult and InvalidResult
 * methods.
 */
using System;
using System.Text;
using log4net;

namespace Galtarix.DES.Input.Common.Model.Shortcut {
    public abstract class IndexFieldValidator {
        protected static readonly ILog logger = LogManager.GetLogger(typeof(IndexFieldValidator));
        private readonly IndexField indexField;
        /// <summary>
        /// Only the three-argument constructor sets these, so for non-boolean validators they stay
        /// null and are passed as null to the conversion in ValidChoice.
        /// </summary>
        protected string localizedTrue, localizedFalse;
        // Expects parameters that have already been trimmed.
        public abstract Result DoValidate(string value);

        public IndexFieldValidator(IndexField indexField) {
            this.indexField = indexField;
        }

        public IndexFieldValidator(IndexField indexField, string localizedTrue, string localizedFalse)
            : this(indexField) {
            this.localizedTrue = localizedTrue;
            this.localizedFalse = localizedFalse;
        }

        public IndexField IndexField {
            get { return indexField; }
        }

        /// <summary>
        /// The steps run in a fixed order: empty optional, empty required, DoValidate, then choice
        /// matching. For example, an input of "  " trims to "" and is valid without calling
        /// DoValidate when Required is false; when Required is true it fails with RequiredValue.
        /// </summary>
        public Result Validate(string value) {
            if (value == null) {
                value = "";
            }
            // Trimming here is what lets DoValidate assume trimmed input, and the returned Result
            // carries the trimmed string.
            value = value.Trim();

            if (EmptyOptional(value)) {
                return Result.ValidResult(value);
            }

            if (EmptyRequired(value)) {
                return Result.InvalidResult(value, IndexFieldFailureReasonKey.RequiredValue, IndexFieldDetailedMessageKey.RequiredValue);
            }

            Result result = DoValidate(value);

            // The choice check runs only after DoValidate succeeds, so a type or range failure is
            // reported ahead of MustMatchChoice.
            if (result.Valid) {
                if (!ValidChoice(value)) {
                    return Result.InvalidResult(value, IndexFieldFailureReasonKey.MustMatchChoice, IndexFieldDetailedMessageKey.MustMatchChoice);
                }
            }

            return result;
        }

        private bool ValidChoice(string value) {
            // When MustMatchValueChoice is off, or the choice list is null or empty, every value
            // passes this check.
            if (indexField.MustMatchValueChoice && indexField.ValueChoices != null && indexField.ValueChoices.Length > 0) {
                System.Collections.Generic.List<object> valueChoiceList = new System.Collections.Generic.List<object>(indexField.ValueChoices);

                object val;
                try {
                    // The string is converted to the field's own data type so it can be compared
                    // with the typed choice objects; a failed conversion counts as no match.
                    val = IndexField.GetObjectFromLocalString(value, indexField.GetDataType, localizedTrue, localizedFalse);
                } catch (Exception ex) {
                    logger.Debug("Conversion error for " + value, ex);
                    return false;
                }

                // Contains uses each object's Equals, so a match needs the same runtime type as
                // well as the same value. A long never equals a boxed int choice, for example.
                return valueChoiceList.Contains(val);
            } else {
                return true;
            }
        }

        /// <summary>
        /// Both checks see the trimmed value; for a given field at most one of them can be true.
        /// </summary>
        private bool EmptyOptional(string value) {
            return (value.Length == 0 && !indexField.Required);
        }

        private bool EmptyRequired(string value) {
            return (indexField.Required && value.Length == 0);
        }

        /// <summary>
        /// Record for keeping track of the result of a validation 
        /// operation on some value.
        /// </summary>
        public class Result {
            /// <summary>
            /// These hold key strings taken from the two key classes, and args holds values, such
            /// as bounds, that go with the message.
            /// </summary>
            private readonly string detailedMessageKey;
            private readonly string failureReasonKey;
            private readonly bool valid;
            private readonly string value;
            private readonly string[] args;

            /// <summary>
            /// Without explicit args a Result gets an empty array, so Args is not null for results
            /// from ValidResult or the three-argument InvalidResult.
            /// </summary>
            private Result(bool valid, string value, string failureReason, 
                    string detailedFailureMessage) : this(valid, value, failureReason, detailedFailureMessage, new string[0]) {
            }

            private Result(bool valid, string value, string failureReason, 
                    string detailedFailureMessage, string[] args){
                this.valid = valid;
                this.failureReasonKey = failureReason;
                this.value = value;
                this.detailedMessageKey = detailedFailureMessage;
                this.args = args;
            }

            public bool Valid {
                get { return valid; }
            }

            public string FailureReasonKey {
                get { return failureReasonKey; }
            }

            public string Value {
                get { return value; }
            }

            public string DetailedMessageKey {
                get { return detailedMessageKey; }
            }

            public string[] Args {
                get { return args; }
            }

            /// <summary>
            /// A valid result has empty strings, not nulls, for both keys.
            /// </summary>
            public static Result ValidResult(string value) {
                return new Result(true, value, "", "");
            }

            public static Result InvalidResult(string value, string failureReason, string detailedFailureMessage) {
                return new Result(false, value, failureReason, detailedFailureMessage);
            }

            public static Result InvalidResult(string value, 
                string failureReason, string detailedFailureMessage, string[] args) {
                    return new Result(false, value, failureReason, detailedFailureMessage, args);
            }

            /// <summary>
            /// Value and Args are left out of this text.
            /// </summary>
            public override String ToString(){
                StringBuilder sb = new StringBuilder();
                sb.Append("Result: [ ");
                sb.Append("Valid=").Append(valid);
                sb.Append(", FailureReasonKey=").Append(failureReasonKey);
                sb.Append(", DetailedMessageKey=").Append(detailedMessageKey);
                sb.Append(" ]");
                return sb.ToString();
            }
        }
    }
}
