using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Security.Principal;
using Galtarix.IKFSLib.Security;
using Galtarix.VelmeNix.Logger;
using KCACPublishedMetadata = Galtarix.Share.ACPublishedMetadata;
using KCShareAscentCaptureData = Galtarix.Share.AscentCaptureData;

namespace Galtarix.VelmeNix.Security
{
    /// <summary>
    /// Utility routines for security objects.
    /// </summary>
    class SecurityHelper
    {
        #region Private/Protected member variables

        private static readonly KFSLogger Logger = KFSLogManager.GetLogger(typeof(SecurityHelper));
        
        //  The user ID for the system administrator.
        private const string AdministratorUserID = "admin";

        //  The property names for known Local and Active Directory properties.
        internal const string LocalPropertyFullName = "FullName";
        internal const string LocalPropertyUserName = "Name";
        internal const string LocalPropertyDescription = "Description";

        internal const string ADPropertyFullName = "CN";
        internal const string ADPropertyUserName = "sAMAccountName";
        internal const string ADPropertyDescription = "Description";
        internal const string LDAPPropertySID = "objectSid";

        #endregion

        /// <summary>
        /// Create a new instance of a KFSUser.
        /// </summary>
        /// <param name="queryResult">The AD query results.</param>
        /// <returns>The new KFSUser instance</returns>
        internal static KFSUser CreateKFSUser(ADQueryResult queryResult)
        {
            // Populate a KFSUser object based on the results from an AD search
            string objectID = queryResult.ObjectID;
            string fullName = queryResult.CommonName;
            string description = queryResult.Description;
            string userName = queryResult.UserName;
            string objectSID = queryResult.ObjectSID;
            string domain = queryResult.Domain;

            KFSUser kfsUser = new KFSUser(objectID, userName, fullName, description);
            kfsUser.Domain = domain;
            kfsUser.SID = objectSID;
            kfsUser.IsLinked = true;
            kfsUser.IsLocal = queryResult.IsLocal;

            return kfsUser;
        }

        /// <summary>
        /// Create a collection of KFS Security objects based on the KCSecurityObjects metadata.
        /// </summary>
        /// <param name="kcUser">The user object retrieved via metadata.</param>
        /// <returns>A IKFSSecurityObject representing the user specified.</returns>
        internal static IKFSSecurityObject CreateKFSUser(KCShareAscentCaptureData.User kcUser)
        {
            // Goes through the bulk path so that a single user is resolved exactly as a batch
            // would be, directory lookup and filtering included.
            IList<IKFSSecurityObject> kfsUsers = CreateKFSUsers(new KCShareAscentCaptureData.User[] { kcUser });

            if (kfsUsers.Count > 0)
            {
                return kfsUsers[0];
            }

            // An empty result means the user was dropped, either because it was a deleted local
            // account or because it had no resolvable object ID.
            Logger.ErrorFormat("Unable to create user {0}", kcUser.UserID);
            return null;
        }

