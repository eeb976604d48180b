using System;
using System.Collections.Generic;
using System.Linq;
using Galtarix.AscentCaptureModule;

namespace Galtarix.VelmeNix.KFSValidation{
    /// <summary>
    /// Provides the ability to configure the properties shared among the different
    /// Galtarix Index Fields: IndexField, Table and BatchFields, to allow manipulation from the 
    /// Galtarix ValidationLib.
    /// </summary>
    public class KFSFieldUtil
    {
        /// <summary>
        /// Private constructor: the class only offers static helpers.
        /// </summary>
        private KFSFieldUtil()
        {
        }

        /// <summary>
        /// Sets the <code>IndexField</code> to read-only according to the boolean flag provided<p>
        /// NOTE: If the <code>IndexField</code> is not supported, no action will be taken.
        /// </summary>
        /// <param name="indexField">the index field object on which to perform the operation</param>
        /// <param name="readOnly">the flag to set or reset read-only</param>
        public static void SetReadOnly(IndexField indexField, bool readOnly) {
            // Any other IndexField, including null, is skipped silently rather than rejected. The
            // same plugin code can then run under Galtarix Capture, where fields are not
            // KFSIndexField and the call has no effect.
            if (!(indexField is KFSIndexField))
                return;

            KFSIndexField kfsIndexField = (KFSIndexField)indexField;
            kfsIndexField.ReadOnly = readOnly;
        }

        /// <summary>
        /// Creates a dynamic/static value list to fill with suggested values for the index
        /// field <p>
        /// 
        /// Dynamic/static lists may be created by any Galtarix Product (Capture, Front Office Server
        /// or Transaction Server).  However, the value list shall only be configured as a value list
        /// on end user validation systems (Capture or Front Office Server), any other type of system should
        /// have their conf settings set to not display value lists.  This is to prevent abuse and/or
        /// injection of invalid index values.
        /// </summary>
        /// <param name="indexField">the index field to attach suggested values to</param>
        /// <param name="values">the values to use for the suggested values list</param>
        /// <param name="forceMatch">flag for forced match</param>
        public static void CreateDynamicValueList(IndexField indexField, IList<string> values, bool forceMatch) {
            // Same silent skip as SetReadOnly: only front-end fields take suggested values.
            if (!(indexField is KFSIndexField))
                return;

            KFSIndexField kfsIndexField = (KFSIndexField)indexField;
            // forceMatch becomes the field's SelectOnly and SuggestedValuesForceMatch. The list is
            // copied, so later changes to values do not reach the field.
            kfsIndexField.SetSuggestedValues(values, forceMatch);
        }

        /// <summary>
        /// Returns the user for the provides Galtarix Document if the document object was
        /// constructed by Galtarix Capture or Galtarix Front Office Server.  If the document
        /// object provided is not one of these, an exception will be thrown.
        /// </summary>
        /// <param name="document"></param>
        /// <returns>the Galtarix Thick client username or Galtarix Front Office Server username</returns>
        public static string GetCurrentUser(Document document) {
            // Unlike the other helpers this throws instead of ignoring, because no user can be
            // returned for other document types. A null document also lands in the throwing
            // branch.
            if (document is KFSDocument){
                KFSDocument kfsDocument = (KFSDocument)document;
                return kfsDocument.CurrentUser;
            }else{
                throw new NotImplementedException(ValidationMessages.MethodOnlySupportedForKFS);
            }
        }
    }
}
