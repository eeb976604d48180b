using System;
using System.Linq;

namespace Galtarix.VelmeNix.KFSValidation{
    /// <summary>
    /// Annotation to specify if the field requires validation by a plugin as well as if the field will be set as read only.  
    /// If the Read-only flag is set to false it means that this field may be read-only by configuration at document type 
    /// level on the web module.  If the Validate flag is not set (or false) then any annotations made on the Read-only flag 
    /// will be ignored. 
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited=false, AllowMultiple=false)]
    public sealed class KFSIndexFieldAttribute : Attribute {
        private bool validate;
        private bool readOnly;

        /// <param name="validate">will validate the value submitted back from Galtarix Front Office</param>
        /// <param name="readOnly">extended index field annotation</param>
        public KFSIndexFieldAttribute(Boolean validate, Boolean readOnly) {
            this.validate = validate;
            this.readOnly = readOnly;
        }

        public bool Validate {
            get { return validate; }
        }

        public bool ReadOnly {
            get { return readOnly; }
        }
    }
}
