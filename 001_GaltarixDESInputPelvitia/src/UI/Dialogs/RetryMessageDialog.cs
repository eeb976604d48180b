/*
 * Extends ErrorMessageDialog with a Retry button in the bottom button panel, beside a restyled
 * Cancel button. Clicking Retry sets DialogResult.Retry and closes the dialog. Through
 * AcceptButton and CancelButton, Enter triggers Retry and Escape triggers Cancel. ShowRetryMessage
 * creates the dialog, initializes it with a configuration, shows it modally and disposes it, all
 * in one call.
 */
using System;
using System.Windows.Forms;

using Galtarix.DES.Input.Pelvitia.UI.Controls;
using Galtarix.DES.Input.Pelvitia.Properties;

namespace Galtarix.DES.Input.Pelvitia.UI.Dialogs
{
    /// <summary>
    /// Error message with a Retry button next to Cancel. Returns Retry, Cancel, or Abort after
    /// inactivity.
    /// </summary>
    public class RetryMessageDialog : ErrorMessageDialog
    {
        private readonly GaltarixButton retryButton;

        /// <summary>
        /// Uses no title and the standard Retry caption.
        /// </summary>
        public RetryMessageDialog(string errorMessageKey)
            : this(null, errorMessageKey, PelvitiaClientUIText.screen_home_button_retry_name)
        {
        }

        public RetryMessageDialog(string title, string errorMessageKey, string retryButtonText)
            : base(title, errorMessageKey, null)
        {
            cancelButton.Text = PelvitiaClientUIText.common_button_name_cancel_formatted;
            GaltarixButtonUtil.InitializeMediumCancelButton(cancelButton);

            retryButton = new GaltarixButton();
            retryButton.Name = "retryButton";
            retryButton.Text = retryButtonText;
            GaltarixButtonUtil.InitializeMediumButton(retryButton);
            retryButton.Click += new EventHandler(RetryButton_Click);
            bottomButtonLayoutPanel.Controls.Add(retryButton);

            // Retry gets a lower tab index than Cancel, so it comes first in the tab order.
            retryButton.TabIndex = 0;
            cancelButton.TabIndex = 1;
            AcceptButton = retryButton;
            CancelButton = cancelButton;
        }

        private void RetryButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Retry;
            Close();
        }

        public static DialogResult ShowRetryMessage(string title, string message, string retryButtonText, DialogConfiguration configuration)
        {
            using (RetryMessageDialog dlg = new RetryMessageDialog(title, message, retryButtonText))
            {
                // Init runs with the configuration before the dialog is shown. ShowDialog's result
                // is returned from inside the using block, and the form is disposed on the way
                // out.
                dlg.Init(configuration);
                return dlg.ShowDialog();
            }
        }
    }
}
