/*
 * Holds one KFSNetScript per pair of assembly name and session ID in a Hashtable, and runs
 * validation rounds through it. Init must come first: it creates and loads the instance on first
 * use, builds a KFSBatch and KFSDocument whose index fields come from the script's variables, and
 * on every call updates user, locale and use time. Instances idle longer than one minute are
 * removed, but only during an Init call. GetFieldsToValidate, ValidateField and ValidateForm look
 * the instance up, copy the client's values into its document, fire a script event, and convert
 * the document's fields into result objects. Only Init and the lookup hold the MethodImpl lock on
 * this object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Galtarix.AscentCapture.Scripting;
using Galtarix.AscentCaptureModule;
using Galtarix.IKFSLib.Validation;
using Galtarix.VelmeNix.KFSValidation;
using Galtarix.VelmeNix.Logger;

namespace Galtarix.VelmeNix.Validation
{
    public class KFSValidationManager : KFSObject, IKFSValidationManager
    {
        /// <summary>
        /// These codes are stored under the "ErrorCode" key of the Data of a thrown
        /// KFSValidationException. Callers can use the code to tell a load failure from an init
        /// failure or a missing instance.
        /// </summary>
        public enum ValidationException
        {
            Unknown,
            AssemblyNotFound,
            AssemblyInitializationError,
            InstanceNotInitialized
        };

        private static readonly KFSLogger logger = KFSLogManager.GetLogger(typeof(KFSValidationManager));
        /// <summary>
        /// Maps createInstanceKey strings to KFSNetScript objects. Writes happen only in Init and
        /// releaseExpiredInstances, both under the lock on this object.
        /// </summary>
        private Hashtable netscriptInstances=new Hashtable();
        /// <summary>
        /// Spaces out the expiry scans, so the whole table is walked at most once per interval.
        /// </summary>
        private DateTime lastExpirationCheck = DateTime.Now;
        /// <summary>
        /// One minute. It serves both as the gap between scans and as the idle limit for each
        /// instance.
        /// </summary>
        private static TimeSpan instanceExpirationInterval = new TimeSpan(0, 1, 0);

        /// <summary>
        /// Synchronized on an instance method locks on this object, so concurrent Init calls cannot
        /// both create an instance for the same key.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Init(string validationAssemblyName, int sourceType, string sessionID, string userName, string locale)
        {

            // Expiry runs before the lookup, so an instance past its idle limit is dropped and
            // rebuilt here. Example: last scan at 0s, instance used at 30s, Init at 70s. The scan
            // runs, since 70 > 60, but the instance has been idle only 40s, so it is kept. The
            // next scan happens no earlier than 130s.
            releaseExpiredInstances();
            String strKey = createInstanceKey(validationAssemblyName, sessionID);

            KFSNetScript netscriptInstance = (KFSNetScript)netscriptInstances[strKey];
            if (netscriptInstance == null) //only create a new one if no previous version was stored
            {
                netscriptInstance = new KFSNetScript();
                try
                {
                    netscriptInstance.LoadKFSDocumentValidationScript(validationAssemblyName);
                }
                catch (Exception ex)
                {
                    // Any exception during loading is reported as AssemblyNotFound, whatever its
                    // cause. The message includes the original stack trace. Nothing is stored, so
                    // a later Init tries again.
                    string message = string.Format(ValidationMessages.AssemblyLoadFail,
                        validationAssemblyName, ex.StackTrace);
                    KFSValidationException vEx = new KFSValidationException(message, ex);
                    vEx.Data.Add("ErrorCode", ValidationException.AssemblyNotFound);
                    throw vEx;
                }

                try
                {
                    KFSBatch kfsBatch = new KFSBatch();
                    KFSDocument kfsDoc = new KFSDocument(kfsBatch);
                    // The int is cast without a range check, so a value that is not a
                    // CallingContext member is still accepted.
                    kfsDoc.CurrentCallingContext = (CallingContext)sourceType;

                    // The fields are built from the script object loaded above, so this step
                    // depends on LoadKFSDocumentValidationScript having succeeded.
                    KFSIndexFields kfsIndexFields = netscriptInstance.CreateKFSIndexFields(kfsBatch, kfsDoc);
                    kfsDoc.setIndexFields(kfsIndexFields);

                    netscriptInstance.LoadDocumentScript(kfsDoc, validationAssemblyName,
                        Galtarix.AscentCapture.Scripting.NetScript.ApplicationEnum.ACTaskValidation);

                    // The instance is stored only after every step succeeded, so a failed init
                    // leaves no entry behind. Hashtable.Add would throw on a duplicate key, but
                    // the key was found absent under the same lock.
                    netscriptInstances.Add(strKey, netscriptInstance);
                }
                catch (Exception ex)
                {
                    // Any failure after a successful load is reported as
                    // AssemblyInitializationError.
                    string message = string.Format(ValidationMessages.AssemblyInitFail,
                        validationAssemblyName, ex.StackTrace);
                    KFSValidationException vEx = new KFSValidationException(message, ex);
                    vEx.Data.Add("ErrorCode", ValidationException.AssemblyInitializationError);
                    throw vEx;
                }
            }
            // Runs for both new and reused instances. A reused instance keeps its document and
            // script state; only user, locale and use time change. UseTime is refreshed only here,
            // so idle time counts from the last Init, not from the last validation call.
            KFSDocument kfsd = (KFSDocument)netscriptInstance.GetDocument();
            kfsd.CurrentUser = userName;
            kfsd.CurrentLocale = locale;
            netscriptInstance.UseTime = DateTime.Now;
        }

        /// <summary>
        /// Shares the lock with Init, so the table read cannot overlap a write. It does not run
        /// expiry and does not refresh UseTime.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private KFSNetScript GetNetscriptInstance(string validationAssemblyName, string sessionID)
        {
            String strKey = createInstanceKey(validationAssemblyName, sessionID);

            KFSNetScript netscriptInstance = (KFSNetScript)netscriptInstances[strKey];
            CheckNetscriptInstance(netscriptInstance, validationAssemblyName, sessionID);
            return netscriptInstance;
        }

        ////Safeguard againt unexpected invocations of user interface
        [System.Security.Permissions.UIPermission(System.Security.Permissions.SecurityAction.Deny,
            Window = System.Security.Permissions.UIPermissionWindow.AllWindows)]
        public IList<IKFSFieldValidationInfo> GetFieldsToValidate(IKFSFormValidationContext validationContext,
            string validationAssemblyName, string sessionID)
        {
            // A missing instance throws InstanceNotInitialized straight to the caller.
            KFSNetScript netscriptInstance = GetNetscriptInstance(validationAssemblyName, sessionID);
            // Syncing also clears every dirty flag. That does not matter here, because the info
            // list below covers all fields, dirty or not.
            SynchIndexFields(validationContext.IndexFields, netscriptInstance);

            bool bSkipPostProcessing = false;
            netscriptInstance.TriggerDocumentPreProcessing(false, ref bSkipPostProcessing);

            // Built after pre-processing, so it reflects any values or flags the script set during
            // that event.
            List<IKFSFieldValidationInfo> fieldNames = GenerateFieldValidationInfos(netscriptInstance);

            return fieldNames;
        }


        [System.Security.Permissions.UIPermission(System.Security.Permissions.SecurityAction.Deny,
            Window = System.Security.Permissions.UIPermissionWindow.AllWindows)]
        public IList<IKFSFieldValidationResult> ValidateField(IKFSFieldValidationInput input,
            string validationAssemblyName, string sessionID)
        {
            // The lookup sits outside the try, so a missing instance propagates as an exception
            // instead of becoming a field result.
            KFSNetScript netscriptInstance = GetNetscriptInstance(validationAssemblyName, sessionID);

            IList<IKFSFieldValidationResult> validationResult; 

            // Read before the try so that the catch block can still mark and report this field.
            string indexFieldName = input.CurrentIndexFieldName;
            try
            {
                string errMsg = "";
                string newFieldName="";

                // Syncing is inside the try, so a failure while copying values also turns into an
                // error result for the current field.
                SynchIndexFields(input.IndexFields, netscriptInstance);
                //trigger event
                bool validationSuccess = netscriptInstance.TriggerFieldPostProcessing(indexFieldName,
                    input.GetCurrentIndexField().Value,
                    ref errMsg, ref newFieldName);

                // The script can name a different field through newFieldName. An empty result
                // means it stays on the current field. Example: validating "Amount" with
                // newFieldName left empty marks and reports "Amount".
                if (newFieldName.Equals(""))
                {
                    newFieldName = indexFieldName;
                }
                // Forces the active field into the results even if its value did not change. Only
                // dirty fields are returned.
                MarkIndexFieldDirty(netscriptInstance, newFieldName, true);

                validationResult = GenerateFieldValidationResults(validationSuccess, newFieldName, errMsg, netscriptInstance);
            }
            catch (Exception ex)
            {
                // Only the message is logged. The caller gets the generic unhandled-field text on
                // the current field.
                logger.Error(ex.Message);
                // The failing field is reported even though the script stopped before it was marked.
                MarkIndexFieldDirty(netscriptInstance, indexFieldName, true);
                validationResult = GenerateFieldValidationResults(false, indexFieldName, ValidationMessages.UnhandledExceptionField, netscriptInstance);
            }
            return validationResult;
        }


        [System.Security.Permissions.UIPermission(System.Security.Permissions.SecurityAction.Deny,
            Window = System.Security.Permissions.UIPermissionWindow.AllWindows)]
        public IList<IKFSFormValidationResult> ValidateForm(IKFSFormValidationInput input,
            string validationAssemblyName, string sessionID)
        {
            // The lookup and the sync are outside the try, so their exceptions reach the caller
            // instead of a form result.
            KFSNetScript netscriptInstance = GetNetscriptInstance(validationAssemblyName, sessionID);

            SynchIndexFields(input.IndexFields, netscriptInstance);

            try
            {
                netscriptInstance.TriggerDocumentPostProcessing(false);
                // String.Empty matches no field unless a field's name is empty, so every field is
                // reported as valid.
                return GenerateFormValidationResults(netscriptInstance, String.Empty, String.Empty);
            }
            catch (ValidationErrorException ex)
            {
                // The error goes on the field the script names; if none is named, it goes on the
                // last field in list order.
                if (ex.ActiveField != null)
                {
                    return GenerateFormValidationResults(netscriptInstance, ex.ActiveField.Name, ex.Message);
                }
                else
                {
                    return GenerateFormValidationResults(netscriptInstance, getLastFieldName(netscriptInstance), ex.Message);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                // Any other exception is logged and reported on the last field with the generic
                // form message.
                return GenerateFormValidationResults(netscriptInstance, getLastFieldName(netscriptInstance), ValidationMessages.UnhandledExceptionForm);
            }
        }

        #region Factories
        /// <summary>
        /// Each factory returns a new concrete object behind the interface the client works with.
        /// </summary>
        public IKFSFieldValidationInput CreateFieldValidationInput()
        {
            return new KFSFieldValidationInput();
        }

        public IKFSFormValidationInput CreateFormValidationInput()
        {
            return new KFSFormValidationInput();
        }

        public IKFSFormValidationContext CreateFormValidationContext()
        {
            return new KFSFormValidationContext();
        }

        public IKFSIndexField CreateIndexField()
        {
            return new KFSIndexField();
        }

        #endregion

        #region private methods

        // generates FieldValidationResults from the dirty index fields of the document
        private List<IKFSFieldValidationResult> GenerateFieldValidationResults(bool validationSuccess,
            string activeIndexFieldName,
            string errorMsg, KFSNetScript netscriptInstance)
        {
            // Only dirty fields are reported. The failed active field gets errorMsg; every other
            // reported field uses its own Valid flag. Example: fields A, B and C, with A active
            // and failed, C changed by the script and B untouched. The result is A as invalid with
            // errorMsg and C with C.Valid; B is left out.
            List<IKFSFieldValidationResult> result = new List<IKFSFieldValidationResult>();

            KFSIndexFields indexFields = (KFSIndexFields)netscriptInstance.GetDocument().IndexFields;
            List<KFSValidation.KFSIndexField> fieldList = indexFields.GetKFSIndexFieldList();

            foreach (KFSValidation.KFSIndexField indexField in fieldList)
            {
                if (indexField.IsDirty) //add dirty fields only. We ignore fields with same value, we also ignore untouched fields.
                {
                    KFSFieldValidationResult fieldResult = new KFSFieldValidationResult();
                    // The name match is String.Equals, which is ordinal and case-sensitive.
                    if (activeIndexFieldName.Equals(indexField.Name) && !validationSuccess)
                    {
                        fieldResult.IsValid = false;
                        fieldResult.ErrorDescription = errorMsg;
                    }
                    else
                    {
                        fieldResult.IsValid = indexField.Valid;
                        fieldResult.ErrorDescription = "";
                    }
                    fieldResult.IndexFieldName = indexField.Name;
                    fieldResult.IndexFieldValue = indexField.get_Value();
                    fieldResult.IsReadOnly = indexField.ReadOnly;
                    fieldResult.IsSelectOnly = indexField.SelectOnly;
                    fieldResult.PossibleIndexFieldValues=indexField.SuggestedValuesList;

                    result.Add(fieldResult);
                    indexField.IsDirty = false; //ensure to pass only dirty fields for exactly one round.
                }
            }
            return result;
        }

        //To indicate an error, one field will be marked as invalid
        private List<IKFSFormValidationResult> GenerateFormValidationResults(KFSNetScript netscriptInstance, string fieldName, string errorMessage)
        {
            // Returns one result for every field, dirty or not. The validity and message passed to
            // the constructor are then overwritten: only the field named fieldName is invalid, and
            // all others are forced to valid with an empty description. Example: fields A and B
            // with fieldName "B" gives A valid and B invalid with errorMessage, even if A's own
            // Valid is false.
            List<IKFSFormValidationResult> result = new List<IKFSFormValidationResult>();

            KFSIndexFields indexFields = (KFSIndexFields)netscriptInstance.GetDocument().IndexFields;
            List<KFSValidation.KFSIndexField> fieldList = indexFields.GetKFSIndexFieldList();

            foreach (KFSValidation.KFSIndexField indexField in fieldList)
            {
                KFSFormValidationResult fieldResult = new KFSFormValidationResult(
                    indexField.ValidationMessage,
                    indexField.Valid,
                    indexField.Name,
                    indexField.get_Value());
                
                //IndexField is invalid.
                if (fieldName.Equals(fieldResult.IndexFieldName))
                {
                    fieldResult.IsValid = false;
                    fieldResult.ErrorDescription = errorMessage;
                    result.Add(fieldResult);
                }
                else
                {
                    fieldResult.IsValid = true;
                    fieldResult.ErrorDescription = string.Empty;
                    result.Add(fieldResult);
                }

            }
            return result;
        }

        /// <summary>
        /// Returns one info for every field, with name, value, the read-only, Validate and
        /// select-only flags, and each suggested value copied one at a time.
        /// </summary>
        private List<IKFSFieldValidationInfo> GenerateFieldValidationInfos(KFSNetScript netscriptInstance)
        {
            List<IKFSFieldValidationInfo> result = new List<IKFSFieldValidationInfo>();

            KFSIndexFields indexFields = (KFSIndexFields)netscriptInstance.GetDocument().IndexFields;
            List<KFSValidation.KFSIndexField> fieldList = indexFields.GetKFSIndexFieldList();

            foreach (KFSValidation.KFSIndexField indexField in fieldList)
            {
                KFSFieldValidationInfo fieldResult = new KFSFieldValidationInfo(indexField.Name,
                    indexField.get_Value(), indexField.ReadOnly, indexField.Validate, indexField.SelectOnly);
                foreach (string value in indexField.SuggestedValuesList)
                {
                    fieldResult.AddSuggestedValue(value);
                }
                result.Add(fieldResult);
            }
            return result;
        }

        // copies the client's values into the script document's fields of the same name (other
        // names are ignored), then clears every dirty flag, so a round's results hold only the
        // changes the script makes in that round.
        private void SynchIndexFields(List<IKFSIndexField> indexFields, KFSNetScript netscriptInstance)
        {
            KFSIndexFields scriptFields = (KFSIndexFields)netscriptInstance.GetDocument().IndexFields;
            foreach (IKFSIndexField indexField in indexFields)
            {
                KFSValidation.KFSIndexField scriptField = (KFSValidation.KFSIndexField)scriptFields[indexField.Name];
                if (scriptField != null)
                {
                    string value = indexField.Value;
                    scriptField.set_Value(ref value);
                }
            }
            foreach (KFSValidation.KFSIndexField scriptField in scriptFields.GetKFSIndexFieldList())
            {
                scriptField.IsDirty = false;
            }
        }

        private void MarkIndexFieldDirty(KFSNetScript netscriptInstance, string name, bool isDirty)
        {
            if (netscriptInstance.GetDocument().IndexFields[name] != null) //document scripting does not allow for new fields, only CF_ allowed to be changed in active scripting
            {
                KFSValidation.KFSIndexField field = (KFSValidation.KFSIndexField)netscriptInstance.GetDocument().IndexFields[name];
                field.IsDirty = isDirty;
            }
        }

        /// <summary>
        /// Concatenates the assembly name, its hash, the session ID and its hash, so each pair of
        /// assembly and session gets its own instance. A null argument throws
        /// NullReferenceException on GetHashCode.
        /// </summary>
        private string createInstanceKey(string validationAssemblyName, string sessionID)
        {
            return validationAssemblyName + validationAssemblyName.GetHashCode() +
                                    sessionID + sessionID.GetHashCode(); 
        }

        /// <summary>
        /// Does nothing until the interval has passed since the last scan, then removes every
        /// instance idle longer than the interval.
        /// </summary>
        private void releaseExpiredInstances()
        {
            if (DateTime.Now - lastExpirationCheck > instanceExpirationInterval)
            {
                // The keys are copied first because removing entries from a Hashtable while
                // enumerating its Keys would invalidate the enumerator.
                string[] allKeys = new String[netscriptInstances.Keys.Count];
                netscriptInstances.Keys.CopyTo(allKeys, 0);
                foreach (string key in allKeys)
                {
                    KFSNetScript instance = (KFSNetScript)(netscriptInstances[key]);
                    // Each instance is measured against its own UseTime, which only Init
                    // refreshes.
                    if (DateTime.Now - instance.UseTime > instanceExpirationInterval)
                    {
                        netscriptInstances.Remove(key);
                    }
                }
                // The timestamp is updated only when a scan actually ran.
                lastExpirationCheck = DateTime.Now;
            }
        }

        /// <summary>
        /// A null instance means Init was never called for this pair, or its entry has expired and
        /// been removed. Both cases throw with the InstanceNotInitialized code.
        /// </summary>
        private void CheckNetscriptInstance(KFSNetScript netscriptInstance, 
            string validationAssemblyName, string sessionID)
        {
            if (netscriptInstance == null)
            {
                string message =string.Format(ValidationMessages.InstanceNotFound,
                    validationAssemblyName, sessionID);
                KFSValidationException vEx = new KFSValidationException(message);
                vEx.Data.Add("ErrorCode", ValidationException.InstanceNotInitialized);
                throw vEx;
            }
        }

        /// <summary>
        /// Returns the name of the last field in list order, or an empty string when the list is
        /// empty. The empty string then matches no field in GenerateFormValidationResults.
        /// </summary>
        private string getLastFieldName(KFSNetScript netscriptInstance)
        {
            KFSIndexFields indexFields = (KFSIndexFields)netscriptInstance.GetDocument().IndexFields;
            List<KFSValidation.KFSIndexField> fieldList = indexFields.GetKFSIndexFieldList();
            if (fieldList.Count == 0)
            {
                return "";
            }
            else
            {
                return fieldList[fieldList.Count - 1].Name;
            }
        }
        #endregion
    }
}
