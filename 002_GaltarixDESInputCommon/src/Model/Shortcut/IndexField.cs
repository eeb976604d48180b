using System;
using System.Text;
using Galtarix.DES.Input.Common.Util;
using log4net;

namespace Galtarix.DES.Input.Common.Model.Shortcut
{
    /// <remarks>
    /// Client side wrapper/storage of an Index Field.
    /// </remarks>
    [Serializable]
    public class IndexField : IEquatable<IndexField>
    {
        /// <summary>
        /// NonSerialized has no effect on a static field, since statics are never serialized. The
        /// logger is shared by all instances.
        /// </summary>
        [NonSerialized]
        private static readonly ILog logger = LogManager.GetLogger(typeof(IndexField));
        private readonly DataType dataType;
        private readonly String name;
        private readonly String displayName;
        private readonly bool required;
        private readonly object[] valueChoices;  // Note, valueChoices are 'read-only'.
        private readonly bool mustMatchValueChoice;
        private readonly bool hidden;
        private readonly bool batchClassIndexField;

        private readonly bool documentClassIndexField;

        /// <summary>
        /// This is the only field that can be reassigned through a property besides the limits,
        /// width, scale and InvalidFormat. Equals and GetHashCode both read it, so changing it
        /// while the field sits in a hash set or dictionary strands the entry.
        /// </summary>
        private object value;
        private Int64? intMin;
        private Int64? intMax;
        private Double? floatMin;
        private Double? floatMax;
        private Int64? width;
        private Int64? scale;

        public enum DataType { STRING, INT, FLOAT, BOOLEAN, DATE };
        public static readonly String TrueString = Boolean.TrueString;
        public static readonly String FalseString = Boolean.FalseString;

        public static readonly String DefaultBooleanString = TrueString;

        private bool invalidFormat = false;

        /// <summary>
        /// The culture is read once from application resources when the type is first used, falling
        /// back to en-US when none is set. The ServerCulture setter replaces it for all fields in
        /// the process.
        /// </summary>
        private static System.Globalization.CultureInfo serverCulture = new System.Globalization.CultureInfo(ApplicationResources.Instance.Server_Culture ?? "en-US");

        public IndexField(String name, String value) :
            this(name, false, DataType.STRING, value) { }

        public IndexField(string name, bool required, DataType dataType, string value) :
            this(name, required, dataType, null, value) { }

        public IndexField(String name, bool required, DataType dataType, String[] valueChoices, String valueStr) :
            this(name, required, dataType, valueChoices, true, valueStr) { }

        public IndexField(String name, bool required, DataType dataType, String[] valueChoices, bool mustMatchChoice, String valueStr) :
            this(name, required, dataType, valueChoices, mustMatchChoice, valueStr, null, null, false, null, null, null, false, false) { }
        
        public IndexField(String name, bool required, DataType dataType, String[] valueChoices, bool mustMatchChoice, String valueStr, 
                          String min, String max, bool hidden, String displayName, String width, String scale, bool batchClassIndexField, bool documentClassIndexField)
        {
            this.name = name;
            this.dataType = dataType;
            this.required = required;
            // The value and choices are parsed before min and max. The fields they depend on, name
            // and dataType, are already set above.
            this.value = GetObjectFromServerString2(valueStr, dataType);
            this.valueChoices = GetObjectArrayFromServerString2(valueChoices, dataType);
            this.mustMatchValueChoice = mustMatchChoice;
            // The limits are parsed from server strings. A bad limit is logged and left null, so
            // the field has no limit instead of failing construction.
            ParseMin(min);
            ParseMax(max);
            this.hidden = hidden;
            this.displayName = displayName;
            ParseWidth(width);
            ParseScale(scale);
            this.batchClassIndexField = batchClassIndexField;
            this.documentClassIndexField = documentClassIndexField; 
        }

        public IndexField(String name, bool required, DataType dataType, object[] valueChoices, object value) :
            this(name, required, dataType, valueChoices, true, value) { }

        public IndexField(String name, bool required, DataType dataType, object[] valueChoices, bool mustMatchChoice, object value) :
            this(name, required, dataType, valueChoices, mustMatchChoice, value, null, null) { }

