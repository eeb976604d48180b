using Galtarix.IKFSLib.FormTypes;

namespace Galtarix.VelmeNix.FormTypes
{
    /// <summary>
    /// An index field of a form type: its definition from the published batch class, or a name and
    /// value given as release input. DisplayLabel is the name until a label is set.
    /// </summary>
    public class KFSIndexField : KFSObject, IKFSIndexField
    {
        private string displayLabel;

        public KFSIndexField(string name, string value, KFSIndexFieldLocation fieldLocation)
        {
            Name = name;
            Value = value;
            FieldLocation = fieldLocation;
        }

        public KFSIndexField(string name, string defaultValue, bool required, bool hidden, IKFSFieldType fieldType, KFSIndexFieldLocation fieldLocation)
        {
            Name = name;
            DefaultValue = defaultValue;
            Required = required;
            Hidden = hidden;
            FieldType = fieldType;
            FieldLocation = fieldLocation;
        }

        public string Name { get; private set; }

        public string DisplayLabel
        {
            get { return displayLabel ?? Name; }
            set { displayLabel = value; }
        }

        public string DefaultValue { get; private set; }

        public string Value { get; private set; }

        public bool Required { get; private set; }

        public bool Hidden { get; private set; }

        public IKFSFieldType FieldType { get; private set; }

        public KFSIndexFieldLocation FieldLocation { get; private set; }

        public override string ToString()
        {
            return string.Format("{0}={1} ({2})", Name, Value, FieldLocation);
        }
    }
}
