namespace Galtarix.VelmeNix.Release
{
    using global::Galtarix.AscentCaptureModule;
    using global::Galtarix.IKFSLib.Release;
    using global::Galtarix.VelmeNix.FormTypes;

    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Writes the release input into the capture batch: the batch field values, the document made
    /// of the imported pages with its form type, and the document's index field values. Empty
    /// values are skipped; a field the batch or document does not have fails the release.
    /// </summary>
    public partial class KFSReleaseWorker
    {
        private void ProcessBatchIndexField(KFSIndexField indexField)
        {
            if (!this.IsIndexFieldNullOrEmpty(indexField))
            {
                this.FindCaptureField(this.batchFieldMap, indexField).Value = indexField.Value;
                this.requiredBatchFields.Remove(indexField.Name);
            }
        }

        private void ProcessDocumentIndexField(KFSIndexField indexField)
        {
            if (!this.IsIndexFieldNullOrEmpty(indexField))
            {
                string value = indexField.Value;
                this.FindCaptureField(this.indexFieldMap, indexField).set_Value(ref value);
            }
        }

        private T FindCaptureField<T>(IDictionary<string, T> captureFields, KFSIndexField indexField)
        {
            T captureField;
            if (!captureFields.TryGetValue(indexField.Name, out captureField))
            {
                throw new KFSReleaseException(string.Format(ReleaseMessages.UnknownIndexField, indexField.Name, this.kfsFormType.FormTypeName, this.kfsFormType.BatchClassName), true);
            }

            return captureField;
        }

        /// <summary>
        /// Makes one document of the imported pages and gives it the form type. For "[Loose Pages]"
        /// the pages stay loose and no document is made.
        /// </summary>
        private void CreateDocument(Pages importedPages)
        {
            if (this.kfsFormType.FormTypeName.Equals(LoosePagesFormTypeName))
            {
                Logger.DebugFormat("{0} pages stay loose pages", importedPages.Count);
                return;
            }

            var formType = this.FindFormType(this.batch, this.kfsFormType.FormTypeName);
            if (formType == null)
            {
                throw new KFSReleaseException(string.Format(ReleaseMessages.UnknownFormType, this.kfsFormType.FormTypeName, this.kfsFormType.BatchClassName), true);
            }

            Document insertAfter = null;
            this.document = this.batch.CreateDocument(ref insertAfter);
            this.document.set_FormType(ref formType);
            Logger.DebugFormat("Document of form type '{0}' created from {1} pages", formType.Name, importedPages.Count);
        }

        /// <summary>
        /// The import already made documents (the batch class separates and identifies forms): the
        /// first one must have the released form type, and it takes the document index fields.
        /// </summary>
        private void ValidateFormTypes(Batch batch)
        {
            var firstDocument = batch.Documents[1];
            if (!string.Equals(firstDocument.FormName, this.kfsFormType.FormTypeName, StringComparison.OrdinalIgnoreCase))
            {
                throw new KFSReleaseException(string.Format(ReleaseMessages.FormTypeMismatch, firstDocument.FormName, this.kfsFormType.FormTypeName, this.kfsFormType.BatchClassName), true);
            }

            this.document = firstDocument;
        }
    }
}
