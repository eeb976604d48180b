using System;
using System.Drawing;
using System.Windows.Forms;

using Galtarix.DES.Input.Pelvitia.UI.Controls;
using Galtarix.DES.Input.Pelvitia.Properties;

namespace Galtarix.DES.Input.Pelvitia.UI.Dialogs
{
    public partial class BaseSelectUserDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        protected Panel dataEntryPanel;
        private Label descriptionLabel;
        private Panel descriptionPanel;
        private FlowLayoutPanel bottomButtonPanel;
        protected GaltarixButton cancelButton;
        protected GaltarixButton okButton;
        protected TextBox userNameTextBox;
        protected Label userNameLabel;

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
            this.descriptionPanel = new System.Windows.Forms.Panel();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.dataEntryPanel = new System.Windows.Forms.Panel();
            this.userNameTextBox = new System.Windows.Forms.TextBox();
            this.userNameLabel = new System.Windows.Forms.Label();
            this.bottomButtonPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.cancelButton = new Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton();
            this.okButton = new Galtarix.DES.Input.Pelvitia.UI.Controls.GaltarixButton();
            this.bottomPanel.SuspendLayout();
            this.topPanel.SuspendLayout();
            this.baseFillPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.descriptionPanel.SuspendLayout();
            this.dataEntryPanel.SuspendLayout();
            this.bottomButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.bottomButtonPanel);
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.dataEntryPanel);
            this.contentPanel.Controls.Add(this.descriptionPanel);
            // 
            // titleLabel
            // 
            this.titleLabel.TabIndex = 0;
            // 
            // descriptionPanel
            // 
            this.descriptionPanel.Controls.Add(this.descriptionLabel);
            this.descriptionPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.descriptionPanel.Location = new System.Drawing.Point(0, 0);
            this.descriptionPanel.Margin = new System.Windows.Forms.Padding(0);
            this.descriptionPanel.Name = "descriptionPanel";
            this.descriptionPanel.Size = new System.Drawing.Size(757, 39);
            this.descriptionPanel.TabIndex = 0;
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.descriptionLabel.Location = new System.Drawing.Point(0, 0);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.descriptionLabel.Size = new System.Drawing.Size(757, 39);
            this.descriptionLabel.TabIndex = 0;
            this.descriptionLabel.Text = "Dialog description";
            this.descriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dataEntryPanel
            // 
            this.dataEntryPanel.Controls.Add(this.userNameTextBox);
            this.dataEntryPanel.Controls.Add(this.userNameLabel);
            this.dataEntryPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataEntryPanel.Font = new System.Drawing.Font("Arial", 16F);
            this.dataEntryPanel.Location = new System.Drawing.Point(0, 39);
            this.dataEntryPanel.Name = "dataEntryPanel";
            this.dataEntryPanel.Size = new System.Drawing.Size(757, 299);
            this.dataEntryPanel.TabIndex = 1;
            // 
            // userNameTextBox
            // 
            this.userNameTextBox.Font = new System.Drawing.Font("Arial", 18F);
            this.userNameTextBox.Location = new System.Drawing.Point(236, 54);
            this.userNameTextBox.Name = "userNameTextBox";
            this.userNameTextBox.Size = new System.Drawing.Size(331, 35);
            this.userNameTextBox.TabIndex = 1;
            // 
            // userNameLabel
            // 
            this.userNameLabel.AutoSize = true;
            this.userNameLabel.Location = new System.Drawing.Point(79, 59);
            this.userNameLabel.Name = "userNameLabel";
            this.userNameLabel.Size = new System.Drawing.Size(128, 25);
            this.userNameLabel.TabIndex = 0;
            this.userNameLabel.Text = "User Name:";
            // 
            // bottomButtonPanel
            // 
            this.bottomButtonPanel.Controls.Add(this.cancelButton);
            this.bottomButtonPanel.Controls.Add(this.okButton);
            this.bottomButtonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bottomButtonPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.bottomButtonPanel.Location = new System.Drawing.Point(0, 0);
            this.bottomButtonPanel.Name = "bottomButtonPanel";
            this.bottomButtonPanel.Size = new System.Drawing.Size(757, 85);
            this.bottomButtonPanel.TabIndex = 0;
            // 
            // cancelButton
            // 
            this.cancelButton.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBCancelN;
            this.cancelButton.BackgroundImageDisabled = null;
            this.cancelButton.BackgroundImageFocused = null;
            this.cancelButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cancelButton.BackgroundImageMouseOver = null;
            this.cancelButton.BackgroundImagePressed = null;
            this.cancelButton.BackgroundImagePressedFocused = null;
            this.cancelButton.CausesValidation = false;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Window;
            this.cancelButton.FlatAppearance.BorderSize = 0;
            this.cancelButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.cancelButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cancelButton.Location = new System.Drawing.Point(577, 10);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(170, 66);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "    Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.PBRButtonN;
            this.okButton.BackgroundImageDisabled = null;
            this.okButton.BackgroundImageFocused = null;
            this.okButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.okButton.BackgroundImageMouseOver = null;
            this.okButton.BackgroundImagePressed = null;
            this.okButton.BackgroundImagePressedFocused = null;
            this.okButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Window;
            this.okButton.FlatAppearance.BorderSize = 0;
            this.okButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.okButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.okButton.Location = new System.Drawing.Point(397, 10);
            this.okButton.Margin = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(170, 66);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // BaseSelectUserDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.BackgroundImage = global::Galtarix.DES.Input.Pelvitia.Properties.Resources.BGDialog3;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(763, 485);
            this.Name = "BaseSelectUserDialog";
            this.Text = "BaseSelectUserDialog";
            this.bottomPanel.ResumeLayout(false);
            this.topPanel.ResumeLayout(false);
            this.baseFillPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.descriptionPanel.ResumeLayout(false);
            this.dataEntryPanel.ResumeLayout(false);
            this.dataEntryPanel.PerformLayout();
            this.bottomButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
