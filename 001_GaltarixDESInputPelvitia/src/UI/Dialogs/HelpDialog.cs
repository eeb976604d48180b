/*
 * A modal help window using the HelpConfiguration preset. It shows a title prefixed by a help
 * keyword, a block of content text and a single OK button. The parameterless constructor supplies
 * default help text. Either way, the dialog hides its own help button and closes with
 * DialogResult.OK when OK is pressed.
 */
using Galtarix.DES.Input.Pelvitia.Properties;
using Galtarix.DES.Input.Pelvitia.UI.Controls;
using Galtarix.DES.Input.Pelvitia.Util;
using System.Text;
using System.Windows.Forms;


namespace Galtarix.DES.Input.Pelvitia.UI.Dialogs
{
    public partial class HelpDialog : BaseDialog
    {
        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public HelpDialog()
            : this(HelpText.default_help_title,
                   HelpText.default_help_content)
        {
        }

        public HelpDialog(string title, string content)
            : base(DialogConfiguration.HelpConfiguration)
        {
            InitializeComponent();

            // Hide the help button because we're already displaying help.
            this.ClientHelpButton.Visible = false;
            this.ClientHelpButton.Enabled = false;
                        
            // Set the title.
            StringBuilder s = new StringBuilder(HelpText.default_help_keyword).Append(" ").Append(title);
            // The title is the help keyword, one space, then the given title.
            this.titleLabel.Text = s.ToString();

            // Set the content.
            this.helpContent.Text = content;

            // Setup the localized text for all the buttons.
            GaltarixButtonUtil.InitializeMediumButton(this.okButton);
            this.okButton.Text = PelvitiaClientUIText.common_button_name_ok;
        }

        #endregion

        #region Event Handlers

        private void exitDialog()
        {
            // The designer gives okButton DialogResult.Cancel, and WinForms applies that before
            // raising Click. Setting OK here overrides it, so clicking OK, pressing Enter or
            // pressing Esc all end with OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void okButton_Click(object sender, System.EventArgs e)
        {
            this.exitDialog();
        }

        #endregion
    }
}
