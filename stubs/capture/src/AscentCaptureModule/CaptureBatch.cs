// Stand-in for the capture system's batch objects behind the Galtarix.AscentCaptureModule interfaces
// Batch, Document, IndexField and IndexFields, and for its batch storage (BatchStore). A batch keeps
// its custom storage strings, batch field values, documents (form type, index field values, pages)
// in memory; imported page files are copied to <AscentInfo.LocalPath>/Batches/<ExternalID>/, and
// closing the batch writes batch.xml there with everything the batch holds. ExternalIDs count up
// from the highest batch folder found. Members the stand-in does not offer throw NotSupportedException.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Galtarix.ASBU.Configuration;
using Galtarix.Kacui;
using Galtarix.Share.AscentCaptureData;

namespace Galtarix.AscentCaptureModule
{
    /// <summary>The batches created through Application, open or closed, by ExternalID.</summary>
    public static class BatchStore
    {
        private static readonly Dictionary<int, CaptureBatch> batches = new Dictionary<int, CaptureBatch>();
        private static int lastExternalID;

        /// <summary>The batch with this ExternalID, or null when there is none (or it was deleted).</summary>
        public static Batch Find(int externalID)
        {
            lock (batches)
            {
                CaptureBatch batch;
                batches.TryGetValue(externalID, out batch);
                return batch;
            }
        }

        internal static CaptureBatch Create(BatchClass batchClass, string name, string user)
        {
            lock (batches)
            {
                string root = Path.Combine(AscentInfo.LocalPath, "Batches");
                Directory.CreateDirectory(root);
                foreach (string folder in Directory.GetDirectories(root))
                {
                    int id;
                    if (int.TryParse(Path.GetFileName(folder), out id) && id > lastExternalID)
                    {
                        lastExternalID = id;
                    }
                }
                lastExternalID++;
                CaptureBatch batch = new CaptureBatch(lastExternalID, name, batchClass, Path.Combine(root, lastExternalID.ToString()));
                batches.Add(lastExternalID, batch);
                return batch;
            }
        }

        internal static void Delete(CaptureBatch batch)
        {
            lock (batches)
            {
                batches.Remove(batch.ExternalID);
                if (Directory.Exists(batch.BatchFolder))
                {
                    Directory.Delete(batch.BatchFolder, true);
                }
            }
        }
    }

    internal class CaptureBatch : Batch
    {
        private static readonly string[] imageExtensions = { ".tif", ".tiff", ".jpg", ".jpeg", ".png", ".bmp", ".pdf" };

        private readonly int externalID;
        private readonly string name;
        private readonly BatchClass batchClass;
        private readonly DateTime createTime = DateTime.Now;
        private readonly Dictionary<string, string> customStorage = new Dictionary<string, string>();
        private readonly List<BatchField> batchFields = new List<BatchField>();
        private readonly Dictionary<string, FormType> formTypes = new Dictionary<string, FormType>(StringComparer.OrdinalIgnoreCase);
        private readonly List<CaptureDocument> documents = new List<CaptureDocument>();
        private readonly List<Page> loosePages = new List<Page>();
        private int pageCount;

        internal CaptureBatch(int externalID, string name, BatchClass batchClass, string folder)
        {
            this.externalID = externalID;
            this.name = name;
            this.batchClass = batchClass;
            BatchFolder = folder;
            Directory.CreateDirectory(folder);
            foreach (Galtarix.Share.AscentCaptureData.BatchClass setupClass in batchClass.Setup.BatchClasses ?? new Galtarix.Share.AscentCaptureData.BatchClass[0])
            {
                foreach (BatchFieldDefinition definition in setupClass.BatchFieldDefinitions ?? new BatchFieldDefinition[0])
                {
                    batchFields.Add(new BatchField(definition.Name, definition.Required == "1", ""));
                }
            }
            foreach (DocumentClass documentClass in batchClass.Setup.DocumentClasses ?? new DocumentClass[0])
            {
                foreach (Galtarix.Share.AscentCaptureData.FormType formType in documentClass.FormTypes ?? new Galtarix.Share.AscentCaptureData.FormType[0])
                {
                    formTypes[formType.Name] = new FormType(formType.Name, documentClass);
                }
            }
        }

