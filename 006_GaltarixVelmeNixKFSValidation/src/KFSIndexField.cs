/*
 * Holds the state of one index field as validation code sees it: name, value, default, numeric and
 * read-only flags, validity with a message, and suggested values with a force-match flag. The
 * constructor reads the read-only flag from a KFSIndexFieldAttribute when one is given. Apart from
 * that, it starts every flag false except valid, and every string empty. Each setter, set_Value
 * and SetSuggestedValues mark the field dirty, which lets a caller tell which fields changed after
 * construction. KFSFieldUtil reaches SetSuggestedValues and the ReadOnly setter, and
 * KFSIndexFields.Add accepts only objects of this type.
 */
using System;
using System.Collections.Generic;
using Galtarix.AscentCaptureModule;
using Galtarix.Kacui;

namespace Galtarix.VelmeNix.KFSValidation { 
    internal class KFSIndexField : Galtarix.AscentCaptureModule.IndexField {
        private KFSBatch batch;
        private KFSDocument document;
        /// <summary>
        /// May be null. In that case readOnly starts false and Validate reports false.
        /// </summary>
        private KFSIndexFieldAttribute attribute;

        /// <summary>
        /// Also copied into typeName, so Name and TypeName return the same string.
        /// </summary>
        private string name;
        private string defaultValue;

        private Boolean numeric;
        /// <summary>
        /// Starts as an empty string rather than null, so get_Value returns "" until set_Value is
        /// called.
        /// </summary>
        private string value;
        private string typeName;
        private bool readOnly;
        private bool selectOnly;
        private bool valid;
        /// <summary>
        /// Replaced wholesale by SetSuggestedValues, never appended to.
        /// </summary>
        private List<string> suggestedValuesList;
        private string validationMessage;
        /// <summary>
        /// The constructor writes the backing fields directly, not through the setters, so a new
        /// field starts with dirty false.
        /// </summary>
        private bool dirty;

        public KFSIndexField(KFSBatch batch, KFSDocument document, KFSIndexFieldAttribute attribute, string name){
            this.batch = batch;
            this.document = document;
            this.attribute = attribute;
            this.name = name;
            this.numeric = false;
            this.value = "";
            this.typeName = name;
            // The read-only flag is copied once here. Changing the attribute later has no effect,
            // because ReadOnly reads the field, not the attribute.
            if (attribute != null){
                this.readOnly = attribute.ReadOnly;
            }else{
                this.readOnly = false;
            }
            this.selectOnly = false;
            this.valid = true;
            this.validationMessage = "";
            this.defaultValue = "";

            this.suggestedValuesList = new List<string>();

            this.dirty = false;
        }


        /// <summary>
        /// Only the setters in this class and direct assignment to IsDirty change the flag; no
        /// member here resets it to false on its own.
        /// </summary>
        public bool IsDirty {
            get { return dirty; }
            set { dirty = value; }
        }

        /// <summary>
        /// Copies the values into a fresh list, so later changes to the caller's list are not seen.
        /// For example, values "A" and "B" with selectOnly true give SuggestedValueCount 2, with
        /// SelectOnly, SuggestedValuesForceMatch and IsDirty all true. An empty list still sets
        /// selectOnly and dirty. A null list throws inside the loop after the old list has already
        /// been replaced, leaving zero suggestions and the flags unchanged.
        /// </summary>
        public void SetSuggestedValues(IList<string> values, bool selectOnly){
            suggestedValuesList = new List<string>();
            foreach(string value in values){
                suggestedValuesList.Add(value);
            }

            this.selectOnly = selectOnly;

            this.IsDirty = true;
        }

        #region _IndexField Implementation

        public Batch Batch{
            get { return batch; }
        }

        public string DefaultValue{
            get { return defaultValue; }
            // Marks the field dirty on every assignment, even when the new value equals the old
            // one.
            set { 
                defaultValue = value;
                this.IsDirty = true;
            }
        }

        public string Description{
            get { throw new NotImplementedException(); }
        }

        public string DisplayLabel{
            get { throw new NotImplementedException(); }
        }

