/*
 * Runs one release into the capture application per PerformRelease call. Each call logs in through
 * a shared ImportLogin, then creates a batch of the requested batch class and stores encrypted
 * capture metadata on it. It then fills the batch index fields, imports the image files, fills the
 * document index fields and closes the batch. If anything fails after the batch exists, the batch
 * is deleted, and COM errors are turned into KFSReleaseException messages through
 * ReleaseExceptionHelper. Per-release state is reset at the start of every release so the worker
 * can be reused. The application object is released after each call, and the login, batch and
 * document are released on Dispose.
 */
namespace Galtarix.VelmeNix.Release
{
    using System.Security.Cryptography;

    using global::Galtarix.AscentCaptureModule;
    using global::Galtarix.IKFSLib.FormTypes;
    using global::Galtarix.IKFSLib.Release;
    using global::Galtarix.VelmeNix.FormTypes;
    using global::Galtarix.VelmeNix.Logger;
    using global::Galtarix.VelmeNix.Security;

    // The capture metadata is encrypted with the shared tools' Encrypt class.
    using CaptureMetadataEncrypt = global::Galtarix.Share.Tools.Encrypt;

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Text;

    public partial class KFSReleaseWorker : IDisposable
    {
        /// <summary>
        /// Kept as a static field rather than a const because set_CustomStorageString takes the
        /// property name by ref, which needs a variable.
        /// </summary>
        private static string ReservedGaltarixKfsMetadataPropertyName = @"ReservedGaltarixDesMetadata";

        private const string LoosePagesFormTypeName = "[Loose Pages]";

        /// <summary>
        /// Age limit used by ShouldRecycle.
        /// </summary>
        private const int RecycleTimeHours = 1;

        private static readonly KFSLogger Logger = KFSLogManager.GetLogger(typeof(KFSReleaseWorker));

        private global::Galtarix.AscentCaptureModule.Application application;

        private global::Galtarix.AscentCaptureModule.Batch batch;

        /// <summary>
        /// Batch fields of the current batch keyed by name. It is filled only when the form type
        /// has at least one index field.
        /// </summary>
        private IDictionary<string, BatchField> batchFieldMap;

        private IDictionary<string, IndexField> indexFieldMap;

        /// <summary>
        /// Names of required batch fields, collected while extracting batch fields. They are used
        /// only to build the message for a missing required field when closing fails.
        /// </summary>
        private IList<string> requiredBatchFields;

        private global::Galtarix.AscentCaptureModule.Document document;

        private global::Galtarix.AscentCaptureModule.ImportLogin importLogin;

        private IKFSFormType kfsFormType;

        private DateTime creationTime;

        public KFSReleaseWorker()
        {
            this.importLogin = new global::Galtarix.AscentCaptureModule.ImportLogin();
            // Sets the start time that ShouldRecycle measures the worker's age from.
            this.creationTime = DateTime.Now;
        }

        /// <summary>
        /// Logout failures are logged and swallowed so the COM objects are still released. The
        /// application object is not released here because PerformRelease releases it after every
        /// call.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.importLogin.Logout();
            }
            catch (Exception e)
            {
                Logger.Error("Unexpected error disposing worker", e);
            }

