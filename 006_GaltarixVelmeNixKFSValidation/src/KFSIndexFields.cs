using System;
using System.Collections;
using System.Collections.Generic;
using Galtarix.AscentCaptureModule;

namespace Galtarix.VelmeNix.KFSValidation {
    /// <summary>
    /// Keeps fields in insertion order while also allowing lookup by key, so the fields can be
    /// enumerated in order or fetched by name.
    /// </summary>
    internal class KFSIndexFields : Galtarix.AscentCaptureModule.IndexFields {
        //Does not define the underlying implementation, however for simplicity sake
        //OrderedSet for C++ allowed KFS index field objects to be access orderly, and
        //multiple ways.  I have used the most similar implementation for this.
        //the specification states: "it is intended that an index field object can be 
        //indentified by its index and by name"
        private System.Collections.Specialized.OrderedDictionary _fieldsList;

        public KFSIndexFields(){
            _fieldsList = new System.Collections.Specialized.OrderedDictionary();
        }

        #region _IndexFields Implementation

        /// <summary>
        /// Only the first two arguments are used: __p1 is the field and __p2 its key. The other two
        /// are ignored. A duplicate key makes OrderedDictionary throw ArgumentException. Always
        /// returns null because there is no Page to return.
        /// </summary>
        public Page Add(object __p1, object __p2, object __p3, object __p4){
            if (__p1 is KFSIndexField && __p2 != null){
                this._fieldsList.Add(__p2, __p1);
            }else{
                throw new ArgumentException();
            }

            return null;
        }

        public int Count{
            get {
                return _fieldsList.Count;
            }
        }

        /// <summary>
        /// Enumerates DictionaryEntry pairs, not fields. Callers that want the fields themselves
        /// should use GetKFSIndexFieldList.
        /// </summary>
        public IEnumerator GetEnumerator(){
            return this._fieldsList.GetEnumerator();
        }

        /// <summary>
        /// Removing a key that is not present does nothing.
        /// </summary>
        public void Remove(object __p1){
            this._fieldsList.Remove(__p1);
        }

        /// <summary>
        /// OrderedDictionary treats an int argument as a position and any other object as a key. So
        /// [0] returns the first field, and ["Name"] returns the field with that key. An unknown
        /// key gives null; an int out of range throws.
        /// </summary>
        public IndexField this[object __p1]{
            get {
                return ((KFSIndexField)this._fieldsList[__p1]);
            }
        }
        #endregion

        /// <summary>
        /// Returns a new list in insertion order, so changing the list does not change the
        /// collection.
        /// </summary>
        public List<KFSIndexField> GetKFSIndexFieldList() {
            List<KFSIndexField> theList = new List<KFSIndexField>();
            foreach (KFSIndexField theValue in this._fieldsList.Values) {
                theList.Add(theValue);
            }
            return theList;
        }
    }
}
