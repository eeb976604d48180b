using System;
using System.Collections.Generic;
using System.Linq;
using Galtarix.IKFSLib;
using Galtarix.IKFSLib.FormTypes;
using Galtarix.IKFSLib.Security;
using System.IO;
using Galtarix.Share.AscentCaptureData;
using System.Diagnostics;
using Galtarix.Share.ACPublishedMetadata;
using Galtarix.ASBU.Configuration;
using Galtarix.VelmeNix.Security;

namespace Galtarix.VelmeNix.FormTypes
{
    /// <summary>
    /// Builds KFS form types from published batch class metadata and filters them by security
    /// profile. Each public retrieval logs a failure and rethrows it wrapped in KFSSchemaException.
    /// </summary>
    public class FormTypeManager : KFSObject, IKFSFormTypeManager
    {
        const string LookupTypeStringName = "GaltarixReservedLookupType";
        const string LookupTypeEmailValue = "EMAILADDRESS";
        const string LookupTypeFaxValue = "FAXNUMBER";

        /// <summary>
        /// Returns the form types of every published batch class, with no permission check. This
        /// includes one "[Loose Pages]" entry per batch class.
        /// </summary>
        public IList<IKFSFormType> RetrieveAllFormTypes()
        {
            IList<IKFSFormType> formTypes;

            try
            {
                IPublishedMetadata publishedMetadata = MetadataManager.Metadata;
                BatchClassItem[] batchClasses = publishedMetadata.GetAllPublishedBatchClasses();
                formTypes = FormatFormTypes(batchClasses);
            }
            catch (Exception e)
            {
                string errorString = "Unable to retrieve all form types.";
                Logger.Error(errorString, e);
                throw new KFSSchemaException(errorString, e);
            }

            return formTypes;
        }

        /// <summary>
        /// Retrieves the list of form types that a user has permission to.
        /// </summary>
        /// <param name="securityObject">The object representing the user, workstation, or other security group.</param>
        /// <returns>A list of form types.</returns>
        public IList<IKFSFormType> RetrieveAccessibleFormTypes(IKFSSecurityObject securityObject)
        {
            // ProfileID is passed as a string because relationship profile keys are compared as
            // strings.
            return RetrieveAccessibleFormTypes(securityObject.ObjectID, securityObject.UserID, securityObject.Name, securityObject.ProfileID.ToString(), securityObject.IsLinked, securityObject.IsLocal);
        }

