/*
 * Lets XmlSerializer read and write the values "0" and "1" as Item0 and Item1.
 */
using System.Xml.Serialization;

namespace Galtarix.Share.AscentCaptureData
{
    public enum BoolType
    {
        [XmlEnum("0")]
        Item0,
        [XmlEnum("1")]
        Item1,
    }
}