        internal string BatchFolder { get; private set; }

        public BatchClass BatchClass => batchClass;
        public BatchFields BatchFields => new BatchFields(batchFields);
        public int ClassID => batchClass.ID;
        public string ClassName => batchClass.Name;
        public DateTime CreateTime => createTime;
        public int DocumentCount => documents.Count;
        public Documents Documents => new Documents(documents.ConvertAll<Document>(document => document));
        public int ExternalID => externalID;
        public FormTypes FormTypes => new FormTypes(formTypes);
        public int LoosePageCount => loosePages.Count;
        public Pages LoosePages => new Pages(loosePages);
        public string Name => name;

        /// <summary>
        /// Makes a document of all loose pages, placed after the given document (first when null).
        /// </summary>
        public Document CreateDocument(ref Document __p1)
        {
            CaptureDocument document = new CaptureDocument(this, documents.Count + 1, new List<Page>(loosePages));
            loosePages.Clear();
            documents.Insert(documents.IndexOf(__p1 as CaptureDocument) + 1, document);
            return document;
        }

        /// <summary>
        /// Imports the files (each in double quotes, separated by spaces) as loose pages. Every file
        /// must exist and be an image type; otherwise nothing is imported.
        /// </summary>
        public Pages ImportFile(string __p1)
        {
            List<string> files = new List<string>();
            foreach (Match match in Regex.Matches(__p1 ?? "", "\"([^\"]*)\"|(\\S+)"))
            {
                string file = match.Groups[1].Success ? match.Groups[1].Value : match.Groups[2].Value;
                if (!File.Exists(file))
                {
                    throw CaptureError.Create(KfxApiErr.cICIErrFileNotFound, "File not found: " + file);
                }
                if (Array.IndexOf(imageExtensions, Path.GetExtension(file).ToLowerInvariant()) < 0)
                {
                    throw CaptureError.Create(KfxApiErr.cICIErrImgExtNotRegistered, "Not a registered image type: " + file);
                }
                files.Add(file);
            }
            List<Page> imported = new List<Page>();
            foreach (string file in files)
            {
                string copy = Path.Combine(BatchFolder, (++pageCount).ToString("D8") + Path.GetExtension(file));
                File.Copy(file, copy);
                imported.Add(new Page(copy));
            }
            loosePages.AddRange(imported);
            return new Pages(imported);
        }

        public string get_CustomStorageString(ref string __p1)
        {
            string value;
            customStorage.TryGetValue(__p1, out value);
            return value ?? "";
        }

        public void set_CustomStorageString(ref string __p1, ref string __p2)
        {
            customStorage[__p1] = __p2;
        }

        /// <summary>Writes batch.xml into the batch folder.</summary>
        internal void Close()
        {
            XElement root = new XElement("Batch", new XAttribute("ExternalID", externalID), new XAttribute("Name", name ?? ""),
                new XAttribute("BatchClass", batchClass.Name));
            foreach (KeyValuePair<string, string> entry in customStorage)
            {
                root.Add(new XElement("CustomStorageString", new XAttribute("Name", entry.Key), new XAttribute("Value", entry.Value ?? "")));
            }
            foreach (BatchField field in batchFields)
            {
                root.Add(new XElement("BatchField", new XAttribute("Name", field.Name), new XAttribute("Value", field.Value ?? "")));
            }
            foreach (CaptureDocument document in documents)
            {
                root.Add(document.ToXml());
            }
            foreach (Page page in loosePages)
            {
                root.Add(new XElement("LoosePage", new XAttribute("File", page.ImageFile)));
            }
            root.Save(Path.Combine(BatchFolder, "batch.xml"));
        }

