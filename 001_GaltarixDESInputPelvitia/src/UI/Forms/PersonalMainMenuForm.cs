/*
 * Logged-on main menu that the logged-off menu shows modally after a successful logon. It sets the
 * logged-on help, button and description texts, loads the personal and group shortcuts, and hides
 * inbox shortcuts among the default buttons. Pressing the logon button, now used to log off, or
 * reaching the logged-off timeout sets DialogResult to OK, which ends the modal loop. Closing by
 * any route then stops the inactivity timer and logs the user out.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galtarix.DES.Input.Common;
using Galtarix.DES.Input.Pelvitia.Properties;
using fi6000NS.SDK.Forms;
using Galtarix.DES.Input.Pelvitia.UI.Dialogs;
using Galtarix.DES.Input.Pelvitia.Util;

namespace Galtarix.DES.Input.Pelvitia.UI.Forms
{
    public partial class PersonalMainMenuForm : BaseMainMenuForm
    {
        /// <summary>
        /// True by default; when false, DefaultShortcutButtons also hides the button labelled as
        /// send-to-inbox.
        /// </summary>
        private bool showLoginKFSInbox = true;

        /* Assumption: 
         * This form will always honor Icon type 'Colored'
         */
        public PersonalMainMenuForm()
        {
            InitializeComponent();
            Init();
        }

        public bool ShowLoginKFSInbox
        {
            get { return showLoginKFSInbox; }
            set { showLoginKFSInbox = value; }
        }

        void Init()
        {
            HelpTitle = HelpText.window_mainmenu_logged_on_help_title;
            HelpContent = HelpText.window_mainmenu_logged_on_help_content;


            LogonButton.Text = PelvitiaClientUIText.screen_home_button_logoff_name;
            FormDescription = PelvitiaClientUIText.screen_home_desc_loggedon;

            LogonButton.Click += new EventHandler(LogonButton_Click);

            PersonalAndGroupShortcuts = ApplicationResources.Instance.PersonalAndGroupShortcuts();
        }

        protected override IList<Button> DefaultShortcutButtons
        {
            get 
            {

                //This is for the Inbox button to be hidden 
                //when the device has logged in.
                IList<Button> defaultShortcuts = DestinationShortcutButtonUtil.Instance.GetDefaultDestinationShortcuts(profile, true);
                // Index 0 is read unconditionally, so the list must hold at least one button; that
                // first button is hidden every time.
                int inboxIndex = 0;
                Button toInboxButton = defaultShortcuts[inboxIndex];
                toInboxButton.Visible = false;
                if (!showLoginKFSInbox)
                {
                    foreach (Button btn in defaultShortcuts)
                    {
                        // Matched by displayed text, and the break means only the first matching
                        // button is hidden.
                        if (btn.Text == PelvitiaClientUIText.screen_home_label_destination_sendtoinbox)
                        {
                            btn.Visible = false;
                            break;
                        }
                    }
                }

                return defaultShortcuts; 
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            DisableUserInactivityTimer();
            // Runs whichever way the form closes, so the session ends whenever this menu goes
            // away.
            ApplicationResources.Instance.Logout();
            base.OnFormClosed(e);
        }

        void LogonButton_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, so the logout itself happens in
            // OnFormClosed.
            DialogResult = DialogResult.OK;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Built at load rather than in Init, so the name of the current session is read when
            // the form is shown.
            LogonStatus = string.Format(PelvitiaClientUIText.screen_home_label_authenticated, ApplicationResources.Instance.CurrentlyLoggedInUserName);

            base.OnLoad(e);
        }

        protected override bool HandleReturnToMainMenuLoggedOffTimeout()
        {
            DialogResult = DialogResult.OK;

            return false;
        }
    }
}