        public Document Document{
            get { return document; }
        }

        public Folder Folder{
            get { throw new NotImplementedException(); }
        }

        public bool Hidden{
            get { throw new NotImplementedException(); }
        }

        public int Length{
            get { throw new NotImplementedException(); }
        }

        public string Name{
            get { return name; }
        }

        public bool Numeric{
            get { return numeric; }
            // Like the other setters, this marks the field dirty without comparing the old and new
            // values.
            set { 
                numeric = value;
                this.IsDirty = true;
            }
        }

        public int NumericPrecision{
            get { throw new NotImplementedException(); }
        }

        public int NumericScale{
            get { throw new NotImplementedException(); }
        }

        public int OrderNumber{
            get { throw new NotImplementedException(); }
        }

        public Page Page{
            get { throw new NotImplementedException(); }
        }

        public bool Required{
            get { throw new NotImplementedException(); }
        }

        public bool ReadOnly{
            get { return readOnly; }
            // KFSFieldUtil.SetReadOnly goes through this setter. Calling it with the current value
            // therefore still sets IsDirty.
            set { 
                readOnly = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// Both SelectOnly and SuggestedValuesForceMatch read selectOnly, which only
        /// SetSuggestedValues assigns.
        /// </summary>
        public bool SelectOnly{
            get { return selectOnly; }
        }

        public int SqlType{
            get { throw new NotImplementedException(); }
        }

        public bool Sticky{
            get { throw new NotImplementedException(); }
        }

        public int SuggestedValueCount{
            get { return suggestedValuesList.Count; }
        }

        public SuggestedValues SuggestedValues{
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Returns the live list. Edits made through it change SuggestedValueCount but do not set
        /// IsDirty.
        /// </summary>
        public List<string> SuggestedValuesList {
            get { return suggestedValuesList; }
        }

        public bool Valid {
            get { return valid; }
            // Setting Valid and ValidationMessage are independent steps. Marking a field invalid
            // leaves any earlier message in place until it is assigned separately.
            set { 
                this.valid = value;
                this.IsDirty = true;
            }
        }

        public string ValidationMessage{
            get { return validationMessage; }
            set { 
                validationMessage = value;
                this.IsDirty = true;
            }
        }

        public bool SuggestedValuesForceMatch{
            get { return selectOnly; }
        }

        public bool SuggestedValuesForceMatchCaseSensitive{
            get { throw new NotImplementedException(); }
        }

        public bool Validate{
            // False whenever no attribute was supplied; otherwise it returns the attribute's
            // Validate flag.
            get { return attribute != null && attribute.Validate; }
        }

        public Table Table{
            get { throw new NotImplementedException(); }
        }

        public bool Total{
            get { throw new NotImplementedException(); }
        }

        public string TypeName{
            get { return typeName; }
        }

        public int ZoneHeight{
            get { throw new NotImplementedException(); }
        }

        public int ZoneLeft{
            get { throw new NotImplementedException(); }
        }

        public int ZoneTop{
            get { throw new NotImplementedException(); }
        }

        public int ZoneWidth{
            get { throw new NotImplementedException(); }
        }

        public OleApiBase get_ApiInterface(){
            throw new NotImplementedException();
        }

        public int get_Confidence(){
            throw new NotImplementedException();
        }

        public string get_CustomStorageString(ref string __p1){
            throw new NotImplementedException();
        }

        public string get_TypeCustomStorageString(ref string __p1){
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the stored string as is, "" for a field that has never been set.
        /// </summary>
        public string get_Value(){
            return value;
        }

        public void set_ApiInterface(ref OleApiBase __p1){
            throw new NotImplementedException();
        }

        public void set_Confidence(ref int __p1){
            throw new NotImplementedException();
        }
        /// <summary>
        /// The ref argument is read but not changed. A null value is accepted and stored, after
        /// which get_Value returns null.
        /// </summary>
        public void set_Value(ref string __p1){
            value = __p1;
            this.IsDirty = true;
        }

        #endregion
    }
}
