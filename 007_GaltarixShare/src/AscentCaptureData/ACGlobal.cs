/*
 * Maps the administrative catalog XML onto XmlSerializer classes.
 * AscentCaptureAdministrativeCatalog is the root and holds one KGlobal settings element plus
 * wrapped arrays of functions, processes, replacement entries, batch class IDs, rights, domains,
 * users, groups and joining tables. MemberUser, DefaultGroup and Relationship join entries by
 * string keys such as ProfilePrimaryKey, so callers match them by text. Every scalar is a string
 * attribute.
 */
using System;
using System.Xml.Serialization;

namespace Galtarix.Share.AscentCaptureData
{
    /// <summary>
    /// With no element name given, the root element is named after the class,
    /// AscentCaptureAdministrativeCatalog, and must carry no namespace.
    /// </summary>
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class AscentCaptureAdministrativeCatalog
    {
        /// <summary>
        /// With no Xml attribute this is a single child element &lt;KGlobal&gt;; if the element is
        /// missing, the field stays null.
        /// </summary>
        public KGlobal KGlobal;

        /// <summary>
        /// The wrapper element is &lt;FunctionsColl&gt; and each item is a &lt;Functions&gt;
        /// element, one per function entry.
        /// </summary>
        [XmlArrayItem("Functions", typeof(Functions), IsNullable = false)]
        public Functions[] FunctionsColl;

        [XmlArrayItem("Process", typeof(Process), IsNullable = false)]
        public Process[] Processes;

        /// <summary>
        /// The wrapper is &lt;ReplacesFunctions&gt; with &lt;Replaces&gt; items. The setup document
        /// uses the same element names, but with the FunctionsReplaces class, which carries only
        /// FunctionName.
        /// </summary>
        [XmlArrayItem("Replaces", typeof(Replaces), IsNullable = false)]
        public Replaces[] ReplacesFunctions;

        [XmlArrayItem("BatchClassID", typeof(BatchClassID), IsNullable = false)]
        public BatchClassID[] BatchClassIDs;

        [XmlArrayItem("Right", typeof(Right), IsNullable = false)]
        public Right[] Rights;

        [XmlArrayItem("Domain", typeof(Domain), IsNullable = false)]
        public Domain[] Domains;

        [XmlArrayItem("User", typeof(User), IsNullable = false)]
        public User[] Users;

        [XmlArrayItem("Group", typeof(Group), IsNullable = false)]
        public Group[] Groups;

        /// <summary>
        /// Each item element is &lt;RightTableType&gt; holding an ACRightTableType, which itself
        /// has a RightTableType attribute.
        /// </summary>
        [XmlArrayItem("RightTableType", typeof(ACRightTableType), IsNullable = false)]
        public ACRightTableType[] RightTableTypes;

        [XmlArrayItem("MemberUser", typeof(MemberUser), IsNullable = false)]
        public MemberUser[] MemberUsers;

        [XmlArrayItem("DefaultGroup", typeof(DefaultGroup), IsNullable = false)]
        public DefaultGroup[] DefaultGroups;

        [XmlArrayItem("Relationship", typeof(Relationship), IsNullable = false)]
        public Relationship[] Relationships;

        [XmlAttribute]
        public string DatabaseVersion;

        [XmlAttribute]
        public string DataDefinitionVersion;


    }    //End AscentCaptureAdministrativeCatalog

    /// <summary>
    /// Global counters and switches as text. Any increment of a Next* value must parse and write
    /// back the string, e.g. "41" read as 41 becomes 42 and is stored as "42".
    /// </summary>
    public class KGlobal
    {
        [XmlAttribute]
        public string GlobalID;

        [XmlAttribute]
        public string BatchSepCode;

        [XmlAttribute]
        public string Version;

        [XmlAttribute]
        public string NextProfileID;

        [XmlAttribute]
        public string EnableUserProfiles;

        [XmlAttribute]
        public string EnableUserTracking;

        [XmlAttribute]
        public string NextExternalBatchID;

        [XmlAttribute]
        public string NextModuleLaunchID;

        [XmlAttribute]
        public string NextAcisCTransferID;
    }    //End KGlobal        

    public class Functions
    {
        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string FunctionID;

        [XmlAttribute]
        public string OrderNumber;

        [XmlAttribute]
        public string Workflow;
    }    //End Functions

