/*
 * The informational variant of MessageDialog. It shows the info icon, an OK button and a message
 * resolved through PelvitiaApplicationResources.Instance.ErrorMessage, using the information title
 * when none is given. Every constructor chains into the two-argument one.
 */
using Galtarix.DES.Input.Pelvitia.Properties;
using System.Drawing;
using System.Windows.Forms;

namespace Galtarix.DES.Input.Pelvitia.UI.Dialogs
{
    public class InfoMessageDialog : MessageDialog
    {
        private System.ComponentModel.IContainer components = null;

        #region Construction

        /// <summary>
        /// Passes an empty message and a null title, so the title falls back to the information
        /// text.
        /// </summary>
        public InfoMessageDialog() : this("") { }

        public InfoMessageDialog(string messageOrKey) : this(null, messageOrKey) { }

        public InfoMessageDialog(string titleOrKey, string messageOrKey)
        {
            InitializeComponent();

            // Only null selects the default title. An empty string is still handed to
            // ErrorMessage.
            if (titleOrKey != null)
            {
                this.titleLabel.Text = PelvitiaApplicationResources.Instance.ErrorMessage(titleOrKey);
            }
            else
            {
                this.titleLabel.Text = PelvitiaClientUIText.dialog_title_information;
            }
            this.messageIcon.Image = Resources.statusinfo_large;
            this.messageLabel.Text = PelvitiaApplicationResources.Instance.ErrorMessage(messageOrKey);
            this.cancelButton.Text = PelvitiaClientUIText.common_button_name_ok;
            // Disable & Hide Help button
            this.desHelpButton.Enabled = false;
            this.desHelpButton.Visible = false;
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

        /// <summary>
        /// Creates the container that Dispose releases. The Text set here is the window caption,
        /// which is separate from titleLabel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "InfoMessageDialog";
        }

        #endregion
    }
}
