/*
 * Wraps a script object loaded from a validation assembly and reads its non-public instance fields
 * through reflection. LoadKFSDocumentValidationScript must run first, because the field-reading
 * methods call GetType on m_oScriptObject, and a null object throws NullReferenceException. Fields
 * marked with IndexFieldVariableAttribute become the script's index field names.
 * CreateKFSIndexFields turns those same fields into a KFSIndexFields collection for a given batch
 * and document. TriggerDocumentPostProcessing calls into the script by reflection and unwraps its
 * exceptions. UseTime records the last use, so an owner can expire idle instances.
 */
using System;
using System.Collections.Generic;

using System.Reflection;
using System.Security.Policy;
using Galtarix.AscentCapture.Scripting;
using Galtarix.AscentCaptureModule;
using Galtarix.VelmeNix.KFSValidation;

namespace Galtarix.VelmeNix.Validation
{
    /// <summary>
    /// This class is used to trigger the script in an assembly
    /// </summary>
    internal class KFSNetScript : Galtarix.AscentCapture.Scripting.NetScript.NetScript
    {
        /// <summary>
        /// Starts at construction time, so a new instance counts as just used until the UseTime
        /// setter refreshes it.
        /// </summary>
        private DateTime useTime = DateTime.Now;

        /// <summary>
        /// Returns the names of all index field variables declared by the script
        /// </summary>
        /// <returns></returns>
        public IList<string> GetAllIndexFieldVariableNames()
        {
            List<string> fieldnames = new List<string>();
            Type scriptType = this.m_oScriptObject.GetType();
            //	Get Reference to the Index field variable to be triggered.
            FieldInfo[] fields = scriptType.GetFields(
                BindingFlags.NonPublic | BindingFlags.Instance);

            foreach (var field in fields)
            {
                object[] objAttributes = field.GetCustomAttributes(typeof(IndexFieldVariableAttribute), false);
                foreach (IndexFieldVariableAttribute indexFieldAttribute in
                    objAttributes)
                {
                    fieldnames.Add(indexFieldAttribute.Name);
                    // The break keeps at most one name per field, even when a field has several
                    // matching attributes. Names from different fields are not deduplicated.
                    break;
                }
            }

            return fieldnames;
        }

        /// <summary>
        /// Creates one KFSIndexField for each field that has the variable attribute, and keys it by
        /// that attribute's name. The optional KFSIndexFieldAttribute is passed on as null when the
        /// field lacks it. Fields without the variable attribute are skipped, even if they carry
        /// KFSIndexFieldAttribute.
        /// </summary>
        public KFSIndexFields CreateKFSIndexFields(KFSBatch batch, KFSDocument doc)
        {
            KFSIndexFields kfsIndexFields = new KFSIndexFields();
            Type scriptType = this.m_oScriptObject.GetType();
            FieldInfo[] fields = scriptType.GetFields(
                BindingFlags.NonPublic | BindingFlags.Instance);

            foreach (var field in fields)
            {
                IndexFieldVariableAttribute ifAttr = GetIndexFieldVariableAttribute(field);
                KFSIndexFieldAttribute kifAttr = GetKFSIndexFieldAttribute(field);

                if (ifAttr != null)
                {
                    KFSValidation.KFSIndexField kfsif = new KFSValidation.KFSIndexField(batch, doc, kifAttr, ifAttr.Name);
                    kfsIndexFields.Add(kfsif, ifAttr.Name, null, null);
                }
            }

            return kfsIndexFields;
        }

        /// <summary>
        /// Returns the first matching attribute, or null if there is none. The loop body returns on
        /// its first pass.
        /// </summary>
        private IndexFieldVariableAttribute GetIndexFieldVariableAttribute(FieldInfo fieldInfo)
        {
            object[] objAttributes = fieldInfo.GetCustomAttributes(typeof(IndexFieldVariableAttribute), false);
            foreach (IndexFieldVariableAttribute indexFieldAttribute in
                objAttributes)
            {
                return indexFieldAttribute;

            }
            return null;
        }

        private KFSIndexFieldAttribute GetKFSIndexFieldAttribute(FieldInfo fieldInfo)
        {
            object[] objAttributes = fieldInfo.GetCustomAttributes(typeof(KFSIndexFieldAttribute), false);
            foreach (KFSIndexFieldAttribute indexFieldAttribute in
                objAttributes)
            {
                return indexFieldAttribute;

            }
            return null;
        }

        /// <summary>
        /// The assembly path is stored before loading, so it stays set even if LoadFile throws.
        /// </summary>
        public void LoadKFSDocumentValidationScript(string strAssembly)
        {
            this.m_stScriptAssembly = strAssembly;
            Assembly objAssembly = LoadScriptAssembly(strAssembly);
            Type[] objTypes = objAssembly.GetExportedTypes();
            foreach (Type objType in objTypes)
            {
                // IsSubclassOf is strict, so DocumentValidationScript itself is never
                // instantiated. If several exported subclasses exist, each one is created in turn
                // and the last one stays in m_oScriptObject. If none exists, the previous script
                // object is left in place.
                if (objType.IsSubclassOf(typeof(DocumentValidationScript)))
                {
                    //	Call the constructor to instantiate this 
                    //	object.
                    this.m_oScriptObject =
                        objAssembly.CreateInstance(objType.FullName);
                }
            }
        }


        /// <summary>
        /// Triggers the DocumentPostProcessing event in the script
        /// </summary>
        /// <param name="bDataAccepted">The flag indicating whether data was accepted</param>
        public void TriggerDocumentPostProcessing(bool bDataAccepted)
        {
            try
            {
                //use reflection to invoke into the subclass    
                InvokeScriptMethod(
                    typeof(DocumentValidationScript), this.m_oScriptObject,
                    "RaiseDocumentPostProcessingEvent",
                    new object[] { this.m_oDocument, bDataAccepted });
            }
            catch (TargetInvocationException onReflectException)
            {
                // Reflection wraps an exception thrown inside the script in
                // TargetInvocationException. Rethrowing the inner exception lets callers catch the
                // script's own type, for example ValidationErrorException.
                throw onReflectException.InnerException;
            }
        }

        /// <summary>
        /// Gets the document shared by netscript and smartscan
        /// </summary>
        /// <returns></returns>
        public Document GetDocument()
        {
            return this.m_oDocument;
        }

        public DateTime UseTime
        {
            get { return useTime; }
            set { useTime = value; }
        }

        protected Assembly LoadScriptAssembly(string strAssembly)
        {
            // Loaded without zone evidence: .NET 4 ignores load evidence, and Mono does not
            // implement LoadFile with evidence.
            return Assembly.LoadFile(strAssembly);
        }

    }
}
