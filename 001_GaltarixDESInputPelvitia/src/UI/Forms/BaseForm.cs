using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using fi6000NS.SDK.Forms;
using Galtarix.DES.Input.Pelvitia.Util;
using Galtarix.DES.Input.Pelvitia.UI.Controls;
using Galtarix.DES.Input.Pelvitia.UI.Dialogs;
using Galtarix.DES.Input.Pelvitia.Properties;

namespace Galtarix.DES.Input.Pelvitia.UI.Forms
{
	/// <summary>
	/// This Form is the base class for all pelvitia user interface forms.
	/// </summary>
	public class BaseForm : FormBase
	{
		// logging variable
		private static readonly ILog logger = LogManager.GetLogger(typeof(BaseForm));

		#region Private Members
		private string helpContent;
		private string helpTitle;
		private bool inEventHandler;
		private string scanStatusText;
		#endregion Private Members

		#region Design-time Components

		private IContainer components;
		private Panel topPanel;
		private Panel middlePanel;
		private Panel formTitleDescriptionPanel;
		protected FlowLayoutPanel topBottonPanel;
		protected Panel topAuthenticationStatusPanel;
		protected FlowLayoutPanel bottomButtonPanel;
		protected GaltarixButton logonButton;
		protected GaltarixButton desHelpButton;
		private PictureBox galtarixLogoImage;
		protected Label authenticationStatusLabel;
		protected Panel formDescriptionPanel;
		protected Panel formTitlePanel;
		protected Label formTitleLabel;
		protected Label formDescriptionLabel;
		protected GaltarixButton exitButton;
		private Panel scanStatusPanel;
		private Label scanStatusLabel;
		private PictureBox scanStatusIcon;
		protected Panel contentPanel;
		protected UserInactivityTimer autoLogoutTimer;

		#endregion Design-time Components

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the BaseForm class.
		/// </summary>
		public BaseForm()
		{
			this.InitializeComponent();
			// Each form starts with the default help text; derived forms replace it through
			// HelpTitle and HelpContent.
			this.helpTitle = HelpText.default_help_title;
			this.helpContent = HelpText.default_help_content;
			this.desHelpButton.Text = Properties.PelvitiaClientUIText.common_button_name_help;
			this.exitButton.Text = Properties.PelvitiaClientUIText.screen_home_button_exit_name;
		}

		#endregion Constructors
		
		#region Protected Properties

		/// <summary>
		/// Gets or sets the form title.
		/// </summary>
		protected string FormTitle
		{
			get
			{
				return this.formTitleLabel.Text;
			}
			set
			{
				this.formTitleLabel.Text = value;
			}
		}

		/// <summary>
		/// Gets or sets the form description.
		/// </summary>
		protected string FormDescription
		{
			get
			{
				return this.formDescriptionLabel.Text;
			}
			set
			{
				this.formDescriptionLabel.Text = value;
			}
		}

		/// <summary>
		/// Gets or sets the logon status text.
		/// </summary>
		protected string LogonStatus
		{
			get
			{
				return this.authenticationStatusLabel.Text;
			}

			set
			{
				this.authenticationStatusLabel.Text = value;
			}
		}

		/// <summary>
		/// Gets or sets the scan status text.
		/// </summary>
		public string ScanStatus
		{
			get
			{
				return this.scanStatusText;
			}

			set
			{
				// The raw value is kept apart from the label text, so the getter returns it
				// without the format added by the label.
				this.scanStatusText = value;
				bool showLabel = !String.IsNullOrEmpty(value);
				// An empty or null status hides the whole panel instead of showing the format text
				// with nothing filled in.
				this.scanStatusLabel.Text = showLabel ? String.Format(Properties.PelvitiaClientUIText.screen_home_label_scanstatus, value) : "";
				this.scanStatusPanel.Visible = showLabel;
			}
		}

		/// <summary>
		/// Gets or sets the content for help dialog.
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
		/// Gets or sets the title for the help dialog box.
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
		/// Gets a value indicating whether the form's scan status text display is visible.
		/// </summary>
		protected bool ScanStatusVisible
		{
			get
			{
				return this.scanStatusPanel.Visible;
			}
		}

		/// <summary>
		/// Gets the desHelpButton.
		/// </summary>
		protected GaltarixButton DESHelpButton
		{
			get { return this.desHelpButton; }
		}

		/// <summary>
		/// Gets the logon button.
		/// </summary>
		protected GaltarixButton LogonButton
		{
			get { return this.logonButton; }
		}