        /// <summary>
        /// Create a collection of KFS Security objects based on the KCSecurityObjects metadata.
        /// </summary>
        /// <param name="kcUsers">The user objects retrieved via metadata.</param>
        /// <returns>A collection of IKFSSecurityObject representing the set of users specified.</returns>
        internal static IList<IKFSSecurityObject> CreateKFSUsers(KCShareAscentCaptureData.User[] kcUsers)
        {
            // SIDs for linked domain users are gathered here and resolved together after the loop
            // instead of querying the directory once per user.
            ADBulkQueryHelper bulkQueryHelper = new ADBulkQueryHelper(ADQuerySidHandler.Instance);
            Dictionary<string, KFSSecurityObject> kfsObjectMap = new Dictionary<string, KFSSecurityObject>();
            IList<IKFSSecurityObject> kfsObjects = new List<IKFSSecurityObject>();

            foreach (KCShareAscentCaptureData.User kcUser in kcUsers)
            {
                bool isLinked = IsLinked(kcUser);
                bool isLocal = IsLocal(kcUser);

                string objectID = string.Empty;
                string objectSID = string.Empty;

                string userName = kcUser.Name;
                string userID = kcUser.UserID;
                string description = kcUser.Description;

                // Users without a display name fall back to their user ID as the name.
                if (string.IsNullOrEmpty(userName))
                {
                    userName = kcUser.UserID;
                }

                // Load the object up
                if (isLocal)
                {
                    // We only need to pull down two values since the local system will actually tell
                    // us about members of the group, and the name portion of the ObjectID is equivalent to
                    // the UserID
                    RetrieveLocalObject(kcUser.DomainID, kcUser.UserID, out objectID, out objectSID);
                    // RetrieveLocalObject sets a null SID only when the local account no longer
                    // exists, so the user is skipped and never added.
                    if (objectSID == null)
                    {
                        // Local object that no longer exists, drop it
                        continue;
                    }
                }
                else if (isLinked)
                {
                    // Converts the stored SID to the plain upper case form so it can serve as a
                    // key that matches the results of the directory query.
                    objectSID = StripKCSID(kcUser.SID, kcUser.DomainID);
                    bulkQueryHelper.AddSid(kcUser.DomainID, objectSID);
                }
                else
                {
                    // Internal users have no directory object, so their user ID doubles as the
                    // object ID and keeps them from being removed later.
                    objectID = kcUser.UserID;
                }

                KFSUser kfsUser = new KFSUser(objectID, userID, userName, description);
                kfsUser.IsLocal = isLocal;
                kfsUser.IsLinked = isLinked;
                kfsUser.IsAdmin = MetadataManager.Metadata.IsUserAdmin(kcUser.ProfilePrimaryKey);
                kfsUser.IsAdminUtil = MetadataManager.Metadata.IsUserAdminUtil(kcUser.ProfilePrimaryKey);
                kfsUser.Domain = kcUser.DomainID;
                // Int32.Parse throws if the profile key is not a number, which aborts the whole
                // batch.
                kfsUser.ProfileID = Int32.Parse(kcUser.ProfilePrimaryKey);
                kfsUser.SID = objectSID;

                kfsObjects.Add(kfsUser);
                // Only objects with a SID go into the map; a duplicate SID replaces the earlier
                // entry, so only the last object with that SID gets its ID updated.
                if (!string.IsNullOrEmpty(objectSID))
                {
                    kfsObjectMap[objectSID] = kfsUser;
                }
            }

            // Update all objects we found with the correct ids.
            UpdateObjectIDs(bulkQueryHelper, kfsObjectMap);

            // Remove objects we couldn't resolve
            kfsObjects = RemoveMissingObjectIDs(kfsObjects);

            return kfsObjects;
        }

        /// <summary>
        /// Create a new instance of IKFSSecurityObject from the specified KCSecurityObject.
        /// </summary>
        /// <param name="kcGroup">The group object.</param>
        /// <returns>the KFSGroup instance.</returns>
        internal static IKFSSecurityObject CreateKFSGroup(KCShareAscentCaptureData.Group kcGroup)
        {
            IList<IKFSSecurityObject> kfsGroups = CreateKFSGroups(new KCShareAscentCaptureData.Group[] { kcGroup });
            
            if (kfsGroups.Count > 0)
            {
                return kfsGroups[0];
            }

            Logger.ErrorFormat("Unable to create group {0}", kcGroup.Name);
            return null;
        }

