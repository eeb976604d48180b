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
    public partial class MainMenuForm : BaseMainMenuForm
    {
        /* Assumption: 
         * This form will always have Icon type 'Colored'
         */
        public MainMenuForm()
        {
            InitializeComponent();
            Init();
        }

        protected override IList<Button> DefaultShortcutButtons
        {
            get { return DestinationShortcutButtonUtil.Instance.GetDefaultDestinationShortcuts(profile, false); }
        }

        private void Init()
        {
            FormDescription = PelvitiaClientUIText.screen_home_desc_loggedoff;
            LogonStatus = PelvitiaClientUIText.screen_home_label_notauthenticated;
            LogonButton.Text = PelvitiaClientUIText.screen_home_button_logon_name;
            LogonButton.Click += new EventHandler(LogonButton_Click);

            HelpTitle = HelpText.window_mainmenu_logged_off_help_title;
            HelpContent = HelpText.window_mainmenu_logged_off_help_content;
            FormClosing += new FormClosingEventHandler(MainMenuForm_FormClosing);
        }

        // Set while one exit press is declined: Mono raises closing for the exit button's result
        // and for the result HandleExitButton sets (Close follows only when a result stays), and
        // the question is asked once.
        private bool exitDeclined;

        void MainMenuForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (exitDeclined)
            {
                e.Cancel = true;
                DialogResult = DialogResult.None;
                return;
            }
            // Only warns when documents are still queued; with an empty queue the form closes with
            // no prompt.
            if (ApplicationResources.Instance.RequestQueue.Size > 0)
            {
                // The count fills the first placeholder and "s" the second, so 1 gives "1
                // document" and 3 gives "3 documents".
                var message = string.Format(ErrorMessages.Warning_Documents_In_Queue,
                    ApplicationResources.Instance.RequestQueue.Size,
                    ApplicationResources.Instance.RequestQueue.Size > 1 ? "s" : "");
                var confirmCloseForm = new ConfirmationDialog(ErrorMessages.Warning_Documents_In_Queue_Title, message);
                var dialogResult = confirmCloseForm.ShowDialog();
                confirmCloseForm.Dispose();

                // Only Cancel keeps the form open; any other result lets the close go ahead while
                // documents remain queued.
                if (DialogResult.Cancel == dialogResult)
                {
                    e.Cancel = true;
                    // Cleared so that the modal loop does not take the exit button's result as a
                    // new close request and ask again.
                    DialogResult = DialogResult.None;
                    exitDeclined = true;
                    BeginInvoke(new MethodInvoker(() => exitDeclined = false));
                }
            }
        }

        protected override void AddDestinationShortcutButtons()
        {
            base.AddDestinationShortcutButtons();

            foreach (Button button in DestinationShortcutsPanel.Controls)
            {
                // Buttons with a null Tag are treated as log on buttons; tagged destination
                // buttons keep only their base handlers.
                if (button.Tag == null) //add our logon handler only to log on buttons
                {
                    button.Click += new EventHandler(LogonButton_Click);
                }
            }
        }

        /// <summary>
        /// The logged-off home screen always allows exit without asking.
        /// </summary>
        protected override DialogResult HandleExitButton()
        {
            return DialogResult.OK;
        }

        void LogonButton_Click(object sender, EventArgs e)
        {
            // The inactivity timer is paused for the whole log on and personal menu session, so it
            // cannot fire on this form while those dialogs are modal.
            DisableUserInactivityTimer();
            LogOn();
            EnableUserInactivityTimer();
        }

        private void LogOn()
        {
            // Log on is followed by the personal menu only on OK; any other result ends the
            // sequence here.
            DialogResult dr = ShowLogOnDialog();

            HandleAutoLogOffDialogResult(dr);

            if (dr == DialogResult.OK)
            {
                DialogResult dr1 = ShowPersonalMainMenu();

                HandleAutoLogOffDialogResult(dr1);

                // Cancel from the personal menu is forwarded to the exit button, so it goes
                // through the normal exit path.
                if (DialogResult.Cancel == dr1)
                {
                    ExitButton.PerformClick();
                }
            }
        }

        /// <summary>
        /// Abstraction method to allow the LogOnDialog to be overridden or add additional behavior.  (Testability)
        /// </summary>
        protected virtual DialogResult ShowLogOnDialog()
        {
            DialogResult dr;
            using ( LogOnDialog logOnDialog = new LogOnDialog() )
            {
                dr = logOnDialog.ShowDialog(this);
            }
            return dr;
        }

        /// <summary>
        /// Abstraction method to allow the PersonalMainMenuForm to be overridden or add additional behavior.  (Testability)
        /// </summary>
        protected virtual DialogResult ShowPersonalMainMenu()
        {
            DialogResult dr;
            using ( PersonalMainMenuForm personalMainMenu = new PersonalMainMenuForm() )
            {
                // After Abort the menu state is not copied back, since the form must not be used
                // once an auto log off has occurred.
                dr = personalMainMenu.ShowDialog(this);
                // HandleAutoLogOffDialogResult() will show AutoLogOffOccurredForm if dr == DialogResult.
                // Abort;
                // and will error-out if the form is subsequently used.
                if ( DialogResult.Abort != dr )
                {
                    ScanStatus = personalMainMenu.ScanStatus;
                    Refresh();
                }
            }

            return dr;
        }
    }
}
