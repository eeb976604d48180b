// Stand-in for the capture system's .NET scripting API (Galtarix.AscentCapture.Scripting) that
// document validation scripts are written against: the DocumentValidationScript base class and its
// events, the IndexFieldVariable attribute that binds a script field to a document index field,
// and ValidationErrorException, which a script throws to reject a value.
using System;
using Galtarix.AscentCaptureModule;

namespace Galtarix.AscentCapture.Scripting
{
    /// <summary>Binds a non-public IndexField field of a script to the document's index field of this name.</summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public sealed class IndexFieldVariableAttribute : Attribute
    {
        public IndexFieldVariableAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>Thrown by a script to reject a value; ActiveField is the field at fault, if any.</summary>
    [Serializable]
    public class ValidationErrorException : Exception
    {
        [NonSerialized]
        private readonly IndexField activeField;

        public ValidationErrorException(string message) : base(message)
        {
        }

        public ValidationErrorException(string message, IndexField activeField) : base(message)
        {
            this.activeField = activeField;
        }

        public IndexField ActiveField
        {
            get { return activeField; }
        }
    }

    public class DocumentEventArgs : EventArgs
    {
        internal DocumentEventArgs(Document document, bool saveData)
        {
            Document = document;
            SaveData = saveData;
        }

        public Document Document { get; private set; }

        public bool SaveData { get; private set; }
    }

    public class PreDocumentEventArgs : DocumentEventArgs
    {
        internal PreDocumentEventArgs(Document document, bool saveData) : base(document, saveData)
        {
        }

        /// <summary>Set by a script to skip the post-processing of the document.</summary>
        public bool SkipPostProcessing { get; set; }
    }

    public class PostDocumentEventArgs : DocumentEventArgs
    {
        internal PostDocumentEventArgs(Document document, bool saveData) : base(document, saveData)
        {
        }
    }

    public class PostFieldEventArgs : EventArgs
    {
        internal PostFieldEventArgs(IndexField field, string value)
        {
            Field = field;
            Value = value;
        }

        /// <summary>The document's index field that was left.</summary>
        public IndexField Field { get; private set; }

        /// <summary>The value entered in the field.</summary>
        public string Value { get; private set; }

        /// <summary>Set by a script to name the field that gets the focus next.</summary>
        public string NextField { get; set; }
    }

    public delegate void DocumentPreProcessingEventHandler(object sender, PreDocumentEventArgs e);

    public delegate void DocumentPostProcessingEventHandler(object sender, PostDocumentEventArgs e);

    public delegate void FieldPostProcessingEventHandler(object sender, PostFieldEventArgs e);

    /// <summary>
    /// Base class of document validation scripts. A script subscribes to the events in its
    /// constructor; the host (NetScript) raises them through the non-public Raise* methods.
    /// </summary>
    public abstract class DocumentValidationScript
    {
        /// <summary>Raised when a document is opened for validation.</summary>
        public event DocumentPreProcessingEventHandler DocumentPreProcessing;

        /// <summary>Raised when a document is accepted; a ValidationErrorException rejects it.</summary>
        public event DocumentPostProcessingEventHandler DocumentPostProcessing;

        /// <summary>Raised when a field is left; a ValidationErrorException rejects its value.</summary>
        public event FieldPostProcessingEventHandler FieldPostProcessing;

        internal bool RaiseDocumentPreProcessingEvent(Document document, bool saveData)
        {
            PreDocumentEventArgs args = new PreDocumentEventArgs(document, saveData);
            if (DocumentPreProcessing != null)
            {
                DocumentPreProcessing(this, args);
            }
            return args.SkipPostProcessing;
        }

        internal void RaiseDocumentPostProcessingEvent(Document document, bool saveData)
        {
            if (DocumentPostProcessing != null)
            {
                DocumentPostProcessing(this, new PostDocumentEventArgs(document, saveData));
            }
        }

        internal string RaiseFieldPostProcessingEvent(IndexField field, string value)
        {
            PostFieldEventArgs args = new PostFieldEventArgs(field, value);
            if (FieldPostProcessing != null)
            {
                FieldPostProcessing(this, args);
            }
            return args.NextField;
        }
    }
}