        /// <summary>
        /// Create a collection of KFS Security objects based on the KCSecurityObjects metadata.
        /// </summary>
        /// <param name="kcGroups">The group objects retrieved via metadata.</param>
        /// <returns>A collection of IKFSSecurityObject representing the set of groups specified.</returns>
        internal static IList<IKFSSecurityObject> CreateKFSGroups(KCShareAscentCaptureData.Group[] kcGroups)
        {
            // Same resolution pipeline as CreateKFSUsers, but applied to groups.
            ADBulkQueryHelper bulkQueryHelper = new ADBulkQueryHelper(ADQuerySidHandler.Instance);
            Dictionary<string, KFSSecurityObject> kfsObjectMap = new Dictionary<string, KFSSecurityObject>();
            IList<IKFSSecurityObject> kfsObjects = new List<IKFSSecurityObject>();

            foreach (KCShareAscentCaptureData.Group kcGroup in kcGroups)
            {
                bool isLinked = IsLinked(kcGroup);
                bool isLocal = IsLocal(kcGroup);
                string objectID = string.Empty;
                string objectSID = string.Empty;
                string name = kcGroup.Name;
                string description = kcGroup.Description;

                // Load the object up
                if (isLinked || kcGroup.ProfilePrimaryKey != KFSSecurityManager.NoneGroupProfileID)
                {
                    if (isLocal)
                    {
                        // We only need to pull down two values since the local system will actually tell
                        // us about members of the group
                        RetrieveLocalObject(kcGroup.DomainID, kcGroup.Name, out objectID, out objectSID);
                        if (objectSID == null)
                        {
                            // Local object that no longer exists, ignore it.
                            continue;
                        }
                    }
                    else if (isLinked)
                    {
                        objectSID = StripKCSID(kcGroup.SID, kcGroup.DomainID);
                        bulkQueryHelper.AddSid(kcGroup.DomainID, objectSID);
                    }
                    else
                    {
                        // Internal groups use their name as the object ID.
                        objectID = kcGroup.Name;
                    }

                    KFSGroup kfsGroup = new KFSGroup(objectID, name, description);
                    kfsGroup.IsLocal = isLocal;
                    kfsGroup.IsLinked = isLinked;
                    kfsGroup.IsAdmin = MetadataManager.Metadata.IsGroupAdmin(kcGroup.ProfilePrimaryKey);
                    kfsGroup.IsAdminUtil = MetadataManager.Metadata.IsGroupAdminUtil(kcGroup.ProfilePrimaryKey);
                    kfsGroup.Domain = kcGroup.DomainID;
                    kfsGroup.ProfileID = Int32.Parse(kcGroup.ProfilePrimaryKey);
                    kfsGroup.SID = objectSID;

                    kfsObjects.Add(kfsGroup);
                    if (!string.IsNullOrEmpty(objectSID))
                    {
                        kfsObjectMap[objectSID] = kfsGroup;
                    }
                }
            }

            // Update all objects we found with the correct ids.
            UpdateObjectIDs(bulkQueryHelper, kfsObjectMap);

            // Remove objects we couldn't resolve
            kfsObjects = RemoveMissingObjectIDs(kfsObjects);

            return kfsObjects;
        }

        /// <summary>
        /// Update each object in the KFSObjectMap with the objectIDs found in the bulkQueryHelper.
        /// </summary>
        /// <param name="bulkQueryHelper">the AD Query helper executed against ad with all the SIDs.</param>
        /// <param name="kfsObjectMap">A collection of KFSObjects that with ObjectIDs that potentially needed to be updated.</param>
        private static void UpdateObjectIDs(ADBulkQueryHelper bulkQueryHelper, IDictionary<string, KFSSecurityObject> kfsObjectMap)
        {
            // Each helper holds the results of one batch query, keyed by SID.
            foreach (ADQueryHelper queryHelper in bulkQueryHelper)
            {
                IDictionary<string, ADQueryResult> objectIDs = queryHelper.ObjectIDs;
                foreach (KeyValuePair<string, ADQueryResult> pair in objectIDs)
                {
                    string sid = pair.Key;
                    string objectID = pair.Value.ObjectID;

                    KFSSecurityObject kfsObject;
                    if (kfsObjectMap.TryGetValue(sid, out kfsObject))
                    {
                        kfsObject.ObjectID = objectID;
                    }
                }
            }
        }

        /// <summary>
        /// Helper function that removes objects who do not have objectIDs.
        /// </summary>
        /// <param name="kfsObjects">The collection of objects to filter</param>
        private static IList<IKFSSecurityObject> RemoveMissingObjectIDs(IList<IKFSSecurityObject> kfsObjects)
        {
            IList<IKFSSecurityObject> kfsObjectsWithIDs = new List<IKFSSecurityObject>();
            // The cast assumes every item in the list is a KFSSecurityObject, which holds for the
            // lists built in this class.
            foreach (KFSSecurityObject kfsObject in kfsObjects)
            {
                // We couldn't resolve an objectID for this linked object, drop it. :(
                if (!string.IsNullOrEmpty(kfsObject.ObjectID))
                {
                    kfsObjectsWithIDs.Add(kfsObject);
                }
                else
                {
                    Logger.WarnFormat("Unable to determine objectID for SID {0} on domain {1}", kfsObject.SID, kfsObject.Domain);
                }
            }

            return kfsObjectsWithIDs;
        }

