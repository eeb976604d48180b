using System;
using System.Drawing;
using System.Windows.Forms;

using log4net;

namespace Galtarix.DES.Input.Pelvitia.UI.Dialogs
{
    /// <summary>
    /// This is the base dialog used for all pelvitia dialogs.
    /// It contains common UI elements.
    /// </summary>
    public partial class BaseDialog : fi6000NS.SDK.Forms.FormDialog
    {
        #region Instance variables

        /// <summary>
        /// Logger
        /// </summary>
        protected readonly ILog logger = LogManager.GetLogger(typeof(BaseDialog));

        /// <summary>
        /// Passed unchanged to HelpDialog. Nothing in this class sets these two fields, so derived
        /// dialogs fill them through HelpTitle and HelpContent.
        /// </summary>
        private string helpContent;
        private string helpTitle;
        /// <summary>
        /// Used only to number help-button entries in the debug log.
        /// </summary>
        private int count;
        /// <summary>
        /// Set while the help dialog is open, so repeated clicks or Enter presses cannot open a
        /// second one.
        /// </summary>
        private bool inEventHandler;

        #endregion Instance variables

        /// <summary>
        /// Initializes a new instance of the BaseDialog class.
        /// </summary>
        public BaseDialog()
                : base()
        {
            this.InitializeComponent();
            this.InitializeHelpButton();

            // Set the key before the image. Assigning BackgroundImage raises
            // BackgroundImageChanged, whose handler makes the pixels of the current key
            // transparent.
            this.BackColor = Color.Purple;
            this.TransparencyKey = Color.Purple;
            this.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.BGDialog1;
        }

        /// <summary>
        /// Initializes a new instance of the BaseDialog class.
        /// </summary>
        /// <param name="configuration">DialogConfiguration object</param>
        public BaseDialog(DialogConfiguration configuration)
                : base()
        {
            this.InitializeComponent();

            // Init changes size, docking and the image, and suspending layout lets them apply in a
            // single pass.
            this.SuspendLayout();

            this.Init(configuration);
            this.InitializeHelpButton();

            this.ResumeLayout();
        }

        /// <summary>
        /// Gets the help button. This is required so that the client can attach click events to the button.
        /// </summary>
        protected Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton ClientHelpButton
        {
            get
            {
                return this.desHelpButton;
            }
        }

        /// <summary>
        /// Must run after InitializeComponent, which creates desHelpButton.
        /// </summary>
        private void InitializeHelpButton()
        {
            // Init help button
            UI.Controls.GaltarixSmallButtonUtil.InitializeSmallButton(this.desHelpButton);
            this.desHelpButton.Text = Properties.PelvitiaClientUIText.common_button_name_help;
        }

        /// <summary>
        /// This is used to initialize the dialogs.
        /// </summary>
        /// <param name="configuration">DialogConfiguration object</param>
        protected void Init(DialogConfiguration configuration)
        {
            // With a null configuration the designer defaults stay: BGDialog3 with a purple key.
            if (configuration != null)
            {
                // Without an image the designed size and title bar layout are kept, and only the
                // transparency color changes.
                if (configuration.BackgroundImage != null)
                {
                    // The form takes the image's exact size so the shaped outline fills it. OnLoad
                    // repeats this.
                    this.Size = configuration.BackgroundImage.Size;
                    // This raises BackgroundImageChanged while the previous key is still set. The
                    // explicit call below reapplies transparency with the configured key.
                    this.BackgroundImage = configuration.BackgroundImage;

                    this.topPanel.Height = configuration.TitleBarHeight;

                    this.topButtonPanel.Dock = DockStyle.Right;
                    this.titleLabel.Dock = DockStyle.Fill;
                }

                this.TransparencyKey = configuration.TransparencyColor;
                // BackColor equals the key, so any area the image does not cover is see-through as
                // well.
                this.BackColor = this.TransparencyKey;

                this.FixTransparencyBug();
            }
        }

        /// <summary>
        /// Fixes a .NET transparency bug, see http://social.msdn.microsoft.com/forums/en-US/winforms/thread/0d18a7e4-85e4-4f6b-ab4c-91bcd83c1bcd
        /// </summary>
        private void FixTransparencyBug()
        {
            // The background must be a Bitmap or null. Any other Image type makes this cast throw
            // InvalidCastException.
            Bitmap background = (Bitmap)this.BackgroundImage;
            if (background != null)
            {
                Color transparencyKey = this.TransparencyKey;

                // This line causes small color changes in the bitmap data.
                // The fix is to put the color back to the color in TrnasparencyKey.
                background.MakeTransparent(transparencyKey);
                this.BackgroundImage = background;
                this.TransparencyKey = transparencyKey;
            }
        }

        /// <summary>
        /// This method stars the auto logout timer. This method is NOP if it is in design mode.
        /// </summary>
        protected void EnableUserInactivityTimer()
        {
            // Skipped in the designer, so the timer cannot close a form that is being edited.
            if (this.DesignMode == false)
            {
                this.autoLogoutTimer.Enable();
            }
        }

