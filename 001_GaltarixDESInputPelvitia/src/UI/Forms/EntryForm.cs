/*
 * Start screen with three choices: launch, change the server host, or exit. Launch closes with OK.
 * Exit carries Cancel as its DialogResult and is the CancelButton. The host dialog's Abort, and
 * the settings dialog's Abort from Ctrl+Shift+C, are passed on as this form's result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galtarix.DES.Input.Pelvitia.Properties;
using Galtarix.DES.Input.Pelvitia.UI.Controls;
using Galtarix.DES.Input.Pelvitia.UI.Dialogs;
using fi6000NS.SDK.Forms;

namespace Galtarix.DES.Input.Pelvitia.UI.Forms
{
   /// <summary>
   /// This screen is shown when first launching DES.
   /// It gives the user the opportunity to select another host/server to connect to.
   /// </summary>
   public class EntryForm : FormBase
   {
      private IContainer components;
      private GaltarixButton serverHostButton;
      private GaltarixButton launchDesButton;
      private GaltarixButton exitButton;
      private Label launchDESLabel;

      public EntryForm()
      {
         InitializeComponent();

         launchDESLabel.Text = PelvitiaClientUIText.screen_entry_label_launch_des;
         launchDesButton.Text = PelvitiaClientUIText.screen_entry_launch_des;
         serverHostButton.Text = PelvitiaClientUIText.screen_entry_change_server_host;
         exitButton.Text = PelvitiaClientUIText.screen_home_button_exit_name;
      }

      /// <summary>
      /// Show a dialog for entering the host/server to connect to.
      /// </summary>
      private void uxServerHostButton_Click(object sender, EventArgs e)
      {
         SelectHostDialog dlg = new SelectHostDialog();
         // Exit is hidden only while the host dialog is open. An Abort from that dialog becomes
         // this form's result, closing it when it is shown modally.
         exitButton.Visible = false;
         DialogResult result = dlg.ShowDialog(this);
         dlg.Dispose();
         exitButton.Visible = true;
         if (result == DialogResult.Abort)
         {
            DialogResult = result;
         }
      }

      private void uxLaunchDesButton_Click(object sender, EventArgs e)
      {
         // Sets OK explicitly, although the button's DialogResult already gives OK.
         DialogResult = DialogResult.OK;
         Close();
      }

      private void EntryForm_KeyUp(object sender, KeyEventArgs e)
      {
         // Only the exact combination Ctrl+Shift+C, with Alt not held, opens the settings dialog.
         // KeyPreview, set in InitializeComponent, lets the form see the key while a button has
         // focus.
         if (e.Control && e.Shift && !e.Alt && e.KeyCode.Equals(Keys.C))
         {
            UserSettingsDialog dlg = new UserSettingsDialog();
            DialogResult result = dlg.ShowDialog(this);
            dlg.Dispose();
            if (result == DialogResult.Abort)
            {
               DialogResult = DialogResult.Abort;
               Close();
            }
         }
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Windows Form Designer generated code

      private void InitializeComponent()
      {
         ComponentResourceManager resources = new ComponentResourceManager(typeof(EntryForm));
         launchDESLabel = new Label();
         serverHostButton = new GaltarixButton();
         launchDesButton = new GaltarixButton();
         exitButton = new GaltarixButton();
         SuspendLayout();
         // 
         // launchDESLabel
         // 
         resources.ApplyResources(launchDESLabel, "launchDESLabel");
         launchDESLabel.Name = "launchDESLabel";
         // 
         // serverHostButton
         // 
         serverHostButton.BackgroundImage = Resources.PBRButtonN;
         serverHostButton.BackgroundImageDisabled = Resources.PBRButtonD;
         serverHostButton.BackgroundImageFocused = Resources.PBRButtonNF;
         resources.ApplyResources(serverHostButton, "serverHostButton");
         serverHostButton.BackgroundImageMouseOver = Resources.PBRButtonN;
         serverHostButton.BackgroundImagePressed = Resources.PBRButtonS;
         serverHostButton.BackgroundImagePressedFocused = Resources.PBRButtonSF;
         serverHostButton.FlatAppearance.BorderColor = SystemColors.Window;
         serverHostButton.FlatAppearance.BorderSize = 0;
         serverHostButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
         serverHostButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
         serverHostButton.Name = "serverHostButton";
         serverHostButton.UseVisualStyleBackColor = false;
         serverHostButton.Click += new EventHandler(uxServerHostButton_Click);
         // 
         // launchDesButton
         // 
         launchDesButton.BackgroundImage = Resources.PBRButtonN;
         launchDesButton.BackgroundImageDisabled = Resources.PBRButtonD;
         launchDesButton.BackgroundImageFocused = Resources.PBRButtonNF;
         resources.ApplyResources(launchDesButton, "launchDesButton");
         launchDesButton.BackgroundImageMouseOver = Resources.PBRButtonN;
         launchDesButton.BackgroundImagePressed = Resources.PBRButtonS;
         launchDesButton.BackgroundImagePressedFocused = Resources.PBRButtonSF;
         launchDesButton.DialogResult = DialogResult.OK;
         launchDesButton.FlatAppearance.BorderColor = SystemColors.Window;
         launchDesButton.FlatAppearance.BorderSize = 0;
         launchDesButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
         launchDesButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
         launchDesButton.Name = "launchDesButton";
         launchDesButton.UseVisualStyleBackColor = false;
         launchDesButton.Click += new EventHandler(uxLaunchDesButton_Click);
         // 
         // exitButton
         // 
         exitButton.BackColor = Color.Transparent;
         exitButton.BackgroundImage = Resources.PBRButtonN;
         exitButton.BackgroundImageDisabled = Resources.PBRButtonD;
         exitButton.BackgroundImageFocused = Resources.PBRButtonNF;
         resources.ApplyResources(exitButton, "exitButton");
         exitButton.BackgroundImageMouseOver = Resources.PBRButtonN;
         exitButton.BackgroundImagePressed = Resources.PBRButtonS;
         exitButton.BackgroundImagePressedFocused = Resources.PBRButtonSF;
         exitButton.DialogResult = DialogResult.Cancel;
         exitButton.FlatAppearance.BorderColor = Color.White;
         exitButton.FlatAppearance.BorderSize = 0;
         exitButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
         exitButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
         exitButton.Name = "exitButton";
         exitButton.UseVisualStyleBackColor = true;
         // 
         // EntryForm
         // 
         AcceptButton = launchDesButton;
         BackColor = SystemColors.Window;
         BackgroundImage = Resources.form_background;
         CancelButton = exitButton;
         resources.ApplyResources(this, "$this");
         Controls.Add(launchDESLabel);
         Controls.Add(exitButton);
         Controls.Add(launchDesButton);
         Controls.Add(serverHostButton);
         Name = "EntryForm";
         KeyPreview = true;
         KeyUp += new KeyEventHandler(EntryForm_KeyUp);
         ResumeLayout(false);
         PerformLayout();
      }

      #endregion
   }
}