        /// <summary>
        /// Sets a null SID when the account is missing (COM error 0x800708AC); any other COM error
        /// is thrown on to the caller.
        /// </summary>
        internal static void RetrieveLocalObject(string domain, string name, out string objectID, out string objectSID)
        {
            //  Build the object then get the SID
            objectID = string.Format("WinNT://{0}/{1}", domain, name);
            try
            {
                using (DirectoryEntry directoryEntry = new DirectoryEntry(objectID))
                {
                    objectSID = SecurityHelper.ExtractSid(directoryEntry);
                }
            }
            catch (System.Runtime.InteropServices.COMException comException)
            {
                // Rethrowing with "throw comException" resets the stack trace.
                if (comException.ErrorCode != unchecked((int)0x800708AC)) // Malformed SID on domain, cleanup.
                {
                    throw comException;
                }
                else
                {
                    objectSID = null;
                }
            }
        }

        /// <summary>
        /// Return whether the specified kCUser is a local object.
        /// </summary>
        /// <param name="kcUser">The User object retrieved via the metadata.</param>
        /// <returns>true if this user is a local object</returns>
        internal static bool IsLocal(KCShareAscentCaptureData.User kcUser)
        {
            bool local = false;
            
            if (IsLinked(kcUser))
            {
                local = IsLocal(kcUser.SID, kcUser.DomainID);
            }

            return local;
        }

        /// <summary>
        /// Return whether the specified kcGroup is a local object.
        /// </summary>
        /// <param name="kcGroup">The group object retrieved via the metadata.</param>
        /// <returns>true if this user is a local object</returns>
        internal static bool IsLocal(KCShareAscentCaptureData.Group kcGroup)
        {
            bool local = false;

            if (IsLinked(kcGroup))
            {
                local = IsLocal(kcGroup.SID, kcGroup.DomainID);
            }

            return local;
        }

        /// <summary>
        /// A SID is treated as local when it is prefixed with "domain\"; for example, "HOST\..."
        /// with domain "HOST".
        /// </summary>
        private static bool IsLocal(string sid, string domain)
        {
            string userDomain = domain + "\\";

            // The StartsWith call uses the current culture and is case-sensitive.
            bool local = sid.StartsWith(userDomain);

            return local;
        }

        internal static bool IsLocal(KCShareAscentCaptureData.Domain domain)
        {
            return domain != null && IsLinked(domain.Local);
        }

        internal static bool IsLinked(KCShareAscentCaptureData.User kcUser)
        {
            return IsLinked(kcUser.Linked);
        }

        internal static bool IsLinked(KCShareAscentCaptureData.Group kcGroup)
        {
            return IsLinked(kcGroup.Linked);
        }

        /// <summary>
        /// Linked status is stored as the string "1"; any other value, null included, counts as not
        /// linked.
        /// </summary>
        private static bool IsLinked(string linked)
        {
            return linked == "1";
        }

        private static string StripKCSID(string kcSID, string domain)
        {
            string assembledSID = kcSID.Substring("(WinNT://".Length + domain.Length + ") ".Length);

            //  AC always stores a lower case string, convert it to a standard one.
            return assembledSID.ToUpper();
        }

        /// <summary>
        /// Extract the SID from the supplied UserEntry
        /// </summary>
        /// <param name="directoryEntry">The DirectoryEntry returned from a LDAP query.</param>
        /// <returns>The SID of the specified DirectoryEntry</returns>
        internal static string ExtractSid(DirectoryEntry directoryEntry)
        {
            byte[] directoryObject = directoryEntry.Properties[LDAPPropertySID].Value as byte[];
            string objectSid = ConvertByteToStringSid(directoryObject);

            return objectSid;
        }

        /// <summary>
        /// Extract the SID from the supplied DirectorySearch.
        /// </summary>
        /// <param name="directoryResult">The result from a DirectorySearch.</param>
        /// <returns>The SID of the specified DirectoryResult</returns>
        internal static string ExtractSid(SearchResult directoryResult)
        {
            // Indexing [0] throws when the search result has no objectSid value.
            byte[] directoryObject = directoryResult.Properties[LDAPPropertySID][0] as byte[];
            string objectSid = ConvertByteToStringSid(directoryObject);

            return objectSid;
        }

        internal static string RetrieveSimpleActiveDirectoryStringProperty(DirectoryEntry directoryEntry, string propertyName, string defaultValue)
        {
            if(directoryEntry == null || !directoryEntry.Properties.Contains(propertyName))
            {
                return defaultValue;
            }

            object value = directoryEntry.Properties[propertyName].Value;
            // Returns only the first value when the property holds several values.
            return value.ToString();
        }

        internal static string RetrieveSimpleActiveDirectoryStringProperty(SearchResult directoryEntry, string propertyName, string defaultValue)
        {
            if(directoryEntry == null || !directoryEntry.Properties.Contains(propertyName))
            {
                return defaultValue;
            }

            object value = directoryEntry.Properties[propertyName][0];
            return value.ToString();
        }
        #region Windows SID helpers

