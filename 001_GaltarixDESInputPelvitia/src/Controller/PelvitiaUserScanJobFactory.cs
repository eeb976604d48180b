/*
 * Singleton factory that creates a new PelvitiaUserScanJob bound to a given event handler. The
 * private constructor leaves Instance as the only way to obtain it.
 */
using Galtarix.DES.Input.Common.Scan;
using Galtarix.DES.Input.Common.Scan.Controller;

namespace Galtarix.DES.Input.Pelvitia.Controller
{
    public class PelvitiaUserScanJobFactory : IPelvitiaUserScanJobFactory
    {
        /// <summary>
        /// Created once, when the class is initialized.
        /// </summary>
        private static readonly IPelvitiaUserScanJobFactory theInstance = new PelvitiaUserScanJobFactory();

        public static IPelvitiaUserScanJobFactory Instance
        {
            get
            {
                return theInstance;
            }
        }


        private PelvitiaUserScanJobFactory()
        {
        }

        public virtual IUserScanJob NewPelvitiaUserScanJob(ScanJobEventHandler scanJobEventHandler)
        {
			//// create next pelvitia scan job and connect to event handler
			return new PelvitiaUserScanJob(scanJobEventHandler);
		}
    }
}
