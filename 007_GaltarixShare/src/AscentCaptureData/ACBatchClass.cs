/*
 * Maps a setup XML document rooted at AscentCaptureSetup onto plain classes that XmlSerializer
 * reads and writes. BatchClassSetup is the root and holds arrays of scripts, profiles, functions,
 * queues, field types, document classes and batch classes, and the nested classes below each
 * describe one of those elements. Fields such as DocumentClassName, FieldTypeName or
 * RecognitionProfileName are strings, not object references, so any link between entries is
 * matching text that calling code must resolve. Every scalar is a string, so numbers, flags and
 * dates stay as text, and a missing attribute leaves its field null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Galtarix.Share.AscentCaptureData
{
    /// <summary>
    /// Namespace = "" means the root must be an unqualified AscentCaptureSetup element; a root with
    /// another name or in a namespace makes deserialization throw InvalidOperationException.
    /// </summary>
    [XmlRoot("AscentCaptureSetup", Namespace = "", IsNullable = false)]
    public class BatchClassSetup
    {
        /// <summary>
        /// Each XmlArrayItem array sits inside a wrapper element named after the field, e.g.
        /// &lt;Scripts&gt;&lt;Script Name="..." /&gt;&lt;/Scripts&gt;. If the wrapper is absent on
        /// read, the field stays null, so callers must check for null before looping.
        /// </summary>
        [XmlArrayItem("Script", typeof(Script), IsNullable = false)]
        public Script[] Scripts;

        [XmlArrayItem("ReleaseScript", typeof(ReleaseScript), IsNullable = false)]
        public ReleaseScript[] ReleaseScripts;

        [XmlArrayItem("ImageCleanupProfile", typeof(ImageCleanupProfile), IsNullable = false)]
        public ImageCleanupProfile[] ImageCleanupProfiles;

        [XmlArrayItem("ColorImageCleanupProfile", typeof(ColorImageCleanupProfile), IsNullable = false)]
        public ColorImageCleanupProfile[] ColorImageCleanupProfiles;

        [XmlArrayItem("Function", typeof(Function), IsNullable = false)]
        public Function[] Functions;

        /// <summary>
        /// The item element is named Process although the class is Queue, so the XML reads
        /// &lt;Queues&gt;&lt;Process ... /&gt;&lt;/Queues&gt;; renaming the item name changes the
        /// file format.
        /// </summary>
        [XmlArrayItem("Process", typeof(Queue), IsNullable = false)]
        public Queue[] Queues;

        [XmlArrayItem("RecognitionProfile", typeof(RecognitionProfile), IsNullable = false)]
        public RecognitionProfile[] RecognitionProfiles;

        [XmlArrayItem("SeparationFormIDProfile", typeof(SeparationFormIDProfile), IsNullable = false)]
        public SeparationFormIDProfile[] SeparationFormIDProfiles;

        [XmlArrayItem("FieldType", typeof(FieldType), IsNullable = false)]
        public FieldType[] FieldTypes;

        [XmlArrayItem("DocumentClass", typeof(DocumentClass), IsNullable = false)]
        public DocumentClass[] DocumentClasses;

        [XmlArrayItem("BatchClass", typeof(BatchClass), IsNullable = false)]
        public BatchClass[] BatchClasses;

        /// <summary>
        /// Both version attributes are kept as raw text; nothing here compares or validates them.
        /// </summary>
        [XmlAttribute]
        public string DatabaseVersion;

        [XmlAttribute]
        public string DataDefinitionVersion;

    }    //End class BatchClassSetup

    /// <summary>
    /// One script entry; Type and Language are codes held as text, so any comparison against them
    /// is a string comparison.
    /// </summary>
    public class Script
    {
        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string SblScriptID;

        [XmlAttribute]
        public string Type;

        [XmlAttribute]
        public string Language;
    }    //End class Script

    /// <summary>
    /// One PDF setting for a document class. IndexFieldDefinitionName and BatchFieldDefinitionName
    /// are separate attributes, and nothing here stops both or neither from being set.
    /// </summary>
    public class PDFProperty
    {
        [XmlAttribute]
        public string DocumentClassName;

        [XmlAttribute]
        public string Type;

        [XmlAttribute]
        public string SourceType;

        [XmlAttribute]
        public string IndexFieldDefinitionName;

        [XmlAttribute]
        public string BatchFieldDefinitionName;

    }    //End class PDFProperty

    /// <summary>
    /// One source-to-destination pair inside ReleaseSetup.ReleaseLinks; SourceType is text and does
    /// not constrain what Source holds.
    /// </summary>
    public class ReleaseLink
    {
        [XmlAttribute]
        public string Source;

        [XmlAttribute]
        public string Destination;

        [XmlAttribute]
        public string SourceType;

    }    //End class ReleaseLink

    public class CustomProperty
    {
        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string Value;

    }    //End class CustomProperty

    /// <summary>
    /// One release configuration nested in DocumentClassLink.ReleaseSetups. Its two arrays are
    /// wrapped (&lt;CustomProperties&gt;, &lt;ReleaseLinks&gt;), while the remaining fields are
    /// attributes; New is a string, so any flag meaning must be read by comparing text.
    /// </summary>
    public class ReleaseSetup
    {
        [XmlArrayItem("CustomProperty", typeof(CustomProperty), IsNullable = false)]
        public CustomProperty[] CustomProperties;

        [XmlArrayItem("ReleaseLink", typeof(ReleaseLink), IsNullable = false)]
        public ReleaseLink[] ReleaseLinks;

        [XmlAttribute]
        public string RelSetupID;

        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string DocumentClassName;

        [XmlAttribute]
        public string ReleaseScriptName;

        [XmlAttribute]
        public string ReleaseDir;

        [XmlAttribute]
        public string New;

        [XmlAttribute]
        public string GaltarixPDFDir;

    }    //End class ReleaseSetup

    /// <summary>
    /// Groups the release setups and PDF properties of one document class, named by the
    /// DocumentClassName text, inside a BatchClass.
    /// </summary>
    public class DocumentClassLink
    {
        [XmlArrayItem("ReleaseSetup", typeof(ReleaseSetup), IsNullable = false)]
        public ReleaseSetup[] ReleaseSetups;

        [XmlArrayItem("PDFProperty", typeof(PDFProperty), IsNullable = false)]
        public PDFProperty[] PDFProperties;

        [XmlAttribute]
        public string DocumentClassName;

    }    //End class DocumentClassLink

    public class SeparationZone
    {
        [XmlAttribute]
        public string RecognitionProfileName;

        [XmlAttribute]
        public string Confidence;

    }    //End class SeparationZone

    /// <summary>
    /// Both IDs are text; an absent ExceptionModuleID attribute leaves the field null rather than
    /// empty.
    /// </summary>
    public class Module
    {
        [XmlAttribute]
        public string ModuleID;

        [XmlAttribute]
        public string ExceptionModuleID;

    }    //End class Module

    public class BatchFieldDefinition
    {
        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string DisplayLabel;

        [XmlAttribute]
        public string FieldTypeName;

        [XmlAttribute]
        public string DefaultValMacro;

        [XmlAttribute]
        public string Required;

        [XmlAttribute]
        public string Hidden;
    }    //End BatchFieldDefinition

    /// <summary>
    /// One batch class: batch fields, modules, separation zones and document-class links as child
    /// elements, with its settings as attributes. Date-time fields such as ModifiedDateTime,
    /// LastPublished, RelStartDateTime and RelEndDateTime are plain text, with no format enforced
    /// here.
    /// </summary>
    public class BatchClass
    {
        [XmlArrayItem("BatchFieldDefinition", typeof(BatchFieldDefinition), IsNullable = false)]
        public BatchFieldDefinition[] BatchFieldDefinitions;

        [XmlArrayItem("Module", typeof(Module), IsNullable = false)]
        public Module[] Modules;

        /// <summary>
        /// XmlElement on an array drops the wrapper: each item is its own &lt;SeparationZone&gt;
        /// element directly under &lt;BatchClass&gt;, repeated once per zone.
        /// </summary>
        [XmlElement("SeparationZone")]
        public SeparationZone[] SeparationZone;

        [XmlArrayItem("DocumentClassLink", typeof(DocumentClassLink), IsNullable = false)]
        public DocumentClassLink[] DocumentClassLinks;

        [XmlAttribute]
        public string BatchClassID;

        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string SeparationFormIDProfileName;

        [XmlAttribute]
        public string ScanImageCleanupProfileName;

        [XmlAttribute]
        public string ImageDirectory;

        [XmlAttribute]
        public string ModifiedDateTime;


        [XmlAttribute]
        public string DefaultFormTypeName;

        [XmlAttribute]
        public string ScnCapMode;

        [XmlAttribute]
        public string RelStartDateTime;

        [XmlAttribute]
        public string RelEndDateTime;

        [XmlAttribute]
        public string RelPriority;


        [XmlAttribute]
        public string EndorseScriptName;

        [XmlAttribute]
        public string QCReEndorseOptions;

        [XmlAttribute]
        public string LastPublished;

        [XmlAttribute]
        public string ExternalBatchClassID;

        [XmlAttribute]
        public string BatchFieldScriptID;

        [XmlAttribute]
        public string EADigits;

        [XmlAttribute]
        public string SupportsNonImageFiles;

        [XmlAttribute]
        public string ColorImgProcOptID;
    }    //End class BatchClass

    /// <summary>
    /// One recognition zone on a form page. PageNumber, ZoneTop, ZoneLeft, ZoneWidth and ZoneHeight
    /// are text, so they must be parsed before any arithmetic, e.g. "100" and "250" give a right
    /// edge of 350 only after conversion.
    /// </summary>
    public class IndexZone
    {
        [XmlAttribute]
        public string IndexFieldDefinitionName;

        [XmlAttribute]
        public string RecognitionProfileName;

        [XmlAttribute]
        public string PageNumber;

        [XmlAttribute]
        public string ZoneTop;

        [XmlAttribute]
        public string ZoneLeft;

        [XmlAttribute]
        public string ZoneWidth;

        [XmlAttribute]
        public string ZoneHeight;
    }    //End class IndexZone

    /// <summary>
    /// One form type with its index zones in a wrapped &lt;IndexZones&gt; element. Counts, DPI
    /// values and confidences are attributes stored as text.
    /// </summary>
    public class FormType
    {
        [XmlArrayItem("IndexZone", typeof(IndexZone), IsNullable = false)]
        public IndexZone[] IndexZones;

        [XmlAttribute]
        public string SampleImageDirectoryNumber;

        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string BarCodeRecognitionProfileName;

        [XmlAttribute]
        public string ScriptName;

        [XmlAttribute]
        public string FormsProcessingImageCleanupProfileName;

        [XmlAttribute]
        public string SamplePageCount;

        [XmlAttribute]
        public string SamplePagePublishDirectoryNumber;

        [XmlAttribute]
        public string RegistrationConfidence;

        [XmlAttribute]
        public string IndexZoneConfidence;

        [XmlAttribute]
        public string SamplePageHDPI;

        [XmlAttribute]
        public string SamplePageVDPI;

        [XmlAttribute]
        public string FixedPageCount;

    }    //End class FormType

    public class IndexFieldDefinition
    {
        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string FieldTypeName;

        [XmlAttribute]
        public string DisplayLabel;

        [XmlAttribute]
        public string Required;

        /// <summary>
        /// XmlAttribute without a name uses the field name, so the attribute in the XML is exactly
        /// _2XReleaseID; renaming the field changes the format.
        /// </summary>
        [XmlAttribute]
        public string _2XReleaseID;

        [XmlAttribute]
        public string DefaultValue;

        [XmlAttribute]
        public string Hidden;

        [XmlAttribute]
        public string Sticky;

        [XmlAttribute]
        public string Total;

        [XmlAttribute]
        public string Verify;
    }    //End clas IndexFieldDefinition   

    /// <summary>
    /// One document class: its index fields and form types are wrapped child arrays, and its
    /// profile names and PDF settings are attributes.
    /// </summary>
    public class DocumentClass
    {
        [XmlArrayItem("IndexFieldDefinition", typeof(IndexFieldDefinition), IsNullable = false)]
        public IndexFieldDefinition[] IndexFieldDefinitions;

        [XmlArrayItem("FormType", typeof(FormType), IsNullable = false)]
        public FormType[] FormTypes;

        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string ScriptName;

        [XmlAttribute]
        public string OcrFullTextRecognitionProfileName;

        [XmlAttribute]
        public string Description;

        [XmlAttribute]
        public string GaltarixPDFRecognitionProfileName;

        [XmlAttribute]
        public string PDFDictionary;

        [XmlAttribute]
        public string PDFPropertyEnabled;
    }    //End class DocumentClass

    public class Value
    {
        [XmlAttribute]
        public string Text;
    }    //End class Value

    /// <summary>
    /// One field type. Values and FieldTypeCustomStorageStrings are both wrapped arrays, written in
    /// declaration order, Values first. SqlType, Width and Scale stay as text, and EnableValues,
    /// ForceMatch and ForceMatchCaseSensitive are string flags.
    /// </summary>
    public class FieldType
    {
        [XmlArrayItem("Value", typeof(Value), IsNullable = false)]
        public Value[] Values;

        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string ScriptName;

        [XmlAttribute]
        public string SqlType;

        [XmlAttribute]
        public string Width;

        [XmlAttribute]
        public string Scale;

        [XmlAttribute]
        public string EnableValues;

        [XmlAttribute]
        public string ForceMatch;

        [XmlAttribute]
        public string ForceMatchCaseSensitive;

        [XmlArrayItem("FieldTypeCustomStorageString", typeof(FieldTypeCustomStorageString), IsNullable = false)]
        public FieldTypeCustomStorageString[] FieldTypeCustomStorageStrings;
    }    //End class FieldType

    public class FieldTypeCustomStorageString
    {
        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string Value;
    }    //End class FieldTypeCustomStorageString

    /// <summary>
    /// One form identification setting, held unwrapped under SeparationFormIDProfile; Confidence
    /// and Difference are text.
    /// </summary>
    public class FormIDProfile
    {
        [XmlAttribute]
        public string PageRecognitionProfileName;

        [XmlAttribute]
        public string Method;

        [XmlAttribute]
        public string Confidence;

        [XmlAttribute]
        public string Difference;

        [XmlAttribute]
        public string ZoneRecognitionProfileName;
    }

    /// <summary>
    /// One separation setting, also held unwrapped under SeparationFormIDProfile, with the same
    /// text-only Method, Confidence and Difference attributes as FormIDProfile.
    /// </summary>
    public class SeparationProfile
    {
        [XmlAttribute]
        public string SeparatorSheetRecognitionProfileName;

        [XmlAttribute]
        public string Method;

        [XmlAttribute]
        public string Confidence;

        [XmlAttribute]
        public string Difference;

        [XmlAttribute]
        public string FirstPageRecognitionProfileName;
    }

    /// <summary>
    /// Both arrays use XmlElement, so &lt;SeparationProfile&gt; and &lt;FormIDProfile&gt; elements
    /// appear directly under this element with no wrapper.
    /// </summary>
    public class SeparationFormIDProfile
    {
        [XmlElement("SeparationProfile")]
        public SeparationProfile[] SeparationProfile;

        [XmlElement("FormIDProfile")]
        public FormIDProfile[] FormIDProfile;

        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string ScriptName;

        [XmlAttribute]
        public string ReadOnly;

        [XmlAttribute]
        public string GaltarixID;
    }

    public class OmrOptions
    {
        [XmlAttribute]
        public string Shape;

    }

    public class RecognitionProfileIcrOptions
    {
        [XmlAttribute]
        public string Language;

        [XmlAttribute]
        public string MarkLevel;

        [XmlAttribute]
        public string TextFlag;

        [XmlAttribute]
        public string AllowedChars;

        [XmlAttribute]
        public string SyntaxMode;

        [XmlAttribute]
        public string HandprintPitch;
    }

    public class AdvancedOcrOptions
    {
        [XmlAttribute]
        public string OCRMode;

        [XmlAttribute]
        public string CharSet;

        [XmlAttribute]
        public string MarkLevelSpecific;

        [XmlAttribute]
        public string BoldEnabled;

        [XmlAttribute]
        public string UnderlineEnabled;

        [XmlAttribute]
        public string ItalicEnabled;

        [XmlAttribute]
        public string LineBreakEnabled;

        [XmlAttribute]
        public string PageBreakEnabled;

        [XmlAttribute]
        public string BlankLineEnabled;

        [XmlAttribute]
        public string UncertainWordsEnabled;

        [XmlAttribute]
        public string SpellCheckFlag;

        [XmlAttribute]
        public string CharSeparator;
    }

    public class BarCodeOptions
    {
        [XmlAttribute]
        public string Width;

        [XmlAttribute]
        public string UseEnhancedEngine;
    }

    public class OcrOptions
    {
        [XmlAttribute]
        public string MarkLevel;

        [XmlAttribute]
        public string Points;

        [XmlAttribute]
        public string TextFill;

        [XmlAttribute]
        public string FixedPitch;

        [XmlAttribute]
        public string Content;

    }

    /// <summary>
    /// One recognition profile. Its option arrays are unwrapped repeated elements, so a profile may
    /// carry zero, one or several of each option kind.
    /// </summary>
    public class RecognitionProfile
    {
        /// <summary>
        /// With no Xml attribute, this public field is read and written as a child element
        /// &lt;FormIDOptions&gt; holding text, not as an attribute.
        /// </summary>
        public string FormIDOptions;

        [XmlElement("OcrOptions")]
        public OcrOptions[] OcrOptions;

        [XmlElement("BarCodeOptions")]
        public BarCodeOptions[] BarCodeOptions;

        [XmlElement("AdvancedOcrOptions")]
        public AdvancedOcrOptions[] AdvancedOcrOptions;

        /// <summary>
        /// The element name IcrOptions differs from the class name RecognitionProfileIcrOptions;
        /// the XML uses the element name given here.
        /// </summary>
        [XmlElement("IcrOptions")]
        public RecognitionProfileIcrOptions[] IcrOptions;

        [XmlElement("OmrOptions")]
        public OmrOptions[] OmrOptions;

        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string ScriptName;

        [XmlAttribute]
        public string Type;

        [XmlAttribute]
        public string ImageCleanupProfileName;

        [XmlAttribute]
        public string ReadOnly;

        [XmlAttribute]
        public string DefaultFor;

        [XmlAttribute]
        public string GaltarixID;
    }

    public class FunctionsReplaces
    {
        [XmlAttribute]
        public string FunctionName;
    }

    /// <summary>
    /// One queue entry. Its ReplacesFunctions array is wrapped as &lt;ReplacesFunctions&gt; with
    /// one &lt;Replaces FunctionName="..."/&gt; per item.
    /// </summary>
    public class Queue
    {
        [XmlArrayItem("Replaces", typeof(FunctionsReplaces), IsNullable = false)]
        public FunctionsReplaces[] ReplacesFunctions;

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
        public string ModuleID;

        [XmlAttribute]
        public string Before;

        [XmlAttribute]
        public string After;

        [XmlAttribute]
        public string Custom;

        [XmlAttribute]
        public string SupportsNonImageFiles;
    }    //End class Queue

    /// <summary>
    /// Its ordering attribute is named Order, while the catalog's Functions class names it
    /// OrderNumber, so copying between the two classes must map that field by hand.
    /// </summary>
    public class Function
    {
        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string FunctionID;

        [XmlAttribute]
        public string Order;

        [XmlAttribute]
        public string Workflow;
    }    //End class Function

    /// <summary>
    /// Adds ReadOnly, DefaultFor and GaltarixID to the single Name attribute that
    /// ImageCleanupProfile holds.
    /// </summary>
    public class ColorImageCleanupProfile
    {
        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string ReadOnly;

        [XmlAttribute]
        public string DefaultFor;

        [XmlAttribute]
        public string GaltarixID;
    }    //End class ColorImageCleanupProfile

    public class ReleaseScript
    {
        [XmlAttribute]
        public string Name;
    }    //End class ReleaseScript

    public class ImageCleanupProfile
    {
        [XmlAttribute]
        public string Name;
    }    //End class ImageCleanupProfile
}
