/*
 * Picks the inbox user for a SendToInboxShortcut. The dialog starts with the shortcut's current
 * user name and, when loaded, fills a list box from ApplicationResources.Users. Choosing a list
 * entry copies it into CurrentUserName. SaveData asks the server to validate the name and, on
 * success, stores the name returned by ValidateUser in the shortcut. An empty name, a null result
 * or an exception instead shows a red localized message, re-enables the inactivity timer and
 * returns false.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Galtarix.DES.Input.Common;
using Galtarix.DES.Input.Common.Model.Shortcut;
using Galtarix.DES.Input.Pelvitia.Properties;
using Galtarix.DES.Input.Pelvitia.Util;

namespace Galtarix.DES.Input.Pelvitia.UI.Dialogs
{
    /// <summary>
    /// Picks the user whose inbox receives the scan: typed or chosen from the server's user list,
    /// validated at the server, and written back to the destination in the server's spelling.
    /// </summary>
    public class SelectUserDialog : BaseSelectUserDialog
    {
        /// <summary>
        /// SaveData changes this shortcut in place, and Destination returns the same object.
        /// </summary>
        private readonly SendToInboxShortcut destination;
        private readonly ListBox usersListBox = new ListBox();
        private readonly Label messageLabel = new Label();

        public SelectUserDialog(SendToInboxShortcut destination)
        {
            this.destination = destination;
            titleLabel.Text = PelvitiaClientUIText.dialog_selectuser_title;
            Description = PelvitiaClientUIText.dialog_selectuser_description;
            userNameLabel.Text = PelvitiaClientUIText.dialog_selectuser_label_username_name;
            okButton.Text = PelvitiaClientUIText.common_button_name_ok;
            HelpTitle = HelpText.dialog_selectuser_help_title;
            HelpContent = HelpText.dialog_selectuser_help_content;
            // Prefills the name from the shortcut, so an existing inbox user is already entered.
            CurrentUserName = destination.InboxUserName;

            usersListBox.Name = "usersListBox";
            usersListBox.Location = new Point(236, 100);
            usersListBox.Size = new Size(331, 130);
            usersListBox.TabIndex = 2;
            // Choosing an entry overwrites CurrentUserName. A cleared selection gives a null item
            // and leaves the current name untouched.
            usersListBox.SelectedIndexChanged += (s, e) =>
            {
                if (usersListBox.SelectedItem != null) CurrentUserName = (string)usersListBox.SelectedItem;
            };
            messageLabel.Name = "messageLabel";
            messageLabel.ForeColor = Color.Red;
            messageLabel.Location = new Point(79, 235);
            messageLabel.Size = new Size(600, 60);
            dataEntryPanel.Controls.Add(usersListBox);
            dataEntryPanel.Controls.Add(messageLabel);
        }

        public SendToInboxShortcut Destination
        {
            get { return destination; }
        }

        protected override void OnLoad(EventArgs e)
        {
            // The list is filled before base.OnLoad runs, so the items are in place for the base
            // load logic.
            try
            {
                IList<string> users = ApplicationResources.Instance.Users;
                // A null list leaves the box empty, and a name can still be typed.
                if (users != null)
                {
                    foreach (string user in users) usersListBox.Items.Add(user);
                }
            }
            catch (Exception ex)
            {
                // This failure is only logged, so the dialog still opens with an empty list.
                logger.Error("Reading the user list failed", ex);
            }
            base.OnLoad(e);
        }

        protected override bool SaveData()
        {
            string message = null;
            if (CurrentUserName.Length == 0)
            {
                message = "dialog_selectuser_label_msg_required";
            }
            else
            {
                try
                {
                    // ValidateUser returns a name to store, or null, which selects the failure
                    // message.
                    string userName = ApplicationResources.Instance.ValidateUser(CurrentUserName);
                    if (userName == null)
                    {
                        message = "dialog_selectuser_label_msg_failure";
                    }
                    else
                    {
                        // The name returned by the server, not the typed one, is written to the
                        // shortcut.
                        destination.InboxUserName = userName;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the server call are logged and reported as a message, so
                    // SaveData returns false instead of throwing.
                    logger.Error("User validation failed", ex);
                    message = "error_validate_user_server_operation_exception";
                }
            }
            if (message != null)
            {
                messageLabel.Text = PelvitiaApplicationResources.Instance.ErrorMessage(message);
                // The inactivity timer is re-enabled only on the failure path.
                EnableUserInactivityTimer();
            }
            return message == null;
        }
    }
}
