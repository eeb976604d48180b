/*
 * Supplies a batch object that satisfies the capture module's Batch interface, so that KFSDocument
 * and KFSIndexField have a Batch to return from their Batch properties. Every member throws
 * NotImplementedException when reached. The object can therefore be held, passed around and
 * compared by reference. Any read of batch data, any create, delete or import call, and any get_
 * or set_ accessor fails at run time.
 */
using System;
using Galtarix.AscentCaptureModule;
using Galtarix.Kacui;

namespace Galtarix.VelmeNix.KFSValidation {
    /// <summary>
    /// The members carry no override modifier, so Batch is an interface and these public members
    /// implement it by matching signatures. Renaming a member or dropping a ref modifier leaves an
    /// interface member unimplemented and stops the build, rather than quietly adding a second
    /// member.
    /// </summary>
    internal class KFSBatch : Galtarix.AscentCaptureModule.Batch {
        #region  implementation of Galtarix.AscentCaptureModule.Batch

        /// <summary>
        /// The properties in this region have getters only. Reading any of them, whether the active
        /// loose page, class data, counts or collections, throws instead of returning null or zero.
        /// Code that follows KFSDocument.Batch or KFSIndexField.Batch into one of these members
        /// will therefore fail.
        /// </summary>
        public Galtarix.AscentCaptureModule.Page ActiveLoosePage {
            get {
                throw new NotImplementedException();
            }
        }

        public Galtarix.AscentCaptureModule.BatchClass BatchClass {
            get {
                throw new NotImplementedException();
            }
        }

        public Galtarix.AscentCaptureModule.BatchFields BatchFields {
            get {
                throw new NotImplementedException();
            }
        }

        public int ClassID {
            get {
                throw new NotImplementedException();
            }
        }