        public Page ActiveLoosePage => throw CaptureError.Unsupported();
        public Folder CreateFolder() => throw CaptureError.Unsupported();
        public void DeleteDocument(ref Document __p1) => throw CaptureError.Unsupported();
        public void DeleteFolder(ref Folder __p1) => throw CaptureError.Unsupported();
        public void DeletePage(ref Page __p1) => throw CaptureError.Unsupported();
        public DocumentClasses DocumentClasses => throw CaptureError.Unsupported();
        public ExpectedBatchTotals ExpectedBatchTotals => throw CaptureError.Unsupported();
        public FolderClasses FolderClasses => throw CaptureError.Unsupported();
        public int FolderCount => throw CaptureError.Unsupported();
        public Folders Folders => throw CaptureError.Unsupported();
        public DateTime PublishTime => throw CaptureError.Unsupported();
        public string RowSeparator => throw CaptureError.Unsupported();
        public bool SupportsAutomaticSeparationAndFormID => throw CaptureError.Unsupported();
        public bool SupportsSingleDocProcessing => throw CaptureError.Unsupported();
        public Document get_ActiveDocument() => throw CaptureError.Unsupported();
        public Folder get_ActiveFolder() => throw CaptureError.Unsupported();
        public IndexField get_ActiveIndexField() => throw CaptureError.Unsupported();
        public Page get_ActivePage() => throw CaptureError.Unsupported();
        public bool get_AutomaticSeparationAndFormID() => throw CaptureError.Unsupported();
        public int get_BatchEndorsingNumber() => throw CaptureError.Unsupported();
        public string get_Description() => throw CaptureError.Unsupported();
        public int get_DocumentsPerBatch() => throw CaptureError.Unsupported();
        public int get_PagesPerBatch() => throw CaptureError.Unsupported();
        public int get_PagesPerDoc() => throw CaptureError.Unsupported();
        public int get_Priority() => throw CaptureError.Unsupported();
        public bool get_SingleDocProcessing() => throw CaptureError.Unsupported();
        public void set_ActiveDocument(ref Document __p1) => throw CaptureError.Unsupported();
        public void set_ActiveFolder(ref Folder __p1) => throw CaptureError.Unsupported();
        public void set_ActiveIndexField(ref IndexField __p1) => throw CaptureError.Unsupported();
        public void set_ActivePage(ref Page __p1) => throw CaptureError.Unsupported();
        public void set_AutomaticSeparationAndFormID(ref bool __p1) => throw CaptureError.Unsupported();
        public void set_BatchEndorsingNumber(ref int __p1) => throw CaptureError.Unsupported();
        public void set_Description(ref string __p1) => throw CaptureError.Unsupported();
        public void set_DocumentsPerBatch(ref int __p1) => throw CaptureError.Unsupported();
        public void set_PagesPerBatch(ref int __p1) => throw CaptureError.Unsupported();
        public void set_PagesPerDoc(ref int __p1) => throw CaptureError.Unsupported();
        public void set_Priority(ref int __p1) => throw CaptureError.Unsupported();
        public void set_SingleDocProcessing(ref bool __p1) => throw CaptureError.Unsupported();
    }

    internal class CaptureDocument : Document
    {
        private readonly CaptureBatch batch;
        private readonly int id;
        private readonly List<Page> pages;
        private readonly Dictionary<string, string> customStorage = new Dictionary<string, string>();
        private CaptureIndexFields indexFields = new CaptureIndexFields(new List<CaptureIndexField>());
        private FormType formType;

        internal CaptureDocument(CaptureBatch batch, int id, List<Page> pages)
        {
            this.batch = batch;
            this.id = id;
            this.pages = pages;
        }

