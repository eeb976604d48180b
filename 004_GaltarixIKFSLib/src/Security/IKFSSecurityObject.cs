/*
 * Identity of a user or group as handed out by the security manager: IDs, name, description,
 * profile ID, domain, SID, and flags for linked, local and admin status.
 */
namespace Galtarix.IKFSLib.Security
{
    public interface IKFSSecurityObject
    {
        string ObjectID { get; }
        string UserID { get; }
        string Name { get; }
        string Description { get; }
        int ProfileID { get; }
        bool IsLinked { get; }
        bool IsLocal { get; }
        bool IsAdmin { get; }
        bool IsAdminUtil { get; }
        string Domain { get; }
        string SID { get; }
    }
}
