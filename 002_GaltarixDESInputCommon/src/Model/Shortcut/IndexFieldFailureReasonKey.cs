/*
 * Holds the fixed key strings a validation Result carries in FailureReasonKey, paired by name with
 * the keys in IndexFieldDetailedMessageKey. They are exposed through read-only static properties,
 * and AllKeys gathers all of them into one array.
 */
namespace Galtarix.DES.Input.Common.Model.Shortcut {

    public class IndexFieldFailureReasonKey {

        static private readonly string invalidBooleanValue =
                "validation_reason_invalid_boolean";

        static private readonly string invalidDateValue = 
                "validation_reason_invalid_date";

        static private readonly string invalidFloatValue = 
                "validation_reason_invalid_float";

        static private readonly string invalidIntValue = 
                "validation_reason_invalid_int";

        static private readonly string invalidStringValue =
                "validation_reason_invalid_string";

        static private readonly string mustMatchChoice =
                "validation_reason_must_match_choice";

        /// <summary>
        /// This key has no twin among the detailed message keys. IndexFieldValidator.Validate
        /// answers an empty optional value with a valid Result whose keys are empty strings, not
        /// with this reason.
        /// </summary>
        static private readonly string optionalValue =
                "validation_reason_field_optional";

        static private readonly string requiredValue =
                "validation_reason_field_required";

        static private readonly string maxLengthExceeded =
                "validation_reason_max_length_exceeded";

        static private readonly string outOfRange =
                "validation_reason_out_of_range";

        static private readonly string maxExceeded =
                "validation_reason_max_exceeded";

        static private readonly string minExceeded =
                "validation_reason_min_exceeded";

        /// <summary>
        /// Static initializers run in textual order, so this array must stay below the fields it
        /// lists or it would hold nulls. It lists all twelve keys, including OptionalValue.
        /// </summary>
        static private readonly string[] allKeys = { invalidBooleanValue, 
            invalidDateValue, invalidIntValue, invalidFloatValue, invalidStringValue, 
            requiredValue, mustMatchChoice, optionalValue, maxLengthExceeded, outOfRange, maxExceeded, minExceeded};

        public static string InvalidBooleanValue {
            get { return invalidBooleanValue; }
        }

        public static string InvalidDateValue {
            get { return invalidDateValue; }
        }

        public static string InvalidStringValue {
            get { return invalidStringValue; }
        }

        public static string InvalidIntValue {
            get { return invalidIntValue; }
        }

        public static string InvalidFloatValue { 
            get { return invalidFloatValue; }
        }

        public static string RequiredValue {
            get { return requiredValue; }
        }

        public static string MustMatchChoice {
            get { return mustMatchChoice; }
        }

        public static string OptionalValue {
            get { return optionalValue; }
        }

        /// <summary>
        /// The same array instance is returned each time, so changes a caller writes into it are
        /// shared.
        /// </summary>
        public static string[] AllKeys {
            get { return allKeys; }
        }

        public static string MaxLengthExceeded { 
            get { return maxLengthExceeded; }
        }
        
        public static string OutOfRange {
            get { return outOfRange; }
        }

        public static string MaxExceeded {
            get { return maxExceeded; }
        }

        public static string MinExceeded {
            get { return minExceeded; }
        }
    }
}
