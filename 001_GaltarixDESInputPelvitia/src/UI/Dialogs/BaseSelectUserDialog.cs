using System;
using System.Windows.Forms;

namespace Galtarix.DES.Input.Pelvitia.UI.Dialogs
{
    using Controls;
    using Properties;

    /// <summary>
    /// This is the base dialog used for all the pages that requires a user name.
    /// (e.g. LogOff).
    /// </summary>
    public partial class BaseSelectUserDialog : BaseDialog
    {
        /// <summary>
        /// Initializes a new instance of the BaseSelectUserDialog class.
        /// </summary>
        public BaseSelectUserDialog()
                : base(DialogConfiguration.LogOnConfiguration)
        {
            this.InitializeComponent();

            this.desHelpButton.Enabled = true;
            this.desHelpButton.Visible = true;

            this.InitializeCancelButton();
            // The base dialog never subscribes HelpButton_Click; each derived dialog that offers
            // help wires it itself.
            this.desHelpButton.Click += new EventHandler(this.HelpButton_Click);
        }

        /// <summary>
        /// Gets and sets the description for the dialog.
        /// </summary>
        protected string Description
        {
            get
            {
                return this.descriptionLabel.Text;
            }

            set
            {
                this.descriptionLabel.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the user name.
        /// </summary>
        protected string CurrentUserName
        {
            get
            {
                // Only the getter trims. After setting " abc ", the getter returns "abc".
                return this.userNameTextBox.Text.Trim();
            }

            set
            {
                this.userNameTextBox.Text = value;
            }
        }

        private void InitializeCancelButton()
        {
            this.cancelButton.Text = PelvitiaClientUIText.common_button_name_cancel_formatted;
            GaltarixButtonUtil.InitializeMediumCancelButton(this.cancelButton);
        }

        #region Overrides of dialog methods and event handlers

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Focus only succeeds on a visible control, so it runs in OnShown after base raises
            // Shown.
            this.userNameTextBox.Focus();
        }

        /// <summary>
        /// Called when OK button is pressed.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event args</param>
        private void okButton_Click(object sender, EventArgs e)
        {
            this.DisableUserInactivityTimer();
            
            if (this.ValidateChildren() == false)
            {
                // okButton has no DialogResult: the form's stays None and the dialog open; OK is set
                // only once SaveData accepts the entry.
                this.DialogResult = DialogResult.None;
                // Restarted only when the dialog stays open.
                this.EnableUserInactivityTimer();
            }
            else if (this.SaveData())
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Runs only after every child control validates. It accepts the entry by default.
        /// </summary>
        /// <returns>true when the entry is accepted and the dialog closes with OK.</returns>
        protected virtual bool SaveData()
        {
            return true;
        }

        #endregion Overrides of dialog methods and event handlers
    }
}
