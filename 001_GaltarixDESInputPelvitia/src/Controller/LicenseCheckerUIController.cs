/*
 * Runs a license or profile check behind a blank please-wait form. Execute shows the form first.
 * For a license check it loops while a device connection error message is returned, showing a
 * retry dialog owned by the form, and repeats only while the user picks Retry. The form is closed
 * before Execute returns for both enum values; any other value throws.
 */
using System;
using System.Windows.Forms;
using Galtarix.DES.Input.Pelvitia.Util;
using Galtarix.DES.Input.Pelvitia.UI.Dialogs;
using Galtarix.DES.Input.Pelvitia.UI.Forms;
using log4net;

namespace Galtarix.DES.Input.Pelvitia.Controller
{
    public class LicenseCheckerUIController
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(LicenseCheckerUIController));
        private readonly PleaseWaitBlankForm pleaseWaitForm;

        public LicenseCheckerUIController()
        {
            this.pleaseWaitForm = new PleaseWaitBlankForm();
        }

        public enum LicenseCheckType { UpdateProfile, LicenseCheck }

        public DialogResult Execute(LicenseCheckType licenseCheckType)
        {
            ShowPleaseWaitBlankForm();
            // UpdateProfile performs no check here and returns this OK.
            DialogResult result = DialogResult.OK;

            switch (licenseCheckType)
            {
                case (LicenseCheckType.LicenseCheck):
                    result = CheckLicense();
                    this.pleaseWaitForm.Close();
                    break;
                case (LicenseCheckType.UpdateProfile):
                    this.pleaseWaitForm.Close();
                    break;
                default:
                    throw new Exception("Unsupported operation");
            }
            return result;
        }

        private void ShowPleaseWaitBlankForm()
        {
            this.pleaseWaitForm.Show();
            this.pleaseWaitForm.Refresh();
        }

        private DialogResult CheckLicense()
        {
            DialogResult result = DialogResult.OK;
            string deviceConnectionErrorMessage;
            // The message is fetched again before each pass, so a Retry rechecks the connection;
            // null ends the loop.
            while ((deviceConnectionErrorMessage = GetDeviceConnectionErrorMessage()) != null)
            {
                result = ShowErrorDialog(deviceConnectionErrorMessage);
                if (result != DialogResult.Retry)
                {
                    break;
                }
            }

            // A Retry result here means the last recheck found no error, so it is reported as OK;
            // a result other than Retry here means the user chose to stop instead of retrying.
            if (result == DialogResult.Retry)
            {
                result = DialogResult.OK;
            }

            return result;
        }

        /// <summary>
        /// Overridable source of the message; returning null is treated as no error.
        /// </summary>
        protected virtual string GetDeviceConnectionErrorMessage()
        {
            return LicenseCheck.GetDeviceConnectionErrorMessage();
        }
 
        private DialogResult ShowErrorDialog(string errorMessageKey)
        {
            DialogResult result;
            // The dialog is modal over the please-wait form and is disposed as soon as it closes.
            using (RetryMessageDialog retryMessageDialog = new RetryMessageDialog(errorMessageKey))
            {
                result = retryMessageDialog.ShowDialog(this.pleaseWaitForm);
            }
            return result;
        }
    }
}
