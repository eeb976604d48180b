/*
 * Holds the fixed key strings a validation Result carries in DetailedMessageKey, one per kind of
 * failure. The strings are carried as keys rather than message text. They are exposed through
 * read-only static properties, and AllKeys gathers every one of them into a single array.
 */
namespace Galtarix.DES.Input.Common.Model.Shortcut {

    public class IndexFieldDetailedMessageKey {

        /// <summary>
        /// Each key here has a reason key of the same name in IndexFieldFailureReasonKey, and the
        /// validators always pass the two together. That class has one extra key, OptionalValue.
        /// </summary>
        private static readonly string invalidBooleanValue = 
                "validation_detailed_message_invalid_boolean";

        private static readonly string invalidDateValue = 
            "validation_detailed_message_invalid_date";

        private static readonly string invalidFloatValue = 
            "validation_detailed_message_invalid_float";

        private static readonly string invalidIntValue =
            "validation_detailed_message_invalid_int";

        private static readonly string invalidStringValue =
            "validation_detailed_message_invalid_string";

        private static readonly string mustMatchChoice = 
                "validation_detailed_message_must_match_choice";

        private static readonly string requiredValue =
                "validation_detailed_message_field_required";

        private static readonly string maxLengthExceeded =
            "validation_detailed_message_max_length_exceeded";

        private static readonly string outOfRange =
            "validation_detailed_message_out_of_range";

        private static readonly string maxExceeded =
            "validation_detailed_message_max_exceeded";

        private static readonly string minExceeded =
            "validation_detailed_message_min_exceeded";

        /// <summary>
        /// Static initializers run in textual order, so this array must stay below the fields it
        /// lists; placed above them it would capture nulls. It holds all eleven keys, so a new key
        /// has to be added here as well.
        /// </summary>
        private static readonly string[] allKeys = {invalidBooleanValue, 
            invalidDateValue, invalidIntValue, invalidFloatValue, 
            invalidStringValue, requiredValue, mustMatchChoice, maxLengthExceeded, outOfRange, maxExceeded, minExceeded};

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

        /// <summary>
        /// Returns the same array instance on every call, so an element written by one caller is
        /// seen by every later caller.
        /// </summary>
        public static string[] AllKeys {
            get { return allKeys; }
        }

        public static string MaxLengthExceeded {
            get {return maxLengthExceeded; }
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