        /// <summary>
        /// Retrieves the list of form types that a user has permission to.
        /// </summary>
        /// <param name="objectId">The ID of the object that represents the user, workstation, or other security group. This must be an object ID not a user ID.</param>
        /// <param name="userId">The user ID of the user who's permissions to check.</param>
        /// <param name="name">The name of the object.</param>
        /// <param name="profileId">The ID of the profile associated with object.</param>
        /// <param name="isLinked">Determines whether the object was obtained from an LDAP server or not.</param>
        /// <param name="isLocal">Determines whether the object was obtained from an LDAP server or not.</param>
        /// <returns>A list of form types.</returns>
        public IList<IKFSFormType> RetrieveAccessibleFormTypes(string objectId, string userId, string name, string profileId, bool isLinked, bool isLocal)
        {

            try
            {
                IKFSSecurityManager kfsSecurityManager = GetSecurityManager();
                // Get the list of groups this user is a member of.
                IList<IKFSSecurityObject> groupMembership = kfsSecurityManager.RetrieveGroupMembership(objectId, name, profileId, isLinked, isLocal);
                // Build a list of profile ids which are groups the user is a member of
                // plus the user itself since users can be assigned permissions too.
                var profileIds = new List<string>();
                // A profile ID of "0" is not searched, so in that case only the group profiles
                // grant access.
                if (profileId != KFSSecurityManager.NoneGroupProfileID)
                {
                    profileIds.Add(profileId);
                }
                foreach (IKFSSecurityObject securityObject in groupMembership)
                {
                    // A group's ID may repeat one already in the list. That only repeats matching
                    // work, because results are keyed by batch class ID.
                    profileIds.Add(securityObject.ProfileID.ToString());
                }

                // get metadata
                var publishedMetadata = MetadataManager.Metadata;

                // Load all of the batch classes and relationships up front to eliminate
                // making repeated calls back into the web service.
                Relationship[] allRelationships = publishedMetadata.GetAllRelationships(RELATIONSHIP_BatchDefID);
                BatchClassItem[] allBatchClasses = publishedMetadata.GetAllPublishedBatchClasses();
                Dictionary<string, BatchClassItem> bcIDtoBatchClass = new Dictionary<string, BatchClassItem>();
                foreach (BatchClassItem bc in allBatchClasses)
                {
                    // If two batch classes share an ID, the later one replaces the earlier.
                    bcIDtoBatchClass[bc.ID] = bc;
                }

                Dictionary<string, BatchClassItem> idsOfBatchClasses = new Dictionary<string, BatchClassItem>();
                // Loop over each security object
                foreach (string ownerProfileID in profileIds)
                {
                    Logger.DebugFormat("Searching profile {0}", ownerProfileID);
                    // find the matching relationships
                    foreach (Relationship relationship in allRelationships)
                    {
                        Logger.DebugFormat("\tSearching relationship {0} bc {1}", relationship.ProfilePrimaryKey, relationship.RightTablePrimaryKey);
                        BatchClassItem bc;
                        // A relationship that points to a batch class that is not published is
                        // ignored.
                        if (ownerProfileID == relationship.ProfilePrimaryKey 
                            && bcIDtoBatchClass.TryGetValue(relationship.RightTablePrimaryKey, out bc))
                        {
                            Logger.Debug("Match!");
                            // Keyed by batch class ID, so a batch class granted through several
                            // profiles is formatted only once.
                            idsOfBatchClasses[bc.ID] = bc;
                        }
                    }
                }

                // The result is sorted by the key "FormType.BatchClass" using the default string
                // comparer. For example, "Invoice.AP" comes before "Invoice.AR".
                var aggregateFormTypes = new SortedList<string, IKFSFormType>();

                // Now format the list of form types
                var batchClassesArray = new BatchClassItem[idsOfBatchClasses.Count];
                idsOfBatchClasses.Values.CopyTo(batchClassesArray, 0);
                IList<IKFSFormType> formTypes = FormatFormTypes(batchClassesArray);
                foreach (IKFSFormType formType in formTypes)
                {
                    AddToAggregateFormType(aggregateFormTypes, formType);
                }

                // The returned list is the SortedList's values collection, which is read-only.
                // Adding to it throws NotSupportedException.
                return aggregateFormTypes.Values;
            }
            catch (Exception e)
            {
                string errorString = "Unable to retrieve form types.";
                Logger.Error(errorString, e);
                throw new KFSSchemaException(errorString, e);
            }
        }

        /// <summary>
        /// Overrides the security manager. If none is set, one is taken from KFSInterfaceManager on
        /// first use and then cached.
        /// </summary>
        public void SetSecurityManager(IKFSSecurityManager newSecurityManager)
        {
            this.securityManagerImpl = newSecurityManager;
        }

        public IKFSFormType CreateKFSFormType(string batchClassName, string formTypeName)
        {
            return new KFSFormType(batchClassName, formTypeName);
        }

        public IKFSIndexField CreateKFSIndexField(string name, string value, bool isBatchField)
        {
            KFSIndexFieldLocation location = isBatchField ? KFSIndexFieldLocation.Batch : KFSIndexFieldLocation.Document;
            return new KFSIndexField(name, value, location);
        }

        private IKFSSecurityManager GetSecurityManager()
        {
            if (this.securityManagerImpl == null)
            {
                var kfsInterface = KFSInterfaceManager.KFSInterfaceInternal;
                this.securityManagerImpl = kfsInterface.SecurityManager;
            }

            return this.securityManagerImpl;
        }

        /// <summary>
        /// Adds the formType to the aggregateFormTypes, only if it doesn't already exist.
        /// </summary>
        /// <param name="aggregateFormTypes">The list of aggregate of form types.</param>
        /// <param name="formType">The formType to add to the aggregate.</param>
        static void AddToAggregateFormType(IDictionary<string, IKFSFormType> aggregateFormTypes, IKFSFormType formType)
        {
            // On a duplicate key the first form type is kept, and later ones are dropped without
            // notice.
            if (!aggregateFormTypes.ContainsKey(formType.FormTypeName + "." + formType.BatchClassName))
            {
                aggregateFormTypes.Add(formType.FormTypeName + "." + formType.BatchClassName, formType);
            }
        }

