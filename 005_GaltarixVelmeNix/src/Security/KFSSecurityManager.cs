/*
 * Authenticates, resolves and lists users and groups from three sources: the published metadata's
 * users, groups and relationships; machine accounts through the WinNT directory provider; and
 * domain accounts through ADQueryHelper and LDAP entries. Metadata users and groups are the
 * explicit entries. A Windows account with no explicit entry is accepted only when it belongs to
 * an explicit group, and is then built as an implicit user. Public methods delegate to internal or
 * private workers and wrap any non-KFSException in a KFSException. Authentication checks internal
 * users, then Windows logon, and hands the logged-on SID to authorization.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using Galtarix.IKFSLib.Security;
using Galtarix.IKFSLib;
using Galtarix.Share;
using Galtarix.Share.ACPublishedMetadata;
using Galtarix.Share.AscentCaptureData;
using Galtarix.VelmeNix.Logger;
using DirectoryServices=System.DirectoryServices;
using ActiveDirectory=System.DirectoryServices.ActiveDirectory;
using System.Security.Principal;


namespace Galtarix.VelmeNix.Security
{
  public class KFSSecurityManager : KFSObject, IKFSSecurityManager
  {
    /// <summary>
    /// Profile key passed to SecurityHelper.FindGroup to fetch the everyone group that every
    /// membership list receives.
    /// </summary>
    private const String EveryoneGroupProfileID = "2";
    /// <summary>
    /// Profile ID string meaning the object has no metadata profile;
    /// InternalRetrieveGroupMembership skips the explicit relationship scan when it sees it, and
    /// ImplicitUserProfileID reuses the same value.
    /// </summary>
    internal const String NoneGroupProfileID = "0";
    private const String ImplicitUserProfileID = NoneGroupProfileID;

    private static readonly KFSLogger Logger = KFSLogManager.GetLogger(typeof(KFSSecurityManager));

    /// <summary>
    /// Protected constructor, so instances come from derived types.
    /// </summary>
    protected KFSSecurityManager()
    {
    }

    #region Retrieve security objects

    /// <summary>
    /// Copies the internal user sequence into a new list. KFSException passes through unchanged;
    /// any other exception is wrapped in a KFSException that keeps its message and inner exception,
    /// the pattern every public method here follows.
    /// </summary>
    public IList<IKFSSecurityObject> RetrieveExplicitUsers()
    {
      try
      {
				IList<IKFSSecurityObject> result = new List<IKFSSecurityObject>();
        foreach(IKFSSecurityObject obj in InternalRetrieveExplicitUsers())
				{
					result.Add(obj);
				}

        return result;
      }
      catch (KFSException)
      {
        throw;
      }
      catch (Exception e)
      {
        throw new KFSException(e.Message, e);
      }
    }

    /// <summary>
    /// Reads all users from MetadataManager.Metadata and converts them through
    /// SecurityHelper.CreateKFSUsers; resolution and aggregation below call this or its public
    /// wrapper each time they need explicit users.
    /// </summary>
    internal IEnumerable<IKFSSecurityObject> InternalRetrieveExplicitUsers()
    {
      IPublishedMetadata metadata = MetadataManager.Metadata;

      User[] allUsers = metadata.GetAllUsers();

      IList<IKFSSecurityObject> results = SecurityHelper.CreateKFSUsers(allUsers);

      return results;
    }

    public IList<IKFSSecurityObject> RetrieveExplicitGroups()
    {
      try
      {
				IList<IKFSSecurityObject> result = new List<IKFSSecurityObject>();

        foreach(IKFSSecurityObject obj in InternalRetrieveExplicitGroups())
				{
					result.Add(obj);
				}

        return result;
      }
      catch (KFSException)
      {
        throw;
      }
      catch (Exception e)
      {
        throw new KFSException(e.Message, e);
      }
    }

    /// <summary>
    /// Group counterpart of InternalRetrieveExplicitUsers; the IsLocal, IsLinked and SID values of
    /// these groups decide machine versus domain membership checks throughout this class.
    /// </summary>
    internal IEnumerable<IKFSSecurityObject> InternalRetrieveExplicitGroups()
    {
      IPublishedMetadata metadata = MetadataManager.Metadata;
      Group[] allGroups = metadata.GetAllGroups();

      IList<IKFSSecurityObject> results = SecurityHelper.CreateKFSGroups(allGroups);

      return results;
    }
    #endregion

    #region Authentication

    public virtual IKFSSecurityObject Authenticate(string domain, string userID, string password)
    {
      try
      {
        return InternalAuthenticate(domain, userID, password);
      }
      catch (KFSException)
      {
        throw;
      }
      catch (Exception e)
      {
        throw new KFSException(e.Message, e);
      }
    }

    /// <summary>
    /// An empty domain tries internal users first. When an internal user with that ID exists, its
    /// result is final, even a null from a wrong password, so Windows logon is tried only when no
    /// internal user matches or a domain was given.
    /// </summary>
    internal IKFSSecurityObject InternalAuthenticate(string domain, string userID, string password)
    {
      // if domain is null, check internal users
      if (string.IsNullOrEmpty(domain))
      {
        bool userExists;
        IKFSSecurityObject user = AuthenticateInternalUser(userID, password, out userExists);
        if (userExists)
        {
          return user;
        }
      }

      // otherwise, check windows users
      IKFSSecurityObject winUser = AuthenticateWindowsUser(domain, userID, password);
      return winUser;
    }

    /// <summary>
    /// Logs on through KFSUserToken, takes the authenticated account's SID and domain, checks the
    /// requested domain against it, then authorizes the SID. Null means the logon failed, the
    /// domain did not match, or the account has no access.
    /// </summary>
    private IKFSSecurityObject AuthenticateWindowsUser(string domain, string userID, string password)
    {
      Logger.DebugFormat("Attempting to authenticate '{0}'\\'{1}'", domain, userID);

      var sid = string.Empty;
      var userDomain = string.Empty;

      using (var token = new KFSUserToken(domain, userID, password))
      {
        if (token.IsLinked)
        {
          // SID and domain are read inside the using block, while the token is still open and
          // before it is disposed.
          sid = SecurityHelper.GetCurrentSID();
          userDomain = SecurityHelper.GetCurrentUserDomain();
        }
        else
        {
          return null;
        }
      }

      // if domain was specified...check to see if the provided domain matches the authenticated domain
      // need to do because logon api allows local accounts to be authenticated w/ domain prefix
      if (!String.IsNullOrEmpty(domain))
      {
        Logger.DebugFormat("Validating domain: Comparing '{0}' to '{1}'", domain, userDomain);

        // Accepts an exact match or a dotted name under the authenticated domain: requested
        // 'CORP.local' passes for authenticated 'CORP', while 'OTHER' fails and returns null.
        if (!domain.Equals(userDomain, StringComparison.OrdinalIgnoreCase) && !domain.StartsWith(string.Format("{0}{1}", userDomain, "."), StringComparison.OrdinalIgnoreCase))
        {
          return null;
        }
      }
      // The authenticated domain, not the requested one, is passed on.
      var result = Authorize(userDomain, sid);
      return result;
    }
    #endregion

    #region Authorization
    public IKFSSecurityObject Authorize(string domain, string sid)
    {
      try
      {
        return InternalAuthorize(domain, sid);
      }
      catch (KFSException)
      {
        throw;
      }
      catch (Exception e)
      {
        throw new KFSException(e.Message, e);
      }
    }

    /// <summary>
    /// A null or empty SID yields null without any directory lookup.
    /// </summary>
    internal IKFSSecurityObject InternalAuthorize(string domain, string sid)
    {
      if (string.IsNullOrEmpty(sid))
      {
        return null;
      }

      IKFSSecurityObject sec = ResolveExternalUserSid(domain, sid);

      return sec;
    }

    /// <summary>
    /// Looks the user up by ID, encrypts the supplied password with BatchCatEncryptor and compares
    /// it to the stored Pwd with ordinal, case-sensitive equality. userExists reflects the lookup
    /// alone, so a wrong password gives userExists true and a null result.
    /// </summary>
    private IKFSSecurityObject AuthenticateInternalUser(string userID, string password, out bool userExists)
    {
      // retrieve internal user objects
      IPublishedMetadata metadata = MetadataManager.Metadata;

      User user = SecurityHelper.FindInternalUser(userID);
      userExists = user != null;

      if (userExists)
      {
        String pwd = BatchCatEncryptor.Encrypt(password);

        // pwd matched - authenticated
        if (pwd.Equals(user.Pwd))
        {
          IKFSSecurityObject kfs_user = SecurityHelper.CreateKFSUser(user);
          return kfs_user;
        }
      }

      return null;
    }
    #endregion

    #region Resolution
    /// <summary>
    /// With a domain, the name is resolved against that domain. Without one, the order is metadata
    /// user, then an account on this machine, then a domain query with an empty domain name; the
    /// first non-null result wins.
    /// </summary>
    public IKFSSecurityObject ResolveUser(string domain, string username)
    {
      try
      {
        IKFSSecurityObject user;
        if (!string.IsNullOrEmpty(domain))
        {
          Logger.DebugFormat("Attempting to resolve user: {0}\\{1}", domain, username);
          user = ResolveExternalUser(domain, username);
        }
        else
        {
          Logger.DebugFormat("Attempting to resolve internal user: {0}", username);
          user = ResolveInternalUser(username);

          if (user == null)
          {
            user = ResolveLocalUser(Environment.MachineName, username);
          }

          if (user == null)
          {
            user = ResolveLinkedUser(String.Empty, username);
          }
        }

        if (user != null)
        {
          Logger.DebugFormat("Resolved user: {0}", user);
        }

        return user;
      }
      catch (KFSException)
      {
        throw;
      }
      catch (Exception e)
      {
        throw new KFSException(e.Message, e);
      }
    }

    private IKFSSecurityObject ResolveInternalUser(string username)
    {
      User user = SecurityHelper.FindInternalUser(username);

      if (user == null)
      {
        Logger.DebugFormat("Unable to resolve user {0}", username);
        return null;
      }

      IKFSSecurityObject kfs_user = SecurityHelper.CreateKFSUser(user);
      return kfs_user;
    }

    /// <summary>
    /// Returns null when SecurityHelper cannot find the domain; callers still pass that result to
    /// SecurityHelper.IsLocal.
    /// </summary>
    private Domain ResolveDomain(string domain)
    {
      Domain target_domain = SecurityHelper.FindDomain(domain);
      if (target_domain == null)
      {
        Logger.DebugFormat("Unable to resolve domain: {0}, possible AD trust", domain);
      }

      return target_domain;
    }

    /// <summary>
    /// Domains that SecurityHelper.IsLocal judges local are searched by name through the WinNT
    /// provider; all others through an AD query by SAM account name.
    /// </summary>
    private IKFSSecurityObject ResolveExternalUser(string domain, string username)
    {
      Domain target_domain = ResolveDomain(domain);

      IKFSSecurityObject external_user;
      if (SecurityHelper.IsLocal(target_domain))
      {
        external_user = ResolveLocalUser(domain, username);
      }
      else
      {
        external_user = ResolveLinkedUser(domain, username);
      }

      return external_user;
    }

    /// <summary>
    /// SID form of ResolveExternalUser, reached from authorization after a Windows logon.
    /// </summary>
    private IKFSSecurityObject ResolveExternalUserSid(string domain, string sid)
    {
      Domain target_domain = ResolveDomain(domain);

      IKFSSecurityObject external_user;
      if (SecurityHelper.IsLocal(target_domain))
      {
        external_user = ResolveLocalUserSid(domain, sid);
      }
      else
      {
        external_user = ResolveLinkedUserSid(domain, sid);
      }

      return external_user;
    }

    /// <summary>
    /// Resolves a machine account by name. An explicit local user with the same SID wins; otherwise
    /// the account is accepted as implicit only if it belongs to a local explicit group. Null means
    /// no such account or no qualifying membership.
    /// </summary>
    private IKFSSecurityObject ResolveLocalUser(string machine, string username)
    {
      try
      {
        Logger.DebugFormat("Querying machine {0} for user {1}", machine, username);

        string objectId;
        string sid;
        SecurityHelper.RetrieveLocalObject(machine, username, out objectId, out sid);
        // A null SID from RetrieveLocalObject means the account was not found on that machine.
        if (sid == null)
        {
          return null;
        }

        Logger.DebugFormat("Found ID {0} with SID {1}", objectId, sid);

        IKFSSecurityObject explicitUser = ResolveExplicitLocalUserSid(sid);
        if (explicitUser != null)
        {
          return explicitUser;
        }

        IEnumerable<IKFSSecurityObject> explicitGroups = InternalRetrieveExplicitGroups();
        // SIDs of local explicit groups, used as keys. Dictionary.Add throws on a repeated SID,
        // and the catch below turns that into a KFSSecurityException.
        IDictionary<String, String> localSids = new Dictionary<String, String>();
        foreach (IKFSSecurityObject obj in explicitGroups)
        {
          if (obj.IsLocal)
          {
            localSids.Add(obj.SID, obj.SID);
          }
        }

        // Binds to the account through the WinNT path machine/username to read its group list; the
        // entry is disposed on every exit.
        using (var userEntry = new DirectoryServices.DirectoryEntry(string.Format("WinNT://{0}/{1}", machine, username)))
        {
          IKFSSecurityObject implicitUser = ResolveImplicitLocalUser(userEntry, localSids, machine, sid);
          if (implicitUser != null)
          {
            Logger.DebugFormat("Found implicit user!");
          }
          else
          {
            Logger.DebugFormat("No groups found for user!");
          }

          return implicitUser;
        }
      }
      catch (KFSException)
      {
        throw;
      }
      catch (Exception e)
      {
        // Other errors are logged before wrapping, so the log keeps the original exception.
        Logger.Error("Unexpected error resolving local user", e);
        throw new KFSSecurityException("Unexpected error resolving local user", e);
      }
    }

    /// <summary>
    /// SID form of ResolveLocalUser. With no name to bind by, it scans every child of the computer
    /// entry for a user whose SID matches.
    /// </summary>
    private IKFSSecurityObject ResolveLocalUserSid(string machine, string sid)
    {
      try
      {
        IKFSSecurityObject explicitUser = ResolveExplicitLocalUserSid(sid);
        if (explicitUser != null)
        {
          return explicitUser;
        }

        IEnumerable<IKFSSecurityObject> explicitGroups = InternalRetrieveExplicitGroups();
        IDictionary<String, String> localSids = new Dictionary<String, String>();
        foreach (IKFSSecurityObject obj in explicitGroups)
        {
          if (obj.IsLocal)
          {
            localSids.Add(obj.SID, obj.SID);
          }
        }

        // Binds to the machine object itself; its Children include users, groups and other
        // classes, so the schema class is filtered below.
        using (var computer = new DirectoryServices.DirectoryEntry(string.Format("WinNT://{0}, computer", machine)))
        {
          foreach (DirectoryServices.DirectoryEntry child in computer.Children)
          {
            // Each enumerated child is disposed after it is examined, including the one returned
            // from inside the loop.
            using (var childEntry = child)
            {
              if (childEntry.SchemaClassName.Equals("user", StringComparison.OrdinalIgnoreCase))
              {
                string childSid = SecurityHelper.ExtractSid(childEntry).ToUpper();
                if (string.Equals(childSid, sid, StringComparison.OrdinalIgnoreCase))
                {
                  KFSUser implicitUser = ResolveImplicitLocalUser(childEntry, localSids, machine, sid);
                  if (implicitUser != null)
                  {
                    Logger.DebugFormat("Found implicit user!");
                  }
                  else
                  {
                    Logger.DebugFormat("No groups found for user!");
                  }

                  // The first user with a matching SID decides the result, even when the result is
                  // null for lack of group membership.
                  return implicitUser;
                }
              }
            }
          }
        }

        // No user on the machine carries the SID.
        return null;
      }
      catch (KFSException)
      {
        throw;
      }
      catch (Exception e)
      {
        Logger.Error("Unexpected error resolving local user", e);
        throw new KFSSecurityException("Unexpected error resolving local user", e);
      }
    }

    /// <summary>
    /// Linear scan of explicit users for a local one whose SID matches ignoring case; the first
    /// match is returned as stored in metadata.
    /// </summary>
    private IKFSSecurityObject ResolveExplicitLocalUserSid(string sid)
    {
      IList<IKFSSecurityObject> explicitUsers = RetrieveExplicitUsers();

      foreach (IKFSSecurityObject obj in explicitUsers)
      {
        if (obj.IsLocal && string.Equals(obj.SID, sid, StringComparison.OrdinalIgnoreCase))
        {
          Logger.DebugFormat("Found explict user!");
          return obj;
        }
      }

      return null;
    }

		/// <summary>
		/// Invokes the ADSI Groups method on the user entry and walks the groups it belongs to. At
		/// the first group whose upper-cased SID is a key of linkedSids, it builds an implicit
		/// local user from the entry's FullName, Description and Name. The entry path becomes the
		/// ObjectID and the machine passed as domain becomes the Domain. Returns null when no group
		/// matches.
		/// </summary>
		private KFSUser ResolveImplicitLocalUser(DirectoryServices.DirectoryEntry childEntry, IDictionary<String, String> linkedSids, string domain, string sid)
		{
			var groups = childEntry.Invoke("Groups", null);

      foreach (var memberOf in (IEnumerable)groups)
			{
        using (var mEntry = new DirectoryServices.DirectoryEntry(memberOf))
        {
          var mSid = SecurityHelper.ExtractSid(mEntry).ToUpper();
          if (linkedSids.ContainsKey(mSid))
          {
            String fullname = SecurityHelper.RetrieveSimpleActiveDirectoryStringProperty(childEntry, "FullName", "");
            String description = SecurityHelper.RetrieveSimpleActiveDirectoryStringProperty(childEntry, "Description", "");
            String username = SecurityHelper.RetrieveSimpleActiveDirectoryStringProperty(childEntry, "Name", "");

            var queryResult = new ADQueryResult();
            queryResult.CommonName = fullname;
            queryResult.Description = description;
            queryResult.UserName = username;
            queryResult.ObjectID = childEntry.Path;
            queryResult.Domain = domain;
            queryResult.ObjectSID = sid;
            queryResult.IsLocal = true;

            var implicitUser = SecurityHelper.CreateKFSUser(queryResult);

						Logger.DebugFormat("Found implicit user!");

						return implicitUser;
					}
				}
			}

			return null;
		}

    /// <summary>
    /// Queries by SAM account name; shares the overload below with the SID query.
    /// </summary>
    private IKFSSecurityObject ResolveLinkedUser(string domain, string username)
    {
      ADQueryHelper helper = new ADQueryHelper(domain, ADQuerySAMAccountHandler.Instance);
      return ResolveLinkedUser(domain, username, helper);
    }

    /// <summary>
    /// Queries by SID string with the SID handler.
    /// </summary>
    private IKFSSecurityObject ResolveLinkedUserSid(string domain, string sid)
    {
      ADQueryHelper helper = new ADQueryHelper(domain, ADQuerySidHandler.Instance);
      return ResolveLinkedUser(domain, sid, helper);
    }

    /// <summary>
    /// Adds the value to the helper's query and reads ObjectIDs, looked up by the upper-cased
    /// search value. A found account returns the explicit linked domain user with the same SID if
    /// one exists. Otherwise the account is built from the query result only when some explicit
    /// domain group contains it, and null is returned when none does.
    /// </summary>
    private IKFSSecurityObject ResolveLinkedUser(string domain, string searchValue, ADQueryHelper helper)
    {
      helper.AddSearchValue(searchValue);
      IDictionary<string, ADQueryResult> result = helper.ObjectIDs;

      // Find user in AD results
      if (!result.ContainsKey(searchValue.ToUpper()))
      {
        Logger.DebugFormat("User {0} not found in domain {1}", searchValue, domain);
        return null;
      }

      ADQueryResult queryResult = result[searchValue.ToUpper()];

      string objectID = queryResult.ObjectID;

      Logger.DebugFormat("Found user {0} in domain {1} with id {2}", searchValue, domain, objectID);

      IList<IKFSSecurityObject> explicitUsers = RetrieveExplicitUsers();

      foreach (IKFSSecurityObject obj in explicitUsers)
      {
        if (obj.IsLinked && !obj.IsLocal)
        {
          if (string.Equals(obj.SID, queryResult.ObjectSID, StringComparison.OrdinalIgnoreCase))
          {
            return obj;
          }
        }
      }

      // Retrieve explicit and linked AD groups
      IList<IKFSSecurityObject> groups = AssociatedLinkedGroups(objectID);
      // No explicit domain group among the account's groups means no access, so the account is not
      // resolved.
      if (groups.Count == 0)
      {
        return null;
      }

      KFSUser kfsUser = SecurityHelper.CreateKFSUser(queryResult);

      return kfsUser;
    }
    #endregion

    #region Aggregation
    public IList<IKFSSecurityObject> RetrieveAggregateUsers()
    {
      try
      {
        return InternalRetrieveAggregateUsers();
      }
      catch (KFSException)
      {
        throw;
      }
      catch (Exception e)
      {
        throw new KFSException(e.Message, e);
      }
    }

    /// <summary>
    /// Gathers explicit users plus every user reached by expanding linked explicit groups, local or
    /// domain, keyed by ObjectID so each appears once. Explicit users go in first, so a group
    /// member whose path equals an explicit user's ObjectID keeps the explicit entry.
    /// </summary>
    internal IList<IKFSSecurityObject> InternalRetrieveAggregateUsers()
    {
      IDictionary<string, IKFSSecurityObject> aggregateEntries = new Dictionary<string, IKFSSecurityObject>();

      // Paths of groups already expanded. It is shared across all top-level groups, so a nested
      // group reachable from several of them is walked once; the values stay null.
      IDictionary<string, IKFSSecurityObject> seenGroups = new Dictionary<string, IKFSSecurityObject>();

      foreach (IKFSSecurityObject entry in InternalRetrieveExplicitUsers())
      {
        // Dictionary.Add throws if two explicit users share an ObjectID.
        aggregateEntries.Add(entry.ObjectID, entry);
      }

      foreach (IKFSSecurityObject security in RetrieveExplicitGroups())
      {
        if (security.IsLinked)
        {
          // A linked group's ObjectID serves as its directory path for binding.
          using (var group = new DirectoryServices.DirectoryEntry(security.ObjectID))
          {
            SearchGroup(seenGroups, aggregateEntries, group, security);
          }
        }
      }

      // Result order is whatever the dictionary enumerates, not explicit-then-member order.
      IList<IKFSSecurityObject> results = new List<IKFSSecurityObject>();

      foreach (IKFSSecurityObject obj in aggregateEntries.Values)
      {
        results.Add(obj);
      }

      return results;
    }

    /// <summary>
    /// Recursively expands the group's members through the ADSI Members method. Nested groups
    /// recurse with the same parentGroup, so users at any depth take the top explicit group's
    /// Domain and IsLocal. Marking the path before descending stops endless recursion when groups
    /// contain each other: A containing B containing A expands A and B once each. Members that are
    /// neither users nor groups are ignored.
    /// </summary>
    private void SearchGroup(IDictionary<string, IKFSSecurityObject> searchedGroups, IDictionary<string, IKFSSecurityObject> foundUsers, DirectoryServices.DirectoryEntry groupEntry, IKFSSecurityObject parentGroup)
    {
      if (searchedGroups.ContainsKey(groupEntry.Path))
      {
        return;
      }

      searchedGroups.Add(groupEntry.Path, null);

			object members = groupEntry.Invoke("Members", null);

      foreach (var member in (IEnumerable)members)
			{
        using (var mEntry = new DirectoryServices.DirectoryEntry(member))
        {
          if (string.Equals(mEntry.SchemaClassName, "group", StringComparison.OrdinalIgnoreCase))
          {
            SearchGroup(searchedGroups, foundUsers, mEntry, parentGroup);
          }
          else if (string.Equals(mEntry.SchemaClassName, "user", StringComparison.OrdinalIgnoreCase))
          {
            if (foundUsers.ContainsKey(mEntry.Path))
            {
              continue;
            }

            String fullname;
            String description;
            String username;

            // Local groups come through the WinNT provider, whose properties are FullName and
            // Name; domain groups come through LDAP, which uses CN and sAMAccountName.
            if (parentGroup.IsLocal)
            {
              fullname = SecurityHelper.RetrieveSimpleActiveDirectoryStringProperty(mEntry, @"FullName", "");
              username = SecurityHelper.RetrieveSimpleActiveDirectoryStringProperty(mEntry, @"Name", "");
              description = SecurityHelper.RetrieveSimpleActiveDirectoryStringProperty(mEntry, @"Description", "");
            }
            else
            {
              fullname = SecurityHelper.RetrieveSimpleActiveDirectoryStringProperty(mEntry, @"CN", "");
              username = SecurityHelper.RetrieveSimpleActiveDirectoryStringProperty(mEntry, @"sAMAccountName", "");
              description = SecurityHelper.RetrieveSimpleActiveDirectoryStringProperty(mEntry, @"Description", "");
            }
            
            string sid = SecurityHelper.ExtractSid(mEntry);
            string objectId = mEntry.Path;
            var user = new KFSUser(objectId, username, fullname, description);
						user.Domain = parentGroup.Domain;
						user.SID = sid;
						// Every expanded user is marked linked, since it comes from a directory
						// rather than from metadata.
						user.IsLinked = true;
						user.IsLocal = parentGroup.IsLocal;
            foundUsers.Add(user.ObjectID, user);
          }
        }
      }
    }
    #endregion
    /// <summary>
    /// Flattens the object into the values the overload needs. ProfileID becomes its decimal
    /// string, so a profile of 0 becomes "0" and skips the explicit relationship scan.
    /// </summary>
    public IList<IKFSSecurityObject> RetrieveGroupMembership(IKFSSecurityObject kfsUser)
    {
      var profileId = kfsUser.ProfileID.ToString();
      var isLinked = kfsUser.IsLinked;
      var isLocal = kfsUser.IsLocal;
      var name = kfsUser.Name;
      var objectId = kfsUser.ObjectID;

      var results = RetrieveGroupMembership(objectId, name, profileId, isLinked, isLocal);
      return results;
    }

    public IList<IKFSSecurityObject> RetrieveGroupMembership(String objectID, String name, String profileId, bool isLinked, bool isLocal)
    {
      try
      {
        return InternalRetrieveGroupMembership(objectID, name, profileId, isLinked, isLocal);
      }
      catch (KFSException)
      {
        throw;
      }
      catch (Exception e)
      {
        throw new KFSException(e.Message, e);
      }
    }

    /// <summary>
    /// Builds the group list in this order: metadata groups related to the profile, the everyone
    /// group, then for linked users either domain groups from tokenGroups or local explicit groups
    /// that list the user by name. seenResults keys on ObjectID so no group appears twice. Example:
    /// an unlinked user with profile "0" gets only the everyone group.
    /// </summary>
    internal IList<IKFSSecurityObject> InternalRetrieveGroupMembership(String objectID, String name, String profileId, bool isLinked, bool isLocal)
    {
      IPublishedMetadata metadata = MetadataManager.Metadata;

      IList<IKFSSecurityObject> results = new List<IKFSSecurityObject>();

      Dictionary<String, IKFSSecurityObject> seenResults = new Dictionary<String, IKFSSecurityObject>();

      // get explict acscaptdb groups
      if (NoneGroupProfileID != profileId)
      {
        // Each relationship row whose user key equals profileId adds its group; seenResults.Add
        // throws if two rows yield the same group ObjectID.
        MemberUser[] explicitMembership = metadata.GetAllGroupRelationships();
        foreach (MemberUser member in explicitMembership)
        {
          if (member.UserProfilePrimaryKey == profileId)
          {
            Group group = SecurityHelper.FindGroup(member.GroupProfilePrimaryKey);

            IKFSSecurityObject memberGroup = SecurityHelper.CreateKFSGroup(group);
            results.Add(memberGroup);
            seenResults.Add(memberGroup.ObjectID, memberGroup);
          }
        }
      }

      // get everyone group
      Group everyone = SecurityHelper.FindGroup(EveryoneGroupProfileID);

      IKFSSecurityObject everyoneSec = SecurityHelper.CreateKFSGroup(everyone);
      if (!seenResults.ContainsKey(everyoneSec.ObjectID))
      {
        seenResults.Add(everyoneSec.ObjectID, everyoneSec);
        results.Add(everyoneSec);
      }

      // user is not an acp user
      if (!isLinked)
      {
        return results;
      }

      if (!isLocal)
      {
        // get all groups associated with user
        IList<IKFSSecurityObject> assocGroups = AssociatedLinkedGroups(objectID);
        
        foreach (IKFSSecurityObject linkedGroup in assocGroups)
        {
          if (!seenResults.ContainsKey(linkedGroup.ObjectID))
          {
            results.Add(linkedGroup);
            seenResults.Add(linkedGroup.ObjectID, linkedGroup);
          }
        }
      }
      else
      {
        // Local users are matched by scanning each local explicit group's direct members for a
        // user whose Name equals name ignoring case. Nested groups are not followed here, unlike
        // in SearchGroup.
        IEnumerable<IKFSSecurityObject> explicitGroups = InternalRetrieveExplicitGroups();

        foreach (IKFSSecurityObject obj in explicitGroups)
        {
          if (obj.IsLocal) // only consider local groups
          {
            if (!seenResults.ContainsKey(obj.ObjectID))
            {
              using (var group = new DirectoryServices.DirectoryEntry(obj.ObjectID))
              {
                var members = group.Invoke("Members", null);
                foreach (var member in (IEnumerable)members)
                {
                  using (var mEntry = new DirectoryServices.DirectoryEntry(member))
                  {
                    if (string.Equals(mEntry.SchemaClassName, "user", StringComparison.OrdinalIgnoreCase) &&
                        string.Equals(mEntry.Name, name, StringComparison.OrdinalIgnoreCase))
                    {
                      results.Add(obj);
                      seenResults.Add(obj.ObjectID, obj);
                    }
                  }
                }
              }
            }
          }
        }
      }

      return results;
    }

    /// <summary>
    /// Reads the tokenGroups attribute of the directory object at objectID, which lists the SIDs of
    /// every security group the account belongs to, nested ones included. Returns the explicit
    /// domain groups whose SID is among them, in explicit-group order.
    /// </summary>
    private IList<IKFSSecurityObject> AssociatedLinkedGroups(String objectID)
    {
      List<IKFSSecurityObject> results = new List<IKFSSecurityObject>();
      
      using (var directory = new DirectoryServices.DirectoryEntry(objectID))
      {
        // tokenGroups is a constructed attribute that is not loaded by default, so it must be
        // fetched with RefreshCache before Properties can return it.
        directory.RefreshCache(new[] { @"tokenGroups" });


        Dictionary<String, String> sids = new Dictionary<String, String>();
        foreach (byte[] token in directory.Properties[@"tokenGroups"])
        {
          // Each value is a binary SID. Converting it to its S-1-... string lets it match the SID
          // strings on explicit groups; the dictionary lookup is exact and case-sensitive.
          SecurityIdentifier sid = new SecurityIdentifier(token, 0);
          sids.Add(sid.ToString(), sid.ToString());
        }

        IEnumerable<IKFSSecurityObject> explicitGroups = InternalRetrieveExplicitGroups();

        foreach (IKFSSecurityObject obj in explicitGroups)
        {
          if (obj.IsLinked && !obj.IsLocal) // only consider non-local groups
          {
            if (sids.ContainsKey(obj.SID))
            {
              results.Add(obj);
            }
          }
        }
      }

      return results;
    }

    #region IKFSSecurityManager Members
    public IKFSSecurityObject Administrator
    {
      get
      {
        return SecurityHelper.Administrator;
      }
    }
    #endregion
  }
}
