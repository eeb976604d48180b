/*
 * Base form for a window split into a top bar (title and help button), a middle panel and a bottom
 * panel, which closes itself with DialogResult.Abort when its inactivity timer ticks. OnLoad sets
 * the timer interval and starts the timer, and OnFormClosed stops it. The help button pauses the
 * timer while the help dialog is open. An Abort result from that dialog is passed on as this
 * form's own result. Outside the designer, the timer stays idle until the form loads.
 */
using System;
using System.Windows.Forms;

using Galtarix.DES.Input.Pelvitia.Properties;
using Galtarix.DES.Input.Pelvitia.UI.Dialogs;
using Galtarix.DES.Input.Pelvitia.Util;

namespace Galtarix.DES.Input.Pelvitia.UI.Forms
{
    public class BaseThreePanelForm : fi6000NS.SDK.Forms.FormBase
    {
        #region Private Variables

        private string helpContent;
        private string helpTitle;
        private int timeoutInterval;

        private System.ComponentModel.IContainer components;

        private FlowLayoutPanel topButtonPanel;
        protected Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton DesHelpButton;
        protected Label FormTitle;
        protected Panel BottomPanel;
        protected Panel MiddlePanel;
        protected Panel TopPanel;
        protected UserInactivityTimer autoLogoutTimer;

        #endregion

        #region Constructor

        public BaseThreePanelForm()
        {
            InitializeComponent();
            Init();
        }

        #endregion

        #region Protected Properties

        protected string HelpTitle
        {
            get { return helpTitle; }
            set { helpTitle = value; }
        }

        protected string HelpContent
        {
            get { return helpContent; }
            set { helpContent = value; }
        }

        /// <summary>
        /// Read only in OnLoad, so changing it after load does not affect the running timer; zero
        /// or negative means the application default is used.
        /// </summary>
        protected int TimeoutInterval
        {
            get { return timeoutInterval; }
            set { timeoutInterval = value; }
        }

        #endregion

        #region Protected Methods

        protected void EnableUserInactivityTimer()
        {
            if (!DesignMode)
            {
                autoLogoutTimer.Enable();
            }
        }

        protected void DisableUserInactivityTimer()
        {
            if (!DesignMode) 
            {
                autoLogoutTimer.Disable();
            }
        } 

        /// <summary>
        /// Stopping the timer before Close keeps it from firing again while the form closes; the
        /// Abort result is what a ShowDialog caller receives on timeout.
        /// </summary>
        protected virtual void autoLogoutTimer_Tick(object sender, EventArgs e)
        {
            if (DesignMode)
            {
                return;
            }

            logger.Debug("autoLogoutTimer_Tick after " + autoLogoutTimer.Interval + ": " + Name);
            DisableUserInactivityTimer();
            DialogResult = DialogResult.Abort;
            Close();
        }

        //when the window is loaded, it starts its inactivity timer
        protected override void OnLoad(EventArgs e)
        {
            // The interval is set before base.OnLoad, but the timer starts only after it, so Load
            // handlers run before the countdown begins. Example: TimeoutInterval 0 is replaced by
            // AutoLogoutTime and written back to the property.
            if (!DesignMode)
            {
                if (TimeoutInterval <= 0)
                {
                    TimeoutInterval = PelvitiaApplicationResources.Instance.AutoLogoutTime;
                }
                autoLogoutTimer.Interval = TimeoutInterval;
            }
            base.OnLoad(e);

            EnableUserInactivityTimer();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Only a running timer is stopped here.
            if (autoLogoutTimer.Enabled)
            {
                DisableUserInactivityTimer();
            }

            base.OnFormClosed(e);
        }

        #endregion Protected Methods

        #region Private Variables

        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(BaseThreePanelForm));

        #endregion

        #region Private Methods

        /// <summary>
        /// Must run after InitializeComponent, because DesHelpButton is created there.
        /// </summary>
        private void Init()
        {
            helpTitle = HelpText.default_help_title;
            helpContent = HelpText.default_help_content;

            DesHelpButton.Text = PelvitiaClientUIText.common_button_name_help;
        }

