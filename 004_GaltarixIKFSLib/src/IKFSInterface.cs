/*
 * Root contract that exposes the security, form type, validation and release managers as
 * properties. License managers instead come from a method that takes a cluster ID.
 */
using Galtarix.IKFSLib.FormTypes;
using Galtarix.IKFSLib.Licensing;
using Galtarix.IKFSLib.Release;
using Galtarix.IKFSLib.Security;
using Galtarix.IKFSLib.Validation;

namespace Galtarix.IKFSLib
{
    public interface IKFSInterface
    {
        IKFSSecurityManager SecurityManager { get; }
        IKFSLicenseManager LicenseManager ( string clusterID );
        IKFSFormTypeManager FormTypeManager { get; }
        IKFSValidationManager ValidationManager { get; }
        IKFSReleaseManager ReleaseManager { get; }
    }
}