        public Batch Batch => batch;
        public string ClassName => formType == null ? "" : formType.DocumentClass.Name;
        public string FormName => formType == null ? "" : formType.Name;
        public int ID => id;
        public int IndexFieldCount => indexFields.Count;
        public IndexFields IndexFields => indexFields;
        public int PageCount => pages.Count;
        public Pages Pages => new Pages(pages);

        public FormType get_FormType()
        {
            return formType;
        }

        /// <summary>Gives the document the index fields of the form type's document class, at their defaults.</summary>
        public void set_FormType(ref FormType __p1)
        {
            formType = __p1;
            List<CaptureIndexField> fields = new List<CaptureIndexField>();
            if (formType != null)
            {
                foreach (IndexFieldDefinition definition in formType.DocumentClass.IndexFieldDefinitions ?? new IndexFieldDefinition[0])
                {
                    fields.Add(new CaptureIndexField(this, definition.Name, definition.Required == "1", definition.DefaultValue ?? ""));
                }
            }
            indexFields = new CaptureIndexFields(fields);
        }

        public string get_CustomStorageString(ref string __p1)
        {
            string value;
            customStorage.TryGetValue(__p1, out value);
            return value ?? "";
        }

        public void set_CustomStorageString(ref string __p1, ref string __p2)
        {
            customStorage[__p1] = __p2;
        }

        internal XElement ToXml()
        {
            XElement element = new XElement("Document", new XAttribute("FormType", FormName));
            foreach (CaptureIndexField field in indexFields)
            {
                element.Add(new XElement("IndexField", new XAttribute("Name", field.Name), new XAttribute("Value", field.get_Value() ?? "")));
            }
            foreach (Page page in pages)
            {
                element.Add(new XElement("Page", new XAttribute("File", page.ImageFile)));
            }
            return element;
        }

        public IndexField ActiveIndexField => throw CaptureError.Unsupported();
        public Page ActivePage => throw CaptureError.Unsupported();
        public AsnReleaseScripts AsnReleaseScripts => throw CaptureError.Unsupported();
        public int ClassID => throw CaptureError.Unsupported();
        public CustomProperties CustomProperties => throw CaptureError.Unsupported();
        public int CustomPropertyCount => throw CaptureError.Unsupported();
        public Folder Folder => throw CaptureError.Unsupported();
        public int FormIDConfidence => throw CaptureError.Unsupported();
        public int FormIDDifference => throw CaptureError.Unsupported();
        public void MoveToBatch(ref Document __p1) => throw CaptureError.Unsupported();
        public void MoveToFolder(ref Folder __p1, ref Document __p2) => throw CaptureError.Unsupported();
        public int OrderNumber => throw CaptureError.Unsupported();
        public Tables Tables => throw CaptureError.Unsupported();
        public int UniqueID => throw CaptureError.Unsupported();
        public OleApiBase get_ApiInterface() => throw CaptureError.Unsupported();
        public bool get_AutoIndexed() => throw CaptureError.Unsupported();
        public string get_Note() => throw CaptureError.Unsupported();
        public bool get_Rejected() => throw CaptureError.Unsupported();
        public bool get_Validated() => throw CaptureError.Unsupported();
        public bool get_Verified() => throw CaptureError.Unsupported();
        public void set_ApiInterface(ref OleApiBase __p1) => throw CaptureError.Unsupported();
        public void set_AutoIndexed(ref bool __p1) => throw CaptureError.Unsupported();
        public void set_Note(ref string __p1) => throw CaptureError.Unsupported();
        public void set_Rejected(ref bool __p1) => throw CaptureError.Unsupported();
        public void set_Validated(ref bool __p1) => throw CaptureError.Unsupported();
        public void set_Verified(ref bool __p1) => throw CaptureError.Unsupported();
    }

    /// <summary>An int index is 1-based, like the COM collections; a name is matched ignoring case. Unknown gives null.</summary>
    internal class CaptureIndexFields : IndexFields
    {
        private readonly List<CaptureIndexField> fields;