        internal static string ConvertByteToStringSid(byte[] sidBytes)
        {
            // Throws when sidBytes is null, so an entry without objectSid fails at this point.
            SecurityIdentifier sid = new SecurityIdentifier(sidBytes, 0);
            return sid.Value;
        }

        internal static string GetCurrentSID()
        {
            SecurityIdentifier sid = WindowsIdentity.GetCurrent().User;
            string stringSid = sid.Value;
            return stringSid;
        }
     
        internal static string GetCurrentUserDomain()
        {
            string domain = WindowsIdentity.GetCurrent().Name;
            int domainIndex = domain.IndexOf('\\');
            if (domainIndex >= 0)
            {
                domain = domain.Substring(0, domainIndex);
            }

            return domain;
        }

        #endregion

        #region Metadata helpers

        /// <summary>
        /// Search the KC Metadata for the best match for the specified domain.
        /// </summary>
        /// <param name="domainName">the domain to search on.</param>
        /// <returns>the domain object or null if not found.</returns>
        internal static KCShareAscentCaptureData.Domain FindDomain(string domainName)
        {
            Logger.DebugFormat("Searching for domain: {0}", domainName);
            KCACPublishedMetadata.IPublishedMetadata metadata = MetadataManager.Metadata;

            foreach (KCShareAscentCaptureData.Domain domain in metadata.GetAllDomains())
            {
                Logger.DebugFormat("Comparing to domain: {0}", domain.Name);
                // Domain ID "0" is the local machine and is never returned by the name search.
                if (domain.DomainID == "0")
                {
                    // Skip Local
                }
                else if (string.Equals(domain.Name, domainName, StringComparison.OrdinalIgnoreCase))
                {
                    Logger.DebugFormat("Found domain!");
                    return domain;
                }
            }

            return null;
        }

        /// <summary>
        /// Query the metadata for a user based on the internal user name. This method only works for internal users.
        /// </summary>
        internal static KCShareAscentCaptureData.User FindInternalUser(string userID)
        {
            KCACPublishedMetadata.IPublishedMetadata metadata = MetadataManager.Metadata;
            KCShareAscentCaptureData.User[] systemUsers = metadata.GetAllUsers();

            foreach (KCShareAscentCaptureData.User systemUser in systemUsers)
            {
                // find the first match for the internal user
                if (systemUser.Linked != "1" && string.Equals(systemUser.UserID, userID, StringComparison.OrdinalIgnoreCase))
                {
                    return systemUser;
                }
            }

            return null;
        }

        /// <summary>
        /// Query the metadata for a group with the specified profile id.
        /// </summary>
        internal static KCShareAscentCaptureData.Group FindGroup(string profileID)
        {
            KCACPublishedMetadata.IPublishedMetadata metadata = MetadataManager.Metadata;
            KCShareAscentCaptureData.Group[] systemGroups = metadata.GetAllGroups();

            foreach (KCShareAscentCaptureData.Group systemGroup in systemGroups)
            {
                if (systemGroup.ProfilePrimaryKey == profileID)
                {
                    return systemGroup;
                }
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Obtain the admin credentials.
        /// </summary>
        /// <param name="userID">The user ID to authenticate.</param>
        /// <param name="password">The password for the specified user.</param>
        internal static void PopulateAdminCredentials(out string userID, out string password)
        {
            // Throws a NullReferenceException if the metadata holds no internal "admin" user.
            KCShareAscentCaptureData.User admin = FindInternalUser(AdministratorUserID);

            userID = admin.UserID;
            password = BatchCatEncryptor.Decrypt(admin.Pwd);
        }
        
        /// <summary>
        /// Creates a KFS user object representing the Administrator.
        /// </summary>
        internal static IKFSSecurityObject Administrator
        {
            get
            {
                KCShareAscentCaptureData.User kcAdmin = FindInternalUser(AdministratorUserID);
                // Returns null, and logs an error, when the admin user cannot be found or created.
                if (kcAdmin == null)
                {
                    Logger.ErrorFormat("Unable to find user {0}", AdministratorUserID);
                    return null;
                }
                IKFSSecurityObject kfsAdmin = CreateKFSUser(kcAdmin);
                return kfsAdmin;
            }
        }
    }
}