        // this doesn't actually handle kfs scripts singularly, it handles all of them, but for the
        // sake of performance, we only want this to be called once, so the name was kept for now.
        static IDictionary<string, Script> ProcessKFSScripts(BatchClassSetup batchClassSetup)
        {
            Script[] scripts = batchClassSetup.Scripts;
            IDictionary<string, Script> kfsDocumentScripts = new Dictionary<string, Script>();
            if (scripts != null)
            {
                foreach (Script script in scripts)
                {
                    // only document scripts and VB Scripts are of interest
                    if (script.Type == "4" && script.Language == "2")
                    {
                        kfsDocumentScripts[script.Name] = script;
                    }
                }
            }


            return kfsDocumentScripts;
        }


        /// <summary>
        /// The lookup value must match exactly, including case. Any other value, or a missing
        /// entry, maps to None.
        /// </summary>
        static FieldLookupType GetLookupType(FieldType fieldType)
        {
            string lookupTypeString = GetLookupTypeString(fieldType);
            if (string.Equals(lookupTypeString, FormTypeManager.LookupTypeEmailValue))
            {
                return FieldLookupType.EmailAddress;
            }
            else if (string.Equals(lookupTypeString, FormTypeManager.LookupTypeFaxValue))
            {
                return FieldLookupType.FaxNumber;
            }
            return FieldLookupType.None;
        }