        #region override methods

        /// <summary>
        /// This method is called when form's load event is fired
        /// </summary>
        /// <param name="e">OnLoad event args</param>
        protected override void OnLoad(EventArgs e)
        {
            // Set before base.OnLoad raises Load and before the timer is started below.
            if (this.DesignMode == false)
            {
                this.autoLogoutTimer.Interval = 
                    PelvitiaApplicationResources.Instance.AutoLogoutTime;
            }

            base.OnLoad(e);
            this.SuspendLayout();

            // The image is drawn at its natural size from the top-left, so it lines up pixel for
            // pixel with the form size set next. BackgroundImage must not be null by this point.
            this.BackgroundImageLayout = ImageLayout.None;
            this.Size = this.BackgroundImage.Size;
            
            if (this.Parent != null || this.Owner != null)
            {
                this.CenterToParent();
            }
            else
            {
                this.CenterToScreen();
            }

            // The timer starts only after the form has been sized and centered.
            this.EnableUserInactivityTimer();

            this.ResumeLayout(true);
        }

        /// <summary>
        /// This method is called when the form is closed.
        /// </summary>
        /// <param name="e">Form closed event args</param>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Stopped before the base close runs, so no later tick calls Close on a closed form.
            this.DisableUserInactivityTimer();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// This method to stop the auto logout timer.
        /// </summary>
        protected void DisableUserInactivityTimer()
        {
            this.autoLogoutTimer.Disable();
        }
        #endregion override methods

        /// <summary>
        /// This is used to set and retrieve the help title.
        /// </summary>
        protected string HelpTitle
        {
            get
            {
                return this.helpTitle;
            }

            set
            {
                this.helpTitle = value;
            }
        }

        /// <summary>
        /// This is used to set and retrieve the help content.
        /// </summary>
        protected string HelpContent
        {
            get
            {
                return this.helpContent;
            }

            set
            {
                this.helpContent = value;
            }
        }
        
        /// <summary>
        /// Event handler for auto logout timeout. Closes the dialog and set the return value as abort.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event args</param>
        private void AutoLogoutTimer_Tick(object sender, EventArgs e)
        {
            if (this.DesignMode == false)
            {
                // Abort lets the caller of ShowDialog tell an inactivity timeout apart from OK or
                // Cancel.
                this.DialogResult = DialogResult.Abort;
                this.Close();
            }
        }

        /// <summary>
        /// Stupid method which is called when the background image is updated.
        /// This method is called because of a bug/problem in .MakeTransparent:
        /// http://msdn.microsoft.com/en-us/library/system.drawing.bitmap.maketransparent.aspx.
        /// </summary>
        /// <param name="sender">Event sender (unused)</param>
        /// <param name="e">Event args</param>
        private void BaseDialog_BackgroundImageChanged(object sender, EventArgs e)
        {
            this.FixTransparencyBug();
        }

        #region Help button event handler

        /// <summary>
        /// Called when the Help button is pressed.
        /// Call the help dialog to display the information.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event args</param>
        protected void HelpButton_Click(object sender, EventArgs e)
        {
            logger.DebugFormat("HelpButton_Click: InEventHandler={0}", InEventHandler);

            if (!InEventHandler)
            {
                InEventHandler = true;
                logger.Debug("Enter HelpButton_Click: " + (++count));

                // Paused so this dialog does not time out behind the help dialog.
                DisableUserInactivityTimer();

                ShowHelp();

                EnableUserInactivityTimer();

                logger.Debug("Exit HelpButton_Click: " + count);
                InEventHandler = false;
            }
        }

        private void ShowHelp()
        {
            HelpDialog dlg = new HelpDialog(HelpTitle, HelpContent);
            DialogResult result = ShowHelpDialog(dlg, this);
            // ShowDialog does not dispose the form it shows, so the dialog is disposed here once
            // its result has been read.
            dlg.Dispose();
            // Check for timer expiration
            if (DialogResult.Abort == result)
            {
                // Abort from the help dialog means inactivity ran out there, so this dialog also
                // closes with Abort.
                DialogResult = result;
                Close();
            }
        }

        /// <summary>
        /// Show the help dialog and return the result
        /// </summary>
        /// <param name="helpDialog">Help dialog</param>
        /// <param name="owner">Parent window</param>
        /// <returns>The dialog result</returns>
        protected virtual DialogResult ShowHelpDialog(HelpDialog helpDialog, IWin32Window owner)
        {
            // Overridable to change how help is shown. ShowHelp relies only on the returned
            // result.
            return helpDialog.ShowDialog(owner);
        }

        /// <summary>  
        ///   Q316431: Keyboard ENTER key press is repeatable  
        /// </summary>  
        /// <value>  
        ///   <c>true</c> if [in event handler]; otherwise, <c>false</c>.  
        /// </value>  
        protected virtual bool InEventHandler
        {
            get
            {
                return inEventHandler;
            }
            set
            {
                inEventHandler = value;
            }
        }

        #endregion
    }
}
