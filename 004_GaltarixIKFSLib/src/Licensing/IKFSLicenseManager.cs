/*
 * Contract for a license manager tied to one cluster ID, with checks for enterprise, system and
 * shared licenses, plus Shutdown.
 */
namespace Galtarix.IKFSLib.Licensing
{
    public interface IKFSLicenseManager
    {
        string ClusterID { get; }
        void Shutdown ();
        void VerifyKFSEnterprise ();
        void VerifyKFSSystem ();
        void VerifySharedLicenses ( int licenseType, int licenseCount );
    }
}