        /// <summary>
        /// The first storage string whose name matches, ignoring case, wins. Empty is returned when
        /// there is no list or no match.
        /// </summary>
        static string GetLookupTypeString(FieldType fieldType)
        {
            FieldTypeCustomStorageString[] strings = fieldType.FieldTypeCustomStorageStrings;
            if (strings == null)
            {
                return string.Empty;
            }
            foreach (FieldTypeCustomStorageString storageString in strings)
            {
                if (string.Equals(storageString.Name, LookupTypeStringName, StringComparison.OrdinalIgnoreCase))
                {
                    return storageString.Value;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Reformats AC classes into KFS classes.
        /// </summary>
        /// <param name="batchClasses">An array of batch classes to format.</param>
        /// <returns>A list of form types.</returns>
        static IList<IKFSFormType> FormatFormTypes(IEnumerable<BatchClassItem> batchClasses)
        {
            var publishedMetadata = MetadataManager.Metadata;
            IList<IKFSFormType> formTypes = new List<IKFSFormType>();
            // for each batch class
            foreach (BatchClassItem batchClass in batchClasses)
            {
                // Setup is fetched by batch class name, so one metadata call is made per batch
                // class.
                BatchClassSetup batchClassSetup = publishedMetadata.GetPublishedBatchClassSetupByName(batchClass.Name);

                // get all of the document scripts for this batch class (caching them in a map for quicker access)
                IDictionary<string, Script> kfsDocumentScripts = ProcessKFSScripts(batchClassSetup);

                // format the field types
                FieldType[] fieldTypes = batchClassSetup.FieldTypes;
                IDictionary<string, IKFSFieldType> kfsFieldTypes = new Dictionary<string, IKFSFieldType>();
                if (fieldTypes != null)
                {
                    foreach (FieldType fieldType in fieldTypes)
                    {
                        var fieldTypeVar = new KFSFieldType(fieldType.Name, fieldType.SqlType);

                        // Grab any value lists
                        Value[] values = fieldType.Values;
                        if (values != null)
                        {
                            foreach (var value in values)
                            {
                                fieldTypeVar.AddValueChoice(value.Text);
                            }
                        }

                        // Flags in the metadata are strings, and only exactly "1" counts as true.
                        var forceMatch = (fieldType.ForceMatch == "1");
                        fieldTypeVar.ForceMatch = forceMatch;
                        // Convert.ToInt16 returns 0 for null. It throws on non-numeric text and on
                        // values outside -32768..32767, which fails the whole retrieval.
                        fieldTypeVar.Width = Convert.ToInt16(fieldType.Width);
                        fieldTypeVar.Scale = Convert.ToInt16(fieldType.Scale);
                        fieldTypeVar.LookupType = GetLookupType(fieldType);

                        // A duplicate field type name makes Add throw, which surfaces as
                        // KFSSchemaException.
                        kfsFieldTypes.Add(fieldType.Name, fieldTypeVar);
                    }
                }

                // batch fields are defined at the batch class level and shared amongst all of the form types, so we generate them once
                // at the batch class level.
                IList<IKFSIndexField> kfsSharedIndexFields = new List<IKFSIndexField>();
                foreach (BatchClass batchClasssBatchClass in batchClassSetup.BatchClasses)
                {
                    if (batchClasssBatchClass.BatchFieldDefinitions != null)
                    {
                        foreach (BatchFieldDefinition field in batchClasssBatchClass.BatchFieldDefinitions)
                        {
                            bool required = field.Required == "1";
                            bool hidden = field.Hidden == "1";
                            IKFSFieldType fieldType;
                            // An unknown field type name leaves fieldType null, but the index
                            // field is still created.
                            kfsFieldTypes.TryGetValue(field.FieldTypeName, out fieldType);
                            // Batch fields take their default from DefaultValMacro, while document
                            // fields use DefaultValue.
                            var kfsIndexField = new KFSIndexField(field.Name, field.DefaultValMacro, required, hidden, fieldType, KFSIndexFieldLocation.Batch);
                            // The label is only set when the metadata has a non-empty one.
                            // Otherwise KFSIndexField keeps its own default.
                            if (!string.IsNullOrEmpty(field.DisplayLabel))
                            {
                                kfsIndexField.DisplayLabel = field.DisplayLabel;
                            }
                            kfsSharedIndexFields.Add(kfsIndexField);
                        }
                    }
                }
                
                // for each document class
                foreach (DocumentClass docClass in batchClassSetup.DocumentClasses)
                {
                    // format kfs index fields
                    IList<IKFSIndexField> kfsIndexFields = new List<IKFSIndexField>();
                    if (docClass.IndexFieldDefinitions != null)
                    {
                        foreach (IndexFieldDefinition field in docClass.IndexFieldDefinitions)
                        {
                            bool required = field.Required == "1";
                            bool hidden = field.Hidden == "1";
                            string fieldTypeName = field.FieldTypeName;
                            IKFSFieldType fieldType;
                            kfsFieldTypes.TryGetValue(fieldTypeName, out fieldType);
                            var kfsIndexField = new KFSIndexField(field.Name, field.DefaultValue, required, hidden, fieldType, KFSIndexFieldLocation.Document);
                            if (!string.IsNullOrEmpty(field.DisplayLabel))
                            {
                                kfsIndexField.DisplayLabel = field.DisplayLabel;
                            }
                            kfsIndexFields.Add(kfsIndexField);                            
                        }
                    }

                    // This scriptname is used for determining the path to script.
                    
                    string scriptName = docClass.ScriptName;

                    string validationPath = string.Empty;
                    // The path stays empty when the document class names no script or its script
                    // is not among the selected document scripts.
                    if (!string.IsNullOrEmpty(scriptName) && kfsDocumentScripts.ContainsKey(scriptName))
                    {
                        validationPath = GetValidationAssemblyPath(scriptName, kfsDocumentScripts, batchClass);
                    }

                    // for each form type
                    foreach (FormType formType in docClass.FormTypes)
                    {
                        var kfsFormType = new KFSFormType(batchClass.Name, formType.Name);
                        // Batch fields are added before document fields, so every form type lists
                        // the shared batch fields first. The same field instances are shared
                        // across form types.
                        foreach (IKFSIndexField kfsBatchField in kfsSharedIndexFields)
                        {
                            kfsFormType.AddIndexField(kfsBatchField);
                        }

                        foreach (IKFSIndexField kfsIndexField in kfsIndexFields)
                        {
                            kfsFormType.AddIndexField(kfsIndexField);
                        }

                        // All form types of one document class get the same validation path.
                        kfsFormType.ValidationAssemblyPath = validationPath;
                        
                        formTypes.Add(kfsFormType);
                    }
                }

                // Every batch class also has all of the batch fields so  we add them to the Loose Pages form type
                var kfsLoosePagesFormType = new KFSFormType(batchClass.Name, "[Loose Pages]");
                foreach (IKFSIndexField kfsBatchField in kfsSharedIndexFields)
                {
                    kfsLoosePagesFormType.AddIndexField(kfsBatchField);
                }
                // Will remain null so no DLL will be run.
                formTypes.Add(kfsLoosePagesFormType);
            }

            return formTypes;
        }

        // If we find a validation script of the specified name, we'll copy the script locally and return the path to the Script DLL.
        static string GetValidationAssemblyPath(string validationScriptName, IDictionary<string, Script> vbDocumentScripts, BatchClassItem batchClassItem)
        {
            // Put the local path path together
            Script script = vbDocumentScripts[validationScriptName];
            // int.Parse throws on a non-numeric ID. IDs are rendered as 8-digit upper-case hex, so
            // ID 26 becomes "0000001A".
            int scriptID = int.Parse(script.SblScriptID);
            string scriptProfileID = scriptID.ToString("X8");

            // The local folder is <LocalPath>\Scripts\KFS\<script ID hex>.
            string scriptInstallPath = Path.Combine(AscentInfo.LocalPath, "Scripts");
            scriptInstallPath = Path.Combine(scriptInstallPath, "KFS");
            scriptInstallPath = Path.Combine(scriptInstallPath, scriptProfileID);

            // build path of script that we'll copy from 
            int batchClassProfileIDInt = int.Parse(batchClassItem.ID);
            string batchClassProfileID = batchClassProfileIDInt.ToString("X8");
            // The source folder is <ServerPath>\PubTypes\<batch class ID hex>.pub\Scripts\<script
            // ID hex>.
            string serverPubTypeInstallPath = Path.Combine(AscentInfo.ServerPath, "PubTypes");
            serverPubTypeInstallPath = Path.Combine(serverPubTypeInstallPath, batchClassProfileID + ".pub");
            serverPubTypeInstallPath = Path.Combine(serverPubTypeInstallPath, "Scripts");
            serverPubTypeInstallPath = Path.Combine(serverPubTypeInstallPath, scriptProfileID);

            // If the script hasn't been copied locally, it should be because:
            // 1. User deleted the profile from LocalAppData/Galtarix/Ascent Capture/Scripts - there is a script mgt process in Admin now to delete old scripts.
            // 2. User just upgraded their PTM (new scriptTracker.xml was installed)
            // 3. This is a completely new KFS instance/workstation. 
            // 4. Admin replaced the document script..two different scripts would have the same script profile IDs but different script GUIDs
            if (!Directory.Exists(scriptInstallPath))
            {
                CopyDirectory(new DirectoryInfo(serverPubTypeInstallPath), new DirectoryInfo(scriptInstallPath));
            }

            // Now find the script DLL and return its path.
            string validationScriptDLLPath = Path.Combine(scriptInstallPath, scriptProfileID);
            validationScriptDLLPath = Path.Combine(scriptInstallPath, validationScriptName);
            validationScriptDLLPath = Path.Combine(validationScriptDLLPath, "bin");
            // The result is <local folder>\<script name>\bin\<script name>.dll, and the file's
            // existence is not checked.
            validationScriptDLLPath = Path.Combine(validationScriptDLLPath, validationScriptName + ".dll");

            return validationScriptDLLPath;
        }

        private static readonly Logger.KFSLogger Logger = Galtarix.VelmeNix.Logger.KFSLogManager.GetLogger(typeof(FormTypeManager));

        /// <summary>
        /// Copies recursively, creating each destination folder first. Files are copied without
        /// overwrite, so an existing file with the same name makes CopyTo throw IOException.
        /// </summary>
        public static void CopyDirectory(DirectoryInfo source, DirectoryInfo destination)
        {
            if (!destination.Exists)
            {
                destination.Create();
            }

            // Copy all files.
            FileInfo[] files = source.GetFiles();
            foreach (FileInfo file in files)
            {
                file.CopyTo(Path.Combine(destination.FullName, file.Name));
            }

            // Process subdirectories.
            DirectoryInfo[] dirs = source.GetDirectories();
            foreach (DirectoryInfo dir in dirs)
            {
                // Get destination directory.
                string destinationDir = Path.Combine(destination.FullName, dir.Name);

                CopyDirectory(dir, new DirectoryInfo(destinationDir));
            }
        }

        public long GetBatchCatXmlLastUpdateTime()
        {
            // Returned as DateTime ticks, which new DateTime(ticks) turns back into the time.
            return MetadataManager.Manager.GetBatchCatXmlLastUpdateTime().Ticks;
        }

        /// <summary>
        /// Relationship category whose ProfilePrimaryKey and RightTablePrimaryKey are matched
        /// against profile IDs and batch class IDs.
        /// </summary>
        private const string RELATIONSHIP_BatchDefID = "BatchDefID";

        private IKFSSecurityManager securityManagerImpl;
    }
}