		/// <summary>
		/// Gets the Exit button.
		/// </summary>
		protected GaltarixButton ExitButton
		{
			get { return this.exitButton; }
		}

		/// <summary>
		/// Gets the user control content panel.
		/// </summary>
		protected Panel ContentPanel
		{
			get { return this.contentPanel; }
		}

		/// <summary>
		/// Gets or sets a value which indicates whether or not we are currently inside of an event
		/// handler.
		/// </summary>
		protected virtual bool InEventHandler
		{
			// Derived forms set this around their own modal steps so that the logout tick and help
			// button keep away from them.
			set
			{
				this.inEventHandler = value;
			}

			get
			{
				return this.inEventHandler;
			}
		}
		#endregion Protected Properties

		#region Protected Methods

		/// <summary>
		/// Enables the user inactivity timer.
		/// </summary>
		protected virtual void EnableUserInactivityTimer()
		{
            // At design time the application resources may not be present, so the timer is neither
            // configured nor started.
            if (!this.DesignMode)
            {
                this.autoLogoutTimer.Interval = PelvitiaApplicationResources.Instance.AutoLogoutTime;
                this.autoLogoutTimer.Enable();
                logger.DebugFormat("EnableUserInactivityTimer: {0}, interval={1}", Name, this.autoLogoutTimer.Interval);
            }
		}

		/// <summary>
		/// Disables the user inactivity timer.
		/// </summary>
		protected virtual void DisableUserInactivityTimer()
		{
			this.autoLogoutTimer.Disable();
			if (!this.DesignMode)
			{
				logger.DebugFormat("DisableUserInactivityTimer: {0}, interval={1}", Name, this.autoLogoutTimer.Interval);
			}
		}

		/// <summary>
		/// Automatically log out the user upon expiration of the auto logout timer.
		/// </summary>
		/// <param name="sender">Origin of the event.</param>
		/// <param name="e">Event data.</param>
		private void AutoLogoutTimer_Tick(object sender, EventArgs e)
		{
			if(this.DesignMode)
			{
				return;
			}

			logger.Debug("AutoLogoutTimer_Tick: " + this.Name + ", InEventHandler=" + this.InEventHandler);
			// A tick while another handler holds the flag means a modal step such as help is still
			// open, so the form is not closed under it; the timer is restarted instead to give
			// that step a full interval.
			if (!this.InEventHandler)
			{
				// The flag is set before Close so that handlers raised during closing see the form
				// as busy and do not start a second close or open help.
				this.InEventHandler = true;
				// Abort is the result that tells the caller the user was logged out for inactivity
				// rather than leaving through a button.
				this.DialogResult = DialogResult.Abort;
				this.Close();
				this.InEventHandler = false;
			}
			else
			{
				// Disable then enable re-arms the timer and re-reads the interval, so the next
				// tick comes one full AutoLogoutTime after this one.
				this.DisableUserInactivityTimer();
				this.EnableUserInactivityTimer();
			}
		}

		/// <summary>
		/// Called when the Load event occurs.
		/// Raises the Load event.
		/// </summary>
		/// <param name="e">The EventArgs that contains the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
            if (!this.DesignMode)
            {
                // The interval is set before base.OnLoad so that Load handlers in derived forms
                // already see the configured value.
                this.autoLogoutTimer.Interval = PelvitiaApplicationResources.Instance.AutoLogoutTime;
            }
			base.OnLoad(e);
			// The timer is started only after base.OnLoad, so time spent in Load handlers is not
			// counted as inactivity.
			this.EnableUserInactivityTimer();
		}

