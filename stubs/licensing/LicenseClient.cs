// Stand-in for the licence source (outside licensing code that no package registry serves) behind
// the server library's KFSLicenseManager. Like every licence stand-in here it ALWAYS refuses: no
// entitlement is granted and no shared licence is handed out.
using System;

namespace Galtarix.Licensing
{
    public class LicenseClient
    {
        private readonly string clusterID;

        public LicenseClient(string clusterID)
        {
            this.clusterID = clusterID;
        }

        public void CheckEntitlement(string feature)
        {
            throw new LicenseRefusedException(string.Format("Cluster '{0}' is not licensed for {1}.", clusterID, feature));
        }

        public void AcquireShared(int licenseType, int licenseCount)
        {
            throw new LicenseRefusedException(string.Format("Cluster '{0}' cannot get {1} shared licence(s) of type {2}.", clusterID, licenseCount, licenseType));
        }

        /// <summary>Gives back the shared licences held; this stand-in never grants any, so none are held.</summary>
        public void ReleaseAll()
        {
        }
    }

    [Serializable]
    public class LicenseRefusedException : Exception
    {
        public LicenseRefusedException(string message) : base(message)
        {
        }
    }
}
