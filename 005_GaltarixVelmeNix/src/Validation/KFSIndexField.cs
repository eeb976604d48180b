/*
 * Describes one index field for web validation: its name and current value, its value type,
 * whether it is required, and optional rules. Those rules are patterns, a choice list, length and
 * value bounds, and a default. Each optional rule has a matching IsSet flag, because the rule's
 * own default (an empty array, zero or an empty string) cannot show whether a real value was
 * given. Instances are plain holders; nothing here checks a value against the rules.
 */
using System;
using Galtarix.IKFSLib.Validation;

namespace Galtarix.VelmeNix.Validation
{
    /// <summary>
    ///  This class represents an index field and it's metadata and is used in
    ///  the KFSFormValidationInput and KFSFieldValidationInput objects for web validation
    /// </summary>
    public class KFSIndexField : KFSObject, IKFSIndexField
    {
        /// <summary>
        /// These start as empty arrays rather than null, so code can loop over them without a
        /// check, though the setters may still assign null.
        /// </summary>
        private string[] patterns = new string[0];
        private string[] choiceList = new string[0];
        private string name = "";
        /// <summary>
        /// ValueType and Required have no IsSet flag and default to 0 and false.
        /// </summary>
        private int valueType;
        private bool isRequired;
        /// <summary>
        /// Zero is also the default, so check IsSetMinLength and IsSetMaxLength to tell a real
        /// limit of zero from an unset one.
        /// </summary>
        private long minLength = 0;
        private long maxLength = 0;
        /// <summary>
        /// Value bounds and the default are stored as strings whatever ValueType says; nothing in
        /// this class parses or compares them.
        /// </summary>
        private string minValue = "";
        private string maxValue = "";
        private string defaultValue = "";
        private string fieldValue = "";

        /// <summary>
        /// All flags start false. No rule setter updates its flag, so callers must set both the
        /// rule and its flag.
        /// </summary>
        private bool isSetPatterns;
        private bool isSetChoiceList;
        private bool isSetMinLength;
        private bool isSetMaxLength;
        private bool isSetMinValue;
        private bool isSetMaxValue;
        private bool isSetDefaultValue;

        public string[] Patterns
        {
            get { return patterns; }
            set { patterns = value; }
        }

        public string[] ChoiceList
        {
            get { return choiceList; }
            set { choiceList = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int ValueType
        {
            get { return valueType; }
            set { valueType = value; }
        }

        public bool Required
        {
            get { return isRequired; }
            set { isRequired = value; }
        }

        public long MinLength
        {
            get { return minLength; }
            set { minLength = value; }
        }

        public long MaxLength
        {
            get { return maxLength; }
            set { maxLength = value; }
        }

        public string MinValue
        {
            get { return minValue; }
            set { minValue = value; }
        }

        public string MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; }
        }

        public string DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        public string Value
        {
            get { return fieldValue; }
            set { fieldValue = value; }
        }
  
        public bool IsSetPatterns
        {
            get { return isSetPatterns; }
            set { isSetPatterns = value; }
        }

        public bool IsSetChoiceList
        {
            get { return isSetChoiceList; }
            set { isSetChoiceList = value; }
        }

        public bool IsSetMinLength
        {
            get { return isSetMinLength; }
            set { isSetMinLength = value; }
        }

        public bool IsSetMaxLength
        {
            get { return isSetMaxLength; }
            set { isSetMaxLength = value; }
        }

        public bool IsSetMinValue
        {
            get { return isSetMinValue; }
            set { isSetMinValue = value; }
        }

        public bool IsSetMaxValue
        {
            get { return isSetMaxValue; }
            set { isSetMaxValue = value; }
        }

        public bool IsSetDefaultValue
        {
            get { return isSetDefaultValue; }
            set { isSetDefaultValue = value; }
        }
    }
}