		/// <summary>
		/// Called when the form is closed.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			logger.Debug("OnFormClosed: " + this.Name);
			// The timer is stopped before the base handlers run, so no tick can reach a form that
			// has already closed.
			this.DisableUserInactivityTimer();
			base.OnFormClosed(e);
		}
		#endregion Protected Methods

		#region Private EventHandlers

		/// <summary>
		/// Called when the exit button is clicked.
		/// </summary>
		/// <param name="sender">Origin of the event.</param>
		/// <param name="e">Event data.</param>
		private void ExitButton_Click(object sender, EventArgs e)
		{
			// The timer is stopped first so that a tick cannot close the form with Abort between
			// here and Close.
			this.DisableUserInactivityTimer();
			// Derived forms can override HandleExitButton to choose the result; by default the
			// current DialogResult is kept, which the exit button sets to Cancel. None keeps the
			// form open, and its inactivity timer runs again.
			this.DialogResult = this.HandleExitButton();
			if (this.DialogResult != DialogResult.None)
			{
				this.Close();
			}
			else
			{
				this.EnableUserInactivityTimer();
			}
		}

		/// <summary>
		/// Handles the Exit button event for BaseForms.
		/// </summary>
		/// <returns>Return Value.  
		/// If Form should be closed, the return value should be DialogResult property 
		/// If Form does not need to be closed, the return value should be DialogResult.None 
		/// </returns>
		protected virtual DialogResult HandleExitButton()
		{
			return this.DialogResult;
		}
		
		/// <summary>
		/// Called when the help button is clicked.
		/// </summary>
		/// <param name="sender">Origin of the event.</param>
		/// <param name="e">Event data.</param>
		private void HelpButton_Click(object sender, EventArgs e)
		{
			logger.DebugFormat("HelpButton_Click: InEventHandler={0}", this.InEventHandler);
			if (!this.InEventHandler)
			{
				// Setting the flag first keeps a second help click, or a logout tick, from acting
				// while the help dialog is modal.
				this.InEventHandler = true;
				// The timer is stopped while help is open and restarted with a fresh interval
				// afterwards, so time spent reading help never counts as inactivity.
				this.DisableUserInactivityTimer();
				this.ShowHelp();
				this.EnableUserInactivityTimer();
				this.InEventHandler = false;
			}
		}
		#endregion Private EventHandlers

		#region Private Methods

		/// <summary>
		/// Create and show the help dialog box.
		/// </summary>
		private void ShowHelp()
		{
			HelpDialog helpDialog = new HelpDialog(this.HelpTitle, this.HelpContent);
			DialogResult result = this.ShowHelpDialog(helpDialog, this);
			// The dialog is disposed as soon as its result is read, because ShowDialog does not
			// dispose the form it shows.
			helpDialog.Dispose();
			// Abort from the help dialog is passed on to this form's caller and closes it as well,
			// so a logout inside help ends this form too.
			if (result == DialogResult.Abort)
			{
				this.DialogResult = result;
				this.Close();
			}
		}

		/// <summary>
		/// Shows the help dialog.  Derived classes can apply specific logic to control whether
		/// the help dialog is actually shown.
		/// Note: For testing purposes the method is virtual allowing it to be overridden.
		/// </summary>
		/// <param name="helpDialog">HelpDialog object.</param>
		/// <param name="owner">Owner of the dialog.</param>
		/// <returns>A System.Windows.Forms.DialogResult value.</returns>
		protected virtual DialogResult ShowHelpDialog(HelpDialog helpDialog, IWin32Window owner)
		{
			return helpDialog.ShowDialog(owner);
		}

		#endregion Private Methods

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}
		#endregion Dispose

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();

			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseForm));
			this.bottomButtonPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.exitButton = new GaltarixButton();
			this.topPanel = new Panel();
			this.topAuthenticationStatusPanel = new Panel();
			this.authenticationStatusLabel = new Label();
			this.galtarixLogoImage = new PictureBox();
			this.topBottonPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.desHelpButton = new GaltarixButton();
			this.logonButton = new GaltarixButton();
			this.middlePanel = new Panel();
			this.contentPanel = new Panel();
			this.scanStatusPanel = new Panel();
			this.scanStatusLabel = new Label();
			this.scanStatusIcon = new PictureBox();
			this.formTitleDescriptionPanel = new Panel();
			this.formDescriptionPanel = new Panel();
			this.formDescriptionLabel = new Label();
			this.formTitlePanel = new Panel();
			this.formTitleLabel = new Label();
			this.autoLogoutTimer = new UserInactivityTimer(this.components);
			this.bottomButtonPanel.SuspendLayout();
			this.topPanel.SuspendLayout();
			this.topAuthenticationStatusPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.galtarixLogoImage)).BeginInit();
			this.topBottonPanel.SuspendLayout();
			this.middlePanel.SuspendLayout();
			this.scanStatusPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.scanStatusIcon)).BeginInit();
			this.formTitleDescriptionPanel.SuspendLayout();
			this.formDescriptionPanel.SuspendLayout();
			this.formTitlePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// bottomButtonPanel
			// 
			this.bottomButtonPanel.BackColor = System.Drawing.Color.Transparent;
			this.bottomButtonPanel.Controls.Add(this.exitButton);
			resources.ApplyResources(this.bottomButtonPanel, "bottomButtonPanel");
			this.bottomButtonPanel.Name = "bottomButtonPanel";
			// 
			// exitButton
			// 
			this.exitButton.BackColor = System.Drawing.Color.Transparent;
			this.exitButton.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonN;
			this.exitButton.BackgroundImageDisabled = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonD;
			this.exitButton.BackgroundImageFocused = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonNF;
			resources.ApplyResources(this.exitButton, "exitButton");
			this.exitButton.BackgroundImageMouseOver = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonN;
			this.exitButton.BackgroundImagePressed = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonS;
			this.exitButton.BackgroundImagePressedFocused = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonSF;
			this.exitButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.exitButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Window;
			this.exitButton.FlatAppearance.BorderSize = 0;
			this.exitButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.exitButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.exitButton.Name = "exitButton";
			this.exitButton.UseVisualStyleBackColor = false;
			this.exitButton.Click += new System.EventHandler(this.ExitButton_Click);
			// 
			// topPanel
			// 
			this.topPanel.BackColor = System.Drawing.Color.Transparent;
			this.topPanel.Controls.Add(this.topAuthenticationStatusPanel);
			this.topPanel.Controls.Add(this.topBottonPanel);
			resources.ApplyResources(this.topPanel, "topPanel");
			this.topPanel.Name = "topPanel";
			// 
			// topAuthenticationStatusPanel
			// 
			this.topAuthenticationStatusPanel.Controls.Add(this.authenticationStatusLabel);
			this.topAuthenticationStatusPanel.Controls.Add(this.galtarixLogoImage);
			resources.ApplyResources(this.topAuthenticationStatusPanel, "topAuthenticationStatusPanel");
			this.topAuthenticationStatusPanel.Name = "topAuthenticationStatusPanel";
			// 
			// authenticationStatusLabel
			// 
			resources.ApplyResources(this.authenticationStatusLabel, "authenticationStatusLabel");
			this.authenticationStatusLabel.Name = "authenticationStatusLabel";
			// 
			// galtarixLogoImage
			// 
			this.galtarixLogoImage.Image = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.galtarix_logo_medium;
			resources.ApplyResources(this.galtarixLogoImage, "galtarixLogoImage");
			this.galtarixLogoImage.Name = "galtarixLogoImage";
			this.galtarixLogoImage.TabStop = false;
			// 
			// topBottonPanel
			// 
			this.topBottonPanel.Controls.Add(this.desHelpButton);
			this.topBottonPanel.Controls.Add(this.logonButton);
			resources.ApplyResources(this.topBottonPanel, "topBottonPanel");
			this.topBottonPanel.Name = "topBottonPanel";
			// 
			// desHelpButton
			// 
			this.desHelpButton.BackColor = System.Drawing.Color.Transparent;
			this.desHelpButton.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.DES_titlebar_normal;
			this.desHelpButton.BackgroundImageDisabled = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.DES_titlebar_disabled;
			this.desHelpButton.BackgroundImageFocused = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.DES_titlebar_normal_focus;
			resources.ApplyResources(this.desHelpButton, "desHelpButton");
			this.desHelpButton.BackgroundImageMouseOver = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.DES_titlebar_normal;
			this.desHelpButton.BackgroundImagePressed = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.DES_titlebar_pressed;
			this.desHelpButton.BackgroundImagePressedFocused = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.DES_titlebar_pressed_focus;
			this.desHelpButton.FlatAppearance.BorderColor = System.Drawing.Color.PowderBlue;
			this.desHelpButton.FlatAppearance.BorderSize = 0;
			this.desHelpButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.desHelpButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.desHelpButton.Name = "desHelpButton";
			this.desHelpButton.UseVisualStyleBackColor = false;
			this.desHelpButton.Click += new System.EventHandler(this.HelpButton_Click);
			// 
			// logonButton
			// 
			this.logonButton.BackColor = System.Drawing.Color.Transparent;
			this.logonButton.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.DES_titlebar_normal;
			this.logonButton.BackgroundImageDisabled = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.DES_titlebar_disabled;
			this.logonButton.BackgroundImageFocused = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.DES_titlebar_normal_focus;
			resources.ApplyResources(this.logonButton, "logonButton");
			this.logonButton.BackgroundImageMouseOver = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.DES_titlebar_normal;
			this.logonButton.BackgroundImagePressed = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.DES_titlebar_pressed;
			this.logonButton.BackgroundImagePressedFocused = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.DES_titlebar_pressed_focus;
			this.logonButton.FlatAppearance.BorderColor = System.Drawing.Color.PowderBlue;
			this.logonButton.FlatAppearance.BorderSize = 0;
			this.logonButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.logonButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.logonButton.Name = "logonButton";
			this.logonButton.UseVisualStyleBackColor = false;
			// 
			// middlePanel
			// 
			this.middlePanel.BackColor = System.Drawing.SystemColors.Window;
			this.middlePanel.Controls.Add(this.contentPanel);
			this.middlePanel.Controls.Add(this.scanStatusPanel);
			this.middlePanel.Controls.Add(this.formTitleDescriptionPanel);
			resources.ApplyResources(this.middlePanel, "middlePanel");
			this.middlePanel.Name = "middlePanel";
			// 
			// contentPanel
			// 
			resources.ApplyResources(this.contentPanel, "contentPanel");
			this.contentPanel.Name = "contentPanel";
			// 
			// scanStatusPanel
			// 
			this.scanStatusPanel.Controls.Add(this.scanStatusLabel);
			this.scanStatusPanel.Controls.Add(this.scanStatusIcon);
			resources.ApplyResources(this.scanStatusPanel, "scanStatusPanel");
			this.scanStatusPanel.Name = "scanStatusPanel";
			// 
			// scanStatusLabel
			// 
			resources.ApplyResources(this.scanStatusLabel, "scanStatusLabel");
			this.scanStatusLabel.Name = "scanStatusLabel";
			// 
			// scanStatusIcon
			// 
			this.scanStatusIcon.Image = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.statusinfo_medium_c;
			resources.ApplyResources(this.scanStatusIcon, "scanStatusIcon");
			this.scanStatusIcon.Name = "scanStatusIcon";
			this.scanStatusIcon.TabStop = false;
			// 
			// formTitleDescriptionPanel
			// 
			this.formTitleDescriptionPanel.Controls.Add(this.formDescriptionPanel);
			this.formTitleDescriptionPanel.Controls.Add(this.formTitlePanel);
			resources.ApplyResources(this.formTitleDescriptionPanel, "formTitleDescriptionPanel");
			this.formTitleDescriptionPanel.Name = "formTitleDescriptionPanel";
			// 
			// formDescriptionPanel
			// 
			this.formDescriptionPanel.Controls.Add(this.formDescriptionLabel);
			resources.ApplyResources(this.formDescriptionPanel, "formDescriptionPanel");
			this.formDescriptionPanel.Name = "formDescriptionPanel";
			// 
			// formDescriptionLabel
			// 
			resources.ApplyResources(this.formDescriptionLabel, "formDescriptionLabel");
			this.formDescriptionLabel.Name = "formDescriptionLabel";
			// 
			// formTitlePanel
			// 
			this.formTitlePanel.Controls.Add(this.formTitleLabel);
			resources.ApplyResources(this.formTitlePanel, "formTitlePanel");
			this.formTitlePanel.Name = "formTitlePanel";
			// 
			// formTitleLabel
			// 
			resources.ApplyResources(this.formTitleLabel, "formTitleLabel");
			this.formTitleLabel.Name = "formTitleLabel";
			// 
			// autoLogoutTimer
			// 
			this.autoLogoutTimer.Tick += new System.EventHandler(this.AutoLogoutTimer_Tick);
			// 
			// BaseForm
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.form_background;
			this.CancelButton = this.exitButton;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.middlePanel);
			this.Controls.Add(this.topPanel);
			this.Controls.Add(this.bottomButtonPanel);
			this.Name = "BaseForm";
			this.bottomButtonPanel.ResumeLayout(false);
			this.topPanel.ResumeLayout(false);
			this.topAuthenticationStatusPanel.ResumeLayout(false);
			this.topAuthenticationStatusPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.galtarixLogoImage)).EndInit();
			this.topBottonPanel.ResumeLayout(false);
			this.middlePanel.ResumeLayout(false);
			this.scanStatusPanel.ResumeLayout(false);
			this.scanStatusPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.scanStatusIcon)).EndInit();
			this.formTitleDescriptionPanel.ResumeLayout(false);
			this.formDescriptionPanel.ResumeLayout(false);
			this.formTitlePanel.ResumeLayout(false);
			this.formTitlePanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion Windows Form Designer generated code
	}
}
