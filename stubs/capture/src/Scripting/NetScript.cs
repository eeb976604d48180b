// Stand-in for the capture system's script host (Galtarix.AscentCapture.Scripting.NetScript): it
// loads a document validation script assembly (Assembly.LoadFile), creates its
// DocumentValidationScript subclass, binds the script's [IndexFieldVariable] fields to the
// document's index fields and raises the script's events.
using System;
using System.Reflection;
using Galtarix.AscentCaptureModule;

namespace Galtarix.AscentCapture.Scripting.NetScript
{
    public enum ApplicationEnum
    {
        ACTaskValidation
    }

    public class NetScript
    {
        protected object m_oScriptObject;
        protected string m_stScriptAssembly;
        protected Document m_oDocument;

        /// <summary>
        /// Loads the script for the document: the assembly is loaded unless a script object already
        /// exists, then each non-public field marked [IndexFieldVariable(name)] is set to
        /// document.IndexFields[name].
        /// </summary>
        public void LoadDocumentScript(Document document, string scriptAssembly, ApplicationEnum application)
        {
            m_oDocument = document;
            m_stScriptAssembly = scriptAssembly;
            if (m_oScriptObject == null)
            {
                foreach (Type type in Assembly.LoadFile(scriptAssembly).GetExportedTypes())
                {
                    if (type.IsSubclassOf(typeof(DocumentValidationScript)))
                    {
                        m_oScriptObject = Activator.CreateInstance(type);
                    }
                }
                if (m_oScriptObject == null)
                {
                    throw new InvalidOperationException("No document validation script in " + scriptAssembly);
                }
            }
            foreach (FieldInfo field in m_oScriptObject.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
            {
                foreach (IndexFieldVariableAttribute attribute in field.GetCustomAttributes(typeof(IndexFieldVariableAttribute), false))
                {
                    field.SetValue(m_oScriptObject, document.IndexFields[attribute.Name]);
                }
            }
        }

        /// <summary>Raises DocumentPreProcessing; skip returns what the script asked for.</summary>
        public void TriggerDocumentPreProcessing(bool saveData, ref bool skip)
        {
            skip = Script.RaiseDocumentPreProcessingEvent(m_oDocument, saveData);
        }

        /// <summary>
        /// Raises FieldPostProcessing for the named field. A ValidationErrorException gives false and
        /// its message in error; nextField gets the field the script named, if any. Other
        /// exceptions pass through.
        /// </summary>
        public bool TriggerFieldPostProcessing(string field, string value, ref string error, ref string nextField)
        {
            try
            {
                nextField = Script.RaiseFieldPostProcessingEvent(m_oDocument.IndexFields[field], value) ?? nextField;
                return true;
            }
            catch (ValidationErrorException e)
            {
                error = e.Message;
                return false;
            }
        }

        /// <summary>Calls a method, public or not, declared on type; a TargetInvocationException passes through.</summary>
        protected object InvokeScriptMethod(Type type, object target, string method, object[] args)
        {
            return type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
        }

        private DocumentValidationScript Script
        {
            get { return (DocumentValidationScript)m_oScriptObject; }
        }
    }
}
