/*
 * Builds and keeps up to date the panel of destination shortcut buttons on the home screen, and
 * runs a scan when one of them is pressed. A timer reads the current profile from
 * ApplicationResources; when the profile's device timestamp is newer than the last one applied,
 * the global shortcuts are replaced and RefreshShortcuts merges them with the personal and group
 * shortcuts, sorts them, turns them into buttons and puts them in the panel after the default
 * buttons. A click stops the timers, disables the form and runs a chain of steps: license check,
 * index fields, scan settings, then the scan controller. The chain stops at the first step that
 * reports failure, and afterwards the profile is read again and the form re-enabled. Click
 * handling and profile updates both lock on the globalShortcuts array, and NewScanJobUIController
 * must be set before a click; OnLoad supplies a default.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using log4net;
using Galtarix.DES.Input.Common;
using Galtarix.DES.Input.Common.Messaging;
using Galtarix.DES.Input.Common.Model;
using Galtarix.DES.Input.Common.Model.Shortcut;
using Galtarix.DES.Input.Pelvitia.Controller;
using Galtarix.DES.Input.Pelvitia.Util;
using Galtarix.DES.Input.Pelvitia.Properties;
using Galtarix.DES.Input.Pelvitia.UI.Controls;
using Galtarix.DES.Input.Pelvitia.UI.Dialogs;
using Shortcut = Galtarix.DES.Input.Common.Model.Shortcut.Shortcut;

namespace Galtarix.DES.Input.Pelvitia.UI.Forms
{
   /// <summary>
   /// This is the Base class for home and restricted home screen.
   /// </summary>
   public class BaseMainMenuForm : BaseForm
   {
      private static readonly ILog logger = LogManager.GetLogger(typeof(BaseMainMenuForm));

      /// <summary>
      /// Buttons built from the merged and sorted shortcuts. ConvertShortcutsToButtons rebuilds the
      /// list on each refresh, and the buttons are placed after DefaultShortcutButtons.
      /// </summary>
      private IList<Button> shortcutButtons;
      /// <summary>
      /// Replaced by the profile's shortcuts whenever a newer profile is applied. The array is also
      /// the lock object for UpdateProfile and shortcutButton_Click.
      /// </summary>
      private Shortcut[] globalShortcuts;
      /// <summary>
      /// Factory that DoScan calls for each scan. A test can set it before OnLoad; OnLoad only
      /// fills it with DefaultScanJobUIController if it is still null.
      /// </summary>
      public CreateScanJobUIController NewScanJobUIController;
      /// <summary>
      /// Starts as an empty array. A group shortcut in it hides any global shortcut with the same
      /// ShortcutName.
      /// </summary>
      private Shortcut[] personalAndGroupShortcuts;
      /// <summary>
      /// Milliseconds between profile checks; Init sets it to half the configured refresh period.
      /// </summary>
      private int updateProfileInterval;


      /// <summary>
      /// The profile most recently applied by GetProfile.
      /// </summary>
      protected Profile profile;

      private IContainer components;
      private FlowLayoutPanel destinationShortcutsPanel;
      private Timer updateProfileTimer;
      /// <summary>
      /// Starts at -1, so the first profile with any non-negative timestamp counts as newer and is
      /// applied.
      /// </summary>
      private long profileUpdateTimestamp = -1L;

      /// <summary>
      /// This delegate is for the UserLogin class to for its test to have
      /// a way to set up mock objects for the providers and thereby
      /// override the default providers.
      /// </summary>
      public delegate ScanJobUIController CreateScanJobUIController(Shortcut shortcut);
      #region Constructors

      public BaseMainMenuForm()
      {
         InitializeComponent();
         Init();
      }

      #endregion


      #region Properties

      /// <summary>
      /// The base form returns a new empty list on every read. Overrides supply fixed buttons that
      /// AddDestinationShortcutButtons places ahead of the shortcut buttons.
      /// </summary>
      protected virtual IList<Button> DefaultShortcutButtons
      {
         get { return new List<Button>(); }
      }

      protected FlowLayoutPanel DestinationShortcutsPanel
      {
         get { return destinationShortcutsPanel; }
      }

      protected IList<Button> ShortcutButtons
      {
         get { return shortcutButtons; }
         set { shortcutButtons = value; }
      }

      

      public Shortcut[] GlobalShortcuts
      {
         get { return globalShortcuts; }
         set { globalShortcuts = value; }
      }
      

      public Shortcut[] PersonalAndGroupShortcuts
      {
         get { return personalAndGroupShortcuts; }
         set { personalAndGroupShortcuts = value; }
      }

      protected virtual int UpdateProfileInterval
      {
         get { return updateProfileInterval; }
         set { updateProfileInterval = value; }
      }

      #endregion

      #region Methods

      private void Init()
      {
         FormTitle = PelvitiaClientUIText.screen_home_title;
         ShortcutButtons = new List<Button>();
         GlobalShortcuts = new Shortcut[0];
         PersonalAndGroupShortcuts = new Shortcut[0];
         // Multiplies before halving, so odd second counts stay exact. For example, 45 s gives
         // 45000 / 2 = 22500 ms, a check twice per refresh period.
         UpdateProfileInterval = ApplicationResources.Instance.ProfileRefreshIntervalSecs*1000/2;
         FormTitle = PelvitiaClientUIText.screen_home_title;
         ScanStatus = PelvitiaClientUIText.screen_home_label_msg_message;
         // The check keeps logging out of design-time instances.
         if (!DesignMode)
         {
            logger.Debug("Main Menu profile refresh interval: " + UpdateProfileInterval);
         }
      }

      /// <summary>
      /// Only Abort is passed on. Setting DialogResult on a form shown with ShowDialog closes it;
      /// every other result leaves the menu open.
      /// </summary>
      protected void HandleAutoLogOffDialogResult(DialogResult result)
      {
         if (result == DialogResult.Abort)
         {
            DialogResult = DialogResult.Abort;
         }
      }

      /// <summary>
      /// Asks LicenseCheck again on each pass and returns true only once it has no error message.
      /// Retry loops. Abort closes the form with Abort and returns false. Cancel returns false but
      /// leaves the form open. Any other dialog result also loops and checks again.
      /// </summary>
      protected virtual Boolean CheckLicense()
      {
         string message;
         while ((message = LicenseCheck.GetDeviceConnectionErrorMessage()) != null)
         {
            RetryMessageDialog errorMessageDialog = new RetryMessageDialog(message);
            errorMessageDialog.ShowDialog(this);
            var result = errorMessageDialog.DialogResult;
            // The result is read into a local before Dispose, so disposing the dialog doesn't lose
            // it.
            errorMessageDialog.Dispose();
            if (result == DialogResult.Retry)
            {
               continue;
            }
            if (result  == DialogResult.Abort)
            {
               DialogResult = result;
               Close();
               return false;
            }
            if (result  == DialogResult.Cancel)
            {
               return false;
            }
         }
         return true;
      }

      /// <summary>
      /// SuspendAllControls and ResumeAllControls must be called in pairs; ResumeAllControls
      /// resumes the same four layouts with ResumeLayout(false), which doesn't force an immediate
      /// layout pass.
      /// </summary>
      protected virtual void SuspendAllControls()
      {
         topBottonPanel.SuspendLayout();
         DestinationShortcutsPanel.SuspendLayout();
         ContentPanel.SuspendLayout();
         SuspendLayout();
      }

      protected virtual void ResumeAllControls()
      {
         topBottonPanel.ResumeLayout(false);
         DestinationShortcutsPanel.ResumeLayout(false);
         ContentPanel.ResumeLayout(false);
         ResumeLayout(false);
      }

      /// <summary>
      /// Disables the whole form, so every child control is greyed out, not only the buttons.
      /// </summary>
      public void DisableAllButtons()
      {
         SuspendAllControls();
         Enabled = false;
         ResumeAllControls();
      }

      public void EnableAllButtons()
      {
         SuspendAllControls();
         Enabled = true;
         ResumeAllControls();
      }


      private static IList<IndexField> GetIndexFields(Shortcut destination)
      {
         return ApplicationResources.Instance.GetIndexFields(destination);
      }

      protected void StartUpdateProfileTimer()
      {
         if (!DesignMode)
         {
            logger.Debug("StartUpdateProfileTimer: Interval=" + updateProfileTimer.Interval + " ms");
            updateProfileTimer.Start();
         }
      }

      protected void StopUpdateProfileTimer()
      {
         if (!DesignMode)
         {
            logger.Debug("StopUpdateProfileTimer");
            updateProfileTimer.Stop();
         }
      }

      /// <summary>
      /// Skips the tick when InEventHandler is already set, so a profile update doesn't start while
      /// another handler is running.
      /// </summary>
      private void updateProfileTimer_Tick(object sender, EventArgs e)
      {
         if (!InEventHandler)
         {
            InEventHandler = true;
            UpdateProfile();
            InEventHandler = false;
         }
      }

      /// <summary>
      /// Returns true only when a newer profile was applied and the buttons were rebuilt. NoLicense
      /// runs CheckLicense and closes the form if it fails. A ServerOperationException is logged
      /// and swallowed, leaving the result false.
      /// </summary>
      virtual protected Boolean UpdateProfile()
      {
         Boolean rtnValue = false;

         // shortcutButton_Click already holds this lock when InvokeShortcut calls back here; a
         // Monitor can be entered again by the same thread, so the call does not block itself.
         lock (globalShortcuts)
         {

            try
            {
               Profile profile = ApplicationResources.Instance.Profile;
               switch (profile.ProfileStatus)
               {
                  case Profile.Status.OK:
                     rtnValue = GetProfile(profile);
                     break;
                  case Profile.Status.NoLicense:
                     if (!CheckLicense())
                     {
                        Close();
                     }
                     break;
                  // Without a server answer the shortcuts shown stay as they are.
                  case Profile.Status.ServerUnreachable:
                  case Profile.Status.ServerError:
                     break;

               }

            }
            catch (ServerOperationException ex)
            {
               logger.Debug("Error occurred while updating profile: " + ex.Message);
            }
         }
         return rtnValue;
      }

      private Boolean GetProfile(Profile profile)
      {
         Boolean rtnValue = false;
         // The comparison is strict, so an unchanged profile doesn't rebuild the buttons. For
         // example, last 1000 and retrieved 1000 does nothing; retrieved 1001 rebuilds.
         if (profile.DeviceProfileTimestamp > profileUpdateTimestamp)
         {
            logger.Debug("Update profile status: " + profile.ProfileStatus);
            logger.Debug(String.Format("Updating profile. Profile last updated: {0}; Retrieved profile timestamp: {1}",
                                       profileUpdateTimestamp, profile.DeviceProfileTimestamp));

            GlobalShortcuts = profile.Shortcuts;
            this.profile = profile;

            RefreshShortcuts();
            // The stamp is advanced only after RefreshShortcuts has returned.
            profileUpdateTimestamp = profile.DeviceProfileTimestamp;
            rtnValue = true;
         }
         return rtnValue;
      }

      /// <summary>
      /// Example: group "Scan A" plus global "Scan A" and "Scan B" yields group "Scan A" and global
      /// "Scan B", which are then sorted. Buttons are disabled while the panel is rebuilt and
      /// enabled again at the end.
      /// </summary>
      virtual protected void RefreshShortcuts()
      {
         logger.Debug("RefreshShortcuts()");
         DisableAllButtons();

         // Clear all destination shortcut buttons
         ClearDestinationShortcuts();

         // Add non-default destination shortcut buttons and sort them in proper order
         Hashtable groupShortcutNames = new Hashtable();
         List<Shortcut> allShortcuts = new List<Shortcut>();
         foreach (Shortcut shortcut in PersonalAndGroupShortcuts)
         {
            if (shortcut is GroupShortcut)
            {
               // Set by key, so two group shortcuts with the same name (from two groups) are both
               // kept and the name is held once.
               groupShortcutNames[shortcut.ShortcutName] = shortcut.ShortcutName;
            }

            allShortcuts.Add(shortcut);
            logger.Debug("Adding " + shortcut.GetType().Name + " SC: " + shortcut.ShortcutName + " displayValue: " +
                         shortcut.DisplayValue);
         }
            
         // Global shortcuts are added after the personal and group ones, so a name clash is
         // settled in favour of the group shortcut.
         foreach (Shortcut shortcut in GlobalShortcuts)
         {
            if (!groupShortcutNames.ContainsKey(shortcut.ShortcutName))
            {
               // Only add a global shortcut if there is not already a
               // group shortcut with the same name
               allShortcuts.Add(shortcut);
               logger.Debug("Adding " + shortcut.GetType().Name + " SC: " + shortcut.ShortcutName + " displayValue: " +
                            shortcut.DisplayValue);
            }
            else
            {
               logger.Debug("NOT Adding (same name as group SC) " + shortcut.GetType().Name + " SC: " +
                            shortcut.ShortcutName + " displayValue: " + shortcut.DisplayValue);
            }
         }

         // Sort according to name
         Shortcut[] allShortcutsArray = allShortcuts.ToArray();
         logger.Debug("allShortcuts size=" + allShortcutsArray.Length);
         // Order comes from Shortcut.Comparator. Array.Sort is not stable, so shortcuts that
         // compare equal may change places between refreshes.
         Array.Sort(allShortcutsArray, new Shortcut.Comparator());
         logger.Debug("allShortcuts size=" + allShortcutsArray.Length);
         // ShortcutButtons is cleared first, so the list holds only buttons for this refresh.
         ConvertShortcutsToButtons(allShortcutsArray, ShortcutButtons);
         logger.Debug("ShortcutButtons size=" + ShortcutButtons.Count);

         
         // Add default destination shortcut buttons
         AddDestinationShortcutButtons();

         
         // Enable default and non-default shortcut buttons
         EnableAllButtons();
      }

      /// <summary>
      /// Clears the panel, disposing its controls, then adds the default buttons followed by
      /// ShortcutButtons. OnLoad also calls this when no newer profile was applied.
      /// </summary>
      virtual protected void AddDestinationShortcutButtons()
      {
         logger.Debug("AddDestinationShortcutButtons");
         
         // Pause routines that might try to paint the components as
         // we are changing them
         DestinationShortcutsPanel.SuspendLayout();
         ContentPanel.SuspendLayout();
         SuspendLayout();

         ClearDestinationShortcuts();

         // Add default destination shortcut buttons first
         foreach (Button shortcutButton in DefaultShortcutButtons)
         {
            DestinationShortcutsPanel.Controls.Add(shortcutButton);
            // A default button with no Tag gets no click handler, since InvokeShortcut reads the
            // Shortcut from Tag.
            if (shortcutButton.Tag != null)
            {
               shortcutButton.Click += new EventHandler(shortcutButton_Click);
            }
         }

         // Add non-default destination shortcut buttons
         foreach (Button shortcutButton in ShortcutButtons)
         {
            DestinationShortcutsPanel.Controls.Add(shortcutButton);
            logger.Debug("add button=" + shortcutButton.Text);
            shortcutButton.Click += new EventHandler(shortcutButton_Click);
         }

         // Resume painting changes
         DestinationShortcutsPanel.ResumeLayout();
         ContentPanel.ResumeLayout();
         ResumeLayout();
      }
      
      private void ClearDestinationShortcuts()
      {
         logger.Debug("ClearDestinationShortcuts");
         // Clear all destination shortcut buttons
         // Dispose takes each button out of the panel, so the loop runs from the end.
         for (int i = DestinationShortcutsPanel.Controls.Count - 1; i >= 0; i--)
         {
            DestinationShortcutsPanel.Controls[i].Dispose();
         }
         // Clear runs after the disposing loop and removes anything the loop left in the panel.
         DestinationShortcutsPanel.Controls.Clear();
      }

      /// <summary>
      /// Clears the target collection, then adds one button per shortcut, keeping the input order.
      /// </summary>
      protected static void ConvertShortcutsToButtons(IEnumerable<Shortcut> shortcuts, ICollection<Button> buttons)
      {
         logger.Debug("ConvertShortcutsToButtons");
         buttons.Clear();
         foreach (Shortcut shortcut in shortcuts)
         {
            buttons.Add(DestinationShortcutButtonUtil.Instance.CreateDestinationShortcutButton(shortcut));
         }
      }

      /// <summary>
      /// Runs the steps in order: license, index fields, scan settings, scan. Each step reports its
      /// own error and returns false, which ends the method early; shortcutButton_Click still
      /// re-enables the buttons afterwards. The scan status is cleared first, so an old message
      /// doesn't stay on screen.
      /// </summary>
      void InvokeShortcut(object sender)
      {
         logger.Debug("-> InvokeShortcut: sender: " + sender);

         ScanStatus = "";

         Button button = (Button) sender;
         Shortcut shortcut = button.Tag as Shortcut;

         // A null Tag or any other shortcut type falls to the else branch. That branch only logs,
         // then the profile is still refreshed.
         if (shortcut is GlobalShortcut ||
            shortcut is SendToMeShortcut ||
            shortcut is SendToInboxShortcut ||
            shortcut is PersonalShortcut ||
            shortcut is CoversheetShortcut ||
            shortcut is GroupShortcut)
         {

            if (!CheckLicense())
            {
               logger.Debug("<- InvokeShortcut: (CheckLicense is false) sender: " + sender);
               return;  // error message already displayed
            }
            if (!GetPersonalAndGroupShortcutIndexFields(shortcut))
            {
               return;
            }
            if (!GetScanBatchSettings(shortcut))
            {
               return;
            }
            if (!DoScan(sender, shortcut))
            {
               return;
            }
         }
         else
         {
            logger.Error("Shortcut button has a null tag or not an unknown shortcut " + shortcut + ". Ignoring it even though we should never get here.");
         }

         // A newer profile here rebuilds the panel, which disposes the button that was just
         // clicked.
         UpdateProfile();
         EnableAllButtons();
         Refresh();
         logger.Debug("<- InvokeShortcut: sender: " + sender);
      }

      /// <summary>
      /// Installs the exit callback before ScanJobsWithUI so the status label is updated when the
      /// scan ends. AutoLogOffTimeout sets the form's DialogResult to Abort and returns false.
      /// ReturnToMainMenuLoggedOffTimeout defers to the virtual hook. Every other action returns
      /// true.
      /// </summary>
      private bool DoScan(object sender, Shortcut shortcut)
      {
         logger.Debug("DoScan");
         var result = true;

         var controller = NewScanJobUIController(shortcut);

         controller.ExitEventCallBack = UpdateScanStatusFromScanCompleteResult(sender);


         var scanResult = controller.ScanJobsWithUI();

         if (scanResult.Action == ScanCompleteData.Action.AutoLogOffTimeout)
         {
            HandleAutoLogOffDialogResult(DialogResult.Abort);
            result = false;
         }
         else if (scanResult.Action == ScanCompleteData.Action.ReturnToMainMenuLoggedOffTimeout)
         {
            result = HandleReturnToMainMenuLoggedOffTimeout();
         }
         return result;
      }

      /// <summary>
      /// Hook for derived forms; the base returns true, so InvokeShortcut goes on to refresh the
      /// profile.
      /// </summary>
      protected virtual bool HandleReturnToMainMenuLoggedOffTimeout()
      {
         return true;
      }

      /// <summary>
      /// The returned closure keeps the sender for logging. On AutoLogOffTimeout it leaves the
      /// status unchanged. Failure is tested before Cancel, so a failed cancel shows the fail text;
      /// a successful cancel shows the cancel text, and anything else shows success.
      /// </summary>
      protected ScanJobUIController.ExitEventHandler UpdateScanStatusFromScanCompleteResult(object sender)
      {
         logger.Debug("Executing UpdateScanStatusFromScanCompleteResult for " + Name);
         return result =>
            {
               logger.Debug("-> InvokeShortcut.ExitEventCallBack: sender: " + sender);
               if (result.Action == ScanCompleteData.Action.AutoLogOffTimeout)
               {
                  logger.Debug("<- InvokeShortcut.ExitEventCallBack: (AutoLogOffTimeout) sender: " + sender);
                  return;
               }
               if (!result.IsSuccess)
               {
                  ScanStatus = PelvitiaClientUIText.screen_home_label_msg_scanfail;
               }
               else if (result.Action == ScanCompleteData.Action.Cancel)
               {
                  ScanStatus = PelvitiaClientUIText.screen_home_label_msg_scancancel;
               }
               else
               {
                  ScanStatus = PelvitiaClientUIText.screen_home_label_msg_scansuccess;
               }
               Refresh();
               logger.Debug("<- InvokeShortcut.ExitEventCallBack: (AutoLogOffTimeout) sender: " + sender);
            };

      }

      private ScanJobUIController DefaultScanJobUIController(Shortcut shortcut)
      {

         return new ScanJobUIController(shortcut, this);
      }

      

      /// <summary>
      /// Only personal and group shortcuts fetch index fields; every other type returns true at
      /// once. The three listed exceptions become an error message, and any other exception
      /// propagates. For two of them the message is a resource key; for the server error it is
      /// built by ErrorMessage with the server's text.
      /// </summary>
      private bool GetPersonalAndGroupShortcutIndexFields(Shortcut shortcut)
      {
         logger.Debug("GetPersonalAndGroupShortcutIndexFields");
         var result = true;
         if (shortcut is PersonalShortcut ||
             shortcut is GroupShortcut)
         {
            string message = null;

            try
            {
               shortcut.IndexFields = GetIndexFields(shortcut);

            }
            catch (DeviceNotLicensedException)
            {
               message = "error_no_device_license";
            }
            catch (MFPClientConnectException)
            {
               message = "error_server_connection";
            }
            catch (ServerOperationException e)
            {
               message = PelvitiaApplicationResources.Instance.ErrorMessage("error_server_cannot_get_indexfields", e.Message);

            }

            if (!string.IsNullOrEmpty(message))
            {
               ErrorMessageDialog.ShowErrorMessage(this, null, message);
               EnableAllButtons();
               Refresh();
               result = false;
            }

         }
         return result;
      }

      /// <summary>
      /// Runs for every shortcut type. The settings are stored in the shared
      /// PelvitiaApplicationResources.Instance.ScanBatchSettings, which each click overwrites.
      /// Failures are mapped to messages the same way as for index fields.
      /// </summary>
      private bool GetScanBatchSettings(Shortcut shortcut)
      {
         logger.Debug("GetScanBatchSettings");
         var result = true;

         string message = null;

         try
         {
            PelvitiaApplicationResources.Instance.ScanBatchSettings = ScanSettings.GetScanBatchSettings(shortcut);

         }
         catch (DeviceNotLicensedException)
         {
            message = "error_no_device_license";
         }
         catch (MFPClientConnectException)
         {
            message = "error_server_connection";
         }
         catch (ServerOperationException e)
         {
            message = PelvitiaApplicationResources.Instance.ErrorMessage("error_server_cannot_get_scan_settings", e.Message);
         }

         if (!string.IsNullOrEmpty(message))
         {
            ErrorMessageDialog.ShowErrorMessage(this, null, message);
            EnableAllButtons();
            Refresh();
            result = false;
         }
         return result;
      }

      #endregion

      #region Event Handlers

      protected void shortcutButton_Click(object sender, EventArgs e)
      {
         logger.Debug("-> shortcutButton_Click InEventHandler=" + InEventHandler);
         // Stops the inactivity and profile timers before the lock, so no profile tick starts
         // while a scan dialog is open.
         DisableUserInactivityTimer();

         lock (globalShortcuts)
         {
            logger.Debug("Execute shortcutButton_Click");
            DisableAllButtons();
            InvokeShortcut(sender);
            EnableAllButtons();
            logger.Debug("Finish execute shortcutButton_Click");

         }

         EnableUserInactivityTimer();
            logger.Debug("<- shortcutButton_Click");

      }

      #endregion

      /// <summary>
      /// Starting the inactivity timer also starts the profile timer, so both always start and stop
      /// together.
      /// </summary>
      protected override void EnableUserInactivityTimer()
      {
         base.EnableUserInactivityTimer();
         StartUpdateProfileTimer();
      }

      protected override void DisableUserInactivityTimer()
      {
         base.DisableUserInactivityTimer();
         StopUpdateProfileTimer();
      }

      /// <summary>
      /// The interval is set before the first UpdateProfile. If no newer profile is applied, the
      /// panel is still filled with the default and current shortcut buttons.
      /// </summary>
      protected override void OnLoad(EventArgs e)
      {
         logger.Debug("OnLoad");
         base.OnLoad(e);
         updateProfileTimer.Interval = UpdateProfileInterval;
         var changed = UpdateProfile();
         if (!changed)
         {
            AddDestinationShortcutButtons();
            Refresh();
         }

         
         if (NewScanJobUIController == null)
         {
            NewScanJobUIController = DefaultScanJobUIController;
         }
         TestUtil.startGUITest();
      }

      protected override void Dispose(bool disposing)
      {
         // components owns updateProfileTimer, so disposing it also disposes the timer.
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Windows Form Designer generated code

      private void InitializeComponent()
      {
         components = new Container();
         ComponentResourceManager resources = new ComponentResourceManager(typeof(BaseMainMenuForm));
         destinationShortcutsPanel = new FlowLayoutPanel();
         updateProfileTimer = new Timer(components);
         topAuthenticationStatusPanel.SuspendLayout();
         formDescriptionPanel.SuspendLayout();
         formTitlePanel.SuspendLayout();
         contentPanel.SuspendLayout();
         SuspendLayout();
         // 
         // formTitleLabel
         // 
         resources.ApplyResources(formTitleLabel, "formTitleLabel");
         // 
         // contentPanel
         // 
         contentPanel.Controls.Add(destinationShortcutsPanel);
         // 
         // destinationShortcutsPanel
         // 
         resources.ApplyResources(destinationShortcutsPanel, "destinationShortcutsPanel");
         destinationShortcutsPanel.Name = "destinationShortcutsPanel";
         // 
         // updateProfileTimer
         // 
         updateProfileTimer.Tick += new EventHandler(updateProfileTimer_Tick);
         // 
         // BaseMainMenuForm
         // 
         resources.ApplyResources(this, "$this");
         Name = "BaseMainMenuForm";
         topAuthenticationStatusPanel.ResumeLayout(false);
         topAuthenticationStatusPanel.PerformLayout();
         formDescriptionPanel.ResumeLayout(false);
         formTitlePanel.ResumeLayout(false);
         formTitlePanel.PerformLayout();
         contentPanel.ResumeLayout(false);
         ResumeLayout(false);
      }

      #endregion
   }
}