    /// <summary>
    /// Links a profile, by ProfilePrimaryKey, to a row identified by RightTableType and
    /// RightTablePrimaryKey.
    /// </summary>
    public class Relationship
    {
        [XmlAttribute]
        public string ProfilePrimaryKey;

        [XmlAttribute]
        public string RightTableType;

        [XmlAttribute]
        public string RightTablePrimaryKey;
    }    //End Relationship

    /// <summary>
    /// Pairs a group profile key with a right-table type, both as text.
    /// </summary>
    public class DefaultGroup
    {
        [XmlAttribute]
        public string GroupProfilePrimaryKey;

        [XmlAttribute]
        public string RightTableType;
    }    //End DefaultGroup

    /// <summary>
    /// One user-to-group membership: a user profile key paired with a group profile key.
    /// </summary>
    public class MemberUser
    {
        [XmlAttribute]
        public string UserProfilePrimaryKey;

        [XmlAttribute]
        public string GroupProfilePrimaryKey;
    }    //End MemberUser

    /// <summary>
    /// The underscores in these field names carry into the attribute names, e.g. Table_Name and
    /// PrimaryColumn_Name.
    /// </summary>
    public class ACRightTableType
    {
        [XmlAttribute]
        public string RightTableType;

        [XmlAttribute]
        public string Table_Name;

        [XmlAttribute]
        public string PrimaryColumn_Name;

        [XmlAttribute]
        public string NameColumn_Name;

        [XmlAttribute]
        public string DescriptionColumn_Name;

        [XmlAttribute]
        public string DeletedColumn_Name;

        [XmlAttribute]
        public string CustomIgnoreColumn_Name;
    }    //End ACRightTableType

    public class Domain
    {
        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string DomainID;

        [XmlAttribute]
        public string SID;

        [XmlAttribute]
        public string Local;
    }    //End Domain

    public class Group
    {
        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string ProfilePrimaryKey;

        [XmlAttribute]
        public string Description;

        [XmlAttribute]
        public string ReadOnly;

        [XmlAttribute]
        public string DomainID;

        [XmlAttribute]
        public string Linked;

        [XmlAttribute]
        public string SID;
    }    //End Group

    public class User
    {
        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string ProfilePrimaryKey;

        [XmlAttribute]
        public string UserID;

        [XmlAttribute]
        public string Description;

        [XmlAttribute]
        public string ReadOnly;

        [XmlAttribute]
        public string DomainID;

        [XmlAttribute]
        public string Pwd;

        [XmlAttribute]
        public string Linked;

        [XmlAttribute]
        public string SID;
    }    //End User

    public class Right
    {
        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string RightID;

        [XmlAttribute]
        public string Description;
    }    //End Right

    /// <summary>
    /// One batch class entry. Unlike BatchClassItem, which marks
    /// AscentCollectionServerCompatibilityLevel with XmlIgnore, this class reads and writes it as
    /// an attribute; Deleted and LastPublished are text.
    /// </summary>
    public class BatchClassID
    {
        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string BatchDefID;

        [XmlAttribute]
        public string Deleted;

        [XmlAttribute]
        public string LastPublished;

        [XmlAttribute]
        public string AscentCollectionServerCompatibilityLevel;
    }    //End BatchClassID

    /// <summary>
    /// Joins a process to a function through ProcessID and FunctionID, with ReplacesID as the
    /// entry's own key.
    /// </summary>
    public class Replaces
    {
        [XmlAttribute]
        public string ReplacesID;

        [XmlAttribute]
        public string ProcessID;

        [XmlAttribute]
        public string FunctionID;
    }    //End Replaces

    /// <summary>
    /// Carries the same attributes as the setup file's Queue class, except that it has UniqueID
    /// where Queue has ModuleID and it has no ReplacesFunctions array.
    /// </summary>
    public class Process
    {
        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string ProcessID;

        [XmlAttribute]
        public string Description;

        [XmlAttribute]
        public string Program;

        [XmlAttribute]
        public string ImageIndex;

        [XmlAttribute]
        public string UniqueID;

        [XmlAttribute]
        public string Before;

        [XmlAttribute]
        public string After;

        [XmlAttribute]
        public string Custom;

        [XmlAttribute]
        public string SupportsNonImageFiles;

    }    //End Process
        
}
