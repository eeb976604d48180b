// Stand-in for the capture system's COM type library Galtarix.AscentCaptureModule: the interfaces
// Batch, Document, IndexField and IndexFields (006 implements them, so each carries exactly the
// members 006 has) and the object types they name. Types only named, never used, are empty.
using System;
using System.Collections;
using Galtarix.Kacui;

namespace Galtarix.AscentCaptureModule
{
    public interface Batch
    {
        Page ActiveLoosePage { get; }
        BatchClass BatchClass { get; }
        BatchFields BatchFields { get; }
        int ClassID { get; }
        string ClassName { get; }
        Document CreateDocument(ref Document __p1);
        Folder CreateFolder();
        DateTime CreateTime { get; }
        void DeleteDocument(ref Document __p1);
        void DeleteFolder(ref Folder __p1);
        void DeletePage(ref Page __p1);
        DocumentClasses DocumentClasses { get; }
        int DocumentCount { get; }
        Documents Documents { get; }
        ExpectedBatchTotals ExpectedBatchTotals { get; }
        int ExternalID { get; }
        FolderClasses FolderClasses { get; }
        int FolderCount { get; }
        Folders Folders { get; }
        FormTypes FormTypes { get; }
        Pages ImportFile(string __p1);
        int LoosePageCount { get; }
        Pages LoosePages { get; }
        string Name { get; }
        DateTime PublishTime { get; }
        string RowSeparator { get; }
        bool SupportsAutomaticSeparationAndFormID { get; }
        bool SupportsSingleDocProcessing { get; }
        Document get_ActiveDocument();
        Folder get_ActiveFolder();
        IndexField get_ActiveIndexField();
        Page get_ActivePage();
        bool get_AutomaticSeparationAndFormID();
        int get_BatchEndorsingNumber();
        string get_CustomStorageString(ref string __p1);
        string get_Description();
        int get_DocumentsPerBatch();
        int get_PagesPerBatch();
        int get_PagesPerDoc();
        int get_Priority();
        bool get_SingleDocProcessing();
        void set_ActiveDocument(ref Document __p1);
        void set_ActiveFolder(ref Folder __p1);
        void set_ActiveIndexField(ref IndexField __p1);
        void set_ActivePage(ref Page __p1);
        void set_AutomaticSeparationAndFormID(ref bool __p1);
        void set_BatchEndorsingNumber(ref int __p1);
        void set_CustomStorageString(ref string __p1, ref string __p2);
        void set_Description(ref string __p1);
        void set_DocumentsPerBatch(ref int __p1);
        void set_PagesPerBatch(ref int __p1);
        void set_PagesPerDoc(ref int __p1);
        void set_Priority(ref int __p1);
        void set_SingleDocProcessing(ref bool __p1);
    }

    public interface Document
    {
        IndexField ActiveIndexField { get; }
        Page ActivePage { get; }
        AsnReleaseScripts AsnReleaseScripts { get; }
        Batch Batch { get; }
        int ClassID { get; }
        string ClassName { get; }
        CustomProperties CustomProperties { get; }
        int CustomPropertyCount { get; }
        Folder Folder { get; }
        int FormIDConfidence { get; }
        int FormIDDifference { get; }
        string FormName { get; }
        int ID { get; }
        int IndexFieldCount { get; }
        IndexFields IndexFields { get; }
        void MoveToBatch(ref Document __p1);
        void MoveToFolder(ref Folder __p1, ref Document __p2);
        int OrderNumber { get; }
        int PageCount { get; }
        Pages Pages { get; }
        Tables Tables { get; }
        int UniqueID { get; }
        OleApiBase get_ApiInterface();
        bool get_AutoIndexed();
        string get_CustomStorageString(ref string __p1);
        FormType get_FormType();
        string get_Note();
        bool get_Rejected();
        bool get_Validated();
        bool get_Verified();
        void set_ApiInterface(ref OleApiBase __p1);
        void set_AutoIndexed(ref bool __p1);
        void set_CustomStorageString(ref string __p1, ref string __p2);
        void set_FormType(ref FormType __p1);
        void set_Note(ref string __p1);
        void set_Rejected(ref bool __p1);
        void set_Validated(ref bool __p1);
        void set_Verified(ref bool __p1);
    }

    /// <summary>There is no Value property: the value is read and written through get_Value/set_Value.</summary>
    public interface IndexField
    {
        Batch Batch { get; }
        string DefaultValue { get; set; }
        string Description { get; }
        string DisplayLabel { get; }
        Document Document { get; }
        Folder Folder { get; }
        bool Hidden { get; }
        int Length { get; }
        string Name { get; }
        bool Numeric { get; set; }
        int NumericPrecision { get; }
        int NumericScale { get; }
        int OrderNumber { get; }
        Page Page { get; }
        bool Required { get; }
        bool ReadOnly { get; set; }
        bool SelectOnly { get; }
        int SqlType { get; }
        bool Sticky { get; }
        int SuggestedValueCount { get; }
        SuggestedValues SuggestedValues { get; }
        bool Valid { get; set; }
        string ValidationMessage { get; set; }
        bool SuggestedValuesForceMatch { get; }
        bool SuggestedValuesForceMatchCaseSensitive { get; }
        Table Table { get; }
        bool Total { get; }
        string TypeName { get; }
        int ZoneHeight { get; }
        int ZoneLeft { get; }
        int ZoneTop { get; }
        int ZoneWidth { get; }
        OleApiBase get_ApiInterface();
        int get_Confidence();
        string get_CustomStorageString(ref string __p1);
        string get_TypeCustomStorageString(ref string __p1);
        string get_Value();
        void set_ApiInterface(ref OleApiBase __p1);
        void set_Confidence(ref int __p1);
        void set_Value(ref string __p1);
    }

    /// <summary>An int argument to the indexer is a position, any other a field name.</summary>
    public interface IndexFields : IEnumerable
    {
        Page Add(object __p1, object __p2, object __p3, object __p4);
        int Count { get; }
        void Remove(object __p1);
        IndexField this[object __p1] { get; }
    }

    public interface Folder { }
    public interface Folders { }
    public interface DocumentClasses { }
    public interface ExpectedBatchTotals { }
    public interface FolderClasses { }
    public interface SuggestedValues { }
    public interface Table { }
    public interface Tables { }
    public interface AsnReleaseScripts { }
    public interface CustomProperties { }
}
