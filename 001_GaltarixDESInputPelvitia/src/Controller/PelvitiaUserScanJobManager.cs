/*
 * Singleton manager that builds user scan jobs. Each CreateNewUserScanJob call generates a job id
 * and stores it as the application's current scan job id. It then asks the event handler factory
 * for a handler bound to that id and the shortcut, and passes the handler to the job factory. Both
 * factories default to their singletons and can be replaced through the locked properties.
 */
using Galtarix.DES.Input.Common;
using Galtarix.DES.Input.Common.Model.Shortcut;
using Galtarix.DES.Input.Common.Scan;
using Galtarix.DES.Input.Common.Scan.Controller;
using Galtarix.DES.Input.Common.Util;

namespace Galtarix.DES.Input.Pelvitia.Controller
{
    public class PelvitiaUserScanJobManager : AbstractUserScanJobManager
    {
        /// <summary>
        /// Created once, when the class is initialized, and reached through Instance.
        /// </summary>
        private static readonly PelvitiaUserScanJobManager theInstance = new PelvitiaUserScanJobManager();

        private IScanJobEventHandlerFactory scanJobEventHandlerFactory;
        private IPelvitiaUserScanJobFactory pelvitiaUserScanJobFactory;

        private PelvitiaUserScanJobManager()
        {
            scanJobEventHandlerFactory = Galtarix.DES.Input.Common.Scan.ScanJobEventHandlerFactory.Instance;
            pelvitiaUserScanJobFactory = Galtarix.DES.Input.Pelvitia.Controller.PelvitiaUserScanJobFactory.Instance;
        }

        public static PelvitiaUserScanJobManager Instance
        {
            get
            {
                return theInstance;
            }
        }

        /// <summary>
        /// Reads and writes lock on the manager instance, so a factory set on one thread is seen by
        /// later creations on another.
        /// </summary>
        public virtual IScanJobEventHandlerFactory ScanJobEventHandlerFactory
        {
            get
            {
                lock (this)
                {
                    return scanJobEventHandlerFactory;
                }
            }
            set
            {
                lock (this)
                {
                    this.scanJobEventHandlerFactory = value;
                }
            }
        }

        /// <summary>
        /// Locked the same way as ScanJobEventHandlerFactory.
        /// </summary>
        public virtual IPelvitiaUserScanJobFactory PelvitiaUserScanJobFactory
        {
            get
            {
                lock (this)
                {
                    return pelvitiaUserScanJobFactory;
                }
            }
            set
            {
                lock (this)
                {
                    this.pelvitiaUserScanJobFactory = value;
                }
            }
        }

        public override IUserScanJob CreateNewUserScanJob(string username, string password, Shortcut shortcut)
        {
            ApplicationResources applicationResources = ApplicationResources.Instance;

            string jobId = Utils.GenerateJobId();
            applicationResources.CurrentScanJobId = jobId;

            // Both factories are read through the locked properties, so each call uses whichever
            // factories were set last.
            ScanJobEventHandler scanJobEventHandler = ScanJobEventHandlerFactory.NewScanJobEventHandler(jobId, shortcut);
            return PelvitiaUserScanJobFactory.NewPelvitiaUserScanJob(scanJobEventHandler);
        }
    }
}