            this.ReleaseComObject(ref this.batch);
            this.ReleaseComObject(ref this.document);
            this.ReleaseComObject(ref this.importLogin);
        }

        internal bool ShouldRecycle()
        {
            // Returns true once more than one hour has passed since construction. It lets a caller
            // replace a long-lived worker.
            return DateTime.Now - this.creationTime > TimeSpan.FromHours(RecycleTimeHours);
        }

        /// <summary>
        /// Each call does a full login and logout. The finally block logs out and releases the
        /// application even when the release throws, so the next call starts with a fresh login.
        /// </summary>
        public int PerformRelease(IKFSFormType formType, string reservedGaltarixCaptureMetadata, string batchNaming)
        {
            this.Authenticate();
            try
            {
                return this.InternalRelease(formType, reservedGaltarixCaptureMetadata, batchNaming);
            }
            catch (Exception e)
            {
                Logger.Error("Unexpected error releasing batch", e);

                // propagate the exception
                throw e;
            }
            finally
            {
                try
                {
                    this.importLogin.Logout();
                }
                catch (Exception logoutException)
                {
                    Logger.Error("Unexpected error during logout" + logoutException.Message, logoutException);
                }

                this.ReleaseComObject(ref this.application);
            }
        }

        /// <summary>
        /// The credentials come from SecurityHelper and are passed to Login as they are. A
        /// COMException from login is wrapped as KFSReleaseException, and any other exception
        /// passes through unchanged.
        /// </summary>
        private void Authenticate()
        {
            string adminUsername;
            string encryptedAdminPassword;
            SecurityHelper.PopulateAdminCredentials(out adminUsername, out encryptedAdminPassword);

            try
            {
                this.importLogin.SharedUserProfileModel = false;
                this.importLogin.EnableSecurityBoost = false;
                this.application = this.importLogin.Login(adminUsername, encryptedAdminPassword);
            }
            catch (COMException e)
            {
                throw new KFSReleaseException("Unable to authenticate", e);
            }
        }

        /// <summary>
        /// Performs the KFSRelease tasks given input XML.
        /// </summary>
        /// <param name="formType">
        /// The input xml used for the KFS operations.
        /// </param>
        /// <param name="reservedGaltarixCaptureMetadata">
        /// Metadata used by Galtarix Capture to track its official usage.  This is an internal field, and it should be mirrored to the stock field in Galtarix Capture.
        /// </param>
        /// <param name="batchNaming">
        /// The batch naming convention used to create the Batch.
        /// </param>
        /// <returns>
        /// External ID of the created batch.
        /// </returns>
        /// <exception cref="KFSReleaseException">
        /// A standard exception raised by the KFS Release tasks.
        /// </exception>
        private int InternalRelease(IKFSFormType formType, string reservedGaltarixCaptureMetadata, string batchNaming)
        {
            Logger.DebugFormat("KFSReleaseWorker:Enter PerformRelease {0}", DateTime.Now);
            Logger.DebugFormat("Reserved galtarix capture meta data: {0}.", reservedGaltarixCaptureMetadata);
            
            // Releases any batch or document left from a previous call and starts new field maps,
            // so state never carries over between releases on a reused worker.
            this.ResetValues();
            this.kfsFormType = formType;
            try
            {
                this.CreateBatch(reservedGaltarixCaptureMetadata, batchNaming);
            }
            catch (KFSReleaseException e)
            {
                Logger.Error("Unable to create batch.", e);
                // No cleanup is needed here: CreateBatch only throws KFSReleaseException, so
                // whether this.batch was assigned makes no difference.
                throw; // No cleanup necessary since batch never got created
            }
            
            // The name and external ID are read before any further work so they are still
            // available for logging, deletion and the return value if later steps fail.
            string batchName = this.batch.Name;
            int externalId = this.batch.ExternalID;
            bool hasError = false;

            try
            {   
                // Order matters: batch fields are set first, then ImportImages creates or matches
                // the document that document-level field processing needs.
                this.ProcessBatchIndexFields();
                this.ImportImages();
                this.ProcessDocumentIndexFields();
                // The finally block runs before this value reaches the caller. If closing the
                // batch throws, that exception replaces the return.
                return externalId;
            }
            catch (KFSReleaseException e)
            {
                Logger.Error("Unable to release document.", e);
                hasError = true;
                throw;
            }
            catch (Exception e)
            {
                Logger.Error("Unexpected error with release.", e);
                hasError = true;
                // Non-release errors, including ArgumentException from duplicate field names in
                // the field maps, are wrapped so callers only see KFSReleaseException.
                throw new KFSReleaseException("Error with release.", e);
            }
            finally
            {
                // A failed release deletes the batch rather than leaving a partial one. A
                // successful release closes it instead.
                if (hasError) 
                {
                    this.DeleteBatch(batchName);
                    Logger.ErrorFormat("Batch '{0}' deleted at {1} due to release error.", batchName, DateTime.Now);
                }
                else
                {
                    try 
                    {
                        this.CloseBatch(batchName);    
                    }
                    catch (KFSReleaseException e)
                    {
                        Logger.ErrorFormat(ReleaseMessages.CannotCloseBatch, batchName, e.Message, DateTime.Now);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// The COM collection is 1-based, hence the loop runs from 1 to Count inclusive. Names are
        /// compared case-insensitively, and the first match wins.
        /// </summary>
        private BatchClass FindBatchClass(string batchClassName)
        {
            var batchClasses = this.application.BatchClasses;
            for (int batchClassIndex = 1; batchClassIndex <= batchClasses.Count; batchClassIndex++)
            {
                var batchClass = batchClasses[batchClassIndex];
                var currentName = batchClass.Name;
                if (string.Equals(currentName, batchClassName, StringComparison.OrdinalIgnoreCase))
                {
                    return batchClass;
                }
            }

            throw new KFSReleaseException(string.Format(ReleaseMessages.InvalidBatchClassName, batchClassName), true);
        }

        private FormType FindFormType(Batch batch, string formTypeName)
        {
            // The loose-pages pseudo form type has no FormType object, so null is returned instead
            // of indexing the collection.
            if (formTypeName.Equals(LoosePagesFormTypeName))
            {
                return null;
            }

            var formType = batch.FormTypes[formTypeName];
            return formType;
        }

        /// <summary>
        /// COM errors from finding the class, creating the batch or storing the metadata are mapped
        /// to KFSReleaseException. A COMException only gets the invalid-class-name message when its
        /// code is batch class not found, and every other code gets the generic batch error for the
        /// requested naming.
        /// </summary>
        private void CreateBatch(string reservedGaltarixCaptureMetadata, string batchNaming)
        {
            try
            {
                var batchClass = this.FindBatchClass(this.kfsFormType.BatchClassName);
                this.batch = this.ApplicationCreateBatchWithRetry(batchClass, batchNaming);
                Logger.DebugFormat("Batch '{0}' created at {1}", batch.Name, DateTime.Now);

                // set the Reserved Galtarix Capture Metadata/"Encryption"
                if (reservedGaltarixCaptureMetadata == null)
                {
                    // With null metadata nothing is written to the batch. An empty string is not
                    // null and is still appended, encrypted and stored.
                    Logger.Warn("Reserved Galtarix Capture metadata is not set.  All pages will count towards scan licensing.");
                }
                else
                {
                    // The batch's external ID is appended before encryption. For example, "abc"
                    // with ExternalID 42 becomes "abc;batchid=42".
                    reservedGaltarixCaptureMetadata = reservedGaltarixCaptureMetadata + ";batchid=" + this.batch.ExternalID;
                    var encrypted = CaptureMetadataEncrypt.EncryptString(reservedGaltarixCaptureMetadata);
                    var myEncryptedString = CaptureMetadataEncrypt.ConvertToString(encrypted);

                    this.batch.set_CustomStorageString(ref ReservedGaltarixKfsMetadataPropertyName, ref myEncryptedString);
                    Logger.DebugFormat("Custom storage string: {0}", myEncryptedString);
                }
                
            }
            catch (COMException e)
            {
                var errorToMessageMap = new Dictionary<KfxApiErr, string>
                                            {
                                                {
                                                    KfxApiErr.cICIErrBCNotFound,
                                                    string.Format(
                                                            ReleaseMessages.InvalidBatchClassName,
                                                            this.kfsFormType.BatchClassName)
                                                }
                                            };
                var defaultMessage = string.Format(ReleaseMessages.OtherBatchError, batchNaming);
                throw ReleaseExceptionHelper.ConvertException(e, errorToMessageMap, defaultMessage);
            }
        }

        /// <summary>
        /// With retryCount of 1, the first attempt that fails with this one COM error code falls
        /// through to the final CreateBatch call, giving exactly one retry. Any other COM error is
        /// rethrown at once, and a second failure propagates from the last line.
        /// </summary>
        private Batch ApplicationCreateBatchWithRetry(BatchClass batchClass, string batchName)
        {
            const int retryCount = 1;
            for (int i = 0; i < retryCount; i++)
            {
                try
                {
                    return this.application.CreateBatch(ref batchClass, batchName);
                }
                catch (COMException e)
                {
                    if (e.ErrorCode == -2146826156 && i < retryCount)
                    {
                        // Retry
                        continue;
                    }

                    throw;
                }
            }

            return this.application.CreateBatch(ref batchClass, batchName);
        }

        /// <summary>
        /// Deletes the application's current batch; batchName is only used in the log. The failure
        /// is logged and rethrown, so a delete error propagates from whichever caller invoked it.
        /// </summary>
        private void DeleteBatch(string batchName)
        {
            try
            {
                this.application.DeleteBatch();
            }
            catch (Exception deletionException) 
            {
                Logger.ErrorFormat("Failed to delete batch '{0}' due to an error: {1}", batchName, deletionException);
                throw;
            }
        }

        /// <summary>
        /// Closing is skipped when the application no longer has an active batch. On a COM error
        /// the batch is deleted before the error is converted, so it is not left open in a
        /// half-closed state.
        /// </summary>
        private void CloseBatch(string batchName)
        {
            try
            {
                // Check to see if close batch is valid or if we deleted the batch because of some error condition.
                if (this.IsBatchValid())
                {
                    this.application.CloseBatch();
                    Logger.DebugFormat("Batch '{0}' closed at {1}", batchName, DateTime.Now);    
                }
            }
            catch (COMException e) 
            {
                // Since we can't plan for every type of failure, we delete the batch so no corrupt data or 
                // radically incomplete batches are kept in the system.  If we DID allow a batch to close
                // with a required field missing, we would not have the meta data to delete it later.
                IDictionary<KfxApiErr, string> errorToMessageMap = new Dictionary<KfxApiErr, string>();
                // The list is empty when the form type had no index fields, because
                // ExtractBatchFields never ran; the message then names no fields.
                string requiredFields = Join(", ", this.requiredBatchFields, false);
                errorToMessageMap.Add(KfxApiErr.CicierrBtReqBFld, string.Format(ReleaseMessages.RequiredBatchFieldMissing, requiredFields, this.kfsFormType.FormTypeName, this.kfsFormType.BatchClassName));
                
                this.DeleteBatch(batchName);

                var defaultMessage = string.Format(ReleaseMessages.GenericBatchCloseError, batchName);
                throw ReleaseExceptionHelper.ConvertException(e, errorToMessageMap, defaultMessage);
            }
            catch (Exception closeBatchException)
            {
                // Non-COM failures are wrapped with the generic close message, and no deletion is
                // attempted for them.
                throw new KFSReleaseException(string.Format(ReleaseMessages.GenericBatchCloseError, batchName), closeBatchException);
            }
        }

        private void ProcessBatchIndexFields()
        {
            // There might be no batch level index fields in the input xml.
            if (this.kfsFormType.IndexFields.Count == 0)
            {
                // The early return leaves batchFieldMap and requiredBatchFields empty for this
                // release.
                Logger.DebugFormat("No index field values for batch '{0}'", batch.Name);
                return;
            }

            // Otherwise, handle the batch level index fields.
            this.ExtractBatchFields();
            // The same list holds both batch and document fields. Only those located on the batch
            // are handled here, and the document pass filters the rest.
            foreach (KFSIndexField indexField in this.kfsFormType.IndexFields)
            {
                Logger.DebugFormat("Processing batch field [{0}]", indexField);
                if (indexField.FieldLocation == KFSIndexFieldLocation.Batch)
                {
                    this.ProcessBatchIndexField(indexField);
                }
            }
        }


        private void ProcessDocumentIndexFields()
        {
            // When no document has been set by the import step, document-level fields are skipped
            // without error.
            if (this.document != null)
            {
                this.ExtractIndexFields();
                foreach (KFSIndexField indexField in this.kfsFormType.IndexFields)
                {
                    Logger.DebugFormat("Processing index field [{0}]", indexField);
                    if (indexField.FieldLocation == KFSIndexFieldLocation.Document)
                    {
                        this.ProcessDocumentIndexField(indexField);
                    }
                }
            }
        }

        private void ExtractIndexFields()
        {
            for (int indexFieldIndex = 1; indexFieldIndex <= this.document.IndexFields.Count; indexFieldIndex++)
            {
                var indexField = this.document.IndexFields[indexFieldIndex];
                // Dictionary.Add throws ArgumentException if two document index fields share a
                // name.
                this.indexFieldMap.Add(indexField.Name, indexField);
            }
        }

        private void ExtractBatchFields()
        {
            // Replaces the map created by ResetValues. A duplicate batch field name makes Add
            // throw.
            this.batchFieldMap = new Dictionary<string, BatchField>();
            
            for (int batchFieldIndex = 1; batchFieldIndex <= this.batch.BatchFields.Count; batchFieldIndex++)
            {
                var batchField = this.batch.BatchFields[batchFieldIndex];
                this.batchFieldMap.Add(batchField.Name, batchField);
                if (batchField.Required)
                {
                    this.requiredBatchFields.Add(batchField.Name);
                }
            }
        }

        /// <summary>
        /// Only null or an empty string counts as missing. Whitespace is treated as a value. A
        /// missing value is logged at Info level rather than raised.
        /// </summary>
        private bool IsIndexFieldNullOrEmpty(IKFSIndexField indexField)
        {
            string indexFieldValue = indexField.Value;
            if (string.IsNullOrEmpty(indexFieldValue))
            {
                Logger.InfoFormat(ReleaseMessages.IndexFieldNullOrEmpty, indexField.Name, this.kfsFormType.FormTypeName, batch.ClassName);
                return true;
            }

            return false;
        }

        private bool IsBatchValid()
        {
            // A null ActiveBatch means the application has no open batch.
            return !(this.application.ActiveBatch == null);
        }

        private void ImportImages()
        {
            if (this.kfsFormType.ImagePaths.Count == 0)
            {
                // A release with no pages is refused before any import is tried. The caller then
                // deletes the batch that was already created.
                throw new KFSReleaseException(ReleaseMessages.NoPageInBatch, true);
            }

            // Each path is quoted and joined with spaces. For example, a.tif and b c.tif become
            // "a.tif" "b c.tif", which keeps paths with spaces intact.
            var pagesToImport = Join(" ", this.kfsFormType.ImagePaths, true);
            Logger.DebugFormat("Importing images for batch '{0}': {1}", this.batch.Name, pagesToImport);
            try
            {
                var importedPages = this.batch.ImportFile(pagesToImport);
                if (this.IsBatchValid())
                {
                    Logger.DebugFormat("Batch is valid after page import");
                    // A new document is created from the imported pages only when the import
                    // produced no documents. Otherwise the existing documents are checked against
                    // the form type.
                    if (this.batch.DocumentCount == 0)
                    {
                        Logger.DebugFormat("No documents in batch, creating one");
                        // No document exists
                        this.CreateDocument(importedPages);
                    }
                    else
                    {
                        Logger.DebugFormat("{0} documents in batch, attempting to match index data on the first document", this.batch.DocumentCount);

                        // Document exists... attempt to match the form type
                        this.ValidateFormTypes(batch);
                    }
                }
                else
                {
                    Logger.DebugFormat("Batch is invalid after page import.");
                }
            }
            catch (COMException e)
            {
                // Only an unregistered image extension gets the unsupported-format message, which
                // includes the COM message. Every other COM error gets the generic import message
                // for the batch class.
                const KfxApiErr DesUnsupportedImageFormatErrorCode = KfxApiErr.cICIErrImgExtNotRegistered;
                var errorToMessageMap = new Dictionary<KfxApiErr, string>
                                            {
                                                {
                                                    DesUnsupportedImageFormatErrorCode,
                                                    string.Format(
                                                            ReleaseMessages.UnsupportedImageFormat,
                                                            this.kfsFormType.FormTypeName,
                                                            this.kfsFormType.BatchClassName,
                                                            e.Message)
                                                }
                                            };
                var defaultMessage = string.Format(ReleaseMessages.OtherImageImportError, this.kfsFormType.BatchClassName);
                throw ReleaseExceptionHelper.ConvertException(e, errorToMessageMap, defaultMessage);
            }
        }

        /// <summary>
        /// The separator is empty for the first item and the delimiter afterwards. For example, ",
        /// " with A and B gives "A, B", or "\"A\", \"B\"" with quotes. An empty collection gives an
        /// empty string.
        /// </summary>
        private static string Join(string delimiter, IEnumerable<string> collection, bool withQuote)
        {
            var builder = new StringBuilder();
            string separator = string.Empty;
            foreach (string item in collection)
            {
                var format = withQuote ? "{0}\"{1}\"" : "{0}{1}";
                builder.AppendFormat(format, separator, item);
                separator = delimiter;
            }

            return builder.ToString();
        }

        private void ResetValues()
        {
            this.ReleaseComObject(ref batch);
            this.ReleaseComObject(ref document);

            this.batchFieldMap = new Dictionary<string, BatchField>();
            this.indexFieldMap = new Dictionary<string, IndexField>();
            requiredBatchFields = new List<string>();
        }

        /// <summary>
        /// Non-COM values are only cleared. The reference is set to default in both cases, so
        /// calling this twice on the same field does nothing the second time.
        /// </summary>
        private void ReleaseComObject<T>(ref T comObject)
        {
            if (comObject != null)
            {
                // Only COM objects hold a runtime callable wrapper to release.
                if (Marshal.IsComObject(comObject))
                {
                    Marshal.FinalReleaseComObject(comObject);
                }
                comObject = default(T);
            }
        }
    }
}
