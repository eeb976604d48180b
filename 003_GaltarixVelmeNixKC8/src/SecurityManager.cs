/*
 * Concrete security manager that the shared SecurityManager getter creates; it takes all its
 * behaviour from the base KFSSecurityManager.
 */
using Galtarix.IKFSLib;
using Galtarix.IKFSLib.Licensing;
using Galtarix.IKFSLib.Security;

namespace Galtarix.VelmeNix.KC8
{
    /// <include file='SecurityManager.cs.KfsXmldoc.xml' path='KfsXmldoc/Class[@names="SecurityManager"]/*' />
    class SecurityManager : VelmeNix.Security.KFSSecurityManager 
    {
		public SecurityManager() : base(){}
		/// <include file='SecurityManager.cs.KfsXmldoc.xml' path='KfsXmldoc/Class[@names="SecurityManager"]/Method[@name="Authenticate"]/*' />
        public override IKFSSecurityObject Authenticate(string domain, string userID, string password)
        {
                // Passes domain, user ID and password to the base implementation unchanged and
                // returns its result.
                return base.Authenticate(domain, userID, password);
        }
    }
}
