/*
 * Contract for security lookups: the administrator, explicit and aggregate users, explicit groups,
 * authentication by domain, user ID and password, authorization by domain and SID, user resolution
 * by name, and group membership for a security object or for separate identity values. Every
 * lookup yields IKFSSecurityObject items.
 */
using System.Collections.Generic;

namespace Galtarix.IKFSLib.Security
{
    public interface IKFSSecurityManager
    {
        IKFSSecurityObject Administrator { get; }

        IList<IKFSSecurityObject> RetrieveExplicitUsers();

        IList<IKFSSecurityObject> RetrieveAggregateUsers();

        IList<IKFSSecurityObject> RetrieveExplicitGroups();

        IKFSSecurityObject Authenticate(string domain, string userID, string password);

        IKFSSecurityObject Authorize(string domain, string sid);

        IKFSSecurityObject ResolveUser(string domain, string username);

        IList<IKFSSecurityObject> RetrieveGroupMembership(IKFSSecurityObject securityObject);

        IList<IKFSSecurityObject> RetrieveGroupMembership(string objectID, string name, string profileId, bool isLinked,
                                                          bool isLocal);
    }
}
