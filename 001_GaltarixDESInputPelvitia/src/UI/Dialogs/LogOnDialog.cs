/*
 * A log-on dialog built on BaseSelectUserDialog. It adds a masked password box and a red message
 * label to the shared data-entry panel. SaveData checks the entered name and calls
 * ApplicationResources.Login. For an empty name, a false Login result or an exception, it shows a
 * localized error, re-enables the inactivity timer and returns false; it returns true only when
 * Login returns true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Galtarix.DES.Input.Common;
using Galtarix.DES.Input.Pelvitia.Properties;
using Galtarix.DES.Input.Pelvitia.Util;

namespace Galtarix.DES.Input.Pelvitia.UI.Dialogs
{
    /// <summary>
    /// Asks for user name and password and logs the user on at the server. Stays open with a
    /// message while the name is empty or the log on fails.
    /// </summary>
    public class LogOnDialog : BaseSelectUserDialog
    {
        private readonly Label passwordLabel = new Label();
        private readonly TextBox passwordTextBox = new TextBox();
        private readonly Label messageLabel = new Label();

        public LogOnDialog()
        {
            titleLabel.Text = PelvitiaClientUIText.dialog_logon_title;
            Description = PelvitiaClientUIText.dialog_logon_description;
            userNameLabel.Text = PelvitiaClientUIText.dialog_logon_label_username_name;
            okButton.Text = PelvitiaClientUIText.common_button_name_ok;
            HelpTitle = HelpText.dialog_logon_help_title;
            HelpContent = HelpText.dialog_logon_help_content;

            passwordLabel.AutoSize = true;
            passwordLabel.Location = new Point(79, 109);
            passwordLabel.Text = PelvitiaClientUIText.dialog_logon_label_password_name;
            passwordTextBox.Name = "passwordTextBox";
            passwordTextBox.Font = userNameTextBox.Font;
            passwordTextBox.Location = new Point(236, 104);
            passwordTextBox.Size = userNameTextBox.Size;
            // Shows the system password character instead of the typed text.
            passwordTextBox.UseSystemPasswordChar = true;
            // TabIndex 2 orders the password box after any controls in the same panel with
            // TabIndex 0 or 1.
            passwordTextBox.TabIndex = 2;
            messageLabel.Name = "messageLabel";
            messageLabel.ForeColor = Color.Red;
            messageLabel.Location = new Point(79, 160);
            messageLabel.Size = new Size(600, 80);
            dataEntryPanel.Controls.Add(passwordLabel);
            dataEntryPanel.Controls.Add(passwordTextBox);
            dataEntryPanel.Controls.Add(messageLabel);
        }

        protected override bool SaveData()
        {
            // Holds an error message key. It stays null on success, and the return value at the
            // end is decided by that test.
            string message = null;
            if (CurrentUserName.Length == 0)
            {
                message = "dialog_logon_label_msg_required";
            }
            else
            {
                try
                {
                    // The password is read straight from the box and not kept in a field. A false
                    // result selects the failure message.
                    if (!ApplicationResources.Instance.Login(CurrentUserName, passwordTextBox.Text))
                    {
                        message = "dialog_logon_label_msg_failure";
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is logged and turned into a message key, so the caller gets
                    // false rather than the exception.
                    logger.Error("Log on failed", ex);
                    message = "error_logon_server_operation_exception";
                }
            }
            if (message != null)
            {
                // ErrorMessage turns the key into the display text.
                messageLabel.Text = PelvitiaApplicationResources.Instance.ErrorMessage(message);
                // The inactivity timer is re-enabled only on the failure path.
                EnableUserInactivityTimer();
            }
            return message == null;
        }
    }
}
