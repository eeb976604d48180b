/*
 * Represents one document handed to validation code: the index fields to check, plus who is
 * calling, from which context and in which locale. The constructor links the document to a
 * KFSBatch and gives it an empty KFSIndexFields. setIndexFields can swap in another collection,
 * and IndexFields and IndexFieldCount always read whichever collection is current.
 * KFSFieldUtil.GetCurrentUser and ValidationContext.GetCurrentContext read CurrentUser and
 * CurrentCallingContext once they have checked that a document is a KFSDocument. The other
 * Document members throw NotImplementedException.
 */
using System;
using Galtarix.AscentCaptureModule;
using Galtarix.Kacui;

namespace Galtarix.VelmeNix.KFSValidation {
    internal class KFSDocument : Galtarix.AscentCaptureModule.Document {
        /// <summary>
        /// Returned unchanged by Batch. Every KFSBatch member throws, so callers can hold this
        /// reference but cannot read data through it.
        /// </summary>
        private KFSBatch batch;
        /// <summary>
        /// Not null after construction. setIndexFields does not check its argument, though; passing
        /// null makes IndexFieldCount throw NullReferenceException.
        /// </summary>
        private KFSIndexFields indexFields;

        private CallingContext currentContext;
        /// <summary>
        /// currentUser and currentLocale stay null until assigned, and currentContext stays at the
        /// enum's first value.
        /// </summary>
        private string currentUser;
        private string currentLocale;

        /// <summary>
        /// The batch argument is not checked. If it is null, Batch returns null.
        /// </summary>
        public KFSDocument(KFSBatch batch) {
            this.batch = batch;
            this.indexFields = new KFSIndexFields(); 
        }

        /// <summary>
        /// Replaces the collection rather than merging into it. Fields added to the previous
        /// collection are no longer visible through this document.
        /// </summary>
        public void setIndexFields(KFSIndexFields fields){
            this.indexFields = fields;
        }
        #region Galtarix.AscentCaptureModule._Document Members

        public Galtarix.AscentCaptureModule.IndexField ActiveIndexField {
            get { throw new NotImplementedException(); }
        }

        public Galtarix.AscentCaptureModule.Page ActivePage {
            get { throw new NotImplementedException(); }
        }

        public Galtarix.AscentCaptureModule.AsnReleaseScripts AsnReleaseScripts {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// The stored KFSBatch is returned typed as the Batch interface.
        /// </summary>
        public Galtarix.AscentCaptureModule.Batch Batch {
            get { return batch; }
        }

        public int ClassID {
            get { throw new NotImplementedException(); }
        }

        public string ClassName {
            get { throw new NotImplementedException(); }
        }

        public Galtarix.AscentCaptureModule.CustomProperties CustomProperties {
            get { throw new NotImplementedException(); }
        }

        public int CustomPropertyCount {
            get { throw new NotImplementedException(); }
        }

        public Galtarix.AscentCaptureModule.Folder Folder {
            get { throw new NotImplementedException(); }
        }

        public int FormIDConfidence {
            get { throw new NotImplementedException(); }
        }

        public int FormIDDifference {
            get { throw new NotImplementedException(); }
        }

        public string FormName {
            get { throw new NotImplementedException(); }
        }

        public int ID {
            get { throw new NotImplementedException(); }
        }

        public int IndexFieldCount {
            // Counts the entries in the current collection. For example, after two successful
            // KFSIndexFields.Add calls it returns 2, and after one Remove of an existing key it
            // returns 1.
            get { return indexFields.Count; }
        }

        public Galtarix.AscentCaptureModule.IndexFields IndexFields {
            // Returns the same instance the document holds. Add and Remove calls made through it
            // change what this document reports.
            get { return indexFields; }
        }

        /// <summary>
        /// Throws before reading or changing the ref argument, so the document is never moved.
        /// </summary>
        public void MoveToBatch(ref Galtarix.AscentCaptureModule.Document __p1) {
            throw new NotImplementedException();
        }

        public void MoveToFolder(ref Galtarix.AscentCaptureModule.Folder __p1, ref Galtarix.AscentCaptureModule.Document __p2) {
            throw new NotImplementedException();
        }

        public int OrderNumber {
            get { throw new NotImplementedException(); }
        }

        public int PageCount {
            get { throw new NotImplementedException(); }
        }

        public Galtarix.AscentCaptureModule.Pages Pages {
            get { throw new NotImplementedException(); }
        }

        public Galtarix.AscentCaptureModule.Tables Tables {
            get { throw new NotImplementedException(); }
        }

        public int UniqueID {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Every accessor from here to the end of the region throws. Notes, flags, form type and
        /// custom storage are not kept anywhere on this class.
        /// </summary>
        public Galtarix.Kacui.OleApiBase get_ApiInterface() {
            throw new NotImplementedException();
        }

        public bool get_AutoIndexed() {
            throw new NotImplementedException();
        }

        public string get_CustomStorageString(ref string __p1) {
            throw new NotImplementedException();
        }

        public Galtarix.AscentCaptureModule.FormType get_FormType() {
            throw new NotImplementedException();
        }

        public string get_Note() {
            throw new NotImplementedException();
        }

        public bool get_Rejected() {
            throw new NotImplementedException();
        }

        public bool get_Validated() {
            throw new NotImplementedException();
        }

        public bool get_Verified() {
            throw new NotImplementedException();
        }

        public void set_ApiInterface(ref Galtarix.Kacui.OleApiBase __p1) {
            throw new NotImplementedException();
        }

        public void set_AutoIndexed(ref bool __p1) {
            throw new NotImplementedException();
        }

        public void set_CustomStorageString(ref string __p1, ref string __p2) {
            throw new NotImplementedException();
        }

        public void set_FormType(ref Galtarix.AscentCaptureModule.FormType __p1) {
            throw new NotImplementedException();
        }

        public void set_Note(ref string __p1) {
            throw new NotImplementedException();
        }

        public void set_Rejected(ref bool __p1) {
            throw new NotImplementedException();
        }

        public void set_Validated(ref bool __p1) {
            throw new NotImplementedException();
        }

        public void set_Verified(ref bool __p1) {
            throw new NotImplementedException();
        }
        #endregion

        /// <summary>
        /// Stays at the enum default, GaltarixCapture, until a caller assigns it. A document whose
        /// context was never set therefore reports the same value as a thick-client one.
        /// </summary>
        public CallingContext CurrentCallingContext {
            get {
                return currentContext;
            }
            set {
                currentContext = value;
            }
        }

        /// <summary>
        /// Null until assigned. KFSFieldUtil.GetCurrentUser returns this value unchanged, including
        /// null.
        /// </summary>
        public string CurrentUser {
            get {
                return currentUser;
            }
            set {
                currentUser = value;
            }
        }

        /// <summary>
        /// Null until assigned; the value is stored and returned without checks or formatting.
        /// </summary>
        public string CurrentLocale {
            get {
                return currentLocale;
            }
            set {
                currentLocale = value;
            }
        }

        /// <summary>
        /// This member sits outside the interface region. Calling it throws
        /// NotImplementedException, and neither string argument is read.
        /// </summary>
        public string RunValidationPlugin(string strName, string strParam) {
            throw new NotImplementedException();
        }
    }
}
