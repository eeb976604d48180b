using System;
using System.Windows.Forms;

using Galtarix.DES.Input.Pelvitia.UI.Controls;
using Galtarix.DES.Input.Pelvitia.Properties;

namespace Galtarix.DES.Input.Pelvitia.UI.Dialogs
{
    /// <summary>
    /// Warning dialog class
    /// </summary>
    public partial class WarningMessageDialog : MessageDialog
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public WarningMessageDialog() : this(null, "Missing message.", null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">The message</param>
        /// <param name="buttonText">The button text (default is "OK")</param>
        public WarningMessageDialog(string message, string buttonText) : this(null, message, buttonText)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="title">The title (default is "Warning")</param>
        /// <param name="message">The message</param>
        /// <param name="buttonText">The button text (default is "OK")</param>
        public WarningMessageDialog(string title, string message, string buttonText)
        {
            InitializeComponent();

            // A null title falls back to the dialog_title_warning entry. Title and message both go
            // through ErrorMessage, while buttonText is shown exactly as given.
            title = title != null ? title : "dialog_title_warning";
            titleLabel.Text = PelvitiaApplicationResources.Instance.ErrorMessage(title);
            messageLabel.Text = PelvitiaApplicationResources.Instance.ErrorMessage(message);
            cancelButton.Text = buttonText != null ? buttonText : PelvitiaClientUIText.common_button_name_ok;
            messageIcon.Image = Properties.Resources.statusalert_large;

            // The help button is hidden and disabled for warnings and for every dialog derived
            // from this one.
            desHelpButton.Enabled = false;
            desHelpButton.Visible = false;
        }
    }


    /// <summary>
    /// Confirmation dialog class
    /// </summary>
    public partial class ConfirmationDialog : WarningMessageDialog
    {
        /// <summary>
        /// The galtarix button for OK action.
        /// </summary>
        private readonly GaltarixButton okButton;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ConfirmationDialog()
            : base(null, "Missing Message", PelvitiaClientUIText.common_button_name_cancel_formatted)
        {
            InitializeComponent();
            this.okButton = CreateOKButton();
            this.bottomButtonLayoutPanel.Controls.Add(this.okButton);
            this.okButton.Click += new EventHandler(this.OKButton_Click);
        }

        public ConfirmationDialog(string title, string message)
           : base(title, message, PelvitiaClientUIText.common_button_name_cancel_formatted)
        {
            InitializeComponent();

            // Created in code and added to the same panel as cancelButton, after it.
            this.okButton = CreateOKButton();
            this.bottomButtonLayoutPanel.Controls.Add(this.okButton);

            // Adjust the size of the cancel button.
            GaltarixButtonUtil.InitializeMediumCancelButton(this.cancelButton);
            // CreateOKButton attaches no handler, so the OK result is set through this
            // subscription.
            this.okButton.Click += new EventHandler(this.OKButton_Click);

            // OK takes tab index 0 so it receives initial focus. Enter then maps to OK and Esc to
            // cancelButton.
            this.okButton.TabIndex = 0;
            this.cancelButton.TabIndex = 1;
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
        }

        private static GaltarixButton CreateOKButton()
        {
            GaltarixButton okButton = new GaltarixButton();

            okButton.Name = "okButton";
            okButton.Text = PelvitiaClientUIText.common_button_name_ok;

            // Adjust the size of the OK button.
            GaltarixButtonUtil.InitializeMediumButton(okButton);

            return okButton;
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // Set before Close so the caller of ShowDialog receives OK.
            this.DialogResult = DialogResult.OK;

            this.Close();
        }

        /// <summary>
        /// Show confirmation dialog.
        /// </summary>
        /// <returns>A dialog result</returns>
        public static DialogResult ShowConfirmationDialog(Form parent, string title, string message)
        {
            DialogResult dlgResult;

            // The using disposes the dialog, which ShowDialog does not do, after the result has
            // been read. The result is OK, Cancel, or Abort after inactivity.
            using (ConfirmationDialog dlg = new ConfirmationDialog(title, message))
            {
                dlgResult = dlg.ShowDialog(parent);
            }

            return dlgResult;
        }
    }
}
