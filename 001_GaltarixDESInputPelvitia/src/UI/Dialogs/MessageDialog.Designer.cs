using System;
using System.ComponentModel;
using System.Windows.Forms;

using Galtarix.DES.Input.Pelvitia.UI.Controls;
using Galtarix.DES.Input.Pelvitia.Properties;

namespace Galtarix.DES.Input.Pelvitia.UI.Dialogs
{
    public partial class MessageDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region CancelButton Component Code
        /// <summary>
        /// The galtarix button for cancel action.
        /// </summary>
        protected GaltarixButton cancelButton;

        #endregion CancelButton Component Code

        #region Other Component Code

        private Panel iconPanel;
        protected Label messageLabel;
        protected PictureBox messageIcon;
        protected FlowLayoutPanel bottomButtonLayoutPanel;

        #endregion Other Component Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MessageDialog));
            this.cancelButton = new Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton();
            this.bottomButtonLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.iconPanel = new System.Windows.Forms.Panel();
            this.messageIcon = new System.Windows.Forms.PictureBox();
            this.messageLabel = new System.Windows.Forms.Label();
            this.bottomPanel.SuspendLayout();
            this.topPanel.SuspendLayout();
            this.baseFillPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.bottomButtonLayoutPanel.SuspendLayout();
            this.iconPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.messageIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.bottomButtonLayoutPanel);
            resources.ApplyResources(this.bottomPanel, "bottomPanel");
            // 
            // topPanel
            // 
            resources.ApplyResources(this.topPanel, "topPanel");
            // 
            // baseFillPanel
            // 
            resources.ApplyResources(this.baseFillPanel, "baseFillPanel");
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.messageLabel);
            this.contentPanel.Controls.Add(this.iconPanel);
            resources.ApplyResources(this.contentPanel, "contentPanel");
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.BackColor = System.Drawing.Color.Transparent;
            this.cancelButton.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonN;
            this.cancelButton.BackgroundImageDisabled = null;
            this.cancelButton.BackgroundImageFocused = null;
            this.cancelButton.BackgroundImageMouseOver = null;
            this.cancelButton.BackgroundImagePressed = null;
            this.cancelButton.BackgroundImagePressedFocused = null;
            this.cancelButton.FlatAppearance.BorderColor = System.Drawing.Color.PowderBlue;
            this.cancelButton.FlatAppearance.BorderSize = 0;
            this.cancelButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.cancelButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // bottomButtonLayoutPanel
            // 
            this.bottomButtonLayoutPanel.Controls.Add(this.cancelButton);
            resources.ApplyResources(this.bottomButtonLayoutPanel, "bottomButtonLayoutPanel");
            this.bottomButtonLayoutPanel.Name = "bottomButtonLayoutPanel";
            // 
            // iconPanel
            // 
            this.iconPanel.Controls.Add(this.messageIcon);
            resources.ApplyResources(this.iconPanel, "iconPanel");
            this.iconPanel.Name = "iconPanel";
            // 
            // messageIcon
            // 
            resources.ApplyResources(this.messageIcon, "messageIcon");
            this.messageIcon.Name = "messageIcon";
            this.messageIcon.TabStop = false;
            // 
            // messageLabel
            // 
            resources.ApplyResources(this.messageLabel, "messageLabel");
            this.messageLabel.Name = "messageLabel";
            // 
            // MessageDialog
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "MessageDialog";
            this.bottomPanel.ResumeLayout(false);
            this.topPanel.ResumeLayout(false);
            this.baseFillPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.bottomButtonLayoutPanel.ResumeLayout(false);
            this.iconPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.messageIcon)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