        private void HelpButton_Click(object sender, EventArgs e)
        {
            // Time spent in the modal help dialog is not counted as inactivity.
            DisableUserInactivityTimer();
            ShowHelp();
            EnableUserInactivityTimer();
        }

        //if the help form gets an abort dialog result, this form is closed with the same result.
        private void ShowHelp()
        {
            DialogResult result;
            // The dialog is disposed before its result is acted on.
            using (HelpDialog helpDialog = new HelpDialog(HelpTitle, HelpContent))
            {
                result = helpDialog.ShowDialog(this);
            }
            if (result == DialogResult.Abort)
            {
                DialogResult = result;
                Close();
            }
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// components is passed to the timer's constructor and is disposed in Dispose.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseThreePanelForm));
            this.BottomPanel = new System.Windows.Forms.Panel();
            this.TopPanel = new System.Windows.Forms.Panel();
            this.FormTitle = new System.Windows.Forms.Label();
            this.topButtonPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.DesHelpButton = new Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton();
            this.MiddlePanel = new System.Windows.Forms.Panel();
            this.autoLogoutTimer = new UserInactivityTimer(this.components);
            this.TopPanel.SuspendLayout();
            this.topButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BottomPanel
            // 
            this.BottomPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.BottomPanel, "BottomPanel");
            this.BottomPanel.Name = "BottomPanel";
            // 
            // TopPanel
            // 
            this.TopPanel.BackColor = System.Drawing.Color.Transparent;
            this.TopPanel.Controls.Add(this.FormTitle);
            this.TopPanel.Controls.Add(this.topButtonPanel);
            resources.ApplyResources(this.TopPanel, "TopPanel");
            this.TopPanel.Name = "TopPanel";
            // 
            // FormTitle
            // 
            resources.ApplyResources(this.FormTitle, "FormTitle");
            this.FormTitle.Name = "FormTitle";
            // 
            // topButtonPanel
            // 
            this.topButtonPanel.Controls.Add(this.DesHelpButton);
            resources.ApplyResources(this.topButtonPanel, "topButtonPanel");
            this.topButtonPanel.Name = "topButtonPanel";
            // 
            // DesHelpButton
            // 
            this.DesHelpButton.BackColor = System.Drawing.Color.Transparent;
            this.DesHelpButton.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.DES_titlebar_normal;
            this.DesHelpButton.BackgroundImageDisabled = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.DES_titlebar_disabled;
            this.DesHelpButton.BackgroundImageFocused = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.DES_titlebar_normal_focus;
            resources.ApplyResources(this.DesHelpButton, "DesHelpButton");
            this.DesHelpButton.BackgroundImageMouseOver = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.DES_titlebar_normal;
            this.DesHelpButton.BackgroundImagePressed = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.DES_titlebar_pressed;
            this.DesHelpButton.BackgroundImagePressedFocused = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.DES_titlebar_pressed_focus;
            this.DesHelpButton.FlatAppearance.BorderColor = System.Drawing.Color.PowderBlue;
            this.DesHelpButton.FlatAppearance.BorderSize = 0;
            this.DesHelpButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.DesHelpButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.DesHelpButton.Name = "DesHelpButton";
            this.DesHelpButton.UseVisualStyleBackColor = false;
            this.DesHelpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // MiddlePanel
            // 
            resources.ApplyResources(this.MiddlePanel, "MiddlePanel");
            this.MiddlePanel.Name = "MiddlePanel";
            // 
            // autoLogoutTimer
            // 
            this.autoLogoutTimer.Tick += new System.EventHandler(this.autoLogoutTimer_Tick);
            // 
            // BaseThreePanelForm
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.form_background;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.MiddlePanel);
            this.Controls.Add(this.TopPanel);
            this.Controls.Add(this.BottomPanel);
            this.Name = "BaseThreePanelForm";
            this.TopPanel.ResumeLayout(false);
            this.topButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