        public string ClassName {
            get {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The document is passed by ref, which would let an implementation replace the caller's
        /// variable. The method throws before any assignment, so the caller's reference stays
        /// exactly as it was passed.
        /// </summary>
        public Galtarix.AscentCaptureModule.Document CreateDocument(ref Galtarix.AscentCaptureModule.Document __p1) {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Throws before creating anything, so no folder object is ever returned.
        /// </summary>
        public Galtarix.AscentCaptureModule.Folder CreateFolder() {
            throw new NotImplementedException();
        }

        public DateTime CreateTime {
            get {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The delete methods throw before touching their ref argument. No document, folder or page
        /// is removed, and the caller's variable is left unchanged.
        /// </summary>
        public void DeleteDocument(ref Galtarix.AscentCaptureModule.Document __p1) {
            throw new NotImplementedException();
        }

        public void DeleteFolder(ref Galtarix.AscentCaptureModule.Folder __p1) {
            throw new NotImplementedException();
        }

        public void DeletePage(ref Galtarix.AscentCaptureModule.Page __p1) {
            throw new NotImplementedException();
        }

        public Galtarix.AscentCaptureModule.DocumentClasses DocumentClasses {
            get {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// DocumentCount, FolderCount and LoosePageCount throw rather than report zero. A caller
        /// cannot use them to test whether the batch is empty.
        /// </summary>
        public int DocumentCount {
            get {
                throw new NotImplementedException();
            }
        }

        public Galtarix.AscentCaptureModule.Documents Documents {
            get {
                throw new NotImplementedException();
            }
        }

        public Galtarix.AscentCaptureModule.ExpectedBatchTotals ExpectedBatchTotals {
            get {
                throw new NotImplementedException();
            }
        }

        public int ExternalID {
            get {
                throw new NotImplementedException();
            }
        }

        public Galtarix.AscentCaptureModule.FolderClasses FolderClasses {
            get {
                throw new NotImplementedException();
            }
        }

        public int FolderCount {
            get {
                throw new NotImplementedException();
            }
        }

        public Galtarix.AscentCaptureModule.Folders Folders {
            get {
                throw new NotImplementedException();
            }
        }

        public Galtarix.AscentCaptureModule.FormTypes FormTypes {
            get {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The string argument is never read; the call throws before doing anything with it.
        /// </summary>
        public Galtarix.AscentCaptureModule.Pages ImportFile(string __p1) {
            throw new NotImplementedException();
        }

        public int LoosePageCount {
            get {
                throw new NotImplementedException();
            }
        }

        public Galtarix.AscentCaptureModule.Pages LoosePages {
            get {
                throw new NotImplementedException();
            }
        }

        public string Name {
            get {
                throw new NotImplementedException();
            }
        }

        public DateTime PublishTime {
            get {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Throws like the other getters, so no row separator value is available from this batch.
        /// </summary>
        public string RowSeparator {
            get {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Both capability flags throw instead of answering false. A caller that checks them before
        /// choosing a code path gets an exception, not a negative answer.
        /// </summary>
        public bool SupportsAutomaticSeparationAndFormID {
            get {
                throw new NotImplementedException();
            }
        }

        public bool SupportsSingleDocProcessing {
            get {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The active document, folder, index field and page have no backing fields here. A
        /// get_Active method therefore cannot return what the matching set_Active method was given,
        /// and both throw.
        /// </summary>
        public Galtarix.AscentCaptureModule.Document get_ActiveDocument() {
            throw new NotImplementedException();
        }

        public Galtarix.AscentCaptureModule.Folder get_ActiveFolder() {
            throw new NotImplementedException();
        }

        public Galtarix.AscentCaptureModule.IndexField get_ActiveIndexField() {
            throw new NotImplementedException();
        }

        public Galtarix.AscentCaptureModule.Page get_ActivePage() {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The numeric and boolean settings read through these get_ methods throw rather than
        /// return a default such as 0 or false.
        /// </summary>
        public bool get_AutomaticSeparationAndFormID() {
            throw new NotImplementedException();
        }

        public int get_BatchEndorsingNumber() {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The string argument is taken by ref and is not read before the exception.
        /// </summary>
        public string get_CustomStorageString(ref string __p1) {
            throw new NotImplementedException();
        }

        public string get_Description() {
            throw new NotImplementedException();
        }

        public int get_DocumentsPerBatch() {
            throw new NotImplementedException();
        }

        public int get_PagesPerBatch() {
            throw new NotImplementedException();
        }

        public int get_PagesPerDoc() {
            throw new NotImplementedException();
        }

        public int get_Priority() {
            throw new NotImplementedException();
        }

        public bool get_SingleDocProcessing() {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Each setter takes its value by ref and throws before storing it, so later getters have
        /// nothing to return.
        /// </summary>
        public void set_ActiveDocument(ref Galtarix.AscentCaptureModule.Document __p1) {
            throw new NotImplementedException();
        }

        public void set_ActiveFolder(ref Galtarix.AscentCaptureModule.Folder __p1) {
            throw new NotImplementedException();
        }

        public void set_ActiveIndexField(ref Galtarix.AscentCaptureModule.IndexField __p1) {
            throw new NotImplementedException();
        }

        public void set_ActivePage(ref Galtarix.AscentCaptureModule.Page __p1) {
            throw new NotImplementedException();
        }

        public void set_AutomaticSeparationAndFormID(ref bool __p1) {
            throw new NotImplementedException();
        }

        public void set_BatchEndorsingNumber(ref int __p1) {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Both string arguments are passed by ref; neither is read or written before the
        /// exception.
        /// </summary>
        public void set_CustomStorageString(ref string __p1, ref string __p2) {
            throw new NotImplementedException();
        }

        public void set_Description(ref string __p1) {
            throw new NotImplementedException();
        }

        public void set_DocumentsPerBatch(ref int __p1) {
            throw new NotImplementedException();
        }

        public void set_PagesPerBatch(ref int __p1) {
            throw new NotImplementedException();
        }

        public void set_PagesPerDoc(ref int __p1) {
            throw new NotImplementedException();
        }

        public void set_Priority(ref int __p1) {
            throw new NotImplementedException();
        }

        /// <summary>
        /// This is the last member of the region. Like every member above, it throws
        /// NotImplementedException.
        /// </summary>
        public void set_SingleDocProcessing(ref bool __p1) {
            throw new NotImplementedException();
        }
        #endregion
    }
}