        /// <summary>
        /// This constructor stores the objects as given, without parsing and without setting
        /// InvalidFormat. Hidden, displayName, width, scale and both class flags keep their
        /// defaults.
        /// </summary>
        public IndexField(String name, bool required, DataType dataType, object[] valueChoices, bool mustMatchChoice, object value, String min, String max)
        {
            this.name = name;
            this.dataType = dataType;
            this.required = required;
            this.value = value;
            this.valueChoices = valueChoices;
            this.mustMatchValueChoice = mustMatchChoice;
            ParseMin(min);
            ParseMax(max);
        }

        private void ParseMax(String max)
        {
            if (max != null)
            {
                // The maximum is read for STRING fields as well as INT, as an integer, while
                // ParseMin reads it for INT only. For a STRING field IntMax therefore holds a limit
                // and IntMin stays null.
                if (dataType == DataType.INT || dataType == DataType.STRING)
                {
                    try
                    {
                        intMax = (long)GetObjectFromServerString(max, DataType.INT);
                    }
                    catch (Exception e)
                    {
                        logger.Error("Unable to parse max value '" + max + "' as an long ", e);
                    }
                }
                else if (dataType == DataType.FLOAT)
                {
                    try
                    {
                        floatMax = (Double)GetObjectFromServerString(max, DataType.FLOAT);
                    }
                    catch (Exception e)
                    {
                        logger.Error("Unable to parse max value '" + max + "' as a float ", e);
                    }
                }
            }
        }

        private void ParseMin(String min)
        {
            if (min != null)
            {
                if (dataType == DataType.INT)
                {
                    try
                    {
                        intMin = (long)GetObjectFromServerString(min, DataType.INT);
                    }
                    catch (Exception e)
                    {
                        logger.Error("Unable to parse min value '" + min + "' as an long ", e);
                    }
                }
                else if (dataType == DataType.FLOAT)
                {
                    try
                    {
                        floatMin = (Double)GetObjectFromServerString(min, DataType.FLOAT);
                    }
                    catch (Exception e)
                    {
                        logger.Error("Unable to parse min value '" + min + "' as a float ", e);
                    }
                }
            }
        }

        private void ParseWidth(string width)
        {
            if (width != null)
            {
                try
                {
                    this.width = (Int64)GetObjectFromServerString(width, DataType.INT);
                }
                catch (Exception e)
                {
                    logger.Error("Unable to parse width value '" + width + "' as a long ", e);
                }
            }
        }
        private void ParseScale(string scale)
        {
            if (scale != null)
            {
                try
                {
                    this.scale = (Int64)GetObjectFromServerString(scale, DataType.INT);
                }
                catch (Exception e)
                {
                    logger.Error("Unable to parse scale value '" + scale + "' as a long ", e);
                }
            }
        }

        #region Properties
        /// <summary>
        /// Gets the type of value that this field can contain.
        /// </summary>
        /// <value>The type of value this field represents.</value>
        public DataType GetDataType
        {
            get
            {
                return dataType;
            }
        }

        /// <summary>
        /// Gets the name of this name/value pair representing an index field where "name" is name.  Used throughout the back-end as an identifier.
        /// </summary>
        /// <value>The field name.</value>
        /// <remarks>This field has a short name, character count is restricted. It's used to identify the field.
        /// </remarks>
        public String Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Gets the display name of the field, Used in back-end as an alternative to identifying 
        /// </summary>
        /// <value>The field display name.</value>
        /// <remarks>This name has no character count restriction. It's for display use.
        /// It may be empty.
        /// </remarks>
        public String DisplayName
        {
            get
            {
                return displayName;
            }
        }

