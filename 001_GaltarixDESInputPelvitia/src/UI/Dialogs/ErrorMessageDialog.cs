/*
 * Shows an error as a modal message box built on the controls and layout inherited from
 * MessageDialog. The title, message and button text all go through
 * PelvitiaApplicationResources.Instance.ErrorMessage. A null title falls back to the error title,
 * and a null button text falls back to an OK caption. ShowErrorMessage wraps construction, modal
 * display and disposal in one call.
 */
using Galtarix.DES.Input.Pelvitia.Properties;
using System.Drawing;
using System.Windows.Forms;

namespace Galtarix.DES.Input.Pelvitia.UI.Dialogs
{
    public class ErrorMessageDialog : MessageDialog
    {
        private System.ComponentModel.IContainer components = null;

        #region Construction/Initialization

        /// <summary>
        /// With no arguments it shows a fixed placeholder message, the default error title and the
        /// OK caption.
        /// </summary>
        public ErrorMessageDialog() : this(null, "Missing error message.", null) { }

        public ErrorMessageDialog(string errorMessageOrKey, string buttonText)
            : this(null, errorMessageOrKey, buttonText)
        { }

        public ErrorMessageDialog(string titleOrKey, string errorMessageOrKey, string buttonTextOrKey)
        {
            // InitializeComponent must run first because it applies resource values to
            // messageLabel and the form. The texts set after it are the ones the dialog shows.
            InitializeComponent();
            this.messageLabel.Text = PelvitiaApplicationResources.Instance.ErrorMessage(errorMessageOrKey, new string[] { errorMessageOrKey });
            // Only null picks the default. Any other value, even an empty string, is passed to
            // ErrorMessage.
            this.titleLabel.Text = titleOrKey == null ? PelvitiaClientUIText.dialog_title_error : PelvitiaApplicationResources.Instance.ErrorMessage(titleOrKey);
            this.cancelButton.Text = buttonTextOrKey == null ? PelvitiaClientUIText.common_button_name_ok : PelvitiaApplicationResources.Instance.ErrorMessage(buttonTextOrKey);
            this.messageIcon.Image = Resources.statuserror_large;

            // Disable & Hide Help button
            this.desHelpButton.Enabled = false;
            this.desHelpButton.Visible = false;
        }

        /// <summary>
        /// Static helper function to show an error message dialog
        /// </summary>
        public static DialogResult ShowErrorMessage(Form parent, string title, string message)
        {
            // The using block disposes the dialog once ShowDialog returns, so the caller keeps
            // only the DialogResult of whatever closed it.
            using (ErrorMessageDialog dlg = new ErrorMessageDialog(title, message, null))
            {
                return dlg.ShowDialog(parent);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorMessageDialog));
            ((System.ComponentModel.ISupportInitialize)(this.messageIcon)).BeginInit();
            this.topPanel.SuspendLayout();
            this.baseFillPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            resources.ApplyResources(this.messageLabel, "messageLabel");
            // 
            // ErrorMessageDialog
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "ErrorMessageDialog";
            ((System.ComponentModel.ISupportInitialize)(this.messageIcon)).EndInit();
            this.topPanel.ResumeLayout(false);
            this.baseFillPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
