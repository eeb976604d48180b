/*
 * Wraps the exporter host from PelvitiaApplicationResources to scan a batch with the shared scan
 * batch settings, and to list or delete the resulting image files. Scan records its outcome in a
 * status code and an error text. ScanStatus and ScanError expose these until the next Scan call.
 * Each method that calls the host catches and logs its exceptions. When the host throws,
 * ImageFiles yields null and DeleteImageFiles only logs.
 */
using System;
using System.Collections;
using fi6000NS.SDK.Export;
using fi6000NS.SDK.Scanning;
using Galtarix.DES.Input.Common;
using log4net;

namespace Galtarix.DES.Input.Pelvitia.Controller
{
	public class PelvitiaScanBatch : IPelvitiaScanBatch
    {
        /// <summary>
        /// Status codes kept in scanStatus and compared by callers such as PelvitiaUserScanJob.
        /// </summary>
        public const int SCAN_STATUS_SUCCESS = 0;
        public const int SCAN_STATUS_CANCEL = 1;
        public const int SCAN_STATUS_FAIL = 2;

        private static ILog logger = LogManager.GetLogger(typeof(PelvitiaScanBatch));
        private IExporterHost pelvitiaHost;
        private ScanBatchSetting scanBatchSettings;

        protected ApplicationResources applicationResources = ApplicationResources.Instance;
        protected PelvitiaApplicationResources pelvitiaApplicationResources = PelvitiaApplicationResources.Instance;

        private string scanError;
        private int scanStatus;

        public PelvitiaScanBatch()
		{
			//// Need Exporter object to work with the Scanner only
            this.pelvitiaHost = pelvitiaApplicationResources.ExporterHost;
            this.scanBatchSettings = pelvitiaApplicationResources.ScanBatchSettings;
		}

        public virtual string[] ImageFiles
        {
            get 
            {
                // Stays null when the host throws, so callers must treat null as having no file
                // list.
                string[] imageFiles = null;

                try
                {
                    logger.Debug("getImageFiles");
                    imageFiles = pelvitiaHost.GetImageFiles();
                }
                catch (Exception e)
                {
                    logger.Error("Get image files failed", e);
                }

                return imageFiles;
            }
        }

        public virtual string ScanError
        {
            get { return scanError; }
        }

        public virtual int ScanStatus
        {
            get { return scanStatus; }
        }

        public virtual bool Scan()
        {
            try
            {
                logger.Debug("ScanBatch");

                // Use pelvitiaHost.ScanBatch() for batch scanning (this is the old API style)
                // Use pelvitiaHost.Scan() for page scanning (this is the new API style) - not supported at present

                this.scanStatus = SCAN_STATUS_SUCCESS;
                // Together with the status reset above, this keeps a previous batch's failure from
                // carrying over to this one.
                this.scanError = "";

                // The host returns a single ScanBatchResult for the whole batch, using the
                // settings loaded at construction.
                ScanBatchResult result = this.pelvitiaHost.ScanBatch(scanBatchSettings);
                logger.Debug("ScanParam.PaperSize=" + Enum.GetName(typeof(PaperSize), this.scanBatchSettings.ScanParam.PaperSize));
                logger.Debug("ScanParam.FileType=" + Enum.GetName(typeof(FileType), this.scanBatchSettings.ScanParam.FileType));
                logger.Debug("ScanParam.Compression=" + Enum.GetName(typeof(Compression), this.scanBatchSettings.ScanParam.Compression));
                logger.Debug("ScanParam.PixelType=" + Enum.GetName(typeof(PixelType), this.scanBatchSettings.ScanParam.PixelType));
                logger.Debug("ScanParam.PaperSupply=" + Enum.GetName(typeof(PaperSupply), this.scanBatchSettings.ScanParam.PaperSupply));
                logger.Debug("ScanParam.BlankPageSkip=" + this.scanBatchSettings.ScanParam.BlankPageSkip);
                logger.Debug("ScanParam.AutoRotation=" + this.scanBatchSettings.ScanParam.AutoRotation);
                logger.Debug("ScanParam.MultifeedDetection=" + this.scanBatchSettings.ScanParam.MultifeedDetection);
                logger.Debug("ScanParam.Brightness=" + this.scanBatchSettings.ScanParam.Brightness);
                logger.Debug("ScanParam.Contrast=" + this.scanBatchSettings.ScanParam.Contrast);

                // Failure is judged from the enum member's name. If it contains ERROR, ignoring
                // case, that name becomes the error text; every other named result counts as
                // success. A value with no named member makes GetName return null, so ToUpper
                // throws and the catch reports a failure.
                string resultString = Enum.GetName(typeof(ScanBatchResult), result);
                logger.Debug("result = " + resultString);
                if (resultString.ToUpper().Contains("ERROR"))
                {
                    scanStatus = SCAN_STATUS_FAIL;
                    scanError = resultString;
                }
            }
            catch (Exception e)
            {
                logger.Error("Scan failed", e);
                scanStatus = SCAN_STATUS_FAIL;
                scanError = "Scan failed: " + e.Message;
            }

            // True only when neither an error result nor an exception occurred.
            return this.scanStatus == SCAN_STATUS_SUCCESS;
        }

        public virtual void DeleteImageFiles()
        {
            try
            {
                logger.Debug("DeleteImageFiles");
                this.pelvitiaHost.DeleteImageFiles();
            }
            catch (Exception e)
            {
                logger.Error("DeleteImageFiles failed", e);
            }
        }

        /// <summary>
        /// Copies every ScanBatchResult member name, in the order Enum.GetNames gives, into a
        /// string array via an ArrayList.
        /// </summary>
        public String[] ListScanResultCodes()
        {
            ArrayList result = new ArrayList();

            foreach (var name in Enum.GetNames(typeof(ScanBatchResult)))
            {
                result.Add(name);
            }

            return (String[])result.ToArray(typeof(String));
        }
    }
}
