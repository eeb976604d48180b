/*
 * Shows a message in a BaseDialog laid out by the message configuration, with one button that
 * closes it. Its handler ends the dialog as Cancel unless a result was already set; subclasses
 * fill in title, text and icon.
 */
using System;

using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Galtarix.DES.Input.Pelvitia.UI.Dialogs;
using Galtarix.DES.Input.Pelvitia.UI.Controls;
using Galtarix.DES.Input.Pelvitia.Properties;

namespace Galtarix.DES.Input.Pelvitia.UI.Dialogs
{
    /// <summary>
    /// Message dialog class
    /// </summary>
    public partial class MessageDialog : BaseDialog
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public MessageDialog()
            : base(DialogConfiguration.MessageConfiguration)
        {
            InitializeComponent();

            // Adjust the size of the OK button.
            GaltarixButtonUtil.InitializeMediumButton(this.cancelButton);
        }

        private void exitDialog()
        {
            // A result set earlier is kept; only an unset result becomes Cancel.
            if (this.DialogResult == DialogResult.None)
            {
                this.DialogResult = DialogResult.Cancel;
            }

            this.Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            exitDialog();
        }
    }
}
