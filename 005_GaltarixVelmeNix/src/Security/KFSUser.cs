using Galtarix.IKFSLib.Security;

namespace Galtarix.VelmeNix.Security
{
    /// <summary>
    /// Simple extension of KFSSecurityObject used to support IKFSACSecurityUser
    /// </summary>
    public class KFSUser : KFSSecurityObject
    {
        /// <summary>
        /// Public constructor
        /// </summary>
        /// <param name="objectID">object ID</param>
        /// <param name="userID">user ID</param>
        /// <param name="name">name</param>
        /// <param name="description">description</param>
        public KFSUser(string objectID, string userID, string name, string description)
            : base(objectID, userID, name, description)
        {
        }
    }
}
