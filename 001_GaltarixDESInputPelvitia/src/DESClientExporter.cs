/*
 * Connects the input module to the scanner host as an exporter. The host calls Initialize to start
 * the shared ApplicationResources, ShowExporter when the module is opened, and Release to reset
 * the license checker. ShowExporter stores the host and logout time in
 * PelvitiaApplicationResources. It then runs the entry dialog, a license check and the main menu
 * in turn, each step running only after the previous one returned OK.
 */
using log4net;
using System.Windows.Forms;
using Galtarix.DES.Input.Common;
using Galtarix.DES.Input.Pelvitia.Controller;
using Galtarix.DES.Input.Pelvitia.UI.Forms;
using Galtarix.DES.Input.Pelvitia.Properties;

namespace Galtarix.DES.Input.Pelvitia {
    public class DESClientExporter : fi6000NS.SDK.Export.IExporterEx {
        private static readonly string APP_NAME = PelvitiaClientUIText.addin_module_name;
        private static readonly ILog logger = LogManager.GetLogger (typeof (DESClientExporter));

        /// <summary>
        /// Performs no credential check: both outputs are set to empty strings and the result is
        /// always true.
        /// </summary>
        public bool Authenticate (string user_name, string password, out string user_email_addr, out string error_message) {
            logger.Debug("Authenticate(): user_name=" + user_name);
            user_email_addr = "";
            error_message = "";
            return true;
        }

        public string GetName () {
            return APP_NAME;
        }

        public void Initialize () {
            logger.Debug("Initialize()");
            ApplicationResources.Instance.Startup();
        }

        public void Release () {
            logger.Debug("Release()");
            ApplicationResources.Instance.LicenseChecker.Reset();
        }

        public fi6000NS.SDK.Export.ExporterResult ShowExporter (fi6000NS.SDK.Export.IExporterHost host, int auto_logout_time) {
            logger.Debug("-> ShowExporter");

            PelvitiaApplicationResources.Instance.ExporterHost = host;
            PelvitiaApplicationResources.Instance.AutoLogoutTime = auto_logout_time;

            ApplicationResources.Instance.DeviceInitialized = true;
            fi6000NS.SDK.Export.ExporterResult exporterResult = fi6000NS.SDK.Export.ExporterResult.ResultFinish;
            using (EntryForm form = new EntryForm ()) {
                if (DialogResult.OK == form.ShowDialog ()) {
                    //license checker
                    LicenseCheckerUIController licenseCheckerController = new LicenseCheckerUIController ();
                    DialogResult licenseCheckerResult = licenseCheckerController.Execute(LicenseCheckerUIController.LicenseCheckType.LicenseCheck);

                    if (licenseCheckerResult == DialogResult.OK) {
                        licenseCheckerResult = ShowMainMenuForm ();
                    }

                    // The host receives Cancelled only when the license check or main menu
                    // returned AUTO_TIMEOUT_RESULT (DialogResult.Abort). A license check ending
                    // otherwise, or an entry form closed without OK, still yields ResultFinish.
                    exporterResult = (licenseCheckerResult == PelvitiaApplicationResources.AUTO_TIMEOUT_RESULT) ? fi6000NS.SDK.Export.ExporterResult.Cancelled : fi6000NS.SDK.Export.ExporterResult.ResultFinish;
                }
            }

            logger.Debug("<- ShowExporter: exporterResult=" + System.Enum.GetName(typeof(fi6000NS.SDK.Export.ExporterResult), exporterResult));
            return exporterResult;
        }

        /// <summary>
        /// The using block disposes the menu form once its modal loop ends, and its dialog result
        /// is handed back to ShowExporter.
        /// </summary>
        private static DialogResult ShowMainMenuForm () {
            DialogResult retVal;
            using (MainMenuForm mainMenuForm = new MainMenuForm ()) {
                retVal = mainMenuForm.ShowDialog ();
            }
            return retVal;
        }
    }
}