        /// <summary>
        /// Gets the field display name or, if empty, the name.
        /// </summary>
        /// <value>The field name to display.</value>
        /// <remarks>The back-end looks at the field name whereas users usually only see the display name.
        /// </remarks>
        public String NameToDisplay
        {
            get
            {
                if ((displayName != null) && (displayName.Length > 0))
                {
                    return displayName;
                }
                else
                {
                    return name;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="Galtarix.DES.Input.Common.Model.Shortcut.IndexField"/> is required.
        /// </summary>
        /// <value><c>true</c> if required field; otherwise, <c>false</c>.</value>
        public bool Required
        {
            get
            {
                return required;
            }
        }

        /// <summary>
        /// Gets the possible values of the field.
        /// </summary>
        /// <value>All possible values.</value>
        public Object[] ValueChoices
        {
            get
            {
                return valueChoices;
            }
        }

        /// <summary>
        /// Gets or sets the field value.
        /// </summary>
        /// <value>Current field value.</value>
        public object Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }

        /// <summary>
        /// Gets or sets the minimum field value if field is of dataType INT.
        /// </summary>
        /// <value>The minimum value.</value>
        public Int64? IntMin
        {
            get
            {
                return intMin;
            }
            set
            {
                intMin = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum field int value if field is of dataType INT.
        /// </summary>
        /// <value>The maximum value.</value>
        public Int64? IntMax
        {
            get
            {
                return intMax;
            }
            set
            {
                intMax = value;
            }
        }

        /// <summary>
        /// Gets or sets the minimum field Float value if field is of dataType FLOAT.
        /// </summary>
        /// <value>The minimum value.</value>
        public Double? FloatMin
        {
            get
            {
                return floatMin;
            }
            set
            {
                floatMin = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum field float value if field is of dataType FLOAT.
        /// </summary>
        /// <value>The maximum value.</value>
        public Double? FloatMax
        {
            get
            {
                return floatMax;
            }
            set
            {
                floatMax = value;
            }
        }

        /// <summary>
        /// Gets or sets the width of the field used when populating a fixed width DIF file.
        /// </summary>
        /// <value>The width of the field.</value>
        public Int64? Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }

        /// <summary>
        /// Gets or sets the scale of the field used when populating a fixed width DIF file.
        /// </summary>
        /// <value>The decimal precision requiring this width.</value>
        public Int64? Scale
        {
            get
            {
                return scale;
            }
            set
            {
                scale = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="Galtarix.DES.Input.Common.Model.Shortcut.IndexField"/> is a batch field.
        /// </summary>
        /// <value><c>true</c> if batch class field; otherwise, <c>false</c>.</value>
        public bool BatchClassIndexField
        {
            get
            {
                return batchClassIndexField;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="Galtarix.DES.Input.Common.Model.Shortcut.IndexField"/> is a document class field.
        /// </summary>
        /// <value><c>true</c> if document class field; otherwise, <c>false</c>.</value>
        public bool DocumentClassIndexField
        {
            get
            {
                return documentClassIndexField;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Galtarix.DES.Input.Common.Model.Shortcut.IndexField"/> has invalid data.
        /// </summary>
        /// <value><c>true</c> if this instance has invalid data; otherwise, <c>false</c>.</value>
        public bool InvalidFormat
        {
            get
            {
                return invalidFormat;
            }
            set { invalidFormat = value; }
        }

        /// <summary>
        /// Indicates whether the value of this instance must match a value from ValueChoices.
        /// </summary>
        /// <value><c>true</c> if this instance must match a value from value choices; otherwise, <c>false</c>.</value>
        public bool MustMatchValueChoice
        {
            get
            {
                return mustMatchValueChoice;
            }
        }

        /// <summary>
        /// Indicates whether this field instance is hidden.
        /// </summary>
        /// <value><c>true</c> if this instance is hidden; otherwise, <c>false</c>.</value>
        public bool Hidden
        {
            get
            {
                return hidden;
            }
        }

        /// <summary>
        /// Gets or sets the server culture which is used for parsing and retrieving server values.
        /// </summary>
        /// <value>The server culture.</value>
        public static System.Globalization.CultureInfo ServerCulture
        {
            get { return serverCulture; }
            set { serverCulture = value; }
        }
        #endregion

        #region Public Methods
        /// Compare two indexField for both fields are not null and all fields are equal
        public bool Equals(IndexField indexField)
        {
            if (indexField == null)
            {
                return false;
            }
            if (!Object.Equals(this.dataType, indexField.dataType))
            {
                return false;
            }
            if (!Object.Equals(this.name, indexField.name))
            {
                return false;
            }
            if (!Object.Equals(this.required, indexField.required))
            {
                return false;
            }
            if (!ArrayEquals(this.valueChoices, indexField.valueChoices))
            {
                return false;
            }
            if (!Object.Equals(this.value, indexField.value))
            {
                return false;
            }
            if (!Object.Equals(this.mustMatchValueChoice, indexField.mustMatchValueChoice))
            {
                return false;
            }
            if (!Object.Equals(this.hidden, indexField.hidden))
            {
                return false;
            }
            if (!Object.Equals(this.displayName, indexField.displayName))
            {
                return false;
            }
            if (!Object.Equals(this.width, indexField.width))
            {
                return false;
            }
            if (!Object.Equals(this.scale, indexField.scale))
            {
                return false;
            }
            if (!Object.Equals(this.batchClassIndexField, indexField.batchClassIndexField))
            {
                return false;
            }
            if (!Object.Equals(this.documentClassIndexField, indexField.documentClassIndexField))
            {
                return false;
            }
            return true;
        }

        /// Compare two indexField for this and Object are the same reference or Object is an indexField and 
        /// method of Equals(IndexField) matches.
        public override bool Equals(object obj)
        {
            if (Object.ReferenceEquals(this, obj))
            {
                return true;
            }
            return this.Equals(obj as IndexField);
        }

        /// <summary>
        /// The hash covers a subset of the fields Equals compares, so equal fields always hash
        /// alike. It throws when name is null.
        /// </summary>
        public override int GetHashCode()
        {
            int result = this.dataType.GetHashCode();
            // Each step multiplies by 29 before adding, so the order of the choices changes the
            // hash.
            result = 29 * result + this.name.GetHashCode();
            result = 29 * result + this.required.GetHashCode();
            if (this.valueChoices != null)
            {
                for (int i = 0; i < this.valueChoices.Length; i++)
                {
                    result = 29 * result + (valueChoices[i] != null ? this.valueChoices[i].GetHashCode() : 0);
                }
            }
            result = 29 * result + (value != null ? value.GetHashCode() : 0);
            result = 29 * result + this.mustMatchValueChoice.GetHashCode();
            result = 29 * result + this.hidden.GetHashCode();
            return result;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Converts a string to a data type enumeration.
        /// </summary>
        /// <param name="dataTypeStr">
        /// The string representation of a data type: {"STRING, INT, Float, Boolean"}.
        /// </param>
        public static DataType DataTypeFromString(String dataTypeStr)
        {
            // Parsing upper-cases the text, so "Float" and "float" both match. Null, unknown text
            // or a number outside the enum's defined values is only logged, and the method quietly
            // returns STRING.
            try
            {
                // Enum.Parse also accepts numeric text, so "1" yields INT.
                return (DataType)Enum.Parse(typeof(DataType), dataTypeStr.ToUpperInvariant());
            }
            catch (Exception e)
            {
                logger.Error("Error converting string " + dataTypeStr + " to IndexField.DataType: ", e);
            }
            return DataType.STRING;
        }

        /// <summary>
        /// Two null arrays are equal through the reference check. A null array and an empty one are
        /// not equal.
        /// </summary>
        private static bool ArrayEquals(object[] objectArray1, object[] objectArray2)
        {
            if (Object.ReferenceEquals(objectArray1, objectArray2))
            {
                return true;
            }
            if (objectArray1 != null && objectArray2 != null)
            {
                if (objectArray1.Length == objectArray2.Length)
                {
                    for (int i = 0; i < objectArray1.Length; i++)
                    {
                        if (!Object.Equals(objectArray1[i], objectArray2[i]))
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Returns a text representation of this Index Field
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> of the important fields in this instance.
        /// </returns>
        public override String ToString()
        {
            var sb = new StringBuilder();
            sb.Append("Name: ").Append(Name);
            sb.Append(" ; DisplayName: ").Append(DisplayName);
            // Min and max show the INT limit when one is set, otherwise the FLOAT limit, and blank
            // when neither is set.
            sb.Append(" ; Min: ").Append(IntMin == null ? (double?)FloatMin : IntMin);
            sb.Append(" ; Max: ").Append(IntMax == null ? (double?)FloatMax : IntMax);
            sb.Append(" ; Width: ").Append(Width);
            sb.Append(" ; Scale: ").Append(Scale);
            sb.Append(" ; DataType: ").Append(GetDataType);
            sb.Append(" ; Hidden: ").Append(Hidden);
            sb.Append(" ; Required: ").Append(Required);
            sb.Append(" ; BatchClassIndexField: ").Append(BatchClassIndexField);
            sb.Append(" ; DocumentClassIndexField: ").Append(DocumentClassIndexField);
            sb.Append(" ; Value: ").Append(Value);
            sb.Append(" ; MustMatchValueChoice: ").Append(MustMatchValueChoice);
            if (ValueChoices != null && ValueChoices.Length > 0)
            {
                for (int i = 0; i < ValueChoices.Length; ++i)
                {
                    sb.Append(" - Choice[").Append(i).Append("]=").Append(ValueChoices[i] ?? "<null>");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Convert a array of strings into native data types.
        /// </summary>
        /// <returns>The object array from server string.</returns>
        /// <param name="choices">The String choices, values.</param>
        /// <param name="dataType">The Index Field DataType.</param>
        public static Object[] GetObjectArrayFromServerString(string[] choices, DataType dataType)
        {
            if (choices == null)
            {
                return null;
            }

            var objArray = new Object[choices.Length];
            for (int i = 0; i < choices.Length; i++)
            {
                objArray[i] = GetObjectFromServerString(choices[i], dataType);
            }
            return objArray;
        }

        /// <summary>
        /// Converts a server string value into the equivalent object of the specified type.
        /// </summary>
        /// <returns>
        /// Object converted from the specified native data type.
        /// </returns>
        /// <param name='str'>
        /// Input string representing native data type.
        /// </param>
        /// <param name='dataType'>
        /// Type of native data.
        /// </param>
        public static Object GetObjectFromServerString(String str, DataType dataType)
        {
            // A null input is returned as null for every type.
            object obj = str;  // default return
            if (str != null)
            {
                switch (dataType)
                {
                    case DataType.DATE:
                        // Server values always use ServerCulture, not the user's culture, so a
                        // stored value reads the same on every client.
                        obj = DateTime.Parse(str, ServerCulture);
                        break;
                    case DataType.FLOAT:
                        obj = Double.Parse(str, ServerCulture);
                        break;
                    case DataType.BOOLEAN:
                        // Boolean text is lowered first, but Boolean.Parse is already
                        // case-insensitive, so only "true" and "false" (with surrounding spaces)
                        // are accepted. Culture is not used here.
                        obj = Boolean.Parse(str.ToLower());
                        break;
                    case DataType.INT:
                        obj = Int64.Parse(str, ServerCulture);
                        break;
                    case DataType.STRING:
                        obj = str;
                        break;
                    default:
                        obj = str;
                        break;
                }
            }
            return obj;
        }

        /// <summary>
        /// Each choice is parsed with the same forgiving rules as the value, so a bad choice also
        /// sets InvalidFormat.
        /// </summary>
        private Object[] GetObjectArrayFromServerString2(String[] choices, DataType type)
        {
            if (choices == null)
            {
                return null;
            }

            var objArray = new Object[choices.Length];
            for (int i = 0; i < choices.Length; i++)
            {
                objArray[i] = GetObjectFromServerString2(choices[i], type);
            }
            return objArray;
        }

        /// <summary>
        /// This is the constructor-time version of the server parse. It never throws: bad input is
        /// logged and marked through the instance's InvalidFormat flag, which is why it is an
        /// instance method rather than static.
        /// </summary>
        private Object GetObjectFromServerString2(string str, DataType type)
        {
            object obj = null;
            // A null string gives null for every type, so Value can be null even on required
            // fields.
            if (str == null)
            {
                return null;
            }
            if (str.Length == 0)
            {
                // An empty string stays empty only for STRING fields. For every other type it
                // means "no value" and becomes null, not a parse error.
                return (type == DataType.STRING) ? str : null;
            }
            try
            {
                obj = GetObjectFromServerString(str, type);
            }
            catch (FormatException fExc)
            {
                logger.Error("Unable to parse '" + str + "' as a " + Enum.GetName(typeof(DataType), type), fExc);
                invalidFormat = true;
                if (type == DataType.FLOAT)
                {
                    obj = Double.NaN;
                }
            }
            catch (OverflowException oExc)
            {
                // This message uses the field's dataType, while the parsing used the type
                // argument. For choices and values both come from the same constructor argument.
                logger.Error("Value '" + str + "' is outside the range for type " + Enum.GetName(typeof(DataType), dataType), oExc);
                invalidFormat = true;
                // An out-of-range number is clamped to the nearest end of its range by its sign.
                // For example "-99999999999999999999" as INT becomes Int64.MinValue and sets
                // InvalidFormat.
                if (type == DataType.INT)
                {
                    if (str.Trim().StartsWith("-"))
                    {
                        obj = Int64.MinValue;
                    }
                    else
                    {
                        obj = Int64.MaxValue;
                    }
                }
                else if (type == DataType.FLOAT)
                {
                    if (str.Trim().StartsWith("-"))
                    {
                        obj = Double.NegativeInfinity;
                    }
                    else
                    {
                        obj = Double.PositiveInfinity;
                    }
                }
            }
            catch (Exception exc)
            {
                logger.Error("Unable to parse '" + str + "' as a " + Enum.GetName(typeof(DataType), type), exc);
                invalidFormat = true;
            }
            return obj;
        }

        /// <summary>
        /// Gets the server string value for the specific data type.
        /// </summary>
        /// <returns>The server data type value.</returns>
        /// <param name="obj">Object whose corresponding server value should be found.</param>
        public static string GetServerDataTypeValue(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            string str;
            var ci = ServerCulture;
            if (obj is System.DateTime)
            {
                // Dates are written as a short date in ServerCulture, so any time of day is
                // dropped.
                str = ((DateTime)obj).ToString("d", ci);
            }
            else if (obj is double)
            {
                str = ((Double)obj).ToString(ci);
            }
            else if (obj is long)
            {
                str = ((Int64)obj).ToString(ci);
            }
            else
            {
                // Booleans fall through to ToString and give "True" or "False", which
                // GetObjectFromServerString reads back after lower-casing.
                str = obj.ToString();
            }
            return str;
        }

        /// <summary>
        /// Gets the local string representation of the value.
        /// </summary>
        /// <returns>The localized value.</returns>
        public String GetLocalizedValue()
        {
            // The localized true and false words come from the validator factory, so a boolean
            // displays the same way it is parsed back in GetObjectFromLocalString.
            return IndexField.GetLocalizedValue(Value, IndexFieldValidatorFactory.Instance.LocalizedTrue, IndexFieldValidatorFactory.Instance.LocalizedFalse);
        }

        /// <summary>
        /// Gets the local string representation of obj which is either reference or is of type double, Int64, DateTime or boolean
        /// </summary>
        /// <returns>The localized value.</returns>
        /// <param name="obj">Reference to the target object to represent.</param>
        /// <param name="local_boolean_true">The local boolean true string.</param>
        /// <param name="local_boolean_false">The local boolean false string.</param>
        public static String GetLocalizedValue(object obj, String local_boolean_true, String local_boolean_false)
        {
            if (obj == null)
            {
                return null;
            }

            string str;
            var ci = GetCurrentUICulture();
            if (obj is System.DateTime)
            {
                str = ((DateTime)obj).ToString("d", ci);
            }
            else if (obj is Double)
            {
                str = ((Double)obj).ToString(ci);
            }
            else if (obj is Int64)
            {
                str = ((Int64)obj).ToString(ci);
            }
            else if (obj is Boolean)
            {
                // Both localized words must be present. Otherwise this falls back to "True" or
                // "False".
                if (local_boolean_true != null && local_boolean_false != null)
                {
                    str = ((Boolean)obj) ? local_boolean_true : local_boolean_false;
                }
                else
                {
                    str = obj.ToString();
                }
            }
            else
            {
                str = obj.ToString();
            }
            return str;
        }

        // get ui culture - logging and switching to en-US if neutral culture
        private static System.Globalization.CultureInfo GetCurrentUICulture()
        {
            // A neutral culture such as "fr" cannot format dates and numbers, so en-US is used
            // instead and a warning is logged on every call.
            var ci = System.Threading.Thread.CurrentThread.CurrentUICulture ?? System.Globalization.CultureInfo.InstalledUICulture;
            if (ci.IsNeutralCulture)
            {
                logger.Warn("CurrentUICulture is neutral and therefore not suited to formatting. ci=" + ci + " Switch to en-US");
                ci = new System.Globalization.CultureInfo("en-US");
            }

            return ci;
        }

        /// <summary>
        /// Gets the local string array for the array of objects, which are either double, Int64, DateTime or boolean.
        /// </summary>
        /// <returns>The local string array.</returns>
        /// <param name="choices">Object to convert to the local string array.</param>
        /// <param name="local_boolean_true">The local boolean true string.</param>
        /// <param name="local_boolean_false">The local boolean false string.</param>
        public static string[] GetLocalStringArray(object[] choices, String local_boolean_true, String local_boolean_false)
        {
            if (choices == null)
            {
                return null;
            }
            var choiceStrings = new String[choices.Length];
            for (int i = 0; i < choices.Length; i++)
            {
                choiceStrings[i] = GetLocalizedValue(choices[i], local_boolean_true, local_boolean_false);
            }
            return choiceStrings;
        }

        /// <summary>
        /// Converts the str to an string, Int64, AND DateTime or null
        /// </summary>
        /// <returns>An object that is either a string, DateTime or Int64.</returns>
        /// <param name="str">The input data.</param>
        /// <param name="dataType">The Field dataType</param>
        /// <param name="local_boolean_true">The local boolean true string.</param>
        /// <param name="local_boolean_false">The local boolean false string.</param>        
        public static Object GetObjectFromLocalString(String str, DataType dataType, String local_boolean_true, String local_boolean_false)
        {
             // The culture is fetched before the null check, so a neutral culture logs a warning
             // even for null or empty input.
             var ci = GetCurrentUICulture();

            if (str == null)
            {
                return null;
            }
            if (str.Length == 0)
            {
                return (dataType == DataType.STRING) ? str : null;
            }

            object obj;
            switch (dataType)
            {
                case DataType.DATE:
                    DateTime dt, dateWithoutTime;
                    // Dates are read with the UI culture, so the same text can give a different
                    // day and month order on machines with different settings.
                    dt = DateTime.Parse(str, ci);
                    // The parsed date is printed as a short date and parsed again, in the same
                    // culture, to strip the time. If the two differ, the input carried a time of
                    // day and is rejected. For example "1/2/2020 10:30" gives a different value
                    // than "1/2/2020".
                    dateWithoutTime = DateTime.Parse(dt.ToString("d", ci), ci);
                    if (dt.Equals(dateWithoutTime))
                    {
                        obj = dt;
                    }
                    else
                    {
                        throw new FormatException("Invalid date value '" + str + "'");
                    }
                    break;
                case DataType.FLOAT:
                    // Floats are parsed without a round-trip check, so group separators and
                    // leading zeros are accepted here but not for INT.
                    obj = Double.Parse(str, ci);
                    break;
                case DataType.BOOLEAN:
                    bool b;
                    // With localized words set, only those words are accepted, ignoring case.
                    // Plain "true" or "false" then fail unless they equal the localized words.
                    if (local_boolean_true != null && local_boolean_false != null)
                    {
                        if (String.Equals(local_boolean_true, str, StringComparison.CurrentCultureIgnoreCase))
                        {
                            b = true;
                        }
                        else if (String.Equals(local_boolean_false, str, StringComparison.CurrentCultureIgnoreCase))
                        {
                            b = false;
                        }
                        else
                        {
                            throw new FormatException("Invalid local boolean value '" + str + "'");
                        }
                    }
                    else
                    {
                        b = Boolean.Parse(str);
                    }
                    obj = b;
                    break;
                case DataType.INT:
                    obj = Int64.Parse(str, ci);
                    // The parsed value is printed back and compared with the input, so only text
                    // that round-trips exactly is accepted. Leading zeros, a plus sign,
                    // surrounding spaces or group separators parse but fail here, for example
                    // "007" parses to 7, prints as "7" and is rejected.
                    if (!obj.ToString().Equals(str))
                    {
                        throw new FormatException("Invalid integer value: " + str);
                    }
                    break;
                case DataType.STRING:
                    obj = str;
                    break;
                default:
                    obj = str;
                    break;
            }
            return obj;
        }
    }
}
