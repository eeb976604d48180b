using System;
using Galtarix.IKFSLib.Licensing;
using Galtarix.Licensing;

namespace Galtarix.VelmeNix.Licensing
{
    /// <summary>
    /// Checks the cluster's entitlements with the licence source. A check that the source refuses
    /// (or cannot answer) throws KFSLicenseException; nothing passes without the source's consent.
    /// </summary>
    public class KFSLicenseManager : KFSObject, IKFSLicenseManager
    {
        private const string SystemFeature = "KFS System";
        private const string EnterpriseFeature = "KFS Enterprise";

        private readonly LicenseClient licenseSource;

        public KFSLicenseManager(string clusterID)
        {
            ClusterID = clusterID;
            licenseSource = new LicenseClient(clusterID);
        }

        public string ClusterID { get; private set; }

        public void VerifyKFSSystem()
        {
            Verify(() => licenseSource.CheckEntitlement(SystemFeature));
        }

        public void VerifyKFSEnterprise()
        {
            Verify(() => licenseSource.CheckEntitlement(EnterpriseFeature));
        }

        public void VerifySharedLicenses(int licenseType, int licenseCount)
        {
            Verify(() => licenseSource.AcquireShared(licenseType, licenseCount));
        }

        /// <summary>
        /// Gives back the shared licences this cluster holds.
        /// </summary>
        public void Shutdown()
        {
            licenseSource.ReleaseAll();
        }

        private static void Verify(Action check)
        {
            try
            {
                check();
            }
            catch (Exception e)
            {
                throw new KFSLicenseException(e.Message, e);
            }
        }
    }
}