        internal CaptureIndexFields(List<CaptureIndexField> fields)
        {
            this.fields = fields;
        }

        public int Count => fields.Count;

        public IndexField this[object __p1]
        {
            get
            {
                if (__p1 is int)
                {
                    int index = (int)__p1;
                    return index >= 1 && index <= fields.Count ? fields[index - 1] : null;
                }
                return fields.Find(field => string.Equals(field.Name, __p1 as string, StringComparison.OrdinalIgnoreCase));
            }
        }

        public IEnumerator GetEnumerator() => fields.GetEnumerator();
        public Page Add(object __p1, object __p2, object __p3, object __p4) => throw CaptureError.Unsupported();
        public void Remove(object __p1) => throw CaptureError.Unsupported();
    }

    internal class CaptureIndexField : IndexField
    {
        private readonly CaptureDocument document;
        private readonly string name;
        private readonly bool required;
        private string value;

        internal CaptureIndexField(CaptureDocument document, string name, bool required, string defaultValue)
        {
            this.document = document;
            this.name = name;
            this.required = required;
            DefaultValue = defaultValue;
            value = defaultValue;
        }

        public Batch Batch => document.Batch;
        public string DefaultValue { get; set; }
        public Document Document => document;
        public string Name => name;
        public bool Required => required;

        public string get_Value()
        {
            return value;
        }

        public void set_Value(ref string __p1)
        {
            value = __p1;
        }

        public string Description => throw CaptureError.Unsupported();
        public string DisplayLabel => throw CaptureError.Unsupported();
        public Folder Folder => throw CaptureError.Unsupported();
        public bool Hidden => throw CaptureError.Unsupported();
        public int Length => throw CaptureError.Unsupported();
        public bool Numeric { get => throw CaptureError.Unsupported(); set => throw CaptureError.Unsupported(); }
        public int NumericPrecision => throw CaptureError.Unsupported();
        public int NumericScale => throw CaptureError.Unsupported();
        public int OrderNumber => throw CaptureError.Unsupported();
        public Page Page => throw CaptureError.Unsupported();
        public bool ReadOnly { get => throw CaptureError.Unsupported(); set => throw CaptureError.Unsupported(); }
        public bool SelectOnly => throw CaptureError.Unsupported();
        public int SqlType => throw CaptureError.Unsupported();
        public bool Sticky => throw CaptureError.Unsupported();
        public int SuggestedValueCount => throw CaptureError.Unsupported();
        public SuggestedValues SuggestedValues => throw CaptureError.Unsupported();
        public bool Valid { get => throw CaptureError.Unsupported(); set => throw CaptureError.Unsupported(); }
        public string ValidationMessage { get => throw CaptureError.Unsupported(); set => throw CaptureError.Unsupported(); }
        public bool SuggestedValuesForceMatch => throw CaptureError.Unsupported();
        public bool SuggestedValuesForceMatchCaseSensitive => throw CaptureError.Unsupported();
        public Table Table => throw CaptureError.Unsupported();
        public bool Total => throw CaptureError.Unsupported();
        public string TypeName => throw CaptureError.Unsupported();
        public int ZoneHeight => throw CaptureError.Unsupported();
        public int ZoneLeft => throw CaptureError.Unsupported();
        public int ZoneTop => throw CaptureError.Unsupported();
        public int ZoneWidth => throw CaptureError.Unsupported();
        public OleApiBase get_ApiInterface() => throw CaptureError.Unsupported();
        public int get_Confidence() => throw CaptureError.Unsupported();
        public string get_CustomStorageString(ref string __p1) => throw CaptureError.Unsupported();
        public string get_TypeCustomStorageString(ref string __p1) => throw CaptureError.Unsupported();
        public void set_ApiInterface(ref OleApiBase __p1) => throw CaptureError.Unsupported();
        public void set_Confidence(ref int __p1) => throw CaptureError.Unsupported();
    }
}
