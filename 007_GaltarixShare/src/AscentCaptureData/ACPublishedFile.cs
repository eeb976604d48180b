using System.Xml.Serialization;

namespace Galtarix.Share.AscentCaptureData
{
    /// <summary>
    /// Wrapper root whose children are administrative catalogs written directly under it, without
    /// an extra collection element.
    /// </summary>
    [XmlRoot("ACNewDataSet", Namespace = "", IsNullable = false)]
    public class ACNewDataSet
    {
        [XmlElement("AscentCaptureAdministrativeCatalog")]
        public AscentCaptureAdministrativeCatalog[] Items;
    }

    #region Class BatchClassItem
    /// <summary>
    ///  Class to read the BatchClass entries from the BatchCat.xml
    /// </summary>

    public class BatchClassItem
    {
        [XmlAttribute]
        public string ID;

        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string LastPublishedDate;                

        /// <summary>
        ///  Not serialized to or from the BatchCat.xml.
        /// </summary>
        [XmlIgnore]
        public string AscentCollectionServerCompatibilityLevel;
    }

    #endregion
}
