/*
 * Holds module-wide settings in one eagerly created instance: scan batch settings, directories,
 * timeouts and a disk-space minimum, drawn from the shared ApplicationResources configuration. It
 * also stores the host and logout time that DESClientExporter.ShowExporter supplies later. Error
 * messages are looked up from an embedded resource table, falling back to the key itself.
 */
using System;
using System.IO;
using System.Reflection;
using System.Resources;
using Galtarix.DES.Input.Common;
using log4net;
using fi6000NS.SDK.Export;
using Galtarix.DES.Input.Pelvitia.Controller;

namespace Galtarix.DES.Input.Pelvitia
{
    public sealed class PelvitiaApplicationResources
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(PelvitiaApplicationResources));

        /// <summary>
        /// Created during static initialisation, so the constructor, and with it ScanSettings and
        /// ApplicationResources.Instance, runs the first time this class is used.
        /// </summary>
        public static readonly PelvitiaApplicationResources Instance = new PelvitiaApplicationResources();

        public const System.Windows.Forms.DialogResult AUTO_TIMEOUT_RESULT = System.Windows.Forms.DialogResult.Abort;

        public const string PelvitiaBaseDirectory = @"C:\Aries\Exporter\DES";

        public const string PelvitiaQueueBaseDirectory = @"D:\Aries\Exporter\DES";

        private readonly ResourceManager errorMessagesResMan;

        private IExporterHost exporterHost;

        private ScanBatchSetting scanBatchSettings;
        
        private int scanCompleteTimeout;

        private int profileRefreshInterval;

        /// <summary>
        /// Default of 300000, which OutputSettings logs as milliseconds; ShowExporter replaces it
        /// with the value passed by the host.
        /// </summary>
        private int autoLogoutTime = 5 * 60 * 1000;
        
        private long minFreeDiskMB = 100;  // set default here

        /// <summary>
        /// The fixed directories replace the shared base and queue directories only when they exist
        /// on disk; otherwise the ApplicationResources values stand.
        /// </summary>
        private PelvitiaApplicationResources()
        {
            ScanBatchSettings = ScanSettings.GetScanBatchSettings();

            DirectoryInfo pelvitiaBaseDir = new DirectoryInfo(PelvitiaBaseDirectory);
            if (pelvitiaBaseDir.Exists)
            {
                ApplicationResources.Instance.BaseDir = pelvitiaBaseDir;
            }

            DirectoryInfo pelvitiaQueueBaseDir = new DirectoryInfo(PelvitiaQueueBaseDirectory);
            if (pelvitiaQueueBaseDir.Exists)
            {
                ApplicationResources.Instance.QueueBaseDir = pelvitiaQueueBaseDir;
            }

            // Configured timeouts are in seconds and stored multiplied by 1000, so a value of 30
            // becomes 30000.
            scanCompleteTimeout = ApplicationResources.Instance.Scancomplete_Timeout * 1000;
            ProfileRefreshInterval = ApplicationResources.Instance.ProfileRefreshIntervalSecs * 1000;

            errorMessagesResMan = new ResourceManager("Galtarix.DES.Input.Pelvitia.Util.ErrorMessages", Assembly.GetExecutingAssembly());
            
            // A configured minimum of zero or less falls back to 100 MB.
            minFreeDiskMB = ApplicationResources.Instance.Disk_Space_Minimum_Mb > 0 ? ApplicationResources.Instance.Disk_Space_Minimum_Mb : 100;
            
            OutputSettings();
        }

        private void OutputSettings()
        {
            logger.Debug("AutoLogoutTime (in ms): " + AutoLogoutTime);
            logger.Debug("ScanCompleteTimeout (in ms): " + scanCompleteTimeout);
            logger.Debug("MinFreeDiskMB: " + minFreeDiskMB);
        }

        public IExporterHost ExporterHost
        {
            get { return exporterHost; }
            set { exporterHost = value; }
        }

        public int AutoLogoutTime
        {
            get { return autoLogoutTime; }
            set { autoLogoutTime = value; }
        }

        public ScanBatchSetting ScanBatchSettings
        {
            get { return scanBatchSettings; }
            set { scanBatchSettings = value; }
        }

        public int ScanCompleteTimeout
        {
            get { return scanCompleteTimeout; }
            set { scanCompleteTimeout = value; }
        }

        public long MinFreeDiskMB
        {
            get { return minFreeDiskMB; }
            set { minFreeDiskMB = value; }
        }

        public int ProfileRefreshInterval
        {
            get { return profileRefreshInterval; }
            set { profileRefreshInterval = value; }
        }
       
        /// <summary>
        /// Returns the resource string for the key, or the key itself when the table has no entry
        /// for it.
        /// </summary>
        public string ErrorMessage(string errorMessageKey)
        {
            string retVal = errorMessagesResMan.GetString(errorMessageKey);

            if (retVal == null)
            {
                retVal = errorMessageKey;
            }
            
            return retVal;
        }

        /// <summary>
        /// Formats the looked-up message with the given values. If formatting throws, for example
        /// when a message containing {0} gets no values, it logs the key and each value and returns
        /// the raw key.
        /// </summary>
        public string ErrorMessage(String errorMessageKey, params String[] values) 
        {
            try
            {
                // A null array is replaced with an empty one, so both the format call and the
                // logging loop in the catch have an array to read.
                if (values == null)
                {
                    values = new String[]{};
                }
                
                return String.Format(ErrorMessage(errorMessageKey), values);
            }
            catch (Exception)
            {
                logger.Error("Bad error message, errorMessageKey: '" + errorMessageKey + "'");
                
                int count = 0;
                foreach (String value in values)
                {
                    logger.Error("Bad error message, values["+(count++)+"] = '" + value + "'");
                }
                
                return errorMessageKey;
            }
        }
    }
}
