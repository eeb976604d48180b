/*
 * Lazily creates and hands out one shared instance each of the security, license, form type,
 * validation and release managers. Every instance sits in a static field, so all KFSInterface
 * objects and subclasses see the same managers. Each getter takes its own lock, builds the default
 * implementation on first use and returns the stored instance afterwards. Protected setters let a
 * subclass substitute another implementation under the same lock. The license manager is tied to
 * the cluster ID given on its first request.
 */
using System;
using Galtarix.IKFSLib;
using Galtarix.IKFSLib.Security;
using Galtarix.IKFSLib.Validation;
using Galtarix.IKFSLib.Release;
using Galtarix.IKFSLib.FormTypes;
using Galtarix.IKFSLib.Licensing;
using Galtarix.VelmeNix.Licensing;
using Galtarix.VelmeNix.FormTypes;
using Galtarix.VelmeNix.Validation;
using Galtarix.VelmeNix.Release;


using Galtarix.VelmeNix.Security;
namespace Galtarix.VelmeNix.KC8
{
	/// <include file='KFSInterface.cs.KfsXmldoc.xml' path='KfsXmldoc/Class[@names="KFSInterface"]/*' />
	public class KFSInterface : KFSObject, IKFSInterface 
	{
        /// <summary>
        /// Each manager has its own lock, so creating or replacing one manager never blocks access
        /// to another.
        /// </summary>
        private static object securityManagerLock = new object();
        private static object licenseManagerLock = new object();
        private static object formTypeManagerLock = new object();
        private static object validationManagerLock = new object();
        private static object releaseManagerLock = new object();

        /// <summary>
        /// These fields are static, so a manager created through one instance is returned by every
        /// other instance.
        /// </summary>
        private static IKFSSecurityManager kfsSecurityManager;
        private static IKFSLicenseManager kfsLicenseManager;
        private static IKFSFormTypeManager kfsFormTypeManager;
        private static IKFSValidationManager kfsValidationManager;
        private static IKFSReleaseManager kfsReleaseManager;
        /// <include file='KFSInterface.cs.KfsXmldoc.xml' path='KfsXmldoc/Class[@names="SecurityManager"]/Property[@name="SecurityManager"]/*' />
        public IKFSSecurityManager SecurityManager
        {
            get
            {
                // The null check and the creation both run inside the lock, so concurrent first
                // reads create only one SecurityManager.
                lock (securityManagerLock)
                {
                    if (null == kfsSecurityManager)
                    {
                        kfsSecurityManager = new SecurityManager();
                    }
                    return kfsSecurityManager;
                }
            }
            protected set
            {
                lock (securityManagerLock)
                {
                    // Assigning null here makes the next read build a fresh default
                    // SecurityManager.
                    kfsSecurityManager = value;
                }
            }
        }
        /// <include file='KFSInterface.cs.KfsXmldoc.xml' path='KfsXmldoc/Class[@names="LicenseManager"]/Method[@name="LicenseManager"]/*' />
        public IKFSLicenseManager LicenseManager( string clusterID)
        {
            lock (licenseManagerLock)
            {
                if (null == kfsLicenseManager)
                {
                    // The first caller's clusterID fixes the cluster for the shared license
                    // manager from then on.
                    kfsLicenseManager = new KFSLicenseManager(clusterID);
                }

                // The check ignores case and runs on every call, including the first. If the
                // manager's ClusterID holds "ABC", a later call with "abc" returns the same
                // manager, while "XYZ" throws.
                if (!String.Equals(clusterID, kfsLicenseManager.ClusterID, StringComparison.OrdinalIgnoreCase))
                {
                    throw new KFSLicenseException("Cannot change clusterID");
                }
                return kfsLicenseManager;
            }
        }
        /// <include file='KFSInterface.cs.KfsXmldoc.xml' path='KfsXmldoc/Class[@names="FormTypeManager"]/Property[@name="FormTypeManager"]/*' />
        public IKFSFormTypeManager FormTypeManager
        {
            get
            {
                lock (formTypeManagerLock)
                {
                    if (null == kfsFormTypeManager)
                    {
                        kfsFormTypeManager = new FormTypeManager();
                    }
                    return kfsFormTypeManager;
                }
            }
            protected set
            {
                lock (formTypeManagerLock)
                {
                    kfsFormTypeManager = value;
                }
            }
        }


        /// <include file='KFSInterface.cs.KfsXmldoc.xml' path='KfsXmldoc/Class[@names="ValidationManager"]/Property[@name="ValidationManager"]/*' />
        public IKFSValidationManager ValidationManager
        {
            get
            {
                lock (validationManagerLock)
                {
                    if (null == kfsValidationManager)
                    {
                        // Created only when nothing has been stored yet, so a value assigned
                        // earlier through the protected setter is returned instead.
                        kfsValidationManager = new KFSValidationManager();
                    }
                    return kfsValidationManager;
                }
            }
            protected set
            {
                lock (validationManagerLock)
                {
                    kfsValidationManager = value;
                }
            }
        }

        public IKFSReleaseManager ReleaseManager
        {
            get
            {
                lock (releaseManagerLock)
                {
                    if (null == kfsReleaseManager)
                    {
                        // The release manager follows the same pattern: it is built on first read
                        // unless a subclass has already stored one.
                        kfsReleaseManager = new KFSReleaseManager();
                    }
                    return kfsReleaseManager;
                }
            }
            protected set
            {
                lock (releaseManagerLock)
                {
                    kfsReleaseManager = value;
                }
            }
        }

        
	}
}
